/*
 * A projectile that sits at its target with a collider, while a separate trail object is stretched
 * from the firing point to the target and a hit sprite shows at the target. Its alpha falls
 * linearly over FADE_TIME seconds of updates. At zero the hit sprite is hidden and
 * updateProjectile returns true.
 */
using UnityEngine;

public class BulletProjectile : MonoBehaviour, IProjectile
{
	const float FADE_TIME = 0.35f;
	Color _fade;
	
	BoxCollider _collider;
	
	public GameObject bulletTrail;
	public GameObject bulletHit;
	
	GameObject _bulletTrail;
	GameObject _bulletHit;
	
	float _fadeCount;
	
	void Start()
	{
		// The trail and hit objects are created once here and reused by every init; they are not
		// parented to this object.
		_bulletTrail = (GameObject)GameObject.Instantiate(bulletTrail);
		
		_bulletHit = (GameObject)GameObject.Instantiate(bulletHit);
		_bulletHit.renderer.enabled = false;
	
		_collider = gameObject.collider as BoxCollider;
		
		transform.localScale = new Vector3(50, 50, 1);
		
		_fade = new Color(1, 1, 1, 1);
	}
	
	public bool updateProjectile()
	{
		if (_fade.a < 1f)
			gameObject.collider.enabled = false;
		
		_fadeCount += Time.deltaTime;
		// For example, after 0.175 s alpha is 0.5; Max stops it going below zero.
		_fade.a = Mathf.Max(0f, 1f - (_fadeCount / (float)FADE_TIME));
		
		if (_bulletTrail == null)
			return false;
		
		_bulletTrail.renderer.material.color = _fade;
		
		// Cull
		if (_fade.a <= 0f)
		{
			_bulletHit.renderer.enabled = false;
			return true;
		}
		
		return false;
	}
	
	public void init(Vector3 initPos, Vector3 targetPos)
	{
		_fadeCount = 0f;
		
		_fade.a = 1f;
		gameObject.renderer.material.color = _fade;
		
		float x = targetPos.x - initPos.x;
		float y = targetPos.y - initPos.y;
		
		float rads = Mathf.Atan2(y, x);
		float degs = rads * 180f / Mathf.PI;
		
		// Straight-line distance between the two points sets the trail length; the angle above
		// sets its rotation.
		float width = Mathf.Sqrt((x * x) + (y * y));
		
		_bulletTrail.transform.localScale = new Vector3(width, 14f, 1f);
		_bulletTrail.transform.position = new Vector3(initPos.x, initPos.y, targetPos.z);
		_bulletTrail.transform.localEulerAngles = new Vector3(0f, 0f, degs);
		
		transform.position = new Vector3(targetPos.x, targetPos.y, 0f);
		
		_collider.transform.position = transform.position;
		_collider.enabled = true;
		
		// The hit sprite sits 10 units lower in z than the firing depth.
		_bulletHit.transform.position = new Vector3(transform.position.x, transform.position.y, initPos.z - 10f);
		_bulletHit.renderer.enabled = true;
	}
	
	public bool isTargetting()
	{
		return true;
	}
	
	public void pause(bool pauseVal)
	{
		// Pausing deactivates the whole object rather than freezing the fade.
		if (pauseVal)
			gameObject.active = false;
		else
			gameObject.active = true;
	}
}
