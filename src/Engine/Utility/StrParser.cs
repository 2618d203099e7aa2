// The table loaders and the scripts name the parser both as Engine.Utility.StrParser and, without
// a using line, as StrParser; the alias lets the unqualified name reach the same class.
global using StrParser = Engine.Utility.StrParser;

using System;
using System.Globalization;
using UnityEngine;

namespace Engine.Utility
{
	/// <summary>
	/// Reads table cells (attribute texts) into values. Every parser takes the text as it came from
	/// the table, which is null when the attribute is missing, and returns the given default when
	/// the text is missing or does not parse.
	/// </summary>
	public static class StrParser
	{
		/// <summary>
		/// The text itself, or an empty string when it is missing.
		/// </summary>
		public static string ParseStr(string str)
		{
			return ParseStr(str, string.Empty);
		}

		public static string ParseStr(string str, string defaultValue)
		{
			if (str == null)
			{
				return defaultValue;
			}
			return str;
		}

		/// <summary>
		/// A decimal integer, or 0 when missing or unparsable.
		/// </summary>
		public static int ParseDecInt(string str)
		{
			return ParseDecInt(str, 0);
		}

		/// <summary>
		/// A decimal integer with an optional sign; surrounding blanks are allowed.
		/// </summary>
		public static int ParseDecInt(string str, int defaultValue)
		{
			if (string.IsNullOrEmpty(str))
			{
				return defaultValue;
			}
			int value;
			if (int.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return defaultValue;
		}

		/// <summary>
		/// A hexadecimal integer, with or without a leading "0x". Eight digits fill all 32 bits, so
		/// "FFFFFFFF" reads as -1.
		/// </summary>
		public static int ParseHexInt(string str, int defaultValue)
		{
			if (string.IsNullOrEmpty(str))
			{
				return defaultValue;
			}
			string hex = str.Trim();
			if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				hex = hex.Substring(2);
			}
			uint value;
			if (uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
			{
				return unchecked((int)value);
			}
			return defaultValue;
		}

		/// <summary>
		/// A decimal number written with a point, whatever the machine's culture.
		/// </summary>
		public static float ParseFloat(string str, float defaultValue)
		{
			if (string.IsNullOrEmpty(str))
			{
				return defaultValue;
			}
			float value;
			if (float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return defaultValue;
		}

		/// <summary>
		/// "true"/"false" in any case, or "1"/"0".
		/// </summary>
		public static bool ParseBool(string str, bool defaultValue)
		{
			if (string.IsNullOrEmpty(str))
			{
				return defaultValue;
			}
			string text = str.Trim();
			if (text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			if (text == "0" || string.Equals(text, "false", StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}
			return defaultValue;
		}

		/// <summary>
		/// Two numbers "x,y" (brackets and blanks around them are ignored). Missing or bad text
		/// gives Vector2.zero.
		/// </summary>
		public static Vector2 ParseVec2(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return Vector2.zero;
			}
			string text = str.Trim().TrimStart('(').TrimEnd(')');
			string[] parts = text.Split(new char[] { ',', ';' });
			if (parts.Length != 2)
			{
				return Vector2.zero;
			}
			float x, y;
			if (!float.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				return Vector2.zero;
			}
			return new Vector2(x, y);
		}
	}
}
