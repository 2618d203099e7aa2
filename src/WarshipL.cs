using System;
using UnityEngine;

/// <summary>
/// 场景中的逻辑战舰：持有战舰数据和加载出来的3D模型，负责移动、转向和头顶名字
/// </summary>
public class WarshipL
{
	// 航行速度（每秒）
	public static float MOVE_SPEED = 80f;
	// 转向插值系数（每秒）
	public static float TURN_SPEED = 3f;
	// 名字显示在模型上方的高度
	public static float NAME_HEIGHT = 30f;

	protected WarshipData _mWarshipData;
	protected GameObject _mU3DGameObject;
	protected EZ3DSimipleText _mNameText;

	public bool _isMoving = false;
	public Vector3 lastTargetPosition = Vector3.zero;

	private bool _mKeepFacing = false;
	private Action<WarshipL> _mMoveEndDelegate;
	private bool _mReleased = false;
	// The ship's buffs and their effects, from creation to release.
	private Buff _mBuff = new Buff();

	public WarshipL(WarshipData data)
	{
		_mWarshipData = data;
		_mBuff.Init();
	}

	public WarshipData Data
	{
		get { return _mWarshipData; }
	}

	/// <summary>
	/// The ship's life (its data's), which the hits it takes change.
	/// </summary>
	public int Life
	{
		get { return _mWarshipData.PropertyData.Life; }
	}

	/// <summary>
	/// Where the ship is: its model's place, or where it was put while it has no model.
	/// </summary>
	public Vector3 Position
	{
		get { return null != _mU3DGameObject ? _mU3DGameObject.transform.position : lastTargetPosition; }
	}

	/// <summary>
	/// The ship's model in the scene; null until Initialize has loaded it, and after Release.
	/// </summary>
	public GameObject U3DGameObject
	{
		get { return _mU3DGameObject; }
	}

	/// <summary>
	/// 加载战舰模型，加载完成后回调 onLoaded（模型加载失败时不回调）
	/// </summary>
	public void Initialize(Action<WarshipL> onLoaded)
	{
		string modelName = _mWarshipData.BasicData.ModelName;
		Singleton<Globals>.Instance.MResourceManager.Load(modelName, delegate(UnityEngine.Object obj, string error)
		{
			// Released before the model arrived: nothing is created.
			if (_mReleased || null == obj)
				return;

			// The model comes in where the ship was put (ForceMoveTo) before it was loaded.
			_mU3DGameObject = UnityEngine.Object.Instantiate(obj, lastTargetPosition, Quaternion.identity) as GameObject;
			if (null == _mU3DGameObject)
				return;
			_mU3DGameObject.name = _mWarshipData.BasicData.Name;

			if (null != onLoaded)
				onLoaded(this);
		});
	}

	/// <summary>
	/// 立即把战舰放到 position，停止当前的航行
	/// </summary>
	public void ForceMoveTo(Vector3 position)
	{
		_isMoving = false;
		_mMoveEndDelegate = null;
		lastTargetPosition = position;
		if (null != _mU3DGameObject)
			_mU3DGameObject.transform.position = position;
		UpdateNamePosition();
	}

	/// <summary>
	/// 向 targetPosition 航行；keepFacing 为 true 时不转向目标；到达后回调 onMoveEnd
	/// </summary>
	public void MoveTo(Vector3 targetPosition, bool keepFacing, Action<WarshipL> onMoveEnd)
	{
		if (null == _mU3DGameObject)
			return;

		targetPosition.y = _mU3DGameObject.transform.position.y;
		lastTargetPosition = targetPosition;
		_mKeepFacing = keepFacing;
		_mMoveEndDelegate = onMoveEnd;
		_isMoving = true;
		PlayAnimation(AnimationDefine.ANIMATION_MOVE);
	}

	public void Update()
	{
		if (null == _mU3DGameObject)
			return;

		if (_isMoving)
		{
			Transform trans = _mU3DGameObject.transform;
			Vector3 dir = lastTargetPosition - trans.position;
			if (!_mKeepFacing && dir.sqrMagnitude > 0.0001f)
				trans.rotation = Quaternion.Slerp(trans.rotation, Quaternion.LookRotation(dir), TURN_SPEED * Time.deltaTime);

			trans.position = Vector3.MoveTowards(trans.position, lastTargetPosition, MOVE_SPEED * Time.deltaTime);
			if ((trans.position - lastTargetPosition).sqrMagnitude < 0.0001f)
			{
				_isMoving = false;
				PlayAnimation(AnimationDefine.ANIMATION_IDLE);
				Action<WarshipL> onEnd = _mMoveEndDelegate;
				_mMoveEndDelegate = null;
				if (null != onEnd)
					onEnd(this);
			}
		}

		UpdateNamePosition();
	}

	/// <summary>
	/// 显示/隐藏头顶的名字（名字用战舰的显示名和品质颜色）
	/// </summary>
	public void Show3DName(bool show)
	{
		if (!show)
		{
			if (null != _mNameText)
			{
				UnityEngine.Object.Destroy(_mNameText.gameObject);
				_mNameText = null;
			}
			return;
		}

		if (null == _mNameText)
		{
			GameObject nameObj = new GameObject(_mWarshipData.BasicData.Name + "_Name");
			nameObj.transform.parent = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParent;
			nameObj.transform.localScale = Vector3.one;
			_mNameText = nameObj.AddComponent(typeof(EZ3DSimipleText)) as EZ3DSimipleText;
			_mNameText.TextLabel = nameObj.AddComponent(typeof(SpriteText)) as SpriteText;
		}
		_mNameText.SetText(_mWarshipData.GetDisplayName());
		UpdateNamePosition();
	}

	/// <summary>
	/// Takes a hit: damage comes off the life (a negative one, a heal, adds to it up to the maximum
	/// life), which stays at zero or above; true when the ship is left at zero life.
	/// </summary>
	public bool TakeDamage(float damage)
	{
		WarshipPropertyData property = _mWarshipData.PropertyData;
		int life = property.Life - Mathf.RoundToInt(damage);
		if (property.MaxLife > 0 && life > property.MaxLife)
			life = property.MaxLife;
		property.Life = Mathf.Max(0, life);
		PlayAnimation(AnimationDefine.ANIMATION_HURT);
		return property.Life == 0;
	}

	/// <summary>
	/// The ship sinks: its death animation, the break-down effect of its tag point (the tag point
	/// table's), and it goes (Release).
	/// </summary>
	public void Sink()
	{
		PlayAnimation(AnimationDefine.ANIMATION_DEAD);
		TagPointElement tagPoint;
		TagPointsConfig config = Singleton<Globals>.Instance.MDataTableManager.GetConfig<TagPointsConfig>();
		if (null != config && config.GetTagPointElement(TagPointDefine.TAG_POINT_SHIP_BREAK_DOWN, out tagPoint) && !string.IsNullOrEmpty(tagPoint._effectName))
			Singleton<Globals>.Instance.MEffectManager.CreateParticle(tagPoint._effectName, GetTagPointPosition(TagPointDefine.TAG_POINT_SHIP_BREAK_DOWN), SINK_EFFECT_TIME);
		Release();
	}

	// How long the break-down effect of a sinking ship stays.
	public static float SINK_EFFECT_TIME = 2f;

	/// <summary>
	/// Where the model's tag point (a child named by TagPointDefine) is; the ship's place without one.
	/// </summary>
	public Vector3 GetTagPointPosition(string tagPointName)
	{
		Transform point = null != _mU3DGameObject ? _mU3DGameObject.transform.Find(tagPointName) : null;
		return null != point ? point.position : Position;
	}

	/// <summary>
	/// Plays the model's animation clip of that name (AnimationDefine), if it has one.
	/// </summary>
	public void PlayAnimation(string name)
	{
		Animation anim = null != _mU3DGameObject ? _mU3DGameObject.GetComponentInChildren<Animation>() : null;
		if (null != anim && null != anim[name])
			anim.CrossFade(name);
	}

	/// <summary>
	/// 删除名字和模型
	/// </summary>
	public void Release()
	{
		if (!_mReleased)
			_mBuff.UnInit();
		_mReleased = true;
		_isMoving = false;
		_mMoveEndDelegate = null;
		Show3DName(false);
		if (null != _mU3DGameObject)
		{
			UnityEngine.Object.Destroy(_mU3DGameObject);
			_mU3DGameObject = null;
		}
	}

	private void UpdateNamePosition()
	{
		if (null == _mNameText || null == _mU3DGameObject)
			return;
		_mNameText.Reposition(_mU3DGameObject.transform.position + new Vector3(0f, NAME_HEIGHT, 0f));
	}
}
