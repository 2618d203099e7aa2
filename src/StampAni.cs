using UnityEngine;

/// <summary>
/// 盖章动画：图章从 StartScale 倍大小在 time 秒内落到原大小，落下时在图章处播放本物体（盖章特效），
/// 完成后回调并删除本物体
/// </summary>
public class StampAni : MonoBehaviour
{
	// 图章开始时相对原大小的倍数
	public float StartScale = 3.0f;
	// 盖章特效保留的秒数（从图章落下算起）
	public float EffectTime = 1.0f;

	/// <summary>
	/// Drops stampPic (shown, from StartScale times its size to its own size) over time seconds,
	/// then calls onEnd.
	/// </summary>
	public void Stamp(PackedSprite stampPic, float time, iTween.EventDelegate onEnd)
	{
		Transform stampTrans = stampPic.transform;
		transform.parent = stampTrans.parent;
		transform.position = stampTrans.position;
		transform.localScale = Vector3.one;

		Vector3 finalScale = stampTrans.localScale;
		stampTrans.localScale = finalScale * StartScale;
		stampPic.Hide(false);

		iTween.ScaleTo(stampPic.gameObject, iTween.Hash(
			"scale", finalScale,
			"time", time,
			"easetype", iTween.EaseType.easeInQuad,
			"islocal", true), null, delegate()
		{
			stampTrans.localScale = finalScale;
			if (null != onEnd)
				onEnd();
			Destroy(gameObject, EffectTime);
		});
	}
}
