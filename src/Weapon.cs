/*
 * Converts the weapon's x,y coordinates to a polar radius and an angle in radians on Awake.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
	public Vector2 weaponCoords;
	public float radius;
	public float angle;
	
	void Awake ()
	{
		radius = Mathf.Sqrt(weaponCoords.x*weaponCoords.x + weaponCoords.y*weaponCoords.y);
		angle = Mathf.Atan2(weaponCoords.y, weaponCoords.x);
	}
}
