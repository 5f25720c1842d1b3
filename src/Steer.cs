using UnityEngine;

/// <summary>
/// The base steering behaviour: it pushes a letter away from nearby items and from the screen walls
/// using two whisker rays, and writes letter.SteerAngle and Acceleration.
/// </summary>
public class Steer : MonoBehaviour {
	/// <summary>
	/// Keeps 70% of the old whisker strength each frame; a constant strength of 1 starting from 0
	/// goes 0.3, 0.51, 0.657 and so on.
	/// </summary>
	const float smoothingFact = 0.7f;
	
	public Transform Target; //object to steer towards/from
	public float MaxAcceleration = 20; //world unit * second^-2
	public float LookAhead = 180;
	public float AvoidDistance = 20;
	public float WhiskerAngle = 30; //angle between whiskers and own forward vector
	public float MaxAvoidSteerAngle = 180; //deg
	public float OtherAvoidDistSq = 50; //distance for other object avoidance
	public float AvoidSteerAngle;
	
	public float WallAvoidanceAngle = 180; //deg
	public float WallAvoidanceDeceleration = -20; //world unit * second^-2
	
	//for visualizing RayCasts
	public Vector3 CollisionRay1 = new Vector3 ();
	public Vector3 CollisionRay2 = new Vector3 ();
	public Vector3 PredictedPosition1;
	public Vector3 PredictedPosition2;
	
	//to smooth out whiskerstrength
	public float SmoothedStrength1;
	public float SmoothedStrength2;
	
	//Wall setup
	public float WallMinX;
	public float WallMinY;	
	/// <summary>
	/// These are read when the component is created, so a later change in screen size does not move
	/// the walls.
	/// </summary>
	public float WallMaxX = Screen.width;
	public float WallMaxY = Screen.height;	
	public WallCollison WallsToAvoid = WallCollison.LeftWall | WallCollison.RightWall | WallCollison.BottomWall | WallCollison.TopWall;
	
	public bool AvoidsWall = true;
	public bool AvoidsOthers = true;
	
	protected Letter letter;
	
	private bool isWallAvoiding = false;
	public bool isAvoidingOther = false;
	
	//debug
	public bool specialWallCase = false;
	public bool chooseWhisker1ForSpecialCase;
	
	public bool cornerCase = false;

	// Use this for initialization
	protected virtual void Start () {
		letter = gameObject.GetComponent<Letter>(); //instance of Letter.cs
	}

	private bool almostZero(float val) {
		if (Mathf.Abs (val) <= 0.00000001F) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first avoided wall that the predicted point lies beyond, checked in the order
	/// left, right, bottom, top, and sets strength from 1 at the wall down to 0 at LookAhead
	/// distance.
	/// </summary>
	private WallCollison CheckWallCollision (Vector3 position, Vector3 collisionVector, float ang, Vector3 predictedPosition, ref float strength) {
		WallCollison wallCollision;
		Vector3 impactPoint = new Vector3(); //where collision-vector intersects with wall
		
		if (predictedPosition.x < WallMinX && (this.WallsToAvoid & WallCollison.LeftWall) == WallCollison.LeftWall) { //left wall
			// A direction parallel to this wall has no intersection, so the current height is used
			// to avoid dividing by zero.
			if (collisionVector.x == 0) { //if x==0
				impactPoint = new Vector3(WallMinX, position.y, 0);
			} else {
				// Extends the ray to x = WallMinX, moving y by the same ratio as dx to
				// collisionVector.x.
				impactPoint = new Vector3(WallMinX, position.y + (WallMinX - position.x)/collisionVector.x * collisionVector.y, 0);
			}
			wallCollision = WallCollison.LeftWall;
		} else if (predictedPosition.x > WallMaxX && (this.WallsToAvoid & WallCollison.RightWall) == WallCollison.RightWall) { //right wall
			if (collisionVector.x == 0) { //if x==0
				impactPoint = new Vector3(WallMaxX, position.y, 0);
			} else {
				impactPoint = new Vector3(WallMaxX, position.y + (WallMaxX - position.x)/collisionVector.x * collisionVector.y, 0);
			}
			wallCollision =  WallCollison.RightWall;
		} else if (predictedPosition.y < WallMinY && (this.WallsToAvoid & WallCollison.BottomWall) == WallCollison.BottomWall) { //bottom wall
			if (collisionVector.y == 0) { //if y==0
				impactPoint = new Vector3(position.x, WallMinY, 0);
			} else {
				impactPoint = new Vector3(position.x + (WallMinY - position.y)/collisionVector.y * collisionVector.x, WallMinY, 0);
			}		
			wallCollision =  WallCollison.BottomWall;
		} else if (predictedPosition.y > WallMaxY && (this.WallsToAvoid & WallCollison.TopWall) == WallCollison.TopWall) { //top wall
			if (collisionVector.y == 0) { //if y==0
				impactPoint = new Vector3(position.x, WallMaxY, 0);
			} else {
				impactPoint = new Vector3(position.x + (WallMaxY - position.y)/collisionVector.y * collisionVector.x, WallMaxY, 0);
			}
			wallCollision =  WallCollison.TopWall;		
		} else { //no wall
			strength = 0;
			wallCollision = WallCollison.NoWallCollision;
		}
		
		//normalize strength to 1 (max strength) all other between 0 and 1
		//1 = collisionPoint 1 = wall
		//0 = collisionPoint 0 = LookAheadDistance
		if (wallCollision != WallCollison.NoWallCollision) {
			// With LookAhead 180, an impact 45 units away gives a strength of 0.75.
			strength = 1 - (position - impactPoint).magnitude / LookAhead;
			
			strength = Mathf.Max (0, strength); //if value < zore, set it to zero
		}
	
		return wallCollision;
	}

	protected virtual void Update () {
		this.isAvoidingOther = false;
		if (this.AvoidsOthers) {
			CollisionDetector detector = CollisionDetector.GetShared();
			// A null result skips both the avoidance reset to 0 and the clamp.
			System.Collections.Generic.List<GameItem> nearItems = detector.GetItemsNearItem(this.letter);
			this.AvoidSteerAngle = 0;
			if (nearItems != null) {
				foreach (GameItem item in nearItems) {
					if (this.letter != item) { //only proceed if the near item is not myself
						Vector2 enemyVec = item.gameObject.transform.position - this.letter.gameObject.transform.position;
						float distanceSq = enemyVec.sqrMagnitude;
						if (distanceSq < this.OtherAvoidDistSq) {
							float angle = Mathf.Atan2(-enemyVec.y, -enemyVec.x); //the orientation that heads at the item
							angle *= Mathf.Rad2Deg;
							float angleDiff = Mathf.DeltaAngle(angle, this.letter.Orientation); //> 0: the item is clockwise of the heading
							Debug.Log ("a1: " + angle + " angle: " + angleDiff + " l-orientation: " + this.letter.Orientation);
							if (Mathf.Abs(angleDiff) < this.WhiskerAngle) {
								this.isAvoidingOther = true;
								// Each item inside the whisker cone adds the full
								// MaxAvoidSteerAngle toward the side given by the sign of the
								// difference; the sum is clamped afterwards.
								this.AvoidSteerAngle += Mathf.Sign (angleDiff) * this.MaxAvoidSteerAngle;
							}
						}
					}
				}
				this.AvoidSteerAngle =  Mathf.Clamp (this.AvoidSteerAngle, -this.MaxAvoidSteerAngle, this.MaxAvoidSteerAngle);
				this.isWallAvoiding = true;
			}
		}
	
		if (this.AvoidsWall) {
			//calculate the two collision vectors from the renders point
			//angle of wisker 1 in cartesian system	 
			float ang1 = letter.Orientation - WhiskerAngle;
			float ang2 = letter.Orientation + WhiskerAngle; //angle of wisker 2 in cartesian system
			//convert angles into vector
			Vector3 whiskerAngle1Vec = Utilities.OrientationAsVector(ang1).normalized;
			Vector3 whiskerAngle2Vec = Utilities.OrientationAsVector(ang2).normalized;
			//culculate the collisonVectors
			CollisionRay1 = whiskerAngle1Vec * -LookAhead;
			CollisionRay2 = whiskerAngle2Vec * -LookAhead;
			//check if predictedPosition is inside bounds
			PredictedPosition1 = CollisionRay1 + this.transform.localPosition;
			PredictedPosition2 = CollisionRay2 + this.transform.localPosition;
	
			float strength1 = 0;
			float strength2 = 0;
		
			WallCollison wallCollision1 = CheckWallCollision(transform.position, whiskerAngle1Vec, ang1, PredictedPosition1, ref strength1);
			WallCollison wallCollision2 = CheckWallCollision(transform.position, whiskerAngle2Vec, ang2, PredictedPosition2, ref strength2);
		
			isWallAvoiding = wallCollision1 != WallCollison.NoWallCollision || wallCollision2 != WallCollison.NoWallCollision;
		
			//specialcase if two outside whiskers collide, prefere the one that hit first
			if (wallCollision1 != WallCollison.NoWallCollision && wallCollision2 != WallCollison.NoWallCollision) { //if both wisker sense a collision
				if (!specialWallCase) { //if the special case wasn't recently detected, set a special case
					specialWallCase = true;
					// Two different walls means a corner, so the whisker closer to the wall is
					// chosen, since a higher strength means a nearer impact.
					if (wallCollision1 != wallCollision2) {
						//casual case, select the more accurate collission
						chooseWhisker1ForSpecialCase = strength1 > strength2;
						cornerCase = true;
					} else { //special case
						cornerCase = false;
						// Both whiskers hit the same wall, so the choice depends on which half of
						// the screen the letter is in.
						switch (wallCollision1) {
						case WallCollison.BottomWall:
							chooseWhisker1ForSpecialCase = (transform.localPosition.x < Screen.width/2);
							break;
						case WallCollison.TopWall:
							 chooseWhisker1ForSpecialCase = (transform.localPosition.x > Screen.width/2);
							 break;
						case WallCollison.LeftWall:
							 chooseWhisker1ForSpecialCase = (transform.localPosition.y > Screen.height/2);
							 break;
						case WallCollison.RightWall:
							 chooseWhisker1ForSpecialCase = (transform.localPosition.y < Screen.height/2);
							 break;
						}
					}			
				}
				if (chooseWhisker1ForSpecialCase) { //ignore whisker2
					strength2 = 0; 
					this.SmoothedStrength2 = 0;
				} else { //ignore whisker1
					strength1 = 0;
					this.SmoothedStrength1 = 0;
				}		
			} else {
				this.specialWallCase = false;
			}
			
			if (this.specialWallCase) {
				letter.SteerAngle = 0;
			}
			
			//smooth the wallstrength
			this.SmoothedStrength1 = Steer.smoothingFact * this.SmoothedStrength1 + (1 - Steer.smoothingFact) * strength1;
			this.SmoothedStrength2 = Steer.smoothingFact * this.SmoothedStrength2 + (1 - Steer.smoothingFact) * strength2;
			
			//steer to the stronger collison side
			if (this.SmoothedStrength1 > this.SmoothedStrength2) { //whisker 1
				this.SmoothedStrength2 = 0;
				letter.SteerAngle = this.WallAvoidanceAngle * SmoothedStrength1 * SmoothedStrength1;
				letter.Acceleration += this.WallAvoidanceDeceleration * SmoothedStrength1;
			} else if (this.SmoothedStrength2 > 0) { //whisker 2
				this.SmoothedStrength1 = 0;
				letter.SteerAngle = -this.WallAvoidanceAngle * SmoothedStrength2 * SmoothedStrength2;
				letter.Acceleration += this.WallAvoidanceDeceleration * SmoothedStrength2;
			}
	
			Debug.DrawRay (transform.position, CollisionRay1, wallCollision1 == WallCollison.NoWallCollision ? Color.green : Color.red);
			Debug.DrawRay (transform.position, CollisionRay2, wallCollision2 == WallCollison.NoWallCollision ? Color.blue : Color.red);
			Debug.DrawRay (transform.position, Vector3.up * this.SmoothedStrength1 * 100, Color.green); //draw strength1
			Debug.DrawRay (transform.position + new Vector3 (2, 0,0), Vector3.up * strength1 * 100, new Color(0.5f,1,0)); //draw raw strength1
			Debug.DrawRay (transform.position + new Vector3 (5, 0,0), Vector3.up * this.SmoothedStrength2 * 100, Color.blue); //draw strength2
			Debug.DrawRay (transform.position + new Vector3 (7, 0,0), Vector3.up * strength2 * 100, new Color(0.5f,0,1)); //draw raw strength2
		}
		
		// The avoidance of other items is added on top of the wall or subclass steering.
		letter.SteerAngle += this.AvoidSteerAngle;
	} //end update
	
}
