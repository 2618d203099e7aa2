/*
 * Shows a read-only faction notice. UpdateData fills the title by formatting a word-table text
 * with the faction name and puts the message in the body. The OK button closes the window.
 */
using UnityEngine;

public class GUIArmyGroupNotice : GUIWindow
{
    public SpriteText _mGroupNoticeTitle;
    public SpriteText _mGroupNotice;
    public UIButton _mBtnOk;

    public GUIArmyGroupNotice ()
    {
    }

    public override void InitializeGUI ()
    {
        // The _mIsLoaded guard makes the setup run once per window instance.
        if (_mIsLoaded) return;
        _mIsLoaded = true;

        GUILevel = 1;

        _mBtnOk. SetValueChangedDelegate (ButtonDelegate);
    }

    public void ButtonDelegate (IUIObject _mBtn)
    {
        if (_mBtnOk == _mBtn)
            Close ();
        Globals.Instance.MSoundManager.PlaySoundEffect ("Sounds/UISounds/Button");
    }
    
    public void UpdateData (string factionName, string msg)
    {
        // factionName is substituted into the format placeholders of the text looked up under this
        // word-table ID.
        string wordInfo = Globals.Instance.MDataTableManager.GetWordText (24500014);
        string title = string.Format (wordInfo, factionName);
        _mGroupNoticeTitle.Text = title;
        _mGroupNotice.Text=msg;
    }
}
