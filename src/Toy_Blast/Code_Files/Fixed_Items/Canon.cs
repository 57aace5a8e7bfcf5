/*
 * Runs a grid cannon that loads over three hits on its cell and then fires three balls at random
 * board cells. CheckForAdjacentColor starts a stage animation when its own cell is hit. Update
 * waits for the nut to reach full scale, then moves Matrix_value from Fixed_Canon_One to Two to
 * Three, and on the third stage queues a NutCreate job in GamePlay's _listOfMatrixUpdation.
 * Nut_Code, run for that job, picks the targets through Generate_Nuts and starts one tween per
 * ball. Update then writes each landed ball into GamePlay._matrix, and once all have landed it
 * resets the cannon and removes its job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenEngine;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    class Canon : FixedGrid
    {
        /// <summary>
        /// Sprite that grows from scale 0 to 0.32 on each hit. Reaching exactly that scale is the
        /// signal Update uses to advance the stage.
        /// </summary>
        private TweenAccesors.TweenTexture2D _nut;
        /// <summary>
        /// Balls in flight. Generate_Nuts fills this list and Update removes each ball as it
        /// reaches its cell.
        /// </summary>
        private List<Bubble_Shoot> _list_of_target = new List<Bubble_Shoot>();
        /// <summary>
        /// Count of targets found in the current Generate_Nuts run. Nut_Code clears it so that each
        /// run stops after three targets.
        /// </summary>
        private int _generated_ball;

        public Canon(int _row, int _col, string _matrix_value)
        {
            Object_in_list = object_index_counter;
            object_index_counter++;
            Row = _row;
            Col = _col;
            Matrix_value = _matrix_value;
            // Pixel centre of cell (_row, _col), raised 2 px. Here Vector2 is FixedGrid's helper
            // method, not a constructor call.
            Fixed_position = Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2 - 2);
            Image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position, Vector2(0.65f, 0.65f), 0, Color.White, "Cannon_1");
            // The nut starts at scale 0, so it stays invisible until a hit tweens it up.
            _nut = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position + Vector2(-1f,8f), Vector2(0f, 0f), 0, Color.White, "Beach_Ball");
        }

        public override void Update()
        {
            // This is an exact comparison, so it holds only once the scale tween has reached its
            // 0.32 target. Setting the scale back to 0 below stops the next frame from advancing
            // the stage again.
            if (_nut.getScale() == Vector2(0.32f,0.32f))
            {
                // Both tweens are stopped before Image is snapped back to Fixed_position, so a
                // tween that is still running cannot move it again.
                GamePlay.Instance.screenManager.tweenManager.killTarget(_nut);
                GamePlay.Instance.screenManager.tweenManager.killTarget(Image);
                Image.setPosition(Fixed_position.X, Fixed_position.Y);
                _nut.setScale(0f, 0f);
                // The stages run One to Two to Three. Three leaves Matrix_value unchanged and only
                // queues the firing job, so the cannon stays at Three until its balls land.
                if (Matrix_value == "Fixed_Canon_One")
                {
                    Image.SetImagename("Cannon_2");
                    Matrix_value = "Fixed_Canon_Two";
                }
                else if (Matrix_value == "Fixed_Canon_Two")
                {
                    Image.SetImagename("Cannon_3");
                    Matrix_value = "Fixed_Canon_Three";
                }
                else if (Matrix_value == "Fixed_Canon_Three")
                {
                    Image.SetImagename("Cannon_4");
                    GamePlay.Instance._listOfMatrixUpdation.Add(new MatrixUpdateObjects(Row, Col, Work.NutCreate, Object_in_list));
                }
            }

            // A ball counts as landed only when its Location exactly equals its cell centre, which
            // is the point Nut_Code's tween aims at.
            for (int _index = 0; _index < _list_of_target.Count; _index++)
            {
                if (_list_of_target[_index]._position.Location == Vector2(GamePlay.leftGap + _list_of_target[_index].col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _list_of_target[_index].row * GamePlay.imageHeight + GamePlay.imageHeight / 2))
                {
                    GamePlay.Instance.screenManager.tweenManager.killTarget(_list_of_target[_index]);
                    // The landed ball becomes a movable board item in its cell.
                    GamePlay._matrix[_list_of_target[_index].row, _list_of_target[_index].col] = "Move_Beach";
                    _list_of_target.RemoveAt(_index);
                    // Step back after RemoveAt so the item that moved into this slot is not
                    // skipped.
                    _index -= 1;
                }
                // This check is inside the loop, so the reset runs only on a frame that began with
                // at least one ball in flight, which is the frame where the last ball lands.
                if (_list_of_target.Count == 0)
                {
                    Matrix_value = "Fixed_Canon_One";
                    // Only the first job queued for this cell is removed.
                    for (int _index_1 = 0; _index_1 < GamePlay.Instance._listOfMatrixUpdation.Count; _index_1++)
                    {
                        if (Row == GamePlay.Instance._listOfMatrixUpdation[_index_1].row && Col == GamePlay.Instance._listOfMatrixUpdation[_index_1].col)
                        {
                            GamePlay.Instance._listOfMatrixUpdation.RemoveAt(_index_1);
                            break;
                        }
                    }
                    // Rearrange_finish runs only when no other job is pending and neither the ice
                    // flag nor the crystal flag is set.
                    if (GamePlay.Instance._listOfMatrixUpdation.Count == 0 && !GamePlay.Instance.isCreateIce && !GamePlay.Instance.isCrystalChange)
                    {
                        GamePlay.Instance.Rearrange_finish();
                    }
                }
            }
        }

        public override void UpdateConfiguration()
        {
            Fixed_position = Vector2(GamePlay.leftGap + Col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + Row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            Image.setPosition(Fixed_position);
        }

        /// <summary>
        /// Reacts only to a hit on its own cell, and does not read color or matrixValue. A hit on
        /// any other cell returns false.
        /// </summary>
        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            if (Row == _row && Col == _col)
            {
                // Each stage places the nut at its own spot 15 to 18 px below centre. Over the
                // tween the nut grows to 0.32 and rises 10 px, while the cannon body, first
                // shifted 7 px left, eases back to Fixed_position.
                if (Matrix_value == "Fixed_Canon_One")
                {
                    _nut.setPosition(Fixed_position.X - 11.25f, Fixed_position.Y + 15f);
                    Image.setPosition(Fixed_position.X-7f, Fixed_position.Y);
                    Timeline.createParallel()
                        .beginParallel()
                        .push(Tween.to(_nut, TweenEngine.TweenAccesors.SCALE, 1f).ease(TweenEquations.easeOutElastic).target(0.32f, 0.32f))
                        .push(Tween.to(_nut, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X - 11.25f, Fixed_position.Y + 5f))
                        .push(Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_Canon_Two")
                {
                    _nut.setPosition(Fixed_position.X + 9.5f, Fixed_position.Y + 15f);
                    Image.setPosition(Fixed_position.X - 7f, Fixed_position.Y);
                    Timeline.createParallel()
                        .beginParallel()
                        .push(Tween.to(_nut, TweenEngine.TweenAccesors.SCALE, 1f).ease(TweenEquations.easeOutElastic).target(0.32f, 0.32f))
                        .push(Tween.to(_nut, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X + 9.5f, Fixed_position.Y + 5f))
                        .push(Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_Canon_Three")
                {
                    // The third stage uses 0.5 s tweens instead of 1 s, so the nut reaches 0.32
                    // and the stage advances sooner.
                    _nut.setPosition(Fixed_position.X - 1f, Fixed_position.Y + 18f);
                    Image.setPosition(Fixed_position.X - 7f, Fixed_position.Y);
                    Timeline.createParallel()
                        .beginParallel()
                        .push(Tween.to(_nut, TweenEngine.TweenAccesors.SCALE, 0.5f).ease(TweenEquations.easeOutElastic).target(0.32f, 0.32f))
                        .push(Tween.to(_nut, TweenEngine.TweenAccesors.POSITION, 0.5f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X - 1f, Fixed_position.Y + 8f))
                        .push(Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 0.5f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                }
                // Every hit on this cell is marked in the shared grid and returns true, whatever
                // the stage.
                GamePlay.Instance._is_adjacent_touch[Row, Col] = true;
                return true;
            }
            return false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The nut is drawn after the body so it appears in front of it.
            Image.Draw(spriteBatch,GamePlay.Instance.scale_for_orientation);
            _nut.Draw(spriteBatch,GamePlay.Instance.scale_for_orientation);
        }

        public override void DrawUpperLayer(SpriteBatch spriteBatch)
        {
            // Flying balls are drawn in the upper-layer pass at their tweened Location, at 0.95
            // times the orientation scale.
            for (int _index = 0; _index < _list_of_target.Count; _index++)
                spriteBatch.Draw(GamePlay.Instance._assets[13], _list_of_target[_index]._position.Location, GamePlay._sprites["Beach_Ball"]._source, Color.White, GamePlay._sprites["Beach_Ball"].angle, GamePlay._sprites["Beach_Ball"].center, 0.95f * GamePlay.Instance.scale_for_orientation, SpriteEffects.None, 0f);
        }

        public void Nut_Code()
        {
            // The body returns to its first sprite and the target count is cleared before new
            // targets are chosen.
            Image.SetImagename("Cannon_1");
            _generated_ball = 0;
            // With no cell to take a ball, Generate_Nuts would never end: the cannon is done at
            // once, as when its balls land.
            if (!Enumerable.Range(0, GamePlay.rows * GamePlay.cols).Any(i => GamePlay.Instance.CheckSimpleBlock(i / GamePlay.cols, i % GamePlay.cols) || GamePlay._matrix[i / GamePlay.cols, i % GamePlay.cols].Contains("Cry")))
            {
                // This is the same finish Update performs when the last ball lands: reset to stage
                // One, remove this cell's job, and call Rearrange_finish under the same
                // conditions.
                Matrix_value = "Fixed_Canon_One";
                GamePlay.Instance._listOfMatrixUpdation.Remove(GamePlay.Instance._listOfMatrixUpdation.Find(x => x.row == Row && x.col == Col));
                if (GamePlay.Instance._listOfMatrixUpdation.Count == 0 && !GamePlay.Instance.isCreateIce && !GamePlay.Instance.isCrystalChange)
                    GamePlay.Instance.Rearrange_finish();
                return;
            }
            // All three targets are in _list_of_target before any tween starts, so the loop below
            // covers every ball.
            Generate_Nuts();
            // Both coordinates of each ball's TweenObject are tweened together, so each ball flies
            // in a straight line for 1 s from the cannon to its cell.
            for (int _index = 0; _index < _list_of_target.Count; _index++)
                Tween.to(_list_of_target[_index]._position, (int)TweenMemberType.Location_XY, 1f).ease(TweenEquations.easeNone).target(GamePlay.leftGap + _list_of_target[_index].col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _list_of_target[_index].row * GamePlay.imageHeight + GamePlay.imageHeight / 2).start(GamePlay.Instance.screenManager.tweenManager);
        }

        public void Generate_Nuts()
        {
            // Each call draws one random cell and then recurses, so every miss adds one call to
            // the stack until three cells pass. The same cell can be chosen twice, and then two
            // balls land on it.
            if (_generated_ball < 3)
            {
                int _gen_row = MainPage.ran.Next(0, GamePlay.rows);
                int _gen_col = MainPage.ran.Next(0, GamePlay.cols);
                // A cell qualifies when CheckSimpleBlock accepts it or when its matrix string
                // contains "Cry". The guard in Nut_Code uses the same test.
                if (GamePlay.Instance.CheckSimpleBlock(_gen_row, _gen_col) || GamePlay._matrix[_gen_row, _gen_col].Contains("Cry"))
                {
                    // Each ball starts at the cannon's centre.
                    _list_of_target.Add(new Bubble_Shoot() { row = _gen_row, col = _gen_col, _position = new TweenAccesors.TweenObject() { Location = Fixed_position, Equation = TweenEquations.easeInBack } });
                    _generated_ball += 1;
                }
                Generate_Nuts();
            }
        }
    }
}
