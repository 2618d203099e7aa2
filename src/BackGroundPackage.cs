/*
 * Lays out a nine-slice background from named child sprites: one center, four corners and four
 * edges, sized from width, height and borderSize. Awake checks for the center child, caches all
 * nine sprites in Init, then places them in AdjustSize. Update repeats both steps whenever the
 * center reference is missing. Each frame, if the center sprite has several animations, all nine
 * sprites switch together to one index.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackGroundPackage : MonoBehaviour {

    /// <summary> 背景图 </summary>
    PackedSprite _mBackGround;

    PackedSprite _mLeftTop;

    PackedSprite _mLeftBottom;

    PackedSprite _mRightTop;

    PackedSprite _mRightBottom;

    PackedSprite _mTopBorder;

    PackedSprite _mBottomBorder;

    PackedSprite _mLeftBorder;

    PackedSprite _mRightBorder;

    /// <summary>
    /// Full panel size including borders; a change takes effect only when AdjustSize runs again.
    /// </summary>
    public float width = 100.0f;
    public float height = 100.0f;

    public Vector2 borderSize = new Vector2(32.0f, 32.0f);

    void Awake()
    {
        // Only the center child is checked here; Init expects the other eight children to exist as
        // well.
        if (transform.FindChild("UIBackground") == null)
        {
            Debug.LogError("UIBackground null :" + HelpUtil.GetObjectFullName(transform));
            return;
        }

        Init();

        AdjustSize();
    }

    /// <summary>
    /// 初始化相关引用
    /// </summary>
    public void Init()
    {
        _mBackGround = transform.FindChild("UIBackground").GetComponent<PackedSprite>();

        _mLeftTop = transform.FindChild("UILeftTop").GetComponent<PackedSprite>();

        _mLeftBottom = transform.FindChild("UILeftBottom").GetComponent<PackedSprite>();

        _mRightTop = transform.FindChild("UIRightTop").GetComponent<PackedSprite>();

        _mRightBottom = transform.FindChild("UIRightBottom").GetComponent<PackedSprite>();

        _mTopBorder = transform.FindChild("UITopBorder").GetComponent<PackedSprite>();

        _mBottomBorder = transform.FindChild("UIBottomBorder").GetComponent<PackedSprite>();

        _mLeftBorder = transform.FindChild("UILeftBorder").GetComponent<PackedSprite>();

        _mRightBorder = transform.FindChild("UIRightBorder").GetComponent<PackedSprite>();
    }

    void Update()
    {
      
        if (null == _mBackGround)
        {
            Init();

            AdjustSize();
        }

        // 由于经常出现图太大从右下角慢慢变透明的GBUG,故临时修改为每帧设置动画效果

        if (_mBackGround.animations.Length > 1)
        {
            // Steps four times per second: Time.time 2.6 with 3 animations gives (int)10.4 = 10,
            // and 10 % 3 = 1.
            int index = (int)(Time.time * 4) % _mBackGround.animations.Length;

            // PlayAnim runs only when the index changes, and the center's current index stands for
            // all nine sprites.
            if (_mBackGround.CurAnimIndex != index)
            {
                _mBackGround.PlayAnim(index);
                _mLeftTop.PlayAnim(index);
                _mLeftBottom.PlayAnim(index);
                _mRightTop.PlayAnim(index);
                _mRightBottom.PlayAnim(index);
                _mTopBorder.PlayAnim(index);
                _mBottomBorder.PlayAnim(index);
                _mLeftBorder.PlayAnim(index);
                _mRightBorder.PlayAnim(index);
            }
        }
    }

    /// <summary>
	/// 自动调整背景大小
	/// </summary>
	public void AdjustSize()
	{
		// The center fills what the borders leave: width 100 and borderSize 32 give a center 36
		// wide.
		float w = width - borderSize.x * 2;
		float h = height - borderSize.y * 2;
		
		_mBackGround.SetSize(w, h);

		_mBackGround.transform.localPosition = Vector3.zero;
		
		w = borderSize.x;
		h = borderSize.y;
		
		// Corners are one unit larger than the border and sit half a border in from the edge: x =
		// ±0.5 × (100 − 32) = ±34.
		_mLeftTop.SetSize(w + 1, h + 1);
		_mLeftTop.transform.localPosition = new Vector3(
			-0.5f * (width - borderSize.x), 0.5f * (height - borderSize.y), 0);
		
		_mLeftBottom.SetSize(w + 1, h + 1);
		_mLeftBottom.transform.localPosition = new Vector3(
			-0.5f * (width - borderSize.x), -0.5f * (height - borderSize.y), 0);
		
		_mRightTop.SetSize(w + 1, h + 1);
		_mRightTop.transform.localPosition = new Vector3(
			0.5f * (width - borderSize.x), 0.5f * (height - borderSize.y), 0);
		
		_mRightBottom.SetSize(w + 1, h + 1);
		_mRightBottom.transform.localPosition = new Vector3(
			0.5f * (width - borderSize.x), -0.5f * (height - borderSize.y), 0);
		
		
		// Top and bottom edges match the center's width and get one extra unit of height.
		w = width - borderSize.x * 2;
		h = borderSize.y;
		
		_mTopBorder.SetSize(w, h + 1);
		_mTopBorder.transform.localPosition = new Vector3(0, 0.5f * (height - borderSize.y), 0);
		
		_mBottomBorder.SetSize(w, h + 1);
		_mBottomBorder.transform.localPosition = new Vector3(0, -0.5f * (height - borderSize.y), 0);
		
		// Left and right edges match the center's height and get one extra unit of width.
		w = borderSize.x;
		h = height - borderSize.y * 2;
		
		_mLeftBorder.SetSize(w + 1, h);
		_mLeftBorder.transform.localPosition = new Vector3(-0.5f * (width - borderSize.x), 0, 0);
		
		_mRightBorder.SetSize(w + 1, h);
		_mRightBorder.transform.localPosition = new Vector3(0.5f * (width - borderSize.x), 0, 0);
	}
}
