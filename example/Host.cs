// Plays Unity's part: registers the scenes, steps frames at 50 a second, feeds input and answers the
// commands (wait, click, hold, key, type, event, screen, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the example program. Start clears the quit flag, fixes Time.deltaTime at
/// 0.02 s, registers the scenes by index (0 Inicio, 1 Acampamento, 2 Loading) and loads scene 0.
/// Each frame is one Engine.Step, paced to real time only when TempoReal is set. Run turns a text
/// command into Input state (pointer, key sets, typed text) followed by one or more frames. Screen
/// reports what the last frame drew and where camera-facing objects land on screen.
/// </summary>
public static class Host
{
    public const float FrameTime = 0.02f;
    /// <summary>The start keeps 50 frames a real second (web requests take real time); tests step at once.</summary>
    public static bool TempoReal;
    static readonly System.Diagnostics.Stopwatch relogio = System.Diagnostics.Stopwatch.StartNew();

    public static void Start()
    {
        Application.quitRequested = false;
        Time.deltaTime = FrameTime;
        Engine.AddScene(0, "Inicio", Cenas.Inicio);
        Engine.AddScene(1, "Acampamento", Cenas.Acampamento);
        Engine.AddScene(2, "Loading", Cenas.Loading);
        Engine.LoadScene(0);
    }

    static void Frame()
    {
        if (TempoReal)
        {
            // Sleeps for what is left of the 20 ms budget: a frame that took 5 ms waits 15 ms. A
            // frame over budget gives a negative value, and no catch-up follows.
            int resta = (int)(FrameTime * 1000 - relogio.ElapsedMilliseconds);
            if (resta > 0) System.Threading.Thread.Sleep(resta);
            relogio.Restart();
        }
        Engine.Step();
    }
    public static void Frames(float seconds)
    {
        // The frame count is seconds / 0.02, rounded, so wait 1.5 runs 75 frames; the loop stops
        // early once quit is requested.
        for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !Application.quitRequested; i++) Frame();
    }
    /// <summary>
    /// Commands count y from the top, while Input counts from the bottom, so y becomes the screen
    /// height minus y.
    /// </summary>
    static void Pointer(float x, float y) => Input.mousePosition = new Vector3(x, UnityEngine.Screen.height - y, 0);
    /// <summary>
    /// Each press and each release takes one frame of its own, so a click spans two frames.
    /// </summary>
    static void Press(KeyCode k) { Input.keysDown.Add(k); Input.keysHeld.Add(k); Frame(); }
    static void Release(KeyCode k) { Input.keysHeld.Remove(k); Input.keysUp.Add(k); Frame(); }
    /// <summary>
    /// The invariant culture makes "1.5" parse the same under any system locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; false when the game has ended.</summary>
    public static bool Run(string line)
    {
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return true;
        switch (a[0])
        {
            case "wait": Frames(F(a[1])); break;
            case "click": Pointer(F(a[1]), F(a[2])); Press(KeyCode.Mouse0); Release(KeyCode.Mouse0); break;
            case "hold": Pointer(F(a[1]), F(a[2])); Press(KeyCode.Mouse0); Frames(F(a[3])); Release(KeyCode.Mouse0); break;
            case "key":
                KeyCode k = Enum.Parse<KeyCode>(a[1]);
                Press(k); Release(k);
                break;
            case "type":
                // Takes everything after the word type and turns each literal \b into a backspace
                // character.
                Input.inputString = line.Trim().Substring(4).TrimStart().Replace("\\b", "\b");
                Frame();
                break;
            case "event":
                GameObject animado = UnityEngine.Object.FindObjectOfType<EventAnimator>().gameObject;
                foreach (Component c in animado.GetComponents<Component>())
                    if (a.Length > 2) Engine.Send(c, a[1], int.Parse(a[2])); else Engine.Send(c, a[1]);
                break;
            case "screen": Console.Write(Screen()); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + a[0]); break;
        }
        // Also ends the session when the command itself led the game to request quit.
        return !Application.quitRequested;
    }

    /// <summary>What the last frame showed: GUI texts with their rects, then objects in front of the camera.</summary>
    public static string Screen()
    {
        var lines = new List<string>();
        var shown = new List<(string text, Rect r)>();
        foreach (var (text, r) in GUI.Drawn)
        {
            // A shadowed label is drawn twice, a few pixels apart: show it once.
            if (shown.Any(s => s.text == text && Math.Abs(s.r.x - r.x) <= 12 && Math.Abs(s.r.y - r.y) <= 12)) continue;
            // Only texts not already within 12 px of an equal text are kept.
            shown.Add((text, r));
            lines.Add("text \"" + text.Replace(Environment.NewLine, "\\n") + "\" " + r);
        }
        Camera cam = Camera.main;
        foreach (GameObject g in Engine.Objects)
        {
            TMPro.TextMeshPro tmp = g.GetComponent<TMPro.TextMeshPro>();
            Collider col = g.GetComponent<Collider>();
            // Only active objects with a TextMeshPro or an enabled collider are listed, and only
            // when a main camera exists.
            if (!g.activeInHierarchy || cam == null || (tmp == null && (col == null || !col.enabled))) continue;
            Vector3 p = cam.WorldToScreenPoint(tmp != null ? g.transform.position : col.Center);
            // A point with z ≤ 0 lies behind the camera; points outside the screen rectangle are
            // skipped too.
            if (p.z <= 0 || p.x < 0 || p.x > UnityEngine.Screen.width || p.y < 0 || p.y > UnityEngine.Screen.height) continue;
            // y is flipped back to the top-left origin that commands use.
            lines.Add($"object {g.name} {p.x:0} {UnityEngine.Screen.height - p.y:0}" + (tmp != null ? " \"" + tmp.text + "\"" : ""));
        }
        return string.Join("\n", lines) + "\n";
    }
}
