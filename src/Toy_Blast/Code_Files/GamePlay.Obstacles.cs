using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast.Code_Files
{
    // The cell obstacles, the timers, the toys to rescue and the after-move phase.
    partial class GamePlay
    {
        /// <summary>
        /// Cells a neighbour's clear does not reach: empty cells and holes, toys, and the cells of the
        /// big obstacles and fixed items, which Damage_Items hits.
        /// </summary>
        static readonly string[] not_hit_by_neighbour = { "Blank", "None", "Move_Toy", "Fixed_Rotor", "Fixed_Igloo", "Fixed_Bowling", "Fixed_Stack", "Fixed_Ring", "Fixed_Canon", "Fixed_Carton", "Fixed_LaunchPad" };
        const float crystal_change_time = 0.5f;

        /// <summary>Ducks and crabs on their way to the next cell.</summary>
        List<SwapObjects> _listOfSwap = new List<SwapObjects>();
        /// <summary>Cells where a toy has come in; framed until the toy moves on.</summary>
        List<Point> _borders = new List<Point>();
        /// <summary>The cell the ice grows into while "ice_create" plays.</summary>
        Point ice_cell;
        Toy_Blast.SpineAnimation ice_animation;
        float crystal_time;

        /// <summary>
        /// Ice, timer bombs and toys placed by the level data; the level's bubbles, toy pool and
        /// bomb moves come from LevelMatrix.
        /// </summary>
        partial void Start_Obstacles()
        {
            _listOfSwap.Clear();
            _borders.Clear();
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    string value = _matrix[row, col];
                    if (value.EndsWith("Ice"))
                    {
                        // Caged ice is listed too: Block drops the entry once the ice under it goes.
                        _listOfIce.Add(new Point(row, col));
                    }
                    else if (value.Contains("Bmb"))
                    {
                        _bombMovesMatrix[row, col] = _bombMovesCount;
                    }
                    else if (value.Contains("Toy"))
                    {
                        Add_Border(row, col);
                    }
                }
            }
        }

        static bool Is_Plain(string value)
        {
            return value.Length == "Move_Block1".Length && value.StartsWith("Move_Block");
        }

        /// <summary>
        /// Obstacles take a hit from a clear beside them; a piece of another colour, a special, a toy
        /// and a duck on its way up do not.
        /// </summary>
        static bool Reacts_To_Neighbour(string value)
        {
            if (Color_Of(value) >= 0 || value == "Move_Duck" || (value.StartsWith("Move_") && value.Contains("Blast")))
            {
                return false;
            }
            foreach (string name in not_hit_by_neighbour)
            {
                if (value.StartsWith(name))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each obstacle next to the cleared group is queued once, so one that touches several of
        /// its pieces still takes a single hit.
        /// </summary>
        partial void Damage_Cells(List<Point> group, string color)
        {
            List<Point> hit = new List<Point>();
            foreach (Point cell in group)
            {
                foreach (Point next in Neighbours(cell.X, cell.Y))
                {
                    if (!group.Contains(next) && !hit.Contains(next) && Reacts_To_Neighbour(_matrix[next.X, next.Y]))
                    {
                        hit.Add(next);
                        _listOfMatchedBlock.Add(new Block(next.X, next.Y));
                    }
                }
            }
        }

        /// <summary>
        /// Once a move has settled: timer bombs count down, ice grows if the move cleared none,
        /// crystals change colour, soap lets out a bubble, ducks rise and crabs walk. The board waits
        /// for each of them through Is_Obstacles_Busy.
        /// </summary>
        partial void After_Move()
        {
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    string value = _matrix[row, col];
                    // A bomb left at zero after more moves were given stays there.
                    if (_bombMovesMatrix[row, col] > 0)
                    {
                        _bombMovesMatrix[row, col]--;
                    }
                    if (value.Contains("Crystal"))
                    {
                        isCrystalChange = true;
                        crystal_time = crystal_change_time;
                    }
                    if (value == "Move_Soap")
                    {
                        Generate_Bubble(row, col, false);
                    }
                }
            }
            List<Point> ice_next = new List<Point>();
            for (int i = 0; i < _listOfIce.Count && !isIceDeleted; i++)
            {
                // Caged ice is listed but does not grow.
                if (_matrix[_listOfIce[i].X, _listOfIce[i].Y] == "Fixed_Ice")
                {
                    foreach (Point next in Neighbours(_listOfIce[i].X, _listOfIce[i].Y))
                    {
                        if (Is_Plain(_matrix[next.X, next.Y]))
                            ice_next.Add(next);
                    }
                }
            }
            if (ice_next.Count > 0)
            {
                isCreateIce = true;
                ice_cell = ice_next[MainPage.ran.Next(0, ice_next.Count)];
                ice_animation = new Toy_Blast.SpineAnimation("ice_create");
                ice_animation.Initialize();
                _listOfSpineAnimations.Add(ice_animation);
            }
            Move_Ducks_And_Crabs();
        }

        /// <summary>
        /// A duck swaps with the plain piece above it; a crab with a plain piece on a random side.
        /// The cell the ice grows into is left alone. Swapping blanks both cells, so no piece moves
        /// twice.
        /// </summary>
        void Move_Ducks_And_Crabs()
        {
            string[] directions = { "U", "D", "L", "R" };
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (_matrix[row, col] == "Move_Duck" && row > 0 && Can_Swap_Into(row - 1, col))
                    {
                        _listOfSwap.Add(new SwapObjects(row, col));
                    }
                    else if (_matrix[row, col] == "Move_Crab")
                    {
                        List<string> free = new List<string>();
                        int i = 0;
                        foreach (Point next in new Point[] { new Point(row - 1, col), new Point(row + 1, col), new Point(row, col - 1), new Point(row, col + 1) })
                        {
                            if (next.X >= 0 && next.X < rows && next.Y >= 0 && next.Y < cols && Can_Swap_Into(next.X, next.Y))
                                free.Add(directions[i]);
                            i++;
                        }
                        if (free.Count > 0)
                            _listOfSwap.Add(new SwapObjects(row, col, true, free[MainPage.ran.Next(0, free.Count)]));
                    }
                }
            }
        }

        bool Can_Swap_Into(int row, int col)
        {
            return Is_Plain(_matrix[row, col]) && !(isCreateIce && ice_cell == new Point(row, col));
        }

        /// <summary>
        /// A move's swaps, the crystals' change, and during a move the toys on the bottom row and
        /// the ducks on the top row, once nothing falls.
        /// </summary>
        partial void Update_Obstacles(GameTime gameTime)
        {
            for (int i = _listOfSwap.Count - 1; i >= 0; i--)
            {
                if (_listOfSwap[i].Update())
                    _listOfSwap.RemoveAt(i);
            }
            if (isCrystalChange)
            {
                crystal_time -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (crystal_time <= 0)
                    Change_Crystals();
            }
            if (isMoveRunning && _list_of_new_created_blocks.Count == 0 && _listOfSwap.Count == 0)
            {
                for (int col = 0; col < cols; col++)
                {
                    Rescue_Toy(col);
                    Collect_Duck(col);
                }
            }
            _borders.RemoveAll(cell => _matrix[cell.X, cell.Y] != "Blank" && !_matrix[cell.X, cell.Y].Contains("Toy"));
        }

        /// <summary>
        /// A toy on the lowest cell of its column is rescued: it counts for its target, its pet
        /// runs off the board, and the cell is left to be filled.
        /// </summary>
        void Rescue_Toy(int col)
        {
            int row = rows - 1;
            while (row > 0 && _matrix[row, col] == "None")
                row--;
            string value = _matrix[row, col];
            if (!value.StartsWith("Move_Toy"))
            {
                return;
            }
            int pos;
            if (ResourcesToCollect(value, out pos))
                _listOfCollect.Add(new Collect(row, col, pos, 0, true));
            Vector2 center = Cell_Center(row, col);
            _pet_rescued.Add(new PetRun(value, center.X, center.Y));
            AudioManager.PlaySound("pet" + MainPage.ran.Next(1, 6));
            _matrix[row, col] = "Blank";
        }

        /// <summary>A duck that has reached the top cell of its column is collected there.</summary>
        void Collect_Duck(int col)
        {
            int row = 0;
            while (row < rows - 1 && _matrix[row, col] == "None")
                row++;
            if (_matrix[row, col] == "Move_Duck")
            {
                _matrix[row, col] = "Move_Duck_Yes";
                new Block(row, col).DeleteBlockFromList(row, col);
            }
        }

        /// <summary>Every crystal takes another of the colours crystals may have.</summary>
        void Change_Crystals()
        {
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    string value = _matrix[row, col];
                    if (value.Contains("Crystal"))
                    {
                        _matrix[row, col] = "Move_Block_Crystal" + Other_Color(value, _crystal_indexes);
                    }
                }
            }
            isCrystalChange = false;
            Obstacles_Done();
        }

        /// <summary>A colour of the list other than the one value ends in, where there is one.</summary>
        static string Other_Color(string value, List<string> colors)
        {
            List<string> others = colors.FindAll(color => color != value.Substring(value.Length - 1));
            if (others.Count == 0)
                others = colors;
            return others[MainPage.ran.Next(0, others.Count)];
        }

        /// <summary>
        /// The fixed items' jobs report their end only when no ice or crystal phase runs (Canon), so
        /// the last of these phases to end reports it when no job is left.
        /// </summary>
        void Obstacles_Done()
        {
            if (!isCreateIce && !isCrystalChange && _listOfMatrixUpdation.Count == 0)
                Rearrange_finish();
        }

        private partial bool Is_Obstacles_Busy()
        {
            return isCreateIce || isCrystalChange || _listOfSwap.Count > 0;
        }

        /// <summary>The level is lost once a timer bomb has counted down to zero.</summary>
        private partial bool Is_Level_Lost()
        {
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (_bombMovesMatrix[row, col] == 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Over a cell's piece: a bomb's moves left (and its fuse when five or fewer), the bubble, the
        /// ice growing in, a crystal lighting up before it changes, and a new toy's frame.
        /// </summary>
        partial void Draw_Cell_Extras(int row, int col)
        {
            Vector2 center = Cell_Center(row, col);
            int bomb = _bombMovesMatrix[row, col];
            if (bomb != -1)
            {
                string text = bomb.ToString();
                string value = _matrix[row, col];
                Color color = _timer_bomb_moves_color_actual[value[value.Length - 1] - '1'];
                Vector2 at = center - gameFont.MeasureString(text) * 0.25f + new Vector2(0, 9);
                // A shadow keeps the count readable on a bomb of its own colour.
                spriteBatch.DrawString(gameFont, text, at + new Vector2(1, 1), Color.Black, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gameFont, text, at, color, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                if (bomb <= 5)
                    _rope_burn.Draw(spriteBatch, center + new Vector2(16, 6));
            }
            if (_Bubble_matrix[row, col])
                Draw_Frame("Bubble", center, Color.White * 0.6f);
            if (isCreateIce && ice_cell == new Point(row, col))
                Draw_Frame("Fixed_Ice", center, Color.White * 0.6f);
            Rectangle cell = new Rectangle((int)(center.X - imageWidth / 2), (int)(center.Y - imageHeight / 2), (int)imageWidth, (int)imageHeight);
            if (isCrystalChange && _matrix[row, col].Contains("Crystal"))
                spriteBatch.Draw(screenManager.blank, cell, Color.White * (1 - crystal_time / crystal_change_time));
            if (_borders.Contains(new Point(row, col)))
            {
                spriteBatch.Draw(screenManager.blank, new Rectangle(cell.X, cell.Y, cell.Width, 3), Color.Gold);
                spriteBatch.Draw(screenManager.blank, new Rectangle(cell.X, cell.Bottom - 3, cell.Width, 3), Color.Gold);
                spriteBatch.Draw(screenManager.blank, new Rectangle(cell.X, cell.Y, 3, cell.Height), Color.Gold);
                spriteBatch.Draw(screenManager.blank, new Rectangle(cell.Right - 3, cell.Y, 3, cell.Height), Color.Gold);
            }
        }

        void Draw_Frame(string name, Vector2 center, Color color)
        {
            SpriteReader.SpriteFrame frame = _sprites[name];
            spriteBatch.Draw(LevelPage.Instance._textures[13], center, frame._source, color, frame.angle, frame.center, scale_for_orientation, SpriteEffects.None, 0);
        }

        partial void Draw_Obstacles()
        {
            for (int i = 0; i < _listOfSwap.Count; i++)
                _listOfSwap[i].Draw(spriteBatch);
        }

        /// <summary>
        /// A plain piece with no bubble: one that the fixed items may turn into what they throw.
        /// </summary>
        public bool CheckSimpleBlock(int row, int col)
        {
            return Is_Plain(_matrix[row, col]) && !_Bubble_matrix[row, col];
        }

        /// <summary>A hat that is hit stays on the board and takes another colour.</summary>
        public void AssignRandomValue(int row, int col)
        {
            string value = _matrix[row, col];
            _matrix[row, col] = value.Substring(0, value.Length - 1) + Other_Color(value, _initial_indexes);
        }

        /// <summary>
        /// Bubbles go onto the pieces (or the empty cells) beside soap: after each move onto one of
        /// them, and onto all of them when the soap is hit (all).
        /// </summary>
        public void Generate_Bubble(int row, int col, bool all)
        {
            List<Point> free = new List<Point>();
            foreach (Point next in Neighbours(row, col))
            {
                string value = _matrix[next.X, next.Y];
                if (!_Bubble_matrix[next.X, next.Y] && (value.StartsWith("Move_Block") || value == "Blank"))
                    free.Add(next);
            }
            while (free.Count > 0)
            {
                Point cell = free[MainPage.ran.Next(0, free.Count)];
                _Bubble_matrix[cell.X, cell.Y] = true;
                free.Remove(cell);
                if (!all)
                    break;
            }
        }

        /// <summary>
        /// The end of "ice_create": the animation, which stays in its list, is taken out and the
        /// cell it played on freezes.
        /// </summary>
        public void IceCreationComplete()
        {
            _listOfSpineAnimations.Remove(ice_animation);
            _matrix[ice_cell.X, ice_cell.Y] = "Fixed_Ice";
            _block_type_matrix[ice_cell.X, ice_cell.Y] = "";
            _listOfIce.Add(ice_cell);
            isCreateIce = false;
            Obstacles_Done();
        }

        public void Add_Border(int row, int col)
        {
            _borders.Add(new Point(row, col));
        }
    }
}
