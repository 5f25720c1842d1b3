using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The base of every item in the playing world (Letter, Ship, Bullet). An item moves along minus its
/// OrientationVector at Speed; SteerAngle turns it and Acceleration speeds it up, all on GameTime, so a
/// pause freezes it.
/// </summary>
public class GameItem : MonoBehaviour {
	public bool Recycled = false;
	public HashSet<int> SpatialHashes = new HashSet<int>(); //the SpatialTable cells it was last put in
	public float Radius = 10; //world units, for collisions
	public float Orientation = 0; //in degrees, counterclockwise from +x
	public float FaceRotation = 0; //in degrees, added to Orientation for the rotation it is shown with
	public float Speed = 0; //world units/sec, between 0 and MaxSpeed
	public float MaxSpeed = 200;
	public float Acceleration = 0; //world units/sec^2
	public float SteerAngle = 0; //in degrees/sec
	
	public Vector3 Position {
		get { return transform.position; }
	}
	
	public Vector3 OrientationVector {
		get { return Utilities.OrientationAsVector(Orientation); }
	}
	
	public virtual void CollidedWith(GameItem item) {
	}
	
	public virtual void EnteredOutside(WallCollison whichWall) {
	}
	
	public virtual void MouseAction(int buttonNr, bool down) {
	}
	
	protected virtual void Update () {
		Speed = Mathf.Clamp(Speed + Acceleration * GameTime.deltaTime, 0, MaxSpeed);
		Orientation += SteerAngle * GameTime.deltaTime;
		transform.position -= OrientationVector * Speed * GameTime.deltaTime;
		transform.rotation = Quaternion.AngleAxis(Orientation + FaceRotation, Vector3.forward);
	}
}
