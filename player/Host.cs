// The host's part of the start: opens a scene, runs frames of 1/60 s, feeds typed input and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    /// <summary>What a finger does when it touches the screen, for scenes whose swipe area asks to be entered.</summary>
    public static Action touchBegan;
    /// <summary>
    /// Holds the names of sticks currently held. The first non-zero Stick call presses a stick and
    /// later ones drag it, until a 0,0 call releases it.
    /// </summary>
    readonly HashSet<string> heldSticks = new HashSet<string>();

    /// <summary>
    /// The engine is reset first, and the random seed is set only when one is given. touchBegan is
    /// static, so it is cleared here, or a previous Host's handler would stay. One frame runs
    /// before the first command.
    /// </summary>
    public Host(string dataFolder, int? seed, string scene)
    {
        Engine.Reset();
        Application.persistentDataPath = System.IO.Path.GetFullPath(dataFolder);
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        Scenes.Register();
        touchBegan = null;
        Engine.LoadNow(scene);
        Engine.Frame();
    }

    public void Wait(float seconds)
    {
        // Frames are seconds times 60, rounded. For example, 0.5 gives 30 frames, and 0.005 rounds
        // to 0 frames.
        for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Engine.Frame();
    }

    /// <summary>Runs one command line; returns what the start itself says.</summary>
    public string Run(string line)
    {
        // A null separator splits on whitespace and empty entries are dropped, so a blank line
        // returns "".
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        // The invariant culture makes "0.5" parse the same under any locale. A missing argument
        // throws on the index, and a bad number throws a FormatException.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "wait": Wait(F(1)); return "";
            case "click": return Click(w[1]);
            // The key is pressed, one frame runs, an optional hold in seconds follows, and then
            // the key is released with no further frame. For example, "key X 1" runs 61 frames.
            case "key": Input.PressKey(w[1]); Engine.Frame(); if (w.Length > 2) Wait(F(2)); Input.ReleaseKeys(); return "";
            case "swipe": Swipe(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)), F(5)); return "";
            case "stick": return Stick(w[1], F(2), F(3));
            case "tilt": Input.gyro.rotationRateUnbiased = new Vector3(F(1), F(2), F(3)); return "";
            // Only "video skip" sets skipNext; any other word, or none, clears it.
            case "video": Advertisement.skipNext = w.Length > 1 && w[1] == "skip"; return "the next video will be " + (Advertisement.skipNext ? "skipped" : "watched");
            case "show": return w.Length > 1 ? ShowObject(w[1]) : Show();
            default: return "unknown command: " + w[0];
        }
    }

    /// <summary>
    /// Returns the first match in Engine.objects order that is not destroyed, is active in the
    /// hierarchy, has the name and passes the has test.
    /// </summary>
    static GameObject Find(string name, Func<GameObject, bool> has) =>
        Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && o.name == name && has(o));

    string Click(string name)
    {
        // The checks run in order: the button exists, is visible, is interactable, and no
        // DontTouch object is found. Only then is onClick invoked and one frame run.
        GameObject go = Find(name, o => o.GetComponent<Button>() != null);
        if (go == null) return $"no button {name} on the screen";
        Button b = go.GetComponent<Button>();
        Image img = go.GetComponent<Image>();
        // OffScreen starts from the parent, so a hiding Animator on the button itself is not
        // consulted.
        if (!b.enabled || img != null && !img.enabled || OffScreen(go.transform.parent)) return $"{name} is hidden: the tap is ignored";
        if (!b.interactable) return $"{name} is not interactable: the tap is ignored";
        if (GameObject.FindGameObjectWithTag("DontTouch") != null) return $"PanelDontTouch is over the buttons: the tap on {name} is ignored";
        b.onClick.Invoke();
        Engine.Frame();
        return "";
    }

    void Swipe(Vector2 from, Vector2 to, float seconds)
    {
        // A swipe takes at least 2 steps. The touch begins, touchBegan runs, then n - 1 steps
        // interpolate toward the end. At i = n - 1 the factor is 1, so the last move lands exactly
        // on the end point before the touch ends. For example, 0.5 s gives n = 30 and 31 frames in
        // all.
        int n = Math.Max(2, (int)Math.Round(seconds * 60));
        Input.SetTouch(from, TouchPhase.Began);
        touchBegan?.Invoke();
        Engine.Frame();
        for (int i = 1; i < n; i++)
        {
            // A zero-length swipe reports Stationary in place of Moved.
            Input.SetTouch(from + (to - from) * (i / (float)(n - 1)), (to - from).magnitude == 0 ? TouchPhase.Stationary : TouchPhase.Moved);
            Engine.Frame();
        }
        Input.SetTouch(to, TouchPhase.Ended);
        Engine.Frame();
    }

    string Stick(string name, float x, float y)
    {
        GameObject go = Find(name, o => o.GetComponent<IDragHandler>() != null);
        if (go == null) return $"no stick {name} on the screen";
        RectTransform rect = (RectTransform)go.transform;
        // The position is the stick's centre plus (x, y) times half its width. For a 200-wide
        // stick, x = 1 gives 100 pixels right of centre.
        PointerEventData e = new PointerEventData { position = (Vector2)rect.position + new Vector2(x, y) * (rect.sizeDelta.x / 2) };
        // A 0,0 call sends pointer-up even for a stick never pressed, and the Remove of an absent
        // name does nothing.
        if (x == 0 && y == 0) { go.GetComponent<IPointerUpHandler>()?.OnPointerUp(e); heldSticks.Remove(name); }
        else if (heldSticks.Add(name)) go.GetComponent<IPointerDownHandler>()?.OnPointerDown(e);
        else go.GetComponent<IDragHandler>().OnDrag(e);
        return "";
    }

    /// <summary>The screen: each active object with a visible Text, Image, Button, Camera, Animator or playing AudioSource.</summary>
    public string Show()
    {
        StringBuilder sb = new StringBuilder("Scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Objects are listed in Engine.objects order. Names ending in "Label" are skipped because
        // Label already puts button text on the button's own line.
        foreach (GameObject go in Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy))
        {
            string state = State(go, false);
            if (state.Length > 0 && !go.name.EndsWith("Label") && !OffScreen(go.transform.parent)) sb.Append("\n" + go.name + state);
        }
        return sb.ToString();
    }

    string ShowObject(string name)
    {
        // An active object with the name is preferred; an inactive one is the fallback, so hidden
        // panels can still be inspected.
        GameObject go = Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy)
            ?? Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name);
        if (go == null) return "no object " + name;
        Transform t = go.transform;
        return $"{go.name} tag={go.tag} active={go.activeInHierarchy} position={t.position} rotation={t.eulerAngles} scale={t.lossyScale}" + State(go, true);
    }

    /// <summary>A panel that its animator keeps out ("Show" or "MenuOn" false) keeps its content off the screen.</summary>
    static bool OffScreen(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            Animator a = t.GetComponent<Animator>();
            if (a != null && (a.parameters.TryGetValue("Show", out object v) || a.parameters.TryGetValue("MenuOn", out v)) && !(bool)v) return true;
        }
        return false;
    }

    static string Label(Button b)
    {
        Text label = b.GetComponentInChildren<Text>();
        // The label is shown, quoted, only when a child Text exists, is enabled and is not empty.
        return label != null && label.enabled && label.text.Length > 0 ? $" \"{label.text}\"" : "";
    }

    /// <summary>
    /// With whole false, only visible parts are listed and Animators always are. With whole true,
    /// hidden parts are marked "(hidden)", and renderers, rigidbodies, raw images and scripts are
    /// added.
    /// </summary>
    static string State(GameObject go, bool whole)
    {
        StringBuilder s = new StringBuilder();
        foreach (Component c in go.components)
            switch (c)
            {
                // Newlines are escaped so each object stays on one output line.
                case Text t when t.enabled || whole: s.Append($" | Text \"{t.text.Replace("\n", "\\n")}\"" + (t.enabled ? "" : " (hidden)")); break;
                case Image i when i.enabled || whole:
                    // The colour is added only when it is not white, and the fill only when it is
                    // below 1.
                    s.Append($" | Image {i.sprite?.name ?? "none"}" + (i.color == Color.white ? "" : " " + i.color) + (i.fillAmount < 1 ? $" fill {i.fillAmount:0.##}" : "") + (i.enabled ? "" : " (hidden)")); break;
                case Button b when b.enabled || whole: s.Append(" | Button" + Label(b) + (b.interactable ? "" : " (not interactable)") + (b.enabled ? "" : " (hidden)")); break;
                case Camera cam when cam.enabled || whole: s.Append(" | Camera" + (cam.enabled ? " on" : " off")); break;
                case Animator a: s.Append(" | Animator " + string.Join(" ", a.parameters.Select(p => p.Key + "=" + p.Value))); break;
                case AudioSource au when au.isPlaying || whole: s.Append($" | Audio {au.clip?.name}" + (au.isPlaying ? " playing" : " stopped")); break;
                case RawImage r when whole: s.Append(" | RawImage " + (r.texture == null ? "none" : $"{r.texture.width}x{r.texture.height}")); break;
                case Renderer r when whole: s.Append($" | Renderer {(r.enabled ? "on" : "off")} {r.sharedMaterial.color}"); break;
                case Rigidbody rb when whole: s.Append($" | Rigidbody velocity={rb.velocity} gravity={rb.useGravity} kinematic={rb.isKinematic}"); break;
                case MonoBehaviour m when whole: s.Append(" | " + m.GetType().Name + (m.enabled ? "" : " (disabled)")); break;
            }
        return s.ToString();
    }
}
