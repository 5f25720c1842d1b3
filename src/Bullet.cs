using UnityEngine;

/// <summary>
/// A shot of the ship's Weapon. It flies straight up showing its character, and goes back to its
/// factory when it touches a living Letter or leaves the screen.
/// </summary>
public class Bullet : GameItem {
	const float speed = 450; //world units/sec
	const float lightHitPoints = 5; //half of a letter's Life.MaxPoints
	const float heavyHitPoints = 10; //all of them
	
	static GameItemFactory<Bullet> factory = null;
	
	tk2dTextMesh textMesh;
	float hitPoints;
	
	public char Character {
		get { return textMesh.text[0]; }
		set {
			textMesh.text = value.ToString();
			textMesh.Commit();
		}
	}
	
	public static Bullet CreateBullet(GameObject bulletPrefab, WeaponType type) {
		if (factory == null) {
			factory = new GameItemFactory<Bullet>(bulletPrefab);
		}
		
		Bullet bullet = factory.Make();
		bullet.textMesh = bullet.gameObject.GetComponent<tk2dTextMesh>();
		bullet.textMesh.Commit();
		bullet.hitPoints = (type == WeaponType.Light) ? lightHitPoints : heavyHitPoints;
		bullet.Orientation = 270; //moves along minus its orientation: straight up
		bullet.FaceRotation = 90; //keeps its character upright
		bullet.MaxSpeed = speed;
		bullet.Speed = speed;
		CollisionDetector.GetShared().Add(bullet);
		return bullet;
	}
	
	//a letter in the middle of a word only shows the hit
	public override void CollidedWith(GameItem item) {
		Letter letter = item as Letter;
		if (letter != null && !letter.DeadOrDying) {
			if (letter.IsWordHeadOrTail()) {
				letter.Hit(hitPoints);
			} else {
				letter.ShowCollision();
			}
			Recycle();
		}
	}
	
	public override void EnteredOutside(WallCollison whichWall) {
		Recycle();
	}
	
	void Recycle() {
		CollisionDetector.GetShared().Remove(this);
		factory.Recycle(this);
	}
}
