/*
 * Lets the player edit a faction notice. Update caps the text's size every frame. OK screens the
 * text for forbidden words and sends it to the server, or shows a warning dialog if one is found.
 * Only Cancel closes the window.
 */
using UnityEngine;
using System.Text;

public class GUIArmyGroupNoticeEdit : GUIWindow
{
    public UITextField _mTxtGroupNotice;
    public UIButton _mBtnOk;
    public UIButton _mBtnCancel;

    public GUIArmyGroupNoticeEdit ()
    {
    }

    public override void InitializeGUI ()
    {
        if (_mIsLoaded) return;
        _mIsLoaded = true;
        
        GUILevel = 1;
        
        _mBtnOk.SetValueChangedDelegate (ButtonDelegate);
        _mBtnCancel.SetValueChangedDelegate (ButtonDelegate);
    }

    /// <summary>
    /// Holds the last text that fit within the byte limit, and is restored when an edit pushes past
    /// it.
    /// </summary>
    string test;

    void Update ()
    {

        // The size is counted in GB2312 bytes, where a Chinese character takes two bytes and an
        // ASCII character one, so the cap allows 180 ASCII characters or 90 Chinese ones.
        if (Encoding.GetEncoding ("GB2312").GetByteCount (_mTxtGroupNotice.Text) > 180) {
            _mTxtGroupNotice.Text = test;
        }
        test = _mTxtGroupNotice.Text;
    }

    public void SetNoticeText (string msg)
    {
        _mTxtGroupNotice.Text = msg;
    }

    public void ButtonDelegate (IUIObject _btn)
    {
        if(_btn == _mBtnOk)
        {
            string word = WordConfig.HasForbiddenWords (_mTxtGroupNotice.Text);
            if (word == null) {
                NetSender.Instance.RequestFactionWriteBulletin (_mTxtGroupNotice.Text);
            }
            else{
                Globals.Instance.MGUIManager.CreateGUIDialog (delegate(GUIDialog dlg) {
                    dlg.SetDialogType (EDialogType.FORBIDDEN_GROUP_NOTICE);
                    dlg.SetTextAnchor (ETextAnchor.MiddleLeft,false);
                }, EDialogStyle.DialogOk);
            }
        }
        else if(_btn == _mBtnCancel)
        {
            Close();
        }
        Globals.Instance.MSoundManager.PlaySoundEffect ("Sounds/UISounds/Button");
    }
}
