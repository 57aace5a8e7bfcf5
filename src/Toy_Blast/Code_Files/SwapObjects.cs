/*
 * Animates two neighbouring board cells trading places and then commits the trade to
 * GamePlay._matrix. The constructor picks the partner cell: the one above by default, or the cell
 * in a given direction when isCrab is set. It then caches both cell values, blanks both cells and
 * starts a one-second tween on an offset. While the tween runs, Draw paints each cached value
 * sliding toward the other cell. Update writes the swapped values back once the offset reaches its
 * target and returns true to say the swap is done.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Supernova.Particles2D;
using TweenEngine;
using Toy_Blast;
using Shared;

namespace Toy_Blast.Code_Files
{
    internal class SwapObjects:StaticThing
    {
        private int _current_row;
        private int _current_col;
        private int _swap_row;
        private int _swap_col;
        /// <summary>
        /// Cached cell values. The matrix holds "Blank" at both cells during the animation, so Draw
        /// and Update rely on these copies.
        /// </summary>
        private string _current_matrix_index;
        private string _swap_matrix_index;
        /// <summary>
        /// Tweened offset running from zero to _final. It is added to the partner cell's sprite and
        /// subtracted from the current cell's sprite, so the two move in opposite directions.
        /// </summary>
        private TweenAccesors.TweenObject _movement;
        private Vector2 _final;

        /// <summary>
        /// When isCrab is true, direction is "D", "U", "L" or "R". Each sets the partner cell and a
        /// _final that carries the partner's sprite onto the current cell. Example for "D": the
        /// partner is row + 1 and _final is (0, -imageHeight), so the lower sprite rises one cell
        /// while the current sprite, drawn minus the offset, drops one cell. The partner cell must
        /// lie inside GamePlay._matrix, or the indexing below throws.
        /// </summary>
        public SwapObjects(int _row, int _col,bool isCrab=false,string direction="")
        {
            _current_row = _row;
            _current_col = _col;

            if (isCrab)
            {
               
                switch (direction)
                {
                    case "D":
                        {
                            _movement = new TweenAccesors.TweenObject();
                            _movement.Location = new Vector2(0, 0);
                            _movement.Equation = TweenEngine.TweenEquations.easeOutBack;
                            _final = new Vector2(0, -GamePlay.imageHeight);


                            _swap_row = _row + 1;
                            _swap_col = _col;
                            break;

                        }
                    case "U":
                        {
                            _movement = new TweenAccesors.TweenObject();
                            _movement.Location = new Vector2(0, 0);
                            _movement.Equation = TweenEngine.TweenEquations.easeOutBack;
                            _final = new Vector2(0, GamePlay.imageHeight);

                            _swap_row = _row - 1;
                            _swap_col = _col;
                            break;

                        }
                    case "L":
                        {
                            _movement = new TweenAccesors.TweenObject();
                            _movement.Location = new Vector2(0, 0);
                            _movement.Equation = TweenEngine.TweenEquations.easeOutBack;
                            _final = new Vector2(GamePlay.imageWidth,0);
                            _swap_row = _row;
                            _swap_col = _col-1;
                            break;

                        }
                    case "R":
                        {
                            _movement = new TweenAccesors.TweenObject();
                            _movement.Location = new Vector2(0, 0);
                            _movement.Equation = TweenEngine.TweenEquations.easeOutBack;
                            _final = new Vector2(-GamePlay.imageWidth, 0);
                            _swap_row = _row;
                            _swap_col = _col + 1;
                            break;

                        }
                }
                   
            }
            else
            {
                // The default swap is with the cell above; Initialize gives the same setup as the
                // "U" case.
                _swap_row = _row - 1;
                _swap_col = _col;
                Initialize();
            }

           
            _current_matrix_index = GamePlay._matrix[_current_row, _current_col];
            _swap_matrix_index = GamePlay._matrix[_swap_row, _swap_col];
            // Any other code reading the matrix sees both cells as "Blank" until Update writes the
            // swapped values back.
            GamePlay._matrix[_current_row, _current_col] = "Blank";
            GamePlay._matrix[_swap_row, _swap_col] = "Blank";
            // Moves _movement.Location from zero to _final over 1 second with easeOutBack.
            GamePlay.Instance.UpdateTween(_movement, (int)TweenMemberType.Location_XY, 1f, _final);
        }

        private void Initialize()
        {
            _movement = new TweenAccesors.TweenObject();
            _movement.Location = new Vector2(0, 0);
            _movement.Equation = TweenEngine.TweenEquations.easeOutBack;
            _final = new Vector2(0, GamePlay.imageHeight);
        }

        public bool Update()
        {

            // Uses exact vector equality, so completion waits until the tween has placed Location
            // precisely on _final.
            if (_movement.Location == _final)
            {
                GamePlay.Instance.screenManager.tweenManager.killTarget(_movement);
                // Stops the tween before committing. The partner cell gets the current value and
                // the current cell gets the partner's, matching where Draw left each sprite.
                GamePlay._matrix[_swap_row, _swap_col] = _current_matrix_index;
                GamePlay._matrix[_current_row, _current_col] = _swap_matrix_index;
                return true;
            }

            return false;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
           
                // The sprite key joins the cell's block type, which is not swapped, with the image
                // name of the cached value. The scale multiplies the mapping scale by
                // scale_for_orientation.
                string full_name = GamePlay._block_type_matrix[_swap_row, _swap_col] + GamePlay.Instance._image_mapping_data[_swap_matrix_index].image_name;
                int texture_index = GamePlay.Instance._image_mapping_data[_swap_matrix_index].texture_index;
                float scale = GamePlay.Instance._image_mapping_data[_swap_matrix_index].scale * GamePlay.Instance.scale_for_orientation;
                spriteBatch.Draw(
                GamePlay.Instance._assets[texture_index],
                    new Vector2(GamePlay.leftGap + _swap_col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                                GamePlay.upperGap + _swap_row * GamePlay.imageHeight + GamePlay.imageHeight / 2) + _movement.Location,
                GamePlay._sprites[full_name]._source,
                    Color.White,
                GamePlay._sprites[full_name].angle,
                GamePlay._sprites[full_name].center,
                    scale,
                SpriteEffects.None,
                    0f);

                full_name = GamePlay._block_type_matrix[_current_row, _current_col] + GamePlay.Instance._image_mapping_data[_current_matrix_index].image_name;
                texture_index = GamePlay.Instance._image_mapping_data[_current_matrix_index].texture_index;
                scale = GamePlay.Instance._image_mapping_data[_current_matrix_index].scale * GamePlay.Instance.scale_for_orientation;
                spriteBatch.Draw(
                GamePlay.Instance._assets[texture_index],
                    new Vector2(GamePlay.leftGap + _current_col * GamePlay.imageWidth + GamePlay.imageWidth / 2,
                                GamePlay.upperGap + _current_row * GamePlay.imageHeight + GamePlay.imageHeight / 2)- _movement.Location,
                GamePlay._sprites[full_name]._source,
                    Color.White,
                GamePlay._sprites[full_name].angle,
                GamePlay._sprites[full_name].center,
                    scale,
                SpriteEffects.None,
                    0f);



            
        }
    }
}
