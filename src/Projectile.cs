/*
 * Wraps a projectile behaviour that is found by name on the same object. It forwards init and
 * pause to that behaviour and raises finished whenever the behaviour's per-frame update returns
 * true.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	
	public GameObject target;
	
	public bool isTargetting;
	public int collectionIndex;
	
	private IProjectile _projectile;
	
	public GameController gameController;
	public string projectileType = "BulletProjectile";
	
	public event projectileFinishedHandler finished;
	
	void Awake(){
		// Looks the component up by its type-name string; if no such component implements
		// IProjectile, _projectile is null and Update does nothing.
		_projectile = GetComponent(projectileType) as IProjectile;
	}
	
	void Update(){
		if (_projectile != null) {
			if (_projectile.updateProjectile()) {
				if (finished != null) {
					finished(this);
				}
			}
		}
	}
	
	public void init(Vector3 initPos, Vector3 targetPos) {
		_projectile.init(initPos, targetPos);
		isTargetting = _projectile.isTargetting();
	}
	
	public void setPause(bool pauseVal) {
		_projectile.pause(pauseVal);
	}
	
	public void projectileHit() {
		Debug.Log("*SOUND* Weapon hit SFX");
		if (gameController.weaponHitSFX != null) {
			gameController.weaponHitSFX.Play();
		}
	}
}
