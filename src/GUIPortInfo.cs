using System.Text;
using UnityEngine;

/// <summary>
/// The port information window; its reply handler fills MCurrentPortData (fight array) before
/// opening it. Each opening shows the sea area's port as the handler left it: the port and its
/// camp, the prosperity, the investors and the fighters.
/// </summary>
public class GUIPortInfo : GUIWindowForm
{
	public SpriteText TextPortInfo;
	public SpriteText TextFlourish;
	public SpriteText TextInvest;
	public SpriteText TextFight;

	public override void InitializeGUI()
	{
		if (!_mIsLoaded)
		{
			_mIsLoaded = true;
			GUILevel = 10;
		}
		UpdateData();
	}

	public void UpdateData()
	{
		DataTableManager words = Singleton<Globals>.Instance.MDataTableManager;
		PortData port = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData;

		TextPortInfo.Text = GUIFontColor.NewColorWhite + words.GetWordText(22400002) + port.BasicData.PortName + "\n"
			+ words.GetWordText(22400003) + words.GetWordText(port.BasicData.CampID);
		TextFlourish.Text = GUIFontColor.NewColor1H + words.GetWordText(22400004) + port.FlourishData.FlourishLevel + "\n"
			+ words.GetWordText(22400005) + port.FlourishData.FlourishValue + "/" + port.FlourishData.FlourishValueNext;

		StringBuilder invest = new StringBuilder();
		foreach (PortInvestArrayData.PortInfoInvest item in port.InvestArrayData.listPortInfoInvest)
		{
			if (invest.Length > 0) invest.Append("\n");
			invest.Append("[").Append(item.roleName).Append("] ").Append(words.GetWordText(22400011)).Append(item.moneyInvest);
		}
		TextInvest.Text = invest.ToString();

		StringBuilder fight = new StringBuilder();
		foreach (PortFightArrayData.PortInfoFight item in port.FightArrayData.listPortInfoFight)
		{
			if (fight.Length > 0) fight.Append("\n");
			fight.Append("[").Append(item.roleName).Append("] ").Append(item.portFightOut);
		}
		TextFight.Text = fight.ToString();
	}
}
