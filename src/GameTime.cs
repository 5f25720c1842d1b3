using UnityEngine;

/// <summary>
/// Game-wide clock: deltaTime is 0 while paused, which freezes all movement that uses it.
/// </summary>
static public class GameTime {
	//set to true, if menu is active
	static public bool Paused = false;
	
	static public float deltaTime {
		get { 
			if (Paused) {
				return 0;
			} else {
				return Time.deltaTime;
			}
		}
	}
	
	static public float time {
		// This is not paused; it keeps running during pauses.
		get { return Time.time; }
	}

}
