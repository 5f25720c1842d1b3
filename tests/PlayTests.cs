/*
 * Each test starts a game from a tweet string and plays it by setting Input fields and advancing
 * frames, then checks letters, the ship, its bullets and its lives. The tweet's first line is laid
 * out first, and the next line appears only once none of the first line's letters are left.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game in play: the tweet's letters, the ship, its bullets and the lives.
public class PlayTests {
	[Fact]
	public void TheTweetIsLaidOutAndItsLettersFall() {
		Game.Start("Hi");
		List<Letter> letters = Game.All<Letter>();
		Assert.Equal("Hi", Game.Characters(letters));
		// The first letter starts at (40, 600) and must have fallen below y 500 after 30 frames.
		Assert.Equal(new Vector3(40, 600, 0), letters[0].Position);
		Game.Frames(30);
		Assert.True(letters[0].Position.y < 500);
	}

	[Fact]
	public void TheShipMovesInsideItsBorderFiresAndSwitchesWeapons() {
		Game.Start("");
		Ship ship = Game.Find<Ship>();
		// A hundred frames of full right input reach the border, so the ship is expected to stop
		// at x 940.
		for (int i = 0; i < 100; i++) {
			Input.Axes["Horizontal"] = 1;
			Player.Frame();
		}
		Assert.Equal(new Vector3(940, 20, 0), ship.Position);

		// Fire1 shoots a '|' bullet 30 above the ship.
		Input.Buttons.Add("Fire1");
		Player.Frame();
		Bullet bullet = Assert.Single(Game.All<Bullet>());
		Assert.Equal('|', bullet.Character);
		Assert.Equal(new Vector3(940, 50, 0), bullet.Position);
		// Each typed character becomes a bullet of that letter at the same height.
		Input.inputString = "ab";
		Player.Frame();
		Assert.Equal("ab", string.Concat(Game.All<Bullet>().FindAll(b => b.Position.y == 50).ConvertAll(b => b.Character)));

		// a light bullet takes half a letter's points, and after Fire2 a heavy one takes them all
		Letter light = Game.Put('x', 300, 300);
		Letter heavy = Game.Put('y', 600, 300);
		Weapon weapon = Game.Find<Weapon>();
		weapon.Fire(new Vector2(300, 290));
		// Fire2 switches weapons between the two shots, so the shot at x 300 is light and the shot
		// at x 600 is heavy.
		Input.Buttons.Add("Fire2");
		Player.Frame();
		weapon.Fire(new Vector2(600, 290));
		Game.Frames(2);
		// Half of a whole letter's 10 points is left.
		Assert.Equal(5, light.gameObject.GetComponent<Life>().Points);
		Assert.False(light.DeadOrDying);
		Assert.True(heavy.DeadOrDying);
	}

	[Fact]
	public void AHitLetterDiesAndTheNextTweetComesWhenNoneAreLeft() {
		Game.Start("a\nbc");
		Letter a = Assert.Single(Game.All<Letter>());
		Input.Buttons.Add("Fire2");
		Player.Frame();
		// Fire2 beforehand makes this a heavy shot that kills a in one hit.
		Game.Find<Weapon>().Fire(a.Position);
		Game.Frames(2);
		Assert.True(a.DeadOrDying);
		Assert.Contains(a, Game.All<Letter>());
		// A dying letter stays listed until its fade ends, and only then does the second line, bc,
		// come in.
		Game.Frames(6);
		Assert.Equal("bc", Game.Characters(Game.All<Letter>()));
		Assert.Equal(2, Letter.LivingLetters);
		// the dead letter comes back from the factory with its life whole
		Assert.Equal(10, a.gameObject.GetComponent<Life>().Points);
	}

	[Fact]
	public void ALetterTouchingTheShipCostsALifeUnlessTheShieldIsUp() {
		Game.Start("");
		Ship ship = Game.Find<Ship>();
		Game.Put('x', 480, 20);
		for (int lifes = 3; lifes > 0; lifes--) {
			Game.Frames(1);
			Assert.Equal(lifes, Ship.Lifes);
			// The negated remaining duration brings the shield down, so the next frame's touch
			// costs a life and plays the explosion.
			ship.Shield(-ship.shieldDuration);
			Assert.Contains("sound: explosionSound", Game.Output(() => Game.Frames(1)));
			Assert.Equal(lifes - 1, Ship.Lifes);
		}
		// Losing the third life pauses the game.
		Assert.True(GameTime.Paused);
	}

	[Fact]
	public void ALetterLeavingTheScreenDiesAndAClickedOneTurnsGreen() {
		Game.Start("");
		// x -5 is already off the left edge, and the click at (303, 296) falls 3 across and 4 down
		// from the other letter.
		Letter gone = Game.Put('x', -5, 300);
		Letter clicked = Game.Put('y', 300, 300);
		Input.MouseButtons[0] = true;
		Input.mousePosition = new Vector3(303, 296, 0);
		Game.Frames(1);
		Assert.DoesNotContain(gone, Game.All<Letter>());
		Assert.Equal(1, Letter.LivingLetters);
		Assert.Equal(Color.green, clicked.Color);
	}
}
