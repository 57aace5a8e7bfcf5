using System.Linq;
using Microsoft.Xna.Framework;
using Shared;
using Toy_Blast;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The board core: a level played from its start to the summary, the loss with its offers,
    /// the pause box, and the rules they rest on.
    /// </summary>
    [Collection("game")]
    public class BoardTests
    {
        readonly GameFixture game;
        static Toy_Blast.Code_Files.GamePlay Board => Toy_Blast.GamePlay.Instance;

        public BoardTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Starts a level from the map as its Play button does, then lays out a quiet board of colours 3
        /// and 4 in a checker, so no group forms but those a test sets.
        /// </summary>
        void Start(int level)
        {
            game.Start_Level(level);
            game.Checker(3);
            game.Frames(2);
        }

        void Settle()
        {
            game.Until(() => Board.canDetectTouch || ScreenManager.fadedGameScreen != null);
        }

        [Fact]
        public void A_level_played_to_its_targets_is_won_saved_and_opens_the_next()
        {
            MainPage.LevelNumber = 1;
            int coins = MainPage.TotalCoins;
            Start(1);
            Board._list_of_target[0].Target_count = Board._list_of_target[0].Level_display_count = 2;
            Board._list_of_target[1].Target_count = Board._list_of_target[1].Level_display_count = 2;
            int bottom = Toy_Blast.GamePlay.rows - 1;
            Toy_Blast.GamePlay._matrix[bottom, 0] = Toy_Blast.GamePlay._matrix[bottom - 1, 0] = "Move_Block1";
            Toy_Blast.GamePlay._matrix[bottom, 5] = Toy_Blast.GamePlay._matrix[bottom - 1, 5] = "Move_Block2";

            game.Tap_Cell(bottom, 0);
            Settle();
            Assert.Equal(19, Toy_Blast.GamePlay.moves);
            Assert.Equal(0, Board._list_of_target[0].Target_count);
            game.Tap_Cell(bottom, 5);
            game.Until(() => ScreenManager.drawableGameScreen == GameSummary.Instance, 900);

            Assert.True(GameSummary.isLevelComplete);
            Assert.Equal(40, Toy_Blast.GamePlay.levelScore);
            Assert.Equal(2, MainPage.LevelNumber);
            Assert.True(MainPage.Instance.adventure_starList_[0] >= 1);
            Assert.Equal(coins + GameSummary.coin_given, MainPage.TotalCoins);
            var saved = new DBHelper.DatabaseHelperClass().ReadLevelInfo(1);
            Assert.Equal("40", saved.Score);
            Assert.Equal("2", new DBHelper.DatabaseHelperClass().ReadModeInformation()[1].Level);
        }

        [Fact]
        public void Out_of_moves_the_board_offers_a_video_then_moves_for_coins_then_fails()
        {
            Start(1);
            Toy_Blast.GamePlay.moves = 1;
            MainPage.TotalCoins = 60;
            int bottom = Toy_Blast.GamePlay.rows - 1;
            Toy_Blast.GamePlay._matrix[bottom, 0] = Toy_Blast.GamePlay._matrix[bottom - 1, 0] = "Move_Block1";
            ScreenManager._instance.can_load_reward_video = true;
            game.Until(() => ScreenManager._instance.Is_Any_Vidoe_Ad_Available(), 200);

            game.Tap_Cell(bottom, 0);
            game.Until(() => ScreenManager.updateableGameScreen == RewardVideoPopUp.Instance, 900);
            ScreenManager._instance.onBackKey();
            Assert.Same(BuyScreen.Instance, ScreenManager.updateableGameScreen);
            Board.canGoFurther = true;
            ScreenManager._instance.swapScreen();
            game.Frames(2);

            Assert.Same(GameSummary.Instance, ScreenManager.updateableGameScreen);
            Assert.False(GameSummary.isLevelComplete);
            Assert.True(Toy_Blast.GamePlay.isGameSummaryPage);
        }

        [Fact]
        public void A_watched_video_gives_moves_and_play_goes_on()
        {
            Start(1);
            Toy_Blast.GamePlay.moves = 0;
            Board.RewardUserMoves();
            Assert.Equal(5, Toy_Blast.GamePlay.moves);
            Assert.True(Board.canDetectTouch);
        }

        [Fact]
        public void Back_pauses_the_board_and_the_pause_box_restarts_the_level()
        {
            Start(1);
            int bottom = Toy_Blast.GamePlay.rows - 1;
            Toy_Blast.GamePlay._matrix[bottom, 0] = Toy_Blast.GamePlay._matrix[bottom - 1, 0] = "Move_Block1";
            game.Tap_Cell(bottom, 0);
            Settle();
            Assert.Equal(19, Toy_Blast.GamePlay.moves);

            ScreenManager._instance.onBackKey();
            Assert.Same(Shared.MessageBox.Instance, ScreenManager.updateableGameScreen);
            Shared.MessageBox.Instance.updtion(1);

            Assert.Same(Toy_Blast.GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(20, Toy_Blast.GamePlay.moves);
            Assert.Equal(0, Toy_Blast.GamePlay.levelScore);
            Assert.Equal(10, Board._list_of_target[0].Target_count);
        }

        [Fact]
        public void A_lone_cube_does_nothing_and_a_group_is_its_touching_cubes_of_one_colour()
        {
            Start(1);
            Toy_Blast.GamePlay._matrix[3, 3] = "Move_Block1";
            game.Tap_Cell(3, 3);
            Assert.Equal(20, Toy_Blast.GamePlay.moves);
            Assert.True(Board.canDetectTouch);

            Toy_Blast.GamePlay._matrix[3, 4] = "Move_Block1";
            Toy_Blast.GamePlay._matrix[4, 4] = "Move_Block1";
            Toy_Blast.GamePlay._matrix[4, 3] = "Move_Block2";
            Toy_Blast.GamePlay._matrix[5, 5] = "Move_Block1";
            var group = Board.Find_Group(3, 3);
            Assert.Equal(new[] { new Point(3, 3), new Point(3, 4), new Point(4, 4) }.OrderBy(p => p.X * 10 + p.Y), group.OrderBy(p => p.X * 10 + p.Y));
        }

        [Fact]
        public void Pieces_fall_into_empty_cells_past_holes_and_new_ones_fill_the_top()
        {
            Start(1);
            Toy_Blast.GamePlay._matrix[7, 1] = "Blank";
            Toy_Blast.GamePlay._matrix[6, 1] = "None";
            Toy_Blast.GamePlay._matrix[5, 1] = "Move_Block1";
            Toy_Blast.GamePlay._matrix[7, 2] = "Blank";
            Toy_Blast.GamePlay._matrix[6, 2] = "Fixed_Ice";
            Assert.True(Board.Fill_Board());
            game.Until(() => Board._list_of_new_created_blocks.Count == 0);

            Assert.Equal("Move_Block1", Toy_Blast.GamePlay._matrix[7, 1]);
            Assert.Equal("None", Toy_Blast.GamePlay._matrix[6, 1]);
            Assert.StartsWith("Move_Block", Toy_Blast.GamePlay._matrix[5, 1]);
            Assert.Equal("Blank", Toy_Blast.GamePlay._matrix[7, 2]);
            Assert.False(Board.Fill_Board());
        }

        [Fact]
        public void Stars_are_earned_as_the_score_passes_each_star_score()
        {
            Start(1);
            Board.bar_length = 0;
            Board.InterSectWithBar(299 * Toy_Blast.GamePlay.stepSize);
            Assert.Equal(0, Toy_Blast.GamePlay.levelStar);
            Board.InterSectWithBar(600 * Toy_Blast.GamePlay.stepSize);
            Assert.Equal(2, Toy_Blast.GamePlay.levelStar);
            Assert.Equal(2, Toy_Blast.GamePlay.starCount);
        }
    }
}
