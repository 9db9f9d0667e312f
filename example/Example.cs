/*
 * Runs the game from console text: Main registers the scene builders, loads the home scene and
 * hands each line to Run until Application.Quit sets hasQuit or input ends. Run turns the first
 * word into one simulated change (a click, a submitted text, a key, a touch, a tilt, the network
 * state or the house ad), then advances exactly one frame. "wait" advances time through
 * PlayerLoop.Run instead, while "show" and unknown commands add no frame. Find and Show look only
 * at objects in PlayerLoop.objects that are active in the hierarchy, so they match what the loaded
 * scene currently shows.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start, doing the engine's part: loads "HomePage", then takes one command a line from standard
/// input and runs a frame after each. Engine events print as they happen; "show" prints the screen.
/// </summary>
public static class Example
{
    public static void Main()
    {
        Scenes.Register();
        PlayerLoop.Load("HomePage");
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        // A count of 3 keeps everything after the second word together, so "type NameInput Big
        // Joe" gives words[2] = "Big Joe". RemoveEmptyEntries stops doubled spaces from making
        // empty words.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        float number;
        // The invariant culture makes "0.5" parse the same on every machine locale. The when
        // clauses below use isNumber, so "tilt abc" falls through to the unknown-command branch.
        bool isNumber = float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        KeyCode key;
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                GameObject button = Find(arg);
                // Find already reports a missing object, so this message only appears when
                // UICamera.Click returns false for an object that was found.
                if (button != null && !UICamera.Click(button)) Console.WriteLine(arg + " is disabled");
                break;
            case "type":
                GameObject input = Find(arg);
                if (input == null || input.GetComponent<UIInput>() == null) break;
                // The text is set and then submitted, as if typed and confirmed; with no third
                // word the text is empty.
                input.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
                input.GetComponent<UIInput>().Submit();
                break;
            // A key name that Enum.TryParse rejects fails the when clause and ends in the
            // unknown-command branch.
            case "key" when Enum.TryParse(arg, out key):
                Input.PressKey(key);
                break;
            case "touch" when arg == "left" || arg == "right" || arg == "none":
                // With the 800 by 480 screen, "left" holds at (200, 240) and "right" at (600,
                // 240), on either side of the width / 2 split that MotoControl.Steer tests. "none"
                // releases the touch.
                Input.Hold(arg == "none" ? (Vector2?)null : new Vector2(Screen.width * (arg == "left" ? 0.25f : 0.75f), Screen.height / 2f));
                break;
            case "tilt" when isNumber:
                // Only x is set, because tilt steering reads Input.acceleration.x.
                Input.acceleration = new Vector3(number, 0, 0);
                break;
            case "wait" when isNumber:
                // Returning here skips the single Frame call at the end, so a wait adds no extra
                // frame.
                PlayerLoop.Run(number);
                return;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "ad":
                // The house ad, as the ad service would deliver it: blank art and the typed URL.
                Common.icon = new Texture("icon");
                Common.bigIcon = new Texture("bigIcon");
                // Only the second word becomes the URL; any text after a further space is ignored.
                Common.recommandUrl = arg;
                break;
            case "show":
                // Printing the screen returns before Frame, so looking does not advance the game.
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // Every handled command reaches this point, including a click or type whose object was not
        // found.
        PlayerLoop.Frame();
    }

    /// <summary>The active object of that name, as NGUI's event system would hit it.</summary>
    public static GameObject Find(string name)
    {
        // Names repeat, as "Close" does in the settings and leaderboard planes, so inactive copies
        // are skipped. If several copies are active, the first one in PlayerLoop.objects wins.
        GameObject found = PlayerLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        if (found == null) Console.WriteLine("no active object " + name);
        return found;
    }

    /// <summary>The active labels, sprites, buttons, inputs, bars, textures, cameras and models.</summary>
    public static void Show()
    {
        foreach (GameObject g in PlayerLoop.objects.Where(o => o.activeInHierarchy))
        {
            // The parent prefix separates repeated names, for example "Try/Label" from
            // "Exit/Label".
            string name = (g.transform.parent == null ? "" : g.transform.parent.gameObject.name + "/") + g.name;
            UILabel label = g.GetComponent<UILabel>();
            // Labels with zero alpha are treated as invisible and left out.
            if (label != null && label.color.a > 0)
                Console.WriteLine("label " + name + ": " + label.text + (label.color.Equals(Color.white) ? "" : " [" + label.color + ", size " + label.fontSize + "]"));
            // The rotation is shown only when it is not zero, rounded to whole degrees.
            if (g.GetComponent<UISprite>() != null)
                Console.WriteLine("sprite " + name + ": " + g.GetComponent<UISprite>().spriteName + (g.transform.localEulerAngles.z == 0 ? "" : " turned " + g.transform.localEulerAngles.z.ToString("0")));
            UIButton b = g.GetComponent<UIButton>();
            // "[gray]" marks a defaultColor other than white, and "[disabled]" marks a button that
            // is not enabled.
            if (b != null)
                Console.WriteLine("button " + name + (b.normalSprite == null ? "" : ": " + b.normalSprite) + (b.defaultColor.Equals(Color.white) ? "" : " [gray]") + (b.isEnabled ? "" : " [disabled]"));
            if (g.GetComponent<UIInput>() != null) Console.WriteLine("input " + name + ": " + g.GetComponent<UIInput>().value);
            if (g.GetComponent<UIProgressBar>() != null) Console.WriteLine("bar " + name + ": " + g.GetComponent<UIProgressBar>().value.ToString("0.00"));
            UITexture t = g.GetComponent<UITexture>();
            if (t != null) Console.WriteLine("texture " + name + ": " + (t.mainTexture == null ? "none" : t.mainTexture.name));
            Camera c = g.GetComponent<Camera>();
            if (c != null)
                Console.WriteLine("camera " + name + " at " + g.transform.position + " angles " + g.transform.localEulerAngles + ": rect " + c.rect + ", size " + c.orthographicSize.ToString("0.00"));
            Renderer r = g.GetComponent<Renderer>();
            // Disabled renderers are left out, such as cars that CarControl has not yet placed.
            if (r != null && r.enabled)
                Console.WriteLine("model " + name + " at " + g.transform.position + (r.material.mainTexture == null ? "" : ": " + r.material.mainTexture.name));
        }
    }
}
