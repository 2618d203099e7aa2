/*
 * Drives one item built from a ProtectedFleetData entry, whose selection is tracked by GUIConvoy.
 * UpdateSlef reads timing values, tags its two buttons with string Data and wires them to OnClick,
 * and wires the background check button to OnSelect. OnClick acts on the tag and then selects the
 * item through OnSelect. Selection is shared by all items through the static
 * GUIConvoy.curSelectQiangItem, so selecting one item unchecks and resets the previously selected
 * one.
 */
using UnityEngine;
using sg;

public class QiangJieItem : MonoBehaviour
{
    public UIButton btnQiang;
    public UIButton btnLook;
    public UICheckButton bg;

    public SpriteText lable;

    public ProtectedFleetData serverData;

    [HideInInspector]
    public float leftTime;

    [HideInInspector]
    public float coutTime;

    public void UpdateSlef(int index)
    {
        // keepTime is taken from the server's protected fleet list at this item's protectedIdx;
        // leftTime comes from serverData directly.
        Protect_Reward_Res res = GameDataManager.GetServerData<Protect_Reward_Res>();

        var datas = res.protectedFleets;

        leftTime = serverData.remainLeftTime;
        coutTime = datas[serverData.protectedIdx].keepTime;

        // OnClick matches on these Data strings.
        btnQiang.Data = "qiang";
        btnQiang.SetValueChangedDelegate(OnClick);

        btnLook.Data = "look";
        btnLook.SetValueChangedDelegate(OnClick);

        // Both buttons start at z 1, the unselected depth that OnSelect also restores.
        btnLook.transform.localPosition = new Vector3(btnLook.transform.localPosition.x, btnLook.transform.localPosition.y, 1);
        btnQiang.transform.localPosition = new Vector3(btnQiang.transform.localPosition.x, btnQiang.transform.localPosition.y, 1);

        
        bg.SetValueChangedDelegate(OnSelect);
        // The word text key is a base value offset by protectedIdx (index 2 reads key 24400007),
        // followed by the player's level and name.
        lable.Text = Globals.Instance.MDataTableManager.GetWordText(24400005 + serverData.protectedIdx)
            + "     LV:" + serverData.playerLevel + "      " + serverData.playerName;
    }

    private void OnClick(IUIObject obj)
    {
        UIButton button = obj as UIButton;

        if (button == null)
        {
            return;
        }

        if (button.Data == null)
        {
            return;
        }

        // The cast expects Data to be a string, as UpdateSlef sets it.
        var message = (string)button.Data;

        // The qiang tag matches this prefix; the dialog receives the target roleId, and the item
        // is selected as well.
        if (message.StartsWith("qian"))
        {
            Globals.Instance.MGUIManager.CreateGUIDialog((gui) =>
            {
                gui.SetDialogType(EDialogType.HUHANG_QIANGJIE, serverData.roleId);
            },EDialogStyle.DialogOkCancel);
            OnSelect(bg);
        }else if (message.StartsWith("look"))
        {
            // Look sends a check request for the role and then selects the item.
            NetSender.Instance.Protect_Check_Req(serverData.roleId);   
            OnSelect(bg);
        }
    }

    public void OnSelect(IUIObject obj)
    {
        UICheckButton check = obj as UICheckButton;

        if (check == null)
        {
            return;
        }

        GUIConvoy convoy = Globals.Instance.MGUIManager.GetGUIWindow<GUIConvoy>();

        // The previous selection, which may be another item, is unchecked and its buttons go back
        // to z 1.
        if (GUIConvoy.curSelectQiangItem != null)
        {
            GUIConvoy.curSelectQiangItem.bg.Checked = false;
            GUIConvoy.curSelectQiangItem.btnLook.transform.localPosition = new Vector3(GUIConvoy.curSelectQiangItem.btnLook.transform.localPosition.x, GUIConvoy.curSelectQiangItem.btnLook.transform.localPosition.y, 1);
            GUIConvoy.curSelectQiangItem.btnQiang.transform.localPosition = new Vector3(GUIConvoy.curSelectQiangItem.btnQiang.transform.localPosition.x, GUIConvoy.curSelectQiangItem.btnQiang.transform.localPosition.y, 1);
        }

        GUIConvoy.curSelectQiangItem = this;

        // This is non-null right after the assignment, so this item is checked and its buttons
        // move to z -1.
        if (GUIConvoy.curSelectQiangItem != null)
        {
            GUIConvoy.curSelectQiangItem.bg.Checked = true;
            GUIConvoy.curSelectQiangItem.btnLook.transform.localPosition = new Vector3(GUIConvoy.curSelectQiangItem.btnLook.transform.localPosition.x, GUIConvoy.curSelectQiangItem.btnLook.transform.localPosition.y, -1);
            GUIConvoy.curSelectQiangItem.btnQiang.transform.localPosition = new Vector3(GUIConvoy.curSelectQiangItem.btnQiang.transform.localPosition.x, GUIConvoy.curSelectQiangItem.btnQiang.transform.localPosition.y, -1);

            // When QiangJieTimes is above 3 (for example 4), the selected item's qiang button is
            // disabled; at 3 or fewer its state is left unchanged.
            if (convoy != null && convoy.QiangJieTimes > 3)
            {
                GUIConvoy.curSelectQiangItem.btnQiang.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
        }
    }

}
