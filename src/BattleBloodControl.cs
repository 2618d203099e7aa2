using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗中的血条与伤害数字：血条按单位ID各一条，显示在单位上方（EZ3DItemParent 下），
/// 伤害数字用 numberPreb 的数字帧拼出，向上飘起后消失
/// </summary>
public class BattleBloodControl
{
	// 数字模板（每种飘字样式一个动画，每个数字一帧，帧序号即数字）
	public PackedSprite numberPreb;
	// 血条模板
	public UIProgressBar progressBarBlood;

	// 每个数字之间的间距
	public static float NUMBER_SPACE = 14f;

	private static Dictionary<int, UIProgressBar> _mBloodStrips = new Dictionary<int, UIProgressBar>();

	/// <summary>
	/// 删除单位 id 的血条
	/// </summary>
	public static void DestoryBloodStrip(int id)
	{
		UIProgressBar strip;
		if (_mBloodStrips.TryGetValue(id, out strip))
		{
			_mBloodStrips.Remove(id);
			if (null != strip)
				Object.Destroy(strip.gameObject);
		}
	}

	/// <summary>
	/// Shows (creating it the first time) the blood strip of unit id filled to value (0..1), over
	/// the world point position shifted by offset pixels.
	/// </summary>
	public void DisplayBloodStrip(int id, float value, Vector3 position, Vector3 offset)
	{
		UIProgressBar strip;
		if (!_mBloodStrips.TryGetValue(id, out strip) || null == strip)
		{
			strip = Object.Instantiate(progressBarBlood) as UIProgressBar;
			strip.gameObject.name = "BloodStrip" + id;
			strip.transform.parent = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParent;
			strip.transform.localScale = Vector3.one;
			_mBloodStrips[id] = strip;
		}
		strip.Value = Mathf.Clamp01(value);
		strip.transform.localPosition = WorldToItemParentPoint(position, offset);
	}

	/// <summary>
	/// Pops the number (with text before it, if any) over target, which it follows while it rises;
	/// without a target it stays over position.
	/// </summary>
	public void EmitEffectFont(Transform target, Vector3 position, Vector3 offset, BattleEffectFont.EffectType type, int number, string text)
	{
		GameObject fontObj = new GameObject("EffectFont_" + type);
		fontObj.transform.parent = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParent;
		fontObj.transform.localScale = Vector3.one;

		string digits = Mathf.Abs(number).ToString();
		float startX = -0.5f * NUMBER_SPACE * (digits.Length - 1);
		for (int i = 0; i < digits.Length; ++i)
		{
			PackedSprite digit = Object.Instantiate(numberPreb) as PackedSprite;
			digit.transform.parent = fontObj.transform;
			digit.transform.localScale = Vector3.one;
			digit.transform.localPosition = new Vector3(startX + NUMBER_SPACE * i, 0f, 0f);
			// The number style is the animation of the same index as the effect type.
			digit.SetFrame((int)type < digit.animations.Length ? (int)type : 0, digits[i] - '0');
			digit.Hide(false);
		}

		if (!string.IsNullOrEmpty(text))
		{
			GameObject textObj = new GameObject("Text");
			textObj.transform.parent = fontObj.transform;
			textObj.transform.localScale = Vector3.one;
			textObj.transform.localPosition = new Vector3(startX - NUMBER_SPACE, 0f, 0f);
			SpriteText label = textObj.AddComponent(typeof(SpriteText)) as SpriteText;
			label.Anchor = SpriteText.Anchor_Pos.Middle_Right;
			label.Text = text;
		}

		BattleEffectFont font = fontObj.AddComponent(typeof(BattleEffectFont)) as BattleEffectFont;
		font.Emit(target, position, offset);
	}

	/// <summary>
	/// The local point under EZ3DItemParent over a world point: pixels from the screen centre plus
	/// offset, at depth 100 plus offset.z.
	/// </summary>
	public static Vector3 WorldToItemParentPoint(Vector3 position, Vector3 offset)
	{
		Vector3 finalPos = offset;
		Camera mainCamera = Camera.main;
		if (null != mainCamera)
		{
			Vector3 nPos = mainCamera.WorldToViewportPoint(position);
			finalPos += new Vector3((nPos.x - 0.5f) * Screen.width, (nPos.y - 0.5f) * Screen.height, 100f);
		}
		Vector3 scaleInv = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParentScaleInv;
		finalPos.x *= scaleInv.x;
		finalPos.y *= scaleInv.y;
		return finalPos;
	}
}
