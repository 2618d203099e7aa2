using System;
using System.Text;

/// <summary>
/// Encodes a value for an application/x-www-form-urlencoded body: unreserved characters stay,
/// a space becomes '+', every other byte of its UTF-8 form becomes %XX.
/// </summary>
public static class URLEncoder
{
	public static string Encode(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return string.Empty;
		}

		StringBuilder builder = new StringBuilder();
		foreach (byte b in Encoding.UTF8.GetBytes(value))
		{
			char c = (char)b;
			if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')
				|| c == '-' || c == '_' || c == '.' || c == '~')
			{
				builder.Append(c);
			}
			else if (c == ' ')
			{
				builder.Append('+');
			}
			else
			{
				builder.Append('%').Append(b.ToString("X2"));
			}
		}
		return builder.ToString();
	}
}
