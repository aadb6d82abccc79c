/*
 * While active, moves its object left along its own x axis by scrollSpeed each frame, not scaled
 * by time.
 */
using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
	public bool isActive;
	public float scrollSpeed;

	void Update()
	{
		if (isActive)
		{
			transform.Translate(-scrollSpeed, 0, 0);
		}
	}
}
