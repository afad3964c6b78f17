using System;
using System.IO;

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
