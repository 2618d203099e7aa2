/*
 * Shows the reward after a faction casting result. InitializeGUI wires the OK button once.
 * SetRewardData then reads the cast result from the game data manager, plays the animation indexed
 * by resultDegree and fills one reward sentence. The sentence comes from template 24500027 filled
 * with the level word, experience, contribution and money. OK closes the window and plays the
 * button sound.
 */
using UnityEngine;
using sg;

public class GUIArmyGroupCastCannonReward : GUIWindow
{
    public UIButton _mBtnOk;

    public PackedSprite _mCastCannonsAnim;

    public SpriteText _mRewardText;

    private Faction_Casting_Guns_Result_Res _mCastResultData;

    public override void InitializeGUI()
    {
        if (_mIsLoaded)
            return;

        _mIsLoaded = true;

        GUILevel = 2;

        _mBtnOk.SetValueChangedDelegate(ButtonDelegate);
    }

    void ButtonDelegate(IUIObject _Btn)
    {
      if (_mBtnOk == _Btn)
      {
        base.Close();
      }

      Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Button");
    }

    public void SetRewardData()
    {
      _mCastResultData = Singleton<Globals>.Instance.MGameDataManager.GetCastRewardData();

      SetBigIcon(_mCastResultData.resultDegree);

      SetRewardText(_mCastResultData.resultDegree, _mCastResultData.receiveFactionExp,
        _mCastResultData.receiveFactionContribution, _mCastResultData.receiveMoney);
    }

    private void SetBigIcon(int _mCastLevel)
    {
      // The degree is used directly as the animation index.
      _mCastCannonsAnim.PlayAnim(_mCastLevel);
    }

    private  void SetRewardText(int _mCastLevel, int _mExp, int _mContribution, int _mGold)
    {
      string _mStr = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500027);
      // Level words are consecutive word-table entries, with degree 1 at 24500075. For example,
      // degree 3 reads 24500077, and degree 0 would read the entry just before that range.
      string _mCannonLevel = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500075 + _mCastLevel - 1);

      // Each amount is its label, then "x", then the value; for example, experience of 50 ends in
      // "x50".
      string _mExperience = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500057) + "x" + _mExp;

      string _mGroupContribution = Singleton<Globals>.Instance.MDataTableManager.GetWordText(24500045) + "x" + _mContribution;

      string _mMoney = Singleton<Globals>.Instance.MDataTableManager.GetWordText(10810258) + "x" + _mGold;

      // The template receives the level word as {0}, then experience, contribution and money as
      // {1} to {3}.
      string _mResult = string.Format(_mStr, _mCannonLevel, _mExperience, _mGroupContribution, _mMoney);

      _mRewardText.Text = _mResult;
    }
}
