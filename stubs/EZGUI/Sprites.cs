// Stand-in for part of the EZ GUI library (with SpriteManager 2): the sprite classes SpriteRoot, SpriteBase, AutoSpriteBase, PackedSprite and the text class SpriteText, kept as plain state.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

// What a sprite's mesh exposes to the scripts.
public interface ISpriteMesh
{
    bool TeachRenderEnabled { get; set; }
}

sealed class SpriteMeshStandIn : ISpriteMesh
{
    public bool TeachRenderEnabled { get; set; } = true;
}

// One animation (or control state) of a sprite, as set up in the prefab.
[System.Serializable]
public class TextureAnim
{
    public string name;
    public int loopCycles;
    public bool loopReverse;
    public float framerate = 15f;

    public TextureAnim() { }

    public TextureAnim(string n) { name = n; }
}

// The game's colour names for SpriteText (the game's build of the library carries them on SpriteText).
public enum SeaClientColorType
{
    NothingColor = 0,
    NewColor1H,
    NewColor2H,
    NewColor3H,
    NewColor4H,
    NewColor5H,
    NewColor6H,
    NewColor7H,
    NewColor8H,
    NewColor9H,
    NewColor10H,
    NewColor11H,
    NewColor12H,
    NewColorWhite,
    cColorCyanBlue,
    cColorGreenNew2
}

static class EZText
{
    internal static string Quote(string s)
    {
        if (s == null) return "null";
        return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
    }
}

public class SpriteRoot : MonoBehaviour, IWidgetStandIn
{
    public enum ANCHOR_METHOD
    {
        UPPER_LEFT,
        UPPER_CENTER,
        UPPER_RIGHT,
        MIDDLE_LEFT,
        MIDDLE_CENTER,
        MIDDLE_RIGHT,
        LOWER_LEFT,
        LOWER_CENTER,
        LOWER_RIGHT,
        TEXTURE_OFFSET
    }

    // Called when the sprite is hidden or shown.
    public delegate void SpriteHidedDelegate(SpriteRoot sprite, bool hide);

    public float width;
    public float height;
    public ANCHOR_METHOD anchor = ANCHOR_METHOD.TEXTURE_OFFSET;
    public Color color = Color.white;
    public float animColorAlpha = 1f;
    [SerializeField] protected bool m_hidden;

    SpriteHidedDelegate m_hidedDelegate;
    ISpriteMesh m_spriteMesh;

    public ANCHOR_METHOD Anchor
    {
        get { return anchor; }
        set { anchor = value; }
    }

    public Color Color
    {
        get { return color; }
        set { SetColor(value); }
    }

    /// <summary>
    /// Only stores the colour; the library's SetColor also writes it into the sprite's mesh.
    /// </summary>
    public virtual void SetColor(Color c) { color = c; }

    public virtual void SetSize(float w, float h)
    {
        // Only stores the size; the library's SetSize also rebuilds the sprite's mesh to the new
        // width and height.
        width = w;
        height = h;
    }

    public ISpriteMesh spriteMesh
    {
        get
        {
            if (m_spriteMesh == null) m_spriteMesh = new SpriteMeshStandIn();
            return m_spriteMesh;
        }
    }

    public virtual void Hide(bool tf)
    {
        // Only records the flag and calls the delegate; the library's Hide also turns off the
        // sprite's renderer.
        m_hidden = tf;
        if (m_hidedDelegate != null) m_hidedDelegate(this, tf);
    }

    public bool IsHidden() { return m_hidden; }

    public void SetHidedDelegate(SpriteHidedDelegate del) { m_hidedDelegate = del; }

    public SpriteHidedDelegate GetHidedDelegate() { return m_hidedDelegate; }

    protected string HiddenSuffix() { return m_hidden ? " hidden" : ""; }

    public virtual string DescribeState()
    {
        return "sprite" + HiddenSuffix();
    }

    public virtual void PlayerTap() { }

    public virtual void PlayerType(string text) { }

    public virtual void PlayerSlide() { }
}

public class SpriteBase : SpriteRoot
{
    // Called when a non-looping animation has finished.
    public delegate void AnimCompleteDelegate(SpriteBase sprite);

    public bool playAnimOnStart;
    public int defaultAnim;

    protected AnimCompleteDelegate animCompleteDelegate;
    [SerializeField] protected bool m_animating;

    public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animCompleteDelegate = del; }

    public virtual void StopAnim() { m_animating = false; }

    public virtual void PauseAnim() { m_animating = false; }

    public virtual void UnpauseAnim() { m_animating = true; }

    public bool IsAnimating() { return m_animating; }
}

public class AutoSpriteBase : SpriteBase
{
    // The animations (or, for controls, the state appearances) the prefab defines.
    public TextureAnim[] animations = new TextureAnim[0];
    [SerializeField] protected int m_curAnimIndex = -1;
    [SerializeField] protected string m_curAnimName;
    [SerializeField] protected int m_stateIndex;
    [SerializeField] protected int m_frame;

    public int CurAnimIndex { get { return m_curAnimIndex; } }

    public TextureAnim GetCurAnim()
    {
        return m_curAnimIndex >= 0 && m_curAnimIndex < animations.Length ? animations[m_curAnimIndex] : null;
    }

    public TextureAnim GetAnim(string animName)
    {
        if (animations == null) return null;
        foreach (TextureAnim a in animations)
            if (a != null && a.name == animName) return a;
        return null;
    }

    public void PlayAnim(int index)
    {
        m_curAnimIndex = index;
        TextureAnim a = GetCurAnim();
        m_curAnimName = a != null ? a.name : null;
        Started(a);
    }

    public void PlayAnim(string animName)
    {
        m_curAnimName = animName;
        TextureAnim a = null;
        if (animations != null)
        {
            for (int i = 0; i < animations.Length; i++)
            {
                if (animations[i] != null && animations[i].name == animName)
                {
                    m_curAnimIndex = i;
                    a = animations[i];
                    break;
                }
            }
        }
        Started(a);
    }

    public void PlayAnim(TextureAnim anim)
    {
        if (anim == null) return;
        int i = System.Array.IndexOf(animations, anim);
        if (i >= 0) m_curAnimIndex = i;
        m_curAnimName = anim.name;
        Started(anim);
    }

    public void DoAnim(int index) { if (index != m_curAnimIndex || !m_animating) PlayAnim(index); }

    public void DoAnim(string animName) { if (animName != m_curAnimName || !m_animating) PlayAnim(animName); }

    // The stand-in has no frames to show: a non-looping animation ends on the next frame.
    void Started(TextureAnim a)
    {
        m_animating = true;
        // framerate and loopReverse are ignored. The library plays the frames at framerate and
        // repeats them loopCycles times, where -1 loops forever. Here, a loopCycles of -1 keeps
        // the animation running until stopped, and any other value ends it one frame after it
        // starts.
        if (a != null && a.loopCycles < 0) return;
        StartCoroutine(EndAnimNextFrame());
    }

    IEnumerator EndAnimNextFrame()
    {
        yield return null;
        m_animating = false;
        if (animCompleteDelegate != null) animCompleteDelegate(this);
    }

    public virtual void SetState(int index) { m_stateIndex = index; }

    public void SetFrame(int anim, int frame)
    {
        m_curAnimIndex = anim;
        TextureAnim a = GetCurAnim();
        if (a != null) m_curAnimName = a.name;
        m_frame = frame;
    }

    protected string AnimSuffix()
    {
        if (m_curAnimName != null) return " anim=" + EZText.Quote(m_curAnimName);
        if (m_curAnimIndex >= 0) return " anim=" + m_curAnimIndex;
        return "";
    }
}

public class PackedSprite : AutoSpriteBase
{
    public bool ClampAtlasUVs = true;

    public override string DescribeState()
    {
        return "sprite" + AnimSuffix() + HiddenSuffix();
    }
}

public class SpriteText : MonoBehaviour, IWidgetStandIn
{
    public enum Anchor_Pos
    {
        Upper_Left,
        Upper_Center,
        Upper_Right,
        Middle_Left,
        Middle_Center,
        Middle_Right,
        Bottom_Left,
        Bottom_Center,
        Bottom_Right
    }

    public enum Alignment_Type
    {
        Left,
        Center,
        Right
    }

    // A coloured run of the text that reacts to touch (the game's build of the library).
    public class TagColorCollider
    {
        public string Text;
        public Color TagColor;
        public object GameData;
        public GameObject GameObj;
        public BoxCollider GameObjCollider;
    }

    public delegate void TagColorColliderDelegate(SpriteText text, TagColorCollider collider);

    public string text = "";
    public float characterSize = 1f;
    public float lineSpacing = 1.1f;
    public float maxWidth;
    public Anchor_Pos anchor = Anchor_Pos.Upper_Left;
    public Alignment_Type alignment = Alignment_Type.Left;
    public Color color = Color.white;
    public Color underlineColor = Color.white;
    public SeaClientColorType seaColor = SeaClientColorType.NothingColor;
    public float animColorAlpha = 1f;
    public bool m_hasColorTagCollider;
    public List<Color> tagColorCreateList = new List<Color>();
    [SerializeField] protected bool m_hidden;
    [SerializeField] bool m_teachRenderEnabled = true;

    Rect3D m_clippingRect;
    TagColorColliderDelegate m_tagColorDelegate;
    List<TagColorCollider> m_tagColliders;
    string m_tagCollidersFor;

    public string Text
    {
        get { return text; }
        set { text = value ?? ""; }
    }

    public Color Color
    {
        get { return color; }
        set { SetColor(value); }
    }

    /// <summary>
    /// Only stores the colour; the library's SpriteText redraws its mesh in the new colour.
    /// </summary>
    public void SetColor(Color c) { color = c; }

    public SeaClientColorType SeaColor
    {
        get { return seaColor; }
        set { seaColor = value; }
    }

    public Anchor_Pos Anchor
    {
        get { return anchor; }
        set { anchor = value; }
    }

    public void SetAnchor(Anchor_Pos a) { anchor = a; }

    public void SetAlignment(Alignment_Type a) { alignment = a; }

    public void SetCharacterSize(float size) { characterSize = size; }

    public void SetLineSpacing(float spacing) { lineSpacing = spacing; }

    public bool TeachRenderEnabled
    {
        get { return m_teachRenderEnabled; }
        set { m_teachRenderEnabled = value; }
    }

    public Rect3D ClippingRect
    {
        get { return m_clippingRect; }
        set { m_clippingRect = value; }
    }

    /// <summary>
    /// Only records the flag; the library's SpriteText.Hide also turns off its renderer.
    /// </summary>
    public void Hide(bool tf) { m_hidden = tf; }

    public bool IsHidden() { return m_hidden; }

    // The text's visible characters, without the colour tags ("[#RRGGBBAA]", "[#]").
    public string PlainText
    {
        get { return Regex.Replace(text ?? "", @"\[#[0-9A-Fa-f]{0,8}\]", ""); }
    }

    // No font is rendered: every character is taken as characterSize wide and each line as
    // characterSize * lineSpacing high.
    public Vector2 PixelSize
    {
        get
        {
            string[] lines = PlainText.Split('\n');
            int longest = 0;
            foreach (string l in lines) if (l.Length > longest) longest = l.Length;
            return new Vector2(longest * characterSize, lines.Length * characterSize * lineSpacing);
        }
    }

    public float GetHeight() { return PixelSize.y; }

    public float GetWidth() { return PixelSize.x; }

    public Vector3 TopLeft
    {
        get { return new Vector3(-AnchorX() * PixelSize.x, AnchorY() * PixelSize.y, 0f); }
    }

    public Vector3 BottomRight
    {
        get { return TopLeft + new Vector3(PixelSize.x, -PixelSize.y, 0f); }
    }

    float AnchorX()
    {
        switch (anchor)
        {
            case Anchor_Pos.Upper_Center: case Anchor_Pos.Middle_Center: case Anchor_Pos.Bottom_Center: return 0.5f;
            case Anchor_Pos.Upper_Right: case Anchor_Pos.Middle_Right: case Anchor_Pos.Bottom_Right: return 1f;
            default: return 0f;
        }
    }

    float AnchorY()
    {
        switch (anchor)
        {
            case Anchor_Pos.Middle_Left: case Anchor_Pos.Middle_Center: case Anchor_Pos.Middle_Right: return 0.5f;
            case Anchor_Pos.Bottom_Left: case Anchor_Pos.Bottom_Center: case Anchor_Pos.Bottom_Right: return 1f;
            default: return 0f;
        }
    }

    // The colours whose runs in the text get a touchable collider.
    public List<Color> GetTagColorCreateList() { return tagColorCreateList; }

    public void SetTagColorColliderDelegate(TagColorColliderDelegate del) { m_tagColorDelegate = del; }

    // One collider per run of the text written in a colour of GetTagColorCreateList().
    public List<TagColorCollider> GetTagColorColliderList()
    {
        string key = (text ?? "") + "|" + tagColorCreateList.Count;
        if (m_tagColliders != null && m_tagCollidersFor == key) return m_tagColliders;
        if (m_tagColliders != null)
            foreach (TagColorCollider c in m_tagColliders)
                if (c.GameObj != null) Destroy(c.GameObj);
        m_tagColliders = new List<TagColorCollider>();
        m_tagCollidersFor = key;
        if (!m_hasColorTagCollider) return m_tagColliders;
        // "[#u]" starts an underlined run, drawn in underlineColor.
        MatchCollection tags = Regex.Matches(text ?? "", @"\[#([0-9A-Fa-f]{8}|u)\]");
        for (int i = 0; i < tags.Count; i++)
        {
            Color c = tags[i].Groups[1].Value == "u" ? underlineColor : ParseColor(tags[i].Groups[1].Value);
            if (!InCreateList(c)) continue;
            int start = tags[i].Index + tags[i].Length;
            int end = (text ?? "").IndexOf("[#", start);
            string run = end < 0 ? text.Substring(start) : text.Substring(start, end - start);
            if (run.Length == 0) continue;
            GameObject go = new GameObject("TagColor" + m_tagColliders.Count);
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            TagColorCollider tc = new TagColorCollider { Text = run, TagColor = c, GameObj = go };
            tc.GameObjCollider = go.AddComponent<BoxCollider>();
            m_tagColliders.Add(tc);
        }
        return m_tagColliders;
    }

    static Color ParseColor(string hex)
    {
        int v = int.Parse(hex, NumberStyles.HexNumber);
        return new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
    }

    bool InCreateList(Color c)
    {
        foreach (Color x in tagColorCreateList)
        {
            if (System.Math.Abs(x.r - c.r) < 0.003f && System.Math.Abs(x.g - c.g) < 0.003f
                && System.Math.Abs(x.b - c.b) < 0.003f && System.Math.Abs(x.a - c.a) < 0.003f) return true;
        }
        return false;
    }

    public virtual string DescribeState()
    {
        StringBuilder sb = new StringBuilder("text=" + EZText.Quote(text));
        if (m_hidden) sb.Append(" hidden");
        return sb.ToString();
    }

    // A touch on the text reaches the first touchable coloured run, if the scripts set any.
    public virtual void PlayerTap()
    {
        if (m_hidden || m_tagColorDelegate == null || !m_hasColorTagCollider) return;
        List<TagColorCollider> list = GetTagColorColliderList();
        if (list.Count > 0) m_tagColorDelegate(this, list[0]);
    }

    public virtual void PlayerType(string t) { }

    public virtual void PlayerSlide() { }
}
