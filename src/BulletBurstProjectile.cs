/*
 * A projectile drawn as a unit quad that is stretched from the firing point toward the horizontal
 * screen centre, with a box collider sized to match. init places, rotates and stretches it and
 * turns the collider on. Each updateProjectile call then lowers alpha by a fixed step, disables
 * the collider from the second call on, and returns true once alpha reaches zero.
 */
using UnityEngine;

public class BulletBurstProjectile : MonoBehaviour, IProjectile
{
	const float FADE_DECREMENT = 0.05f;
	Color _fade;
	
	BoxCollider _collider;
	Vector3 _colliderCenter;
	Vector3 _colliderSize;
	
	void Start()
	{
		Mesh mesh = new Mesh();
        MeshFilter filter = (MeshFilter)GetComponent("MeshFilter");
        mesh = filter.mesh;
        mesh.Clear();
		// The quad spans 0 to 1 on x and y with its pivot at a corner, so scaling x stretches it
		// forward from the firing point only.
		mesh.vertices = new Vector3[]{new Vector3 (0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0)};
		mesh.uv = new Vector2[]{new Vector2 (0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1)};
		mesh.triangles = new int[]{1, 0, 2, 3, 1, 2};
		
		_collider = gameObject.collider as BoxCollider;
		_colliderCenter = new Vector3(0f, 0f, 0f);
		_colliderSize = new Vector3(1f, 1f, 25f);
		
		_fade = new Color(1, 1, 1, 1);
	}
	
	public bool updateProjectile()
	{
		if (_fade.a < 1f)
			gameObject.collider.enabled = false;
		
		_fade.a -= FADE_DECREMENT;
		gameObject.renderer.material.color = _fade;
		
		// At 0.05 per call, full alpha runs out after about 20 calls.
		if (_fade.a <= 0f)
			return true;
		
		return false;
	}
	
	public void init(Vector3 initPos, Vector3 targetPos)
	{
		_fade.a = 1f;
		gameObject.renderer.material.color = _fade;
		
		float x = targetPos.x - initPos.x;
		float y = targetPos.y - initPos.y;
		
		float rads = Mathf.Atan2(y, x);
		float degs = rads * 180f / Mathf.PI;
		
		float width = Screen.width * 0.5f - initPos.x;
		// Dividing the horizontal distance by the cosine gives the length along the aim. For
		// example, initPos.x 80 on a 960-wide screen gives 400, and at 60 degrees that becomes
		// 800, plus 20.
		float halfWidth = width / Mathf.Cos(rads) + 20f;
		
		gameObject.transform.localScale = new Vector3(halfWidth, 14f, 1f);
		gameObject.transform.position = new Vector3(initPos.x, initPos.y, targetPos.z);
		gameObject.transform.localEulerAngles = new Vector3(0f, 0f, degs);
		
		_colliderCenter.x = halfWidth * 0.5f;
		_collider.center = _colliderCenter;
		
		_colliderSize.x = halfWidth;
		_collider.size = _colliderSize;
		_collider.enabled = true;
	}
	
	public bool isTargetting()
	{
		return true;
	}
	
	public void pause(bool pauseVal)
	{
		
	}
}
