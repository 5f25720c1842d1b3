/*
 * Runs the console program end to end: a temporary file holds two tweet lines, and standard input
 * waits, shows, switches the weapon, types x, shows again and waits 40 frames. The test then
 * searches the printed frame reports.
 */
using System;
using System.IO;
using Xunit;

public class StartTests {
	// A whole line of letters, so that the typed letter, fired straight up, hits one of them.
	[Fact]
	public void TheStartShowsTheTweetFiresATypedLetterAndAHitLetterDies() {
		const string tweet = "abcdefghijklmnopqrstuvwxyzabcdefghijklmnopqrs";
		string tweets = Path.GetTempFileName();
		File.WriteAllText(tweets, tweet + "\nbc\n");
		Game.New();
		Console.SetIn(new StringReader("wait 1\nshow\nswitch\ntype x\nshow\nwait 40\n"));
		string output = Game.Output(() => Example.Main(new[] { Game.WordsPath, tweets }));
		Assert.Contains("frame 1 lives ### playing letters: " + tweet, output);
		Assert.Contains("letter a (40, 600)", output);
		Assert.Contains("bullet x (480, 50)", output);
		// The report for frame 43 must list one letter fewer than the tweet: the one the typed x
		// killed.
		string last = output.Substring(output.LastIndexOf("frame 43 lives ### playing letters: "));
		Assert.Equal(tweet.Length - 1, last.Trim().Length - "frame 43 lives ### playing letters: ".Length);
	}
}
