/*
 * Plays the screens around the board the way a player would. It taps screen coordinates, sends
 * back-key presses and injected drags, and answers console dialogs through the fixture. Each test
 * then checks the static game state, rows saved through DatabaseHelperClass, and how many times
 * given lines were printed, counted before and after an action. Private fields are read by
 * reflection. Because xUnit builds a new instance for each test, every test starts from the menu
 * that the constructor opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
    public class ScreensTests
    {
        /// <summary>
        /// Finds TouchPanel's non-public static AddEvent(int, TouchLocationState, Vector2, bool)
        /// once. If no such method exists, GetMethod returns null and Drag's Invoke throws.
        /// </summary>
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) });
        readonly GameFixture game;

        public ScreensTests(GameFixture game)
        {
            this.game = game;
            game.Menu();
        }

        static tblScore Saved(int row)
        {
            // Reads every saved row and indexes one. Row 0 holds the music, review and launch
            // values, row 1 the coins, and row 2 the booster counts under the Launch, Sound and
            // Language columns.
            return new DatabaseHelperClass().ReadModeInformation()[row];
        }

        static object Field(object owner, string name)
        {
            // Finds only non-public instance fields declared on the owner's runtime type, not
            // private fields of its base classes.
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static ScreenManager Screens => ScreenManager._instance;

        /// <summary>The map opened from the menu's Play, with its panel settled.</summary>
        void Open_Map(int level)
        {
            game.Open_Map(level);
            // 100 frames let the map's panel finish settling before the test taps it.
            game.Frames(100);
        }

        [Fact]
        public void The_music_button_stops_the_song_and_both_sound_buttons_hold_after_a_restart()
        {
            // A setting of 1 means the music is off, so it is first switched on and the test
            // always starts with the song playing.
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

            // Reading the save again shows that both buttons' states were stored: music off, and
            // sound flipped from its first value.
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
            // Column 3 is the review flag that Saved(0).Review reads; it is reset so the button
            // acts as if no review had been given.
            new DatabaseHelperClass().UpdateInfo(3, "0");
            int opened = game.Printed("StartActivity: android.intent.action.VIEW market://details?id=");
            game.Tap(230, 715);
            Assert.Equal("1", Saved(0).Review);
            Assert.Equal(opened + 1, game.Printed("StartActivity: android.intent.action.VIEW market://details?id="));
        }

        /// <summary>A new run's launch: the save is read again, and the splash's end counts it.</summary>
        void Launch()
        {
            MainPage.GetCScoreList();
            // Resetting the state makes Initialise run as on a fresh start. The 90 frames cover
            // the splash that counts the launch.
            FeedbackHelper.Default.State = FeedbackState.None;
            FeedbackHelper.Default.Initialise(Screens);
            game.Frames(90);
        }

        [Fact]
        public void The_rate_prompt_comes_on_the_fifth_and_tenth_launch_until_reviewed()
        {
            var db = new DatabaseHelperClass();
            db.UpdateInfo(3, "0");
            // A launch count of 3 becomes 4 on the first Launch, with no prompt, and 5 on the
            // second, which shows the prompt.
            db.UpdateInfo(4, "3");
            Launch();
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            Launch();
            Assert.Same(RatePopUp.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal("5", Saved(0).Launch);
            // Declining leaves the review flag at 0, so at launch 10 the prompt appears again.
            game.Tap(240, 575);
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal("0", Saved(0).Review);

            db.UpdateInfo(4, "9");
            Launch();
            int opened = game.Printed("market://details?id=");
            game.Tap(240, 480);
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal("1", Saved(0).Review);
            Assert.Equal(opened + 1, game.Printed("market://details?id="));
            // Once reviewed, the launch at 14 does not advance the count or show the prompt.
            db.UpdateInfo(4, "14");
            Launch();
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal("14", Saved(0).Launch);
        }

        [Fact]
        public void The_rate_prompt_follows_the_25th_level_won_and_once_rated_not_again_in_the_same_run()
        {
            new DatabaseHelperClass().UpdateInfo(3, "0");
            MainPage.GetCScoreList();
            game.Start_Level(25);
            game.Win();
            // Continue on the win screen leads to the rate prompt, and the 90 frames let it become
            // ready for taps.
            game.Tap(342, 572);
            game.Until(() => ScreenManager.updateableGameScreen == RatePopUp.Instance);
            game.Frames(90);
            game.Tap(240, 480);
            Assert.Equal("1", Saved(0).Review);

            game.Start_Level(25);
            game.Win();
            game.Tap(342, 572);
            // After rating, the same win goes straight to the map and is still there 10 frames
            // later.
            game.Until(() => ScreenManager.updateableGameScreen == LevelPage.Instance);
            game.Frames(10);
            Assert.Same(LevelPage.Instance, ScreenManager.updateableGameScreen);
        }

        [Fact]
        public void Back_on_the_map_closes_the_panel_then_leaves_and_on_the_menu_asks_to_exit()
        {
            Open_Map(1);
            game.Back();
            Assert.False(LevelPage.Instance.isPlayScreen);
            game.Back();
            Assert.Same(MainPage.Instance, ScreenManager.updateableGameScreen);

            // What AndroidGameActivity.OnCreate sets, which the fixture does not run.
            Microsoft.Xna.Framework.Game.Activity = game.Activity;
            const string exit = "[Dialog] Do you want to exit ?";
            foreach (string stay in new[] { "No", "" })
            {
                // Each answer that keeps the game running is confirmed by the UI flags, cleared
                // here, being set again after the dialog closes.
                game.Activity.Window.DecorView.SystemUiVisibility = 0;
                game.Dialog(exit, stay, game.Back);
                game.Until(() => game.Activity.Window.DecorView.SystemUiVisibility != 0);
            }
            // No exit line appears in the five frames after staying. Only "Yes" adds exactly one.
            int left = game.Printed("the game ends");
            game.Frames(5);
            Assert.Equal(left, game.Printed("the game ends"));
            game.Dialog(exit, "Yes", game.Back);
            game.Until(() => game.Printed("Activity: moved to the background, the game ends") == left + 1);
        }

        /// <summary>What OnCreate does on a new run: Facebook starts again from the kept token.</summary>
        FacebookIntegration Restart()
        {
            // A new FacebookIntegration built on the same activity stands for the next run. It
            // starts from whatever login the previous instance kept.
            game.Activity.myfacebookvar = new FacebookIntegration(game.Activity);
            game.Activity.myfacebookvar.FaceBookInitialization();
            return game.Activity.myfacebookvar;
        }

        /// <summary>The Facebook button, the sign-in page answered, and the result's button.</summary>
        string Log_In()
        {
            FacebookIntegration facebook = game.Activity.myfacebookvar;
            game.Dialog("[Dialog] Facebook: log in", "Log in", () => game.Tap(340, 625));
            game.Until(() => facebook.is_successful_connected);
            // The status is read before the result's button is tapped, and the caller checks it
            // for "Fetched data".
            string result = facebook.connecting_status;
            game.Tap(250, 645);
            Assert.False(facebook.fb_login_start);
            return result;
        }

        [Fact]
        public void Facebook_logs_in_shows_its_picture_on_the_map_stays_logged_in_and_logs_out()
        {
            FacebookIntegration facebook = game.Activity.myfacebookvar;
            // Status 0 means logged out. Tapping the button starts login and shows the connecting
            // text until the dialog is answered.
            Assert.Equal(0, facebook.login_status_button);
            game.Tap(340, 625);
            Assert.True(facebook.fb_login_start);
            Assert.Equal("Connecting to facebook....", facebook.connecting_status);
            game.Answer("Log in");
            game.Until(() => facebook.is_successful_connected);
            Assert.Contains("Successfully synchronised", facebook.connecting_status);
            Assert.Equal("Continue", MainPage.Instance.button_text);
            game.Tap(250, 645);
            Assert.False(facebook.fb_login_start);
            Assert.Equal(1, facebook.login_status_button);
            game.Until(() => facebook.profilePicture != null);
            game.Open_Map(MainPage.LevelNumber);
            // The map shows the same picture object that the login loaded.
            Assert.Same(facebook.profilePicture, Field(LevelPage.Instance, "fb_picture"));

            Screens.setCurrentScreen(MainPage.Instance);
            facebook = Restart();
            Assert.Equal(1, facebook.login_status_button);
            game.Until(() => facebook.profilePicture != null);
            game.Frames(30);
            // After the restart has settled, one tap on the same button logs out and the status
            // returns to 0.
            game.Tap(340, 625);
            Assert.Equal(0, facebook.login_status_button);

            // Logged out: no picture on the map, and a level won reaches no server.
            string server = Directory.GetFiles(Path.Combine(game.Home, "Documents"), "playfab_*.json").Single();
            string kept = File.ReadAllText(server);
            game.Open_Map(1);
            Assert.Same(Screens.blank, Field(LevelPage.Instance, "fb_picture"));
            game.Tap(240, 620);
            game.Until(() => ScreenManager.updateableGameScreen == Toy_Blast.GamePlay.Instance);
            game.Win();
            game.Frames(30);
            Assert.Equal(kept, File.ReadAllText(server));
            // The logout is kept, because the next run starts logged out.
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
            // Logging in and straight out again leaves only the picture on the server, as the
            // comment above states.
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
            // The values are read again from the save, so they show that the server's progress was
            // stored, not only held in memory.
            Assert.Equal(3, MainPage.LevelNumber);
            Assert.Equal(77, MainPage.TotalCoins);
            Assert.Equal(3, MainPage.Instance.adventure_starList_[0]);
            Assert.Equal(2, MainPage.Instance.adventure_starList_[1]);
        }

        [Fact]
        public void A_free_video_on_the_map_gives_ten_coins_saved_and_flown_to_the_counter()
        {
            // The video reward takes 30 coins to 40, saves the new total in row 1 and tracks the
            // event once. The ad is then no longer offered, and ten coin sprites fly to the
            // counter.
            MainPage.TotalCoins = 30;
            Open_Map(1);
            game.Until(() => Screens.Is_Any_Vidoe_Ad_Available());
            int tracked = game.Printed("Analytics event: User_Rewarded_Coins_google");
            game.Tap(410, 60);
            Assert.Equal(40, MainPage.TotalCoins);
            Assert.Equal("40", Saved(1).TotalCoin);
            Assert.Equal(tracked + 1, game.Printed("Analytics event: User_Rewarded_Coins_google"));
            Assert.False(Screens.Is_Any_Vidoe_Ad_Available());
            Assert.Equal(10, ((System.Collections.IList)Field(Screens._coin_reward, "_coins")).Count);
        }

        [Fact]
        public void The_map_opens_reached_levels_with_their_stars_and_targets_and_keeps_locked_ones_shut()
        {
            MainPage.LevelNumber = 3;
            // Level 2 is stored as passed, with a star row saying 3 stars, so star list index 1
            // reads 3 once the save is read again.
            MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
            new DatabaseHelperClass().Insert(new tblStar("2", "3", "700"));
            MainPage.GetCScoreList();
            Assert.Equal(3, MainPage.Instance.adventure_starList_[1]);
            Open_Map(3);
            Assert.Equal(3, LevelPage.Instance.calculateLevel);
            game.Back();

            // The tap at (334, 590) lands on a locked level and opens no panel. The tap at (158,
            // 555) opens level 2's panel.
            game.Tap(334, 590);
            game.Frames(5);
            Assert.False(LevelPage.Instance.isPlayScreen);
            game.Tap(158, 555);
            Assert.True(LevelPage.Instance.isPlayScreen);
            Assert.Equal(2, LevelPage.Instance.calculateLevel);
            // The panel's targets come from the level data, so their count must equal the number
            // of targets in that data.
            int targets = LevelMatrix.Instance.Data(2).GetProperty("targets").GetArrayLength();
            Assert.Equal(targets, Toy_Blast.GamePlay.Instance._list_of_target.Count);
            // Back closes a tapped panel, and it stays closed.
            game.Back();
            game.Tap(76, 585);
            Assert.Equal(1, LevelPage.Instance.calculateLevel);
            game.Back();
            game.Frames(5);
            Assert.False(LevelPage.Instance.isPlayScreen);
        }

        [Fact]
        public void The_second_booster_unlocks_at_level_50_and_chosen_on_the_panel_is_spent_and_placed_on_the_board_once()
        {
            // Marking the second booster inactive lets opening level 50 show that it unlocks with
            // 3 uses, stored in row 2.
            LevelPage.Instance.is_active_power[1] = false;
            Open_Map(50);
            Assert.True(LevelPage.Instance.is_active_power[1]);
            Assert.Equal(3, LevelPage.Instance._power_count[1]);
            Assert.Equal("3", Saved(2).Launch);
            Assert.Equal("1", Saved(2).Sound);

            game.Tap(238, 507);
            Assert.True(LevelPage.Instance.selected_power[1]);
            game.Tap(240, 620);
            game.Until(() => ScreenManager.updateableGameScreen == Toy_Blast.GamePlay.Instance);
            // Choosing the booster spends one use, from 3 to 2, and puts exactly one
            // Move_Bomb_Blast on the new board.
            Assert.Single(Toy_Blast.GamePlay._matrix.Cast<string>(), v => v == "Move_Bomb_Blast");
            Assert.Equal(2, LevelPage.Instance._power_count[1]);
            Assert.Equal("2", Saved(2).Launch);

            // The pause box's restart lays the board again without it.
            game.Back();
            // Back opens the pause box, and the 70 frames let it appear before restart is tapped.
            game.Frames(70);
            game.Tap(240, 415);
            game.Until(() => ScreenManager.updateableGameScreen == Toy_Blast.GamePlay.Instance);
            Assert.DoesNotContain("Move_Bomb_Blast", Toy_Blast.GamePlay._matrix.Cast<string>());
        }

        [Fact]
        public void A_booster_with_no_uses_is_bought_three_for_coins_or_refused_with_too_few()
        {
            LevelPage.Instance.is_active_power[0] = true;
            LevelPage.Instance._power_count[0] = 0;
            MainPage.TotalCoins = 60;
            Open_Map(40);
            // With no uses, tapping the booster opens the shop. Buying three takes the coins from
            // 60 to 10.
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
            // With only 10 coins left, a second purchase is refused, and both the booster count
            // and the coins stay the same.
            game.Dialog("[Dialog] Not Enough Cookies", "Ok", () => game.Tap(320, 555));
            game.Until(() => ScreenManager.updateableGameScreen == LevelPage.Instance);
            Assert.Equal(0, LevelPage.Instance._power_count[0]);
            Assert.Equal(10, MainPage.TotalCoins);
        }

        /// <summary>A finger down, moved by dy a frame, and up.</summary>
        void Drag(float x, float y, float dy, int steps)
        {
            // Finger 0 goes down at (x, y). Each step waits one frame and then moves it by dy from
            // the start: Drag(240, 200, 40, 5) passes through y = 240, 280 and so on up to 400.
            addEvent.Invoke(null, new object[] { 0, TouchLocationState.Pressed, new Vector2(x, y), true });
            for (int i = 1; i <= steps; i++)
            {
                game.Frames(1);
                addEvent.Invoke(null, new object[] { 0, TouchLocationState.Moved, new Vector2(x, y + i * dy), true });
            }
            game.Frames(1);
            // The finger is lifted where the last move ended. Two more frames let the map handle
            // the release.
            addEvent.Invoke(null, new object[] { 0, TouchLocationState.Released, new Vector2(x, y + steps * dy), true });
            game.Frames(2);
        }

        [Fact]
        public void A_vertical_drag_scrolls_the_map_up_to_its_last_level_and_back_down_to_its_start()
        {
            Open_Map(1);
            // Back closes the level panel, so the drags reach the map itself.
            game.Back();
            float start = (float)Field(LevelPage.Instance, "CurrentYCord");
            Drag(240, 200, 40, 5);
            Assert.True((float)Field(LevelPage.Instance, "CurrentYCord") > start);
            Drag(240, 200, 400, 20);
            // A long upward drag stops at the map's largest offset, and a long downward drag stops
            // at 0.
            Assert.Equal(280 + 2685.954f, (float)Field(LevelPage.Instance, "CurrentYCord"));
            Drag(240, 700, -400, 20);
            Assert.Equal(0f, (float)Field(LevelPage.Instance, "CurrentYCord"));
        }
    }
}
