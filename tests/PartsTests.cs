/*
 * Most tests start a game with Game.Start, place letters with Game.Put at screen coordinates and
 * advance it with Game.Frames or Player.Frame, then check one part on its own. Components such as
 * Wander, Steer, Follow or Rotating are added by hand, so only the behaviour under test acts on a
 * letter. Static state such as Input, Player's textures and Letter.LivingLetters is set or read
 * directly through the type.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The parts the game rests on: lexicon, life, steering, pause, sound, pooling, the spatial table
// and the image effect.
public class PartsTests {
	[Fact]
	public void TheLexiconFindsWordsInTheLettersGivenInAnyOrder() {
		var lexicon = new Lexicon();
		// The text mixes \r\n and \n endings, has a blank line and a capitalised word, so the
		// checks below expect each of these still to give the lowercase word.
		lexicon.LoadDictionary("Cat\r\n\r\ncats\nsat\nat\n");
		// Letters match in any order and either case: TcA holds the same letters as cat.
		Assert.Equal("cat", lexicon.GetWordFromCharacters("TcA"));
		Assert.Null(lexicon.GetWordFromCharacters("dog"));
		Assert.True(lexicon.Included("cat"));
		Assert.False(lexicon.Included("dog"));
		// stac can spell both cat and cats, and the longest is expected.
		Assert.Equal("cats", lexicon.FindLongestWordWithCharacters("stac"));
		// The x in tsxa fits no word and is left unused, and sat is preferred over the shorter at.
		Assert.Equal("sat", lexicon.FindLongestWordWithCharacters("tsxa"));
		// With no word to spell, the lexicon answers an empty string, while LexicalTree below
		// answers null for the same case.
		Assert.Equal("", lexicon.FindLongestWordWithCharacters("xyz"));

		// The tree is filled word by word rather than from dictionary text.
		var tree = new LexicalTree();
		tree.AddWord("cat");
		tree.AddWord("at");
		Assert.Equal("cat", tree.FindLongestWordWithCharacters2("tca"));
		Assert.Equal("at", tree.FindLongestWordWithCharacters2("xta"));
		Assert.Null(tree.FindLongestWordWithCharacters2("xyz"));
	}

	[Fact]
	public void ALetterWhoseTimeRunsOutFadesAndIsRecycled() {
		Game.Start("");
		Letter letter = Game.Put('x', 300, 300);
		Game.Frames(1);
		Life life = letter.gameObject.GetComponent<Life>();
		// Set after the first frame, so the letter is already live when its lifetime is cut to a
		// quarter.
		life.LifeTime = 0.25f;
		Game.Frames(3);
		Assert.True(life.Dying);
		Assert.Equal(0.75f, letter.gameObject.GetComponent<tk2dTextMesh>().color.a, 3);
		Game.Frames(5);
		// Once recycled, the letter leaves Game.All and the living count drops to zero.
		Assert.DoesNotContain(letter, Game.All<Letter>());
		Assert.Equal(0, Letter.LivingLetters);

		// With 3 points lost and 5 healed, the points are expected to stop at MaxPoints rather
		// than go above it.
		life.Hit(3);
		life.Heal(5);
		Assert.Equal(life.MaxPoints, life.Points);
	}

	[Fact]
	public void WanderTurnsALetterNowAndThen() {
		Game.Start("");
		Letter letter = Game.Put('x', 480, 400);
		letter.gameObject.AddComponent<Wander>();
		// Distinct orientations are counted, so more than ten over 90 frames means the heading
		// changed repeatedly and not just once.
		var orientations = new HashSet<float>();
		for (int i = 0; i < 90; i++) {
			Player.Frame();
			orientations.Add(letter.Orientation);
		}
		Assert.True(orientations.Count > 10);
	}

	// Falling towards the bottom wall, it turns away before it gets there.
	[Fact]
	public void TheWhiskersTurnALetterAwayFromAWall() {
		Game.Start("");
		Letter letter = Game.Put('x', 480, 150);
		letter.gameObject.AddComponent<Steer>();
		// Orientation 90 heads towards the bottom wall, with y falling as the letter moves down.
		letter.Orientation = 90;
		letter.Speed = 120;
		Game.Frames(10);
		Assert.NotEqual(90, letter.Orientation);
		// Still above y 50 after ten frames, and still in the game after 150 more, so it never
		// reached the wall.
		Assert.True(letter.Position.y > 50);
		Game.Frames(150);
		Assert.Contains(letter, Game.All<Letter>());
	}

	// Heading down, it turns away from an item close ahead of it, and not from one behind it.
	[Fact]
	public void SteerTurnsALetterAwayFromAnItemAheadOfIt() {
		Game.Start("");
		Letter ahead = Game.Put('x', 480, 400);
		Letter behind = Game.Put('y', 200, 400);
		// a, at y 395, lies just ahead of the letter at y 400, and b, at y 405, lies just behind
		// the other one.
		Game.Put('a', 478, 395);
		Game.Put('b', 200, 405);
		foreach (Letter letter in new[] { ahead, behind }) {
			letter.gameObject.AddComponent<Steer>();
			letter.Orientation = 90;
		}
		Game.Frames(2);
		Assert.True(ahead.Orientation > 90);
		// Exactly 90: the item behind causes no turn at all.
		Assert.Equal(90, behind.Orientation);
	}

	[Fact]
	public void FollowSteersTowardsItsTargetUntilItIsClose() {
		Game.Start("");
		Letter target = Game.Put('a', 400, 300);
		Letter follower = Game.Put('b', 300, 300);
		follower.Orientation = 90;
		follower.gameObject.AddComponent<Follow>().Target = target.transform;
		Game.Frames(1);
		// While the target is 100 away, the follower is expected to steer.
		Assert.Equal(90, follower.SteerAngle);
		// Moves the target to 9 below the follower, which counts as close, so the steer angle must
		// drop to 0.
		target.transform.position = follower.Position + new Vector3(0, -9, 0);
		Game.Frames(1);
		Assert.Equal(0, follower.SteerAngle);
	}

	[Fact]
	public void RotatingSpinsALettersFace() {
		Game.Start("");
		Letter letter = Game.Put('x', 300, 300);
		letter.gameObject.AddComponent<Rotating>();
		Game.Frames(3);
		Assert.Equal(-100, letter.FaceRotation, 3);
	}

	[Fact]
	public void PauseFreezesMovementSteeringAndTheShieldUntilPlay() {
		Game.Start("a");
		Game.Frames(1);
		Letter letter = Game.All<Letter>()[0];
		Wander wander = letter.gameObject.GetComponent<Wander>();
		Ship ship = Game.Find<Ship>();
		Vector3 position = letter.Position;
		// These snapshots, taken before pausing, must stay unchanged through ten paused frames,
		// while GameTime.time keeps rising.
		float countdown = wander.timeUntilNextSteering;
		float shield = ship.shieldDuration;
		float time = GameTime.time;
		SideScroller.Pause();
		Game.Frames(10);
		Assert.Equal(position, letter.Position);
		Assert.Equal(countdown, wander.timeUntilNextSteering);
		Assert.Equal(shield, ship.shieldDuration);
		Assert.True(GameTime.time > time);
		// After Play, one frame is enough to move the letter and run the shield down again.
		SideScroller.Play();
		Game.Frames(1);
		Assert.NotEqual(position, letter.Position);
		Assert.True(ship.shieldDuration < shield);
	}

	[Fact]
	public void SoundPlayerPlaysTheNamedSoundAndLogsAnUnknownOne() {
		Game.Start("");
		// Game.Output captures what the call writes; it is trimmed of surrounding whitespace, so
		// the message must match exactly.
		Assert.Equal("sound: explosionSound", Game.Output(() => SoundPlayer.Play("explosionSound")).Trim());
		Assert.Equal("SoundPlayer: sound \"bang\" not found!", Game.Output(() => SoundPlayer.Play("bang")).Trim());
	}

	[Fact]
	public void TheFactoryHandsARecycledItemOutOnceAgain() {
		Game.Start("");
		var factory = new GameItemFactory<Letter>(Game.Find<SideScroller>().LetterPrefab);
		Letter letter = factory.Make();
		// Recycling twice must not queue the letter twice: the next Make returns it, and the Make
		// after that returns a different item.
		factory.Recycle(letter);
		factory.Recycle(letter);
		Assert.DoesNotContain(letter, Game.All<Letter>());
		Assert.Same(letter, factory.Make());
		Assert.False(letter.Recycled);
		Assert.Contains(letter, Game.All<Letter>());
		Assert.NotSame(letter, factory.Make());
	}

	[Fact]
	public void TheSpatialTableFindsItemsInAndAroundACell() {
		Game.Start("");
		Letter a = Game.Put('a', 50, 50);
		Letter b = Game.Put('b', 85, 50);
		Letter far = Game.Put('c', 500, 500);
		var table = new SpatialTable<GameItem>();
		// Cells are 40 units on a 960 by 640 area: a at x 50 lies in cell 1 and b at x 85 in cell
		// 2, which are neighbours, while far at (500, 500) is many cells away.
		table.Setup(960, 640, 40);
		table.RegisterObject(a);
		table.RegisterObject(b);
		table.RegisterObject(far);
		Assert.Contains(b, table.GetNearbyItems(a));
		Assert.DoesNotContain(far, table.GetNearbyItems(a));
		// (45, 45) shares a's cell and its neighbourhood reaches b's, so both are returned in
		// registration order; a position with nothing nearby gives null rather than an empty list.
		Assert.Equal(new GameItem[] { a, b }, table.GetItemsNearPosition(new Vector3(45, 45, 0)));
		Assert.Null(table.GetItemsNearPosition(new Vector3(300, 300, 0)));
	}

	[Fact]
	public void ThePixelizerShowsTheImageInBlocks() {
		Game.Start("");
		SimplePixelizer pixelizer = new GameObject("camera").AddComponent<SimplePixelizer>();
		pixelizer.pixelizeX = 2;
		pixelizer.pixelizeY = 2;
		// Each source pixel has its index as red, so every pixel is distinct and a wrong pick
		// shows.
		Player.Rendered = new RenderTexture(4, 4);
		Player.Displayed = new RenderTexture(4, 4);
		for (int i = 0; i < 16; i++)
			Player.Rendered.pixels[i] = new Color(i, 0, 0);
		Game.Frames(1);
		// Each output pixel takes the pixel at row and column one within its 2 by 2 block: for x 0
		// and y 0 the index is (0 + 1) * 4 + 0 + 1, pixel 5.
		for (int y = 0; y < 4; y++)
			for (int x = 0; x < 4; x++)
				Assert.Equal(Player.Rendered.pixels[(y / 2 * 2 + 1) * 4 + x / 2 * 2 + 1], Player.Displayed.pixels[y * 4 + x]);

		// A block size of zero is expected to be raised to one, which makes the output a plain
		// copy of the input.
		pixelizer.pixelizeX = 0;
		pixelizer.pixelizeY = 0;
		Game.Frames(1);
		Assert.Equal(1, pixelizer.pixelizeX);
		Assert.Equal(Player.Rendered.pixels, Player.Displayed.pixels);
	}
}
