/*
 * Animates one block falling into the grid after a blast, then writes it into the shared board
 * when it lands. A block either slides down from an existing cell or is created above the top row.
 * A created block's kind comes from rescued pets, column-specific lists or the random pool. The
 * constructor starts the tween and bumps the per-column counter in _gap, which staggers start
 * heights and delays. Each frame the caller runs Draw and Update; once the block is on target,
 * Update writes its matrix, bomb and UFO data and removes it from _list_of_new_created_blocks.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Android.App;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using TweenAccesors;
using TweenEngine;
using static Toy_Blast.Code_Files.GamePlay;

namespace Toy_Blast.Code_Files
{
    class NewBlock : StaticThing
    {
        private string _image_name;
        private int _texture_index;
        private string matrix_index;
        private TweenObject movement;
        public int final_row;
        public int final_col;
        private int current_row;
        /// <summary>
        /// Count of blocks started in each column, indexed by column (nine slots, columns 0–8). It
        /// is shared by all instances and sets both how far above the board a new block starts and
        /// how long its fall is delayed.
        /// </summary>
        public static int[] _gap = new int[9];
        private Vector2 _final_position;
        private float scale;
        /// <summary>
        /// Moves left on a timer bomb, or -1 for an ordinary block; it selects the timer image and
        /// the countdown text.
        /// </summary>
        private int bomb_block_count;
        /// <summary>
        /// True for blocks created above the board, false for blocks moving down from an existing
        /// cell; Update uses it to decide where bomb and UFO data come from.
        /// </summary>
        private bool isNewBlock;
        /// <summary>
        /// gap_between_final_and_current is the number of rows an existing block falls. A created
        /// block ignores it and targets the given cell itself.
        /// </summary>
        public NewBlock(int _current_row, int _current_col, int gap_between_final_and_current, bool isMatrix_block = false)
        {
            current_row = _current_row;
            bomb_block_count = -1;
            isNewBlock = !isMatrix_block;
            if (isMatrix_block)
            {

                // For example, a block at row 2 with a gap of 3 lands in row 5 of the same column.
                final_row = _current_row + gap_between_final_and_current;
                final_col = _current_col;
                _gap[_current_col]++;
                movement = new TweenObject();
                movement.Equation = TweenEquations.easeNone;
                matrix_index = GamePlay._matrix[_current_row, _current_col];
                movement.Location = new Vector2(leftGap + imageWidth * _current_col + imageWidth / 2,
              upperGap + imageHeight * (_current_row) + imageHeight / 2);
                _final_position = new Vector2(leftGap + imageWidth * final_col + imageWidth / 2,
                upperGap + imageHeight * final_row + imageHeight / 2);
                // Only a real bomb count is copied, so non-bomb blocks keep -1.
                if (GamePlay.Instance._bombMovesMatrix[_current_row, _current_col] != -1)
                {
                    bomb_block_count = GamePlay.Instance._bombMovesMatrix[_current_row, _current_col];
                }
            }
            else
            {
                final_row = _current_row;
                final_col = _current_col;
                _gap[_current_col]++;
                movement = new TweenObject();
                movement.Equation = TweenEquations.easeNone;
                // May fill matrix_index with a rescued-pet element, or leaves it empty when no pet
                // is due.
                Toys_Available(_current_row, _current_col);
                if (matrix_index == "")    //if the toys are not generating
                {
                    bool is_specific = false;
                    matrix_index = ReturnIndex(_current_col, out is_specific);
                    // Random picks of special kinds become their moving forms with a random suffix
                    // from _initial_indexes (or _crystal_indexes for crystals). A bomb also takes
                    // the level's starting move count.
                    if (matrix_index.Contains("Block_Bmb"))
                    {
                        matrix_index = "Move_Block_Bmb" + GamePlay.Instance._initial_indexes[Shared.MainPage.ran.Next(0, GamePlay.Instance._initial_indexes.Count)];
                        bomb_block_count = GamePlay.Instance._bombMovesCount;

                    }
                    else if (matrix_index.Contains("Hat"))
                    {
                        matrix_index = "Move_Hat" + GamePlay.Instance._initial_indexes[Shared.MainPage.ran.Next(0, GamePlay.Instance._initial_indexes.Count)];
                    }
                    else if (matrix_index.Contains("Jar") && !is_specific)
                    { //do specific index not do the re-mapping
                        matrix_index = "Move_Jar" + GamePlay.Instance._initial_indexes[Shared.MainPage.ran.Next(0, GamePlay.Instance._initial_indexes.Count)];
                    }
                    else if (matrix_index.Contains("Crystal"))
                    {
                        matrix_index = "Move_Block_Crystal" + GamePlay.Instance._crystal_indexes[Shared.MainPage.ran.Next(0, GamePlay.Instance._crystal_indexes.Count)];
                    }
                    else if (matrix_index == "Move_Toy_Two")
                    {
                        GamePlay.Instance.Add_Border(_current_row, _current_col);
                    }
                }
                // New blocks stack above the top row in the order they were created in that
                // column. The third one (_gap = 3) starts at row -3, y = upperGap - 3*imageHeight
                // + imageHeight/2, so earlier blocks land first.
                movement.Location = new Vector2(leftGap + imageWidth * _current_col + imageWidth / 2,
                upperGap + imageHeight * (-_gap[_current_col]) + imageHeight / 2);
                _final_position = new Vector2(leftGap + imageWidth * final_col + imageWidth / 2,
                upperGap + imageHeight * final_row + imageHeight / 2);
            }
            // Bomb blocks use the "Timer_" variant of the mapped image from texture 13; other
            // blocks take both image and texture from the mapping.
            if (bomb_block_count != -1)
            {
                _image_name = "Timer_" + (GamePlay.Instance._image_mapping_data)[matrix_index].image_name;
                _texture_index = 13;
            }
            else
            {
                _image_name = (GamePlay.Instance._image_mapping_data)[matrix_index].image_name;
                _texture_index = (GamePlay.Instance._image_mapping_data)[matrix_index].texture_index;
            }
            scale = (GamePlay.Instance._image_mapping_data)[matrix_index].scale;
            // A half-second bouncing fall, delayed by the column counter in tenths of a second;
            // the third block in a column waits 0.3 s.
            Tween.to(movement, (int)TweenMemberType.Location_XY, .5f).target(_final_position.X, _final_position.Y).ease(TweenEquations.easeOutBounce).Delay(_gap[_current_col] / 10f).start(GamePlay.Instance.screenManager.tweenManager);
        }
        public void Start()
        {

        }

        public void Update(int remove)
        {
            // Nothing is written to the board until the tween has put the block exactly on its
            // target point.
            if (movement.Location == _final_position)
            {
                if (isNewBlock)
                {
                    // A created block brings its own bomb count (or -1) and never carries a UFO
                    // flag.
                    GamePlay._matrix[final_row, final_col] = matrix_index;
                    GamePlay.Instance._bombMovesMatrix[final_row, final_col] = bomb_block_count;
                    GamePlay.Instance._ufo_matrix[final_row, final_col] = false;
                }
                else
                {
                    GamePlay._matrix[final_row, final_col] = matrix_index;
                    // A moved block carries the bomb count and UFO flag from its old row to its
                    // new one and clears them at the old row.
                    GamePlay.Instance._bombMovesMatrix[final_row, final_col] = GamePlay.Instance._bombMovesMatrix[current_row, final_col];
                    GamePlay.Instance._bombMovesMatrix[current_row, final_col] = -1;
                    GamePlay.Instance._ufo_matrix[final_row, final_col] = GamePlay.Instance._ufo_matrix[current_row, final_col];
                    GamePlay.Instance._ufo_matrix[current_row, final_col] = false;

                }
                // remove must be this block's index in _list_of_new_created_blocks; after the
                // removal, later entries shift down by one.
                GamePlay.Instance._list_of_new_created_blocks.RemoveAt(remove);
            }
        }

        /// <summary>
        /// Leaves matrix_index empty when specific_column_for_toys is non-empty and excludes this
        /// column, or when no pet is due. When pets are pending and counter_for_generate_toys is 2,
        /// it takes a random pet element out of _pet_generate_indexes so each is used once. It also
        /// decrements pet_rescued_count, adds a border, resets the counter and stops generation
        /// once the pool empties.
        /// </summary>
        private void Toys_Available(int row, int col)
        {
            matrix_index = "";
            if (GamePlay.Instance.specific_column_for_toys.Count > 0)
            {
                if (!GamePlay.Instance.specific_column_for_toys.Contains(col))
                {
                    return;
                }
            }
            if (GamePlay.is_generate_toys)
            {
                if (GamePlay.Instance.pet_rescued_count > 0 && GamePlay.Instance.counter_for_generate_toys == 2)
                {
                    if (GamePlay.Instance._pet_generate_indexes.Count > 0)
                    {
                        int remove = Shared.MainPage.ran.Next(0, GamePlay.Instance._pet_generate_indexes.Count);
                        matrix_index = GamePlay.Instance._pet_generate_indexes[remove];
                        GamePlay.Instance.pet_rescued_count--;
                        GamePlay.Instance.Add_Border(row, col);
                        GamePlay.Instance.counter_for_generate_toys = 0;
                        GamePlay.Instance._pet_generate_indexes.RemoveAt(remove);
                    }
                    if (GamePlay.Instance._pet_generate_indexes.Count == 0)
                    {
                        GamePlay.is_generate_toys = false;
                    }
                }
            }

        }
        /// <summary>
        /// The sprite is drawn at the current tween position so it follows the fall, with
        /// orientation_scale multiplying the mapped scale.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float orientation_scale)
        {
            {
                spriteBatch.Draw(LevelPage.Instance._textures[_texture_index], movement.Location,
                  new Microsoft.Xna.Framework.Rectangle?(_sprites[_image_name]._source), Color.White,
                  _sprites[_image_name].angle,
                  _sprites[_image_name].center,
                  scale * orientation_scale,
                  SpriteEffects.None, 0);
                if (bomb_block_count != -1)
                {
                    string final_string = bomb_block_count.ToString();
                    // The last character of matrix_index is read as a digit that selects the
                    // countdown colour; a suffix of 2 uses _timer_bomb_moves_color_actual[1].
                    int col = Convert.ToInt32(matrix_index[matrix_index.Length - 1].ToString());
                    // Centres the text in the cell at 0.4 of the font size, scaled for
                    // orientation, then shifts it 9 scaled pixels down.
                    spriteBatch.DrawString(GameScreen.gameFont, final_string, movement.Location + new Vector2(-imageWidth / 2 + (imageWidth - 0.4f * Instance.scale_for_orientation * GameScreen.gameFont.MeasureString(final_string).X) / 2,
                        -imageHeight / 2 + (imageHeight - 0.4f * Instance.scale_for_orientation * GameScreen.gameFont.MeasureString(final_string).Y) / 2 + 9 * GamePlay.Instance.scale_for_orientation),
                        Instance._timer_bomb_moves_color_actual[col - 1], 0, new Vector2(0, 0), 0.4f * Instance.scale_for_orientation, SpriteEffects.None, 0);
                    // A burning rope appears once five or fewer moves remain.
                    if (bomb_block_count <= 5)
                    {
                        Instance._rope_burn.Draw(spriteBatch, movement.Location + new Vector2(16, 6));
                    }
                }
                else if (matrix_index.Contains("Color_Blast"))
                {
                    Instance._color_effect.Draw(spriteBatch, 0, movement.Location, .8f * GamePlay.Instance.scale_for_orientation);
                }
            }

        }

        /// <summary>
        /// A column-specific list takes priority and sets is_specific so the caller keeps that
        /// exact element. Otherwise a random pool entry is drawn. An entry listed in
        /// _remaining_new_resource_count uses up one unit, and an exhausted one triggers a fresh
        /// draw by recursion. Unlisted entries are returned as drawn.
        /// </summary>
        private string ReturnIndex(int specific_column, out bool is_specific)
        {
            is_specific = false;
            if (Instance.specific_colmun_element.ContainsKey(specific_column))
            {
                string element = (Instance.specific_colmun_element[specific_column])[MainPage.ran.Next(0, (Instance.specific_colmun_element[specific_column]).Count)];
                is_specific = true;
                return element;
            }
            string index = Instance._random_indexes[MainPage.ran.Next(0, Instance._random_indexes.Count)];
            if (Instance._remaining_new_resource_count.ContainsKey(index))
            {
                if (Instance._remaining_new_resource_count[index] > 0)
                {
                    Instance._remaining_new_resource_count[index] -= 1;
                    return index;
                }
                else
                {
                    return ReturnIndex(specific_column, out is_specific);
                }
            }
            return index;
        }
    }
}
