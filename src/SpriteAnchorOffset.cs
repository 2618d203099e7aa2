using UnityEngine;

/// <summary>
/// Offsets between a sprite's anchor points, for a sprite of unit size: where an anchor lies from
/// the sprite's centre, and an offset measured from the centre restated from another anchor.
/// </summary>
public static class SpriteAnchorOffset
{
	public static Vector2 CalOffset(this MonoBehaviour owner, SpriteRoot.ANCHOR_METHOD anchor)
	{
		switch (anchor)
		{
		case SpriteRoot.ANCHOR_METHOD.UPPER_LEFT: return new Vector2(-0.5f, 0.5f);
		case SpriteRoot.ANCHOR_METHOD.UPPER_CENTER: return new Vector2(0f, 0.5f);
		case SpriteRoot.ANCHOR_METHOD.UPPER_RIGHT: return new Vector2(0.5f, 0.5f);
		case SpriteRoot.ANCHOR_METHOD.MIDDLE_LEFT: return new Vector2(-0.5f, 0f);
		case SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT: return new Vector2(0.5f, 0f);
		case SpriteRoot.ANCHOR_METHOD.LOWER_LEFT: return new Vector2(-0.5f, -0.5f);
		case SpriteRoot.ANCHOR_METHOD.LOWER_CENTER: return new Vector2(0f, -0.5f);
		case SpriteRoot.ANCHOR_METHOD.LOWER_RIGHT: return new Vector2(0.5f, -0.5f);
		default: return Vector2.zero;
		}
	}

	public static Vector3 ConvAnchorOffset(this MonoBehaviour owner, Vector2 offset, SpriteRoot.ANCHOR_METHOD anchor)
	{
		Vector2 from = owner.CalOffset(anchor);
		return new Vector3(offset.x - from.x, offset.y - from.y, 0f);
	}
}
