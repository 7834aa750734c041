/*
 * Parses the Localization table once, on the first GetText call, and caches it. Each line splits
 * at its first '=', the value is trimmed, a later duplicate key wins, and lines with no '=' or an
 * empty key are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

// тексты по ключам из таблицы Resources/Localization.txt (строки "ключ=текст"); нет ключа - сам ключ
public static class Localer
{
	private static Dictionary<string, string>	_texts;

	public static string GetText(string key)
	{
		if (_texts == null)
		{
			_texts								= new Dictionary<string, string>();
			TextAsset table						= (TextAsset)Resources.Load("Localization", typeof(TextAsset));
			foreach (string line in table.text.Split('\n'))
			{
				int separator					= line.IndexOf('=');
				if (separator > 0)
					_texts[line.Substring(0, separator)] = line.Substring(separator + 1).Trim();
			}
		}

		return _texts.GetValueOrDefault(key, key);
	}
}
