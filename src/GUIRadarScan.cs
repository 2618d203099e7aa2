/*
 * Shows a rotating radar sprite as a GUI window. Show creates the window and makes it visible, and
 * Hide hides it only if it exists. Update adds frame time and turns animSprite 45° clockwise about
 * z once the total passes 0.1 s.
 */
using UnityEngine;

public class GUIRadarScan : GUIWindow
{
    public PackedSprite animSprite;
    private float time = 0;
    public override void InitializeGUI()
    {
        if (_mIsLoaded)
        {
            return;
        }
        _mIsLoaded = true;
        transform.parent = Globals.Instance.MGUIManager.MGUICamera.transform;
        GUILevel = 1;
        transform.localScale = Vector3.one;
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > 0.1f)
        {
            animSprite.transform.Rotate(new Vector3(0, 0, -45));
            // Resetting to zero discards any overshoot, so at most one step happens per frame.
            time = 0;
        }

    }

    public static void Show()
    {
        Globals.Instance.MGUIManager.CreateWindow<GUIRadarScan>(
            (GUIRadarScan g) =>
            {
                g.SetVisible(true);
            });
    }

    public static void Hide()
    {
        GUIRadarScan g = Globals.Instance.MGUIManager.GetGUIWindow<GUIRadarScan>();
        if (g != null)
        {
            g.SetVisible(false);
        }
    }
}
