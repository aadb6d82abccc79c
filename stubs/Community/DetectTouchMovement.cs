// Stand-in for the community DetectTouchMovement script: each frame, how far two touches moved apart and how far they turned.
using System;
using UnityEngine;

public static class DetectTouchMovement
{
	public static float pinchDistanceDelta;
	public static float turnAngleDelta;

	public static void Calculate()
	{
		pinchDistanceDelta = 0f;
		turnAngleDelta = 0f;
		Touch[] touches = Input.touches;
		if (touches == null || touches.Length != 2)
		{
			return;
		}
		Vector2 a = touches[0].position;
		Vector2 b = touches[1].position;
		Vector2 da = touches[0].deltaPosition;
		Vector2 db = touches[1].deltaPosition;
		float ax0 = a.x - da.x;
		float ay0 = a.y - da.y;
		float bx0 = b.x - db.x;
		float by0 = b.y - db.y;
		pinchDistanceDelta = Distance(a.x, a.y, b.x, b.y) - Distance(ax0, ay0, bx0, by0);
		float turn = Angle(a.x, a.y, b.x, b.y) - Angle(ax0, ay0, bx0, by0);
		while (turn > 180f)
		{
			turn -= 360f;
		}
		while (turn <= -180f)
		{
			turn += 360f;
		}
		turnAngleDelta = turn;
	}

	static float Distance(float ax, float ay, float bx, float by)
	{
		return (float)Math.Sqrt((bx - ax) * (bx - ax) + (by - ay) * (by - ay));
	}

	static float Angle(float ax, float ay, float bx, float by)
	{
		return (float)(Math.Atan2(by - ay, bx - ax) * 180.0 / Math.PI);
	}
}
