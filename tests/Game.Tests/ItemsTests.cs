/*
 * Runs levels 31 to 38 and checks how their large items answer repeated hits. Each test calls
 * Start once, then calls Hit several times. Hit repaints the board so that only one same-coloured
 * pair exists, taps that pair beside an item and waits for the move to finish. The test then reads
 * item lists, target counts and matrix cells from the static GamePlay state. Start must come
 * first, because Hit works on the level it started.
 */
using System.Linq;
using Shared;
using Toy_Blast.Code_Files;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The 2x2 obstacles, rotors and fixed items of levels 31-38, hit by pairs of cubes tapped
    /// next to them.
    /// </summary>
    [Collection("game")]
    public class ItemsTests
    {
        /// <summary>
        /// The xUnit fixture shared by every class in the "game" collection, which is why these
        /// classes never run in parallel.
        /// </summary>
        readonly GameFixture game;

        public ItemsTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Starts the level from the map, which loads the pieces' sprite frames.</summary>
        void Start(int level)
        {
            game.Start_Level(level);
            // Hit's tap is made only after this wait, so it lands on a board that is already
            // taking touches.
            game.Until(() => GamePlay.Instance.canDetectTouch);
        }

        /// <summary>
        /// Paints every cube in colours 5 and 6 in turn, so none touch, then a pair of the given
        /// colour at (row, col) and (row, col + 1); taps it and waits until play goes on and
        /// watch, run each frame, holds.
        /// </summary>
        void Hit(int row, int col, int color, System.Func<bool> watch = null)
        {
            // The repaint alternates colours by (r + c) % 2: (0,0) gets Move_Block5 and (0,1) gets
            // Move_Block6, so no two side-by-side cubes share a colour. Only cells whose value
            // starts with Move_Block are changed, so items keep their cells.
            for (int r = 0; r < GamePlay.rows; r++)
                for (int c = 0; c < GamePlay.cols; c++)
                    if (GamePlay._matrix[r, c].StartsWith("Move_Block"))
                        GamePlay._matrix[r, c] = "Move_Block" + (5 + (r + c) % 2);
            // col + 1 must still be inside the board, so col can be at most GamePlay.cols - 2.
            GamePlay._matrix[row, col] = GamePlay._matrix[row, col + 1] = "Move_Block" + color;
            game.Tap_Cell(row, col);
            // A false value here shows the tap was accepted and started a move.
            Assert.False(GamePlay.Instance.canDetectTouch);
            // watch is checked again on each frame, and it must hold on the same frame that
            // touches come back. A null watch waits only for touches.
            game.Until(() => (watch == null || watch()) && GamePlay.Instance.canDetectTouch);
        }

        /// <summary>
        /// Reads the remaining count of the target at the given index in the level's target list.
        /// </summary>
        static int Left(int target) => GamePlay.Instance._list_of_target[target].Target_count;

        /// <summary>
        /// Counts cells whose value equals value exactly, across the whole matrix.
        /// </summary>
        static int Count(string value) => GamePlay._matrix.Cast<string>().Count(v => v == value);

        [Fact]
        public void A_statue_breaks_on_its_third_move_though_each_group_touches_two_of_its_cells()
        {
            // Each hit uses a new colour. After two hits both statues remain and (7,1) is still
            // fixed; the third hit removes one statue.
            Start(31);
            Hit(6, 1, 1);
            Hit(6, 1, 2);
            Assert.Equal(2, GamePlay.Instance._listOfStatue.Count);
            Assert.Equal("Fixed_Ring", GamePlay._matrix[7, 1]);
            Hit(6, 1, 3);
            Assert.Single(GamePlay.Instance._listOfStatue);
            Assert.Equal(4, Count("Fixed_Ring"));
            Assert.Equal(1, Left(0));
        }

        [Fact]
        public void A_stacker_ring_pops_its_rings_only_in_colour_order_then_frees_its_cells()
        {
            // Hitting colour 2 first leaves the target at 6, because it is out of order. Colours 1
            // and 2 then take it to 4, and colour 3 takes it to 3.
            Start(32);
            Hit(6, 1, 2);
            Assert.Equal(6, Left(0));
            Hit(6, 1, 1);
            Hit(6, 1, 2);
            Assert.Equal(4, Left(0));
            Hit(6, 1, 3);
            Assert.Equal(3, Left(0));
            Assert.Single(GamePlay.Instance._listOfStack);
            Assert.Equal(4, Count("Fixed_Stack"));
        }

        [Fact]
        public void A_bowling_board_drops_a_pin_for_each_cell_hit_and_goes_with_its_last()
        {
            Start(33);
            // Every pin thrown goes up and falls off the screen, by a pixel at most sideways.
            var thrown = new System.Collections.Generic.Dictionary<Toy_Blast.ProjectileMotion, float>();
            bool Straight()
            {
                // The first x of each pin is stored once. Every later frame must stay within 1.5
                // of it, and Straight reports true only once no pin is in flight.
                foreach (Toy_Blast.ProjectileMotion pin in GamePlay.Instance.listOfProjectileStone)
                {
                    thrown.TryAdd(pin, pin.currX);
                    Assert.InRange(pin.currX - thrown[pin], -1.5f, 1.5f);
                }
                return GamePlay.Instance.listOfProjectileStone.Count == 0;
            }
            for (int i = 0; i < 4; i++)
                Hit(6, 1, 1, Straight);
            // After four hits two boards remain. The fifth hit takes the target from 12 to 10 and
            // removes one board. Ten distinct pins are thrown over the five hits.
            Assert.Equal(12, Left(0));
            Assert.Equal(2, GamePlay.Instance._listOfBowling.Count);
            Hit(6, 1, 1, Straight);
            Assert.Equal(10, Left(0));
            Assert.Single(GamePlay.Instance._listOfBowling);
            Assert.Equal(4, Count("Fixed_Bowling"));
            // The thrown pins have fallen off the screen.
            Assert.Empty(GamePlay.Instance.listOfProjectileStone);
            Assert.Equal(10, thrown.Count);
        }

        [Fact]
        public void A_coloured_bowling_board_drops_pins_only_to_its_own_colour()
        {
            Start(34);
            // A colour-1 hit leaves the target at 20, and a colour-2 hit takes it to 18.
            Hit(6, 1, 1);
            Assert.Equal(20, Left(0));
            Hit(6, 1, 2);
            Assert.Equal(18, Left(0));
        }

        [Fact]
        public void A_rotor_takes_a_leaf_per_new_colour_and_frees_its_cell_when_full()
        {
            Start(35);
            // Colours 1, 2, 1 and 3 are three distinct colours; the repeated 1 adds no leaf. (8,1)
            // stays fixed until colour 4 arrives.
            Hit(7, 0, 1);
            Hit(7, 0, 2);
            Hit(7, 0, 1);
            Hit(7, 0, 3);
            Assert.Equal("Fixed_Rotor", GamePlay._matrix[8, 1]);
            Hit(7, 0, 4);
            Assert.StartsWith("Move_", GamePlay._matrix[8, 1]);
            Assert.Equal(2, Left(0));
        }

        [Fact]
        public void A_canon_hit_three_times_fires_its_nuts_into_the_board_and_play_resumes()
        {
            Start(36);
            Hit(7, 0, 1);
            Hit(7, 0, 2);
            Assert.Equal(0, Count("Move_Beach"));
            Hit(7, 0, 3);
            // Between one and three Move_Beach pieces are accepted. The empty update list shows
            // that nothing is pending once touches return.
            Assert.InRange(Count("Move_Beach"), 1, 3);
            Assert.Empty(GamePlay.Instance._listOfMatrixUpdation);
            Assert.Equal("Fixed_Canon_One", GamePlay.Instance._list_of_fixed_items[0].Matrix_value);
            // This further hit passes only if the tap is accepted again after the canon fires.
            Hit(7, 0, 4);
        }

        [Fact]
        public void An_egg_carton_lays_its_eggs_on_the_fourth_hit()
        {
            Start(37);
            for (int i = 1; i <= 3; i++)
                Hit(7, 0, i);
            Assert.Equal(0, Count("Move_Easter_Egg"));
            Hit(7, 0, 4);
            // Between one and four eggs are accepted after the fourth hit. The empty update list
            // shows that nothing is pending.
            Assert.InRange(Count("Move_Easter_Egg"), 1, 4);
            Assert.Empty(GamePlay.Instance._listOfMatrixUpdation);
            Assert.Equal("Fixed_Igloo", GamePlay._matrix[8, 1]);
        }

        [Fact]
        public void A_launch_pad_launches_its_toy_on_the_third_hit()
        {
            Start(38);
            Hit(7, 6, 1);
            Hit(7, 6, 2);
            Assert.Equal(0, Count("Move_Toy_Five"));
            Hit(7, 6, 3);
            // The toy is on the board, or already rescued for the level's toy target.
            Assert.Equal(1, Count("Move_Toy_Five") + 2 - Left(0));
            Assert.Empty(GamePlay.Instance._listOfMatrixUpdation);
            Assert.Equal("Fixed_LaunchPad_One", GamePlay.Instance._list_of_fixed_items[0].Matrix_value);
        }
    }
}
