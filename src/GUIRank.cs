using UnityEngine;

/// <summary>
/// The military rank window: current feat against the next rank's feat and the rank skill.
/// InitInfo(true) is the rank-up view.
/// </summary>
public class GUIRank : GUIWindowForm
{
	public SpriteText RankFeatText;
	public UIProgressBar RankFeatBar;
	public GameObject RankUpEffect;

	private bool _mIsRankUp = false;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 10;
	}

	public void InitInfo(bool isRankUp)
	{
		InitializeGUI();
		_mIsRankUp = isRankUp;
		RankUpEffect.SetActiveRecursively(isRankUp);
		UpdateRankInfo();
	}

	private void UpdateRankInfo()
	{
		PlayerData actorData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
		int currFeat = actorData.RankData.CurrentRankFeat;
		int maxFeat = actorData.RankData.MaxRankFeat;
		RankFeatText.Text = currFeat + "/" + maxFeat;
		RankFeatBar.Value = maxFeat > 0 ? Mathf.Clamp01((float)currFeat / maxFeat) : 1.0f;
	}

	/// <summary> The skill change reply: the rank data already holds the new skill. </summary>
	public void ResponseChangeSkill(int changeResult)
	{
		Debug.Log("[GUIRank]: ResponseChangeSkill " + changeResult);
		UpdateRankInfo();
	}
}
