/*
 * Event gift panel with a tab for each gift type and a list of the gifts of the chosen type.
 * UpdateData groups the gift catalogue by giftType into _mItemElementList. Refresh then rebuilds
 * the tab buttons and their claimable markers, and BTnDelegate fills the gift list for the
 * selected tab. Tabs, their labels and dictionary keys are matched purely by position, so
 * m_AL_BtnSigns, m_AL_STSigns and the key enumeration must stay in step. Lingqu claims a gift from
 * the current tab, and SubItem lowers a gift's remaining count and redraws on the same tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using sg;
using UnityEngine;

public class GUIEventsView : GUIWindowForm
{
	public GameObject m_GOSign;

	public GameObject m_GOTask;

	public UIScrollList m_UISLSignList;

	public UIScrollList m_UISLTaskList;

	public UIButton m_BTNLingqu;

	public SpriteText m_STExplain;

	/// <summary>
	/// Gift catalogue entries grouped by giftType; the order the keys enumerate in is the tab order
	/// used by every index-based lookup below.
	/// </summary>
	private Dictionary<int, ArrayList> _mItemElementList = new Dictionary<int, ArrayList>();

	/// <summary>
	/// Position of the selected tab in m_AL_BtnSigns, not a giftType.
	/// </summary>
	private int m_iCurrentSign;

	private int m_iCount;

	/// <summary>
	/// Filled by CreateSignItem in tab order and cleared on every Refresh.
	/// </summary>
	private ArrayList m_AL_BtnSigns = new ArrayList();

	private ArrayList m_AL_STSigns = new ArrayList();

	private ArrayList m_AL_STTasks = new ArrayList();

	public int m_iMaxSignCount = 5;

	public void UpdateData(List<Gift_Is_Has_Res.Gift_Catalog> giftcatalog)
	{
		_mItemElementList.Clear();
		foreach (Gift_Is_Has_Res.Gift_Catalog item in giftcatalog)
		{
			if (_mItemElementList.ContainsKey(item.giftType))
			{
				_mItemElementList[item.giftType].Add(item);
				continue;
			}
			ArrayList arrayList2 = new ArrayList();
			arrayList2.Add(item);
			_mItemElementList[item.giftType] = arrayList2;
		}
		// An empty catalogue returns here, before the first tab is read from m_AL_BtnSigns.
		if (_mItemElementList.Count < 1)
		{
			return;
		}
		Refresh();
		// Selects the first tab so the gift list and explanation are filled straight away.
		BTnDelegate(m_AL_BtnSigns[0] as UIButton);
	}

	private void Refresh()
	{
		m_AL_BtnSigns.Clear();
		m_AL_STSigns.Clear();
		m_AL_STTasks.Clear();
		InitSignScrollist();
		m_iCount = 0;
		SetKelingqu();
		foreach (UIButton m_AL_BtnSign in m_AL_BtnSigns)
		{
			if (m_AL_BtnSign.transform.FindChild("kelingqu").gameObject.active)
			{
				Tishi(true);
				break;
			}
			Tishi(false);
		}
	}

	public override void InitializeGUI()
	{
		if (!_mIsLoaded)
		{
			_mIsLoaded = true;
			m_BTNLingqu.SetValueChangedDelegate(Lingqu);
		}
	}

	private void Lingqu(IUIObject _btn)
	{
		// Walks the keys to the one at position m_iCurrentSign and takes the first gift there with
		// claims left; a giftId of 0 means nothing was found, so no request is sent.
		int num = 0;
		int num2 = 0;
		foreach (int key in _mItemElementList.Keys)
		{
			if (num == m_iCurrentSign)
			{
				foreach (Gift_Is_Has_Res.Gift_Catalog item in _mItemElementList[key])
				{
					if (item.giftReceiveNum > 0)
					{
						num2 = item.giftId;
						break;
					}
				}
			}
			num++;
		}
		if (num2 != 0)
		{
			NetSender.Instance.RequestReceiveGift(num2, string.Empty);
		}
	}

	private void BTnDelegate(IUIObject _btn)
	{
		int num = 0;
		foreach (UIButton m_AL_BtnSign in m_AL_BtnSigns)
		{
			if (m_AL_BtnSign == _btn)
			{
				// The clicked tab is pressed and its label turned gold (253,190,85).
				ButtonPressed(m_AL_BtnSign, pressed: true);
				(m_AL_STSigns[num] as SpriteText).Color = ConvertColor(253, 190, 85);
				m_iCurrentSign = num;
				int num2 = 0;
				// Finds the key at the same position as the clicked tab, rebuilds its gift list
				// and shows the configured explanation with the first gift's start~end time.
				foreach (int key in _mItemElementList.Keys)
				{
					if (num == num2)
					{
						InitTaskScrollist(key);
						Gift_Is_Has_Res.Gift_Catalog gift_Catalog = _mItemElementList[key][0] as Gift_Is_Has_Res.Gift_Catalog;
						HighlightConfig.ItemElement m_HighlightConfig;
						Singleton<Globals>.Instance.MDataTableManager.GetConfig<HighlightConfig>().GetItemElement(key, out m_HighlightConfig);
						m_STExplain.Text = GUIFontColor.NewColor5H + m_HighlightConfig.explain + "\n" + HelpUtil.JsTime2CSharpWithoutSeconds(gift_Catalog.startTime) + "~" + HelpUtil.JsTime2CSharpWithoutSeconds(gift_Catalog.endTime) + GUIFontColor.NewColorEnd;
					}
					num2++;
				}
			}
			else
			{
				// Every other tab goes back to NORMAL with the pale label colour (247,216,162).
				ButtonPressed(m_AL_BtnSign, pressed: false);
				(m_AL_STSigns[num] as SpriteText).Color = ConvertColor(247, 216, 162);
			}
			num++;
		}
	}

	private void ButtonPressed(UIButton bt, bool pressed)
	{
		if (pressed)
		{
			bt.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
		}
		else
		{
			bt.SetControlState(UIButton.CONTROL_STATE.NORMAL);
		}
	}

	private void InitSignScrollist()
	{
		m_UISLSignList.ClearList(true);
		int num = 0;
		foreach (int key in _mItemElementList.Keys)
		{
			GameObject gameObject = new GameObject("Container" + num);
			UIListItemContainer uIListItemContainer = gameObject.AddComponent<UIListItemContainer>();
			GameObject gameObject2 = CreateSignItem(key);
			gameObject2.name = num.ToString();
			uIListItemContainer.MakeChild(gameObject2);
			m_UISLSignList.AddItem(uIListItemContainer);
		}
		m_UISLSignList.ScrollToItem(0, 0f);
	}

	private GameObject CreateSignItem(int key)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(m_GOSign, Vector3.zero, Quaternion.identity) as GameObject;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
		UIButton item = gameObject.GetComponent<UIButton>();
		// All tabs share BTnDelegate, which identifies the sender by comparing it with each entry
		// of m_AL_BtnSigns.
		item.SetValueChangedDelegate(BTnDelegate);
		m_AL_BtnSigns.Add(item);
		HighlightConfig.ItemElement m_HighlightConfig;
		Singleton<Globals>.Instance.MDataTableManager.GetConfig<HighlightConfig>().GetItemElement(key, out m_HighlightConfig);
		SpriteText componentInChildren = gameObject.transform.GetComponentInChildren<SpriteText>();
		componentInChildren.Text = m_HighlightConfig.name;
		m_AL_STSigns.Add(componentInChildren);
		return gameObject;
	}

	private void InitTaskScrollist(int type)
	{
		m_UISLTaskList.ClearList(true);
		int num = 0;
		// The claim button starts disabled and is re-enabled below once any gift of this type has
		// giftReceiveNum above 0.
		m_BTNLingqu.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		foreach (Gift_Is_Has_Res.Gift_Catalog item in _mItemElementList[type])
		{
			GameObject gameObject = new GameObject("Container" + num);
			UIListItemContainer uIListItemContainer = gameObject.AddComponent<UIListItemContainer>();
			string text = item.giftName + ":";
			// Progress shows as current/threshold, e.g. 3/5, unless either value is -1 or the type
			// is one of the four listed, in which case it is empty.
			string text2 = ((item.currentValue == -1 || item.thresholdValue == -1 || type == 100000 || type == 200000 || type == 500000 || type == 700000) ? string.Empty : (item.currentValue + "/" + item.thresholdValue));
			string text3 = null;
			int num2 = 12;
			int num3 = 0;
			string text4 = text + text2;
			// Counts display width: characters above U+00FF count twice, all others once.
			foreach (char c in text4)
			{
				if (c > 'ÿ')
				{
					num3++;
				}
				num3++;
			}
			int num4 = 0;
			// Adds spaces before the progress text; each space adds 13 to the amount subtracted.
			// E.g. width 20, name length 8 and progress "3/5" give 680-240-8-3+1 = 430, so 34
			// spaces are added before 430-13*34 drops below zero.
			while (680 - num3 * num2 - item.giftName.Length - num4 * num2 - text2.Length - num4 + 1 > 0)
			{
				text3 += " ";
				num4++;
			}
			// No padding when no space was added or there is no progress text.
			if (text3 != null && text2 != string.Empty)
			{
				text2 = text3 + text2;
			}
			string str = text + text2 + "\n" + item.giftExplain;
			// Claimable gifts pass the name and the body separately so CreateTaskItem can colour
			// them differently; other gifts get one string in a single colour.
			GameObject gameObject2 = ((item.giftReceiveNum <= 0) ? CreateTaskItem(str, canrecv: false) : CreateTaskItem(text, canrecv: true, text2 + "\n" + item.giftExplain));
			gameObject2.name = num.ToString();
			if (item.giftReceiveNum > 0)
			{
				m_BTNLingqu.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			}
			uIListItemContainer.MakeChild(gameObject2);
			m_UISLTaskList.AddItem(uIListItemContainer);
		}
		m_UISLTaskList.ScrollToItem(0, 0f);
	}

	private GameObject CreateTaskItem(string str, bool canrecv, string body = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(m_GOTask, Vector3.zero, Quaternion.identity) as GameObject;
		gameObject.transform.localPosition = new Vector3(0f, 0f, -1f);
		SpriteText componentInChildren = gameObject.transform.GetComponentInChildren<SpriteText>();
		if (canrecv)
		{
			componentInChildren.Text = GUIFontColor.NewColor6H + str + GUIFontColor.Color5H + body + GUIFontColor.NewColorEnd;
		}
		else
		{
			componentInChildren.Text = GUIFontColor.NewColor12H + str + GUIFontColor.NewColorEnd;
		}
		BackGroundPackage component = gameObject.GetComponent<BackGroundPackage>();
		// The background is made 10 pixels taller than the rendered text, and the text is raised
		// by half its height.
		component.height = componentInChildren.PixelSize.y + 10f;
		component.AdjustSize();
		componentInChildren.transform.localPosition = new Vector3(componentInChildren.transform.localPosition.x, componentInChildren.PixelSize.y / 2f, 0f);
		m_AL_STTasks.Add(componentInChildren);
		return gameObject;
	}

	public void SubItem(int id)
	{
		foreach (int key in _mItemElementList.Keys)
		{
			foreach (Gift_Is_Has_Res.Gift_Catalog item in _mItemElementList[key])
			{
				if (item.giftId == id)
				{
					// Only the first matching gift in each type list is decremented; the remaining
					// types are still searched.
					item.giftReceiveNum--;
					break;
				}
			}
		}
		// Rebuilding and then reselecting the tab at m_iCurrentSign redraws its list with the new
		// counts; that index must still exist among the rebuilt tabs.
		Refresh();
		BTnDelegate(m_AL_BtnSigns[m_iCurrentSign] as UIButton);
	}

	private void SetKelingqu()
	{
		int num = 0;
		m_BTNLingqu.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		foreach (int key in _mItemElementList.Keys)
		{
			m_iCount = 0;
			foreach (Gift_Is_Has_Res.Gift_Catalog item in _mItemElementList[key])
			{
				// The claimable marker is the "kelingqu" child of the tab at the same position as
				// this key.
				GameObject gameObject = (m_AL_BtnSigns[num] as UIButton).gameObject.transform.FindChild("kelingqu").gameObject;
				// m_iCount keeps the highest giftReceiveNum seen so far in this type, so once one
				// gift is claimable the marker stays on for the rest of that list.
				m_iCount = ((m_iCount > item.giftReceiveNum) ? m_iCount : item.giftReceiveNum);
				if (m_iCount > 0)
				{
					gameObject.active = true;
					if (key == m_iCurrentSign)
					{
						m_BTNLingqu.SetControlState(UIButton.CONTROL_STATE.NORMAL);
					}
					Tishi(true);
				}
				else
				{
					gameObject.active = false;
				}
			}
			num++;
		}
	}

	private Color ConvertColor(int r, int g, int b, int a = 255)
	{
		// Maps 0–255 channels to 0–1, e.g. 253 becomes about 0.992.
		return new Color((float)r / 255f, (float)g / 255f, (float)b / 255f, (float)a / 255f);
	}

	public static void Tishi(bool tishi)
	{
	}

	/// <summary>
	/// True when any gift still has claims left; an empty list gives false.
	/// </summary>
	public static bool HasNewGIft(List<Gift_Is_Has_Res.Gift_Catalog> giftcatalog)
	{
		foreach (Gift_Is_Has_Res.Gift_Catalog item in giftcatalog)
		{
			if (item.giftReceiveNum > 0)
			{
				return true;
			}
		}
		return false;
	}
}
