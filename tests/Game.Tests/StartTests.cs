/*
 * Checks the first run and the main menu's sound toggle. Before each test the constructor opens
 * the menu and steps thirty frames, and the tests then check the save file, the screen shown and
 * the stored settings.
 */
using System.IO;
using System.Linq;
using Shared;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
            game.Menu();
            game.Frames(30);
        }

        [Fact]
        public void The_start_creates_the_save_and_opens_the_main_menu_after_the_splash()
        {
            Assert.True(File.Exists(Path.Combine(game.Home, "Documents", "db.sqlite")));
            Assert.Same(MainPage.Instance, ScreenManager.drawableGameScreen);
            Assert.NotEmpty(new DBHelper.DatabaseHelperClass().ReadModeInformation());
        }

        [Fact]
        public void The_sound_button_flips_and_the_choice_is_saved()
        {
            int before = MainPage.settingArray[0];
            game.Tap(295 + 40, 675 + 40);
            game.Frames(20);
            // Comparing with 1 - before makes the check hold whichever value the setting started
            // at. The save stores the value as text.
            Assert.Equal(1 - before, MainPage.settingArray[0]);
            string saved = new DBHelper.DatabaseHelperClass().ReadModeInformation().First().Sound;
            Assert.Equal((1 - before).ToString(), saved);
        }
    }
}
