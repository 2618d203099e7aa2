/*
 * Shows a list of mails from a server list response and opens one mail's content in a dialog.
 * UpdateData reorders the mails so unread ones come first, each group walked from the end of the
 * response list, then rebuilds the scroll list of rows. Each row's check button stores its mail
 * id; a change on it shows the scan indicator and requests that mail's content. ShowMailContent
 * takes the content response, hides the indicator, moves the dialog on screen and wires its
 * buttons. The ordered mails list is read both by the row builder and by the dialog's action
 * button.
 */
using System.Collections.Generic;
using UnityEngine;
using sg;

public class GUIMail : GUIWindowForm
{
    /// <summary>
    /// Mails in display order, unread first; the dialog button looks up a mail's type here by id.
    /// </summary>
    List<GS2C_Mail_Get_List_Res.Mail> mails = new List<GS2C_Mail_Get_List_Res.Mail>();
	
    #region Inspector
    public SpriteText testLable;
    public UIScrollList zhanBaoScrollList;
    public GameObject zhanBaoItemPre;
    public UIButton dialogBG;
    public UIScrollList contentList;
    public GameObject lableItem;

    public GUIMail() {}

    public override void InitializeGUI()
    {
        // Guards against running the setup twice on repeated initialisation.
        if (_mIsLoaded) return;

        _mIsLoaded = true;

        GUILevel = 5;
        // The dialog starts out of view until a mail's content arrives.
        HideMailContent();
    }

    #endregion Inspector

    public void UpdateData(GS2C_Mail_Get_List_Res res)
    {
        mails.Clear();

        // Two passes from the end give unread then read, each newest-last-in-response first:
        // response [A unread, B read, C unread] becomes [C, A, B].
        for (int i = res.mails.Count - 1; i >= 0; i--) {
            if (res.mails[i].isRead == false) {
                mails.Add(res.mails[i]);
            }
        }
        for (int i = res.mails.Count - 1; i >= 0; i--) {
            if (res.mails[i].isRead == true) {
                mails.Add(res.mails[i]);
            }
        }

        UpdateScrollList();

        if (testLable != null)
        {
            if (Debug.EnableDebugMode)
            {
                testLable.Text = "" + res.mails.Count;
            }
            else
            {
                // Outside debug mode the count label is switched off instead of filled.
                testLable.transform.gameObject.SetActiveRecursively(false);
            }

        }
    }

    void UpdateScrollList()
    {
        // Clearing first keeps rows from piling up when UpdateData is called again.
        zhanBaoScrollList.ClearList(true);
        for (int i = 0; i < mails.Count; i++)
        {
            Debug.Log(mails[i].mailId);
            var container = Instantiate(zhanBaoItemPre) as GameObject;
            container.name = "Container" + i;
            UIListItemContainer itemContainer = container.GetComponent<UIListItemContainer>();
            // Falls back to adding the container component if the prefab lacks one; a row with no
            // container or no SpriteText is skipped, not added.
            if (itemContainer == null)
            {
                itemContainer = container.AddComponent<UIListItemContainer>();
            }

            if (itemContainer == null)
            {
                Debug.LogError("----------itemContainer is null--------------" + i);
                continue;
            }

            SpriteText lable = container.GetComponentInChildren<SpriteText>();
            if (lable == null)
            {
                Debug.LogError("----------lable is null--------------" + i);
                continue;
            }

            lable.Text = mails[i].subject;

            var selectedBg = container.transform.FindChild("CheckButton/SelectedBg");
            // Read and unread rows differ only in the z position of SelectedBg: 10 for read, 0 for
            // unread.
            if (mails[i].isRead)
            {
                if (selectedBg != null)
                {
                    selectedBg.localPosition = new Vector3(0f, 0f, 10f);
                }

            }else if (selectedBg != null)
            {
                selectedBg.localPosition = new Vector3(0f, 0f, 0f);
            }

            var gift = container.transform.FindChild("CheckButton/LiBaoIcon");
            // Mail type 2 pulls the gift icon to z -1; any other type pushes it to z 10.
            if (mails[i].mailType == 2)
            {
                if (gift != null)
                {
                    gift.transform.localPosition = new Vector3(330f, 0f, -1f);
                }

            }
            else if (gift != null)
            {
                gift.transform.localPosition = new Vector3(330f, 0f, 10f);
            }


            var checkBtn = container.GetComponentInChildren(typeof(UICheckButton)) as UICheckButton;
            // The boxed int mail id is what OnBtnDelegate casts back to request the content.
            checkBtn.Data = mails[i].mailId;
            checkBtn.SetValueChangedDelegate(OnBtnDelegate);

            zhanBaoScrollList.AddItem(itemContainer);
        }

        // Returns the rebuilt list to its top.
        zhanBaoScrollList.ScrollPosition = 0f;
        zhanBaoScrollList.UpdateCamera();

    }

    void OnBtnDelegate(IUIObject obj)
    {
        var btn = obj as UICheckButton;
        if (btn == null) return;
        if (btn.Data == null) return;
        // The cast only works because Data was set to an int mail id when the row was built.
        var mailID = (int)btn.Data;

        // The indicator stays up until ShowMailContent hides it on the reply.
        GUIRadarScan.Show();
        NetSender.Instance.C2GS_Mail_Get_Content_Req(mailID);
    }

    public void ShowMailContent(GS2C_Mail_Get_Content_Res res)
    {
        GUIRadarScan.Hide();
        Debug.Log("content : " + res.content);

        if (dialogBG == null)
        {
            return;
        }

        // Showing the dialog is only a move to x 0; HideMailContent moves it to x 10000.
        dialogBG.transform.localPosition = new Vector3(0f, 0f, -5f);

        var button1 = dialogBG.transform.FindChild("Button1");
        if (button1 != null)
        {
            var button = button1.GetComponent<UIButton>();
            // Returning here also skips the subject, content and close button setup below.
            if (button == null) return;

            var gift = dialogBG.transform.FindChild("LiBaoIcon");
            var giftLable = dialogBG.transform.FindChild("LiBaoLable");

            // Type 2 sets the action button to "领取" and brings the gift icon and name to z -1;
            // other types set "确定" and push them to z 1.
            if (res.mailType == 2)
            {
                button.Text = "领取";

                if (gift != null)
                {
                    gift.transform.localPosition = new Vector3(-117f, -120f, -1f);
                }

                if (giftLable != null)
                {
                    giftLable.transform.localPosition = new Vector3(-76f, -110f, -1f);

                    var giftSpriteText = giftLable.GetComponent<SpriteText>();
                    if (giftSpriteText != null)
                    {
                        giftSpriteText.Text = res.giftName;
                    }
                }
            }
            else
            {
                button.Text = "确定";

                if (gift != null)
                {
                    gift.transform.localPosition = new Vector3(-117f, -120f, 1f);
                }

                if (giftLable != null)
                {
                    giftLable.transform.localPosition = new Vector3(-76f, -110f, 1f);
                }
            }


            button.Data = res.mailId;
            button.SetValueChangedDelegate((IUIObject obj) =>
            {
                // Reassigns the captured local, so later uses inside this handler read the clicked
                // object.
                button = obj as UIButton;

                if (button == null) return;
                if (button.Data == null) return;

                var mailID = (int)button.Data;

                // Only a mail found in the list with type 1 just closes the dialog; any other
                // type, or an id not in the list, closes it and sends the gift receive request.
                for (int i = 0; i < mails.Count; i++) {
                    if (mails[i].mailId == mailID) {
                        if (mails[i].mailType == 1) {
                            HideMailContent();
                            return;
                        }
                    }
                }
                HideMailContent();
                NetSender.Instance.C2GS_Mail_Receive_Gift_Req(mailID);
            });
        }

        var subject = dialogBG.transform.FindChild("Subject");
        if (subject != null)
        {

            var subjectSpriteText = subject.GetComponent<SpriteText>();
            if (subjectSpriteText == null) return;

            subjectSpriteText.Text = res.subject;
        }

        // The content list is refilled with a single item holding the whole text.
        contentList.ClearList(true);


        var container = Instantiate(lableItem) as GameObject;
        // Unlike the row builder, there is no fallback here if the prefab lacks the container
        // component.
        UIListItemContainer itemContainer = container.GetComponent<UIListItemContainer>();

        var lable = itemContainer.transform.FindChild("Lable");
        if (lable != null)
        {
            var lableSpriteText = lable.GetComponent<SpriteText>();
            if (lableSpriteText == null) return;

            // Newlines pad the text above and below inside the label.
            lableSpriteText.Text = "\n" + res.content + "\n";
        }

        contentList.AddItem(itemContainer);


        contentList.ScrollPosition = 0f;
        contentList.UpdateCamera();

        // The close button only hides the dialog and sends nothing to the server.
        var buttonClose = dialogBG.transform.FindChild("ButtonClose");
        if (buttonClose != null)
        {
            var button = buttonClose.GetComponent<UIButton>();
            if (button == null) return;

            button.SetValueChangedDelegate((IUIObject obj) =>
            {
                HideMailContent();
            });


        }
    }

    void HideMailContent()
    {
        if (dialogBG == null)
        {
            return;
        }

        // Hiding keeps z at -5 and only moves the dialog far along x.
        dialogBG.transform.localPosition = new Vector3(10000f, 0f, -5f);
    }
}
