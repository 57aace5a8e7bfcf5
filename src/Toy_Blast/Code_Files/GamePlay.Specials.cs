using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace Toy_Blast.Code_Files
{
    // The specials, their merges, the in-game tools and the pre-level boosters.
    partial class GamePlay
    {
        /// <summary>The smallest groups that become a rocket, a bomb and a colour blast (level data).</summary>
        public int[] _special_sizes;
        /// <summary>The in-game tool this level unlocks (level data), or -1.</summary>
        public int _tool_unlock;
        /// <summary>The tool picked on the bottom bar, waiting for its cell, or -1.</summary>
        public int _selected_tool;
        Point hammer_cell;
        bool hammering;
        static readonly string[] rockets = { "Move_Vertical_Blast", "Move_Horizontal_Blast" };
        /// <summary>Frames between the hits of a blast, per cell away from its start.</summary>
        const int sweep_delay = 2;
        const int tool_top = 710;
        const int tool_step = 96;

        #region Specials
        static bool Is_Cube(string value)
        {
            return value.Length == 11 && value.StartsWith("Move_Block");
        }

        static bool Is_Special(string value)
        {
            return value == "Move_Vertical_Blast" || value == "Move_Horizontal_Blast" || value == "Move_Bomb_Blast" || value.StartsWith("Move_Color_Blast");
        }

        /// <summary>The hint prefix of a group of this size: the special it would make.</summary>
        string Hint(int size)
        {
            return size >= _special_sizes[2] ? "Color_" : size >= _special_sizes[1] ? "Bomb_" : size >= _special_sizes[0] ? "Rocket_" : "";
        }

        private partial string Special_For_Group(int size, int color)
        {
            switch (Hint(size))
            {
                case "Color_":
                    return "Move_Color_Blast_" + color;
                case "Bomb_":
                    return "Move_Bomb_Blast";
                case "Rocket_":
                    return rockets[MainPage.ran.Next(0, 2)];
            }
            return null;
        }

        /// <summary>
        /// Cubes show before the tap what their group would make. The hints are set on a still
        /// board; while a move runs, a hint that no longer fits its group is cleared, so a cube
        /// never keeps the hint of a group it has left.
        /// </summary>
        void Set_Hints()
        {
            bool[,] done = new bool[rows, cols];
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (done[row, col])
                    {
                        continue;
                    }
                    if (Color_Of(_matrix[row, col]) < 0)
                    {
                        _block_type_matrix[row, col] = "";
                        continue;
                    }
                    List<Point> group = Find_Group(row, col);
                    string hint = Hint(group.Count);
                    foreach (Point cell in group)
                    {
                        done[cell.X, cell.Y] = true;
                        string value = Is_Cube(_matrix[cell.X, cell.Y]) ? hint : "";
                        _block_type_matrix[cell.X, cell.Y] = isMoveRunning && _block_type_matrix[cell.X, cell.Y] != value ? "" : value;
                    }
                }
            }
        }

        /// <summary>
        /// A lone special is fired as any hit fires it, through Block, so its target counts and
        /// its blast sets off the specials it reaches. Touching specials fly together and merge;
        /// the strongest parts name the merge: two colour blasts clear the board, a colour blast
        /// turns its colour into bombs or rockets, two bombs make a bigger bomb, a bomb and a
        /// rocket a three-wide cross, two rockets a cross.
        /// </summary>
        private partial bool Tap_Special(int row, int col)
        {
            if (!Is_Special(_matrix[row, col]))
            {
                return false;
            }
            List<Point> group = new List<Point> { new Point(row, col) };
            for (int i = 0; i < group.Count; i++)
            {
                foreach (Point next in Neighbours(group[i].X, group[i].Y))
                {
                    if (Is_Special(_matrix[next.X, next.Y]) && !group.Contains(next))
                        group.Add(next);
                }
            }
            if (group.Count == 1)
            {
                _listOfMatchedBlock.Add(new Block(row, col));
                return true;
            }
            int colors = 0, bombs = 0;
            string color = "";
            List<Block> blocks = new List<Block>();
            foreach (Point cell in group)
            {
                string value = _matrix[cell.X, cell.Y];
                if (value.StartsWith("Move_Color_Blast"))
                {
                    colors++;
                    color = value.Substring(value.Length - 1);
                }
                else if (value == "Move_Bomb_Blast")
                {
                    bombs++;
                }
                blocks.Add(new Block(cell.X, cell.Y));
            }
            string type = colors > 1 ? "Move_Color_Blast" : colors == 1 ? (bombs > 0 ? "Move_Bomb_Blast" : "Move_Vertical_Blast")
                : bombs > 1 ? "Move_Big_Bomb_Blast" : bombs == 1 ? "Move_Big_Cross_Blast" : "Move_Cross_Blast";
            _listOfSpecialCreate.Add(new SpecialGemCreation(blocks, row, col, type, true, color));
            return true;
        }

        /// <summary>
        /// A merge has flown together at (row, col), whose cell is already empty.
        /// </summary>
        public void Merge_Power_Action(string gemType, int row, int col, string color)
        {
            switch (gemType)
            {
                case "Move_Cross_Blast":
                case "Move_Big_Cross_Blast":
                    VerticalGemColumnBlast(row, col, gemType != "Move_Cross_Blast", true, true);
                    HorizontalGemRowBlast(row, col, gemType != "Move_Cross_Blast", false, true);
                    break;
                case "Move_Big_Bomb_Blast":
                    Explode(row, col, 2);
                    break;
                case "Move_Color_Blast":
                    Explode(row, col, Math.Max(rows, cols));
                    break;
                default:
                    ColorBlastCode(row, col, color, gemType == "Move_Vertical_Blast", gemType == "Move_Bomb_Blast");
                    break;
            }
        }

        /// <summary>
        /// Queues a hit on each board cell of a blast from (row, col), after wait frames and, when
        /// it sweeps, later the farther the cell is. Each hit goes through
        /// Block.DeleteBlockFromList, so targets, obstacles and specials on the way react, once a
        /// pass. The pieces caught score together at the blast's cell.
        /// </summary>
        void Blast(List<Point> cells, int row, int col, bool sweep, int wait = 0)
        {
            int score = 0;
            foreach (Point cell in cells)
            {
                // A rotor on a bubble is hit only through its colours; Block would blank its cell.
                if (cell.X < 0 || cell.Y < 0 || cell.X >= rows || cell.Y >= cols || _matrix[cell.X, cell.Y] == "Fixed_Rotor_Bubble")
                {
                    continue;
                }
                // A cube already queued for a hit is scored by the blast that queued it.
                if (Color_Of(_matrix[cell.X, cell.Y]) > 0 && !_listOfMatchedBlock.Exists(b => b.Row == cell.X && b.Col == cell.Y))
                {
                    score += points_per_piece;
                }
                int away = Math.Max(Math.Abs(cell.X - row), Math.Abs(cell.Y - col));
                _listOfMatchedBlock.Add(new Block(cell.X, cell.Y, wait + (sweep ? sweep_delay * away : 0)));
            }
            if (score > 0)
            {
                listOfMovingScore.Add(new ShowPoints(Cell_Center(row, col), score, ""));
            }
        }

        /// <summary>
        /// A rocket's line: column col (wide: and the columns beside it) but its own cell, which
        /// was hit already. The flags: three columns, the rocket's sound, a sweep out from row
        /// rather than a single stroke.
        /// </summary>
        public void VerticalGemColumnBlast(int row, int col, bool wide, bool sound, bool sweep)
        {
            List<Point> cells = new List<Point>();
            for (int c = wide ? col - 1 : col; c <= (wide ? col + 1 : col); c++)
            {
                for (int r = 0; r < rows; r++)
                {
                    if (r != row || c != col)
                        cells.Add(new Point(r, c));
                }
            }
            Blast(cells, row, col, sweep);
            if (sound)
                AudioManager.PlaySound("rocket");
        }

        /// <summary>The same as VerticalGemColumnBlast, along row row.</summary>
        public void HorizontalGemRowBlast(int row, int col, bool wide, bool sound, bool sweep)
        {
            List<Point> cells = new List<Point>();
            for (int r = wide ? row - 1 : row; r <= (wide ? row + 1 : row); r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    if (r != row || c != col)
                        cells.Add(new Point(r, c));
                }
            }
            Blast(cells, row, col, sweep);
            if (sound)
                AudioManager.PlaySound("rocket");
        }

        public void BombGemDeletion(int row, int col)
        {
            Explode(row, col, 1);
        }

        /// <summary>Every cell within reach of (row, col), the square around it.</summary>
        void Explode(int row, int col, int reach)
        {
            List<Point> cells = new List<Point>();
            for (int r = row - reach; r <= row + reach; r++)
            {
                for (int c = col - reach; c <= col + reach; c++)
                {
                    cells.Add(new Point(r, c));
                }
            }
            Blast(cells, row, col, true);
            _xml_animations.Add(new Xml_Animation(row, col, "move_bomb_small", true, true));
            AudioManager.PlaySound("bomb");
        }

        /// <summary>
        /// Every piece of colour color is hit; merged with a rocket or a bomb, each cube of it first
        /// becomes one, shown for a moment, and then fires. Block leaves a colour blast it fires
        /// on its cell, so that one is counted and cleared here; one used up in a merge is gone
        /// already.
        /// </summary>
        public void ColorBlastCode(int row, int col, string color, bool as_rockets, bool as_bombs)
        {
            int pos;
            if (_matrix[row, col].StartsWith("Move_Color_Blast"))
            {
                if (ResourcesToCollect("Collect_Color_Blast", out pos))
                    _listOfCollect.Add(new Collect(Cell_Center(row, col), pos, 13, _image_mapping_data[_matrix[row, col]].image_name, 0.5f));
                _matrix[row, col] = "Blank";
            }
            List<Point> cells = new List<Point>();
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < cols; c++)
                {
                    if (Color_Of(_matrix[r, c]).ToString() != color)
                    {
                        continue;
                    }
                    cells.Add(new Point(r, c));
                }
            }
            Blast(cells, row, col, true, as_rockets || as_bombs ? 20 : 0);
            // Scored above as cubes, they count for their colour as they turn into the special.
            foreach (Point cell in cells)
            {
                if ((as_rockets || as_bombs) && Is_Cube(_matrix[cell.X, cell.Y]))
                {
                    if (ResourcesToCollect(_matrix[cell.X, cell.Y], out pos))
                        _listOfCollect.Add(new Collect(cell.X, cell.Y, pos));
                    _matrix[cell.X, cell.Y] = as_bombs ? "Move_Bomb_Blast" : rockets[MainPage.ran.Next(0, 2)];
                }
            }
            _listofBurst.Add(new BurstAnimation(_sprites["color_effect1"]._source, Cell_Center(row, col), Color.White, 40, 0, 0.5f));
            AudioManager.PlaySound("MagnetShoot");
        }
        #endregion

        #region Tools
        /// <summary>
        /// A tool's work runs as a move's does, in a pass of its own, but costs no move and is no
        /// turn: what counts turns (timer bombs, spreading) waits for the next move.
        /// </summary>
        void Start_Pass()
        {
            canDetectTouch = false;
            isMoveRunning = true;
            isAfterMoveDone = true;
            New_Pass();
        }

        /// <summary>
        /// The bottom bar picks a tool (or drops it, tapped again); one with no uses left opens the
        /// shop. A picked tool takes the next tap on the board, and a use is spent and saved once
        /// it does its work there.
        /// </summary>
        private partial bool Tap_Tool(Vector2 position)
        {
            for (int i = 0; i < 5; i++)
            {
                if (new Rectangle(8 + i * tool_step, tool_top, 80, 80).Contains(position))
                {
                    if (is_power_active[i] && MainPage._power_count[i] == 0)
                    {
                        PowerAddScreen.Instance._selected_power = i;
                        screenManager.setCurrentScreen(PowerAddScreen.Instance, true);
                    }
                    else if (is_power_active[i])
                    {
                        _selected_tool = _selected_tool == i ? -1 : i;
                    }
                    return true;
                }
            }
            if (_selected_tool < 0)
            {
                return false;
            }
            int col = (int)Math.Floor((position.X - leftGap) / imageWidth);
            int row = (int)Math.Floor((position.Y - upperGap) / imageHeight);
            if (row >= 0 && col >= 0 && row < rows && col < cols && Use_Tool(_selected_tool, row, col))
            {
                MainPage._power_count[_selected_tool]--;
                MainPage.UpdateDatabaseInfo(_selected_tool, MainPage._power_count[_selected_tool], 2, MainPage.TotalCoins);
                _selected_tool = -1;
                AudioManager.PlaySound("sound_tool_same");
            }
            return true;
        }

        /// <summary>
        /// The tool's work on a cell, as PowerAddScreen describes it; false where it has none (an
        /// empty cell; the Ring Tool needs a coloured piece, the Paint Brush a cube).
        /// </summary>
        bool Use_Tool(int tool, int row, int col)
        {
            string value = _matrix[row, col];
            int color = Color_Of(value);
            if (value == "None" || value == "Blank" || (tool == 3 && color < 0) || (tool == 4 && !Is_Cube(value)))
            {
                return false;
            }
            switch (tool)
            {
                case 0:
                    // The blow lands when the animation ends, in Action_After_Effect.
                    hammer_cell = new Point(row, col);
                    hammering = true;
                    canDetectTouch = false;
                    Toy_Blast.SpineAnimation hammer = new Toy_Blast.SpineAnimation("Hammer");
                    hammer.Initialize();
                    _listOfSpineAnimations.Add(hammer);
                    break;
                case 3:
                    Start_Pass();
                    ColorBlastCode(row, col, color.ToString(), false, false);
                    break;
                case 4:
                    List<string> others = new List<string>(_initial_indexes);
                    others.Remove(color.ToString());
                    _matrix[row, col] = "Move_Block" + others[MainPage.ran.Next(0, others.Count)];
                    _xml_animations.Add(new Xml_Animation(row, col, "ll", true));
                    break;
                default:
                    Start_Pass();
                    _listOfMatchedBlock.Add(new Block(row, col));
                    HorizontalGemRowBlast(row, col, false, true, false);
                    if (tool == 2)
                        VerticalGemColumnBlast(row, col, false, false, false);
                    break;
            }
            return true;
        }

        /// <summary>
        /// The end of a tool's animation; only the Hammer (0) has one: it strikes its cell.
        /// </summary>
        public void Action_After_Effect(int index)
        {
            hammering = false;
            Start_Pass();
            _listOfMatchedBlock.Add(new Block(hammer_cell.X, hammer_cell.Y));
        }

        /// <summary>
        /// The five tools along the bottom: locked, or with their uses left, or a plus when none
        /// are; the picked one lit. The Hammer hangs over its cell until it strikes.
        /// </summary>
        partial void Draw_Tools()
        {
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, tool_top - 10, Device_Width, Device_Height - tool_top + 10), new Color(25, 35, 60));
            for (int i = 0; i < 5; i++)
            {
                Vector2 center = new Vector2(48 + i * tool_step, tool_top + 40);
                Texture2D icon = is_power_active[i] ? _assets[14 + i] : LevelPage.Instance._textures[14];
                spriteBatch.Draw(icon, center, null, i == _selected_tool ? Color.Yellow : Color.White, 0, new Vector2(icon.Width / 2, icon.Height / 2), i == _selected_tool ? 0.95f : 0.75f, SpriteEffects.None, 0);
                if (is_power_active[i] && MainPage._power_count[i] > 0)
                {
                    spriteBatch.DrawString(gameFont, MainPage._power_count[i] + "", center + new Vector2(16, 8), Color.White, 0, Microsoft.Xna.Framework.Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                }
                else if (is_power_active[i])
                {
                    spriteBatch.Draw(_assets[7], center + new Vector2(25, 25), null, Color.White, 0, new Vector2(_assets[7].Width / 2, _assets[7].Height / 2), 0.45f, SpriteEffects.None, 0);
                }
            }
            if (hammering)
            {
                spriteBatch.Draw(_assets[14], Cell_Center(hammer_cell.X, hammer_cell.Y), null, Color.White, 0, new Vector2(_assets[14].Width / 2, _assets[14].Height / 2), 0.6f, SpriteEffects.None, 0);
            }
        }
        #endregion

        #region Level start, update and draw
        /// <summary>
        /// A level starts: the colour blasts' glow; the tool the level unlocks, once, with three
        /// uses, saved as the level panel saves its boosters; and, only when the level was started
        /// from the map, each booster chosen on its panel, on a random cube.
        /// </summary>
        partial void Start_Specials()
        {
            _color_effect = new Xml_Animation(0, 0, "color_effect", false);
            _selected_tool = -1;
            hammering = false;
            if (_tool_unlock >= 0 && !is_power_active[_tool_unlock])
            {
                is_power_active[_tool_unlock] = true;
                MainPage._power_count[_tool_unlock] = 3;
                MainPage.UpdateDatabaseInfo(_tool_unlock, 3, 2, MainPage.TotalCoins);
                MainPage.UpdateDatabaseInfo(_tool_unlock, 1, 4, 0);
                AudioManager.PlaySound("booster_receive");
            }
            if (!LevelPage.camefromLevelPage)
            {
                return;
            }
            LevelPage.camefromLevelPage = false;
            List<Point> cubes = new List<Point>();
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (Is_Cube(_matrix[row, col]))
                        cubes.Add(new Point(row, col));
                }
            }
            for (int i = 0; i < 3; i++)
            {
                if (!LevelPage.Instance.selected_power[i] || cubes.Count == 0)
                {
                    continue;
                }
                Point cell = cubes[MainPage.ran.Next(0, cubes.Count)];
                cubes.Remove(cell);
                string cube = _matrix[cell.X, cell.Y];
                _matrix[cell.X, cell.Y] = i == 0 ? rockets[MainPage.ran.Next(0, 2)] : i == 1 ? "Move_Bomb_Blast" : "Move_Color_Blast_" + cube[cube.Length - 1];
                _xml_animations.Add(new Xml_Animation(cell.X, cell.Y, "ll", true, true));
                AudioManager.PlaySound("booster_receive");
            }
        }

        /// <summary>
        /// After each update: the hints, then the frame animations, which end on their own.
        /// </summary>
        partial void Update_Specials()
        {
            Set_Hints();
            for (int i = _xml_animations.Count - 1; i >= 0; i--)
            {
                if (_xml_animations[i].Update())
                    _xml_animations.RemoveAt(i);
            }
            for (int i = _xml_animations_to_complete.Count - 1; i >= 0; i--)
            {
                if (_xml_animations_to_complete[i].Update())
                    _xml_animations_to_complete.RemoveAt(i);
            }
            _color_effect.Update();
        }

        /// <summary>
        /// The glow on the colour blasts at rest (falling ones draw their own) and the frame
        /// animations, over the pieces.
        /// </summary>
        partial void Draw_Specials()
        {
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    if (_matrix[row, col].StartsWith("Move_Color_Blast"))
                        _color_effect.Draw(spriteBatch, row + col, Cell_Center(row, col), 0.8f * scale_for_orientation);
                }
            }
            foreach (Xml_Animation animation in _xml_animations)
                animation.Draw(spriteBatch, 0, Cell_Center(animation.row, animation.col), scale_for_orientation);
            foreach (Xml_Animation animation in _xml_animations_to_complete)
                animation.Draw(spriteBatch, 0, Cell_Center(animation.row, animation.col), scale_for_orientation);
        }
        #endregion
    }
}
