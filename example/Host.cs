/*
 * Drives the game from text commands in place of Unity's player loop. The constructor resets
 * shared static state, registers both scene builders with Engine and loads "Menu". The builders in
 * Scenes.cs refill buttons and panels, which Click and Show read. Each Do call handles one line:
 * "move" and "press" reach the Rewired player of slot 1 or 2, "key" goes to Input, "click" runs a
 * shown button's action, "run" advances frames and "show" prints the shown objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts: builds the scenes, runs the frames and passes the
/// players' input on, one command at a time.
/// </summary>
public partial class Host
{
    private readonly Dictionary<GameObject, Action<float>> buttons = new Dictionary<GameObject, Action<float>>();
    private readonly List<GameObject> panels = new List<GameObject>();

    public Host()
    {
        // These statics outlive a Host, so the quit flag, time scale and random seed are reset
        // before any scene builds. Seed 1 makes every run repeat the same random sequence.
        Application.quitting = false;
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
        for (int id = 0; id < 2; id++)
        {
            Move(id, 0, 0);
        }
        Engine.AddScene("Menu", BuildMenu);
        Engine.AddScene("Game", BuildGame);
        Engine.Load("Menu");
    }

    /// <summary>The game has quit.</summary>
    public bool Done => Application.quitting;

    public void Do(string line)
    {
        // Runs of spaces are dropped, so "run   5" still has two words, and a blank line does
        // nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        CultureInfo c = CultureInfo.InvariantCulture;
        switch (words[0])
        {
            // Each case also checks its word count and argument formats. A line that fails them
            // falls to the default and is reported like an unknown command.
            case "move" when words.Length == 4 && PlayerId(words[1], out int id) && float.TryParse(words[2], NumberStyles.Float, c, out float x) && float.TryParse(words[3], NumberStyles.Float, c, out float y):
                Move(id, x, y);
                break;
            case "press" when words.Length == 3 && PlayerId(words[1], out int id):
                ReInput.players.GetPlayer(id).Press(words[2]);
                break;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Input.Press(key);
                break;
            // The value is optional: "click Volume" passes 1 and "click Volume 0.5" passes 0.5. It
            // is parsed with the invariant culture, so the dot is the decimal sign.
            case "click" when words.Length == 2 || words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, c, out _):
                Click(words[1], words.Length == 3 ? float.Parse(words[2], c) : 1);
                break;
            // The loop stops early once the game quits. A count of zero or less runs no frame.
            case "run" when words.Length == 2 && int.TryParse(words[1], out int frames):
                for (int i = 0; i < frames && !Done; i++)
                {
                    Engine.Frame();
                }
                break;
            case "show" when words.Length == 1:
                Show();
                break;
            default:
                Console.WriteLine($"unknown command: {line}");
                break;
        }
    }

    private static bool PlayerId(string word, out int id)
    {
        // Players are numbered 1 and 2 on the command line but indexed 0 and 1. Any other word
        // gives -1 and false.
        id = word == "1" ? 0 : word == "2" ? 1 : -1;
        return id >= 0;
    }

    private static void Move(int id, float x, float y)
    {
        ReInput.players.GetPlayer(id).SetAxis("Move Horizontal", x);
        ReInput.players.GetPlayer(id).SetAxis("Move Vertical", y);
    }

    /// <summary>Clicks a shown button, named Name or Parent/Name.</summary>
    private void Click(string name, float value)
    {
        // Only shown buttons count. The name matches either the object's own name or the tail of
        // its path, so "Pause/Resume" finds HUD/Pause/Resume. If several match, the first the
        // dictionary yields wins; no match gives a default pair whose key is null.
        KeyValuePair<GameObject, Action<float>> button = buttons.FirstOrDefault(b => b.Key.activeInHierarchy && (b.Key.name == name || Path(b.Key).EndsWith("/" + name)));
        if (button.Key == null)
        {
            Console.WriteLine($"no shown button {name}");
            return;
        }
        button.Value(value);
        // A click can show objects, so their scripts start now rather than at the next frame.
        Engine.StartAll();
    }

    private static string Path(GameObject gameObject)
    {
        Transform parent = gameObject.transform.parent;
        // The path is built from the root down, for example "HUD/Pause/Resume" for Resume under
        // Pause under HUD.
        return parent == null ? gameObject.name : Path(parent.gameObject) + "/" + gameObject.name;
    }

    /// <summary>Prints what a player sees.</summary>
    private void Show()
    {
        foreach (GameObject shown in Engine.Shown())
        {
            Vector2 at = shown.transform.position;
            // A player's health comes from the Stat in healths, which BuildGame fills by player
            // index. Hostile objects print their EntityHealth, and any other tagged object prints
            // its tag. The checks from camera on are independent, so one object can print several
            // lines.
            if (shown.GetComponent<DamageController>() is DamageController player)
            {
                Stat health = healths[player.playerIndex];
                Console.WriteLine($"{shown.name} at {at} health {health.MyCurrentValue}/{health.MyMaxValue}");
            }
            else if (shown.GetComponent<EntityHealth>() is EntityHealth health && shown.tag == "Hostile")
            {
                Console.WriteLine($"{shown.name} at {at} health {health.entityHealth}");
            }
            else if (shown.tag != "Untagged")
            {
                Console.WriteLine($"{shown.tag} {shown.name} at {at}");
            }
            if (shown.GetComponent<Camera>() is Camera camera)
            {
                Console.WriteLine($"camera {shown.name} at {at} field of view {camera.fieldOfView:0.0}");
            }
            if (panels.Contains(shown))
            {
                Console.WriteLine($"panel {Path(shown)}");
            }
            if (buttons.ContainsKey(shown))
            {
                Console.WriteLine($"button {Path(shown)}");
            }
            if (shown.GetComponent<Text>() is Text text)
            {
                // Newlines are flattened so each text stays on one output line.
                Console.WriteLine($"text {Path(shown)}: {text.text.Replace("\n", " ")}");
            }
            if (shown.GetComponent<Image>() is Image image)
            {
                Console.WriteLine($"image {Path(shown)}: {image.fillAmount:0.00}");
            }
        }
    }
}
