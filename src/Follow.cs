using UnityEngine;

/// <summary>
/// Steers a letter toward Target and only acts when farther than MinimalDistance.
/// </summary>
public class Follow : Steer {

	public float MaxSteerAngle = 90;
	private float _minimalDistance = 10;
	private float _minimalDistanceSq = 100;
	
	/// <summary>
	/// Keeps the squared value in sync so Update can compare against squared distance; 10 gives
	/// 100.
	/// </summary>
	public float MinimalDistance {
		get { return this._minimalDistance; }
		set { this._minimalDistance = value;
			  this._minimalDistanceSq = this._minimalDistance * this._minimalDistance; }
	}
	
	protected float DistanceSq { //returns distance squared; faster than Vector3.Magnitude
		get { return (gameObject.transform.localPosition - this.PositionToFollow).sqrMagnitude; } 
	}
	
	protected virtual Vector3 PositionToFollow {
		get { return  this.Target.position; }
		set {}
	}

	protected override void Update () {
		// Clears the steering each frame so the letter moves straight once within range.
		this.letter.SteerAngle = 0;
		if (DistanceSq > this._minimalDistanceSq) {
			
			Vector3 toTarget = this.PositionToFollow - letter.gameObject.transform.position; //where to go
			Vector3 right = letter.gameObject.transform.right;
			Vector3 up = letter.gameObject.transform.up;
			
			// An angle of exactly 180 means the target is directly opposite right, so no steering
			// is applied.
			float angle = Vector3.Angle(toTarget, right); //get the angle between forward vector and position
			float upDistance = Vector3.Dot(toTarget, up); //up is >0, down is <0
			
			Vector3 forwardPart = Vector3.Project(toTarget, letter.OrientationVector); //project distance on forward vector
			// The acceleration equals the forward component of the distance, so the letter speeds
			// up more the farther away the target is.
			letter.Acceleration = forwardPart.magnitude; //accelerate until distance equals 0
			
			if (upDistance < 0) {
				letter.SteerAngle = this.MaxSteerAngle; //steer too left				
			} else if (angle != 180) { //steer too right (don't do anything if the angle is 180°
				letter.SteerAngle = -this.MaxSteerAngle;
			} else {
				letter.SteerAngle = 0;
			}			
		}
		base.Update();
	}
}
