using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene, then reads one command a line until input ends.
/// The scene's Start messages run with the first frame, so a click typed first comes before them.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            if (words[0] == "click" && words.Length == 2)
            {
                Console.WriteLine(scene.Click(words[1]) ? "> clicked " + words[1] : "> no active button " + words[1]);
                EngineHost.Frame();
            }
            else if (words[0] == "wait" && words.Length == 2)
            {
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (words[0] == "screen")
            {
                Console.Write(scene.Screen());
            }
            else if (words[0] != "")
            {
                Console.WriteLine("commands: click NAME, wait SECONDS, screen");
            }
        }
    }
}
