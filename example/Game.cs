// The host's driver: starts the scene, runs the frames and turns typed commands into taps, drags,
// text and keys, then prints what the screen shows. Program.cs and the tests both go through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Game drives a scene that Scene.Build puts into Host. Show reads the screen back as text lines,
/// and the input methods act only on what Show would list as tappable.
/// </summary>
public class Game
{
    /// <summary>
    /// Each frame advances the host by this fixed step, so one second of waiting is 60 frames.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public bool Quit => Host.QuitRequested;

    public Game()
    {
        // Build runs before Boot, so the host boots with every object and link already in place.
        // One frame is then stepped before the first command is read.
        Scene.Build();
        Host.Boot();
        Frames(1);
    }

    public void Frames(int n)
    {
        // The loop stops early once the host reports a quit, so no frames run after an escape that
        // ends the game.
        for (int i = 0; i < n && !Host.QuitRequested; i++) Host.Step(FrameTime);
    }

    /// <summary>
    /// The frame count is rounded up, so a short wait still runs a frame: 0.01 seconds is 0.6
    /// frames, which becomes 1. A zero or negative wait gives no frames.
    /// </summary>
    public void Wait(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime));

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public string Run(string line)
    {
        // Runs of spaces count as one separator, so "tap  Level1   2" splits into three parts. A
        // blank line gives no parts and prints nothing.
        string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "";
        // Numbers are parsed with the invariant culture, so "0.5" reads the same on any locale. A
        // missing or malformed argument throws from the indexing or parsing, and Run does not
        // catch it.
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        switch (a[0])
        {
            case "show": return Show();
            case "wait": Wait(F(1)); return "";
            // The optional count is 1-based among the tappable buttons with that name, so "tap
            // Level1" is the same as "tap Level1 1".
            case "tap": return Tap(a[1], a.Length > 2 ? int.Parse(a[2]) : 1);
            case "drag": Drag(new Vector2(F(1), F(2)), new Vector2(F(3), F(4))); return "";
            // The words after the field name are joined back with single spaces, so repeated
            // spaces in the typed text collapse to one.
            case "type": return Type(a[1], string.Join(" ", a.Skip(2)));
            case "key":
                if (a[1] != "escape") return "unknown key " + a[1] + "\n";
                Host.PressKey(KeyCode.Escape);
                // A single frame lets the key press take effect. "quit" is printed only if that
                // frame ended with the host asking to quit.
                Frames(1);
                return Quit ? "quit\n" : "";
            default: return "unknown command " + a[0] + "\n";
        }
    }

    // ---- what the screen shows ----

    static IEnumerable<GameObject> Walk(GameObject go)
    {
        // The walk is pre-order depth-first, with children in transform order. That order decides
        // the order of lines in Show and which target wins ties in Hit.
        yield return go;
        foreach (Transform child in go.transform)
            foreach (var g in Walk(child.gameObject)) yield return g;
    }

    /// <summary>
    /// The walk starts from each parentless object the host holds. activeInHierarchy drops any
    /// object with an inactive ancestor, so deactivating a parent hides its whole subtree.
    /// </summary>
    static List<GameObject> Drawn() =>
        Host.Objects.Where(o => o.transform.parent == null).SelectMany(Walk).Where(o => o.activeInHierarchy).ToList();

    /// <summary>
    /// The nearest Canvas at or above the object gives its order. An object with no Canvas above it
    /// counts as 0. Visible treats any negative order as not shown.
    /// </summary>
    static int Order(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            var c = t.GetComponent<Canvas>();
            if (c != null) return c.sortingOrder;
        }
        return 0;
    }

    static float Alpha(GameObject go)
    {
        // The object's own Graphic alpha, or 1 when it has none, is multiplied by the alpha of
        // each CanvasGroup up the chain. For example, a text at alpha 1 under a group at 0.5
        // inside a group at 0.2 comes out at 0.1.
        float a = go.GetComponent<Graphic>() is Graphic g ? g.color.a : 1;
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup cg) a *= cg.alpha;
        return a;
    }

    static bool Raycasts(GameObject go)
    {
        // Any CanvasGroup on the way up that blocks no raycasts, or is not interactable, makes the
        // object untappable.
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup cg && (!cg.blocksRaycasts || !cg.interactable)) return false;
        return true;
    }

    public static Vector2 ScreenPoint(GameObject go)
    {
        Vector3 p = go.transform.position;
        // The orthographic camera shows 2 × orthographicSize world units over Screen.height
        // pixels, so unit is pixels per world unit. Only the camera's size enters here, not its
        // position. With a 1080 × 1920 screen and size 960, unit is 1, so world (0, -860) maps to
        // pixel (540, 100).
        float unit = Screen.height / (2 * Camera.main.orthographicSize);
        return new Vector2(p.x * unit + Screen.width / 2f, p.y * unit + Screen.height / 2f);
    }

    static Rect ScreenRect(GameObject go)
    {
        var rt = go.GetComponent<RectTransform>();
        Vector3 s = rt.lossyScale;
        Vector2 c = ScreenPoint(go);
        Rect r = rt.rect;
        float unit = Screen.height / (2 * Camera.main.orthographicSize);
        // rect.x and rect.y give the lower-left corner relative to the pivot, scaled by lossyScale
        // and unit. A negative scale yields a negative width or height, which Hit handles with Min
        // and Max and Visible with Abs. A zero scale yields zero size, which Visible rejects.
        return new Rect(c.x + r.x * s.x * unit, c.y + r.y * s.y * unit, r.width * s.x * unit, r.height * s.y * unit);
    }

    static bool Visible(GameObject go)
    {
        // An object is visible only if its canvas order is at least 0, its combined alpha is at
        // least 0.05, it is at least 2 pixels each way, and its position point lies on the screen.
        // A rect that hangs partly off-screen still passes if its point is on-screen.
        if (Order(go) < 0 || Alpha(go) < 0.05f) return false;
        var r = ScreenRect(go);
        if (Math.Abs(r.width) < 2 || Math.Abs(r.height) < 2) return false;
        var p = ScreenPoint(go);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    /// <summary>The button a tap at this point reaches: the top-most visible raycast target there.</summary>
    static Button Hit(Vector2 p, List<(GameObject go, Rect r, int order)> targets)
    {
        GameObject top = null;
        int topOrder = int.MinValue;
        foreach (var (go, r, order) in targets)
        {
            // The bounds are normalised with Min and Max so that rects with a negative width or
            // height still test correctly.
            if (p.x < Math.Min(r.x, r.x + r.width) || p.x > Math.Max(r.x, r.x + r.width) ||
                p.y < Math.Min(r.y, r.y + r.height) || p.y > Math.Max(r.y, r.y + r.height)) continue;
            // Using >= means that among equal orders the later-drawn target wins, so a child beats
            // its parent and a later sibling beats an earlier one.
            if (order >= topOrder) { top = go; topOrder = order; }
        }
        // The search climbs from the top target to the nearest Button, so a hit on a button's
        // child graphic still counts as that button. If no target covers the point, top is null
        // and the result is null.
        for (Transform t = top?.transform; t != null; t = t.parent)
            if (t.GetComponent<Button>() is Button b) return b;
        return null;
    }

    static List<Button> Tappable(List<GameObject> drawn)
    {
        // Tap targets are graphics with raycastTarget on, not blocked by a CanvasGroup, and
        // visible. Each target's rect and order are computed once per call.
        var targets = drawn.Where(go => go.GetComponent<Graphic>() is Graphic g && g.raycastTarget && Raycasts(go) && Visible(go))
            .Select(go => (go, ScreenRect(go), Order(go))).ToList();
        // A button is listed only if a tap at its own centre would reach it. A button covered by a
        // higher-order canvas, or by a later-drawn target of equal order, is left out even though
        // it is visible.
        return drawn.Select(o => o.GetComponent<Button>())
            .Where(b => b != null && b.interactable && Visible(b.gameObject) && Hit(ScreenPoint(b.gameObject), targets) == b)
            .ToList();
    }

    static string At(GameObject go)
    {
        var p = ScreenPoint(go);
        // The position is rounded to whole pixels with invariant formatting, for example
        // "540,100".
        return string.Format(CultureInfo.InvariantCulture, "{0:0},{1:0}", p.x, p.y);
    }

    // Images that mark a state rather than hold a text.
    static readonly HashSet<string> Marks = new HashSet<string> { "ImageNew", "ImageCurrent", "ImageLock", "ImageCanRemove", "ImageGiftOpen", "ImageComplete", "ImagePromoBadge", "Cloud1", "Cloud2" };

    public string Show()
    {
        var sb = new StringBuilder();
        var drawn = Drawn();
        // Line breaks inside a text are written as \n, so each entry stays on one output line.
        foreach (var go in drawn)
        {
            var text = go.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text) && Visible(go))
                sb.Append("text \"").Append(text.text.Replace("\n", "\\n")).Append("\" at ").Append(At(go)).Append('\n');
        }
        // An image prints as a mark if its object name is in Marks or its sprite is named
        // "TileRed". The mark line uses the object name only when that name is in Marks.
        foreach (var go in drawn)
            if (go.GetComponent<Image>() is Image image && (Marks.Contains(go.name) || image.sprite?.name == "TileRed") && Visible(go))
                sb.Append("mark ").Append(Marks.Contains(go.name) ? go.name : "TileRed").Append(" at ").Append(At(go)).Append('\n');
        // An entry containing a space prints as an animation; any other entry prints as a sound.
        foreach (var played in Host.TakeHeard())
            sb.Append(played.Contains(' ') ? "animation " : "sound ").Append(played).Append('\n');
        foreach (var b in Tappable(drawn))
            sb.Append("button ").Append(b.gameObject.name).Append(" at ").Append(At(b.gameObject)).Append('\n');
        return sb.ToString();
    }

    // ---- input ----

    string Tap(string name, int nth)
    {
        // nth counts only among tappable buttons with this name. An nth of 0 or below skips
        // nothing and takes the first one.
        var button = Tappable(Drawn()).Where(b => b.gameObject.name == name).Skip(nth - 1).FirstOrDefault();
        if (button == null) return "no button " + name + " to tap\n";
        var trigger = button.GetComponent<EventTrigger>();
        // The press sequence is pointer-down triggers, then click listeners, then pointer-up
        // triggers, then one frame. The calls are made directly, so no event-system raycast runs;
        // Tappable has already decided reachability.
        Fire(trigger, EventTriggerType.PointerDown);
        button.onClick.Invoke();
        Fire(trigger, EventTriggerType.PointerUp);
        Frames(1);
        return "";
    }

    static void Fire(EventTrigger trigger, EventTriggerType type)
    {
        // A button without an EventTrigger simply skips the pointer events.
        if (trigger == null) return;
        foreach (var e in trigger.triggers.Where(e => e.eventID == type)) e.callback.Invoke(new BaseEventData());
    }

    void Drag(Vector2 from, Vector2 to)
    {
        const int steps = 8;
        Host.SetTouch(from, TouchPhase.Began);
        Frames(1);
        // The drag makes eight evenly spaced Moved steps, and the last one lands exactly on the
        // end point. For example, from (0,0) to (80,0) the touch moves to 10, 20, …, 80, each in
        // its own frame.
        for (int i = 1; i <= steps; i++)
        {
            Host.SetTouch(from + (to - from) * (i / (float)steps), TouchPhase.Moved);
            Frames(1);
        }
        Host.SetTouch(to, TouchPhase.Ended);
        Frames(1);
        // A further frame follows the Ended frame, so a drag takes 11 frames in all.
        Frames(1);
    }

    string Type(string name, string text)
    {
        // The field is the first drawn InputField with that object name. Setting text and then
        // firing onEndEdit stands in for a finished edit.
        var field = Drawn().Select(o => o.GetComponent<InputField>()).FirstOrDefault(f => f != null && f.gameObject.name == name);
        if (field == null) return "no input field " + name + "\n";
        field.text = text;
        field.onEndEdit.Invoke(text);
        Frames(1);
        return "";
    }
}
