/// <summary>
/// One tweet of the feed; SideScroller lays out its Text as letters.
/// </summary>
public class Tweet {
	public string Text;
	
	public Tweet (string text) {
		Text = text;
	}
}
