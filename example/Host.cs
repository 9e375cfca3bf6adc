// The host's commands: taps, touches, keys and typed GUI input turned into the engine's input for a few frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Step length used for every Engine.Step call in this class: one thirtieth of a second. Hold
    /// lengths in Touches are counted in these frames.
    /// </summary>
    const float Frame = 1f / 30f;

    /// <summary>
    /// The prefs path is set before LoadScene, so the scene loads with the chosen file in place.
    /// One Frame step follows, so the first command finds the scene already through one frame.
    /// </summary>
    public static void Start(string scene, string prefsFile)
    {
        Engine.Reset();
        Scenes.Register();
        PlayerPrefs.FilePath = prefsFile;
        Engine.LoadScene(scene);
        Engine.Step(Frame);
    }

    /// <summary>
    /// Returns false only for "quit". Blank lines, unknown commands and bad arguments all return
    /// true, so the read loop goes on. For "hold Play Button 2", p is [hold, Play, Button, 2].
    /// Skip(1).Take(p.Length - 2) joins "Play Button" as the name, and the last word, 2, is the
    /// seconds.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return true;
        // p[0] is the first word of the trimmed line, so cutting its length from the front leaves
        // the arguments with their inner spaces kept. Tap, type and press need those spaces for
        // names and labels.
        string rest = line.Trim().Substring(p[0].Length).Trim();
        try
        {
            switch (p[0])
            {
                case "tap": Tap(rest); break;
                case "hold": Hold(string.Join(" ", p.Skip(1).Take(p.Length - 2)), F(p[p.Length - 1])); break;
                case "stick": Stick(F(p[1]), F(p[2]), F(p[3])); break;
                case "swipe": Swipe(F(p[1]), F(p[2])); break;
                case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true)); break;
                case "type": Type(rest); break;
                case "press": Press(rest); break;
                case "wait": Wait(F(p[1])); break;
                case "pause": AppPause(true); break;
                case "resume": AppPause(false); break;
                case "show": Console.WriteLine(Show()); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + p[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Missing arguments raise IndexOutOfRangeException, unparsable numbers raise
            // FormatException, and an unknown key name makes Enum.Parse raise ArgumentException.
            // Only these three are reported here; any other exception propagates.
            Console.WriteLine("bad command: " + line);
        }
        return true;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any system locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds) { Engine.Run(seconds); }

    // The screen point where a camera sees the named collider (or GUI texture) first.
    public static Vector2? Locate(string name)
    {
        // Each object with this name is tried in turn. An enabled GUITexture returns its
        // screen-rect centre at once. Otherwise the collider's bounds centre is projected through
        // enabled cameras, highest depth first. The point is accepted only if a ray from that
        // camera, masked to the object's own layer, hits this very collider, so a collider hidden
        // behind another on that layer is skipped.
        foreach (GameObject go in Engine.All<Transform>().Select(t => t.gameObject).Where(g => g.name == name))
        {
            GUITexture gui = go.GetComponent<GUITexture>();
            if (gui != null && gui.enabled) return gui.GetScreenRect().center;
            Collider col = go.GetComponent<Collider>();
            if (col == null || !col.enabled) continue;
            foreach (Camera cam in Engine.All<Camera>().Where(c => c.enabled).OrderByDescending(c => c.depth))
            {
                Vector3 s = cam.WorldToScreenPoint(col.bounds.center);
                if (!InView(s)) continue;
                if (Physics.Raycast(cam.ScreenPointToRay(s), out RaycastHit hit, 1000f, 1 << go.layer) && hit.collider == col)
                    return new Vector2(s.x, s.y);
            }
        }
        Console.WriteLine("not on screen: " + name);
        return null;
    }

    /// <summary>
    /// z &gt; 0 keeps only points in front of the camera. x and y must fall within the screen's
    /// pixel size, edges included.
    /// </summary>
    static bool InView(Vector3 s) { return s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height; }

    static Touch T(int finger, Vector2 pos, TouchPhase phase, Vector2 delta = default)
    {
        return new Touch { fingerId = finger, position = pos, phase = phase, deltaPosition = delta };
    }

    /// <summary>
    /// Mouse button 0 and finger 0 go down together for one frame, then up for one frame, so code
    /// reading either the mouse or touches sees the tap. After that the touches are cleared and 0.1
    /// s more runs with no input.
    /// </summary>
    public static void Tap(string name)
    {
        Vector2? at = Locate(name);
        if (at == null) return;
        Input.SetMouseButton(0, true, at.Value);
        Input.SetTouches(T(0, at.Value, TouchPhase.Began));
        Engine.Step(Frame);
        Input.SetMouseButton(0, false, at.Value);
        Input.SetTouches(T(0, at.Value, TouchPhase.Ended));
        Engine.Step(Frame);
        Input.SetTouches();
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Uses finger 1, so a hold can be told apart from Tap's finger 0 and Swipe's finger 2.
    /// </summary>
    public static void Hold(string name, float seconds)
    {
        Vector2? at = Locate(name);
        if (at == null) return;
        Touches(T(1, at.Value, TouchPhase.Began), T(1, at.Value, TouchPhase.Stationary), T(1, at.Value, TouchPhase.Ended), seconds);
    }

    /// <summary>
    /// The drag always starts at pixel (200, 200) on finger 0. For "stick 50 0 1" it jumps to (250,
    /// 200) in one Moved frame with delta (50, 0), then stays there for about a second.
    /// </summary>
    public static void Stick(float dx, float dy, float seconds)
    {
        Vector2 from = new Vector2(200, 200), to = from + new Vector2(dx, dy);
        Input.SetTouches(T(0, from, TouchPhase.Began));
        Engine.Step(Frame);
        Touches(T(0, to, TouchPhase.Moved, to - from), T(0, to, TouchPhase.Stationary), T(0, to, TouchPhase.Ended), seconds);
    }

    /// <summary>
    /// Starts at 70% of screen width and half the height on finger 2.
    /// </summary>
    public static void Swipe(float dx, float dy)
    {
        Vector2 from = new Vector2(Screen.width * 0.7f, Screen.height * 0.5f), to = from + new Vector2(dx, dy);
        Input.SetTouches(T(2, from, TouchPhase.Began));
        Engine.Step(Frame);
        // A finger's drag reaches the game over a few frames, a third of it each.
        Vector2 step = (to - from) / 3;
        // For a drag of (90, 0), step is (30, 0). This loop sends Moved at +30 and +60, and
        // Touches below sends the final Moved at +90, so all three frames carry a delta of step.
        for (int i = 1; i < 3; i++) { Input.SetTouches(T(2, from + step * i, TouchPhase.Moved, step)); Engine.Step(Frame); }
        // With 0 seconds the held loop in Touches never runs, so no Stationary frame is sent.
        Touches(T(2, to, TouchPhase.Moved, step), T(2, to, TouchPhase.Stationary), T(2, to, TouchPhase.Ended), 0f);
    }

    /// <summary>
    /// One frame of first, then held repeated while t, counted up in Frame steps from Frame, stays
    /// below seconds. For 1 s that is about 29 held frames. Then one frame of last, then one empty
    /// frame, so the next command starts with no touches.
    /// </summary>
    static void Touches(Touch first, Touch held, Touch last, float seconds)
    {
        Input.SetTouches(first);
        Engine.Step(Frame);
        for (float t = Frame; t < seconds; t += Frame) { Input.SetTouches(held); Engine.Step(Frame); }
        Input.SetTouches(last);
        Engine.Step(Frame);
        Input.SetTouches();
        Engine.Step(Frame);
    }

    /// <summary>
    /// The key is down for exactly one frame and up for the next.
    /// </summary>
    public static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Step(Frame);
        Input.SetKey(key, false);
        Engine.Step(Frame);
    }

    /// <summary>
    /// The GUILayout value is set before the step, so GUI code running in that frame sees it.
    /// </summary>
    public static void Type(string text) { GUILayout.TypedText = text; Engine.Step(Frame); }
    public static void Press(string label) { GUILayout.PressedButton = label; Engine.Step(Frame); }

    /// <summary>
    /// Sends the same message Unity sends to scripts when the app is paused or resumed, then runs
    /// one frame so handlers take effect.
    /// </summary>
    public static void AppPause(bool paused)
    {
        Engine.Broadcast("OnApplicationPause", paused);
        Engine.Step(Frame);
    }

    /// <summary>
    /// Each line is added only when its source exists: the camera-movement screen, main camera,
    /// coins, score or player. A TextMesh is listed only when non-empty and in view of some enabled
    /// camera. Line breaks in its text become spaces so each entry stays on one line of the report.
    /// </summary>
    public static string Show()
    {
        var lines = new System.Collections.Generic.List<string> { "scene: " + Application.loadedLevelName };
        if (Engine.All<CameraMovement>().Any() && CameraMovement.currentScreenAndProperty != null)
            lines.Add("screen: " + CameraMovement.currentScreenAndProperty.ScreenName);
        if (Camera.main != null) lines.Add("camera: " + Camera.main.transform.position);
        // Invariant culture keeps the decimal point the same on every locale.
        lines.Add("time scale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        if (Constants.Instance && Constants.Instance.coinsData != null) lines.Add("coins: " + Constants.Instance.coinsData.TotalCoins);
        if (GameOverAndScore.Instance) lines.Add("score: " + GameOverAndScore.Instance.CurrentLevelScore + ", kills: " + GameOverAndScore.Instance.EnemiesKilled);
        if (PlayerController.Instance) lines.Add("health: " + PlayerController.Instance.currentPlayerProperties.currentHealth);
        foreach (TextMesh t in Engine.All<TextMesh>())
            if (!string.IsNullOrEmpty(t.text) && Engine.All<Camera>().Any(c => c.enabled && InView(c.WorldToScreenPoint(t.transform.position))))
                lines.Add(t.name + ": " + t.text.Replace("\n", " "));
        foreach (string g in GUILayout.Drawn) lines.Add("gui " + g);
        return string.Join(Environment.NewLine, lines);
    }
}
