/*
 * Builds a scrollable column of general thumbnails from the actor's general list and keeps one of
 * them selected. Tapping or snapping to a thumbnail goes through SelectTheAvatar, which sets
 * CurrGLData (pushed on to the parent GUIGeneralInfo), refreshes GLInfoUnit and refreshes any open
 * training or potion panel. UpdateGUI builds the list on its first call and afterwards only
 * refreshes the thumbnails by position, so glAvatarSlots and the scroll list items must stay in
 * the same order. The nested slot classes find their widgets by child name and null-check each
 * one, so a missing child just skips that part of the display.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 武将信息窗口的主面板：左侧是所有武将的头像列表，选中的武将在 GLInfoUnit 中显示装备、属性、经验和技能；
/// 培养、药剂按钮打开右侧的培养面板、药剂面板，背包按钮回到背包面板。
/// 嵌套的 GL*Slot 是武将头像、属性和技能的显示单元，战舰面板和换将面板也使用它们。
/// </summary>
public class GeneralMainPanel : RoleBasePanel
{
	public enum GLPropType
	{
		Command,		// 统率
		Valiant,		// 勇武
		Intelligence,	// 智力
	};

	/// <summary>
	/// 武将头像：头像图标（子物体 Avatar）
	/// </summary>
	public class GLAvatarSlot
	{
		/// <summary>
		/// Stays null when there is neither an "Avatar" child nor any PackedSprite under tf; every
		/// update then does nothing.
		/// </summary>
		protected PackedSprite avatarIcon;

		public GLAvatarSlot(Transform tf)
		{
			// A direct child named "Avatar" wins; otherwise GetComponentInChildren takes the first
			// PackedSprite on tf itself or below it.
			avatarIcon = FindChildComponent<PackedSprite>(tf, "Avatar");
			if (null == avatarIcon)
				avatarIcon = tf.GetComponentInChildren<PackedSprite>();
		}

		public virtual void UpdateGeneraAvatar(GeneralData data)
		{
			if (null != avatarIcon)
				avatarIcon.PlayAnim(data.BasicData.Avatar);
		}
	}

	/// <summary>
	/// 换将列表里的武将头像：另有名字（子物体 Name）和已上舰标记（子物体 Label，武将在某艘战舰上时显示）
	/// </summary>
	public class GLChangeAvatarSlot : GLAvatarSlot
	{
		private SpriteText nameText;
		private PackedSprite labelIcon;

		public GLChangeAvatarSlot(Transform tf) : base(tf)
		{
			nameText = FindChildComponent<SpriteText>(tf, "Name");
			labelIcon = FindChildComponent<PackedSprite>(tf, "Label");
		}

		public override void UpdateGeneraAvatar(GeneralData data)
		{
			base.UpdateGeneraAvatar(data);
			if (null != nameText)
				nameText.Text = data.GetDisplayName();
			if (null != labelIcon)
				labelIcon.Hide(data.HoldWarshipID == WarshipData.INVALID_ID);
		}
	}

	/// <summary>
	/// 武将属性：属性值文字（子物体 ValueText）
	/// </summary>
	public class GLPropSlot
	{
		protected SpriteText valText;

		public GLPropSlot(Transform tf)
		{
			valText = FindChildComponent<SpriteText>(tf, "ValueText");
			if (null == valText)
				valText = tf.GetComponentInChildren<SpriteText>();
		}

		/// <summary>
		/// An empty value leaves the slot blank.
		/// </summary>
		public virtual void UpdatePropData(GLPropType type, string val)
		{
			if (null != valText)
				valText.Text = val;
		}
	}

	/// <summary>
	/// 可比较的武将属性：另有变化值（子物体 ChangeValueText）和升降图标（子物体 ChangeIcon）
	/// </summary>
	public class GLPropCompSlot : GLPropSlot
	{
		private SpriteText changeValText;
		private PackedSprite changeIcon;

		public GLPropCompSlot(Transform tf) : base(tf)
		{
			changeValText = FindChildComponent<SpriteText>(tf, "ChangeValueText");
			changeIcon = FindChildComponent<PackedSprite>(tf, "ChangeIcon");
		}

		/// <summary>
		/// A plain value hides the comparison.
		/// </summary>
		public override void UpdatePropData(GLPropType type, string val)
		{
			// Hiding first means a plain update never leaves a change value from an earlier
			// comparison on screen.
			HideChange(true);
			base.UpdatePropData(type, val);
		}

		/// <summary>
		/// Shows val with the change an item would bring: a rise in green with the up icon, a fall
		/// in red with the down icon (the text shows its size), nothing for no change.
		/// </summary>
		public void UpdatePropCompData(GLPropType type, string val, int changeVal)
		{
			// This goes through the override, so the change widgets are hidden first and only a
			// nonzero change shows them again; e.g. changeVal -12 shows "12", the fall colour and
			// icon 1.
			UpdatePropData(type, val);
			if (changeVal == 0)
				return;

			HideChange(false);
			if (null != changeValText)
			{
				changeValText.Text = Mathf.Abs(changeVal).ToString();
				changeValText.SeaColor = changeVal > 0 ? (SeaClientColorType)0x59D200 : (SeaClientColorType)0xD20005;
			}
			if (null != changeIcon)
				changeIcon.PlayAnim(ShipMainPanel.PropUpDownIcons[changeVal > 0 ? 0 : 1]);
		}

		private void HideChange(bool hide)
		{
			if (null != changeValText)
				changeValText.Hide(hide);
			if (null != changeIcon)
				changeIcon.Hide(hide);
		}
	}

	/// <summary>
	/// 武将技能：技能图标（子物体 SkillIcon）、技能名（子物体 SkillName），点击图标显示技能说明
	/// </summary>
	public class GLSkillSlot
	{
		private UIButton skillBtn;
		private PackedSprite skillIcon;
		private SpriteText skillName;

		public GLSkillSlot(Transform tf)
		{
			skillBtn = tf.GetComponent<UIButton>();
			if (null == skillBtn)
				skillBtn = tf.GetComponentInChildren<UIButton>();
			skillIcon = FindChildComponent<PackedSprite>(tf, "SkillIcon");
			skillName = FindChildComponent<SpriteText>(tf, "SkillName");

			if (null != skillBtn)
			{
				// The click reads the SkillData that UpdateSkillData stored in the button's Data;
				// with no skill stored nothing opens. The tooltip is placed at the button's
				// position and size.
				skillBtn.SetValueChangedDelegate((obj) =>
				{
					SkillData info = ((IEZDragDrop)obj).Data as SkillData;
					if (null == info)
						return;
					Globals.Instance.MGUIManager.CreateWindow<GUIToolTips>((gui) =>
					{
						gui.ShowTips(typeof(SkillTipsContent), skillBtn.transform.position,
							new Vector2(skillBtn.width, skillBtn.height), info);
					});
				});
			}
		}

		/// <summary>
		/// Shows the general's first skill that is not a normal attack; with none the slot is hidden.
		/// </summary>
		public void UpdateSkillData(GeneralData data)
		{
			SkillData skill = null;
			// The pick follows the dictionary's enumeration order and stops at the first skill
			// that is not a normal attack.
			foreach (SkillData sd in data.SkillDatas.Values)
			{
				if (!sd.BasicData.SkillIsNormalAttack)
				{
					skill = sd;
					break;
				}
			}

			if (null != skillBtn)
			{
				// Storing the skill here is what the click handler above reads back.
				skillBtn.Data = skill;
				skillBtn.Hide(null == skill);
			}
			if (null != skillIcon)
			{
				skillIcon.Hide(null == skill);
				if (null != skill)
					skillIcon.PlayAnim(skill.BasicData.SkillIcon);
			}
			if (null != skillName)
				skillName.Text = null != skill ? skill.BasicData.SkillName : string.Empty;
		}
	}

	public GameObject ThumbAvatarTP;
	public UIScrollList AvatarScrollList;
	public GeneralInfoUnit GLInfoUnit;

	public UIButton TrainBtn;
	public UIButton PotionBtn;
	public UIButton BagBtn;

	public SpriteText MoneyText;
	public SpriteText IngotText;

	/// <summary>
	/// Backing field of CurrGLData; writing it directly, as OnDestroy does, skips the push to the
	/// parent window.
	/// </summary>
	private GeneralData currGLData;
	/// <summary>
	/// Slot i belongs to scroll list item i, because CreateThumbAvatar adds slots in the same loop
	/// that adds the items.
	/// </summary>
	private List<GLAvatarSlot> glAvatarSlots = new List<GLAvatarSlot>();
	/// <summary>
	/// The thumbnail currently checked; null after HideGUI or at the start of a rebuild.
	/// </summary>
	private UICheckButton selectAvatrBtn;

	/// <summary>
	/// 当前显示的武将，同时作为所在窗口的当前武将
	/// </summary>
	public GeneralData CurrGLData
	{
		get { return currGLData; }
		set
		{
			currGLData = value;
			// Without a GUIGeneralInfo parent only this panel's field changes.
			GUIGeneralInfo parent = GetGUIParentInst<GUIGeneralInfo>();
			if (null != parent)
				parent.CurrGeneralData = currGLData;
		}
	}

	protected override void Awake()
	{
		base.Awake();

		// Checked before any buttons are wired, because the thumbnail list cannot be built without
		// this template.
		if (null == ThumbAvatarTP)
		{
			throw new MissingReferenceException("No assign a ThumbAvatarTP");
		}

		if (null != TrainBtn)
			TrainBtn.SetValueChangedDelegate((obj) => OpenRightPanel(GUIGeneralInfo.ChildPanelType.GLTrain));
		if (null != PotionBtn)
			PotionBtn.SetValueChangedDelegate((obj) => OpenRightPanel(GUIGeneralInfo.ChildPanelType.GLPotion));
		if (null != BagBtn)
			BagBtn.SetValueChangedDelegate((obj) => OpenRightPanel(GUIGeneralInfo.ChildPanelType.RoleBag));

		// Snapping the list to a general selects it as if its thumbnail were tapped.
		AvatarScrollList.AddItemSnappedDelegate((IUIListObject item) =>
		{
			// Each list item is a container whose first child is the thumbnail made by
			// CreateThumbAvatar, which carries the UICheckButton.
			Transform tr = item.transform.GetChild(0);
			SelectTheAvatar(tr.GetComponent<UICheckButton>());
		});
	}

	/// <summary>
	/// The field is cleared directly, so the parent window keeps its current general.
	/// </summary>
	private void OnDestroy()
	{
		currGLData = null;
		glAvatarSlots.Clear();
	}

	public override void UpdateGUI()
	{
		// The thumbnail list is built once; later calls refresh the thumbnails and the selected
		// general.
		if (IsNeedCreate)
		{
			IsNeedCreate = false;
			CreateThumbAvatarList();
		}
		else
		{
			UpdateThumbAvatarList();
			if (null != CurrGLData)
				GLInfoUnit.UpdateGUI(CurrGLData);
		}

		// Wealth is refreshed on every call, whether the list was created or only updated.
		UpdateActorWealth();
	}

	public override void HideGUI()
	{
		if (null != selectAvatrBtn)
		{
			// After this, an UpdateGUI that does not rebuild refreshes the info unit but leaves no
			// thumbnail checked until one is selected again.
			selectAvatrBtn.Checked = false;
		}
		selectAvatrBtn = null;
		GLInfoUnit.HideGUI();
	}

	/// <summary>
	/// Clicking empty space drops the equipment selection and highlights and shows the plain
	/// properties again.
	/// </summary>
	public override void OnClickNonFunctionalArea(IUIObject obj)
	{
		GLInfoUnit.ResetSelectState();
		GLInfoUnit.ResetItemSlotsState();
		if (null != CurrGLData)
		{
			UpdateGLProperty(CurrGLData);
		}
	}

	/// <summary>
	/// 玩家的金钱和金锭
	/// </summary>
	public void UpdateActorWealth()
	{
		// With no wealth data the texts keep their previous values.
		PlayerWealthData wealth = Singleton<Globals>.Instance.MGameDataManager.MActorData.WealthData;
		if (null == wealth)
			return;
		if (null != MoneyText)
			MoneyText.Text = HelpUtil.GetMoneyFormattedText(wealth.Money);
		if (null != IngotText)
			IngotText.Text = HelpUtil.GetMoneyFormattedText(wealth.GoldIngot);
	}

	/// <summary>
	/// 显示武将的属性（不带比较）
	/// </summary>
	public void UpdateGLProperty(GeneralData data)
	{
		GLInfoUnit.UpdateProperty(data);
	}

	/// <summary>
	/// 高亮可以装备 juniorType 类装备的格子，并选中第一个
	/// </summary>
	public void HightlightTargetSlots(int juniorType, bool hightlight)
	{
		GLInfoUnit.HightlightTargetSlots(juniorType, hightlight);
	}

	private void OpenRightPanel(GUIGeneralInfo.ChildPanelType type)
	{
		GUIGeneralInfo parent = GetGUIParentInst<GUIGeneralInfo>();
		if (null == parent)
			return;
		// Called before the child panel is shown, just as SelectTheAvatar does before changing the
		// general.
		parent.CallOnceOpOver();
		parent.SetChildPanelVisible(type, true);
	}

	private void CreateThumbAvatarList()
	{
		// The slots, list items and selection are all reset together so the indices of a rebuilt
		// list line up again.
		glAvatarSlots.Clear();
		AvatarScrollList.ClearList(true);
		selectAvatrBtn = null;

		int itemIndex = 0;
		UIButton firstBtn = null;
		Dictionary<int, GeneralData> list = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetGeneralDataList();
		foreach (GeneralData data in list.Values)
		{
			GameObject containerGO = new GameObject("Container" + itemIndex);
			UIListItemContainer container = containerGO.AddComponent<UIListItemContainer>();

			GameObject obj = CreateThumbAvatar(data);
			// Renaming to the index replaces the general's name that CreateThumbAvatar gave the
			// object.
			obj.name = itemIndex.ToString();
			container.MakeChild(obj);
			if (null == firstBtn)
				firstBtn = obj.GetComponent<UICheckButton>();
			++itemIndex;

			AvatarScrollList.AddItem(container);
		}

		AvatarScrollList.ScrollToItem(0, 0f);

		// The general shown before stays selected when still in the list; otherwise the first.
		UIButton selectBtn = firstBtn;
		if (null != CurrGLData)
		{
			// glAvatarSlots.Count equals the number of items just added, so each GetItem(i)
			// exists.
			for (int i = 0; i < glAvatarSlots.Count; ++i)
			{
				UICheckButton btn = AvatarScrollList.GetItem(i).transform.GetChild(0).GetComponent<UICheckButton>();
				GeneralData data = btn.Data as GeneralData;
				if (null != data && data.GeneralID == CurrGLData.GeneralID)
				{
					selectBtn = btn;
					break;
				}
			}
		}
		// selectBtn is null only when there are no generals; then nothing is selected and
		// GLInfoUnit is not updated.
		if (null != selectBtn)
			SelectTheAvatar(selectBtn);
	}

	private void UpdateThumbAvatarList()
	{
		int itemIndex = 0;
		Dictionary<int, GeneralData> list = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetGeneralDataList();
		foreach (GeneralData data in list.Values)
		{
			// Generals added after the list was built show when it is created again.
			if (itemIndex >= glAvatarSlots.Count)
				break;
			glAvatarSlots[itemIndex].UpdateGeneraAvatar(data);
			++itemIndex;
		}
	}

	private GameObject CreateThumbAvatar(GeneralData data)
	{
		GameObject obj = Instantiate(ThumbAvatarTP, Vector3.zero, Quaternion.identity) as GameObject;
		obj.name = data.BasicData.Name;
		// The thumbnail sits at z -1 inside its container.
		obj.transform.localPosition = new Vector3(0f, 0f, -1f);
		UICheckButton button = obj.GetComponent<UICheckButton>();
		button.Data = data;
		// A tap selects through the same path as snapping the list.
		button.SetValueChangedDelegate(SelectTheAvatar);

		GLAvatarSlot avatar = new GLAvatarSlot(obj.transform);
		avatar.UpdateGeneraAvatar(data);
		glAvatarSlots.Add(avatar);

		return obj;
	}

	private void SelectTheAvatar(IUIObject obj)
	{
		UICheckButton btn = obj as UICheckButton;
		// Senders that are not check buttons are ignored.
		if (null == btn)
			return;

		GUIGeneralInfo parent = GetGUIParentInst<GUIGeneralInfo>();
		if (null != parent)
			parent.CallOnceOpOver();

		// The previous button is unchecked before the new one is checked, so at most one stays
		// checked; selecting the same button again simply leaves it checked.
		if (null != selectAvatrBtn)
		{
			selectAvatrBtn.Checked = false;
		}
		selectAvatrBtn = btn;
		selectAvatrBtn.Checked = true;

		CurrGLData = selectAvatrBtn.Data as GeneralData;
		// When Data is not a GeneralData, CurrGLData and the parent's general become null and the
		// info unit keeps its old contents.
		if (null == CurrGLData)
			return;
		GLInfoUnit.UpdateGUI(CurrGLData);

		// The open training or potion panel follows the newly selected general.
		if (null != parent)
		{
			if (parent.IsChildPanelVisible(GUIGeneralInfo.ChildPanelType.GLTrain))
				parent.GLTrainPanel.UpdateGUI();
			if (parent.IsChildPanelVisible(GUIGeneralInfo.ChildPanelType.GLPotion))
				parent.GLPotionPanel.UpdateGUI();
		}
	}

	private static T FindChildComponent<T>(Transform tf, string name) where T : Component
	{
		// Transform.FindChild looks at direct children by name (or a slash path), not the whole
		// hierarchy.
		Transform child = tf.FindChild(name);
		return null != child ? child.GetComponent<T>() : null;
	}
}
