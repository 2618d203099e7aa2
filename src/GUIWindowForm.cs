/*
 * Base for framed windows. It finds its FormRoot, CustomRoot, background and close button children
 * by name, and lays them out from width, height and border sizes. It also fills optional diamond
 * and money texts from the player's wealth data. In play mode Start derives zoom factors from the
 * screen size, and SetZoomFactor or SetSize rerun AdjustSize; when not playing, Update calls
 * DoMirror so the layout is reapplied whenever inspector values change. Showing, hiding and
 * closing go through PopupCloseAniamtion, which either runs a scale-and-fade tween or, since
 * WindowOpenCloseAnimation is a readonly false, runs its follow-up callback at once. Most of these
 * paths finish by calling EnableDisableMainCamera(false, false).
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class GUIWindowForm : GUIWindow
{
	public bool isOutOfCamera = false;
	public bool CloseBtnBottom = false;

	/// <summary>
	/// Scale a window grows from or shrinks to; the fade in PopupCloseAniamtion maps this x of 0.8
	/// to zero alpha and a scale of 1 to full alpha.
	/// </summary>
	static private Vector3 OpenCloseScale = new Vector3(0.8f , 0.8f , 1f);
	static private float OpenCloseScaleTime = 0.8f;
	static private float CloseScaleTime = 0.5f;
	/// <summary>
	/// Readonly and false, so PopupCloseAniamtion skips the tween and Start leaves
	/// mOpenCloseAnimation as it is.
	/// </summary>
	public readonly static bool WindowOpenCloseAnimation = false;

	public bool hasCloseBtn = true ;
	public float width = 960f ; /// GUI界面面板 的　宽度
	public float height = 640f ; /// GUI界面面板 的　高度
	public float lrBorderWidth = 64f ; /// GUI界面面板 的　左右边宽
	public float tbBorderHeight = 64f ; /// GUI界面面板 的　上下边高
	[HideInInspector]
	public Vector2 CornerSize = new Vector2(64f , 64f) ; /// GUI界面面板 四个角 大小
	[HideInInspector]
	public Vector2 CloseButtonSize = new Vector2(95f , 56f) ; /// GUI界面面板 关闭按钮 大小

	/// <summary>
	/// Set when Update first requests the open animation, so that request happens once per
	/// instance.
	/// </summary>
	private bool mOpenAnimationStarted = false;
	[HideInInspector]
	public bool mOpenCloseAnimation = false;
	/// <summary>
	/// Sprites under FormRoot or CustomRoot captured for the fade; filled only when empty and
	/// cleared when a tween completes, so each run collects them again.
	/// </summary>
	protected List<SpriteRoot> mSpriteRootForPopupCloseAni = new List<SpriteRoot>();
	protected List<SpriteText> mSpriteTextForPopupCloseAni = new List<SpriteText>();

	private SpriteText _diamondText = null;
	private SpriteText _moneyText = null;

	protected WindowFormMirror _mMirror;
	private Transform _FormRootObj;
	protected UIButton _mFormRoot;
	protected Transform _CustomRoot;
	protected PackedSprite _mBackground;
	protected UIButton _mCloseBtn;

	/// 界面缩放因子　为了形成对称的布局　宽和高的缩放因子必须是一样的
	protected float _mWZoomFactor ;
	protected float _mHZoomFactor ;

	protected GUIWindowForm ()
	{
	}

	protected virtual void Awake ()
	{
		base.Awake ();

		_mMirror = null;

		// FormRoot, with its UIBackground and UICloseBtn children, must be found here, or the
		// chained GetComponent calls fail.
		_CustomRoot = this.transform.FindChild ("CustomRoot");

		///如果模型挂错了组件,那么就按照名字找到该挂的组件
		_mFormRoot = this.transform.FindChild ("FormRoot").GetComponent<UIButton> ();
        _mBackground = _mFormRoot.transform.FindChild("UIBackground").GetComponent<PackedSprite>();
        _mCloseBtn = _mFormRoot.transform.FindChild("UICloseBtn").GetComponent<UIButton>();
        _mCloseBtn.SetValueChangedDelegate(OnClose);

		// A root-level window created at runtime is moved under the GUI camera, keeping only its z
		// so it sits centred on the camera.
		if(Application.isPlaying && null != Globals.Instance.MGUIManager && null == this.transform.parent)
		{
			float z = this.transform.localPosition.z;
			this.transform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
			this.transform.localPosition = new Vector3(0, 0, z);
		}

		// Wealth texts are optional; if either is absent, UpdateRoleWealth does nothing.
		if(_diamondText == null)
		{
			Transform diamondTextTf = _mFormRoot.transform.FindChild("Icon_Diamond/SpriteText");
			if(diamondTextTf != null) {
				_diamondText = diamondTextTf.GetComponent<SpriteText>();
			}
		}

		if(_moneyText == null)
		{
			Transform moneyTextTf = _mFormRoot.transform.FindChild("MoneyIcon/SpriteText");
			if(moneyTextTf != null) {
				_moneyText = moneyTextTf.GetComponent<SpriteText>();
			}
		}

		UpdateRoleWealth();
	}
	
	protected virtual void Start ()
	{
		if(WindowOpenCloseAnimation)
		{
			mOpenCloseAnimation = !IsLoaded;
		}

		base.Start ();

		_mWZoomFactor = 1f;
		_mHZoomFactor = 1f;
		if(Application.isPlaying)
		{
			// Zoom is screen size over design size; for example, a 1920-pixel-wide screen with
			// width 960 gives 2.
			_mWZoomFactor = Screen.width / width;
			_mHZoomFactor = Screen.height / height;
			SetZoomFactor(_mWZoomFactor, _mHZoomFactor);
		}
	}

	public override void UpdateRoleWealth()
	{
		if(_diamondText == null || _moneyText == null)
		{
			return;
		}

		// Any null link in the actor wealth chain leaves the labels unchanged.
		if(null == Globals.Instance.MGameDataManager ||
			null == Globals.Instance.MGameDataManager.MActorData ||
			null == Globals.Instance.MGameDataManager.MActorData.WealthData)
		{
			return;
		}

		_diamondText.Text = Globals.Instance.MGameDataManager.MActorData.WealthData.GoldIngot.ToString();
		_moneyText.Text = HelpUtil.GetMoneyFormattedText(Globals.Instance.MGameDataManager.MActorData.WealthData.Money);
	}

	protected override void SetNonFunctionalArea()
	{
		if(null == _mFormRoot)
		{
			return;
		}

		// The UIButton on FormRoot is treated as the non-functional area, so its clicks go to
		// OnClickNonFunctionalArea.
		UIButton nfa = _mFormRoot.GetComponent<UIButton>();
		if(null != nfa)
		{
			nfa.AddValueChangedDelegate(OnClickNonFunctionalArea);
		}
		else
		{
			Debug.Log("[GUIWindowForm]: Please add a invisible button for this window.");
		}
	}

	protected override void OnClickNonFunctionalArea(IUIObject obj)
	{
		Debug.Log("[GUIWindowForm]: OnClickNonFunctionalArea");
	}

    public override void SetScale()
    {
        Vector3 originalScale = transform.localScale;
        // The ratios multiply the current scale, so each call compounds them.
        this.transform.localScale = new Vector3(originalScale.x * Globals.Instance.MGUIManager.windowFormWRatio, originalScale.y * Globals.Instance.MGUIManager.windowFormHRatio, originalScale.z);
    }

	public void SetPlaneVisible(bool visible = true)
	{
		_mBackground.transform.localScale = Vector3.zero;
	}

	protected override void Update()
	{
		base.Update ();
		// When not playing, layout follows inspector edits through DoMirror.
		if ( ! Application.isPlaying)
		{
			DoMirror();
		}

		// Runs the open animation on the first frame the window is loaded and the UI manager
		// exists.
		if(_mIsLoaded && !mOpenAnimationStarted && UIManager.Exists())
		{
			mOpenAnimationStarted = true;
			PopupCloseAniamtion(true, ()=>{
				Globals.Instance.MGUIManager.EnableDisableMainCamera(false, false);
			});
		}
	}

	public virtual void SetSize (float w , float h)
	{
		base.SetSize (w , h);
		// Zoom is the requested size over the design size; for example, SetSize(480, 320) on a 960
		// by 640 form gives 0.5 each.
		_mWZoomFactor = w / width ;
		_mHZoomFactor = h / height ;
		AdjustSize ();
	}
	
	public virtual void SetZoomFactor (float wzoom , float hzoom)
	{
		base.SetZoomFactor (wzoom , hzoom);
		_mWZoomFactor = wzoom ;
		_mHZoomFactor = hzoom ;
		AdjustSize ();
	}

	/*
	 * 窗口是否可见，状态和码值反向
	 * */
	public virtual void SetVisible (bool visible)
	{
		bool oldVisible = IsVisible;
		// Hiding hides tooltips first and defers base.SetVisible to the close callback, so the
		// window stays visible while it shrinks.
		if(visible == false)
		{	/// 关闭窗口
			CloseTooltipsWnd();
			PopupCloseAniamtion(false, ()=>{
				base.SetVisible(visible);
			});
			Globals.Instance.MGUIManager.EnableDisableMainCamera(false, false);
		}
		else
		{	/// 打开窗口
			base.SetVisible(visible);
			// The open animation runs only on a real hidden-to-shown change.
			if(oldVisible != visible)
			{
				PopupCloseAniamtion(true, ()=>{
					Globals.Instance.MGUIManager.EnableDisableMainCamera(false, false);
				});
			}
		}
	}

	/// 关闭窗口
	protected virtual void OnClose (IUIObject obj)
	{
		Close();
		CloseTooltipsWnd();
	}

	public override void Close (bool destroy=true)
	{
		// The base close, with destruction if requested, waits for the shrink callback.
		PopupCloseAniamtion(false, ()=>{
			base.Close(destroy);
		});
		Globals.Instance.MGUIManager.EnableDisableMainCamera(false, false);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Any running open or close tween on this object is stopped before the sprite lists are
		// released.
		iTween.Stop(this.gameObject);
		mSpriteRootForPopupCloseAni = null;
		mSpriteTextForPopupCloseAni = null;

		if(Application.isPlaying && Globals.Instance.MGUIManager != null)
			Globals.Instance.MGUIManager.EnableDisableMainCamera(false, false);
	}

	/// <summary>
	/// Walks up the parent chain: true when the transform or any ancestor is named CustomRoot or
	/// FormRoot, false on passing the top.
	/// </summary>
	bool IsAnimationTransform(Transform t)
	{
		if(t == null)
		{
			return false;
		}

		if(t.name == "CustomRoot" || t.name == "FormRoot")
		{
			return true;
		}

		return IsAnimationTransform(t.parent);
	}

	protected virtual void OnPopupCloseAnimationStart(bool popupOrClose)
	{
	}

	/// <summary>
	/// With popupOrClose true the window grows from OpenCloseScale to one over 0.8 seconds; with
	/// false it shrinks from one to OpenCloseScale over 0.5 seconds. completeDele runs after the
	/// tween ends and alphas are restored.
	/// </summary>
	void PopupCloseAniamtion(bool popupOrClose, iTween.EventDelegate completeDele)
	{
		if(!WindowOpenCloseAnimation)
		{
			if(completeDele != null)
				completeDele();
			return;
		}
		mOpenCloseAnimation = true;

		OnPopupCloseAnimationStart(popupOrClose);

		//get sprites
		if(mSpriteRootForPopupCloseAni.Count == 0)
		{
			SpriteRoot[] srs = this.GetComponentsInChildren<SpriteRoot>();
			SpriteText[] sts = this.GetComponentsInChildren<SpriteText>();

			foreach(var sr in srs)
			{
				if(IsAnimationTransform(sr.transform))
				{
					sr.animColorAlpha = sr.Color.a;
					mSpriteRootForPopupCloseAni.Add(sr);
				}
			}

			foreach(var st in sts)
			{
				if(IsAnimationTransform(st.transform))
				{
					st.animColorAlpha = st.Color.a;
					mSpriteTextForPopupCloseAni.Add(st);
				}
			}

			UIScrollList[] sls = this.GetComponentsInChildren<UIScrollList>();
			if(sls != null && sls.Length > 0)
			{
				foreach(var sl in sls)
				{
					sl.controlIsEnabled = false;
				}
			}
		}

		iTween.EventDelegate updateDele = ()=>{
			// Alpha follows scale as (scale.x - 0.8) / 0.2, so 0.8 gives 0, 0.9 gives 0.5 and 1
			// gives 1, multiplied by each sprite's saved alpha.
			float alpha = (base.gameObject.transform.localScale.x - OpenCloseScale.x) / (1 - OpenCloseScale.x);
			foreach(var sr in mSpriteRootForPopupCloseAni)
			{
				sr.Color = new Color(sr.Color.r, sr.Color.g, sr.Color.b, alpha * sr.animColorAlpha);
			}
			foreach(var st in mSpriteTextForPopupCloseAni)
			{
				st.Color = new Color(st.Color.r, st.Color.g, st.Color.b, alpha * st.animColorAlpha);
			}
		};

		iTween.EventDelegate completeDele2 = ()=>{
			foreach(var sr in mSpriteRootForPopupCloseAni)
			{
				sr.Color = new Color(sr.Color.r, sr.Color.g, sr.Color.b, sr.animColorAlpha);
			}
			foreach(var st in mSpriteTextForPopupCloseAni)
			{
				st.Color = new Color(st.Color.r, st.Color.g, st.Color.b, st.animColorAlpha);
			}
			// Clearing makes the next animation collect sprites and their alphas again.
			mSpriteRootForPopupCloseAni.Clear();
			mSpriteTextForPopupCloseAni.Clear();

			base.transform.localScale = Vector3.one;

			if(completeDele != null)
				completeDele();

			UIScrollList[] sls = this.GetComponentsInChildren<UIScrollList>();
			if(sls != null && sls.Length > 0)
			{
				foreach(var sl in sls)
				{
					sl.ScrollPosition = sl.ScrollPosition;
					sl.controlIsEnabled = true;
				}
			}

			mOpenCloseAnimation = false;

            Globals.Instance.MGUIManager.EnableDisableMainCamera(false , false);
		};

		// Stopping any running tween lets a close interrupt an open, and the reverse.
		iTween.Stop(this.gameObject);
		if(popupOrClose)
		{
			this.transform.localScale = OpenCloseScale;
			iTween.ScaleTo(base.gameObject, iTween.Hash(
				"scale"	, 		Vector3.one,
				"time"	,		OpenCloseScaleTime), 
				updateDele, 
				completeDele2);
			// Applied immediately so sprites are already transparent at the start scale before the
			// tween's first update.
			updateDele();
		}
		else
		{
			this.transform.localScale = Vector3.one;
			iTween.ScaleTo(base.gameObject, iTween.Hash(
				"scale"	, 		OpenCloseScale,
				"time"	,		CloseScaleTime), 
				updateDele, 
				completeDele2);
		}
	}

	void CloseTooltipsWnd()
	{
		GUIToolTips wnd = Globals.Instance.MGUIManager.GetGUIWindow<GUIToolTips>();
		// A tooltip window hides other tooltip windows but not itself.
		if(wnd != null && wnd != this)
		{
			wnd.SetVisible(false);
		}
	}
	
	/// <summary>
	/// On the first call this creates the mirror and lays out; later calls lay out only when
	/// DidChange reports a difference. Mirror(this) runs after every check.
	/// </summary>
	protected virtual void DoMirror ()
	{
		if(Application.isPlaying == true)
		{
			return ;
		}
		if (null == _mMirror)
		{
			_mMirror = new WindowFormMirror();
			DoChange();
		}
		else if (_mMirror.DidChange(this))
		{
			DoChange();
		}
		_mMirror.Mirror(this);
	}

	protected virtual void DoChange ()
	{
		AdjustSize();
		AdjustCloseBtn();
	}

	protected virtual void AdjustSize ()
	{
		float xLeft = lrBorderWidth ;
		float xRight = width - lrBorderWidth ;
		float xMid = width / 2f;
		float yTop = height - tbBorderHeight ;
		float yBottom = tbBorderHeight ;
		float yMid = height / 2f;
		Vector2 corner = CornerSize;

		// The corner is halved when two borders plus a corner reach the form size; the defaults
		// give 64*2+64=192 against 640 and 960, so no halving.
		if(tbBorderHeight * 2 + corner.y >= height || lrBorderWidth * 2 + corner.x >= width)
		{
			corner = CornerSize * 0.5f;
		}

		Vector2 cornerOffset = Vector2.zero; /// corner.anchor从中心变到左下角的变化偏移
		Vector2 backgroundOffset = Vector2.zero; /// background.anchor从中心变到左下角的变化偏移

		///move to lower left corner, only in data space
		_mFormRoot.transform.localPosition = -new Vector3(width, height, 0) * 0.5f;
		_CustomRoot.transform.localPosition = -new Vector3(width, height, 0) * 0.5f;

		if (_mBackground)
		{
			_mBackground.Anchor = SpriteRoot.ANCHOR_METHOD.LOWER_LEFT;

			Vector3 scale = _mBackground.transform.localScale;
			// The background fills the area inside the borders: with the defaults 960-128=832 by
			// 640-128=512, placed at (64, 64).
			scale.x = width - lrBorderWidth * 2;
			scale.y = height - tbBorderHeight * 2;
			_mBackground.transform.localScale = scale;

			// The anchor offset is computed only while ClampAtlasUVs is set, and the flag is then
			// cleared, so later layouts use a zero offset.
			if(_mBackground.ClampAtlasUVs)
			{
				backgroundOffset = this.CalOffset(_mBackground.Anchor);
				_mBackground.ClampAtlasUVs = false;
			}

			_mBackground.transform.localPosition = new Vector3(lrBorderWidth, tbBorderHeight , 0) + this.ConvAnchorOffset(backgroundOffset, SpriteRoot.ANCHOR_METHOD.LOWER_LEFT);

			MakePixelPerfect(_mBackground.transform);
		}

		if(_mCloseBtn)
		{
			// Half the button size minus half the form size; the defaults give (47.5, 28) - (480,
			// 320) = (-432.5, -292).
			_mCloseBtn.AnchorOffset = new Vector2(this.CloseButtonSize.x , this.CloseButtonSize.y) / 2.0f - new Vector2(width / 2 , height / 2);
		}
	}

	protected virtual void AdjustCloseBtn()
	{
		if (null != _mCloseBtn)
		{
			((Behaviour)_mCloseBtn).enabled = hasCloseBtn;
			_mCloseBtn.gameObject.SetActiveRecursively(hasCloseBtn);
		}
	}

	protected virtual void MakePixelPerfect(Transform tf)
	{
		// Position is rounded to whole units, and x and y scale to the nearest even number (e.g.
		// 831.2 becomes 832); z scale is forced to 1.
		Vector3 pos = tf.localPosition;
		pos.x = Mathf.RoundToInt(pos.x);
		pos.y = Mathf.RoundToInt(pos.y);
		pos.z = Mathf.RoundToInt(pos.z);
		tf.localPosition = pos;

		Vector3 scale = tf.localScale;
		scale.x = Mathf.RoundToInt(scale.x * 0.5f) << 1;
		scale.y = Mathf.RoundToInt(scale.y * 0.5f) << 1;
		scale.z = 1f;
		tf.localScale = scale;
	}
}
