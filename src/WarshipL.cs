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

	public WarshipL(WarshipData data)
	{
		_mWarshipData = data;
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

			_mU3DGameObject = UnityEngine.Object.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
			if (null == _mU3DGameObject)
				return;
			_mU3DGameObject.name = _mWarshipData.BasicData.Name;
			lastTargetPosition = _mU3DGameObject.transform.position;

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
	/// 删除名字和模型
	/// </summary>
	public void Release()
	{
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
