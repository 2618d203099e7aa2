/*
 * Account window that shows one of five child panels at a time. The five are a guest panel, a
 * regular-account panel, and bind, change-password and delete panels reached from those two.
 * SwitchToPanel is the single entry point: it activates only the panel matching the requested
 * type, then runs that panel's refresh method. Each refresh fills the panel's text from the stored
 * login settings and registers its button handlers. Buttons on the guest and regular panels call
 * SwitchToPanel again, so all navigation goes through it. The bind and delete panels check their
 * input locally and send a request through NetSender only when it passes.
 */
using UnityEngine;

public class GUIAccountMgr : GUIWindow
{
    public enum ChildPanelType
    {
        GuestAccount,//游客
        NormalAccount,//正式账号
        BingAccount,//绑定账户
        ChangePwd,//修改密码
        DelAccount,
    };

    public Transform guestAccPanel=null;
    public Transform normalAccPanel = null;
    public Transform bindAccPanel = null;
    public Transform changePwdPanel = null;
    public Transform deleteAccPanel = null;

    public UIButton clostBtn = null;
    public SpriteText gtPromptText = null;
    public UIButton gtBindAccBtn= null;
    public UIButton gtDelRoleBtn= null;
    public UIButton gtChangeAccBtn= null;
    public SpriteText accountText= null;
    public SpriteText passwordText= null;
    public UIButton changePwdBtn= null;
    public UIButton delRoleBtn= null;
    public UIButton changeAccBtn= null;
    public UITextField bindAccInput= null;
    public UITextField bindPwdInput= null;
    public UITextField bindPwdConfirmInput = null;
    public SpriteText bindPropmtText= null;
    public UIButton bindAccBtn= null;
    public UIButton bindRegisterAccBtn = null;
    public SpriteText chaAccText= null;
    public UITextField chaOldPwdInput= null;
    public UITextField chaNewPwdInput= null;
    public UITextField chaNewPwdConfirmInput = null;

    public UIButton chaConfirmBtn= null;


    public SpriteText delAccText= null;
    public UITextField delPwdInput = null;
    public SpriteText delPromptText= null;
    public UIButton delConfirmBtn= null;

	protected override void Awake()
	{
        // Without the GUI manager this returns before base.Awake and before the close button is
        // wired.
        if (null == Singleton<Globals>.Instance.MGUIManager)
        {
            return;
        }
        base.Awake();
		clostBtn.SetValueChangedDelegate((obj) =>
		{
			this.Close();
		});
	}

    public override void InitializeGUI()
    {
        // Always opens on the guest panel; UpdateGUI later chooses between the guest and regular
        // panels from the stored guest flag.
        SwitchToPanel(ChildPanelType.GuestAccount);
        GUILevel = 10;
	}

	public void UpdateGUI()
	{
		// The stored guest flag decides which of the two top-level panels is shown.
		if(GameDefines.Setting_IsGuest)
		{
			SwitchToPanel(ChildPanelType.GuestAccount);
		}
		else
		{
			SwitchToPanel(ChildPanelType.NormalAccount);
		}
	}

    private void SwitchToPanel(ChildPanelType type)
    {
        // Each panel is set active exactly when its type matches the requested one, so after these
        // five lines only the chosen panel is active.
        guestAccPanel.gameObject.SetActiveRecursively(type == ChildPanelType.GuestAccount);
        normalAccPanel.gameObject.SetActiveRecursively(type == ChildPanelType.NormalAccount);
        bindAccPanel.gameObject.SetActiveRecursively(type == ChildPanelType.BingAccount);
        changePwdPanel.gameObject.SetActiveRecursively(type == ChildPanelType.ChangePwd);
        deleteAccPanel.gameObject.SetActiveRecursively(type == ChildPanelType.DelAccount);

        // The refresh runs after activation, so handlers and text are set again every time a panel
        // is entered.
        if (type == ChildPanelType.GuestAccount)
        {
            UpdateGuestAccPanel();
        }
        else if (type == ChildPanelType.NormalAccount)
        {
            UpdateNormalAccPanel();
        }
        else if (type == ChildPanelType.BingAccount)
        {
            UpdateBindAccPanel();
        }
        else if (type == ChildPanelType.DelAccount)
        {
            UpdateDelAccPanel();
        }
        else if (type == ChildPanelType.ChangePwd)
        {
            UpdateChangePwdPanel();
        }
    }

    //游客账户、绑定为正式账户
    private void UpdateGuestAccPanel()
    {
        // Binding and deleting are both reachable from the guest panel.
        gtBindAccBtn.SetValueChangedDelegate((obj) =>
       {
           SwitchToPanel(ChildPanelType.BingAccount);
       });
        gtDelRoleBtn.SetValueChangedDelegate((obj) =>
        {
            SwitchToPanel(ChildPanelType.DelAccount);
        });
        gtChangeAccBtn.SetValueChangedDelegate((obj) =>
         {
         });
    }

    //正式账号
    private void UpdateNormalAccPanel()
    {

        // Shows the stored login name and password on this panel as plain text.
        accountText.Text = GameDefines.Setting_LoginName;
        passwordText.Text = GameDefines.Setting_LoginPass;
        changePwdBtn.Hide(true);
        changePwdBtn.SetValueChangedDelegate((obj) =>
        {
            SwitchToPanel(ChildPanelType.ChangePwd);
        });
        delRoleBtn.SetValueChangedDelegate((obj) =>
        {
            SwitchToPanel(ChildPanelType.DelAccount);
        });
        changeAccBtn.SetValueChangedDelegate((obj) =>
        {
        });
    }

    //绑定账户
    private void UpdateBindAccPanel()
    {
        bindAccBtn.SetValueChangedDelegate((obj) =>
        {
            string account = bindAccInput.Text;
            string pwd = bindPwdInput.Text;
            string confirmPwd= bindPwdConfirmInput.Text;
            // All three fields must be non-empty and the two passwords must be equal, otherwise
            // the click does nothing and shows no message. For example "abc" and "abc" send the
            // request, while "abc" and "abd" stop at the next check.
            if (string.IsNullOrEmpty(account)
                || string.IsNullOrEmpty(pwd)
                || string.IsNullOrEmpty(confirmPwd))
            {
                return;
            }
            if (!pwd.Equals(confirmPwd))
            {
                //密码输入不一致
                return;
            }
            // Only the account and the first password are sent; the confirmation value stays
            // local.
            NetSender.Instance.RequestUserBinding(account,pwd);
        });

        bindRegisterAccBtn.SetValueChangedDelegate((obj) =>
        {
            // Registration is handed to the third-party platform instead of being handled in this
            // window.
            ThirdPartyPlatform.Register();
        });
    }

    //删除账户
    private void UpdateDelAccPanel()
    {
        // The account label is filled from stored settings, and the confirm handler reads the name
        // back from this label.
        delAccText.Text = GameDefines.Setting_LoginName;
        delConfirmBtn.SetValueChangedDelegate((obj) =>
        {
            string account = delAccText.Text;
            string pwd = delPwdInput.Text;
            // Only the account name is sent, and only after the typed password matches the stored login password.
            if (string.IsNullOrEmpty(pwd) || !pwd.Equals(GameDefines.Setting_LoginPass))
            {
                return;
            }
            NetSender.Instance.RequestUserUnbinding(account);
        });
    }

    //修改账户
    private void UpdateChangePwdPanel()
    {
        // Fills the account label; the handler reads the account and the three password fields on
        // each click.
        chaAccText.Text = GameDefines.Setting_LoginName;
        chaConfirmBtn.SetValueChangedDelegate((obj) =>
        {
            string account = chaAccText.Text;
            string pwd = chaOldPwdInput.Text;
            string newPwd = chaNewPwdInput.Text;
            string newPwdConfirm = chaNewPwdConfirmInput.Text;
           
        });
    }
}
