using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game: time stamps and their display, money display, the Java
/// bridge of the Android builds, input and item icons.
/// </summary>
public static class HelpUtil
{
	private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private const float FLOAT_EPSILON = 0.0001f;

	/// <summary>
	/// Calls a static method of a Java class of the Android build. Where there is no Android
	/// runtime the call reaches nothing.
	/// </summary>
	public static void AndroidNativeCallStatic(string javaClass, string methodName, params object[] args)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass(javaClass))
		{
			jc.CallStatic(methodName, args);
		}
	}

	/// <summary>
	/// Now, in milliseconds since 1970-01-01 UTC (the server's and JavaScript's time stamp).
	/// </summary>
	public static long CurrTimeStamp()
	{
		return (long)(DateTime.UtcNow - UnixEpoch).TotalMilliseconds;
	}

	public static bool FloatEquals(float a, float b)
	{
		return Mathf.Abs(a - b) < FLOAT_EPSILON;
	}

	/// <summary>
	/// True when the first touch/mouse button went down (down) or came up (!down) this frame.
	/// </summary>
	public static bool GetButtonState(bool down)
	{
		if (Input.touchCount > 0)
		{
			TouchPhase phase = Input.GetTouch(0).phase;
			return down ? phase == TouchPhase.Began : (phase == TouchPhase.Ended || phase == TouchPhase.Canceled);
		}
		return down ? Input.GetMouseButtonDown(0) : Input.GetMouseButtonUp(0);
	}

	/// <summary>
	/// The screen position of the first touch, or of the mouse.
	/// </summary>
	public static Vector3 GetButtonPosition()
	{
		if (Input.touchCount > 0)
		{
			Vector2 pos = Input.GetTouch(0).position;
			return new Vector3(pos.x, pos.y, 0f);
		}
		return Input.mousePosition;
	}

	/// <summary>
	/// A sum of money with its thousands grouped, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public static string GetMoneyFormattedText(long money)
	{
		return money.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The object's path from its root, e.g. "GUIRoot/Window/Button".
	/// </summary>
	public static string GetObjectFullName(Transform trans)
	{
		if (trans == null)
		{
			return string.Empty;
		}
		string name = trans.name;
		Transform parent = trans.parent;
		while (parent != null)
		{
			name = parent.name + "/" + name;
			parent = parent.parent;
		}
		return name;
	}

	/// <summary>
	/// Milliseconds from the given time until now.
	/// </summary>
	public static float GetTimeSpan(DateTime since)
	{
		return (float)(DateTime.Now - since).TotalMilliseconds;
	}

	/// <summary>
	/// A server time stamp (milliseconds since 1970 UTC) as local date and time.
	/// </summary>
	public static string JsTime2CSharp(long jsTime)
	{
		return JsTime2Local(jsTime).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	public static string JsTime2CSharpWithoutSeconds(long jsTime)
	{
		return JsTime2Local(jsTime).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A server time stamp (milliseconds since 1970 UTC) as a short local time for log lines.
	/// </summary>
	public static string TimeStampFormat(long timeStamp)
	{
		return JsTime2Local(timeStamp).ToString("MM-dd HH:mm", CultureInfo.InvariantCulture);
	}

	private static DateTime JsTime2Local(long jsTime)
	{
		return UnixEpoch.AddMilliseconds(jsTime).ToLocalTime();
	}

	/// <summary>
	/// Shows the item's icon on the sprite of the icon object (or of its children); with
	/// showCount the item count goes to the object's text.
	/// </summary>
	public static void SetItemIcon(Transform iconTrans, ItemSlotData data, bool showCount = false)
	{
		if (iconTrans == null || data == null || data.MItemData == null || data.MItemData.BasicData == null)
		{
			return;
		}

		PackedSprite sprite = iconTrans.GetComponent<PackedSprite>();
		if (sprite == null)
		{
			sprite = iconTrans.GetComponentInChildren<PackedSprite>();
		}
		if (sprite != null)
		{
			sprite.PlayAnim(data.MItemData.BasicData.Icon);
		}

		SpriteText countText = iconTrans.GetComponentInChildren<SpriteText>();
		if (countText != null)
		{
			countText.Text = showCount ? data.MItemData.BasicData.Count.ToString() : string.Empty;
		}
	}
}
