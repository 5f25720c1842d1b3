using UnityEngine;
using System.Collections.Generic;

//Usage: SoundPlayer.Play (string soundname)
//Looks for the sound in the dict. Name must be defined in dict.

public class SoundPlayer : MonoBehaviour {

	
	static Dictionary<string, GameObject> sounds =
		new Dictionary<string, GameObject>();
	
	public static void Play(string soundname) {
		
		GameObject sound;
		// Found sound objects are cached by name; a failed lookup is not cached, so it is searched
		// for and logged again on every call.
		if (!SoundPlayer.sounds.TryGetValue (soundname, out sound)) {
			sound = GameObject.Find (soundname);
			if (sound == null) {
				Debug.Log ("SoundPlayer: sound \""+soundname
					+"\" not found!");
				return;
			}
			SoundPlayer.sounds.Add (soundname, sound);
		}
		// The found object must have an AudioSource.
		sound.GetComponent<AudioSource>().Play();
	}
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
