using System;

/// <summary>
/// The start: builds the scene that the first argument names, "test" for the input test scene and
/// otherwise the game scene, and hands it to the console player. With "--mouse" the player drives
/// the mouse instead of a finger, and the scene reads mouse input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        bool mouse = Array.IndexOf(args, "--mouse") >= 0;
        if (args.Length > 0 && args[0] == "test")
        {
            Player.Run(() => InputTestScene.Build(mouse), mouse, Console.In);
        }
        else
        {
            Player.Run(() => GameScene.Build(mouse), mouse, Console.In);
        }
    }
}
