using System;
using System.IO;
using System.Reflection;
using System.Threading;
using DBHelper;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Shared;
using Shared.Helpers;
using Toy_Blast;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The screens around the board as a player uses them: the menu's buttons, the rate prompt,
    /// the back key, Facebook with PlayFab, the free coins, the level map and its booster shop.
    /// Console dialogs are answered as the player would, once they are shown.
    /// </summary>
    [Collection("game")]
    public class ScreensTests : IDisposable
    {
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) });
        readonly GameFixture game;
        readonly TextWriter console = Console.Out;
        readonly TextReader keyboard = Console.In;
        readonly StringWriter output = new StringWriter();
        readonly Player player = new Player();

        public ScreensTests(GameFixture game)
        {
            this.game = game;
            Console.SetOut(output);
            Console.SetIn(player);
            ScreenManager._instance.setCurrentScreen(MainPage.Instance);
            game.Frames(2);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            Console.SetIn(keyboard);
            MainPage.LevelNumber = 1;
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

        int Printed(string text)
        {
            lock (Console.Out)
            {
                return output.ToString().Split(text).Length - 1;
            }
        }

        /// <summary>Waits for the next dialog with this title and answers it.</summary>
        void Dialog(string title, string answer, Action open)
        {
            int shown = Printed(title);
            open();
            game.Until(() => Printed(title) > shown);
            player.Answer(answer);
        }

        static tblScore Saved(int row)
        {
            return new DatabaseHelperClass().ReadModeInformation()[row];
        }

        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static ScreenManager Screens => ScreenManager._instance;

        /// <summary>The map opened from the menu, with its marker landed and the panel open.</summary>
        void Open_Map(int level)
        {
            MainPage.LevelNumber = level;
            LevelPage.Instance.isPlayScreen = false;
            Screens.setCurrentScreen(LevelPage.Instance);
            game.Until(() => LevelPage.Instance.isPlayScreen);
            game.Frames(100);
        }

        [Fact]
        public void The_music_button_stops_the_song_and_both_sound_buttons_hold_after_a_restart()
        {
            if (MainPage.settingArray[1] == 1)
            {
                game.Tap(420, 715);
            }
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            int sound = MainPage.settingArray[0];
            game.Tap(420, 715);
            game.Tap(335, 715);
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
            Assert.Equal("1", Saved(0).Music);

            MainPage.GetCScoreList();
            Assert.Equal(1, MainPage.settingArray[1]);
            Assert.Equal(1 - sound, MainPage.settingArray[0]);
            game.Tap(420, 715);
            game.Tap(335, 715);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        [Fact]
        public void The_rate_button_reviews_and_opens_the_store_page()
        {
            new DatabaseHelperClass().UpdateInfo(3, "0");
            game.Tap(230, 715);
            Assert.Equal("1", Saved(0).Review);
            Assert.Equal(1, Printed("StartActivity: android.intent.action.VIEW market://details?id="));
        }

        /// <summary>A new run's launch: the save is read again, and the splash's end counts it.</summary>
        void Launch()
        {
            MainPage.GetCScoreList();
            FeedbackHelper.Default.State = FeedbackState.None;
            FeedbackHelper.Default.Initialise(Screens);
            game.Frames(90);
        }

        [Fact]
        public void The_rate_prompt_comes_on_the_fifth_and_tenth_launch_until_reviewed()
        {
            var db = new DatabaseHelperClass();
            db.UpdateInfo(3, "0");
            db.UpdateInfo(4, "3");
            Launch();
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            Launch();
            Assert.Same(RatePopUp.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal("5", Saved(0).Launch);
            game.Tap(240, 575);
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal("0", Saved(0).Review);

            db.UpdateInfo(4, "9");
            Launch();
            game.Tap(240, 480);
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal("1", Saved(0).Review);
            Assert.Equal(1, Printed("market://details?id="));
            db.UpdateInfo(4, "14");
            Launch();
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal("14", Saved(0).Launch);
        }

        [Fact]
        public void Back_asks_to_exit_on_the_menu_and_closes_what_is_open_elsewhere()
        {
            // What AndroidGameActivity.OnCreate sets, which the fixture does not run.
            Microsoft.Xna.Framework.Game.Activity = game.Activity;
            game.Activity.Window.DecorView.SystemUiVisibility = 0;
            const string exit = "[Dialog] Do you want to exit ?";
            Dialog(exit, "No", Screens.onBackKey);
            Dialog(exit, "", Screens.onBackKey);
            game.Until(() => game.Activity.Window.DecorView.SystemUiVisibility != 0);
            Assert.Equal(0, Printed("moved to the background"));
            Dialog(exit, "Yes", Screens.onBackKey);
            game.Until(() => Printed("Activity: moved to the background") == 1);
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);

            Open_Map(1);
            Screens.onBackKey();
            Assert.False(LevelPage.Instance.isPlayScreen);
            Screens.onBackKey();
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);

            Toy_Blast.GamePlay.levelNumber = 1;
            Screens.setCurrentScreen(Toy_Blast.GamePlay.Instance);
            Screens.onBackKey();
            Assert.Same(MessageBox.Instance, ScreenManager.updateableGameScreen);
            Screens.onBackKey();
            Assert.Same(Toy_Blast.GamePlay.Instance, ScreenManager.updateableGameScreen);
        }

        /// <summary>What OnCreate does on a new run: Facebook starts again from the kept token.</summary>
        FacebookIntegration Restart()
        {
            game.Activity.myfacebookvar = new FacebookIntegration(game.Activity);
            game.Activity.myfacebookvar.FaceBookInitialization();
            return game.Activity.myfacebookvar;
        }

        /// <summary>The Facebook button, the sign-in page answered, and the result's button.</summary>
        string Log_In()
        {
            FacebookIntegration facebook = game.Activity.myfacebookvar;
            Dialog("[Dialog] Facebook: log in", "Log in", () => game.Tap(340, 625));
            game.Until(() => facebook.is_successful_connected);
            string result = facebook.connecting_status;
            game.Tap(250, 645);
            Assert.False(facebook.fb_login_start);
            return result;
        }

        [Fact]
        public void Facebook_logs_in_shows_its_picture_on_the_map_stays_logged_in_and_logs_out()
        {
            FacebookIntegration facebook = game.Activity.myfacebookvar;
            Assert.Equal(0, facebook.login_status_button);
            game.Tap(340, 625);
            Assert.True(facebook.fb_login_start);
            Assert.Equal("Connecting to facebook....", facebook.connecting_status);
            player.Answer("Log in");
            game.Until(() => facebook.is_successful_connected);
            Assert.Contains("Successfully synchronised", facebook.connecting_status);
            Assert.Equal("Continue", MainPage.Instance.button_text);
            game.Tap(250, 645);
            Assert.False(facebook.fb_login_start);
            Assert.Equal(1, facebook.login_status_button);
            game.Until(() => facebook.profilePicture != null);
            Screens.setCurrentScreen(LevelPage.Instance);
            Assert.Same(facebook.profilePicture, Field(LevelPage.Instance, "fb_picture"));

            Screens.setCurrentScreen(MainPage.Instance);
            facebook = Restart();
            Assert.Equal(1, facebook.login_status_button);
            game.Until(() => facebook.profilePicture != null);
            game.Tap(340, 625);
            Assert.Equal(0, facebook.login_status_button);
            Assert.Equal(0, Restart().login_status_button);
        }

        [Fact]
        public void PlayFab_takes_the_device_progress_when_ahead_and_gives_its_own_when_behind()
        {
            // The device is ahead of a server that holds no progress (a first login to an empty
            // account leaves only the picture there), so the next first login pushes it.
            Restart();
            MainPage.LevelNumber = 3;
            MainPage.TotalCoins = 77;
            MainPage.Instance.adventure_starList_[0] = 3;
            MainPage.Instance.adventure_starList_[1] = 2;
            Log_In();
            game.Tap(340, 625);
            Restart();
            Assert.Contains("Fetched data", Log_In());
            game.Tap(340, 625);
            // The push answers on its own; it lands long before these frames end.
            game.Frames(30);

            // A new device, behind the server: the server's progress overwrites it and is saved.
            MainPage.LevelNumber = 1;
            MainPage.TotalCoins = 0;
            MainPage.Instance.adventure_starList_[0] = MainPage.Instance.adventure_starList_[1] = 0;
            Restart();
            Assert.Contains("Fetched data", Log_In());
            game.Tap(340, 625);
            MainPage.GetCScoreList();
            Assert.Equal(3, MainPage.LevelNumber);
            Assert.Equal(77, MainPage.TotalCoins);
            Assert.Equal(3, MainPage.Instance.adventure_starList_[0]);
            Assert.Equal(2, MainPage.Instance.adventure_starList_[1]);
        }

        [Fact]
        public void A_free_video_on_the_map_gives_ten_coins_saved_and_flown_to_the_counter()
        {
            MainPage.TotalCoins = 30;
            Open_Map(1);
            game.Until(() => Screens.Is_Any_Vidoe_Ad_Available());
            game.Tap(410, 60);
            Assert.Equal(40, MainPage.TotalCoins);
            Assert.Equal("40", Saved(1).TotalCoin);
            Assert.Equal(1, Printed("Analytics event: User_Rewarded_Coins_google"));
            Assert.False(Screens.Is_Any_Vidoe_Ad_Available());
            Assert.Equal(10, ((System.Collections.IList)Field(Screens._coin_reward, "_coins")).Count);
        }

        [Fact]
        public void The_map_opens_reached_levels_with_their_stars_and_targets_and_keeps_locked_ones_shut()
        {
            MainPage.LevelNumber = 3;
            MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
            new DatabaseHelperClass().Insert(new tblStar("2", "3", "700"));
            MainPage.GetCScoreList();
            Assert.Equal(3, MainPage.Instance.adventure_starList_[1]);
            Open_Map(3);
            Assert.Equal(3, LevelPage.Instance.calculateLevel);
            Screens.onBackKey();

            game.Tap(334, 590);
            game.Frames(5);
            Assert.False(LevelPage.Instance.isPlayScreen);
            game.Tap(158, 555);
            Assert.True(LevelPage.Instance.isPlayScreen);
            Assert.Equal(2, LevelPage.Instance.calculateLevel);
            int targets = LevelMatrix.Instance.Data(2).GetProperty("targets").GetArrayLength();
            Assert.Equal(targets, Toy_Blast.GamePlay.Instance._list_of_target.Count);
        }

        [Fact]
        public void The_second_booster_unlocks_at_level_50_with_three_uses_saved()
        {
            LevelPage.Instance.is_active_power[1] = false;
            Open_Map(50);
            Assert.True(LevelPage.Instance.is_active_power[1]);
            Assert.Equal(3, LevelPage.Instance._power_count[1]);
            Assert.Equal("3", Saved(2).Launch);
            Assert.Equal("1", Saved(2).Sound);
        }

        [Fact]
        public void A_booster_with_no_uses_is_bought_three_for_coins_or_refused_with_too_few()
        {
            LevelPage.Instance.is_active_power[0] = true;
            LevelPage.Instance._power_count[0] = 0;
            MainPage.TotalCoins = 60;
            Open_Map(40);
            game.Tap(158, 520);
            Assert.Same(PowerAddScreen.Instance, ScreenManager.updateableGameScreen);
            game.Tap(320, 555);
            Assert.Same(LevelPage.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(3, LevelPage.Instance._power_count[0]);
            Assert.Equal(10, MainPage.TotalCoins);
            Assert.Equal("3", Saved(2).Language);
            Assert.Equal("10", Saved(1).TotalCoin);

            LevelPage.Instance._power_count[0] = 0;
            game.Tap(158, 520);
            Dialog("[Dialog] Not Enough Cookies", "Ok", () => game.Tap(320, 555));
            game.Until(() => ScreenManager.updateableGameScreen == LevelPage.Instance);
            Assert.Equal(0, LevelPage.Instance._power_count[0]);
            Assert.Equal(10, MainPage.TotalCoins);
        }

        /// <summary>A finger down, moved by dy a frame, and up.</summary>
        void Drag(float x, float y, float dy, int steps)
        {
            addEvent.Invoke(null, new object[] { 0, TouchLocationState.Pressed, new Vector2(x, y), true });
            for (int i = 1; i <= steps; i++)
            {
                game.Frames(1);
                addEvent.Invoke(null, new object[] { 0, TouchLocationState.Moved, new Vector2(x, y + i * dy), true });
            }
            game.Frames(1);
            addEvent.Invoke(null, new object[] { 0, TouchLocationState.Released, new Vector2(x, y + steps * dy), true });
            game.Frames(2);
        }

        [Fact]
        public void A_vertical_drag_scrolls_the_map_up_to_its_last_level_and_back_down_to_its_start()
        {
            Open_Map(1);
            Screens.onBackKey();
            float start = (float)Field(LevelPage.Instance, "CurrentYCord");
            Drag(240, 200, 40, 5);
            Assert.True((float)Field(LevelPage.Instance, "CurrentYCord") > start);
            Drag(240, 200, 400, 20);
            Assert.Equal(280 + 2685.954f, (float)Field(LevelPage.Instance, "CurrentYCord"));
            Drag(240, 700, -400, 20);
            Assert.Equal(0f, (float)Field(LevelPage.Instance, "CurrentYCord"));
        }
    }
}
