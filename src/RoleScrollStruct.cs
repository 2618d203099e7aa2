using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The portrait choice of role creation. The portraits are the animations of the demo sprite,
/// roleCount for each sex (male first, then female); the role buttons under the root show the
/// portraits of the chosen sex, and the tapped one plays on the demo sprite. RoleNameSelect is
/// the chosen portrait's name, sent as the new admiral's avatar.
/// </summary>
public class RoleScrollStruct
{
	private Transform _mRoot;
	private PackedSprite _mAvatarSprite;
	private PackedSprite _mAvatarBG;
	private int _mRoleCount;
	private int _mSex = 0;
	private List<UIButton> _mRoleButtons = new List<UIButton>();
	private string _mRoleNameSelect = string.Empty;

	public RoleScrollStruct(Transform root, PackedSprite avatarSprite, PackedSprite avatarBG, int roleCount)
	{
		_mRoot = root;
		_mAvatarSprite = avatarSprite;
		_mAvatarBG = avatarBG;
		_mRoleCount = roleCount;

		if (null != _mRoot)
		{
			foreach (Transform child in _mRoot)
			{
				UIButton btn = child.GetComponent<UIButton>();
				if (null == btn)
				{
					continue;
				}
				_mRoleButtons.Add(btn);
				btn.SetValueChangedDelegate(OnRoleButton);
				if (_mRoleButtons.Count >= _mRoleCount)
				{
					break;
				}
			}
		}
		ChangeSexRoleImage(0);
	}

	/// <summary>
	/// The chosen portrait's name.
	/// </summary>
	public string RoleNameSelect
	{
		get { return _mRoleNameSelect; }
	}

	/// <summary>
	/// Shows the portraits of the sex (0 male, 1 female) and chooses its first one.
	/// </summary>
	public void ChangeSexRoleImage(int sex)
	{
		_mSex = sex;
		for (int i = 0; i < _mRoleButtons.Count; i++)
		{
			_mRoleButtons[i].Data = i;
			PackedSprite sprite = _mRoleButtons[i].GetComponentInChildren<PackedSprite>();
			string anim = GetPortraitName(i);
			if (null != sprite && !string.IsNullOrEmpty(anim))
			{
				sprite.PlayAnim(anim);
			}
		}
		SelectRole(0);
	}

	/// <summary>
	/// Lets go of the buttons and sprites.
	/// </summary>
	public void RoleScrollClose()
	{
		foreach (UIButton btn in _mRoleButtons)
		{
			if (null != btn)
			{
				btn.SetValueChangedDelegate(null);
			}
		}
		_mRoleButtons.Clear();
		_mRoot = null;
		_mAvatarSprite = null;
		_mAvatarBG = null;
	}

	private void OnRoleButton(IUIObject obj)
	{
		if (obj.Data is int)
		{
			SelectRole((int)obj.Data);
		}
	}

	private void SelectRole(int index)
	{
		string anim = GetPortraitName(index);
		_mRoleNameSelect = null != anim ? anim : string.Empty;
		if (null != _mAvatarSprite && !string.IsNullOrEmpty(anim))
		{
			_mAvatarSprite.PlayAnim(anim);
		}
		if (null != _mAvatarBG)
		{
			_mAvatarBG.Hide(string.IsNullOrEmpty(anim));
		}
	}

	/// <summary>
	/// The demo sprite's animation of the portrait index of the current sex, or null.
	/// </summary>
	private string GetPortraitName(int index)
	{
		if (null == _mAvatarSprite || index < 0 || index >= _mRoleCount)
		{
			return null;
		}
		int animIndex = _mSex * _mRoleCount + index;
		if (animIndex >= _mAvatarSprite.animations.Length || null == _mAvatarSprite.animations[animIndex])
		{
			return null;
		}
		return _mAvatarSprite.animations[animIndex].name;
	}
}
