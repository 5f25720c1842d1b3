/*
 * Stores words as a character trie: each node maps the next character to a child, and a '\0' key
 * with a null value marks that the path to this node spells a stored word. Lookups walk one
 * character per level, and the searches recurse while spending letters from a pool.
 */
using System.Collections.Generic;

public class LexicalTree {
	private Dictionary<char,LexicalTree>	tree = new Dictionary<char,LexicalTree>();
	public LexicalTree()
	{
	}
	public void AddWord(string word)
	{
		if (word.Length == 0) {
			tree['\0'] = null;
		}
		else {
			if (!tree.ContainsKey(word[0])) {
				tree[word[0]] = new LexicalTree();
			}
			tree[word[0]].AddWord(word.Substring(1));
		}
	}
	public bool CheckWord(string word)
	{
		if (word.Length == 0) {
			return tree.ContainsKey('\0');
		}
		else {
			LexicalTree subtree;
			if (tree.TryGetValue(word[0], out subtree)) {
				return subtree.CheckWord(word.Substring(1));
			}
			else {
				return false;
			}
		}
	}
	/// <summary>
	/// Spends letters only in their given order, so it finds the longest stored word that is a
	/// subsequence of characters; null means none, and empty means only the word ending at this
	/// node. With "at" stored, "ta" gives null.
	/// </summary>
	public string FindLongestWordWithCharacters(string characters)
	{
		int bestlen = 0;
		string bestword = null;
		
		if (characters.Length == 0) {
			if (tree.ContainsKey('\0'))
				return string.Empty;
			else
				return null;
		}
		for (int i=0; i<characters.Length; i++) {
			LexicalTree subtree;
			if (tree.TryGetValue(characters[i], out subtree)) {
				string subword = subtree.FindLongestWordWithCharacters(characters.Substring(i+1));
				if (subword != null) {
					subword = characters[i] + subword;
					if (subword.Length > bestlen) {
						bestword = subword;
						bestlen = subword.Length;
					}
				}
			}
		}
		if (bestword == null) {
			if (tree.ContainsKey('\0'))
				return string.Empty;
			else
				return null;
		}
		return bestword;
	}
	/// <summary>
	/// Removing just the used letter lets later letters come from anywhere in the pool, so "ta"
	/// finds "at"; among equal lengths the first found is kept.
	/// </summary>
	public string FindLongestWordWithCharacters2(string characters)
	{
		int bestlen = 0;
		string bestword = null;
		
		if (characters.Length == 0) {
			if (tree.ContainsKey('\0'))
				return string.Empty;
			else
				return null;
		}
		for (int i=0; i<characters.Length; i++) {
			LexicalTree subtree;
			if (tree.TryGetValue(characters[i], out subtree)) {
				string subword = subtree.FindLongestWordWithCharacters2(characters.Remove(i, 1));
				if (subword != null) {
					subword = characters[i] + subword;
					if (subword.Length > bestlen) {
						bestword = subword;
						bestlen = subword.Length;
					}
				}
			}
		}
		if (bestword == null) {
			if (tree.ContainsKey('\0'))
				return string.Empty;
			else
				return null;
		}
		return bestword;
	}
}
