// The host program: `dotnet run --project example -- SCENE` loads that scene, then runs the commands typed on
// standard input, one a line (see Commands), until the end of the input or until the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || !Scenes.Builders.ContainsKey(args[0]))
        {
            Console.WriteLine($"Unknown scene '{(args.Length > 0 ? args[0] : "")}'. Known scenes: {Scenes.Known}");
            return 1;
        }
        Scenes.Load(args[0]);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null) Commands.Run(line);
        return 0;
    }
}
