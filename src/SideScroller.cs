using UnityEngine;

/// <summary>
/// Lays out each fetched tweet as wandering letters, starting from the upper left, and starts a new
/// wave when none are left.
/// </summary>
public class SideScroller : MonoBehaviour {
	const float textStartMarginX = 40;
	const float textStartMarginY = 40;
	const float lineIncY = 40;
	const float spaceIncX = 40;
	const float charIncX = 20;
	
	public GameObject LetterPrefab;
	public TextAsset WordList; //not used, but needs to be added to the SideScrollerPrefab.

	private Vector3 textStartPos;
	private bool OnlyOneLetter = false;
	
	static public void Pause() {
		GameTime.Paused = true;
	}
	static public void Play() {
		GameTime.Paused = false;
	}
	/// <summary>
	/// Game over only pauses GameTime; nothing here resets lives or letters.
	/// </summary>
	static public void GameOver() {
		Pause ();
	}
	
	//Move end of string to the next line if it exceeds the right margin
	private Vector3 IncPos(Vector3 pos, Vector3 inc) {
		Vector3 newPos = pos + inc;
		// Wraps to the next line 40 units lower once x passes width minus 40; with a width of 800,
		// x = 770 wraps back to x = 40.
		if (newPos.x > Screen.width - textStartMarginX) {
			newPos.y -= lineIncY;
			newPos.x = textStartMarginX;
		}
		return newPos;
	}
	
	//Return next position behind the word
	private Vector3 MakeWord(Vector2 startPos, string word) {
		Vector3 pos = startPos;
		foreach (char letter in word) {//foreach char
			Letter newLetter = Letter.CreateLetter(letter, LetterPrefab); //make a letter
			//prepare letter for steering
			
			if (newLetter.gameObject.GetComponent<Wander>() == null) {
				Wander wanderer = newLetter.gameObject.AddComponent<Wander>();
				wanderer.AvoidsWall = true;
			}
			
			//set initial attributes
			newLetter.gameObject.transform.position = pos;
			newLetter.Orientation = 90;
			newLetter.FaceRotation = -90;
			newLetter.Speed = 120; //world unit per sec
			newLetter.Acceleration = 8; //max acceleration 8 world unit*s^2
			newLetter.Color = Color.white;
			// The wave ends only when this count drops back to 0, so it must be incremented for
			// every letter spawned.
			Letter.LivingLetters++;
			pos = IncPos (pos, new Vector3 (charIncX, 0, 0)); //set pos to next letter position
			// Debug switch: stops after the first letter.
			if (OnlyOneLetter) break;
		}
		return pos;
	}
	
	private void NewWave() {
			Tweet tweet = ContentProvider.GetShared().NextTweet();//get the next tweet
			// Splitting on single spaces yields empty words for double spaces; these add no
			// letters but still advance the cursor by one space.
			string[] words = tweet.Text.Split (' ');//split up in words
			Vector3 pos = textStartPos;
			//make letters
			foreach (string word in words) {//foreach word, make letters in prefab style			
				pos = MakeWord (pos, word); //append word
				pos = IncPos (pos, new Vector3 (charIncX, 0, 0)); //append space
				if (OnlyOneLetter) break;
			}
	}

	void Start () {
		textStartPos = new Vector3 (textStartMarginX, Screen.height - textStartMarginY, 0); // 40 px offset from upper left
		Screen.showCursor = false;
		NewWave();
	}
	
	
	
	// Update is called once per frame
	void Update () {
		//if no letter is alive, genarate a new tweet
		if (Letter.LivingLetters <= 0) {
			// Runs every frame while the count is 0 or below, so a tweet with no letters would
			// request another one on the next frame.
			NewWave();
		}
	}
}
