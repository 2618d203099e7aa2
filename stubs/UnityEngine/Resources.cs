// Stand-in for UnityEngine.Resources: text assets are read from the Resources folder next to
// the program; a prefab that is not shipped is a blank placeholder named by its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly HashSet<Component> s_filled = new HashSet<Component>();
        static readonly string[] s_textExtensions = { ".xml", ".txt", ".bytes", ".json", ".csv" };

        static string s_root = Path.Combine(AppContext.BaseDirectory, "Resources");

        // The folder the assets are read from; another folder is another build, so what was
        // loaded from the previous one is forgotten.
        public static string Root
        {
            get { return s_root; }
            set { s_root = value; s_cache.Clear(); s_filled.Clear(); }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object LoadAssetAtPath(string path, Type type) { return Load(path, type); }

        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = type.Name + ":" + path;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached != null) return cached;
            Object result = LoadNew(path, type);
            s_cache[key] = result;
            return result;
        }

        static Object LoadNew(string path, Type type)
        {
            string file = FindTextFile(path);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(path) };
            if (type == typeof(TextAsset)) return null;
            if (type == typeof(Object) || type == typeof(GameObject)) return Placeholder(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Placeholder(path);
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type))
            {
                Object blank = (Object)Activator.CreateInstance(type, true);
                blank.name = Path.GetFileName(path);
                return blank;
            }
            return null;
        }

        static string FindTextFile(string path)
        {
            string basePath = Path.Combine(Root, path);
            if (File.Exists(basePath)) return basePath;
            foreach (string ext in s_textExtensions)
                if (File.Exists(basePath + ext)) return basePath + ext;
            return null;
        }

        // A blank prefab named by its path. Where the last segment names a MonoBehaviour class of
        // the game, it carries that component, and each null serialized field of a Component or
        // GameObject type is a blank child named after the field. A view file (<path>.view) may
        // list children by path and their components, "A/B: UIButton, Other", a sprite's
        // animations, "A: PackedSprite [Idle Run]", and a component's number field,
        // "A: Panel {Prices 10 20}".
        static GameObject Placeholder(string path)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            GameObject go = new GameObject(last, true);
            string view = Path.Combine(Root, path + ".view");
            if (File.Exists(view))
            {
                foreach (string raw in File.ReadAllLines(view))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    // "field = A/B, A/C": an array or list field holds the objects at those paths.
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        List<GameObject> items = new List<GameObject>();
                        foreach (string itemPath in line.Substring(eq + 1).Split(','))
                            items.Add(Child(go, itemPath.Trim()));
                        s_fieldItems[line.Substring(0, eq).Trim()] = items;
                        continue;
                    }
                    int colon = line.IndexOf(':');
                    string childPath = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                    GameObject target = childPath.Length == 0 ? go : Child(go, childPath);
                    if (colon < 0) continue;
                    foreach (string comp in line.Substring(colon + 1).Split(','))
                    {
                        // "UIStateToggleBtn [one two]": the names of the component's states (a
                        // sprite's: its animations); "Panel {Prices 10 20}": a number field.
                        string[] named = comp.Split('[', ']', '{', '}');
                        Type ct = EngineLoop.FindType(named[0].Trim());
                        if (ct != null && typeof(Component).IsAssignableFrom(ct) && target.GetComponent(ct) == null)
                            target.AddComponent(ct);
                        if (ct == null || named.Length < 2) continue;
                        string[] words = named[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        if (comp.Contains('{')) SetNumbers(target.GetComponent(ct), words);
                        else NameStates(target.GetComponent(ct), words);
                    }
                }
            }
            Type t = EngineLoop.FindType(last);
            if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && t.Assembly != typeof(Object).Assembly)
                if (go.GetComponent(t) == null) go.AddComponent(t);
            // The game's components of the placeholder (its own, those of the view file and those
            // made for fields) get their null fields filled in turn, a few levels deep.
            for (int depth = 0; depth < 4; depth++)
            {
                bool filled = false;
                foreach (Transform part in go.transform.AllInTree())
                    foreach (Component c in part.gameObject.m_components.ToArray())
                        if (c is MonoBehaviour && c.GetType().Assembly != typeof(Object).Assembly && s_filled.Add(c))
                        {
                            FillFields(c);
                            filled = true;
                        }
                if (!filled) break;
            }
            s_fieldItems.Clear();
            return go;
        }

        static readonly Dictionary<string, List<GameObject>> s_fieldItems = new Dictionary<string, List<GameObject>>();

        // The objects a view file names for a field, or those it numbers after the field.
        static List<GameObject> Items(GameObject owner, string field)
        {
            List<GameObject> items;
            if (s_fieldItems.TryGetValue(field, out items)) return items;
            items = new List<GameObject>();
            for (int i = 0; Find(owner, field + i) != null; i++) items.Add(Named(owner, field + i));
            return items;
        }

        static object Piece(GameObject item, Type et)
        {
            if (et == typeof(GameObject)) return item;
            return et == typeof(Transform) ? item.transform : (item.GetComponent(et) ?? item.AddComponent(et));
        }

        static void NameStates(Component c, string[] names)
        {
            FieldInfo f = c.GetType().GetField("states") ?? c.GetType().GetField("animations");
            if (f == null || !f.FieldType.IsArray) return;
            Type et = f.FieldType.GetElementType();
            Array states = Array.CreateInstance(et, names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                object state = Activator.CreateInstance(et);
                et.GetField("name").SetValue(state, names[i]);
                states.SetValue(state, i);
            }
            f.SetValue(c, states);
        }

        static void SetNumbers(Component c, string[] words)
        {
            FieldInfo f = c.GetType().GetField(words[0]);
            Type et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            Array values = Array.CreateInstance(et, words.Length - 1);
            for (int i = 1; i < words.Length; i++)
                values.SetValue(Convert.ChangeType(words[i], et, System.Globalization.CultureInfo.InvariantCulture), i - 1);
            f.SetValue(c, f.FieldType.IsArray ? values : values.GetValue(0));
        }

        static GameObject Child(GameObject go, string childPath)
        {
            Transform cur = go.transform;
            foreach (string part in childPath.Split('/'))
            {
                Transform next = cur.Find(part);
                if (next == null)
                {
                    GameObject c = new GameObject(part, true);
                    c.transform.parent = cur;
                    next = c.transform;
                }
                cur = next;
            }
            return cur.gameObject;
        }

        // The object of the placeholder's tree with that name (as a view file placed it), or a new
        // child of the root.
        static GameObject Named(GameObject root, string name)
        {
            return Find(root, name) ?? Child(root, name);
        }

        static GameObject Find(GameObject root, string name)
        {
            foreach (Transform t in root.transform.AllInTree())
                if (t != root.transform && t.name == name) return t.gameObject;
            return null;
        }

        static bool IsObjectList(Type ft)
        {
            if (!ft.IsGenericType || ft.GetGenericTypeDefinition() != typeof(List<>)) return false;
            Type et = ft.GetGenericArguments()[0];
            return et == typeof(GameObject) || (typeof(Component).IsAssignableFrom(et) && !et.IsAbstract);
        }

        static Component Blank(GameObject root, string name, Type ft)
        {
            GameObject c = Named(root, name);
            return ft == typeof(Transform) ? c.transform : (c.GetComponent(ft) ?? c.AddComponent(ft));
        }

        static void FillFields(Component main)
        {
            for (Type t = main.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Cloner.IsSerialized(f)) continue;
                    Type ft = f.FieldType;
                    object current = f.GetValue(main);
                    // A prefab's list replaces the empty list the class starts with.
                    if (current != null && !(IsObjectList(ft) && ((System.Collections.IList)current).Count == 0)) continue;
                    if (ft == typeof(GameObject))
                        f.SetValue(main, Named(main.gameObject, f.Name));
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                        f.SetValue(main, Blank(main.gameObject, f.Name, ft));
                    else if (IsObjectList(ft))
                    {
                        // A list takes the objects a view file numbers after the field, as an
                        // array does; with none it stays empty.
                        Type et = ft.GetGenericArguments()[0];
                        System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(ft);
                        foreach (GameObject item in Items(main.gameObject, f.Name))
                            list.Add(Piece(item, et));
                        f.SetValue(main, list);
                    }
                    else if (ft.IsArray && (typeof(Component).IsAssignableFrom(ft.GetElementType()) || ft.GetElementType() == typeof(GameObject)) && !ft.GetElementType().IsAbstract)
                    {
                        // An array holds the objects a view file numbers after the field
                        // (field0, field1 ...), or else one blank piece (e.g. a background).
                        Type et = ft.GetElementType();
                        List<GameObject> named = Items(main.gameObject, f.Name);
                        if (named.Count == 0) named.Add(Named(main.gameObject, f.Name));
                        Array items = Array.CreateInstance(et, named.Count);
                        for (int i = 0; i < items.Length; i++)
                            items.SetValue(Piece(named[i], et), i);
                        f.SetValue(main, items);
                    }
                }
            }
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        public static void UnloadAsset(Object asset) { }
    }

    public partial class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(byte[] bytes) { m_bytes = bytes; }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_bytes); } }
    }
}
