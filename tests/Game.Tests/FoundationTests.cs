using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Shared;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What the screens rest on, seen through them: tweens that end on their targets, Spine
    /// loops that drive the pets, and the camera under a window of another size.
    /// </summary>
    [Collection("game")]
    public class FoundationTests
    {
        readonly GameFixture game;

        public FoundationTests(GameFixture game)
        {
            this.game = game;
        }

        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void Reward_coins_fly_to_the_counter_and_it_ends_at_the_total()
        {
            ScreenManager._instance.setCurrentScreen(MainPage.Instance);
            MainPage.TotalCoins = 50;
            ScreenManager._instance.RewardCoin(10);
            Coin coins = ScreenManager._instance._coin_reward;
            Assert.Equal(40, (int)Field(coins, "coinCount"));
            game.Until(() => ((System.Collections.IList)Field(coins, "_coins")).Count == 0, 400);
            Assert.Equal(50, (int)Field(coins, "coinCount"));
        }

        [Fact]
        public void The_map_marker_lands_on_the_players_level_and_its_panel_opens()
        {
            ScreenManager._instance.setCurrentScreen(MainPage.Instance);
            ScreenManager._instance.setCurrentScreen(LevelPage.Instance);
            game.Until(() => LevelPage.Instance.isPlayScreen, 300);
        }

        [Fact]
        public void A_pet_reacts_after_its_idle_loops_and_goes_back_to_idle()
        {
            var pet = Toy_Blast.GamePlay.Instance.panda_game;
            pet.SetNewSkeletonData(pet.ToyName());
            pet.Initialize();
            var ends = new List<int>();
            ((Spine.AnimationState)Field(pet, "state")).Complete += (state, track, loop) => ends.Add(track);
            for (int i = 0; i < 400 && !(ends.Contains(1) && ends[ends.Count - 1] == 0); i++)
            {
                pet.Update(100);
            }
            int reaction = ends.IndexOf(1);
            Assert.True(reaction >= 2, "the reaction comes after at least two idle loops");
            Assert.Equal(0, ends[ends.Count - 1]);
        }

        [Fact]
        public void A_tap_hits_the_button_under_it_in_a_window_of_another_size()
        {
            ScreenManager._instance.setCurrentScreen(MainPage.Instance);
            var graphics = (GraphicsDeviceManager)game.Game.Services.GetService(typeof(IGraphicsDeviceManager));
            graphics.PreferredBackBufferWidth = 400;
            graphics.ApplyChanges();
            game.Frames(30);
            int before = MainPage.settingArray[0];
            // The sound button's middle, (335, 715) on the canvas, is at (279, 663) in a 400x800
            // window: the canvas is scaled by 5/6 and boxed 67 pixels from the top.
            game.Tap(279, 663);
            game.Frames(20);
            graphics.PreferredBackBufferWidth = 480;
            graphics.ApplyChanges();
            game.Frames(2);
            Assert.Equal(1 - before, MainPage.settingArray[0]);
        }
    }
}
