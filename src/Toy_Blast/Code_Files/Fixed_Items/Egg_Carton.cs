/*
 * Runs an egg carton that shows one more egg for each hit on its cell and, on every fourth hit,
 * sends all four eggs to random board cells. CheckForAdjacentColor moves Matrix_value from
 * Fixed_Carton_One through Four and back to One, showing the eggs in the order 2, 3, 0, 1. The
 * wrap back to One queues an EggCreate job. Egg_Code, run for that job, picks a target cell for
 * each egg and tweens the eggs out. Update then waits for the eggs to reach their cells, writes
 * them into GamePlay._matrix, puts them back hidden in the carton and removes the job.
 */
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenEngine;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    class Egg_Carton : FixedGrid
    {
        /// <summary>
        /// Always holds four eggs, created once in the constructor and reused. Indexes 0 and 1 form
        /// the upper row, and 2 and 3 form the row 18 px lower.
        /// </summary>
        private List<SingleEgg> _list_of_target = new List<SingleEgg>();
        /// <summary>
        /// Serves first as the index of the next egg to target, and then as the count of landed
        /// eggs.
        /// </summary>
        private int _generated_egg;
        /// <summary>
        /// Set to true by Egg_Code and cleared once four landings are counted. Update does nothing
        /// while it is false.
        /// </summary>
        private bool is_egg_generated = false;
        public Egg_Carton(int _row, int _col, string _matrix_value)
        {
            Object_in_list = object_index_counter;
            object_index_counter++;
            Row = _row;
            Col = _col;
            Matrix_value = _matrix_value;
            Fixed_position = Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            // One sprite is drawn three times per frame with different frames, as Draw shows.
            Image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position, Vector2(0.53f, 0.53f), 0, Color.White, "Carton_Back");
            // Eggs start hidden at scale 0, placed 12 px left or right of centre and 0 or 18 px
            // down.
            _list_of_target.Add(new SingleEgg() { _image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position + Vector2(-12f, 0), Vector2(0f, 0f), 0, Color.White, "Easter_Egg") });
            _list_of_target.Add(new SingleEgg() { _image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position + Vector2(12f, 0), Vector2(0f, 0f), 0, Color.White, "Easter_Egg") });
            _list_of_target.Add(new SingleEgg() { _image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position + Vector2(-12f, 18f), Vector2(0f, 0f), 0, Color.White, "Easter_Egg") });
            _list_of_target.Add(new SingleEgg() { _image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position + Vector2(12f, 18f), Vector2(0f, 0f), 0, Color.White, "Easter_Egg") });
        }

        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            // Only a hit on this carton's cell counts, and color and matrixValue are not read. The
            // method returns false on every path and does not set _is_adjacent_touch.
            if (Row == _row && Col == _col)
            {
                // Each stage grows one egg to 0.52 and lifts it 10 px from where it sits, while
                // the carton, first shifted 7 px left, eases back. Stage One shows egg 2, Two
                // shows egg 3, Three shows egg 0 and Four shows egg 1.
                if (Matrix_value == "Fixed_Carton_One")
                {
                    Matrix_value = "Fixed_Carton_Two";
                    Image.setPosition(Fixed_position.X - 7f, Fixed_position.Y);
                    Timeline.createParallel().beginParallel().push(Tween.to(_list_of_target[2]._image, TweenEngine.TweenAccesors.SCALE, 1f).ease(TweenEquations.easeOutElastic).target(0.52f, 0.52f)).push(Tween.to(_list_of_target[2]._image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(_list_of_target[2]._image.getPosition().X, _list_of_target[2]._image.getPosition().Y - 10f)).push(Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_Carton_Two")
                {
                    Matrix_value = "Fixed_Carton_Three";
                    Image.setPosition(Fixed_position.X - 7f, Fixed_position.Y);
                    Timeline.createParallel().beginParallel().push(Tween.to(_list_of_target[3]._image, TweenEngine.TweenAccesors.SCALE, 1f).ease(TweenEquations.easeOutElastic).target(0.52f, 0.52f)).push(Tween.to(_list_of_target[3]._image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(_list_of_target[3]._image.getPosition().X, _list_of_target[3]._image.getPosition().Y - 10f)).push(Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_Carton_Three")
                {
                    Matrix_value = "Fixed_Carton_Four";
                    Image.setPosition(Fixed_position.X - 7f, Fixed_position.Y);
                    Timeline.createParallel().beginParallel().push(Tween.to(_list_of_target[0]._image, TweenEngine.TweenAccesors.SCALE, 1f).ease(TweenEquations.easeOutElastic).target(0.52f, 0.52f)).push(Tween.to(_list_of_target[0]._image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(_list_of_target[0]._image.getPosition().X, _list_of_target[0]._image.getPosition().Y - 10f)).push(Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_Carton_Four")
                {
                    // The fourth hit wraps the state back to One and queues EggCreate, which leads
                    // to Egg_Code.
                    Matrix_value = "Fixed_Carton_One";
                    Image.setPosition(Fixed_position.X - 7f, Fixed_position.Y);
                    Timeline.createParallel().beginParallel().push(Tween.to(_list_of_target[1]._image, TweenEngine.TweenAccesors.SCALE, 1f).ease(TweenEquations.easeOutElastic).target(0.52f, 0.52f)).push(Tween.to(_list_of_target[1]._image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(_list_of_target[1]._image.getPosition().X, _list_of_target[1]._image.getPosition().Y - 10f)).push(Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 1f).ease(TweenEquations.easeOutElastic).target(Fixed_position.X, Fixed_position.Y)).start(GamePlay.Instance.screenManager.tweenManager);
                    GamePlay.Instance._listOfMatrixUpdation.Add(new MatrixUpdateObjects(Row, Col, Work.EggCreate, Object_in_list));
                }
            }
            return false;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The draw order is back, eggs 0 and 1, mid, eggs 2 and 3, front, so the upper eggs
            // sit behind the middle panel and the lower eggs behind the front panel. Image's frame
            // is left set to Carton_Front afterwards.
            Image.SetImagename("Carton_Back");
            Image.Draw(spriteBatch);
            _list_of_target[0]._image.Draw(spriteBatch);
            _list_of_target[1]._image.Draw(spriteBatch);
            Image.SetImagename("Carton_Mid");
            Image.Draw(spriteBatch);
            _list_of_target[2]._image.Draw(spriteBatch);
            _list_of_target[3]._image.Draw(spriteBatch);
            Image.SetImagename("Carton_Front");
            Image.Draw(spriteBatch);
        }

        public override void Update()
        {
            if (is_egg_generated)
            {
                for (int _index = 0; _index < _list_of_target.Count; _index++)
                {
                    // An egg counts as landed only when its position exactly equals its target
                    // cell centre, which is the end point of its flight in Egg_Code.
                    if (_list_of_target[_index]._image.getPosition() == Vector2(GamePlay.leftGap + _list_of_target[_index].col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _list_of_target[_index].row * GamePlay.imageHeight + GamePlay.imageHeight / 2))
                    {
                        GamePlay.Instance.screenManager.tweenManager.killTarget(_list_of_target[_index]);
                        // The landed egg becomes a movable board item in its cell.
                        GamePlay._matrix[_list_of_target[_index].row, _list_of_target[_index].col] = "Move_Easter_Egg";
                        // _generated_egg is reused here as a count of landed eggs; it was set to
                        // 0 in Egg_Code after target selection.
                        _generated_egg += 1;
                    }
                    // Once four landings are counted, the eggs go back into the carton, hidden,
                    // ready for the next round.
                    if (_generated_egg == 4)
                    {
                        is_egg_generated = false;
                        // Y - 10 + 10 is just Y, so egg 0 returns to its constructor offset (-12,
                        // 0) like the others.
                        _list_of_target[0]._image.setPosition(Fixed_position.X - 12f, Fixed_position.Y-10f + 10f);
                        _list_of_target[1]._image.setPosition(Fixed_position + Vector2(12f, 0));
                        _list_of_target[2]._image.setPosition(Fixed_position + Vector2(-12f, 18f));
                        _list_of_target[3]._image.setPosition(Fixed_position + Vector2(12f, 18f));
                        _list_of_target[0]._image.setScale(0f, 0f);
                        _list_of_target[1]._image.setScale(0f, 0f);
                        _list_of_target[2]._image.setScale(0f, 0f);
                        _list_of_target[3]._image.setScale(0f, 0f);
                        // Only the first job queued for this cell is removed.
                        for (int _index_1 = 0; _index_1 < GamePlay.Instance._listOfMatrixUpdation.Count; _index_1++)
                        {
                            if (Row == GamePlay.Instance._listOfMatrixUpdation[_index_1].row && Col == GamePlay.Instance._listOfMatrixUpdation[_index_1].col)
                            {
                                GamePlay.Instance._listOfMatrixUpdation.RemoveAt(_index_1);
                                break;
                            }
                        }
                        // Rearrange_finish runs once no job of any kind remains in the list.
                        if (GamePlay.Instance._listOfMatrixUpdation.Count == 0)
                        {
                            GamePlay.Instance.Rearrange_finish();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The order matters: Generate_Eggs uses _generated_egg as the index of the next egg to
        /// target, and then the counter is cleared for the landing count in Update.
        /// </summary>
        public void Egg_Code()
        {
            // With no cell to take an egg, Generate_Eggs would never end: the eggs stay in the
            // carton and the job is done.
            if (!Enumerable.Range(0, GamePlay.rows * GamePlay.cols).Any(i => GamePlay.Instance.CheckSimpleBlock(i / GamePlay.cols, i % GamePlay.cols)))
            {
                // Removes this cell's job and calls Rearrange_finish if no other job remains.
                GamePlay.Instance._listOfMatrixUpdation.Remove(GamePlay.Instance._listOfMatrixUpdation.Find(x => x.row == Row && x.col == Col));
                if (GamePlay.Instance._listOfMatrixUpdation.Count == 0)
                    GamePlay.Instance.Rearrange_finish();
                return;
            }
            // Set before the tweens start so that Update begins watching for landings.
            is_egg_generated = true;
            // Cleared so that Generate_Eggs fills the targets from index 0.
            _generated_egg = 0;
            Generate_Eggs();
            _generated_egg = 0;
            // Each egg's timeline scales it to 1 and moves it up 50 px from where it sits in 0.25
            // s, then on to its target cell centre in 0.75 s, with easeNone for every step.
            for (int _index = 0; _index < _list_of_target.Count; _index++)
                Timeline.createSequence().beginParallel().push(Tween.to(_list_of_target[_index]._image, TweenEngine.TweenAccesors.SCALE, 1f).ease(TweenEquations.easeNone).target(1f, 1f)).beginSequence().push(Tween.to(_list_of_target[_index]._image, TweenEngine.TweenAccesors.POSITION, 0.25f).ease(TweenEquations.easeNone).target(_list_of_target[_index]._image.getPosition().X, _list_of_target[_index]._image.getPosition().Y - 50f)).push(Tween.to(_list_of_target[_index]._image, TweenEngine.TweenAccesors.POSITION, 0.75f).ease(TweenEquations.easeNone).target(GamePlay.leftGap + _list_of_target[_index].col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _list_of_target[_index].row * GamePlay.imageHeight + GamePlay.imageHeight / 2)).start(GamePlay.Instance.screenManager.tweenManager);
        }

        public void Generate_Eggs()
        {
            // Each call draws one random cell and recurses, until four cells have passed
            // CheckSimpleBlock. Each passing cell becomes the next egg's row and col, and two eggs
            // may get the same cell.
            if (_generated_egg < 4)
            {
                int _gen_row = MainPage.ran.Next(0, GamePlay.rows);
                int _gen_col = MainPage.ran.Next(0, GamePlay.cols);
                // Only CheckSimpleBlock is tested here. Cells whose matrix string contains "Cry",
                // which Canon also accepts, do not qualify.
                if (GamePlay.Instance.CheckSimpleBlock(_gen_row, _gen_col))
                {
                    _list_of_target[_generated_egg].row = _gen_row;
                    _list_of_target[_generated_egg].col = _gen_col;
                    _generated_egg += 1;
                }
                Generate_Eggs();
            }
        }
    }

    /// <summary>
    /// Holds one egg's sprite and the row and column it is sent to. Generate_Eggs sets the target,
    /// and Egg_Code and Update read it.
    /// </summary>
    class SingleEgg
    {
        public TweenAccesors.TweenTexture2D _image;
        public int row;
        public int col;
    }
}
