/*
 * Shows the result screen after making an item or a ship, and offers a jump to another main-window
 * function. SetSnapType must be called with a type from 0 to 2 and data of the matching kind:
 * ItemSlotData for types 0 and 1, WarshipData for type 2. It sets the name, the button caption and
 * a texture loaded by name, records the type and logs a statistics event. The jump button reads
 * the recorded type to pick the GUIMainTank function after closing this window.
 */
using UnityEngine;

/// <summary>
/// 制造成功界面逻辑
/// </summary>
public class GUINewCardS : GUIWindowForm
{
    public PackedSprite     ComposeSuccSnap; // 合成成功
    public UIButton         ConfirmButton; // 合成确定
    public UIButton         GotoOtherGUIBtn; // 切换界面编辑按钮
    public SpriteText       Name; // 合成的装备的名字

   
    
    /// <summary>
    /// Stays 0 until SetSnapType runs, so the jump button defaults to the Jiandui function.
    /// </summary>
    private int             mCurrType; // 记录当前制造界面的种类

    public GUINewCardS()
    {
        
    }

    public override void InitializeGUI()
    {
        if (_mIsLoaded == true)
            return;

        _mIsLoaded = true;
        GUILevel = 5;

        ConfirmButton.SetValueChangedDelegate((obj) =>
        {
            Close();
        });

        GotoOtherGUIBtn.SetValueChangedDelegate(GotoOtherGUIBtnEvt);
    }

    void GotoOtherGUIBtnEvt(IUIObject btn)
	{
        GUIMainTank.EFunctionButtonType butType;
        switch (mCurrType)
        {
            case 0:// 装备制造
            case 2:// 船只制造
                butType = GUIMainTank.EFunctionButtonType.Jiandui;
                break;
            default:// 药剂制造
                butType = GUIMainTank.EFunctionButtonType.Junguan;
               
                break;
        }
        // Closes first, then fetches the main window and triggers the chosen function button.
        Close();
        GUIMainTank mainTank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
        mainTank.FunctionBtnDelegate(butType);



	}

    public void SetSnapType(object data, int type)
    {
        // Out-of-range types return before mCurrType changes, so the previous screen contents
        // stay.
        if (type < 0 || type >= 3)
            return;

        mCurrType = type; // 记录当前类型
        int logicID = 0;
        string btnLabel = string.Empty;
        string nameLabel = string.Empty;
        string imageName = string.Empty;

        switch (type)
        {
            case 0: // 装备制造
            case 1: // 药剂制造
                ItemSlotData itemData = (ItemSlotData)data;
                logicID = itemData.MItemData.BasicData.LogicID;
                nameLabel = PackageUnit.GetItemDataNameColor(itemData.MItemData) + itemData.MItemData.BasicData.Name;
                // Texture names are "equ" for type 0, "pill" for type 1 and the numeric TypeID for
                // ships, all under Common/Textures/GUINewCard/.
                imageName = type == 0 ? "equ" : "pill";
                btnLabel = Singleton<Globals>.Instance.MDataTableManager.GetWordText(type == 0 ? 21600075 : 21600077);
                break;
            default: // 船只制造
				WarshipData warshipData = (WarshipData)data;
				logicID = warshipData.BasicData.LogicID;
				nameLabel = warshipData.BasicData.Name + " (" + warshipData.BasicData.TypeName + " " + warshipData.BasicData.WarshipLevelRomeChar + ")";
                imageName = ((int)warshipData.BasicData.TypeID).ToString();
                btnLabel = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21600076);
                break;
        }

		Name.Text = nameLabel;
        // Loaded through the resource manager. The callback casts the result to Texture2D and sets
        // it on the snap sprite's material.
        Singleton<Globals>.Instance.MResourceManager.Load("Common/Textures/GUINewCard/" + imageName, delegate(Object obj, string error) 
        {
            ComposeSuccSnap.gameObject.GetComponent<MeshRenderer>().material.mainTexture = (Texture2D)obj;  
        });
		GotoOtherGUIBtn.Text = btnLabel;

        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.MakeItem, "Type", type, "LogicID", logicID);
    }
}
