using System;
using UnityEngine;

namespace Play
{
    /// <summary>
    /// Starts the game: registers the scenes, opens the menu and plays the commands typed on
    /// standard input, one a line, until quit or the end of input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int screen = Array.IndexOf(args, "--screen");
            if (screen >= 0 && screen + 1 < args.Length)
            {
                string[] size = args[screen + 1].Split('x');
                EngineHost.SetScreen(int.Parse(size[0]), int.Parse(size[1]));
            }

            Scenes.Register();
            EngineHost.LoadScene(0);

            string line;
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Commands.Run(line);
            }
            if (!EngineHost.QuitRequested)
            {
                Application.Quit();
            }
        }
    }
}
