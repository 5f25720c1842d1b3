using UnityEngine;

/// <summary>
/// The player ship: moves inside a 20-unit border, fires letters, and loses one of its static Lifes
/// on touching a Letter unless shielded.
/// </summary>
public class Ship : GameItem {
	public bool shield = false;
	public float shieldDuration = 0;
	public float ControlSpeed = defaultControlSpeed; //in world units/sec

	/// <summary>
	/// Static so the HUD can read it without a ship reference; Start resets it to 3 for each new
	/// game.
	/// </summary>
	static public int Lifes = 3; 
	static public string LifesString {
		// One '#' per life, e.g. 2 lives gives "##"; Lifes is never negative because hits clamp at
		// 0.
		get { return new string('#', Lifes); }
	}
	
	const float xBorder = 20;
	const float yBorder = 20;
	
	const float shieldTime = 5; //seconds
	const float defaultControlSpeed = 200; //used when left or right are pressed
	
	const bool mouseControlled = false;
	
	tk2dTextMesh textMesh; 
	
	Vector3 firePosOffs = new Vector3( 0, 30, 0);

	/// <summary>
	/// Called after a hit: any remaining life grants a fresh 5-second shield so the ship is not hit
	/// again at once.
	/// </summary>
	private void NewLifeOrGameOver() {
		if (Lifes > 0) {
			Shield (shieldTime);
		} else {
			SideScroller.GameOver();
		}
	}
	
	/// <summary>
	/// While shielded, letter contacts cost nothing and play no sound.
	/// </summary>
	public override void CollidedWith(GameItem item) {
		if (!shield && item is Letter) {
			Lifes = Mathf.Max (0, Lifes - 1);
			SoundPlayer.Play ("explosionSound");
			NewLifeOrGameOver();
		}
				
	}
	
	/// <summary>
	/// A positive durInc extends the shield and a negative one drains it; the duration never stays
	/// below 0 and the colour changes only when the on/off state flips.
	/// </summary>
	public void Shield (float durInc) { //turns shield for duration seconds or increase/decrease current shield
		shieldDuration += durInc;
		if (shieldDuration > 0 && !shield) {
			shield = true;
			textMesh.color = Color.yellow;
			textMesh.Commit();
		} else if (shieldDuration <= 0 && shield){
			shield = false;
			textMesh.color = Color.blue;
			textMesh.Commit();
			shieldDuration = 0;
		}
		if (shieldDuration < 0) shieldDuration = 0;
	}
	
	void Start () {
		textMesh = gameObject.GetComponent<tk2dTextMesh>();
		//position the ship
		gameObject.transform.position = new Vector3 (Screen.width/2, yBorder, 0);
		//register my collision detector
		CollisionDetector.GetShared().Add (this);
		//init the lifes
		Lifes = 3;
		//show the shiled in the beginning
		Shield (shieldTime);
		
	}
	
	// Update is called once per frame
	protected override void Update () 
	{
		float xDir = Input.GetAxis ("Horizontal");
		float yDir = Input.GetAxis ("Vertical");
		var inc = new Vector3 (xDir, yDir, 0)*ControlSpeed*GameTime.deltaTime;
	
		gameObject.transform.position += inc;

		// Keeps the ship 20 units inside the screen edges; z is forced to 0.
		gameObject.transform.position = new Vector3 (Mathf.Clamp(gameObject.transform.position.x, xBorder, Screen.width - xBorder),
			Mathf.Clamp (gameObject.transform.position.y, yBorder, Screen.height - yBorder), 0);
			
		
		// Only one action per frame: a click or Fire1 wins over right-click, which wins over typed
		// keys.
		if (Input.GetMouseButtonDown(0) || Input.GetButtonDown("Fire1")) { //fire when left button is pressed
			gameObject.GetComponent<Weapon>().Fire (gameObject.transform.position + firePosOffs, '\0');
		} else if (Input.GetMouseButtonDown(1) || Input.GetButtonDown("Fire2")) {//switch weapons when right button is pressed
			gameObject.GetComponent<Weapon>().SwitchWeaponType();
		} else if ( Input.anyKeyDown) { //if there's a key pressed fire the corresponding letter
			// Every character typed this frame is fired, so fast typing can launch several letters
			// at once.
			foreach (char c in Input.inputString) {
				gameObject.GetComponent<Weapon>().Fire (gameObject.transform.position + firePosOffs, c);
			}
		}
		
		// Drains the shield by the frame time; GameTime returns 0 while paused, so the shield is
		// frozen then.
		Shield (-1 * GameTime.deltaTime);
	} 
}
