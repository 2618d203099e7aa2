using System;
using System.Collections.Generic;
using System.Security;

/// <summary>
/// A text table read from a "Words" root: each "Word" child holds an ID and one text per
/// language (CN, EN, JP columns), of which only the current language's is kept, falling back to
/// CN. The word table, the error-code table and the item-name table share this shape. The word
/// table may also carry "ForbiddenWord" children (attribute Word), the words that chat, faction
/// names and notices may not hold; those are shared by every instance.
/// </summary>
public class WordConfig : ConfigBase
{
	private static readonly string[] LanguageColumns = { "CN", "EN", "JP" };

	private static List<string> _forbiddenWords = new List<string>();

	protected Dictionary<int, string> _mWordDic = new Dictionary<int, string>();

	private int _mLanguage = 0;

	public WordConfig()
	{
		_mLanguage = Starter.Language;
	}

	public override bool Load(SecurityElement element)
	{
		if (element.Tag != "Words")
		{
			return false;
		}
		if (element.Children == null)
		{
			return true;
		}
		string column = (_mLanguage >= 0 && _mLanguage < LanguageColumns.Length) ? LanguageColumns[_mLanguage] : "CN";
		foreach (SecurityElement child in element.Children)
		{
			if (child.Tag == "Word")
			{
				int id = StrParser.ParseDecInt(child.Attribute("ID"), -1);
				if (id == -1)
				{
					continue;
				}
				string text = child.Attribute(column);
				if (text == null)
				{
					text = StrParser.ParseStr(child.Attribute("CN"), string.Empty);
				}
				// A later row with the same ID replaces the earlier one.
				_mWordDic[id] = text;
			}
			else if (child.Tag == "ForbiddenWord")
			{
				string word = child.Attribute("Word");
				if (!string.IsNullOrEmpty(word) && !_forbiddenWords.Contains(word))
				{
					_forbiddenWords.Add(word);
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns false with text empty when the ID is not in the table.
	/// </summary>
	public bool GetWordText(int id, out string text)
	{
		if (_mWordDic.TryGetValue(id, out text))
		{
			return true;
		}
		text = string.Empty;
		return false;
	}

	/// <summary>
	/// The first forbidden word the text holds (case-insensitive), or null when it holds none.
	/// </summary>
	public static string HasForbiddenWords(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return null;
		}
		foreach (string word in _forbiddenWords)
		{
			if (text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return word;
			}
		}
		return null;
	}

	/// <summary>
	/// The text with every forbidden word in it replaced by as many '*'.
	/// </summary>
	public static string ProcessForbiddenWords(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return text;
		}
		foreach (string word in _forbiddenWords)
		{
			int index = text.IndexOf(word, StringComparison.OrdinalIgnoreCase);
			while (index >= 0)
			{
				text = text.Substring(0, index) + new string('*', word.Length) + text.Substring(index + word.Length);
				index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
			}
		}
		return text;
	}
}
