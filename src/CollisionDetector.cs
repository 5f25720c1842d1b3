using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Knows every GameItem in play. Each frame it puts them in a SpatialTable and tells the items that
/// left the screen, the items that touch one another, and the items under a mouse click. An item
/// removed during these calls is not called after.
/// </summary>
public class CollisionDetector : Singleton<CollisionDetector> {
	const int cellSize = 40;
	
	List<GameItem> items = new List<GameItem>();
	SpatialTable<GameItem> table = new SpatialTable<GameItem>();
	
	public static CollisionDetector GetShared() {
		return Instance;
	}
	
	public void Add(GameItem item) {
		items.Add(item);
	}
	
	public void Remove(GameItem item) {
		items.Remove(item);
	}
	
	//the items in and around the cells of item, as they were put in the table this frame
	public List<GameItem> GetItemsNearItem(GameItem item) {
		return table.GetNearbyItems(item);
	}
	
	private WallCollison OutsideWalls(Vector3 pos) {
		WallCollison walls = WallCollison.NoWallCollision;
		if (pos.x < 0) walls |= WallCollison.LeftWall;
		if (pos.x > Screen.width) walls |= WallCollison.RightWall;
		if (pos.y < 0) walls |= WallCollison.BottomWall;
		if (pos.y > Screen.height) walls |= WallCollison.TopWall;
		return walls;
	}
	
	void Start () {
		table.Setup(Screen.width, Screen.height, cellSize);
	}
	
	void Update () {
		table.ClearBuckets();
		foreach (GameItem item in items) {
			table.RegisterObject(item);
		}
		
		foreach (GameItem item in items.ToArray()) {
			WallCollison walls = OutsideWalls(item.Position);
			if (walls != WallCollison.NoWallCollision && items.Contains(item)) {
				item.EnteredOutside(walls);
			}
		}
		
		//each pair once: an item is paired only with those not done yet
		var done = new HashSet<GameItem>();
		foreach (GameItem item in items.ToArray()) {
			done.Add(item);
			foreach (GameItem other in new HashSet<GameItem>(table.GetNearbyItems(item))) {
				if (!done.Contains(other) && items.Contains(item) && items.Contains(other)
				    && (item.Position - other.Position).magnitude < item.Radius + other.Radius) {
					item.CollidedWith(other);
					if (items.Contains(other)) {
						other.CollidedWith(item);
					}
				}
			}
		}
		
		for (int button = 0; button < 3; button++) {
			if (Input.GetMouseButtonDown(button)) {
				List<GameItem> near = table.GetItemsNearPosition(Input.mousePosition);
				if (near == null) continue;
				foreach (GameItem item in near.ToArray()) {
					if (items.Contains(item) && (item.Position - Input.mousePosition).magnitude < item.Radius) {
						item.MouseAction(button, true);
					}
				}
			}
		}
	}
}
