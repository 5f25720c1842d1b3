/*
 * Spawns bullets of the current type at a position and toggles the type between the values 0 and
 * 1; a '\0' character leaves the bullet's Character unchanged.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	public GameObject BulletPrefab;
	private WeaponType Type;
	public void SwitchWeaponType() {
		Type = (WeaponType)(((int)Type+1) % 2);
	}
	public void Fire(Vector2 position, char character = '\0') {
		Bullet bullet = Bullet.CreateBullet(BulletPrefab, Type);
		bullet.transform.position = position;
		if (character != '\0')
			bullet.Character = character;
	}
	void Start () {
	
	}
	
	void Update () {
	
	}
}
