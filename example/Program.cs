using System;

/// <summary>Starts the game as the engine would: scene 0 first, then one command a line from standard input.</summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Run("load 0");
        string line;
        while ((line = Console.ReadLine()) != null)
            Host.Run(line);
    }
}
