using System;
using System.IO;
using System.Reflection;
using System.Threading;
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
    /// Run's loop, and taps go into the touch panel as the touch screen puts them. The console,
    /// where the stand-ins print and the dialogs ask, is read and answered as the player would.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) });
        static readonly MethodInfo runQueuedGraphics = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Microsoft.Xna.Framework.Threading")
            .GetMethod("Run", BindingFlags.Static | BindingFlags.NonPublic);
        public readonly string Home = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter output = new StringWriter();
        readonly Player player = new Player();
        internal Activity1 Activity;
        internal Start Game;

        public GameFixture()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Console.SetOut(output);
            Console.SetIn(player);
            Activity = new Activity1();
            Activity1._instance = Activity;
            new DBHelper.DatabaseHelperClass().CreateDatabase();
            Game = new Start();
            Activity.myfacebookvar = new FacebookIntegration(Activity);
            Activity.myfacebookvar.FaceBookInitialization();
            Until(() => ScreenManager.updateableGameScreen == MainPage.Instance);
        }

        /// <summary>Answers each console dialog when the test gives the answer.</summary>
        sealed class Player : TextReader
        {
            readonly SemaphoreSlim given = new SemaphoreSlim(0);
            string answer;

            public void Answer(string text)
            {
                answer = text;
                given.Release();
            }

            public override string ReadLine()
            {
                given.Wait();
                return answer;
            }
        }

        public void Answer(string text)
        {
            player.Answer(text);
        }

        /// <summary>How often the text was printed on the console.</summary>
        public int Printed(string text)
        {
            // Console.Out is the synchronized writer around output, which locks on itself.
            lock (Console.Out)
            {
                return output.ToString().Split(text).Length - 1;
            }
        }

        /// <summary>Waits for the next dialog with this title, once open shows it, and answers it.</summary>
        public void Dialog(string title, string answer, Action open)
        {
            int shown = Printed(title);
            open();
            Until(() => Printed(title) > shown);
            player.Answer(answer);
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

        /// <summary>The phone's back key (Escape on a desktop), as the touch screen hands it on.</summary>
        public void Back()
        {
            ScreenManager._instance.onBackKey();
        }

        /// <summary>Back to the main menu; on the map the back key closes its panel first, as a player leaves it.</summary>
        public void Menu()
        {
            if (ScreenManager.updateableGameScreen == LevelPage.Instance && LevelPage.Instance.isPlayScreen)
            {
                Back();
            }
            if (ScreenManager.updateableGameScreen != MainPage.Instance)
            {
                ScreenManager._instance.setCurrentScreen(MainPage.Instance);
            }
            Frames(2);
        }

        /// <summary>
        /// The main menu's Play with the player's progress at level: the map opens and its panel
        /// slides in for that level.
        /// </summary>
        public void Open_Map(int level)
        {
            MainPage.LevelNumber = level;
            Menu();
            Tap(240, 375);
            Until(() => LevelPage.Instance.isPlayScreen);
        }

        /// <summary>The map's panel for the level, then its Play button.</summary>
        public void Start_Level(int level)
        {
            Open_Map(level);
            Tap(240, 620);
            Until(() => ScreenManager.updateableGameScreen == Toy_Blast.GamePlay.Instance);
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

        /// <summary>
        /// On a quiet board with every target met, a group of size cubes on the bottom row: its
        /// tap wins, scoring 10 a cube.
        /// </summary>
        public void Win(int size = 2)
        {
            Checker(3);
            foreach (Toy_Blast.Target target in Toy_Blast.GamePlay.Instance._list_of_target)
            {
                target.Target_count = target.Level_display_count = 0;
            }
            int bottom = Toy_Blast.GamePlay.rows - 1;
            for (int col = 0; col < size; col++)
            {
                Toy_Blast.GamePlay._matrix[bottom, col] = "Move_Block1";
            }
            Tap_Cell(bottom, 0);
            Until(() => ScreenManager.drawableGameScreen == GameSummary.Instance, 900);
            // The summary slides in before it takes taps.
            Frames(70);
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
