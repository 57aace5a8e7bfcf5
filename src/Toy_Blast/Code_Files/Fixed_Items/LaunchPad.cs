/*
 * Runs a launch pad that arms over two hits and, on any hit after that, queues a RocketToy job.
 * Rocket_Toy_Creation then flies the pad's sprite to a random cell. CheckForAdjacentColor moves
 * Matrix_value from Fixed_LaunchPad_One to Two with a bounce, then to Three with a shake. Update
 * waits for the sprite to reach the chosen cell, writes a Move_Toy_Five item there, returns the
 * pad to stage One and removes its job.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenEngine;

namespace Toy_Blast.Code_Files.Fixed_Items
{
    class LaunchPad : FixedGrid
    {
        /// <summary>
        /// Target cell chosen by Generate_Rocket_Toy. Update compares the sprite's position with
        /// the centre of this cell.
        /// </summary>
        private int _final_row;
        private int _final_col;

        public LaunchPad(int _row, int _col, string _matrix_value)
        {
            Object_in_list = object_index_counter;
            object_index_counter++;
            Row = _row;
            Col = _col;
            Matrix_value = _matrix_value;
            // The cell centre, lowered 5 px.
            Fixed_position = Vector2(GamePlay.leftGap + _col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _row * GamePlay.imageHeight + GamePlay.imageHeight / 2 +5);
            Image = new TweenAccesors.TweenTexture2D(GamePlay.Instance._assets[13], Fixed_position, Vector2(0.55f, 0.55f), 0, Color.White, "LaunchPad_0");
        }

        public override void Update()
        {
            // This is an exact match with the target centre, which is the end point of the flight
            // tween in Rocket_Toy_Creation.
            if (Image.getPosition() == Vector2(GamePlay.leftGap + _final_col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _final_row * GamePlay.imageHeight + GamePlay.imageHeight / 2))
            {
                // Stops the flight, and the shake loop from stage Two, before snapping the sprite
                // back home.
                GamePlay.Instance.screenManager.tweenManager.killTarget(Image);
                Image.setPosition(Fixed_position.X, Fixed_position.Y);
                Image.SetImagename("LaunchPad_0");
                Matrix_value = "Fixed_LaunchPad_One";
                // The new item is written into the target cell before Add_Border is called for
                // that cell.
                GamePlay._matrix[_final_row, _final_col] = "Move_Toy_Five";
                GamePlay.Instance.Add_Border(_final_row, _final_col);

                for (int _index = 0; _index < GamePlay.Instance._listOfMatrixUpdation.Count; _index++)
                {
                    if (Row == GamePlay.Instance._listOfMatrixUpdation[_index].row && Col == GamePlay.Instance._listOfMatrixUpdation[_index].col)
                    {
                        GamePlay.Instance._listOfMatrixUpdation.RemoveAt(_index);
                        break;
                    }
                }
                // Rearrange_finish runs once the job list is empty.
                if (GamePlay.Instance._listOfMatrixUpdation.Count == 0)
                {
                    GamePlay.Instance.Rearrange_finish();
                }
            }
            base.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Three layers share Fixed_position and Image's color, rotation and scale: LaunchPad_1
            // behind, then the tweened Image, then LaunchPad_3 in front. Only the middle layer
            // follows the tweens.
            spriteBatch.Draw(Image._image, Fixed_position, GamePlay._sprites["LaunchPad_1"]._source, Image.getColor(), GamePlay._sprites["LaunchPad_1"].angle + Image.getRotation(), GamePlay._sprites["LaunchPad_1"].center, Image.getScale(), SpriteEffects.None, 0f);
            Image.Draw(spriteBatch);
            spriteBatch.Draw(Image._image, Fixed_position, GamePlay._sprites["LaunchPad_3"]._source, Image.getColor(), GamePlay._sprites["LaunchPad_3"].angle + Image.getRotation(), GamePlay._sprites["LaunchPad_3"].center, Image.getScale(), SpriteEffects.None, 0f);
            base.Draw(spriteBatch);
        }

        public override bool CheckForAdjacentColor(int _row, int _col, string color, string matrixValue)
        {
            if (Row == _row && Col == _col)
            {
                if (Matrix_value == "Fixed_LaunchPad_One")
                {
                    // Drops the sprite 8 px, then bounces it 15 px up from that point over 1 s.
                    // From rest at Y it ends at Y - 7.
                    Matrix_value = "Fixed_LaunchPad_Two";
                    Image.SetImagename("LaunchPad_2");
                    Image.setPosition(Image.getPosition().X, Image.getPosition().Y + 8f);
                    Tween.to(Image, TweenEngine.TweenAccesors.POSITION,1f).ease(TweenEquations.easeOutBounce).target(Image.getPosition().X, Image.getPosition().Y - 15f).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_LaunchPad_Two")
                {
                    Matrix_value = "Fixed_LaunchPad_Three";
                    // Shifts the sprite 4 px down, then yoyos between there and 4 px up in 0.1 s
                    // steps for up to 1000 repeats, giving a shake.
                    Image.setPosition(Image.getPosition().X, Image.getPosition().Y + 4f);
                    Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 0.1f).ease(TweenEquations.easeNone).target(Image.getPosition().X, Image.getPosition().Y-4f).repeatYoyo(1000,0f).start(GamePlay.Instance.screenManager.tweenManager);
                }
                else if (Matrix_value == "Fixed_LaunchPad_Three")
                {
                    // Stage Three keeps its state and queues a RocketToy job on every hit.
                    GamePlay.Instance._listOfMatrixUpdation.Add(new MatrixUpdateObjects(_row, _col, Work.RocketToy, Object_in_list));
                }
                // Every hit on this cell is marked and returns true, whatever the stage.
                GamePlay.Instance._is_adjacent_touch[Row, Col] = true;
                return true;
            }
            return false;
        }

        public void Rocket_Toy_Creation()
        {
            // Touch is turned off before the flight starts.
            GamePlay.Instance.canDetectTouch = false;
            Generate_Rocket_Toy();
            // Flies the sprite over 2 s to the chosen cell centre, along a path bent through a
            // point 200 px above its current position.
            Tween.to(Image, TweenEngine.TweenAccesors.POSITION, 2f).ease(TweenEquations.easeOutCubic).target(GamePlay.leftGap + _final_col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _final_row * GamePlay.imageHeight + GamePlay.imageHeight / 2).waypoint(Image.getPosition().X, Image.getPosition().Y - 200f).start(GamePlay.Instance.screenManager.tweenManager);
        }

        public void Generate_Rocket_Toy()
        {
            // Each call draws one random cell and recurses again until a cell passes
            // CheckSimpleBlock and is not in the last row. For example, with rows = 9 only rows 0
            // to 7 qualify.
            int _gen_row = MainPage.ran.Next(0, GamePlay.rows);
            int _gen_col = MainPage.ran.Next(0, GamePlay.cols);
            if (GamePlay.Instance.CheckSimpleBlock(_gen_row, _gen_col) && _gen_row < GamePlay.rows - 1)
            {
                _final_row = _gen_row;
                _final_col = _gen_col;
            }
            else
                Generate_Rocket_Toy();
        }
    }
}
