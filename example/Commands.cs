// The typed commands, one a line; a frame runs after each (wait runs its own frames; show and mistakes run none):
//   wait SECONDS · key KEYCODE · axis NAME VALUE · mouse X Y · click [BUTTON] · press PATH · call PATH METHOD [ARG]
//   · show PATH · scene NAME.  PATH is names from the scene root joined by '/'. Blank lines and # lines are skipped.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Run handles one typed line: it splits the line into words, Do carries out the command and says
/// whether a frame should follow, and Run then runs that frame.
/// </summary>
public static class Commands
{
    const string Usage = "commands: wait SECONDS, key KEYCODE, axis NAME VALUE, mouse X Y, click [BUTTON], press PATH, call PATH METHOD [ARG], show PATH, scene NAME";

    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        // A null separator splits on any whitespace and RemoveEmptyEntries drops the gaps, so
        // "mouse  3   4" gives the three words mouse, 3 and 4.
        var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        bool frame;
        // A missing argument shows up as IndexOutOfRangeException ("wait" alone reads a[1]), and a
        // bad number as FormatException or OverflowException; these print the usage and run no
        // frame, while any other exception leaves Run.
        try { frame = Do(a); }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
            Host.Print($"Bad command: {line} ({Usage})");
            return;
        }
        if (frame) Host.Frame();
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // Does the command; true when a frame must run after it.
    static bool Do(string[] a)
    {
        GameObject g;
        switch (a[0])
        {
            case "wait":
                Host.Wait(F(a[1]));
                return false;
            case "key":
                // A lone digit such as 5 becomes Alpha5, the KeyCode name of the top-row digit
                // key.
                var name = a[1].Length == 1 && char.IsDigit(a[1][0]) ? "Alpha" + a[1] : a[1];
                // Enum.TryParse also accepts numbers, so "97" would parse; IsDefined drops numbers
                // with no member and the digit test drops the rest, so only key names get through,
                // matched without regard to case.
                if (!Enum.TryParse(name, true, out KeyCode key) || !Enum.IsDefined(key) || char.IsDigit(name[0]))
                {
                    Host.Print($"Unknown key: {a[1]}");
                    return false;
                }
                Input.SetKeyDown(key);
                return true;
            case "axis":
                Input.SetAxisRaw(a[1], F(a[2]));
                return true;
            case "mouse":
                Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0);
                return true;
            case "click":
                // Press, one frame, release, then the frame Run adds: a click spans two frames,
                // the first seeing the button down and the second seeing it up.
                int button = a.Length > 1 ? int.Parse(a[1], CultureInfo.InvariantCulture) : 0;
                Input.SetMouseButtonDown(button);
                Host.Frame();
                Input.SetMouseButtonUp(button);
                return true;
            case "press":
                if ((g = Find(a[1])) == null) return false;
                var b = g.GetComponent<Button>();
                if (b == null) { Host.Print($"No button at {a[1]}"); return false; }
                // An inactive object or a disabled Button is refused here, and no frame follows.
                if (!g.activeInHierarchy || !b.enabled) { Host.Print($"Button {a[1]} is not active"); return false; }
                // A listener's exception goes to Host.Report instead of leaving Run, and the frame
                // still follows.
                try { b.onClick.Invoke(); } catch (Exception e) { Host.Report(e); }
                return true;
            case "call":
                if ((g = Find(a[1])) == null) return false;
                // Words from the fourth on are rejoined with single spaces into one string
                // argument, so "call A/B Say hi  there" sends Say with "hi there".
                if (a.Length > 3) g.SendMessage(a[2], string.Join(" ", a.Skip(3)));
                else g.SendMessage(a[2]);
                return true;
            case "show":
                if ((g = Find(a[1])) != null) Show(g);
                return false;
            case "scene":
                if (!Scenes.Builders.ContainsKey(a[1])) { Host.Print($"Unknown scene '{a[1]}'. Known scenes: {Scenes.Known}"); return false; }
                Scenes.Load(a[1]);
                return true;
            default:
                Host.Print($"Unknown command: {a[0]} ({Usage})");
                return false;
        }
    }

    /// <summary>
    /// Prints the path when nothing is found, so callers only test for null.
    /// </summary>
    static GameObject Find(string path)
    {
        var g = Host.Find(path);
        if (g == null) Host.Print($"Unknown path: {path}");
        return g;
    }

    static string B(bool v) => v ? "yes" : "no";

    // What the player would see or hear of the object, a few lines.
    static void Show(GameObject g)
    {
        var t = g.transform;
        var where = $"position {t.position}, rotation {t.eulerAngles}" + (t is RectTransform r ? $", size {r.sizeDelta}" : "");
        Host.Print($"{Host.PathOf(g)}: active {B(g.activeSelf)}, in hierarchy {B(g.activeInHierarchy)}, {where}");
        // Newlines in the text are escaped so each shown item stays on one output line.
        if (g.GetComponent<Text>() is Text text && text != null) Host.Print($"  text: {text.text.Replace("\n", "\\n")}");
        if (g.GetComponent<Image>() is Image i && i != null)
            Host.Print($"  image: sprite {(i.sprite ? i.sprite.name : "(none)")}, color {i.color}, fill {i.fillAmount:0.###}, raycast {B(i.raycastTarget)}");
        if (g.GetComponent<Animator>() is Animator an && an != null)
            Host.Print($"  animator: state {an.CurrentState ?? "(none)"}, enabled {B(an.enabled)}" + string.Concat(an.Bools.Select(kv => $", {kv.Key} {B(kv.Value)}")));
        if (g.GetComponent<AudioSource>() is AudioSource s && s != null)
            Host.Print($"  audio: clip {(s.clip ? s.clip.name : "(none)")}, playing {B(s.isPlaying)}, volume {s.volume:0.##}, mute {B(s.mute)}, loop {B(s.loop)}");
        // Only direct children are listed, by name, with those whose own active flag is off
        // marked.
        var kids = Enumerable.Range(0, t.childCount).Select(k => t.GetChild(k).name + (t.GetChild(k).gameObject.activeSelf ? "" : " (inactive)"));
        if (t.childCount > 0) Host.Print($"  children: {string.Join(", ", kids)}");
    }
}
