using System;
using UnityEngine;

/// <summary>
/// 争夺战管理: keeps the port contest state the server's replies hand it (whether the contest is
/// open, the battle board, the player's last fight, the reward) and runs the contest's timers on
/// the player loop: the time left of the contest and the cooldown after a lost fight, shown by the
/// contest window (GUIPortVie) that registers itself in sPortVie.
/// </summary>
public class PortVieManager : MonoBehaviour
{
	// 争夺战是否开启（报名中）
	[HideInInspector] public bool isPortVieOn;

	// 争夺战已结束，奖励待领取
	[HideInInspector] public bool sIsPortVieRewardOn;

	// 争夺战战斗演示中
	[HideInInspector] public bool sIsVieBattling;

	// 战斗演示结束后显示奖励界面
	[HideInInspector] public bool sIsShowVieRewardView;

	// 当前打开的争夺战界面
	[HideInInspector] public GUIPortVie sPortVie;

	// 争夺战剩余秒数
	[HideInInspector] public int sPortVieRemainTime;

	// 战败后加入战场的冷却
	[HideInInspector] public bool isVieFailCD;
	[HideInInspector] public int vieFailCDTime;
	// 冷却中关闭界面的时间
	[HideInInspector] public DateTime lastCDDate;

	// 鼓舞、军令值
	[HideInInspector] public int puVieDiamondInspire;
	[HideInInspector] public int puVieDiamondOrder;

	// 个人最近一场战斗结果
	[HideInInspector] public sg.BI_PortContend_Battle_Result_Mes puSelfBattleResult;

	// 整个战场的战况
	[HideInInspector] public sg.BI_PortContend_Mes puAllPlayerBattleInfo;

	// 争夺战奖励
	[HideInInspector] public sg.GS2C_PortContend_Get_Contend_Reward_Res getRewardRes;

	private ISubscriber _mLeaveBattle;

	void Awake()
	{
		// A contest fight is played in the battle state; when it is left, the contest window
		// takes over again.
		_mLeaveBattle = EventManager.Subscribe(BattleStatusPublisher.NAME + ":" + BattleStatusPublisher.EVENT_LEAVE_BATTLE);
		_mLeaveBattle.Handler = (args) =>
		{
			OnLeaveBattle();
		};
	}

	void OnDestroy()
	{
		if (null != _mLeaveBattle)
		{
			_mLeaveBattle.Unsubscribe();
			_mLeaveBattle = null;
		}
		MCancelInvoke();
	}

	/// <summary>
	/// Opens the contest window with the enter reply.
	/// </summary>
	public void CreateGUIPortVie(sg.GS2C_PortContend_Enter_Res res)
	{
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIPortVie>(delegate(GUIPortVie gui)
		{
			gui.FirstEnterVieData(res);
		});
	}

	/// <summary>
	/// Opens the contest's result board with the reward reply kept in getRewardRes.
	/// </summary>
	public void CreateGUIPortVieReward()
	{
		sIsShowVieRewardView = false;
		sg.GS2C_PortContend_Get_Contend_Reward_Res res = getRewardRes;
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIPortVieEnd>(delegate(GUIPortVieEnd gui)
		{
			gui.UpdateData(res);
		});
	}

	/// <summary>
	/// Starts the contest's one-second timer: the time left and the join cooldown count down.
	/// </summary>
	public void VieTimerStart()
	{
		CancelInvoke("VieTimerTick");
		InvokeRepeating("VieTimerTick", 1f, 1f);
	}

	/// <summary>
	/// Stops the contest's timers (the window is closing).
	/// </summary>
	public void MCancelInvoke()
	{
		CancelInvoke();
	}

	public void VieTimerTick()
	{
		if (sPortVieRemainTime > 0)
		{
			sPortVieRemainTime--;
		}

		// The cooldown after a lost fight: the window shows the seconds left and, on the tick it
		// runs out, enables joining again.
		bool cdCounted = isVieFailCD;
		if (isVieFailCD)
		{
			vieFailCDTime--;
			if (vieFailCDTime <= 0)
			{
				vieFailCDTime = 0;
				isVieFailCD = false;
			}
		}

		if (null != sPortVie)
		{
			sPortVie.UpdateRemainTime();
			if (cdCounted)
			{
				sPortVie.VieFailCDControl(vieFailCDTime, isVieFailCD);
			}
		}

		// Nothing is left to count down.
		if (sPortVieRemainTime <= 0 && !isVieFailCD)
		{
			CancelInvoke("VieTimerTick");
		}
	}

	private void OnLeaveBattle()
	{
		if (!sIsVieBattling)
		{
			return;
		}
		sIsVieBattling = false;

		if (null == sPortVie)
		{
			return;
		}

		// The reward came in while the fight was shown: the contest is over.
		if (sIsShowVieRewardView)
		{
			sPortVie.Close();
			CreateGUIPortVieReward();
			return;
		}

		sPortVie.SetVisible(true);
		sPortVie.BattleAnimationEnd();
	}
}
