/*
 * Buckets items into a uniform grid so neighbours are found without checking every item. Setup
 * must run first; RegisterObject stores an item's cell hashes in its own SpatialHashes set and
 * adds it to each cell's list, and GetNearbyItems reads those stored hashes back.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpatialTable<SpatialObject> where SpatialObject : GameItem  {
	public Dictionary<int, List<SpatialObject>> Buckets;
	public int SceneWidth;
	public int SceneHeight;
	public float CellSize;
	public int Rows;
	public int Cols;
	private int HashWidth;
	public void Setup(int scenewidth, int sceneheight, int cellsize) {
		Cols = scenewidth / cellsize;
		Rows = sceneheight / cellsize;
		Buckets = new Dictionary<int, List<SpatialObject>>();
		SceneWidth = scenewidth;
		SceneHeight = sceneheight;
		CellSize = cellsize;
		HashWidth = SceneWidth / cellsize;
	}
	public void RegisterObject(SpatialObject obj) {
		var newHashes = GetIdForObj(obj);
		foreach (int hash in newHashes) {
			if (!Buckets.ContainsKey(hash)) {
				Buckets.Add(hash, new List<SpatialObject>());
			}
			Buckets[hash].Add(obj);
		}
	}
	/// <summary>
	/// Empties the lists but keeps their keys, so registered buckets stay present for
	/// GetNearbyItems.
	/// </summary>
	public void ClearBuckets() {
		foreach (List<SpatialObject> list in Buckets.Values) {
			list?.Clear();
		}
	}
	// basically a 2d two hash function
	public HashSet<int> GetIdForObj(SpatialObject obj) {
		// Only the four corners of the bounding square are tested, giving one to four cells.
		// Example: CellSize 50, HashWidth 16, position (120,60), radius 10 gives cell x 2 and y 1
		// at every corner, so the single hash 18.
		HashSet<int> out_hashes = obj.SpatialHashes;
		// lower left
		Vector3 pos = obj.Position;
		int HashX1 = (int)((pos.x-obj.Radius)/CellSize);
		int HashY1 = (int)((pos.y-obj.Radius)/CellSize);
		int HashX2 = (int)((pos.x+obj.Radius)/CellSize);
		int HashY2 = (int)((pos.y+obj.Radius)/CellSize);
		out_hashes.Clear();
		AddBucket(HashX1, HashY1, out_hashes);
		AddBucket(HashX2, HashY1, out_hashes);
		AddBucket(HashX2, HashY2, out_hashes);
		AddBucket(HashX1, HashY2, out_hashes);
		return out_hashes;
	}
	private int HashFunction(int x, int y) {
		return (x + y*(HashWidth));
	}
	private void AddBucket(int x, int y, HashSet<int> hashes) {
		int hash = HashFunction(x, y);
		hashes.Add(hash);
	}
	public List<SpatialObject> GetNearbyItems(SpatialObject obj) {
		var nearbyItems = new List<SpatialObject>();
		// Each id must already be a key; an item sharing several buckets appears once per shared
		// bucket, and obj itself is included.
		foreach (int bucket_id in obj.SpatialHashes) {
			nearbyItems.AddRange(Buckets[bucket_id]);
		}
		return nearbyItems;
	}
	public List<SpatialObject> GetItemsNearPosition(Vector3 pos) {
		try {
			int bucket_id = HashFunction((int)(pos.x/CellSize), (int)(pos.y/CellSize));
			return Buckets[bucket_id];
		}
		catch (KeyNotFoundException ) {
			return null;
		}
	}
}
