using System;
using UnityEngine.Host;

/// <summary>
/// Starts the game at SplashScreen and carries out the commands read from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Start(true);
        string line;
        while ((line = Console.ReadLine()) != null && Engine.Command(line))
        {
        }
    }
}
