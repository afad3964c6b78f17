using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A freshly loaded scene with PlayerPrefs in a file of its own, driven by the console player's
/// commands; Run returns what they print.
/// </summary>
public class Session
{
    public readonly string PrefsFile;
    public readonly string Started;

    public Session(bool inputTest = false, bool mouse = false, string prefsFile = null)
    {
        PrefsFile = prefsFile ?? Path.GetTempFileName();
        Started = Capture(() => Player.Load(inputTest ? () => InputTestScene.Build(mouse) : () => GameScene.Build(mouse), mouse, PrefsFile));
    }

    public string Run(params string[] commands)
    {
        return Capture(() =>
        {
            foreach (string command in commands)
            {
                Player.Execute(command);
            }
        });
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given seconds, and returns what they
    /// printed.
    /// </summary>
    public string WaitUntil(Func<bool> condition, float seconds)
    {
        string output = "";
        for (float waited = 0; !condition(); waited += 0.05f)
        {
            Xunit.Assert.True(waited < seconds, "still waiting after " + seconds + " s");
            output += Run("wait 0.05");
        }
        return output;
    }

    public static Vector2 Screen(Component c)
    {
        Vector3 viewport = Camera.main.WorldToViewportPoint(c.transform.position);
        return new Vector2(viewport.x * 1080, viewport.y * 1920);
    }

    public static string At(Vector2 p)
    {
        return p.x.ToString("0.#", CultureInfo.InvariantCulture) + " " + p.y.ToString("0.#", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Where `look` says the component is.
    /// </summary>
    public static string Shown(Component c)
    {
        Vector2 p = Screen(c);
        return "(" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")";
    }

    public string Tap(Component c)
    {
        return Run("tap " + At(Screen(c)));
    }

    public static T[] Active<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>();
    }

    /// <summary>
    /// Clicks Play and TapToPlay, and waits until a knife rises through the lower half.
    /// </summary>
    public Knife PlayUntilKnifeRisesLow()
    {
        Run("click Play", "click TapToPlay");
        Knife knife = Active<Knife>()[0];
        WaitUntil(() => Screen(knife).y > 600, 1);
        return knife;
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
