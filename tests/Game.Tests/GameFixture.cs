using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Panda_Farm_Android;
using Shared;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// One running game for all tests, started as Activity1.OnCreate starts it (database, game,
    /// Facebook), with its save in a fresh home folder; frames are run one at a time instead of
    /// Run's loop, and taps go into the touch panel as the touch screen puts them.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) });
        static readonly MethodInfo runQueuedGraphics = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
            .GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic);
        public readonly string Home = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        internal Activity1 Activity;
        internal Start Game;

        public GameFixture()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Activity = new Activity1();
            Activity1._instance = Activity;
            new DBHelper.DatabaseHelperClass().CreateDatabase();
            Game = new Start();
            Activity.myfacebookvar = new FacebookIntegration(Activity);
            Activity.myfacebookvar.FaceBookInitialization();
            Until(() => ScreenManager.updateableGameScreen == MainPage.Instance);
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Game.RunOneFrame();
                // As Run's loop does after each frame: graphics work that other threads wait on.
                runQueuedGraphics.Invoke(null, null);
            }
        }

        /// <summary>Runs frames until the condition holds, at most about ten seconds of them.</summary>
        public void Until(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Frames(1);
            }
            Assert.True(condition(), "the game never reached the expected state");
        }

        /// <summary>A finger down and up at a point of the 480x800 window.</summary>
        public void Tap(float x, float y)
        {
            addEvent.Invoke(null, new object[] { 0, TouchLocationState.Pressed, new Vector2(x, y), true });
            Frames(1);
            addEvent.Invoke(null, new object[] { 0, TouchLocationState.Released, new Vector2(x, y), true });
            Frames(2);
        }

        /// <summary>
        /// Starts a level from the map as its Play button does; the map loads the sprite frames
        /// the board draws with.
        /// </summary>
        public void Start_Level(int level)
        {
            ScreenManager._instance.setCurrentScreen(LevelPage.Instance);
            Frames(2);
            Toy_Blast.GamePlay.levelNumber = level;
            ScreenManager._instance.setCurrentScreen(Toy_Blast.GamePlay.Instance);
        }

        /// <summary>
        /// Lays cubes of colours first and first + 1 by turns on every board cell, with no
        /// timers: no group forms but those a test sets.
        /// </summary>
        public void Checker(int first)
        {
            for (int row = 0; row < Toy_Blast.GamePlay.rows; row++)
            {
                for (int col = 0; col < Toy_Blast.GamePlay.cols; col++)
                {
                    if (Toy_Blast.GamePlay._matrix[row, col] != "None")
                    {
                        Toy_Blast.GamePlay._matrix[row, col] = "Move_Block" + (first + (row + col) % 2);
                        Toy_Blast.GamePlay.Instance._bombMovesMatrix[row, col] = -1;
                    }
                }
            }
        }

        public void Tap_Cell(int row, int col)
        {
            Vector2 at = Toy_Blast.Code_Files.GamePlay.Cell_Center(row, col);
            Tap(at.X, at.Y);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
