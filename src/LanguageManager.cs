using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Texts of the current language, read from Resources/English or Resources/Russian: one key=value
/// a line, the value being everything after the first '='.
/// </summary>
public static class LanguageManager {

	static Dictionary<string, string> texts = new Dictionary<string, string>();

	//читает файл языка, прежние тексты заменяются
	public static void LoadLanguageFile(Language lang) {
		TextAsset file = (TextAsset)Resources.Load(lang.ToString(), typeof(TextAsset));

		texts.Clear();
		foreach(string line in file.text.Split('\n')) {
			int separator = line.IndexOf('=');
			if(separator > 0) {
				texts[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
			}
		}
	}

	//текст по ключу
	public static string GetText(string key) {
		return texts[key];
	}
}
