/*
 * Drives the one shared running game through the map, board taps, back presses and whole frames,
 * and checks the board's static state, the summary screen, the coins and the rows saved in the
 * database. Most tests start a level through the map and then write cells, moves and targets
 * straight into GamePlay so that only the groups they set can form. Small helpers build the common
 * setups, a quiet board, a last move or the video offer, that several tests then branch from. The
 * fixture is shared and tests run one at a time, so values such as TotalCoins and LevelNumber
 * carry over from test to test, and each test sets whatever it asserts on.
 */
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
        /// <summary>
        /// Instance members such as the targets, canDetectTouch and Find_Group are reached through
        /// this property, while static ones such as _matrix, moves and levelScore are reached
        /// through Toy_Blast.GamePlay.
        /// </summary>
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
            // Checker runs after the level has loaded, because loading lays out the level's own
            // cubes, which would otherwise form groups of their own; two frames then run before
            // the test writes cells or taps.
            game.Checker(3);
            game.Frames(2);
        }

        void Settle()
        {
            // Ends on whichever comes first: the board taking touches again, or a screen fade
            // starting, which is what happens when the tap has ended the level. The wait is at
            // most 600 frames.
            game.Until(() => Board.canDetectTouch || ScreenManager.fadedGameScreen != null);
        }

        [Fact]
        public void A_level_played_to_its_targets_is_won_saved_and_opens_the_next()
        {
            Start(1);
            int coins = MainPage.TotalCoins;
            // Each target needs two cubes, so one pair of each colour meets it.
            Board._list_of_target[0].Target_count = Board._list_of_target[0].Level_display_count = 2;
            Board._list_of_target[1].Target_count = Board._list_of_target[1].Level_display_count = 2;
            int bottom = Toy_Blast.GamePlay.rows - 1;
            // A vertical pair of colour 1 on column 0; on the checker of colours 3 and 4 the two
            // cubes touch only each other.
            Toy_Blast.GamePlay._matrix[bottom, 0] = Toy_Blast.GamePlay._matrix[bottom - 1, 0] = "Move_Block1";
            Toy_Blast.GamePlay._matrix[bottom, 5] = Toy_Blast.GamePlay._matrix[bottom - 1, 5] = "Move_Block2";

            game.Tap_Cell(bottom, 0);
            Settle();
            // One tap uses one of level 1's 20 moves.
            Assert.Equal(19, Toy_Blast.GamePlay.moves);
            Assert.Equal(0, Board._list_of_target[0].Target_count);
            game.Tap_Cell(bottom, 5);
            // The winning tap runs through its animations before the summary appears, so the wait
            // is allowed 900 frames.
            game.Until(() => ScreenManager.drawableGameScreen == GameSummary.Instance, 900);

            Assert.True(GameSummary.isLevelComplete);
            // Four cubes cleared at 10 a cube.
            Assert.Equal(40, Toy_Blast.GamePlay.levelScore);
            Assert.Equal(2, MainPage.LevelNumber);
            Assert.True(MainPage.Instance.adventure_starList_[0] >= 1);
            Assert.Equal(coins + GameSummary.coin_given, MainPage.TotalCoins);
            var saved = new DBHelper.DatabaseHelperClass().ReadLevelInfo(1);
            Assert.Equal("40", saved.Score);
            // Entry 1 of the mode information holds the saved level progress, now at 2.
            Assert.Equal("2", new DBHelper.DatabaseHelperClass().ReadModeInformation()[1].Level);
        }

        static ScreenManager Screens => ScreenManager._instance;

        /// <summary>A pair on the bottom left, tapped; the tap takes the last move given.</summary>
        void Last_Move()
        {
            // With one move left, this tap spends it, so the level turns to the out-of-moves
            // offers.
            Toy_Blast.GamePlay.moves = 1;
            int bottom = Toy_Blast.GamePlay.rows - 1;
            Toy_Blast.GamePlay._matrix[bottom, 0] = Toy_Blast.GamePlay._matrix[bottom - 1, 0] = "Move_Block1";
            game.Tap_Cell(bottom, 0);
        }

        /// <summary>Level 1 with 60 coins and a video loaded, played to its last move: the video is offered.</summary>
        void Video_Offered()
        {
            Start(1);
            // 60 coins are enough for the 50-coin five-move offer that follows once the video is
            // spent, leaving 10.
            MainPage.TotalCoins = 60;
            // The video is available before the last move is played, so the first offer shown is
            // the video one.
            game.Until(() => Screens.Is_Any_Vidoe_Ad_Available());
            Last_Move();
            game.Until(() => ScreenManager.updateableGameScreen == RewardVideoPopUp.Instance, 900);
            // 70 frames let the popup finish coming in; the tests give the summary and the buy
            // screen the same wait before tapping them.
            game.Frames(70);
        }

        [Fact]
        public void The_summary_keeps_the_best_score_and_its_buttons_retry_go_on_to_the_next_level_and_home()
        {
            game.Start_Level(3);
            // Win lays its own checker, so no Start is needed; three cubes score 30.
            game.Win(3);
            Assert.Equal(30, Toy_Blast.GamePlay.levelScore);

            // Retry on the summary, which reopens level 3.
            game.Tap(242, 572);
            game.Until(() => ScreenManager.drawableGameScreen == Toy_Blast.GamePlay.Instance);
            Assert.Equal(3, Toy_Blast.GamePlay.levelNumber);
            game.Win();
            Assert.Equal(20, Toy_Blast.GamePlay.levelScore);
            // A lower second score of 20 leaves the summary's private best score at 30, read by
            // reflection, and leaves the saved score at 30.
            Assert.Equal(30, (int)typeof(GameSummary).GetField("best_score", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameSummary.Instance));
            Assert.Equal("30", new DBHelper.DatabaseHelperClass().ReadLevelInfo(3).Score);

            // Next on the summary opens the map with the panel for level 4; its Play button is the
            // same one Start_Level taps.
            game.Tap(342, 572);
            game.Until(() => LevelPage.Instance.isPlayScreen);
            Assert.Equal(4, LevelPage.Instance.calculateLevel);
            game.Tap(240, 620);
            game.Until(() => ScreenManager.updateableGameScreen == Toy_Blast.GamePlay.Instance);
            Assert.Equal(4, Toy_Blast.GamePlay.levelNumber);
            game.Win();
            // Home on the summary.
            game.Tap(142, 572);
            game.Until(() => ScreenManager.updateableGameScreen == MainPage.Instance);
        }

        [Fact]
        public void The_tenth_level_won_shows_an_interstitial_which_gives_neither_moves_nor_coins()
        {
            game.Start_Level(10);
            game.Until(() => Screens.Is_Interstitial_Loaded());
            int coins = MainPage.TotalCoins, moves = Toy_Blast.GamePlay.moves;
            int shown = game.Printed("Ads: interstitial shown");
            game.Win();
            Assert.Equal(shown + 1, game.Printed("Ads: interstitial shown"));
            // Only the single winning tap is charged; the interstitial adds no moves.
            Assert.Equal(moves - 1, Toy_Blast.GamePlay.moves);
            Assert.Equal(coins + GameSummary.coin_given, MainPage.TotalCoins);
        }

        [Fact]
        public void Out_of_moves_the_video_declined_leads_to_moves_for_coins_and_closed_to_the_failed_summary_which_retries()
        {
            Video_Offered();
            // Closing the video offer leads to the moves-for-coins offer rather than straight to
            // the failed summary.
            game.Tap(395, 335);
            Assert.Same(BuyScreen.Instance, ScreenManager.updateableGameScreen);
            game.Frames(70);
            game.Tap(395, 330);
            game.Until(() => ScreenManager.updateableGameScreen == GameSummary.Instance);
            Assert.False(GameSummary.isLevelComplete);
            // Declining both offers costs nothing.
            Assert.Equal(60, MainPage.TotalCoins);

            game.Frames(70);
            game.Tap(312, 552);
            game.Until(() => ScreenManager.updateableGameScreen == Toy_Blast.GamePlay.Instance);
            // Retry gives level 1's full 20 moves again.
            Assert.Equal(20, Toy_Blast.GamePlay.moves);
        }

        [Fact]
        public void Out_of_moves_the_video_gives_moves_then_coins_buy_five_then_with_neither_the_level_fails()
        {
            Video_Offered();
            // Watching the video returns the player to the board with five moves.
            game.Tap(240, 529);
            Assert.Same(Toy_Blast.GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(5, Toy_Blast.GamePlay.moves);
            int bottom = Toy_Blast.GamePlay.rows - 1;
            Toy_Blast.GamePlay._matrix[bottom, 3] = Toy_Blast.GamePlay._matrix[bottom - 1, 3] = "Move_Block2";
            game.Tap_Cell(bottom, 3);
            // Checked right after the tap, before the board settles: the move is taken at the tap.
            Assert.Equal(5 - 1, Toy_Blast.GamePlay.moves);
            Settle();

            // The video is spent: 50 of the player's coins buy five moves.
            Last_Move();
            game.Until(() => ScreenManager.updateableGameScreen == BuyScreen.Instance, 900);
            game.Frames(70);
            // Buys five moves: 60 coins drop to 10, and the new total is saved at once.
            game.Tap(240, 550);
            Assert.Same(Toy_Blast.GamePlay.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(5, Toy_Blast.GamePlay.moves);
            Assert.Equal(10, MainPage.TotalCoins);
            Assert.Equal("10", new DBHelper.DatabaseHelperClass().ReadModeInformation()[1].TotalCoin);

            // With the video spent and only 10 coins left, neither offer follows, and the level
            // goes straight to the failed summary.
            Last_Move();
            game.Until(() => ScreenManager.updateableGameScreen == GameSummary.Instance, 900);
            Assert.False(GameSummary.isLevelComplete);
            game.Frames(70);
            // Home on the failed summary.
            game.Tap(162, 552);
            game.Until(() => ScreenManager.updateableGameScreen == MainPage.Instance);
        }

        [Fact]
        public void Back_on_the_board_pauses_it_and_the_pause_box_resumes_restarts_and_quits()
        {
            Start(1);
            int bottom = Toy_Blast.GamePlay.rows - 1;
            Toy_Blast.GamePlay._matrix[bottom, 0] = Toy_Blast.GamePlay._matrix[bottom - 1, 0] = "Move_Block1";
            game.Tap_Cell(bottom, 0);
            Settle();
            Assert.Equal(19, Toy_Blast.GamePlay.moves);

            // Back while playing opens the pause box, which takes taps after the same 70-frame
            // wait.
            game.Back();
            Assert.Same(Shared.MessageBox.Instance, ScreenManager.updateableGameScreen);
            game.Frames(70);
            // Resume keeps the move count the board had.
            game.Tap(370, 415);
            game.Until(() => ScreenManager.updateableGameScreen == Toy_Blast.GamePlay.Instance);
            Assert.Equal(19, Toy_Blast.GamePlay.moves);

            game.Back();
            game.Frames(70);
            // Restart brings level 1 back as it began: 20 moves, no score, and the first target
            // needing 10 again.
            game.Tap(240, 415);
            game.Until(() => ScreenManager.updateableGameScreen == Toy_Blast.GamePlay.Instance);
            Assert.Equal(20, Toy_Blast.GamePlay.moves);
            Assert.Equal(0, Toy_Blast.GamePlay.levelScore);
            Assert.Equal(10, Board._list_of_target[0].Target_count);

            game.Back();
            game.Frames(70);
            // Quit leads to the main menu.
            game.Tap(110, 415);
            game.Until(() => ScreenManager.updateableGameScreen == MainPage.Instance);
        }

        [Fact]
        public void A_lone_cube_does_nothing_and_a_group_is_its_touching_cubes_of_one_colour()
        {
            Start(1);
            Toy_Blast.GamePlay._matrix[3, 3] = "Move_Block1";
            // The tapped cube has no neighbour of its colour, so no move is spent and the board
            // still takes touches.
            game.Tap_Cell(3, 3);
            Assert.Equal(20, Toy_Blast.GamePlay.moves);
            Assert.True(Board.canDetectTouch);

            Toy_Blast.GamePlay._matrix[3, 4] = "Move_Block1";
            Toy_Blast.GamePlay._matrix[4, 4] = "Move_Block1";
            // Colour 2 touches the group but does not join it, and (5,5) meets (4,4) only at a
            // corner.
            Toy_Blast.GamePlay._matrix[4, 3] = "Move_Block2";
            Toy_Blast.GamePlay._matrix[5, 5] = "Move_Block1";
            var group = Board.Find_Group(3, 3);
            // Points are (row, col); both sides are ordered by row * 10 + col, which gives a
            // single order while the columns stay below 10.
            Assert.Equal(new[] { new Point(3, 3), new Point(3, 4), new Point(4, 4) }.OrderBy(p => p.X * 10 + p.Y), group.OrderBy(p => p.X * 10 + p.Y));
        }

        [Fact]
        public void Pieces_fall_into_empty_cells_past_holes_and_new_ones_fill_the_top()
        {
            Start(1);
            // In column 1 an empty cell lies under a hole ("None"), with a cube above the hole; in
            // column 2 an empty cell lies under fixed ice.
            Toy_Blast.GamePlay._matrix[7, 1] = "Blank";
            Toy_Blast.GamePlay._matrix[6, 1] = "None";
            Toy_Blast.GamePlay._matrix[5, 1] = "Move_Block1";
            Toy_Blast.GamePlay._matrix[7, 2] = "Blank";
            Toy_Blast.GamePlay._matrix[6, 2] = "Fixed_Ice";
            Assert.True(Board.Fill_Board());
            // The fill is finished once no newly created block is still moving.
            game.Until(() => Board._list_of_new_created_blocks.Count == 0);

            // The cube drops past the hole into row 7, the hole stays a hole, and a new cube of
            // any colour fills row 5.
            Assert.Equal("Move_Block1", Toy_Blast.GamePlay._matrix[7, 1]);
            Assert.Equal("None", Toy_Blast.GamePlay._matrix[6, 1]);
            Assert.StartsWith("Move_Block", Toy_Blast.GamePlay._matrix[5, 1]);
            // Fixed ice does not fall, so the cell under it stays empty, and a second fill finds
            // nothing left to do.
            Assert.Equal("Blank", Toy_Blast.GamePlay._matrix[7, 2]);
            Assert.False(Board.Fill_Board());
        }

        /// <summary>The first count cells of the board, row by row, made cubes of colour 1; the first is tapped.</summary>
        void Tap_Group(int count)
        {
            Point first = new Point(-1, -1);
            for (int row = 0; row < Toy_Blast.GamePlay.rows && count > 0; row++)
            {
                for (int col = 0; col < Toy_Blast.GamePlay.cols && count > 0; col++)
                {
                    // Holes are skipped, so count only counts real cells.
                    if (Toy_Blast.GamePlay._matrix[row, col] != "None")
                    {
                        Toy_Blast.GamePlay._matrix[row, col] = "Move_Block1";
                        first = first.X < 0 ? new Point(row, col) : first;
                        count--;
                    }
                }
            }
            game.Tap_Cell(first.X, first.Y);
            // Waits for the floating score to land in levelScore before the test reads it.
            game.Until(() => Board.listOfMovingScore.Count == 0);
        }

        [Fact]
        public void A_star_is_earned_when_the_score_reaches_its_star_score_and_the_third_of_1500_is_saved()
        {
            Start(1);
            Tap_Group(30);
            // Thirty cubes at 10 a cube; level 1's first star score is therefore at most 300.
            Assert.Equal(300, Toy_Blast.GamePlay.levelScore);
            Assert.Equal(1, Toy_Blast.GamePlay.levelStar);

            // Level 12's stars are 600, 1000 and 1500: two boards of one colour pass them all.
            Start(12);
            Tap_Group(100);
            Settle();
            // Re-lays a quiet board so that the second tap clears another group of the same size.
            game.Checker(3);
            Tap_Group(100);
            Assert.True(Toy_Blast.GamePlay.levelScore >= 1500);
            Assert.Equal(3, Toy_Blast.GamePlay.levelStar);
            Settle();
            // Win saves the stars the level has reached; it has already passed the third star
            // score.
            game.Win();
            Assert.Equal("3", new DBHelper.DatabaseHelperClass().ReadLevelInfo(12).Star);
        }

        [Fact]
        public void Back_on_the_video_offer_and_then_on_the_moves_for_coins_offer_counts_as_their_close()
        {
            Video_Offered();
            game.Back();
            // Back on the video offer acts as its close and leads to the moves-for-coins offer.
            Assert.Same(BuyScreen.Instance, ScreenManager.updateableGameScreen);
            game.Back();
            // Back on that offer closes it too and leads to the failed summary, with the coins
            // untouched.
            game.Until(() => ScreenManager.updateableGameScreen == GameSummary.Instance);
            Assert.False(GameSummary.isLevelComplete);
            Assert.Equal(60, MainPage.TotalCoins);
        }
    }
}
