/*
 * Shows an OK button and three drink buttons that send a beer request for 1, 9 or 99 through
 * NetSender, aimed at the player id copied from the sibling GUIFriend window during first
 * initialization. InitializeGUI must run before the buttons respond, because it wires every button
 * to the shared BTnDelegate, which tells them apart by reference. SetDrinkBtnEnable switches the
 * three drink buttons between normal and disabled states together.
 */
using UnityEngine;

public class GUIBeer : GUIWindow
{
    #region UI定义
    public UIButton OKBtn;
    public UIButton Beer1Btn;
    public UIButton Beer9Btn;
    public UIButton Beer99Btn;
    public UIButton[] Btns;
    #endregion

    #region   变量

    #endregion

    #region 数据

    #endregion

    #region 逻辑
    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;
        _mIsLoaded = true;

        GUILevel = 1;
        OKBtn.SetValueChangedDelegate(BTnDelegate);
        Beer1Btn.SetValueChangedDelegate(BTnDelegate);
        Beer9Btn.SetValueChangedDelegate(BTnDelegate);
        Beer99Btn.SetValueChangedDelegate(BTnDelegate);
        // Requires a sibling object named GUIFriend under the same parent; the id is copied once
        // here, so a later change on GUIFriend is not seen by this window.
        m_iPlayerid = transform.parent.FindChild("GUIFriend").GetComponent<GUIFriend>().s_iPlayerId;
    }
    public int m_iPlayerid = -1;
    // Update is called once per frame
    void Update()
    {
    }
    private void BTnDelegate(IUIObject _btn)
    {
        if (_btn == OKBtn)
        {
            if (gameObject.active)
                Close();
        }
        else if (_btn == Beer1Btn)
        {
            // An id of -1 means none was set, so no request is sent.
            if (m_iPlayerid != -1)
                NetSender.Instance.RequestDrinkBeer(m_iPlayerid, 1);
        }
        else if (_btn == Beer9Btn)
        {
            if (m_iPlayerid != -1)
                NetSender.Instance.RequestDrinkBeer(m_iPlayerid, 9);
        }
        else if (_btn == Beer99Btn)
        {
            if (m_iPlayerid != -1)
                NetSender.Instance.RequestDrinkBeer(m_iPlayerid, 99);
        }
        else if (_btn==null)
        {
           
        }
    }
    public void SetDrinkBtnEnable(bool btnenable)
    {
        if (btnenable)
        {
            Beer1Btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            Beer9Btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            Beer99Btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
        else
        {
            Beer1Btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            Beer9Btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            Beer99Btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
    }
#endregion
}
