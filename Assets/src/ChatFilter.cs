/*
 * Censors chat text against a word list loaded from a Resources text asset, replacing each match
 * with random symbols of the same length. FilterMessage runs CensorText on the raw text, on a copy
 * with repeated letters collapsed, on the text with spaces removed, and on each three-word window,
 * so words split by spaces or stretched by repeated letters are still caught. If any step throws,
 * the original message is returned.
 */
using UnityEngine;
using System;
using System.Text;
using System.Text.RegularExpressions;

public static class ChatFilter {
	/// <summary>
	/// This stays null until Initialize runs. Before that, CensorText throws and FilterMessage's
	/// catch returns the message unchanged.
	/// </summary>
	static string[] filteredWords;

	const char CHAR_SPACE = ' ';
	const char CHAR_STAR = '*';
	const string STRING_SPACE = " ";
	const string FILTER_REPLACEMENTS = "!@#$%^&*";

	static System.Random random = new System.Random();

	public static void Initialize() {
		filteredWords = Resources.Load<TextAsset>("ChatFilter").text.Split('\n');
		for (int i = 0; i < filteredWords.Length; i++) {
			filteredWords[i] = filteredWords[i].TrimEnd('\n', '\r');
			filteredWords[i] = filteredWords[i].Trim();
		}
	}

	public static string FilterMessage(string message) {
		string original = message;
		try {
			string output = string.Empty;
			CensorText(message, ref output);
			message = output;
			if (message.Length > 1) {
				string reduced = string.Empty;
				char lastChar = CHAR_SPACE;
				foreach (var letter in message) {
					// A letter equal to the one before it is dropped, except stars, so "heeelp"
					// becomes "help". The collapsed version replaces the message only when
					// censoring changed it.
					if (lastChar == letter && letter != CHAR_STAR) { continue; }
					reduced += letter;
					lastChar = letter;
				}
				string cleanedReduced = string.Empty;
				bool changed = CensorText(reduced, ref cleanedReduced);
				if (changed) {
					message = cleanedReduced;
				}
			}

			var split = message.Split(CHAR_SPACE);
			if (split.Length > 1) {
				string removedSpaced = string.Empty;
				for (int i = 0; i < split.Length; i++) {
					removedSpaced += split[i];
					// The growing space-free text is censored after each word is appended, so a
					// word spread over several tokens is caught once enough of it has joined.
					CensorText(removedSpaced, ref removedSpaced);
				}
				var spaceIndices = PooledList<int>.Get();
				for (int i = 0; i < message.Length; i++) {
					if (message[i] == CHAR_SPACE) { spaceIndices.Add(i); }
				}
				string removedSpacedCensored = string.Empty;
				CensorText(removedSpaced, ref removedSpacedCensored);
				for (int i = 0; i < spaceIndices.Count; i++) {
					// Spaces go back at their original indices in ascending order. This lines up
					// only because censoring keeps length: "ab cd" strips to "abcd", and inserting
					// at index 2 restores "ab cd".
					removedSpacedCensored = removedSpacedCensored.Insert(spaceIndices[i], STRING_SPACE);
				}
				if (removedSpacedCensored != message) { message = removedSpacedCensored; }

				spaceIndices.ReturnToPool(false);
			}

			if (split.Length > 2) {
				for (int i = 1; i < split.Length - 1; i++) {
					string combined = split[i - 1] + split[i] + split[i + 1];
					string cleanedCombined = string.Empty;
					CensorText(combined, ref cleanedCombined);
					cleanedCombined = cleanedCombined.Insert(split[i - 1].Length, STRING_SPACE);
					cleanedCombined = cleanedCombined.Insert(split[i - 1].Length + split[i].Length + 1, STRING_SPACE);
					// Censoring keeps length, so the two spaces can be put back at the lengths of
					// the first and second words. Replace then swaps every occurrence of that
					// exact three-word text.
					message = message.Replace(split[i - 1] + STRING_SPACE + split[i] + STRING_SPACE + split[i + 1], cleanedCombined);
				}
			}
			return message;
		}
		catch (Exception) {
			return original;
		}
	}

	static bool CensorText(string text, ref string output) {
		if (text == null) throw new ArgumentNullException("text");

		// for each filtered word
		// use case insensitivity
		// match on word boundaries
		// replace matching text with an equal number of random symbols
		string txt = text;
		for (int i = 0; i < filteredWords.Length; i++) {
			string pattern = ToRegexPattern(filteredWords[i]);
			txt = Regex.Replace(txt, pattern, StarCensoredMatch, RegexOptions.Compiled | RegexOptions.IgnoreCase);
		}
		output = txt;
		if (txt != text) { return true; }
		return false;
	}

	// match evaluator for RegEx
	// replaces the captured text with an equal number of random symbols
	static string StarCensoredMatch(Match m) {
		string word = m.Captures[0].Value;
		StringBuilder sb = new StringBuilder();
		// Each replacement has exactly as many symbols as the match has characters; the
		// index-based space reinsertion in FilterMessage depends on this.
		for (int i = 0; i < word.Length; i++) { sb.Append(FILTER_REPLACEMENTS[random.Next(0, FILTER_REPLACEMENTS.Length)]); }
		return sb.ToString();
	}

	/// <summary>
	/// Turns a wildcard entry into a whole-word pattern, where ? becomes any single character. For
	/// example, "f*k" escapes to "f\*k", becomes "f.*?k", then "\bf.*?k\b". A leading * instead
	/// becomes a lazy run of word characters.
	/// </summary>
	static string ToRegexPattern(string wildcardSearch) {
		const string regex1 = @"\*";
		const string regex2 = ".*?";
		const string regex3 = @"\?";
		const string regex4 = @".";
		const string regex5 = @"(^\b)*?\w*?";
		const string regex6 = @"\b";
		// convert * to .*? - matches anything
		// convert ? to . - matches any single character
		string pattern = Regex.Escape(wildcardSearch);
		pattern = pattern.Replace(regex1, regex2);
		pattern = pattern.Replace(regex3, regex4);
		if (pattern.StartsWith(regex2)) {
			pattern = regex5 + pattern.Substring(regex2.Length);
		}
		StringBuilder sb = new StringBuilder();

		// only match the word if it appears as a full word (and not part of a larger word)
		sb.Append(regex6);
		sb.Append(pattern);
		sb.Append(regex6);
		return sb.ToString();
	}
}
