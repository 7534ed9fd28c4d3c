// The start: does the engine's part of starting the game, then takes a player's commands a line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Feeds each input line to Execute and prints non-empty answers until quit runs or input ends.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        var host = new GameHost();
        // Start must run before any command, so the managers and MainStatus exist when commands
        // look for windows.
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string answer = host.Execute(line);
            if (answer.Length > 0)
            {
                Console.WriteLine(answer);
            }
            // Only quit sets HasQuit; returning here skips the quit below, so focus loss and quit
            // are not sent twice.
            if (host.HasQuit)
            {
                return;
            }
        }
        // Input ended without quit: quit still runs, so the game still gets focus off and quit.
        host.Execute("quit");
    }
}

/// <summary>
/// The scene, the game's start and the player's commands.
/// </summary>
public class GameHost
{
    public bool HasQuit { get; private set; }

    /// <summary>
    /// The engine's start: the scene, the main status and the first focus.
    /// </summary>
    public void Start()
    {
        // ApplicationManager's Update ticks Timer, then AnimSystem, then the update event.
        new GameObject("ApplicationManager").AddComponent<ApplicationManager>();
        new GameObject("AudioAvoidManager").AddComponent<AudioAvoidManager>();
        // Exits any current status, then creates MainStatus and calls its OnEnterStatus.
        ApplicationStatusManager.EnterStatus<MainStatus>();
        EngineLoop.SendFocus(true);
    }

    /// <summary>
    /// Answers empty on success, else a message. A guarded case that fails its when clause falls to
    /// unknown command: "click" alone gives "unknown command: click".
    /// </summary>
    public string Execute(string line)
    {
        var words = Split(line);
        // A blank line, a line of only spaces, or an empty "" gives no words.
        if (words.Count == 0)
        {
            return "";
        }
        switch (words[0])
        {
            case "show":
                // show alone lists the open windows' names, oldest first, one per line; show PATH
                // ignores any further words.
                return words.Count == 1 ? string.Join("\n", UIManager.OpenWindows.Select(w => w.name)) : Show(words[1]);
            case "click" when words.Count >= 2:
                // click PATH [METHOD]: the optional third word names a method called on the
                // nearest UIBase at or above the element.
                return Act(words[1], words.ElementAtOrDefault(2), element => element.GetComponent<Button>().onClick.Invoke());
            case "set" when words.Count >= 3:
                // set PATH VALUE [METHOD]: set A/B 0.5 moves a slider to 0.5, set A/C true turns a
                // toggle on.
                return Act(words[1], words.ElementAtOrDefault(3), element => Set(element, words[2]));
            case "wait" when words.Count == 2:
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "focus" when words.Count == 2 && (words[1] == "on" || words[1] == "off"):
                EngineLoop.SendFocus(words[1] == "on");
                return "";
            case "quit":
                EngineLoop.SendFocus(false);
                EngineLoop.SendQuit();
                HasQuit = true;
                return "";
        }
        return "unknown command: " + line;
    }

    /// <summary>
    /// Runs frames of 1 / Application.targetFrameRate seconds.
    /// </summary>
    public void Wait(float seconds)
    {
        float dt = 1f / Application.targetFrameRate;
        // Rounds to whole frames: at 60 frames a second, wait 1 runs 60 frames, wait 0.02 runs
        // Round(1.2) = 1, wait 0.005 runs none.
        int frames = (int)Math.Round(seconds / dt);
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Frame(dt);
        }
    }

    string Act(string path, string method, Action<GameObject> action)
    {
        var element = Find(path);
        if (element == null)
        {
            return "not found: " + path;
        }
        // False when the element or any parent is switched off, so an element on a hidden panel is
        // refused.
        if (!element.activeInHierarchy)
        {
            return "not active: " + path;
        }
        action(element);
        if (method != null)
        {
            // The view's wiring: the method of the element's UI that the prefab would call.
            var ui = Owner(element.transform);
            // Found by name among public and non-public instance methods, and invoked with no
            // arguments after the action has run.
            ui.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(ui, null);
        }
        return "";
    }

    /// <summary>
    /// A Toggle takes true or false, with case ignored by bool.Parse; any other element is treated
    /// as a Slider and gets an invariant-culture number.
    /// </summary>
    static void Set(GameObject element, string value)
    {
        var toggle = element.Find<Toggle>();
        if (toggle)
        {
            toggle.isOn = bool.Parse(value);
        }
        else
        {
            element.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Starts at the element itself, so an item made by CreateItem answers before its window; null
    /// when no UIBase is met.
    /// </summary>
    static UIBase Owner(Transform transform)
    {
        for (var t = transform; t != null; t = t.parent)
        {
            var ui = t.gameObject.Find<UIBase>();
            if (ui)
            {
                return ui;
            }
        }
        return null;
    }

    /// <summary>
    /// Names joined by '/': an open window, then each name looked for below the last, depth first;
    /// name#n takes the (n+1)th match.
    /// </summary>
    public GameObject Find(string path)
    {
        var names = path.Split('/');
        // Only an open window starts a path; of two windows with one name, the newest wins. No
        // match leaves null, which ends the loop.
        var current = UIManager.OpenWindows.LastOrDefault(w => w.name == names[0])?.gameObject;
        for (int i = 1; i < names.Length && current != null; i++)
        {
            string name = names[i];
            int skip = 0;
            // "Item#2" gives mark 4 and skip 2, so the name becomes "Item" and its third match is
            // taken. A leading '#' or a non-numeric suffix stays in the name.
            int mark = name.LastIndexOf('#');
            if (mark > 0 && int.TryParse(name.Substring(mark + 1), out skip))
            {
                name = name.Substring(0, mark);
            }
            // Searches the whole subtree, inactive objects included; fewer than skip + 1 matches
            // gives null.
            current = Below(current.transform).Where(t => t.gameObject.name == name).Skip(skip).FirstOrDefault()?.gameObject;
        }
        return current;
    }

    /// <summary>
    /// Yields lazily, depth first, each object before its children and siblings in index order:
    /// this is the order #n counts in.
    /// </summary>
    static IEnumerable<Transform> Below(Transform transform)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            yield return child;
            foreach (var grandChild in Below(child))
            {
                yield return grandChild;
            }
        }
    }

    /// <summary>
    /// The window's active elements, items indented under their parent.
    /// </summary>
    string Show(string window)
    {
        var root = Find(window);
        if (root == null)
        {
            return "not open: " + window;
        }
        var lines = new List<string>();
        Describe(root.transform, 0, lines);
        return string.Join("\n", lines);
    }

    static void Describe(Transform transform, int depth, List<string> lines)
    {
        var go = transform.gameObject;
        // activeSelf, not activeInHierarchy: returning here skips the subtree too, so a
        // switched-off object's children are never listed.
        if (!go.activeSelf)
        {
            return;
        }
        var line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
        var text = go.Find<Text>();
        if (text)
        {
            // Line breaks become \n, so each object stays on one line.
            line.Append(": \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        }
        var slider = go.Find<Slider>();
        if (slider)
        {
            line.Append(" slider=").Append(slider.value.ToString(CultureInfo.InvariantCulture));
        }
        var toggle = go.Find<Toggle>();
        if (toggle)
        {
            line.Append(" toggle=").Append(toggle.isOn ? "true" : "false");
        }
        var image = go.Find<Image>();
        if (image && image.sprite)
        {
            line.Append(" sprite=").Append(image.sprite.name);
        }
        lines.Add(line.ToString());
        for (int i = 0; i < transform.childCount; i++)
        {
            Describe(transform.GetChild(i), depth + 1, lines);
        }
    }

    /// <summary>
    /// Only spaces outside double quotes split; quote marks toggle quoting and are dropped. set A
    /// "two words" gives [set, A, two words].
    /// </summary>
    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false;
        foreach (char c in line.Trim())
        {
            if (c == '"')
            {
                quoted = !quoted;
            }
            else if (c == ' ' && !quoted)
            {
                // Runs of spaces make no empty words.
                if (word.Length > 0)
                {
                    words.Add(word.ToString());
                    word.Clear();
                }
            }
            else
            {
                word.Append(c);
            }
        }
        if (word.Length > 0)
        {
            words.Add(word.ToString());
        }
        return words;
    }
}
