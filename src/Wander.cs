/*
 * Drives a letter by random wandering: after each interval drawn between MinSteeringTime and
 * MaxSteeringTime it picks a new steer angle, zero half the time, and applies full acceleration;
 * base Steer.Update runs last so wall and neighbour avoidance can change both.
 */
using UnityEngine;

public class Wander : Steer {
	public float WanderOrientation = 90;
	public float WanderRate = 90;
	public float WanderOffset = 30;
	public float WanderRadius = 90;
	
	public float MinSteeringTime = 1;
	public float MaxSteeringTime = 4;
	public float timeUntilNextSteering = 0;
	
	public float steerAngle = 0;
	

	// Update is called once per frame
	protected override void Update () {
		if (this.timeUntilNextSteering <= 0) {
			steerAngle = Utilities.RandomBoolean() ? 0 : Utilities.RandomBinomial(1f) * WanderRate; //with 50% chance: zero steering
			timeUntilNextSteering = Random.Range(MinSteeringTime, MaxSteeringTime);
		}
		
		letter.SteerAngle = steerAngle;
		letter.Acceleration = MaxAcceleration;
		this.timeUntilNextSteering -= GameTime.deltaTime;
		base.Update ();
	}
}
