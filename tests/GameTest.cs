using System;
using System.IO;
using GameStart;
using UnityEngine;
using Xunit;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>Each test gets its own prefs file and reads what the program prints.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
            Console.SetOut(output);
        }

        /// <summary>Starts the program as Program.Main does: the objects, then the first frame.</summary>
        protected static Game Launch(int width = 720, int height = 1280)
        {
            var game = new Game(width, height);
            game.Frame();
            return game;
        }

        /// <summary>A first launch with the sign-in prompt answered by Back.</summary>
        protected static Game AtMenu()
        {
            Game game = Launch();
            Assert.True(game.Click("Back"));
            return game;
        }

        /// <summary>What was printed since the last call.</summary>
        protected string Printed()
        {
            string text = output.ToString();
            output.GetStringBuilder().Clear();
            return text;
        }

        protected static int Count(string text, string part)
        {
            return text.Split(part).Length - 1;
        }

        public void Dispose()
        {
            Console.SetOut(console);
            File.Delete(prefs);
        }
    }
}
