// The host's part, as Unity's player does it: starts at level 0, runs frames on the player's input, typed one
// command a line on standard input, and prints what the screen shows after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    const string Commands = "commands: right S, left S, up S, down S, wait S (seconds), press Space|X|Z, click NAME";
    /// <summary>
    /// Each movement command holds one axis at the given value on every frame it runs; wait sets
    /// neither Horizontal nor Vertical, so both read 0 during its frames.
    /// </summary>
    static readonly Dictionary<string, (string axis, float value)> holds = new Dictionary<string, (string, float)>
    {
        ["right"] = ("Horizontal", 1), ["left"] = ("Horizontal", -1), ["up"] = ("Vertical", 1), ["down"] = ("Vertical", -1), ["wait"] = ("", 0),
    };
    /// <summary>
    /// Objects active in the hierarchy when Screen last ran, and the level-load count at that
    /// moment; Screen compares them with the current state to report what disappeared.
    /// </summary>
    static List<GameObject> seen = new List<GameObject>();
    static int seenLoads;

    public static void Main(string[] args)
    {
        Scenes.Register(args.Contains("teste"));
        // LoadLevel only records the level; the Frame below builds it and, seeing the load count
        // change, runs its first frame too, so the first screen already shows the level.
        Application.LoadLevel(0);
        Frame();
        Console.WriteLine(Screen());
        // Stops at the end of input or once a command makes the game quit; a null from Run means
        // the command was played, so the screen is printed.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line) ?? Screen());
    }

    // Plays one command; returns what to say instead of the screen when it is not one that can be played.
    public static string Run(string line)
    {
        // At most two parts, the command word and the rest, so a button name may contain spaces;
        // an empty line gives an empty command and the usage text.
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        // The duration is read with the invariant culture, so 0.5 parses the same on any locale; a
        // duration that fails to parse falls through to the usage text.
        if (holds.TryGetValue(words[0], out var hold) && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            // The frame count is the duration over the frame time, rounded: with 0.02 s frames,
            // right 1.5 runs 75 frames, and zero or a negative duration runs none.
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Engine.quit; i++)
            {
                Input.axes[hold.axis] = hold.value;
                Frame();
            }
            // Cleared after the loop, so the next command starts with no axis held.
            Input.axes.Clear();
        }
        else if (words[0] == "press" && Enum.TryParse<KeyCode>(rest, true, out var key) && Enum.IsDefined(key))
        {
            Input.keysDown.Add(key);
            Frame();
        }
        else if (words[0] == "click" && rest != "")
        {
            // The search includes inactive buttons, so a hidden one is reported as not shown; when
            // names repeat, only the first found counts.
            var button = Resources.FindObjectsOfTypeAll<Button>().FirstOrDefault(b => b.name == rest);
            if (button == null || !button.gameObject.activeInHierarchy) return rest + " is not shown";
            if (!button.enabled) return rest + " is disabled";
            button.onClick.Invoke();
            Frame();
        }
        else return Commands;
        return null;
    }

    // One frame; after a level load, the new level's first frame too, so that the screen shows it started.
    static void Frame()
    {
        int loads = Engine.loads;
        Engine.Frame();
        if (Engine.loads != loads) Engine.Frame();
    }

    public static string Screen()
    {
        var all = Resources.FindObjectsOfTypeAll<GameObject>();
        GameObject Named(string name) => all.FirstOrDefault(g => g.name == name);
        var screen = new List<string> { $"[{Application.loadedLevelName} t={Time.time:F2}]" };
        var player = all.FirstOrDefault(g => g.tag == "Player");
        if (player != null)
        {
            var animator = player.activeInHierarchy ? player.GetComponentInChildren<Animator>() : null;
            bool shown = player.activeInHierarchy && player.GetComponentInChildren<Renderer>().active;
            screen[0] += $" player {(Vector2)player.transform.position} {(shown ? "shown" : "hidden")}"
                + (animator ? $" Player={animator.GetInteger("Player")}" : "") + (player.transform.parent ? " on " + player.transform.parent.name : "");
            string Icon(string name) => Named(name).GetComponent<Image>().color.Equals(Color.gray) ? "grey" : "lit";
            screen.Add($"coins {Named("Coins").GetComponent<Text>().text} credits {Named("Credits").GetComponent<Text>().text} "
                + $"hearts {all.Count(g => g.name.StartsWith("Life0") && g.activeSelf)} shot {Icon("image_shot")} bomb {Icon("image_bomb")}");
            if (player.GetComponent<PlayerOrnitorrincoBehaviour>())
                screen.Add($"test player: coins {PlayerOrnitorrincoBehaviour.Coins} credits {PlayerOrnitorrincoBehaviour.Credits} lives {PlayerOrnitorrincoBehaviour.Life}");
        }
        var title = Named("Ornitorrinco");
        if (title && title.GetComponent<NewBehaviourScript>())
            screen.Add($"title character Walk={title.GetComponent<Animator>().GetInteger("Walk")}");
        if (Camera.main) screen.Add($"camera {(Vector2)Camera.main.transform.position}");

        var events = new List<string>();
        // Repeats are grouped in order of first play: jump, jump, coin prints as jump x2, coin.
        if (Engine.sounds.Count > 0)
            events.Add("sounds: " + string.Join(", ", Engine.sounds.GroupBy(s => s).Select(s => s.Count() > 1 ? $"{s.Key} x{s.Count()}" : s.Key)));
        Engine.sounds.Clear();
        // Only reported when no level has loaded since the last screen, so a level change does not
        // list the whole old level; a child hidden only through its parent is not listed. The
        // query is lazy and must run before seen is replaced below.
        var gone = seen.Where(g => seenLoads == Engine.loads && (!g || !g.activeSelf)).Select(g => g.name + (g ? " hidden" : " destroyed"));
        if (gone.Any()) events.Add("gone: " + string.Join(", ", gone));
        seen = Engine.objects.Where(g => g.activeInHierarchy).ToList();
        seenLoads = Engine.loads;
        var speech = all.FirstOrDefault(g => g.GetComponent<TextAnimated>() && g.activeInHierarchy);
        if (speech) events.Add($"owl's balloon: \"{speech.GetComponent<Text>().text}\"");
        if (all.Any(g => g.tag == "GameOver" && g.activeInHierarchy)) events.Add("GAME OVER");
        var buttons = Resources.FindObjectsOfTypeAll<Button>().Where(b => b.gameObject.activeInHierarchy).Select(b => b.name + (b.enabled ? "" : " (disabled)"));
        if (buttons.Any()) events.Add("buttons: " + string.Join(", ", buttons));
        if (Engine.quit) events.Add("the game has quit");
        return string.Join(" | ", screen) + (events.Count > 0 ? Environment.NewLine + "  " + string.Join(" | ", events) : "");
    }
}
