using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Pet_Blast_Rescue.Script.Code_Files.Fixed_Items;
using Toy_Blast.Code_Files.Fixed_Items;

namespace Toy_Blast.Code_Files
{
    // The 2x2 obstacles, the rotors and the fixed items, with their job queue.
    partial class GamePlay
    {
        /// <summary>Per level, from the level data: leaves of each rotor, rings of each stack, and
        /// the colour digit of the bowling pins ("" for plain pins).</summary>
        public int rotor_leaves;
        public int stack_rings;
        public string bowling_color;
        List<Rotor> _listOfRotor = new List<Rotor>();
        /// <summary>The job whose item is at work; the item removes it from the queue when done.</summary>
        MatrixUpdateObjects _running_job;
        /// <summary>
        /// Seconds an item keeps working after a hit: rings fly, rotors spin and the cannon's
        /// last animation queues its job, for up to a second.
        /// </summary>
        float items_work_time;
        const float item_hit_seconds = 1.1f;

        /// <summary>
        /// Makes the objects the level's cells name: a 2x2 of Fixed_Stack, Fixed_Bowling or
        /// Fixed_Ring cells is one stack, board or statue at its top-left cell.
        /// </summary>
        partial void Start_Items()
        {
            _listOfRotor.Clear();
            _running_job = null;
            items_work_time = 0;
            bool[,] placed = new bool[rows, cols];
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    string value = _matrix[row, col];
                    if (placed[row, col])
                    {
                        continue;
                    }
                    if (value == "Fixed_Stack" || value == "Fixed_Bowling" || value == "Fixed_Ring")
                    {
                        placed[row, col + 1] = placed[row + 1, col] = placed[row + 1, col + 1] = true;
                        if (value == "Fixed_Stack")
                            _listOfStack.Add(new StackerRing(row, col, stack_rings));
                        else if (value == "Fixed_Bowling")
                            _listOfBowling.Add(new Bowling_Board(row, col, bowling_color));
                        else
                            _listOfStatue.Add(new Statue(row, col));
                    }
                    else if (value.StartsWith("Fixed_Rotor"))
                        _listOfRotor.Add(new Rotor(row, col, rotor_leaves));
                    else if (value == "Fixed_Canon_One")
                        _list_of_fixed_items.Add(new Canon(row, col, value));
                    else if (value == "Fixed_LaunchPad_One")
                        _list_of_fixed_items.Add(new LaunchPad(row, col, value));
                    else if (value == "Fixed_Brick")
                        _list_of_fixed_items.Add(new Fixed_Brick(row, col, value));
                    else if (value == "Fixed_Carton_One")
                    {
                        _list_of_fixed_items.Add(new Egg_Carton(row, col, value));
                        // The carton never claims its cell from a blast, so the cell holds a
                        // value that blasts pass over and falling pieces stop on.
                        _matrix[row, col] = "Fixed_Igloo";
                    }
                }
            }
        }

        /// <summary>
        /// The cells next to a cleared group hit the items on them once a pass, with the group's
        /// colour. The cells are then marked touched, so the cell hits that follow (which carry no
        /// colour) pass over them.
        /// </summary>
        partial void Damage_Items(List<Point> group, string color)
        {
            foreach (Point cell in group)
            {
                foreach (Point next in Neighbours(cell.X, cell.Y))
                {
                    int row = next.X, col = next.Y;
                    string value = _matrix[row, col];
                    bool is_item = value == "Fixed_Stack" || value == "Fixed_Bowling" || value == "Fixed_Ring" || value.StartsWith("Fixed_Rotor")
                        || _list_of_fixed_items.Exists(x => x.Row == row && x.Col == col && !(x is Fixed_Brick));
                    if (!is_item || _is_adjacent_touch[row, col])
                    {
                        continue;
                    }
                    _is_adjacent_touch[row, col] = true;
                    items_work_time = item_hit_seconds;
                    foreach (Rotor rotor in _listOfRotor)
                        rotor.CheckForAdjacentColor(row, col, color, value);
                    foreach (StackerRing stack in _listOfStack)
                    {
                        if (!stack._is_adjacent_touch)
                            stack.CheckForAdjacent(row, col, color);
                    }
                    _listOfBowling.RemoveAll(board => board.CheckForAdjacent(row, col, color));
                    _listOfStatue.RemoveAll(statue => statue.CheckForAdjacent(row, col, color));
                    foreach (FixedGrid item in _list_of_fixed_items)
                        item.CheckForAdjacentColor(row, col, color, value);
                }
            }
        }

        /// <summary>
        /// Runs the items; a stack or rotor that frees its cells once play has stopped sets the
        /// pieces falling again.
        /// </summary>
        partial void Update_Items(GameTime gameTime)
        {
            items_work_time -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            for (int i = _listOfRotor.Count - 1; i >= 0; i--)
            {
                if (_listOfRotor[i].Update(screenManager.tweenManager))
                {
                    _listOfRotor.RemoveAt(i);
                    Rearrange_finish();
                }
            }
            for (int i = _listOfStack.Count - 1; i >= 0; i--)
            {
                _listOfStack[i].Update();
                if (_listOfStack[i].can_remove)
                {
                    _listOfStack.RemoveAt(i);
                    Rearrange_finish();
                }
            }
            for (int i = _list_of_fixed_items.Count - 1; i >= 0; i--)
            {
                _list_of_fixed_items[i].Update();
                // A brick is gone once a hit has cleared its cell.
                if (_list_of_fixed_items[i] is Fixed_Brick && _matrix[_list_of_fixed_items[i].Row, _list_of_fixed_items[i].Col] != _list_of_fixed_items[i].Matrix_value)
                    _list_of_fixed_items.RemoveAt(i);
            }
            for (int i = listOfProjectileStone.Count - 1; i >= 0; i--)
                listOfProjectileStone[i].Update();
            Run_Jobs();
        }

        /// <summary>
        /// Once the board is still, gives the first queued job to its item and waits, with input
        /// off, until the item takes it off the queue; then the next one.
        /// </summary>
        void Run_Jobs()
        {
            if (_running_job != null && _listOfMatrixUpdation.Contains(_running_job))
            {
                return;
            }
            _running_job = null;
            if (_listOfMatrixUpdation.Count == 0 || _listOfMatchedBlock.Count > 0 || _listOfSpecialCreate.Count > 0
                || _xml_animations_to_complete.Count > 0 || _list_of_new_created_blocks.Count > 0 || Fill_Board())
            {
                return;
            }
            canDetectTouch = false;
            _running_job = _listOfMatrixUpdation[0];
            FixedGrid item = _list_of_fixed_items.Find(x => x.Object_in_list == _running_job.object_index);
            if (_running_job.work == Work.NutCreate)
                ((Canon)item).Nut_Code();
            else if (_running_job.work == Work.EggCreate)
                ((Egg_Carton)item).Egg_Code();
            else
                ((LaunchPad)item).Rocket_Toy_Creation();
        }

        partial void Draw_Items()
        {
            foreach (Statue statue in _listOfStatue)
                statue.Draw(spriteBatch);
            foreach (Bowling_Board board in _listOfBowling)
                board.Draw(spriteBatch);
            foreach (StackerRing stack in _listOfStack)
                stack.Draw(spriteBatch);
            foreach (Rotor rotor in _listOfRotor)
                rotor.Draw(spriteBatch);
            foreach (FixedGrid item in _list_of_fixed_items)
                item.Draw(spriteBatch);
            foreach (FixedGrid item in _list_of_fixed_items)
                item.DrawUpperLayer(spriteBatch);
            foreach (ProjectileMotion pin in listOfProjectileStone)
                pin.Draw(spriteBatch);
        }

        private partial bool Is_Items_Busy()
        {
            return _listOfMatrixUpdation.Count > 0 || items_work_time > 0;
        }

        /// <summary>
        /// The items' work is done: if play had stopped, the pieces fall into freed cells and the
        /// level's end is checked again before input comes back.
        /// </summary>
        public void Rearrange_finish()
        {
            if (!isMoveRunning && !isLevelWon)
            {
                isMoveRunning = true;
                isAfterMoveDone = true;
                canDetectTouch = false;
            }
        }
    }
}
