/*
 * Draws one pooled character through a tk2d text mesh whose alpha follows its Life component until
 * Life calls Kill, which breaks the letter from its word and returns it to the shared factory.
 * CreateLetter also registers it with the collision detector. Touching a letter of another word
 * can merge both words through the Lexicon, and collision or mouse events tint the letter until
 * Update's timer turns it white again.
 */
using UnityEngine;
using System.Collections.Generic;

// a singe letter in the playing world
public class Letter : GameItem, ILiving
{
	const float MAX_MOVE = 3.0f;
	const float MIN_SCALE = 0.1f;
	const float MAX_SCALE = 30f;
	const float standardFontSize = 100f;
	
	public static int NumberOfLetters;
	public static int LivingLetters;
	
	static GameItemFactory<Letter> factory = null;
	
	static GameObject letters;
	
	tk2dTextMesh textMesh;
	
	char _character = '#';

	Color _color;
	float _alpha = 1.0f;
	float _scale = 1.0f;
	Life life;
	
	float collisionShowTime = 0.0f;
	bool collided = false;

	public char Character
	{
		get
		{
			return _character;
		}
		set
		{
			_character = value;
			
			string str = _character.ToString();
			
			// tk2d only rebuilds the mesh on Commit, so every setter that changes the mesh
			// commits; the GameObject is also renamed to the character.
			textMesh.text = str;
			this.name = str;
			textMesh.Commit();
		}
	}
	
	public Color Color
	{
		get
		{
			return _color;
		}
		set
		{
			_color = value;
			RefreshColor();
		}
	}
	
	public float Alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
			RefreshColor();
		}
	}
	
	public float Scale
	{
		get
		{
			return _scale;
		}
		set
		{
			_scale = value;
			textMesh.scale = new Vector3(_scale, _scale, 1f);
			textMesh.Commit();
		}
	}
	
	// life: true als de letter dood is, of juuuust even niet meer
	public bool DeadOrDying
	{
		get { return life.Dead || life.Dying; }
	}
	
	/// <summary>
	/// The parent object and the factory are looked up only once, so the prefab passed on the first
	/// call is used for every later letter. Per-use state is reset because the factory can hand
	/// back a recycled instance.
	/// </summary>
	public static Letter CreateLetter( char ch, GameObject letterPrefab )
	{
		if (letters == null) {
			letters = GameObject.Find("letters");
		}
		
		if ( factory == null )
		{
			factory = new GameItemFactory<Letter>( letterPrefab );
		}

		Letter letter = factory.Make();
		var go = letter.gameObject;
		letter.life = go.GetComponent<Life>();
		letter.life.Reset();
		letter.collided = false;
		letter.collisionShowTime = 0.0f;
		letter.Word = null;
		
		letter.transform.parent = letters.transform;
		
		// textMesh has to be set before the Character and Color setters below, since both write to
		// it; the Color setter also reads life, which is set above.
		letter.textMesh = go.GetComponent<tk2dTextMesh>();
		
		CollisionDetector.GetShared().Add( letter );
		
		letter.Character = ch;
		
		letter._alpha = 1.0f;
		letter.Color = Color.white;
		letter.RefreshColor();
		
		letter.textMesh = go.GetComponent<tk2dTextMesh>();
		
		letter.MaxSpeed = 400;
		
		NumberOfLetters += 1;
		
		return letter;
	}

	public static void RemoveAll()
	{
	}
	
	public int BinNumber = -1;
	
	void Recycle()
	{
		foreach (Steer steer in gameObject.GetComponents<Steer>())
		{
			Destroy(steer);
		}
		
		CollisionDetector.GetShared().Remove(this);
		
		if ( factory != null )
		{
			factory.Recycle( this );
			
			NumberOfLetters -= 1;
		}
	}
	
	void RefreshColor()
	{
		try
		{
			// The final alpha is the letter's own alpha times Life's fade value, e.g. 1.0 × 0.5
			// halfway through dying. Any exception is logged instead of thrown.
			textMesh.color = new Color( _color.r, _color.g, _color.b, _alpha * life.LifeTimeAlpha );
			textMesh.Commit();
			
		}
		catch (System.Exception e)
		{
			Debug.Log("TextMesh: " + textMesh);
			Debug.Log("Exception: " + e.ToString());
		}
	}
	
	public void RefreshLifeDisplay()
	{
		RefreshColor();
	}
	
	// life: deze functie roept life aan om de letter te laten sterven
	public void Kill()
	{
		if ( this.Word != null )
		{
			this.Word.BreakUp( this );
		}
		Recycle();
		LivingLetters--;
	}
	
	// life: deze functie roept life aan om de letter te laten pijn lijden
	public void Hit( float hitPoints )
	{
		life.Hit( hitPoints );
	}
	
	public void ShowCollision()
	{
		if ( !collided )
		{
			Color = Color.red;
			collisionShowTime = 0.5f;
			collided = true;
		}
	}
	
	public bool IsWordHeadOrTail()
	{
		if ( Word == null ) {
		    return true;
		}
		return Word.IsHeadOrTail( this );
	}
    
	public Word Word;

	public override void CollidedWith( GameItem item )
	{
		if ( !collided )
		{
			Letter other = item as Letter;
			if ( other != null )
			{
				if ( !other.collided && Word != other.Word && Word != null && other.Word != null )
				{
					string characters1 = Word.Characters.ToLower();
					string characters2 = other.Word.Characters.ToLower();
					
					string characters = characters1 + characters2;
					
					string str = Lexicon.GetShared().FindLongestWordWithCharacters( characters );
					
					// Merge only if the found word is longer than either word alone. If the words
					// "cat" and "s" touch and the lexicon holds "cats", then 4 > 3 and 4 > 1, so
					// they merge. An empty result never passes.
					if ( (str.Length > characters1.Length) && (str.Length > characters2.Length) )
					{
						Word.MergeWith( other.Word, str );
					}
				}
				// Either way, the letter ignores further collisions for 20 game seconds. No tint
				// is set here, so Update only turns it white afterwards.
				collided = true;
				collisionShowTime = 20f;
			}
		}
	}
	
	public override void EnteredOutside(WallCollison whichWall) {
		Steer steer = gameObject.GetComponent<Steer>();
		if (steer != null)
		{
			Debug.Log(string.Format("died! smoothed strength1: {0} smoothed strength2: {1} special wall case: {2} " +
			                        "choose whisker 1: {3} corner: {4}",
				steer.SmoothedStrength1, steer.SmoothedStrength2, steer.specialWallCase,
				steer.chooseWhisker1ForSpecialCase, steer.cornerCase));
		}
		if (KillOutside)
			Kill();
	}
	
	public override void MouseAction( int buttonNr, bool down )
	{
		if ( !collided )
		{
			Color = Color.green;
		}
		collisionShowTime = 0.5f;
		collided = true;
	}
	
	public override string ToString()
	{
		return "Letter(" + Character.ToString() + ")";
	}

	public bool KillOutside = true;

	void Start ()
	{
	}

	protected override void Update ()
	{
		base.Update();
		
		if ( collided )
		{
			// One timer serves the red (0.5), green (0.5) and collision (20) cases. Once it drops
			// below zero, the letter goes back to white and can collide again.
			collisionShowTime -= GameTime.deltaTime;
			
			if ( collisionShowTime < 0f )
			{
				Color = Color.white;
				collided = false;
			}
		}
	}
}
