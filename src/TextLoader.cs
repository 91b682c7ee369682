/*
 * Builds a static key-to-text lookup from a text resource the first time GetText runs. Entries are
 * split on '$'. Each entry's key and value are split on a tab and trimmed of newline characters.
 */
using UnityEngine;
using System.Collections.Generic;

// 2014/10/18 v1a add
public sealed class TextLoader // 今回はドキュメントないので単独 NOTE
{
	private static Dictionary<string, string> loadedText;

	public static void LoadText()
	{
		var language = Application.systemLanguage.ToString();
		ConsoleLogger.Log("[TEXT] System language " + language); //for debug

		// 2014/11/16 現時点だと_JPをそのまま入力する形で運用 NOTE

		var textName = "JP";

		var languageFile = (TextAsset)Resources.Load("Text/Text_" + textName);
		var languageText = languageFile.text;
		var separatedText = languageText.Split("$".ToCharArray());
		loadedText = new Dictionary<string, string>();
		for (int i = 0; i < separatedText.Length; i++) {
			var keyValuePair = separatedText[i].Split('\t');
			// A duplicate key makes Add throw, and an entry without a tab makes keyValuePair[1]
			// throw, so a trailing '$' followed by an empty entry fails too.
			loadedText.Add(keyValuePair[0].Trim(System.Environment.NewLine.ToCharArray()), keyValuePair[1].Trim(System.Environment.NewLine.ToCharArray()));
		}
	}

	public static string GetText(string key)
	{
		if (loadedText == null) LoadText();
		// An unknown key throws KeyNotFoundException.
		return loadedText[key];
	}
}
