/*
 * Animates matched blocks flying into one cell, then places a special piece there or runs a merge
 * of two specials. The constructor captures each block's board value in a tween object, clears
 * those cells and starts a 0.5 s move toward the target cell. `Update` is called with the
 * instance's index in `_listOfSpecialCreate`. It waits until the second tween object reaches the
 * target, then writes the result to the board or calls `Merge_Power_Action`, and removes itself by
 * that index. `Draw` paints a glow under every moving piece and then the pieces themselves.
 */
using TweenEngine;
using System.Collections.Generic;
using TweenAccesors;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using static Shared.AudioManager;
namespace Toy_Blast
{
    class SpecialGemCreation:Shared.StaticThing
    {
        Vector2 final;
        TweenTexture2D[] _tweens_object;
        String gemType;
        int _row,_col;
        bool _is_merge_special;
        String color;
        /// <summary>
        /// Alpha for the glow layer only; merges start at 0 so only the pieces show.
        /// </summary>
        float transparency;

        public SpecialGemCreation(List<Block> _blocks,int _finalRow,int _finalCol,String _specialType,bool is_merge_special=false,String _color="")
        {
            this._is_merge_special = is_merge_special;
            // Pixel centre of the target cell, the shared end point of every move tween.
            final= Vector2(GamePlay.leftGap + _finalCol * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + _finalRow * GamePlay.imageHeight + GamePlay.imageHeight / 2);
            color = _color;
            this._row = _finalRow;
            this._col = _finalCol;
            this.gemType = _specialType;
            _tweens_object = new TweenTexture2D[_blocks.Count];
            
            // For ordinary matches, each block that counts toward a collect goal is queued with a
            // delay that grows by 2.5 per counted block, so the collect effects are staggered.
            if (!is_merge_special)
            {
                var index = -1;
                float delay = 0f;
                for (int i = 0; i < _blocks.Count; i++)
                {
                    if (GamePlay.Instance.ResourcesToCollect(GamePlay._matrix[_blocks[i].Row, _blocks[i].Col], out index))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_blocks[i].Row, _blocks[i].Col, index, delay, true, true));
                        delay += 2.5f;
                    }

                }
            }
            for (int i = 0; i < _tweens_object.Length; i++)
            {
                // The block's board value is copied into the tween object before the cell is
                // overwritten below. `Draw` and `CheckForCollect` rely on that copy.
                _tweens_object[i] = new TweenTexture2D(GamePlay.Instance.screenManager.blank, Vector2(GamePlay.leftGap + (_blocks[i].Col) * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + (_blocks[i].Row) * GamePlay.imageHeight + GamePlay.imageHeight / 2), Vector2(0, 0), 0, Color.White, GamePlay._matrix[_blocks[i].Row, _blocks[i].Col]);
                
                
                // Clears the cell's type entry, board value and bomb-move entry, so the board
                // treats it as empty while the pieces are in flight.
                GamePlay._block_type_matrix[_blocks[i].Row, _blocks[i].Col] = "";
                GamePlay._matrix[_blocks[i].Row, _blocks[i].Col] = "Blank";
                GamePlay.Instance._bombMovesMatrix[_blocks[i].Row, _blocks[i].Col] = -1;
                GamePlay.Instance.UpdateTween(_tweens_object[i], TweenEngine.TweenAccesors.POSITION, 0.5f, final, TweenEquations.easeInBack);
            }
            if (is_merge_special)
            {
                transparency = 0f;
            }
            else
            transparency= 1f;

        }

        public void Update(int remove)
        {
            
            if (_is_merge_special)
            {
                // Arrival is judged by element 1 alone, so at least two blocks are expected. Exact
                // equality works because every tween ends on the same `final` vector.
                if (_tweens_object[1].getPosition() == final)
                {
                    GamePlay.Instance.Merge_Power_Action(gemType,_row,_col,color);
                    if (gemType == "Move_Cross_Blast")
                    {
                        Shared.AudioManager.PlayEffect("effect_hyper");
                    }
                    float _gap = 0;
                    // Every merged piece is checked against the collect goals, each 2.5 later than
                    // the one before.
                    for (int i = 0; i < _tweens_object.Length; i++)
                    {
                        
                        CheckForCollect(_tweens_object[i]._imageName, _gap);
                        _gap += 2.5f;
                    }
                    // Removes this instance by the index the caller passed in.
                    GamePlay.Instance._listOfSpecialCreate.RemoveAt(remove);
                }
            }
            else if (_tweens_object[1].getPosition() == final)
            {
                // The new special is written to the target cell and its type entry cleared.
                GamePlay._matrix[_row, _col] = gemType;
                GamePlay._block_type_matrix[_row, _col] = "";
                // A "Move_Cat" piece is counted toward the goal and its cell is blanked again
                // instead of keeping the special.
                if (gemType == "Move_Cat")
                {
                    var index = -1;
                    if (GamePlay.Instance.ResourcesToCollect(gemType, out index))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, index, 0, false, false));
                    GamePlay._matrix[_row, _col] = "Blank";
                }
                else
                    GamePlay.Instance._xml_animations.Add(new Xml_Animation(_row, _col, "ll", true, true));
                GamePlay.Instance._bombMovesMatrix[_row, _col] = -1;
                GamePlay.Instance._listOfSpecialCreate.RemoveAt(remove);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // All glows are drawn first, so no glow covers a neighbouring piece. Each glow is 1.1×
            // the piece's mapped scale.
            for (int i = 0; i < _tweens_object.Length; i++)
            {
                var _scale = GamePlay.Instance._image_mapping_data[_tweens_object[i]._imageName].scale;
                spriteBatch.Draw(GamePlay.Instance._assets[21], _tweens_object[i].getPosition(), null, Color.White * transparency, 0, Vector2(GamePlay.Instance._assets[21].Width / 2, GamePlay.Instance._assets[21].Height / 2), _scale * 1.1f, SpriteEffects.None, 0);
            }
            for (int i = 0; i < _tweens_object.Length; i++)
            {
                // The board value stored in each tween object selects the sprite name, texture and
                // scale from the image-mapping table.
                var _image_name = GamePlay.Instance._image_mapping_data[_tweens_object[i]._imageName].image_name;
                var _texture_index = GamePlay.Instance._image_mapping_data[_tweens_object[i]._imageName].texture_index;
                var _scale = GamePlay.Instance._image_mapping_data[_tweens_object[i]._imageName].scale;
                spriteBatch.Draw(GamePlay.Instance._assets[_texture_index], _tweens_object[i].getPosition(), new Rectangle?(GamePlay._sprites[_image_name]._source), Color.White, GamePlay._sprites[_image_name].angle,
                GamePlay._sprites[_image_name].center, _scale,
                                SpriteEffects.None, 0);
            }
        }

        private void CheckForCollect(String index, float delay)
        {
            var _index = -1;
            // Horizontal and vertical blasts count toward the same "H_V_Blast" goal.
            if (index == "Move_Horizontal_Blast" || index == "Move_Vertical_Blast")
            {
                if (GamePlay.Instance.ResourcesToCollect("H_V_Blast", out _index))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, _index, delay,false,false));

            }
            else if (index == "Move_Bomb_Blast")
            {
                if (GamePlay.Instance.ResourcesToCollect("Move_Bomb_Blast", out _index))
                    GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, _index, delay, false, false));
            }
            else if (index.Contains("Color")){
                if (GamePlay.Instance.ResourcesToCollect("Collect_Color_Blast", out _index))
                {
                    // The last character is read as the colour number. For example,
                    // "Move_Color_Blast_3" gives 3, and the collect effect uses the image mapped
                    // for "Move_Color_Blast_3".
                    int _color = Convert.ToInt32(index[index.Length - 1] + "");
                    GamePlay.Instance._listOfCollect.Add(new Collect(final, _index,13, GamePlay.Instance._image_mapping_data["Move_Color_Blast_" + _color].image_name,0.5f,delay));
                }
            }           
        }


    }
}
