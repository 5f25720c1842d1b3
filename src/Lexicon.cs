/*
 * Stores words under their alphabetized letters, so anagrams share one key and only the first word
 * added for a key is kept. The same sorted keys feed a LexicalTree used for membership and
 * longest-word searches, whose answers are cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lexicon {
	Dictionary<string, string> sortedStringKeyWords = new Dictionary<string, string>();
	Dictionary<string, string> longestWordCache = new Dictionary<string, string> ();
	LexicalTree lexicalTree = new LexicalTree ();
	
	
	public Lexicon () {
	}
	
	static Lexicon theLexicon = new Lexicon();
	
	public static Lexicon GetShared() {
		return theLexicon;
	}
	
	public void AddWord( string word ) {
	    string sortedWord = Utilities.Alphabetize(word);
		if ( !sortedStringKeyWords.ContainsKey( sortedWord ) ) {
			sortedStringKeyWords.Add( sortedWord, word );
		}
		
		lexicalTree.AddWord (sortedWord);
	}
	
	public void LoadDictionary( string wordList ) {
		int wordCount = 0;
		
		string thisWord = string.Empty;
		
		// The loop runs one step past the end and treats it as a line break, so a last word
		// without one is still added. '\r' is dropped, so "Ab\r\ncd" gives "ab" and "cd".
		for ( int i = 0; i <= wordList.Length; i++ ) {		
			char chr = i < wordList.Length ? wordList[ i ] : '\n'; //a last word with no line break ends here
			if  ( chr == '\n' ) {
				if ( thisWord.Length > 0 ) {
					AddWord( thisWord.ToLower() );
					wordCount += 1;
				}
				thisWord = string.Empty;
			} else if ( chr != '\r' ){
				thisWord += chr;
			}
		}
		Debug.Log("words in lexicon: " + wordCount);
	}
	
	public string GetWordFromCharacters( string characters )
	{
	    string sortedCharacters = Utilities.Alphabetize( characters.ToLower() );
		string theWord;
		if ( sortedStringKeyWords.TryGetValue( sortedCharacters, out theWord ) )
		{
			return theWord;
		}

		return null;
	}
	
	public bool Included ( string word ) {
	    return lexicalTree.CheckWord(Utilities.Alphabetize(word.ToLower()));
	}
	
	public string FindLongestWordWithCharacters( string characters )
	{
		// The input is not lowercased here; Letter lowers it before calling. A miss returns an
		// empty string and is not cached. The tree's result can index the dictionary because
		// AddWord puts every tree key into it.
		string sortedCharacters = Utilities.Alphabetize( characters );
		string theWord;
		if ( !longestWordCache.TryGetValue( sortedCharacters, out theWord ) ) {
			string lexicalTreeResult = lexicalTree.FindLongestWordWithCharacters(sortedCharacters);	
			if (lexicalTreeResult == null)
				return string.Empty;
			theWord = sortedStringKeyWords[lexicalTreeResult];	
			longestWordCache[sortedCharacters] = theWord;
		}
		return theWord;
	}
}
