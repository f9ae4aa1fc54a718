using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game as examples/Play runs it, in a fresh engine with its own save folder; what the
    /// game prints is kept for the test to read.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public readonly string DataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        public Game(int width = 1080, int height = 1920)
        {
            Console.SetOut(output);
            EngineHost.SetScreen(width, height);
            Restart();
        }

        public string SaveFile => Path.Combine(DataPath, "lost-ronin-saves");

        /// <summary>
        /// A new start of the program over the same save folder.
        /// </summary>
        public void Restart()
        {
            EngineHost.Reset();
            EngineHost.SetPersistentDataPath(DataPath);
            Scenes.Register();
            EngineHost.LoadScene(0);
        }

        /// <summary>
        /// Runs the commands; returns what the game printed meanwhile.
        /// </summary>
        public string Run(params string[] commands)
        {
            int start = output.GetStringBuilder().Length;
            foreach (string command in commands)
            {
                Commands.Run(command);
            }
            return output.ToString().Substring(start);
        }

        public LevelProgress Save()
        {
            using (FileStream file = File.OpenRead(SaveFile))
            {
                return (LevelProgress)new BinaryFormatter().Deserialize(file);
            }
        }

        public void WriteSave(LevelProgress progress)
        {
            using (FileStream file = File.Create(SaveFile))
            {
                new BinaryFormatter().Serialize(file, progress);
            }
        }

        /// <summary>
        /// Starts over a save with every level unlocked and opens the level from the menu.
        /// </summary>
        public string OpenLevel(int level, LevelProgress progress = null)
        {
            progress = progress ?? NewProgress(18);
            progress.lastLevelPlayed = level;
            WriteSave(progress);
            Restart();
            return Run("wait 5", "click Level " + level, "wait 0.1");
        }

        public static LevelProgress NewProgress(int unlocked = 3)
        {
            var progress = new LevelProgress();
            for (int level = 1; level <= 18; level++)
            {
                progress.levelProgressStorage.Add(level, new LevelProgress.LevelProperties { isUnlocked = level <= unlocked });
            }
            return progress;
        }

        public static GameObject Find(string name) => GameObject.Find(name);

        public static bool Shown(string name) => Find(name) != null;

        public static string Text(string name) => Find(name).GetComponent<Text>().text;

        public static Vector3 Position(string name) => Find(name).transform.position;

        public static T Get<T>(string name) => Find(name).GetComponent<T>();

        public void Dispose()
        {
            Console.SetOut(console);
            EngineHost.Reset();
            Directory.Delete(DataPath, true);
        }
    }
}
