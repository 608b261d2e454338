using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The host's part, done by Unity in the game: runs the level's frames at Application.targetFrameRate
/// and turns typed commands into button clicks and touches, input and contacts.
/// </summary>
public class Host
{
    public Park park;
    public string end;

    readonly bool realTime;
    readonly List<GameObject> touching = new List<GameObject>();

    /// <summary>
    /// The ride is the one the menu would have chosen: Elemental, UVX or WhyHi.
    /// </summary>
    public static void Main(string[] args)
    {
        XPSettings.currentBike = args.Length > 0 ? args[0] : null;
        Host host = new Host(true);
        Console.WriteLine(host.Screen());
        string line;
        while (host.end == null && (line = Console.ReadLine()) != null)
        {
            host.Run(line);
            Console.WriteLine(host.end ?? host.Screen());
        }
    }

    /// <summary>
    /// Lays out the level and runs its first frame; in real time, each frame takes its seconds.
    /// </summary>
    public Host(bool realTime)
    {
        this.realTime = realTime;
        Application.quitting += () => end = "quit";
        park = Park.Load();
        Frame();
    }

    /// <summary>
    /// One command: click, hold, axis, air, ground, touch, leave or wait. Wait, a hold on a hidden
    /// button and an unknown line run no frame of their own; every other command is followed by one.
    /// </summary>
    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value = 0;
        bool hasValue = words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        GameObject other = words.Length == 2 ? GameObject.Find(words[1]) : null;
        ButtonHandler button = words.Length == 3 ? GameObject.Find(words[1])?.GetComponent<ButtonHandler>() : null;
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 2 && typeof(GameManager).GetMethod(words[1], Type.EmptyTypes) != null:
                typeof(GameManager).GetMethod(words[1], Type.EmptyTypes).Invoke(GameManager.Instance, null);
                break;
            case "hold" when hasValue && button != null:
                // A touch can't reach a hidden button.
                if (!button.GetComponent<UnityEngine.UI.Button>().enabled || !button.GetComponent<UnityEngine.UI.Image>().enabled)
                {
                    Console.WriteLine("hidden: " + words[1]);
                    return;
                }
                button.SetDownState();
                Wait(value);
                button.SetUpState();
                break;
            case "axis" when hasValue && (words[1] == "Horizontal" || words[1] == "Vertical"):
                CrossPlatformInputManager.SetAxis(words[1], value);
                break;
            case "air":
            case "ground":
                park.movement.isGrounded = words[0] == "ground";
                break;
            case "touch" when other != null:
                Contact("OnTriggerEnter", other);
                touching.Add(other);
                break;
            case "leave" when other != null:
                Contact("OnTriggerExit", other);
                touching.Remove(other);
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value):
                Wait(value);
                return;
            default:
                Console.WriteLine("unknown: " + line);
                return;
        }
        Frame();
    }

    /// <summary>
    /// Runs frames for the seconds given.
    /// </summary>
    public void Wait(float seconds)
    {
        for (int frames = Mathf.RoundToInt(seconds * FrameRate()); frames > 0 && end == null; frames--)
        {
            Frame();
        }
    }

    static int FrameRate()
    {
        return Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
    }

    /// <summary>
    /// One frame at the game's frame rate, after the Loader's level if a script loaded it. Physics
    /// comes first, as in the engine: the foot stays on the ground while the rider is grounded, and
    /// on what it touches.
    /// </summary>
    void Frame()
    {
        Loaded();
        if (end != null)
        {
            return;
        }
        Stopwatch clock = Stopwatch.StartNew();
        foreach (GameObject other in park.movement.isGrounded ? touching.Prepend(park.ground).ToList() : touching.ToList())
        {
            Contact("OnTriggerStay", other);
        }
        float seconds = 1f / FrameRate();
        PlayerLoop.RunFrame(seconds);
        if (realTime)
        {
            Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, seconds - clock.Elapsed.TotalSeconds)));
        }
    }

    /// <summary>
    /// The foot trigger and the rider that carries it meet the other's collider, and it the foot's.
    /// </summary>
    void Contact(string message, GameObject other)
    {
        park.foot.SendMessage(message, other.GetComponent<Collider>());
        park.rider.SendMessage(message, other.GetComponent<Collider>());
        other.SendMessage(message, park.foot.GetComponent<Collider>());
    }

    /// <summary>
    /// Once a script has loaded the Loader, goes on to XPSettings.CurrentLevelToLoad as the loader
    /// scene would: this level is laid out afresh, another one ends the run.
    /// </summary>
    void Loaded()
    {
        if (Application.loadedLevelName != "Loader")
        {
            return;
        }
        touching.Clear();
        if (XPSettings.CurrentLevelToLoad != Park.LevelName)
        {
            end = "level: " + XPSettings.CurrentLevelToLoad;
            return;
        }
        park = Park.Load();
    }

    /// <summary>
    /// What the screen shows: score, Info, InfoToo, the time label, the panels that are on, the game
    /// over labels, the level, and where the rider is.
    /// </summary>
    public string Screen()
    {
        UIManager ui = park.ui;
        GameObject[] panels = { ui.gameStartPanel, ui.hudPanel, ui.pausePanel, ui.helpTipsPanel, ui.gameOverPanel, ui.gameOverButtons };
        return string.Join(" | ",
            GameObject.Find("Score New").GetComponent<UnityEngine.UI.Text>().text,
            "Info: " + GameObject.Find("Info").GetComponent<UnityEngine.UI.Text>().text,
            "InfoToo: " + GameObject.Find("InfoToo").GetComponent<UnityEngine.UI.Text>().text,
            park.timeLabel.text,
            "panels: " + string.Join(" ", panels.Where(panel => panel.activeSelf).Select(panel => panel.name)),
            "game over: " + ui.scoreLabelGameOver.text + " " + ui.cashLabelGameOver.text,
            "level: " + Application.loadedLevelName,
            "rider at " + park.rider.transform.position);
    }
}
