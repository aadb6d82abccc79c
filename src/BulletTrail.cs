/*
 * Replaces the attached mesh at start with a unit quad from (0,0) to (1,1), pivoted at a corner so
 * that scaling x stretches it forward.
 */
using UnityEngine;

public class BulletTrail : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Mesh mesh = new Mesh();
        MeshFilter filter = (MeshFilter)GetComponent("MeshFilter");
        mesh = filter.mesh;
        mesh.Clear();
		mesh.vertices = new Vector3[]{new Vector3 (0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0)};
		mesh.uv = new Vector2[]{new Vector2 (0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1)};
		// The two triangles, 1-0-2 and 3-1-2, cover the square.
		mesh.triangles = new int[]{1, 0, 2, 3, 1, 2};
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
