using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the host's part: loads the first scene, runs the frames and turns typed commands into
/// touches, moves and looks.
/// </summary>
public class Player
{
    /// <summary>
    /// The screen point pressed by "down" and not yet released, or null.
    /// </summary>
    Vector2? held;

    public Player(string prefs, int width, int height)
    {
        World.Reset();
        PlayerPrefs.path = prefs;
        Screen.width = width;
        Screen.height = height;
        Scenes.Register();
    }

    public void Run(TextReader input)
    {
        Start();
        string line;
        while ((line = input.ReadLine()) != null) Command(line);
        Quit();
    }

    public void Start() { World.Load("splash"); }

    // At the end of its input the player quits as a phone does, from a running frame: one frame
    // runs, then every object is destroyed.
    public void Quit() { Frame(); World.Quit(); }

    public void Command(string line)
    {
        // Anything after # is dropped. Splitting on null separates on whitespace and drops
        // empties, so blank or comment-only lines do nothing.
        int hash = line.IndexOf('#');
        string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // Only parse errors and missing arguments print "bad command". Other exceptions propagate.
        try { Command(w); }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
        {
            World.Out.WriteLine("bad command: " + line.Trim());
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same in every locale.
    /// </summary>
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    void Command(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                // 30 frames a second: "wait 1.5" runs 45 frames, and "wait 0.01" runs none.
                for (int n = (int)Math.Round(Num(w[1]) * 30); n > 0; n--) Frame();
                return;
            case "tap":
            case "down":
                Vector2? at = Point(w);
                if (at == null) return;
                Touch(TouchPhase.Began, at.Value, 0);
                // A tap presses and releases in two consecutive frames. A down keeps the point in
                // held.
                if (w[0] == "tap") Touch(TouchPhase.Ended, at.Value, 0);
                else held = at;
                return;
            case "up":
                // Does nothing without a held touch. held is cleared before the release frame
                // runs.
                if (held != null) { Vector2 p = held.Value; held = null; Touch(TouchPhase.Ended, p, 0); }
                return;
            case "swipe":
                // Starts at the screen centre and moves in steps of at most 10 pixels, one frame
                // each, with dx set to the step. For example, "swipe -25" gives Began, moves of
                // -10, -10 and -5, then Ended 25 pixels left.
                float dx = Num(w[1]);
                Vector2 s = new Vector2(Screen.width / 2f, Screen.height / 2f);
                Touch(TouchPhase.Began, s, 0);
                for (float done = 0; Math.Abs(done) < Math.Abs(dx); )
                {
                    float step = Math.Sign(dx) * Math.Min(10, Math.Abs(dx - done));
                    done += step;
                    Touch(TouchPhase.Moved, new Vector2(s.x + done, s.y), step);
                }
                Touch(TouchPhase.Ended, new Vector2(s.x + dx, s.y), 0);
                return;
            case "move":
                // The name may contain spaces. The last two words are X and Y, and z is kept.
                GameObject body = Named(string.Join(" ", w, 1, w.Length - 3));
                if (body == null) return;
                body.transform.position = new Vector3(Num(w[w.Length - 2]), Num(w[w.Length - 1]), body.transform.position.z);
                World.CheckContacts();
                return;
            case "show":
                GameObject go = Named(string.Join(" ", w, 1, w.Length - 1));
                if (go != null) Show(go);
                return;
            case "gizmos":
                // ToList takes a snapshot, so objects added or removed by the handlers do not
                // disturb the loop.
                foreach (GameObject g in World.Objects.Where(o => o.active).ToList()) World.SendMessage(g, "OnDrawGizmos");
                return;
        }
        // Reached only when no case returned.
        World.Out.WriteLine("unknown command " + w[0]);
    }

    // A frame with the held touch, if any.
    void Frame()
    {
        if (held != null) Touch(TouchPhase.Stationary, held.Value, 0);
        else World.Frame();
    }

    void Touch(TouchPhase phase, Vector2 at, float dx)
    {
        Input.SetTouch(phase, at, dx);
        World.Frame();
        Input.Clear();
    }

    // The screen point over a named object, or over world X, Y.
    Vector2? Point(string[] w)
    {
        Vector3 p;
        float x;
        // Exactly two words after the command, the first numeric, are read as world X Y. Otherwise
        // the rest is a name, so "tap 3" looks for an object named 3.
        if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) p = new Vector3(x, Num(w[2]), 0);
        else
        {
            GameObject go = Named(string.Join(" ", w, 1, w.Length - 1));
            if (go == null) return null;
            p = go.transform.position;
        }
        GameObject cam = GameObject.Find("Main Camera");
        Vector3 c = cam == null ? Vector3.zero : cam.transform.position;
        // Maps world to screen at one unit per pixel, centred on the camera, the inverse of the
        // stub's ScreenPointToRay. With the camera at (0,0) and a 480x854 screen, world (100,-50)
        // becomes (340,377).
        return new Vector2(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f);
    }

    // NAME, or a path PARENT/CHILD as Unity's Find takes one.
    static GameObject Named(string name)
    {
        string[] path = name.Split('/');
        // When Find gives null, the first object with that name in World.Objects is used instead.
        GameObject go = GameObject.Find(path[0]) ?? World.Objects.FirstOrDefault(o => o.name == path[0]);
        for (int i = 1; i < path.Length && go != null; i++)
        {
            Transform child = go.transform.Find(path[i]);
            go = child == null ? null : child.gameObject;
        }
        // Callers get null after this message and skip the command.
        if (go == null) World.Out.WriteLine("no object " + name);
        return go;
    }

    static void Show(GameObject go)
    {
        Transform t = go.transform;
        string line = go.name + " active=" + go.active + " position=" + t.position + " scale=" + t.localScale
            + " rotation=" + t.rotation.z.ToString("F4", CultureInfo.InvariantCulture);
        exSprite sprite = go.GetComponent<exSprite>();
        // The sprite name is given only for a non-negative index with an atlas.
        if (sprite != null) line += " sprite=" + (sprite.index >= 0 && sprite.atlas != null ? sprite.atlas.names[sprite.index] : "none")
            + " width=" + Format(sprite.width);
        exSpriteAnimation anim = go.GetComponent<exSpriteAnimation>();
        if (anim != null) line += " clip=" + (anim.clipPlaying ?? "none");
        World.Out.WriteLine(line);
        // Each remaining component is listed with the public instance fields declared on its class
        // and on its bases up to Component, Behaviour or MonoBehaviour. Engine components, those
        // from Component's assembly, also list their properties, except Bounds ones.
        foreach (Component c in go.GetComponents(typeof(Component)))
        {
            if (c is Transform || c is exSprite || c is exSpriteAnimation) continue;
            string fields = "";
            bool engine = c.GetType().Assembly == typeof(Component).Assembly;
            for (Type k = c.GetType(); k != typeof(Component) && k != typeof(Behaviour) && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                foreach (FieldInfo fi in k.GetFields(f)) fields += " " + fi.Name + "=" + Format(fi.GetValue(c));
                if (engine)
                    foreach (PropertyInfo pi in k.GetProperties(f))
                        if (pi.PropertyType != typeof(Bounds)) fields += " " + pi.Name + "=" + Format(pi.GetValue(c));
            }
            World.Out.WriteLine("  " + c.GetType().Name + fields);
        }
    }

    static string Format(object v)
    {
        // A UnityEngine.Object that tests false prints as null.
        if (v == null || (v is UnityEngine.Object && !(UnityEngine.Object)v)) return "null";
        if (v is float) return ((float)v).ToString(CultureInfo.InvariantCulture);
        if (v is UnityEngine.Object) return ((UnityEngine.Object)v).name;
        if (v is Material) return "(" + Format(((Material)v).mainTexture) + " " + ((Material)v).color + ")";
        if (v is string || v.GetType().IsPrimitive || v.GetType().IsEnum || v is Vector3 || v is Color) return v.ToString();
        // A list of primitives, strings, materials or engine objects prints its elements. Any
        // other list prints only its count, as "[3]".
        if (v is IList)
        {
            IList l = (IList)v;
            Type e = l.GetType().IsArray ? l.GetType().GetElementType() : l.GetType().GetGenericArguments()[0];
            if (e.IsPrimitive || e == typeof(string) || e == typeof(Material) || typeof(UnityEngine.Object).IsAssignableFrom(e))
                return "[" + string.Join(",", l.Cast<object>().Select(Format)) + "]";
            return "[" + l.Count + "]";
        }
        // Any other value prints as its type name.
        return v.GetType().Name;
    }
}
