/*
 * Drives the game through a shared fixture to check special pieces and tools. Each test starts a
 * level, writes piece names straight into the static board matrix, taps cells or screen points,
 * and then steps frames until the board's pending lists drain. Only then does it check the matrix,
 * the hint matrix, target counts, score and saved data. Start resets the level before any cell is
 * overwritten, Put steps a frame so the game sees the written cells, and Blasts waits for a move
 * to settle.
 */
using System.Linq;
using Shared;
using Toy_Blast;
using Xunit;
using Board = Toy_Blast.Code_Files.GamePlay;

namespace Game.Tests
{
    /// <summary>
    /// Being in the game collection keeps these tests from running in parallel with other tests
    /// that touch the same static board.
    /// </summary>
    [Collection("game")]
    public class SpecialsTests
    {
        readonly GameFixture game;

        public SpecialsTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Starts a level as the map does, then lays a checker of two colours: no groups.</summary>
        void Start(int level)
        {
            // The level starts first because the checker overwrites the cells the level laid out.
            // After that, only cells written by Put can form a group.
            game.Start_Level(level);
            game.Checker(1);
            // One frame lets the game take in the checkered board before a test writes to it.
            game.Frames(1);
        }

        /// <summary>
        /// Writes one piece name into each listed cell without going through any game move, then
        /// steps a frame so hints and other per-frame state follow the new cells.
        /// </summary>
        void Put(string value, params (int r, int c)[] cells)
        {
            foreach (var (r, c) in cells)
                Board._matrix[r, c] = value;
            game.Frames(1);
        }

        /// <summary>Runs until every blast and merge of the move is done; the refill has not landed.</summary>
        void Blasts()
        {
            // Waiting on both lists covers moves that merge specials as well as moves that only
            // blast cubes.
            game.Until(() => Board.Instance._listOfSpecialCreate.Count == 0 && Board.Instance._listOfMatchedBlock.Count == 0);
        }

        [Fact]
        public void A_group_of_the_rocket_size_makes_a_rocket()
        {
            Start(6);
            // The five cubes in row 8 form one group; tapping its middle cell makes the special
            // there, and either rocket direction passes.
            Put("Move_Block3", (8, 0), (8, 1), (8, 2), (8, 3), (8, 4));
            game.Tap_Cell(8, 2);
            // Only the creation list is waited on, since the check reads just the cell where the
            // special was made.
            game.Until(() => Board.Instance._listOfSpecialCreate.Count == 0);
            Assert.Contains(Board._matrix[8, 2], new[] { "Move_Vertical_Blast", "Move_Horizontal_Blast" });
        }

        [Fact]
        public void Cubes_hint_what_their_group_makes_by_the_level_sizes_and_lose_it_as_it_shrinks()
        {
            Start(6);
            Put("Move_Block3", (0, 0), (0, 1), (0, 2), (0, 3));
            Put("Move_Block4", (2, 0), (2, 1), (2, 2), (2, 3), (2, 4));
            Put("Move_Block5", (4, 0), (4, 1), (4, 2), (4, 3), (4, 4), (4, 5), (4, 6));
            Put("Move_Block6", (6, 0), (6, 1), (6, 2), (6, 3), (6, 4), (6, 5), (6, 6), (6, 7), (7, 0));
            // Groups of four, five, seven and nine cubes in rows 0, 2, 4 and 6 give no hint, a
            // rocket, a bomb and a colour hint under level 6's sizes. Row 6 reaches nine through
            // (7,0).
            Assert.Equal(new[] { "", "Rocket_", "Bomb_", "Color_" }, new[] { 0, 2, 4, 6 }.Select(r => Board._block_type_matrix[r, 0]));
            // Overwriting one end of the five-cube group leaves four, below the rocket size, so
            // its hint clears.
            Put("Move_Block1", (2, 4));
            Assert.Equal("", Board._block_type_matrix[2, 0]);

            // Level 10 uses other sizes, so the same group of four now hints a rocket.
            Start(10);
            Put("Move_Block3", (0, 0), (0, 1), (0, 2), (0, 3));
            Assert.Equal("Rocket_", Board._block_type_matrix[0, 0]);
        }

        [Fact]
        public void A_rocket_clears_its_line_and_sets_off_a_bomb_in_it()
        {
            Start(7);
            Put("Move_Horizontal_Blast", (6, 0));
            Put("Move_Bomb_Blast", (6, 4));
            // The five cubes in column 7 cross row 6, so the rocket's line runs through the group.
            Put("Move_Block3", (4, 7), (5, 7), (6, 7), (7, 7), (8, 7));
            Assert.Equal("Rocket_", Board._block_type_matrix[8, 7]);
            game.Tap_Cell(6, 0);
            Blasts();
            // The rocket split the group of five: its cubes lose their hint while the move runs.
            Assert.Equal("", Board._block_type_matrix[8, 7]);
            Assert.All(Enumerable.Range(0, Board.cols), c => Assert.Equal("Blank", Board._matrix[6, c]));
            // These checks bound the bomb's reach around (6,4) to one cell: row 7 columns 3 to 5
            // clear, while column 2 and row 8 stay.
            Assert.All(new[] { 3, 4, 5 }, c => Assert.Equal("Blank", Board._matrix[7, c]));
            Assert.NotEqual("Blank", Board._matrix[7, 2]);
            Assert.NotEqual("Blank", Board._matrix[8, 4]);
            // The bomb's target (2) and the rocket's (3) each counted once.
            Assert.Equal(1, Board.Instance._list_of_target[0].Target_count);
            Assert.Equal(2, Board.Instance._list_of_target[1].Target_count);
            // Each of the twelve cubes cleared scores once, those in both blasts too.
            game.Until(() => Board.Instance.listOfMovingScore.Count == 0);
            Assert.Equal(120, Board.levelScore);
        }

        [Fact]
        public void A_colour_blast_clears_its_colour_and_itself()
        {
            Start(9);
            Put("Move_Color_Blast_2", (8, 3));
            game.Tap_Cell(8, 3);
            Blasts();
            // The whole matrix is scanned, so any colour-2 cube left anywhere, or the blast
            // itself, fails the check.
            Assert.DoesNotContain(Board._matrix.Cast<string>(), v => v == "Move_Block2" || v == "Move_Color_Blast_2");
            Assert.Equal(1, Board.Instance._list_of_target[0].Target_count);
        }

        [Fact]
        public void Touching_specials_merge_and_fire_their_combined_effect()
        {
            // Two rockets: a cross, counted as the two rockets.
            Start(8);
            // The two rockets sit side by side in row 7, so tapping one merges them.
            Put("Move_Vertical_Blast", (7, 3));
            Put("Move_Horizontal_Blast", (7, 4));
            game.Tap_Cell(7, 3);
            Blasts();
            Assert.All(Enumerable.Range(0, Board.cols), c => Assert.Equal("Blank", Board._matrix[7, c]));
            Assert.All(Enumerable.Range(0, Board.rows), r => Assert.Equal("Blank", Board._matrix[r, 3]));
            // (8,5) lies off both row 7 and column 3, so nothing wider than the cross was cleared.
            Assert.NotEqual("Blank", Board._matrix[8, 5]);
            Assert.Equal(1, Board.Instance._list_of_target[0].Target_count);

            // A colour blast and a bomb: every cube of its colour becomes a bomb and fires, each
            // counted for its colour; the bombs' squares apart, each of their 36 cubes scores.
            Start(11);
            // Four lone colour-5 cubes sit apart from each other and from the pair in row 4.
            Put("Move_Block5", (1, 1), (1, 6), (7, 1), (7, 6));
            Put("Move_Color_Blast_5", (4, 4));
            Put("Move_Bomb_Blast", (4, 5));
            game.Tap_Cell(4, 4);
            // Waiting for four bombs catches the step where each lone colour-5 cube has turned
            // into a bomb.
            game.Until(() => Board._matrix.Cast<string>().Count(v => v == "Move_Bomb_Blast") == 4);
            Blasts();
            game.Until(() => Board.Instance.listOfMovingScore.Count == 0);
            Assert.Equal(30 - 4, Board.Instance._list_of_target[1].Target_count);
            Assert.Equal(360, Board.levelScore);
        }

        [Fact]
        public void A_tool_spends_a_saved_use_and_with_none_left_opens_the_shop()
        {
            Start(7);
            Board.Instance.is_power_active[1] = true;
            MainPage._power_count[1] = 2;
            // The screen tap comes before the cell tap, and the row-5 check shows the tool's
            // effect on that cell's row.
            game.Tap(48 + 96, 750);
            game.Tap_Cell(5, 2);
            Blasts();
            Assert.All(Enumerable.Range(0, Board.cols), c => Assert.Equal("Blank", Board._matrix[5, c]));
            Assert.Equal(1, MainPage._power_count[1]);
            // The spend also reaches the save: the Launch field of the row with Id 2 now reads
            // "1".
            Assert.Equal("1", new DBHelper.DatabaseHelperClass().ReadModeInformation().Single(s => s.Id == 2).Launch);

            // Touch must be accepted again before the second tap, so the first move is over.
            game.Until(() => Board.Instance.canDetectTouch);
            MainPage._power_count[1] = 0;
            // With no uses left, the same tap opens the shop on tool 1 instead.
            game.Tap(48 + 96, 750);
            Assert.Same(PowerAddScreen.Instance, ScreenManager.updateableGameScreen);
            Assert.Equal(1, PowerAddScreen.Instance._selected_power);
            game.Back();
        }

        [Fact]
        public void Each_tool_use_is_a_pass_of_its_own_so_two_hammer_blows_peel_two_layers()
        {
            Start(6);
            Board.Instance.is_power_active[0] = true;
            MainPage._power_count[0] = 2;
            // A two-layer brick loses one layer per blow: Layer_Two, then Layer_One, then
            // Fixed_Brick.
            Put("Fixed_Brick_Layer_Two", (8, 3));
            foreach (string left in new[] { "Fixed_Brick_Layer_One", "Fixed_Brick" })
            {
                game.Tap(48, 750);
                game.Tap_Cell(8, 3);
                // Waiting for touch between blows makes each use its own pass.
                game.Until(() => Board.Instance.canDetectTouch);
                Assert.Equal(left, Board._matrix[8, 3]);
            }
            Assert.Equal(0, MainPage._power_count[0]);
        }

        [Fact]
        public void A_level_unlocks_its_tool_once_with_three_saved_uses()
        {
            // The flag is cleared first so that the unlock on starting level 9 can be seen.
            Board.Instance.is_power_active[3] = false;
            Start(9);
            Assert.True(Board.Instance.is_power_active[3]);
            Assert.Equal(3, MainPage._power_count[3]);
            var saved = new DBHelper.DatabaseHelperClass().ReadModeInformation();
            // The grant is saved: Review reads "3" in the row with Id 2 and "1" in the row with Id
            // 4.
            Assert.Equal("3", saved.Single(s => s.Id == 2).Review);
            Assert.Equal("1", saved.Single(s => s.Id == 4).Review);
            // Lowering the count and restarting level 9 shows the three uses are not granted
            // again.
            MainPage._power_count[3] = 1;
            Start(9);
            Assert.Equal(1, MainPage._power_count[3]);
        }
    }
}
