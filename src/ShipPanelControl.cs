/*
 * Builds the ship equipment screen as a scroll list with one panel per warship, and tracks which
 * warship is current. CreateShipPanel walks the actor's warship list and gives each ship a panel
 * with its icons, its name, a general avatar cell and six equipment cells. Each cell's Data holds
 * a state object (ShipAvatarData or ShipEquipmentCellData) that the drag-drop handler reads.
 * CreateDragDrop must run before CreateShipPanel whenever a ship already has a general or an item,
 * because placing their icons registers delegates on iconDragDrop. Snapping the list to another
 * item sets currWarshipID, recolours the ship names, shows or hides the arrows and refills the
 * side lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战舰装备界面的面板控制：每艘战舰一个面板（ShipScrollList 中的一项），面板上有武将头像格和六个装备格；
/// 左右两侧的武将列表、装备列表和拖放由 IconDragDrop 处理。滚动到哪艘战舰，哪艘就是当前战舰（currWarshipID）。
/// </summary>
public class ShipPanelControl
{
	/// <summary>
	/// 一艘战舰的面板
	/// </summary>
	public class SingleShipPanel
	{
		/// <summary>
		/// The ship this panel shows; CreateEquipCell reads its EquipmentDatas by slot location.
		/// </summary>
		public WarshipData warshipData;
		public GameObject panelObject;
		public UIButton btnAvatarContainer;
		/// <summary>
		/// CreateSingleShipPanel fills these six cell fields, in field order, with slot locations
		/// 11, 52, 41, 42, 31 and 51.
		/// </summary>
		public UIButton btnWeapon1;
		public UIButton btnWeapon2;
		public UIButton btnXCZJ1;
		public UIButton btnXCZJ2;
		public UIButton btnCTZJ;
		public UIButton btnFZBZ;
		// 所有装备格（拖放时逐个判断落点）
		public List<UIButton> listEquipmentButton = new List<UIButton>();
		// 武将名字和等级
		public SpriteText generalInfo;

		/// <summary>
		/// The owning control, which supplies the prefabs and the drag-drop handler that both
		/// Create methods use.
		/// </summary>
		private ShipPanelControl control;

		public SingleShipPanel(ShipPanelControl control, WarshipData data)
		{
			this.control = control;
			warshipData = data;
		}

		/// <summary>
		/// Puts the item's icon into the equipment cell: a button carrying data (it can be dragged
		/// off or double-clicked to unload) with the item's sprite on it.
		/// </summary>
		public void CreateItemObj(Transform cell, SingleItemData data, bool isDraggable)
		{
			// This is null until the owner's CreateDragDrop has run, and the delegate
			// registrations below would then throw.
			IconDragDrop dragDrop = control.iconDragDrop;
			// The ratios scale the 61-unit design size to the screen; for example, a widthRatio of
			// 1.5 gives a width of 91.5.
			float w = Globals.Instance.MGUIManager.widthRatio;
			float h = Globals.Instance.MGUIManager.heightRatio;

			UIButton btn = Object.Instantiate(control.ContainerInvisible) as UIButton;
			btn.name = "ItemContainerInvisible";
			btn.transform.parent = cell;
			btn.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
			btn.SetSize(61 * w, 61 * h);
			btn.Data = data;
			btn.IsDraggable = isDraggable;
			btn.AddDragDropDelegate(dragDrop.OnEZDragDrop_ItemOff);
			btn.SetInputDelegate(dragDrop.ButtonInputDelegate);
			btn.SetDoubleClickDelegate(dragDrop.ButtonItemDbDelegate);
			// The back-link lets the item data reach its own icon button later.
			data.ItemContainerSelf = btn;

			PackedSprite sprite = Object.Instantiate(control.itemPreb) as PackedSprite;
			sprite.transform.parent = btn.transform;
			sprite.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
			sprite.SetSize(61 * w, 61 * h);
			// The item's icon name is played as an animation on the item prefab's sprite.
			sprite.PlayAnim(data.itemSlotData.MItemData.BasicData.Icon);
		}

		/// <summary>
		/// Puts the general's head into the ship's avatar cell and shows the general's name and level.
		/// </summary>
		public void CreateAvatarObj(Transform cell, SingleGeneralData data, bool isDraggable)
		{
			IconDragDrop dragDrop = control.iconDragDrop;
			float w = Globals.Instance.MGUIManager.widthRatio;
			float h = Globals.Instance.MGUIManager.heightRatio;

			UIButton btn = Object.Instantiate(control.ContainerInvisible) as UIButton;
			btn.name = "HeadContainerInvisible";
			btn.transform.parent = cell;
			btn.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
			btn.SetSize(95 * w, 95 * h);
			btn.Data = data;
			btn.IsDraggable = isDraggable;
			btn.AddDragDropDelegate(dragDrop.OnEZDragDrop_HeadOff);
			btn.SetInputDelegate(dragDrop.ButtonAvatarInputDelegate);
			btn.SetDoubleClickDelegate(dragDrop.ButtonAvatarDbDelegate);
			// The back-link lets the general data reach its head button.
			data.headContainerSelf = btn;

			PackedSprite sprite = Object.Instantiate(control.headPreb) as PackedSprite;
			sprite.transform.parent = btn.transform;
			sprite.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
			// The head sprite is 77 by 91 units, sized to sit inside the 95 by 95 button.
			sprite.SetSize(77 * w, 91 * h);
			sprite.PlayAnim(data.generalData.BasicData.Avatar);

			// Only avatar cells built by CreateSingleShipPanel carry ShipAvatarData; for any other
			// cell the as-cast yields null and the flags are not set.
			ShipAvatarData avatarData = cell.GetComponent<UIButton>().Data as ShipAvatarData;
			if (null != avatarData)
			{
				avatarData.hasGaneral = true;
				avatarData.singleGeneralData = data;
			}

			// The text is the display name, a space, the level and then word-table text 20700001;
			// it goes to this panel's label whichever cell was passed.
			generalInfo.Text = data.generalData.GetDisplayName() + " " + data.generalData.BasicData.Level
				+ Globals.Instance.MDataTableManager.GetWordText(20700001);
		}
	}

	public GUIShipEquip father;
	/// <summary>
	/// Keyed by WarShipID; CreateShipPanel clears and rebuilds it.
	/// </summary>
	public Dictionary<int, SingleShipPanel> _dictSingleShipPanel = new Dictionary<int, SingleShipPanel>();
	/// <summary>
	/// Stays -1 until the first panel is chosen; while it names no panel, InitDragDropData does
	/// nothing.
	/// </summary>
	public int currWarshipID = -1;

	public GameObject singleShipPreb;
	public GameObject layerLeft;
	public GameObject layerRight;
	public PackedSprite shipIcon;
	public PackedSprite shipIcon1;
	public PackedSprite itemPreb;
	public PackedSprite skillPreb;
	public PackedSprite headPreb;
	public Texture2D texSexangle;
	public UIButton ItemContainer;
	public UIButton HeadContainer;
	public UIButton ContainerInvisible;
	public SpriteText textPreb;
	public PackedSprite TriangleLeftPreb;
	public PackedSprite TriangleRightPreb;
	public UIButton CellLocked;
	public UIScrollList ShipScrollList;

	private IconDragDrop iconDragDrop;
	/// <summary>
	/// Entry i is the warship ID of scroll list item i, which lets a snapped item's index be turned
	/// into a ship.
	/// </summary>
	private List<int> warshipIDs = new List<int>();
	/// <summary>
	/// Entry i is the name of the ship in panel i; SetCurrWarship highlights by this index.
	/// </summary>
	private List<SpriteText> shipNameTexts = new List<SpriteText>();
	private PackedSprite triangleLeft;
	private PackedSprite triangleRight;

	public ShipPanelControl(GUIShipEquip father)
	{
		this.father = father;
	}

	/// <summary>
	/// One name under shipNames per warship, in the order of the panels; the current ship's name
	/// is highlighted.
	/// </summary>
	public void CreateShipNamesControl(SpriteText textPreb, Transform shipNames)
	{
		// The list is cleared before the null check, so a missing parent leaves no stale names for
		// SetCurrWarship to recolour.
		shipNameTexts.Clear();
		if (null == shipNames)
			return;

		float h = Globals.Instance.MGUIManager.heightRatio;
		int index = 0;
		Dictionary<int, WarshipData> warshipList = Globals.Instance.MGameDataManager.MActorData.GetWarshipDataList();
		// This walks the same warship list values as CreateShipPanel, which keeps name i and panel
		// i on the same ship while the list is unchanged.
		foreach (WarshipData data in warshipList.Values)
		{
			SpriteText nameText = Object.Instantiate(textPreb) as SpriteText;
			nameText.name = "ShipName" + index;
			nameText.transform.parent = shipNames;
			// Each name sits 30 scaled units below the previous one; with a heightRatio of 1, the
			// third name is at y -60.
			nameText.transform.localPosition = new Vector3(0.0f, -30f * h * index, -0.01f);
			nameText.Text = data.GetDisplayName();
			shipNameTexts.Add(nameText);
			++index;
		}
	}

	public void CreateDragDrop()
	{
		iconDragDrop = new IconDragDrop(this, layerLeft, layerRight, ItemContainer, HeadContainer,
			ContainerInvisible, itemPreb, textPreb, headPreb);
	}

	/// <summary>
	/// Builds a panel for every warship in ShipScrollList; the first becomes the current ship.
	/// </summary>
	public void CreateShipPanel()
	{
		_dictSingleShipPanel.Clear();
		warshipIDs.Clear();
		// The old items are dropped together with the panel and ID tables, so a rebuild does not
		// leave panels from an earlier call.
		ShipScrollList.ClearList(true);

		int index = 0;
		Dictionary<int, WarshipData> warshipList = Globals.Instance.MGameDataManager.MActorData.GetWarshipDataList();
		foreach (WarshipData data in warshipList.Values)
		{
			// Wrapping each panel in a UIListItemContainer lets the scroll list handle the whole
			// panel as one item.
			GameObject container = new GameObject("Container" + index);
			UIListItemContainer uilic = container.AddComponent(typeof(UIListItemContainer)) as UIListItemContainer;

			SingleShipPanel panel = CreateSingleShipPanel(data);
			panel.panelObject.transform.parent = uilic.transform;
			panel.panelObject.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);

			// The same ID goes into both the dictionary (lookup by ID) and warshipIDs (lookup by
			// list index).
			_dictSingleShipPanel[data.WarShipID] = panel;
			warshipIDs.Add(data.WarShipID);
			ShipScrollList.AddItem(uilic);
			++index;
		}

		// A side of -1 places the arrow on the left edge and 1 on the right edge.
		triangleLeft = CreateTriangle(TriangleLeftPreb, -1f);
		triangleRight = CreateTriangle(TriangleRightPreb, 1f);

		// Scrolling to another ship makes it the current ship and refills the side lists for it.
		ShipScrollList.AddItemSnappedDelegate((IUIListObject item) =>
		{
			int itemIndex = item.Index;
			// Indices outside the list are skipped, and so is a snap back onto the current ship,
			// which would otherwise refill the side lists for nothing.
			if (itemIndex < 0 || itemIndex >= warshipIDs.Count || warshipIDs[itemIndex] == currWarshipID)
				return;
			SetCurrWarship(itemIndex);
			InitDragDropData();
		});

		// With no warships, no ship is chosen and currWarshipID keeps its earlier value.
		if (warshipIDs.Count > 0)
		{
			SetCurrWarship(0);
			// A time of 0 scrolls to the first item at once.
			ShipScrollList.ScrollToItem(0, 0f);
		}
	}

	/// <summary>
	/// Fills the general list and the equipment list for the current ship.
	/// </summary>
	public void InitDragDropData()
	{
		// This guards against a currWarshipID of -1, or one left over from ships that are no
		// longer listed.
		if (!_dictSingleShipPanel.ContainsKey(currWarshipID))
			return;
		iconDragDrop.InitData();
	}

	private void SetCurrWarship(int index)
	{
		// The index must lie within warshipIDs; both callers check this before calling.
		currWarshipID = warshipIDs[index];
		for (int i = 0; i < shipNameTexts.Count; ++i)
		{
			// The name at the chosen index gets NewColor5H and all the others get NewColor1H.
			shipNameTexts[i].SetColor(GUIFontColor.ConvertColor(i == index ? GUIFontColor.NewColor5H : GUIFontColor.NewColor1H));
		}
		// The left arrow hides on the first ship and the right arrow on the last; with three ships
		// and index 2, only the left arrow shows, and with one ship both hide.
		if (null != triangleLeft)
			triangleLeft.Hide(index <= 0);
		if (null != triangleRight)
			triangleRight.Hide(index >= warshipIDs.Count - 1);
	}

	private PackedSprite CreateTriangle(PackedSprite preb, float side)
	{
		if (null == preb)
			return null;
		PackedSprite triangle = Object.Instantiate(preb) as PackedSprite;
		triangle.transform.parent = ShipScrollList.transform;
		// The arrow sits at half the list's viewable width on its side; with a viewable width of
		// 600, the arrows are at x -300 and 300.
		triangle.transform.localPosition = new Vector3(side * 0.5f * ShipScrollList.viewableArea.x, 0.0f, -0.02f);
		return triangle;
	}

	private SingleShipPanel CreateSingleShipPanel(WarshipData data)
	{
		float w = Globals.Instance.MGUIManager.widthRatio;
		float h = Globals.Instance.MGUIManager.heightRatio;

		SingleShipPanel panel = new SingleShipPanel(this, data);
		panel.panelObject = Object.Instantiate(singleShipPreb) as GameObject;
		panel.panelObject.name = "SingleShip" + data.WarShipID;
		Transform root = panel.panelObject.transform;

		// 战舰图标和类型图标
		PackedSprite icon = Object.Instantiate(shipIcon) as PackedSprite;
		icon.transform.parent = root;
		icon.transform.localPosition = new Vector3(0.0f, 120f * h, -0.01f);
		icon.PlayAnim(data.BasicData.Icon);
		if (null != shipIcon1)
		{
			PackedSprite typeIcon = Object.Instantiate(shipIcon1) as PackedSprite;
			typeIcon.transform.parent = root;
			typeIcon.transform.localPosition = new Vector3(-80f * w, 120f * h, -0.02f);
			// The ship type's ToString text is used as the animation name.
			typeIcon.PlayAnim(data.BasicData.Type.ToString());
		}

		// 战舰名
		SpriteText nameText = Object.Instantiate(textPreb) as SpriteText;
		nameText.transform.parent = root;
		nameText.transform.localPosition = new Vector3(0.0f, 190f * h, -0.01f);
		nameText.Text = data.GetDisplayName();

		// 战舰特性技能
		if (null != skillPreb && data.BasicData.TraitID != -1)
		{
			SkillData skillData = new SkillData(data.BasicData.TraitID);
			// The SkillData is filled from config only to learn the skill's icon name.
			skillData.FillDataFromConfig();
			PackedSprite skill = Object.Instantiate(skillPreb) as PackedSprite;
			skill.transform.parent = root;
			skill.transform.localPosition = new Vector3(80f * w, 120f * h, -0.02f);
			skill.PlayAnim(skillData.BasicData.SkillIcon);
		}

		// 武将头像格
		panel.btnAvatarContainer = Object.Instantiate(HeadContainer) as UIButton;
		panel.btnAvatarContainer.name = "HeadContainer";
		panel.btnAvatarContainer.transform.parent = root;
		panel.btnAvatarContainer.transform.localPosition = new Vector3(0.0f, 20f * h, -0.01f);
		panel.btnAvatarContainer.SetSize(110 * w, 110 * h);
		// A fresh ShipAvatarData marks the cell as empty until CreateAvatarObj puts a general into
		// it.
		ShipAvatarData avatarData = new ShipAvatarData();
		panel.btnAvatarContainer.Data = avatarData;

		panel.generalInfo = Object.Instantiate(textPreb) as SpriteText;
		panel.generalInfo.transform.parent = root;
		panel.generalInfo.transform.localPosition = new Vector3(0.0f, -45f * h, -0.01f);
		panel.generalInfo.Text = string.Empty;

		// 装备格：两门武器、两块舷侧装甲、船体装甲、辅助装备
		panel.btnWeapon1 = CreateEquipCell(panel, root, 11, CellType.Weapon, new Vector3(-90f * w, -100f * h, -0.01f));
		panel.btnWeapon2 = CreateEquipCell(panel, root, 52, CellType.Weapon, new Vector3(90f * w, -100f * h, -0.01f));
		panel.btnXCZJ1 = CreateEquipCell(panel, root, 41, CellType.Xczj, new Vector3(-90f * w, -190f * h, -0.01f));
		panel.btnXCZJ2 = CreateEquipCell(panel, root, 42, CellType.Xczj, new Vector3(90f * w, -190f * h, -0.01f));
		panel.btnCTZJ = CreateEquipCell(panel, root, 31, CellType.Ctzj, new Vector3(-90f * w, -280f * h, -0.01f));
		panel.btnFZBZ = CreateEquipCell(panel, root, 51, CellType.Fzbz, new Vector3(90f * w, -280f * h, -0.01f));

		// 已经在船上的武将
		if (data.WarshipGeneralID != -1)
		{
			GeneralData glData = Globals.Instance.MGameDataManager.MActorData.GetGeneralData(data.WarshipGeneralID);
			if (null != glData)
			{
				SingleGeneralData sgd = new SingleGeneralData();
				sgd.currLocationType = SingleGeneralData.CurrLocationType.InShipAvatar;
				sgd.generalData = glData;
				sgd.fatherCellContainer = panel.btnAvatarContainer;
				// A general already on the ship gets a draggable head, so it can be dragged off.
				panel.CreateAvatarObj(panel.btnAvatarContainer.transform, sgd, true);
			}
		}

		return panel;
	}

	/// <summary>
	/// An equipment cell for the ship's slot location: a locked cell when the slot is locked,
	/// otherwise an empty cell, holding the slot's item when it has one.
	/// </summary>
	private UIButton CreateEquipCell(SingleShipPanel panel, Transform root, int location, CellType cellType, Vector3 pos)
	{
		float w = Globals.Instance.MGUIManager.widthRatio;
		float h = Globals.Instance.MGUIManager.heightRatio;

		ItemSlotData slotData;
		// A location missing from EquipmentDatas leaves slotData null, and the cell is then
		// treated as locked.
		panel.warshipData.EquipmentDatas.TryGetValue(location, out slotData);
		bool isUnLocked = null != slotData && slotData.IsUnLock();

		// The locked prefab is used only when one is set; otherwise a locked slot gets the normal
		// container, and only cellData records that it is locked.
		UIButton cell = Object.Instantiate(isUnLocked || null == CellLocked ? ItemContainer : CellLocked) as UIButton;
		cell.name = "ItemContainer" + location;
		cell.transform.parent = root;
		cell.transform.localPosition = pos;
		cell.SetSize(81 * w, 81 * h);

		ShipEquipmentCellData cellData = new ShipEquipmentCellData();
		cellData.cellType = cellType;
		cellData.isUnLocked = isUnLocked;
		cellData.shipEquipmentLocation = (ShipEquipmentLocation)location;
		cell.Data = cellData;
		panel.listEquipmentButton.Add(cell);

		// isUnLocked is true only when slotData is non-null, so slotData is safe to read here.
		if (isUnLocked && null != slotData.MItemData)
		{
			SingleItemData itemData = new SingleItemData();
			itemData.cellType = cellType;
			itemData.currLocationType = SingleItemData.CurrLocationType.InShipEquipment;
			itemData.fatherCellContainer = cell;
			itemData.itemSlotData = slotData;
			cellData.hasEquipment = true;
			cellData.singleItemData = itemData;
			// An item already in a ship cell gets a non-draggable icon, unlike the general's head
			// above.
			panel.CreateItemObj(cell.transform, itemData, false);
		}

		return cell;
	}
}
