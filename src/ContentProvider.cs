using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out the tweets of the feed in order, starting again after the last.
/// </summary>
public class ContentProvider {
	List<Tweet> tweets = new List<Tweet>();
	int nextTweet = 0;
	
	static ContentProvider theContentProvider = new ContentProvider();
	
	public static ContentProvider GetShared() {
		return theContentProvider;
	}
	
	// One tweet a line; blank lines are skipped.
	public void LoadTweets( string feed ) {
		foreach ( string line in feed.Split( '\n' ) ) {
			string text = line.TrimEnd( '\r' );
			if ( text.Trim().Length > 0 ) {
				tweets.Add( new Tweet( text ) );
			}
		}
		Debug.Log("tweets in feed: " + tweets.Count);
	}
	
	// With no tweets loaded, the tweet has no text.
	public Tweet NextTweet() {
		if ( tweets.Count == 0 ) {
			return new Tweet( string.Empty );
		}
		Tweet tweet = tweets[ nextTweet ];
		nextTweet = ( nextTweet + 1 ) % tweets.Count;
		return tweet;
	}
}
