/*
 * Builds a window frame out of PackedSprite tiles: four corners, four border strips that repeat a
 * set number of times, and a background that is either one sprite or a grid. Awake creates the
 * child roots and puts an empty slot for each segment in the tile table. In edit mode, DoMirror
 * compares the form with a snapshot; when something changed, DoChange grows or shrinks the tile
 * lists and then lays every tile out. The snapshot still holds the previous counts while
 * ResizeTiledList runs, and it is refreshed only afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class GUITiledWindow : GUIWindowForm
{
	public enum TiledSegment
	{
		TopLeft = 0,
		Top,
		TopRight,
		Left,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
		Background,
		Count
	}
	/// <summary>
	/// When true, the background becomes a backgroundTiledX by backgroundTiledY grid; borderTiledX
	/// sets the tile count of the top and bottom strips, borderTiledY that of the left and right
	/// strips.
	/// </summary>
	public bool backgroundTiled = false;
	public int borderTiledX = 1;
	public int borderTiledY = 1;
	public int backgroundTiledX = 1;
	public int backgroundTiledY = 1;

	/// <summary>
	/// Awake fills every key with null so lookups never miss; ResizeTiledList replaces each null
	/// with a real list.
	/// </summary>
	Dictionary<TiledSegment, ArrayList> tiledTransfroms = new Dictionary<TiledSegment, ArrayList>();

	protected override void Awake()
	{
		CreateDefaults();

		if (Application.isPlaying && null != Singleton<Globals>.Instance.MGUIManager)
		{
			transform.parent = Singleton<Globals>.Instance.MGUIManager.MGUICamera.transform;
		}

		for (TiledSegment i = TiledSegment.TopLeft; i < TiledSegment.Count; ++i) {
			tiledTransfroms.Add (i, null);
		}
	}

	private void CreateDefaults()
	{
		// FormRoot must come before UICloseBtn, because the close button finds its parent by
		// looking FormRoot up in nameToObj.
		string[] winStructList = {"CustomRoot", "FormRoot", "UICloseBtn"};
		Dictionary<string, GameObject> nameToObj = new Dictionary<string, GameObject>();
		int i;
		GameObject tmpObj;
		for (i = 0; i < winStructList.Length; ++i)
		{
			tmpObj = new GameObject(winStructList[i]);
			if (winStructList[i].Equals("UICloseBtn"))
			{
				tmpObj.AddComponent<UIButton>();
				tmpObj.transform.parent = nameToObj["FormRoot"].transform;
			}
			else
			{
				if (winStructList[i].Equals("FormRoot"))
				{
					tmpObj.AddComponent<UIButton>();
				}
				tmpObj.transform.parent = this.transform;
			}
			tmpObj.transform.localPosition = Vector3.zero;
			tmpObj.transform.localScale = Vector3.one;
			nameToObj[winStructList[i]] = tmpObj;
		}

		gameObject.SetLayerRecursively(LayerMaskDefine.GUI);

		_CustomRoot = transform.FindChild("CustomRoot");
		_mFormRoot = transform.FindChild("FormRoot").GetComponent<UIButton>();
		_mCloseBtn = _mFormRoot.transform.FindChild("UICloseBtn").GetComponent<UIButton>();
		_mCloseBtn.SetValueChangedDelegate(OnClose);
	}

	public override void InitializeGUI()
	{
	}

	protected override void AdjustSize()
	{
		float w = width * _mWZoomFactor;
		float h = height * _mHZoomFactor;
		_mFormRoot.SetSize(w, h);

		if (hasCloseBtn)
		{
			w = CloseButtonSize.x * _mHZoomFactor;
			h = CloseButtonSize.y * _mHZoomFactor;
			_mCloseBtn.SetSize(w, h);

			// The button's centre sits half a button plus 5 units in from the top-right corner:
			// height 400, button 40 and zoom 1 give y = 0.5*(400-40-10) = 175, and CloseBtnBottom
			// flips it to -175.
			float gap = 10;
			float y = 0.5f * (height - CloseButtonSize.y - gap) * _mHZoomFactor;
			if (CloseBtnBottom)
			{
				y = -y;
			}
			_mCloseBtn.transform.localPosition
				= new Vector3(0.5f * (width - CloseButtonSize.x - gap) * _mWZoomFactor, y, -1.1f);
		}


		Vector3 localPos = Vector3.zero;
		Vector3 assignPos = Vector3.zero;
		float w2 = 0.1f;
		float h2 = 0.1f;

		ArrayList pkSpriteList = null;

		// Tile size per segment: Top and Bottom split the inner width by borderTiledX (width 300,
		// corner 20, 4 tiles gives 65 each), and Left and Right split the inner height by
		// borderTiledY.
		for (TiledSegment i = TiledSegment.TopLeft; i < TiledSegment.Count; ++i) {
			pkSpriteList = tiledTransfroms [i];
			switch (i) {
			case TiledSegment.TopLeft:
			case TiledSegment.TopRight:
			case TiledSegment.BottomLeft:
			case TiledSegment.BottomRight:
				w2 = CornerSize.x;
				h2 = CornerSize.y;
				break;
			
			case TiledSegment.Top:
			case TiledSegment.Bottom:
				w2 = (width - 2.0f * CornerSize.x) / borderTiledX;
				h2 = CornerSize.y;
				break;

			case TiledSegment.Left:
			case TiledSegment.Right:
				w2 = CornerSize.x;
				h2 = (height - 2.0f * CornerSize.y) / borderTiledY;
				break;

			case TiledSegment.Background:
				if(backgroundTiled)
				{
					w2 = (width - 2.0f * CornerSize.x) / backgroundTiledX;
					h2 = (height - 2.0f * CornerSize.y) / backgroundTiledY;
				}
				else
				{
					w2 = width - 2 * CornerSize.x;
					h2 = height - 2 * CornerSize.y;
				}
				break;
			}

			// Start point, measured from the lower-left corner (-width/2, -height/2); y grows
			// upward, so top segments add height minus the corner height.
			localPos = new Vector3(-0.5f * width, -0.5f * height, 1);
			switch (i)
			{
			case TiledSegment.TopLeft:
				localPos.y += height - CornerSize.y;
				break;
			case TiledSegment.TopRight:
				localPos.x += width - CornerSize.x;
				localPos.y += height - CornerSize.y;
				break;
			case TiledSegment.BottomLeft:
				break;
			case TiledSegment.BottomRight:
				localPos.x += width - CornerSize.x;
				break;
			case TiledSegment.Top:
				localPos.x += CornerSize.x;
				localPos.y += height - CornerSize.y;
				break;
			case TiledSegment.Bottom:
				localPos.x += CornerSize.x;
				break;
			case TiledSegment.Left:
				localPos.y += CornerSize.y;
				break;
			case TiledSegment.Right:
				localPos.x += width - CornerSize.x;
				localPos.y += CornerSize.y;
				break;
			case TiledSegment.Background:
				if(backgroundTiled)
				{
					localPos.x = localPos.x;
					localPos.y = localPos.y;
				}
				else
				{
					localPos.x += CornerSize.x;
					localPos.y += CornerSize.y;
				}
				break;
			}

			// Needs ResizeTiledList to have run, since a segment still holding null has no list.
			object[] temp = pkSpriteList.ToArray();
			for (int j = 0; j < pkSpriteList.Count; ++j)
			{
				Transform tt = (temp[j] as Transform);
				PackedSprite pkSprite = tt.GetComponent<PackedSprite>();

				// Adding half a unit before rounding pushes fractional sizes up. w2 and h2 are
				// overwritten here, so the rounded value carries into later tiles.
				w2 = Mathf.RoundToInt(w2 + 0.5f);
				h2 = Mathf.RoundToInt(h2 + 0.5f);
				pkSprite.SetSize(w2, h2);


				if(backgroundTiled && i == TiledSegment.Background)
				{
					// The grid fills column by column: with backgroundTiledY = 2, tile 3 lands at
					// row 1, column 1, counted from the inner corner.
					int iRow = j % backgroundTiledY;
					int iCol = j / backgroundTiledY;
		
					Vector3 fullStart = new Vector3(-0.5f * width, -0.5f * height, 1);
					localPos.x = fullStart.x + CornerSize.x + iCol * w2;
					localPos.y = fullStart.y + CornerSize.y + iRow * h2;

					// Turns the tile's lower-left corner into its rounded centre at z -1.
					assignPos = localPos + new Vector3(w2, h2, 1) * 0.5f;
					assignPos.x = Mathf.RoundToInt(assignPos.x);
					assignPos.y = Mathf.RoundToInt(assignPos.y);
					assignPos.z = -1;
					tt.transform.localPosition = assignPos;
				}
				else
				{
					assignPos = localPos + new Vector3(w2, h2, 1) * 0.5f;
					assignPos.x = Mathf.RoundToInt(assignPos.x);
					assignPos.y = Mathf.RoundToInt(assignPos.y);
					assignPos.z = -1;
					tt.localPosition = assignPos;


					// Strips step one tile at a time, along x for Top and Bottom and along y for
					// Left and Right.
					if(i == TiledSegment.Top || i == TiledSegment.Bottom)
					{
						localPos.x += w2;
					}
					else if (i == TiledSegment.Left || i == TiledSegment.Right)
					{
						localPos.y += h2;
					}
				}
			}
		}
	}

	protected override void DoMirror()
	{
		if(Application.isPlaying)
		{
			return;
		}

		// On the first call there is no snapshot, so the window always rebuilds. Mirror runs last
		// so that ResizeTiledList still reads the old counts.
		if (null == _mMirror)
		{
			_mMirror = new TiledWindowMirror();

			DoChange();
		}
		else if (_mMirror.DidChange(this))
		{
			DoChange();
		}

		_mMirror.Mirror(this);
	}

	private void ResizeTiledList()
	{
		TiledWindowMirror myMirror = (_mMirror as TiledWindowMirror);

		int tempBorderX = myMirror.borderTiledX;
		int tempBorderY = myMirror.borderTiledY;

		ArrayList pkSpriteList = null;
		for (TiledSegment i = TiledSegment.TopLeft; i < TiledSegment.Count; ++i) {
			pkSpriteList = tiledTransfroms [i];

			// idealCount is what the list already holds (taken from the snapshot); actualCount is
			// what the current fields want.
			int idealCount = 0;
			int actualCount = 0;

			switch (i) {
			case TiledSegment.TopLeft:
			case TiledSegment.TopRight:
			case TiledSegment.BottomLeft:
			case TiledSegment.BottomRight:
				idealCount = 1;
				actualCount = 1;
				break;

			case TiledSegment.Top:
			case TiledSegment.Bottom:
				idealCount = tempBorderX;
				actualCount = borderTiledX;
				break;

			case TiledSegment.Left:
			case TiledSegment.Right:
				idealCount = tempBorderY;
				actualCount = borderTiledY;
				break;

			case TiledSegment.Background:
				// The background is always destroyed and rebuilt in full; DestroyImmediate is used
				// because this runs in edit mode.
				if(null != pkSpriteList){
				for (int j = 0; j < pkSpriteList.Count; ++j)
				{
					Transform tt = (pkSpriteList[j] as Transform);
					DestroyImmediate(tt.gameObject);
				}
				pkSpriteList.Clear();
				pkSpriteList = null;
				}
				
				
				if(backgroundTiled)
				{
					tempBorderX = myMirror.backgroundTiledX;
					tempBorderY = myMirror.backgroundTiledY;

					idealCount = tempBorderX * tempBorderY;
					actualCount = backgroundTiledX * backgroundTiledY;
				}
				else
				{
					idealCount = 1;
					actualCount = 1;
				}
				break;
			}


			Transform holder = _mFormRoot.transform;
			// A null list gets actualCount new tiles named by segment and index, such as "Top0",
			// placed under FormRoot at a 0.1 size that AdjustSize later replaces.
			if (null == pkSpriteList)
			{
				pkSpriteList = new ArrayList(actualCount);
				for (int j = 0; j < actualCount; ++j)
				{
					GameObject pkObj = new GameObject(i.ToString() + j.ToString());
					pkObj.SetLayerRecursively(LayerMaskDefine.GUI);
					pkObj.transform.parent = holder;
					pkObj.transform.localPosition = Vector3.zero;
					pkObj.transform.localScale = Vector3.one;
					PackedSprite pkSprite = pkObj.AddComponent<PackedSprite>();
					pkSprite.SetSize(0.1f, 0.1f);
					pkSprite.playAnimOnStart = true;

					pkSpriteList.Add(pkObj.transform);
				}
			}
			else
			{
				// Only the tail changes: going from borderTiledX 4 to 2 destroys and removes
				// indices 2 and 3 from both Top and Bottom.
				if (actualCount > idealCount)
				{
					pkSpriteList.Capacity = actualCount;
					for (int j = idealCount; j < actualCount; ++j)
					{
						GameObject pkObj = new GameObject(i.ToString() + j.ToString());
						pkObj.SetLayerRecursively(LayerMaskDefine.GUI);
						pkObj.transform.parent = holder;
						pkObj.transform.localPosition = Vector3.zero;
						pkObj.transform.localScale = Vector3.one;
						PackedSprite pkSprite = pkObj.AddComponent<PackedSprite>();
						pkSprite.SetSize(0.1f, 0.1f);
						pkSprite.playAnimOnStart = true;

						pkSpriteList.Add(pkObj.transform);
					}
				}
				else if (actualCount < idealCount)
				{
					for (int j = actualCount; j < idealCount; ++j)
					{
						Transform pkTransform = (pkSpriteList[j] as Transform);
						Object.DestroyImmediate(pkTransform.gameObject);
					}
					pkSpriteList.RemoveRange(actualCount, idealCount - actualCount);
				}
			}
			tiledTransfroms [i] = pkSpriteList;
		}

		StartCoroutine(DoDeferAssignMat());
	}

	protected override void DoChange()
	{
		// The tiles must exist before AdjustSize can place them.
		ResizeTiledList();
		AdjustSize();
		AdjustCloseBtn();
	}

	protected void MakePixelPerfect()
	{
		Transform tr = transform;

		Vector3 pos = tr.localPosition;
		pos.x = Mathf.RoundToInt(pos.x);
		pos.y = Mathf.RoundToInt(pos.y);
		pos.z = Mathf.RoundToInt(pos.z);
		tr.localPosition = pos;

		Vector3 scale = tr.localScale;
		// Scale snaps to the nearest even number: 5.2 → 2.6 → 3 → 6, while 0.9 → 0.45 → 0 → 0.
		scale.x = Mathf.RoundToInt(scale.x * 0.5f) << 1;
		scale.y = Mathf.RoundToInt(scale.y * 0.5f) << 1;
		scale.z = 1;
		tr.localScale = scale;
	}

	private IEnumerator DoDeferAssignMat()
	{
		yield return null;
	}
}
