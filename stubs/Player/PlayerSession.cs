// Stand-in for the Unity player: one game started as the player starts it, its frame loop, and
// the commands that stand for the screen and the touches (frames, windows, show, tap, type, slide,
// touch, quit). A path starts at a window or at a scene root object; `Name#N` is the Nth child of
// that name.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using UnityEngine;

public class PlayerSession
{
    public bool Quit { get; private set; }
    public bool Sleep { get; set; } = true;

    public GameObject Root { get; private set; }

    public void Start()
    {
        Root = Starter.CreateRoot();
    }

    // Runs n frames at the fixed rate of the engine loop.
    public void RunFrames(int n)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < n && !Quit; i++)
        {
            EngineLoop.Frame();
            if (Application.QuitRequested) Quit = true;
            if (!Sleep) continue;
            int wait = (int)((i + 1) * EngineLoop.FrameTime * 1000) - (int)clock.ElapsedMilliseconds;
            if (wait > 0) System.Threading.Thread.Sleep(wait);
        }
    }

    public string Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0) return string.Empty;
        string cmd = line;
        string rest = string.Empty;
        int space = line.IndexOf(' ');
        if (space > 0) { cmd = line.Substring(0, space); rest = line.Substring(space + 1).Trim(); }
        switch (cmd)
        {
            case "frames":
                int n;
                if (!int.TryParse(rest, out n) || n < 0) return "usage: frames N";
                RunFrames(n);
                return "frame " + EngineLoop.FrameCount;
            case "windows":
                return Windows();
            case "show":
                return Show(rest);
            case "tap":
                return Tap(rest);
            case "type":
                // With no text, the field is emptied.
                int sp = rest.IndexOf(' ');
                if (rest.Length == 0) return "usage: type WINDOW/PATH TEXT";
                return sp < 0 ? Type(rest, string.Empty) : Type(rest.Substring(0, sp), rest.Substring(sp + 1));
            case "slide":
                return Slide(rest);
            case "touch":
                return Touch(rest);
            case "quit":
                Quit = true;
                return "bye";
            default:
                return "unknown command: " + cmd;
        }
    }

    // The game's windows: the active components whose class derives from the game's GUIWindow.
    static List<MonoBehaviour> OpenWindows()
    {
        List<MonoBehaviour> list = new List<MonoBehaviour>();
        System.Type windowType = EngineLoop.FindType("GUIWindow");
        if (windowType == null) return list;
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(windowType))
            list.Add((MonoBehaviour)o);
        return list;
    }

    static string WindowName(MonoBehaviour w) { return w.GetType().Name; }

    static bool IsVisible(MonoBehaviour w)
    {
        System.Reflection.PropertyInfo p = w.GetType().GetProperty("IsVisible");
        return p == null || (bool)p.GetValue(w);
    }

    string Windows()
    {
        StringBuilder sb = new StringBuilder();
        foreach (MonoBehaviour w in OpenWindows())
            sb.AppendLine(WindowName(w) + (IsVisible(w) ? "" : " (hidden)"));
        return sb.Length == 0 ? "no windows" : sb.ToString().TrimEnd();
    }

    static MonoBehaviour FindWindow(string name)
    {
        foreach (MonoBehaviour w in OpenWindows())
            if (WindowName(w) == name || w.gameObject.name == name) return w;
        return null;
    }

    string Show(string name)
    {
        MonoBehaviour w = FindWindow(name);
        Transform t = w != null ? w.transform : Resolve(name);
        if (t == null) return "no window " + name;
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(w != null ? WindowName(w) : name);
        Walk(t, "", sb);
        return sb.ToString().TrimEnd();
    }

    // The object at a path: its first segment a window or a scene root object, the others
    // children by name, `Name#N` the Nth child of that name (from 1).
    static Transform Resolve(string target)
    {
        string[] parts = target.Split('/');
        MonoBehaviour w = FindWindow(parts[0]);
        Transform t = w != null ? w.transform : null;
        if (t == null)
        {
            List<Transform> roots = new List<Transform>();
            foreach (GameObject go in EngineLoop.RootObjects()) roots.Add(go.transform);
            t = Pick(roots, parts[0]);
        }
        for (int i = 1; i < parts.Length && t != null; i++)
        {
            List<Transform> children = new List<Transform>();
            foreach (Transform child in t) children.Add(child);
            t = Pick(children, parts[i]);
        }
        return t;
    }

    static Transform Pick(List<Transform> candidates, string segment)
    {
        int n = 1;
        int hash = segment.LastIndexOf('#');
        if (hash > 0 && int.TryParse(segment.Substring(hash + 1), out n)) segment = segment.Substring(0, hash);
        else n = 1;
        foreach (Transform t in candidates)
            if (t.name == segment && --n == 0) return t;
        return null;
    }

    static void Walk(Transform t, string path, StringBuilder sb)
    {
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (Transform child in t)
        {
            int n;
            seen.TryGetValue(child.name, out n);
            seen[child.name] = ++n;
            string name = n == 1 ? child.name : child.name + "#" + n;
            string p = path.Length == 0 ? name : path + "/" + name;
            if (!child.gameObject.activeInHierarchy) continue;
            foreach (Component c in child.gameObject.GetComponents<Component>())
                if (c is IWidgetStandIn wdg) sb.AppendLine("  " + p + " [" + c.GetType().Name + "] " + wdg.DescribeState());
            Walk(child, p, sb);
        }
    }

    static IWidgetStandIn FindWidget(string target, out string error)
    {
        error = null;
        int slash = target.IndexOf('/');
        if (slash < 0) { error = "usage: WINDOW/PATH"; return null; }
        Transform t = Resolve(target);
        if (t == null || !t.gameObject.activeInHierarchy) { error = "no widget " + target; return null; }
        foreach (Component c in t.gameObject.GetComponents<Component>())
            if (c is IWidgetStandIn wdg) return wdg;
        error = "not a widget: " + target;
        return null;
    }

    string Tap(string target)
    {
        return Act(target, w => w.PlayerTap(), "tapped ");
    }

    // A touch that moves on the control before it is let go.
    string Slide(string target)
    {
        return Act(target, w => w.PlayerSlide(), "slid ");
    }

    // As the engine does, the player's input on a widget is handled in a frame (an error in the
    // game's handler is logged) and the screen is seen after that frame.
    string Act(string target, Action<IWidgetStandIn> act, string done)
    {
        string error;
        IWidgetStandIn w = FindWidget(target, out error);
        if (w == null) return error;
        EngineLoop.Post(() => act(w));
        RunFrames(1);
        return done + target;
    }

    // A press and let-go on the 3D scene, at a screen point or at the screen point of a scene
    // object (its collider's centre, else its position) as the main camera sees it.
    string Touch(string target)
    {
        string[] xy = target.Split(' ');
        float x, y;
        System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
        System.Globalization.NumberStyles number = System.Globalization.NumberStyles.Float;
        if (xy.Length == 2 && float.TryParse(xy[0], number, inv, out x) && float.TryParse(xy[1], number, inv, out y))
        {
            Input.Press(new Vector2(x, y));
            return "touched " + target;
        }
        Transform t = target.Length == 0 ? null : Resolve(target);
        if (t == null || !t.gameObject.activeInHierarchy) return "no object " + target;
        Camera camera = Camera.main;
        if (camera == null) return "no main camera";
        Collider c = t.GetComponent<Collider>();
        Vector3 p = camera.WorldToScreenPoint(c != null ? c.bounds.center : t.position);
        Input.Press(new Vector2(p.x, p.y));
        return "touched " + target + " at " + p.x.ToString("0", inv) + " " + p.y.ToString("0", inv);
    }

    string Type(string target, string text)
    {
        return Act(target, w => w.PlayerType(text), "typed ");
    }
}
