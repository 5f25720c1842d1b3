using UnityEngine;

/// <summary>
/// Spins a letter's face at a constant rate, by default 1000 degrees per second clockwise, and
/// stops while paused; it needs a Letter on the same object.
/// </summary>
public class Rotating : MonoBehaviour {

	public float FaceRotationSpeed = -1000; //in degrees/sec
	
	// Update is called once per frame
	void Update () {
		gameObject.GetComponent<Letter>().FaceRotation += FaceRotationSpeed * GameTime.deltaTime;
	}
}
