// The engine's part: starts the game and feeds it the commands read from standard input (see README).
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameStartup.Launch();
        Engine.Run(System.Console.In);
    }
}
