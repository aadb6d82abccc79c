// Stand-in for EZ GUI's EZScreenPlacement: puts its object at a screen point through the main camera, z being the distance in front of the camera.
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
	public void PositionOnScreen(Vector3 screenPos)
	{
		Camera cam = Camera.main;
		if (cam == null)
		{
			Debug.LogWarning(name + ": no main camera to place on screen");
			return;
		}
		transform.position = cam.ScreenToWorldPoint(screenPos);
	}
}
