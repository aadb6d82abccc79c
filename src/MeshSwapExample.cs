/*
 * At Awake, spawns the low-poly prefab on iPhone and the high-poly one elsewhere, at this object's
 * position with no rotation.
 */
using UnityEngine;

public class MeshSwapExample : MonoBehaviour {

	public GameObject highPolyObject;
	public GameObject lowPolyObject;

	// Use this for initialization
	void Awake () {
		if(Platforms.platform == Platform.iPhone){
			Instantiate(lowPolyObject, transform.position, Quaternion.identity);
		} else {
			Instantiate(highPolyObject, transform.position, Quaternion.identity);
		}
	}
	
}
