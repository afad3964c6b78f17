// Stand-in for Unity's player and the phone's touch screen: loads a scene, then reads one command a
// line and runs frames of 1/60 s. Coordinates are screen pixels, (0, 0) at the bottom left of
// 1080 x 1920. With mouse input the mouse plays the finger, and LeftAlt held with a drag pinches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public const string Commands = "wait S | tap X Y | hold X Y S | swipe X1 Y1 X2 Y2 S | pinch X1 Y1 X2 Y2 D S | click NAME | look | quit";

    static bool mouse;

    /// <summary>
    /// Unlike a running player, no frames pass between commands: the scene's time moves only
    /// through the frames a command runs, and the end of input quits.
    /// </summary>
    public static void Run(Action scene, bool mouseInput, TextReader input)
    {
        Load(scene, mouseInput, "PlayerPrefs.txt");
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (!Execute(line))
            {
                return;
            }
        }
        Runtime.Quit();
    }

    /// <summary>
    /// Loads a fresh scene with PlayerPrefs kept in the given file, and runs its first frame.
    /// </summary>
    public static void Load(Action scene, bool mouseInput, string prefsFile)
    {
        mouse = mouseInput;
        PlayerPrefs.Path = prefsFile;
        Runtime.Load(scene);
        Runtime.Frame();
    }

    /// <summary>
    /// Runs one command; false once the player has quit.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        float[] n = new float[words.Length - 1];
        for (int i = 1; i < words.Length; i++)
        {
            float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i - 1]);
        }
        // A command is chosen by its name and how many numbers follow, so a wrong count prints the
        // command list; a word that isn't a number counts as 0.
        switch (words[0] + " " + n.Length)
        {
            case "wait 1":
                Frames(n[0], () => Runtime.Frame());
                break;
            case "tap 2":
                Press(new Vector2(n[0], n[1]));
                Lift(new Vector2(n[0], n[1]));
                break;
            case "hold 3":
                Press(new Vector2(n[0], n[1]));
                Frames(n[2], () => Hold(new Vector2(n[0], n[1]), TouchPhase.Stationary));
                Lift(new Vector2(n[0], n[1]));
                break;
            case "swipe 5":
                Swipe(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), n[4]);
                break;
            case "pinch 6":
                Pinch(new Vector2(n[0], n[1]), new Vector2(n[2], n[3]), n[4], n[5]);
                break;
            case "look 0":
                Console.Write(Look());
                break;
            case "quit 0":
                Runtime.Quit();
                return false;
            default:
                if (words[0] == "click" && words.Length > 1)
                {
                    Click(line.Trim().Substring(6).Trim());
                }
                else
                {
                    Console.WriteLine("Commands: " + Commands);
                }
                break;
        }
        return true;
    }

    static void Frames(float seconds, Action frame)
    {
        // For example, 0.5 s gives 30 frames, and anything under 1/120 s gives none.
        int count = (int)Math.Round(seconds * 60);
        for (int i = 0; i < count; i++)
        {
            frame();
        }
    }

    static void Frame(params Touch[] touches)
    {
        Input.touches.AddRange(touches);
        Runtime.Frame();
        Input.Clear();
    }

    static void MouseFrame(Vector2 position, bool down, bool held, bool up, bool alt = false, bool altDown = false)
    {
        Input.mouse = position;
        Input.mouseDown = down;
        Input.mouseHeld = held;
        Input.mouseUp = up;
        if (alt)
        {
            Input.keysHeld.Add(KeyCode.LeftAlt);
        }
        if (altDown)
        {
            Input.keysDown.Add(KeyCode.LeftAlt);
        }
        Runtime.Frame();
        Input.Clear();
    }

    static void Press(Vector2 position)
    {
        if (mouse)
        {
            MouseFrame(position, true, true, false);
        }
        else
        {
            Frame(new Touch { position = position, phase = TouchPhase.Began });
        }
    }

    static void Hold(Vector2 position, TouchPhase phase)
    {
        if (mouse)
        {
            MouseFrame(position, false, true, false);
        }
        else
        {
            Frame(new Touch { position = position, phase = phase });
        }
    }

    static void Lift(Vector2 position)
    {
        if (mouse)
        {
            MouseFrame(position, false, false, true);
        }
        else
        {
            Frame(new Touch { position = position, phase = TouchPhase.Ended });
        }
    }

    static void Swipe(Vector2 from, Vector2 to, float seconds)
    {
        int count = Math.Max(1, (int)Math.Round(seconds * 60));
        Press(from);
        for (int i = 1; i <= count; i++)
        {
            Hold(from + (to - from) * ((float)i / count), TouchPhase.Moved);
        }
        Lift(to);
    }

    static void Pinch(Vector2 first, Vector2 second, float distance, float seconds)
    {
        int count = Math.Max(1, (int)Math.Round(seconds * 60));
        // This is the unit direction from the first point to the second. The distance is floored
        // at 1, so two points at the same place give a zero direction instead of dividing by zero.
        Vector2 direction = (second - first) * (1 / Math.Max(Vector2.Distance(first, second), 1));
        if (mouse)
        {
            // The mouse is the second finger: it moves twice as far, so the gap changes as much.
            MouseFrame(first, false, false, false, true, true);
            MouseFrame(second, true, true, false, true);
            for (int i = 1; i <= count; i++)
            {
                MouseFrame(second + direction * (2 * distance * i / count), false, true, false, true);
            }
            MouseFrame(second + direction * (2 * distance), false, false, true, true);
            MouseFrame(second + direction * (2 * distance), false, false, false);
            return;
        }
        Frame(new Touch { position = first, phase = TouchPhase.Began }, new Touch { position = second, phase = TouchPhase.Began });
        for (int i = 1; i <= count; i++)
        {
            Vector2 apart = direction * (distance * i / count);
            Frame(new Touch { position = first - apart, phase = TouchPhase.Moved }, new Touch { position = second + apart, phase = TouchPhase.Moved });
        }
        Vector2 end = direction * distance;
        // The first finger lifts one frame before the second.
        Frame(new Touch { position = first - end, phase = TouchPhase.Ended }, new Touch { position = second + end, phase = TouchPhase.Stationary });
        Frame(new Touch { position = second + end, phase = TouchPhase.Ended });
    }

    static void Click(string name)
    {
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            // Unlike a tap on a real screen, the button is found by name, with no hit test.
            // Unity's interactable check has no counterpart here, and the first enabled match
            // wins.
            if (button.gameObject.name == name && button.enabled)
            {
                button.onClick.Invoke();
                Runtime.Frame();
                return;
            }
        }
        Console.WriteLine("No active button " + name);
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    static string Number(float f)
    {
        return f.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string Screen(Vector3 world)
    {
        Vector3 p = Camera.main.ViewportToScreenPoint(Camera.main.WorldToViewportPoint(world));
        return "(" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")";
    }

    /// <summary>
    /// What the screen shows and plays, a line a thing.
    /// </summary>
    public static string Look()
    {
        StringBuilder look = new StringBuilder();
        foreach (GameObject go in Runtime.objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            foreach (Component c in go.components)
            {
                switch (c)
                {
                    case Text t when t.enabled:
                        look.AppendLine("Text " + Path(go) + ": " + t.text.Replace("\n", "\\n"));
                        break;
                    case Button b when b.enabled:
                        look.AppendLine("Button " + Path(go));
                        break;
                    case Image i when i.enabled:
                        look.AppendLine("Image " + Path(go) + " sprite " + (i.sprite?.name ?? "none") + " alpha " + Number(i.color.a));
                        break;
                    case SpriteRenderer s when s.enabled:
                        look.AppendLine("Sprite " + Path(go) + " sprite " + (s.sprite?.name ?? "none") + " at " + Screen(go.transform.position) + " alpha " + Number(s.color.a));
                        break;
                    case MeshRenderer m when m.enabled:
                        look.AppendLine("Mesh " + Path(go) + " color " + m.material.color + " at " + Screen(go.transform.position) + " scale " + Number(go.transform.localScale.x));
                        break;
                    case ParticleSystem p when p.playing:
                        look.AppendLine("Particles " + Path(go) + " at " + Screen(go.transform.position));
                        break;
                    case AudioSource a when a.isPlaying:
                        look.AppendLine("Audio " + a.clip.name + " volume " + Number(a.volume) + (a.loop ? " loop" : ""));
                        break;
                }
            }
        }
        return look.ToString();
    }
}
