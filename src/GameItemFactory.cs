/*
 * Pools a prefab's GameItem component: Make pops and reactivates the latest recycled object or
 * instantiates a new prefab copy, and Recycle deactivates and stacks objects for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

//creates a GameItem, using the factory pattern.
public class GameItemFactory <FactoryObject> where FactoryObject : GameItem {
	GameObject prefab;
	Stack<FactoryObject> recycledObjects = new Stack<FactoryObject>();
	
	public GameItemFactory (GameObject _prefab) {
		this.prefab = _prefab;
	}
	
	//get a GameItem
	public FactoryObject Make() {
		FactoryObject resultobject;
		if (recycledObjects.Count > 0) {
			resultobject = recycledObjects.Pop();
			resultobject.gameObject.SetActive(true);
			resultobject.Recycled = false;
		} else {
			GameObject nobj = Object.Instantiate( prefab) as GameObject;
			resultobject = nobj.GetComponent<FactoryObject>();
		}
		return resultobject;
	}
	
	public void Recycle( FactoryObject obj) {
		// The flag keeps a repeat Recycle from stacking one object twice.
		if (!obj.Recycled) {
			obj.gameObject.SetActive(false);
			recycledObjects.Push(obj);
			obj.Recycled = true;
		}
	}
}
