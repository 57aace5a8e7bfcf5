/*
 * Checks single-cell obstacles on levels 13 to 28. Start lays a checker of two colours and empties
 * the ice list. Put writes piece names into chosen cells to build a scene, and Move taps a cell
 * and waits for the move to end. Results are read from GamePlay's static matrix and side matrices,
 * through the Board alias, and from its target list. Ice must be registered in _listOfIce as well
 * as written into the matrix.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Shared;
using Toy_Blast;
using Xunit;
using Board = Toy_Blast.Code_Files.GamePlay;

namespace Game.Tests
{
    /// <summary>
    /// Shares the "game" collection fixture, so these tests run one at a time with the other
    /// classes in that collection.
    /// </summary>
    [Collection("game")]
    public class ObstaclesTests
    {
        readonly GameFixture game;

        public ObstaclesTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Starts a level as the map does, then lays a checker of two colours: no groups, no obstacles.</summary>
        Board Start(int level)
        {
            game.Start_Level(level);
            game.Checker(1);
            Board.Instance._listOfIce.Clear();
            return Board.Instance;
        }

        /// <summary>
        /// Writes one value into each listed (row, column) cell. Any number of cells may be given,
        /// and the cells are not checked.
        /// </summary>
        void Put(string value, params (int r, int c)[] cells)
        {
            foreach (var (r, c) in cells)
                Board._matrix[r, c] = value;
        }

        /// <summary>Taps a cell and runs the move to its end, when taps are taken again.</summary>
        void Move(int r, int c)
        {
            // The tap must start a move, which the false canDetectTouch confirms. The method
            // returns only when touches are taken again.
            game.Tap_Cell(r, c);
            Assert.False(Board.Instance.canDetectTouch);
            game.Until(() => Board.Instance.canDetectTouch);
        }

        static int Count(string value)
        {
            // Counts exact matches over every cell of the matrix.
            return Board._matrix.Cast<string>().Count(v => v == value);
        }

        [Fact]
        public void A_cage_opens_to_its_piece_and_a_brick_loses_one_layer_a_hit_while_fixed_cells_hold_still()
        {
            Board board = Start(13);
            // The three cubes form one L-shaped group, and the cage sits just above (7,0).
            Put("Move_Block3", (8, 0), (8, 1), (7, 0));
            Put("Fixed_Cage_Block2", (6, 0));
            // The brick touches two pieces of the group.
            Put("Fixed_Brick_Layer_Four", (7, 1));
            Move(8, 0);
            // The cage's Move_Block2 falls into (8,0). (8,1) stays Blank because the fixed brick
            // above it does not fall.
            Assert.Equal("Move_Block2", Board._matrix[8, 0]);
            Assert.Equal(9, board._list_of_target[0].Target_count);
            Assert.Equal("Fixed_Brick_Layer_Three", Board._matrix[7, 1]);
            Assert.Equal("Blank", Board._matrix[8, 1]);
            // A cube of another colour beside the group takes no hit.
            Assert.Equal("Move_Block1", Board._matrix[8, 2]);
        }

        [Fact]
        public void Ice_spreads_only_after_a_move_that_cleared_none_and_taps_wait_for_it()
        {
            Board board = Start(14);
            // Both ice cells are written into the matrix and also registered in the list, as the
            // game expects.
            Put("Fixed_Ice", (8, 7), (2, 0));
            board._listOfIce.AddRange(new[] { new Point(8, 7), new Point(2, 0) });
            Put("Move_Block3", (8, 5), (8, 6));
            Move(8, 5);
            // The pair beside (8,7) clears that ice, leaving one ice cell, and no new ice spreads
            // after this move.
            Assert.Equal(1, Count("Fixed_Ice"));

            Put("Move_Block3", (0, 5), (0, 6));
            game.Tap_Cell(0, 5);
            // The pair in row 0 touches no ice. Spreading starts, and touches stay blocked until
            // it ends.
            game.Until(() => board.isCreateIce);
            Assert.False(board.canDetectTouch);
            game.Until(() => board.canDetectTouch);
            Assert.Equal(2, Count("Fixed_Ice"));
            Assert.Equal(2, board._listOfIce.Count);
            // The ice at (2,0) has spread into one of its neighbours. Point's X is the row and Y
            // is the column.
            Assert.Contains(Board.Neighbours(2, 0), cell => Board._matrix[cell.X, cell.Y] == "Fixed_Ice");
        }

        [Fact]
        public void A_timer_bomb_counts_down_as_it_falls_and_at_zero_ends_the_level_at_once_without_offers()
        {
            Board board = Start(17);
            // With 60 coins and a video ad ready, an offer could be made; the unchanged 60 at the
            // end shows that none was taken.
            MainPage.TotalCoins = 60;
            game.Until(() => ScreenManager._instance.Is_Any_Vidoe_Ad_Available());
            Put("Move_Block3", (8, 5), (8, 6));
            Put("Move_Block_Bmb1", (7, 5));
            // The bomb starts with 2 moves.
            board._bombMovesMatrix[7, 5] = 2;
            Move(8, 5);
            // After the pair clears, the bomb has fallen one row with 1 move left, and its old
            // cell is marked -1.
            Assert.Equal("Move_Block_Bmb1", Board._matrix[8, 5]);
            Assert.Equal(1, board._bombMovesMatrix[8, 5]);
            Assert.Equal(-1, board._bombMovesMatrix[7, 5]);

            Put("Move_Block3", (0, 0), (0, 1));
            game.Tap_Cell(0, 0);
            // The next move takes the bomb to 0 and opens the summary. 900 is passed to Until, and
            // moves greater than 0 show that the level did not end on moves.
            game.Until(() => ScreenManager.updateableGameScreen == GameSummary.Instance, 900);
            Assert.Equal(0, board._bombMovesMatrix[8, 5]);
            Assert.True(Board.moves > 0);
            Assert.False(GameSummary.isLevelComplete);
            Assert.Equal(60, MainPage.TotalCoins);
        }

        [Fact]
        public void A_toy_is_never_blasted_and_is_rescued_on_the_bottom_row_as_is_a_caged_toy_set_free()
        {
            Board board = Start(20);
            Put("Move_Block3", (6, 3), (6, 4));
            Put("Move_Toy_One", (5, 3));
            Put("Fixed_Toy_Two", (5, 4));
            game.Tap_Cell(6, 3);
            // Waits only on both target counts, rather than on touches returning.
            game.Until(() => board._list_of_target[0].Target_count == 0 && board._list_of_target[1].Target_count == 0);
            Assert.Equal(2, board._pet_rescued.Count);
            Assert.DoesNotContain(Board._matrix.Cast<string>(), v => v.Contains("Toy"));
        }

        [Fact]
        public void A_hit_hat_takes_another_colour_and_after_the_move_crystals_change_soap_bubbles_ducks_rise_and_crabs_walk()
        {
            Board board = Start(25);
            Put("Move_Block_Crystal1", (2, 2));
            Put("Move_Soap", (4, 6));
            Put("Move_Duck", (5, 1));
            Put("Move_Crab", (6, 5));
            Put("Move_Block3", (0, 6));
            Put("Move_Hat3", (0, 7));
            // The hat beside the tapped cube shows another colour afterwards. The same move also
            // changes the crystal's colour, puts one bubble on a neighbour of (4,6), moves the
            // duck from (5,1) to (4,1), and puts the crab on one neighbour of (6,5).
            Move(0, 6);
            Assert.StartsWith("Move_Hat", Board._matrix[0, 7]);
            Assert.NotEqual("Move_Hat3", Board._matrix[0, 7]);
            Assert.StartsWith("Move_Block_Crystal", Board._matrix[2, 2]);
            Assert.NotEqual("Move_Block_Crystal1", Board._matrix[2, 2]);
            Assert.Single(Board.Neighbours(4, 6), cell => board._Bubble_matrix[cell.X, cell.Y]);
            Assert.Equal("Move_Duck", Board._matrix[4, 1]);
            Assert.Single(Board.Neighbours(6, 5), cell => Board._matrix[cell.X, cell.Y] == "Move_Crab");
        }

        [Fact]
        public void A_hat_or_a_bubble_in_a_group_that_makes_a_special_is_counted_and_the_hat_stays()
        {
            Board board = Start(28);
            Toy_Blast.Target hats = board._list_of_target.Single(t => t.Index == "Hat");
            int left = hats.Target_count;
            // Four cubes and a colour-3 hat make a group of five. The special lands on (8,0), the
            // hat target drops by 1 and the hat stays.
            Put("Move_Block3", (8, 0), (8, 1), (8, 2), (8, 3));
            Put("Move_Hat3", (8, 4));
            Move(8, 0);
            Assert.Equal(left - 1, hats.Target_count);
            Assert.StartsWith("Move_Hat", Board._matrix[8, 4]);
            Assert.Contains(Board._matrix[8, 0], new[] { "Move_Vertical_Blast", "Move_Horizontal_Blast" });

            board = Start(27);
            Toy_Blast.Target bubbles = board._list_of_target.Single(t => t.Index == "Bubble");
            left = bubbles.Target_count;
            // The level's bubbles are on (8, 0) and (8, 1).
            Put("Move_Block3", (8, 0), (8, 1), (8, 2), (8, 3), (8, 4));
            Move(8, 0);
            // Five cubes over both bubble cells take the bubble target down by 2 and remove both
            // bubbles.
            Assert.Equal(left - 2, bubbles.Target_count);
            Assert.False(board._Bubble_matrix[8, 0] || board._Bubble_matrix[8, 1]);
        }
    }
}
