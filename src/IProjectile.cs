/*
 * Contract for projectiles launched from a start toward a target point.
 */
using UnityEngine;

public interface IProjectile
{
	void init (Vector3 initPos, Vector3 targetPos);
	bool updateProjectile ();
	void pause (bool pauseVal);
	bool isTargetting();
}
