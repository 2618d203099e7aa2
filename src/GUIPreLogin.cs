using System.Collections.Generic;
using UnityEngine;
using sg;

/// <summary>
/// The window before entering the game: the China Mobile account register/login form (UpdateGUI)
/// and, once the login server has proved the account, the welcome view with the game server list
/// (EnterWelcomGUI). Confirming a server asks the login server to enter it.
/// </summary>
public class GUIPreLogin : GUIWindow
{
	// Account form (China Mobile builds)
	public GameObject AccountRoot;
	public UITextField AccountNameField;
	public UITextField AccountPassField;
	public UIButton RegisterBtn;
	public UIButton LoginBtn;

	// Welcome view
	public GameObject WelcomeRoot;
	public SpriteText CurrServerText;
	public UIScrollList ServerList;
	public UIListButton ServerItemPreb;
	public UIButton EnterGameBtn;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		RegisterBtn.SetValueChangedDelegate(OnClickRegister);
		LoginBtn.SetValueChangedDelegate(OnClickLogin);
		EnterGameBtn.SetValueChangedDelegate(OnClickEnterGame);
	}

	/// <summary> Shows the account form (register or log in with name and password). </summary>
	public void UpdateGUI()
	{
		InitializeGUI();
		AccountRoot.SetActiveRecursively(true);
		WelcomeRoot.SetActiveRecursively(false);
	}

	/// <summary> Shows the welcome view: every game server the login server listed, the current one marked. </summary>
	public void EnterWelcomGUI()
	{
		InitializeGUI();
		AccountRoot.SetActiveRecursively(false);
		WelcomeRoot.SetActiveRecursively(true);

		ServerList.ClearList(true);
		List<LS2C_Login_Proof_Res.LoginGameServer> servers = Singleton<Globals>.Instance.MLSNetManager.AllGameServers;
		if (null != servers)
		{
			foreach (LS2C_Login_Proof_Res.LoginGameServer server in servers)
			{
				UIListButton item = (UIListButton)Instantiate(ServerItemPreb);
				item.Text = server.name;
				item.Data = server;
				item.SetValueChangedDelegate(OnClickServerItem);
				ServerList.AddItem(item.gameObject);
			}
		}
		UpdateCurrServer();
	}

	private void UpdateCurrServer()
	{
		LS2C_Login_Proof_Res.LoginGameServer curr = Singleton<Globals>.Instance.MLSNetManager.CurrGameServer;
		CurrServerText.Text = null == curr ? string.Empty : curr.name;
	}

	private void OnClickServerItem(IUIObject obj)
	{
		LS2C_Login_Proof_Res.LoginGameServer server = obj.Data as LS2C_Login_Proof_Res.LoginGameServer;
		if (null == server)
			return;

		Singleton<Globals>.Instance.MLSNetManager.CurrGameServer = server;
		Singleton<Globals>.Instance.MGameDataManager.MActorData.PresentServerName = server.name;
		UpdateCurrServer();
	}

	private void OnClickEnterGame(IUIObject obj)
	{
		LS2C_Login_Proof_Res.LoginGameServer curr = Singleton<Globals>.Instance.MLSNetManager.CurrGameServer;
		if (null == curr)
			return;

		NetSender.Instance.RequestLoginConfirmGameServer(Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID, curr.id);
	}

	private void OnClickRegister(IUIObject obj)
	{
		if (!ReadAccountFields())
			return;
		NetSender.Instance.RequestChinaMobileRegister(GameDefines.Setting_LoginName, GameDefines.Setting_LoginPass);
	}

	private void OnClickLogin(IUIObject obj)
	{
		if (!ReadAccountFields())
			return;
		NetSender.Instance.RequestChinaMobileLogin(GameDefines.Setting_LoginName, GameDefines.Setting_LoginPass);
	}

	// The register/login replies go on to the login challenge with the stored name and password,
	// so the fields are stored before the request.
	private bool ReadAccountFields()
	{
		string name = AccountNameField.Text;
		string pass = AccountPassField.Text;
		if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pass))
			return false;

		GameDefines.Setting_LoginName = name;
		GameDefines.Setting_LoginPass = pass;
		return true;
	}
}
