// The start: plays the engine host's part. Builds scene 0 and each level's scene from the game's
// classes, runs one 0.1 s frame a line of standard input and prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Builds the objects of a scene as a loaded scene would have them; audio is the AudioSource of the
/// scene built last, which Report reads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Item count per level, indexed by level - 1: level 2 has 23 items.
    /// </summary>
    static readonly int[] totals = { 28, 23, 27, 29, 26 };
    public static AudioSource audio;

    /// <summary>
    /// A new GameObject adds itself to Engine.objects, so each object made here is live at once;
    /// inactive ones are skipped by frames and hit tests.
    /// </summary>
    static GameObject Make(string name, float x, float y, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        return o;
    }

    /// <summary>Items on the left, their outlines on the right, scrollers below, none overlapping.</summary>
    public static void Build(int level)
    {
        var app = Make("AppController", 0, 0);
        audio = app.AddComponent<AudioSource>();
        app.AddComponent<AppController>();
        Make("Camera", 0, 0).AddComponent<Camera>();
        if (level == 0)
        {
            Make("ExitButton", 0, 0).AddComponent<ExitButton>();
            Make("Loading", 0, 0).AddComponent<Loading>();
            return;
        }
        var status = Make("GameStatus", 0, 0).AddComponent<GameStatus>();
        status.lvlNumber = level;
        // Seven to a row, 1.1 apart: item 8 is column 1, row 1, at (-6.4, 2.9) and its outline at
        // (2.0, 2.9); items stay left of x = -0.9, outlines right of 0.9.
        for (int i = 0; i < totals[level - 1]; i++)
        {
            // Outlines start hidden and get no Collider2D, so a touch never hits one.
            var outline = Make("Outline" + i, 0.9f + 1.1f * (i % 7), 4 - 1.1f * (i / 7), false);
            outline.AddComponent<SpriteRenderer>();
            var item = Make("Item" + i, -7.5f + 1.1f * (i % 7), 4 - 1.1f * (i / 7));
            item.AddComponent<Collider2D>();
            item.AddComponent<SpriteRenderer>();
            item.AddComponent<DragToActualPlace>().ObjectToCollide = outline;
        }
        status.ScrollObjects = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Scrollers at x = -1.1, 0 and 1.1, below the lowest row of items.
            status.ScrollObjects[i] = Make("Scroller" + i, 1.1f * (i - 1), -4);
            status.ScrollObjects[i].AddComponent<Collider2D>();
            status.ScrollObjects[i].AddComponent<DragScrollerItems>();
        }
        status.timer = Make("Timer", 0.45f, 0.23f);
        status.Score = Make("Score", 0.1f, 0.9f);
        status.Score.AddComponent<GUIText>();
        status.congrates = Make("Congrates", 0, -2.3f, false);
        status.congrates.AddComponent<Collider2D>();
        var button = status.congrates.AddComponent<Congrates>();
        button.btnType = 1;
        // After level 5 this wraps to 1.
        button.lvlNumber = level % 5 + 1;
    }
}

public static class Program
{
    /// <summary>
    /// Last line printed for each object, so Report prints only new or changed objects.
    /// </summary>
    static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
    /// <summary>
    /// Last values printed; level starts at 0 to match Build(0).
    /// </summary>
    static int level, itemsDone, score, mins, clicks;

    public static void Main()
    {
        Scenes.Build(0);
        Report();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            // A touch is "phase x y" in screen pixels; a blank line gives one frame with no input,
            // since it matches no case and frames stays 1.
            if (w.Length == 3 && Enum.TryParse(w[0], true, out TouchPhase phase))
                Input.touches = new[] { new Touch { phase = phase, position = new Vector2(Number(w[1]), Number(w[2])) } };
            else if (line.Trim() == "escape")
                Input.keysDown = new[] { KeyCode.Escape };
            else if (w.Length == 2 && w[0] == "wait")
                frames = (int)Math.Round(Number(w[1]) * 10);
            else if (w.Length > 0)
            {
                // Unknown input runs no frame.
                Console.Error.WriteLine("unknown input: " + line);
                continue;
            }
            for (int i = 0; i < frames && !Application.hasQuit; i++)
            {
                Engine.Frame(0.1f);
                Report();
            }
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Report()
    {
        if (Scenes.audio.playCount > clicks)
            Console.WriteLine("click");
        // The load has already dropped the objects not kept, so building here puts the new scene's
        // objects into this same report.
        if (Application.loadedLevel != level)
        {
            level = Application.loadedLevel;
            Console.WriteLine("level " + level);
            Scenes.Build(level);
        }
        clicks = Scenes.audio.playCount;
        // Dropped objects keep their entry in shown but are no longer listed, so they print
        // nothing.
        foreach (var o in Engine.objects)
        {
            var p = o.transform.position;
            var now = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}) {3}", o.name, p.x, p.y, o.activeSelf ? "shown" : "hidden");
            if (!shown.TryGetValue(o, out var was) || was != now)
                Console.WriteLine(shown[o] = now);
        }
        Changed("ItemsDone", AppController.ItemsDone, ref itemsDone);
        Changed("Score", AppController.Score, ref score);
        Changed("mins", AppController.mins, ref mins);
        if (Application.hasQuit)
            Console.WriteLine("quit");
    }

    static void Changed(string name, int now, ref int was)
    {
        if (now != was)
            Console.WriteLine(name + " " + now);
        was = now;
    }
}
