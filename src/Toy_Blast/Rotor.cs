/*
 * Tracks a rotor obstacle on the board that needs one match of each of its leaf colours. Its image
 * list starts with a back image, and `CheckForAdjacentColor` adds a coloured layer for each new
 * colour matched next to its cell; each new layer also requests a spin. When every leaf is
 * coloured and the spin passes 250°, `Update` records a collect effect, clears the board cell and
 * returns true. `Draw` stacks every layer at the rotor's cell, all rotated by the current spin
 * angle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared;
using TweenEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TweenAccesors;
using System.Xml.Serialization;

namespace Toy_Blast
{
    class Rotor:StaticThing
    {
        int row,col,no_of_leaves;
        bool can_update;
        /// <summary>
        /// Set only when the last colour arrives; `Update` uses these to know which cell to clear.
        /// The constructor parameters of the same names set `row` and `col` instead.
        /// </summary>
        int _row, _col;
        String matrixValue;
        List<String> _rotorImages = new List<String>();
        TweenObject _rotate = new TweenObject();
        String _rotor_back;
        public Rotor(int _row, int _col, int _rotor_leaf)
        {
            this.row = _row;
            this.col = _col;
            this.no_of_leaves = _rotor_leaf;
            
            // Leaf counts other than 5 or 6 use the four-leaf images.
            if (no_of_leaves == 5) {
                _rotor_back = "Five";
            }
            else if (no_of_leaves == 6)
            {
                _rotor_back = "Six";
            }
            else
            {
                _rotor_back = "Four";
            }
            _rotorImages.Add(_rotor_back+"_Rotor");
            _rotate.Equation = TweenEquations.easeOutBack;
           
        }

        /// <summary>
        /// A requested spin starts here and returns false, so the completion check runs only on
        /// later frames. A new colour arriving mid-spin kills the tween and restarts it from 0°.
        /// </summary>
        public bool Update(TweenManager tweenManager)
        {
            if (can_update)
            {
                can_update = false;
                tweenManager.killTarget(_rotate);
                _rotate.Location = Vector2(0, 0);
                // Tweens the angle from 0 to 360 over 2 seconds with an ease-out-back curve.
                Tween.to(_rotate, (int)TweenMemberType.Location_X, 2f).ease(_rotate.Equation).target(360f).start(tweenManager);
            }
            else
            {
                // Count equals leaves + 1 because of the back image. For example, a four-leaf
                // rotor finishes at 5 images once the spin passes 250°.
                if (_rotorImages.Count == (no_of_leaves+1) && _rotate.Location.X>=250)
                {
                    tweenManager.killTarget(_rotate);
                    int _index = -1;
                    if (GamePlay.Instance.ResourcesToCollect(_rotor_back+"_Colored_Rotor", out _index))
                        GamePlay.Instance._listOfCollect.Add(new Collect(_row, _col, _index, 0, false, false));
                    // A rotor that sat on a bubble leaves a bubble behind; any other rotor leaves
                    // a blank cell.
                    if (matrixValue == "Fixed_Rotor_Bubble")
                    {
                        GamePlay._matrix[_row, _col] = "Bubble";
                    }
                    else
                        GamePlay._matrix[_row, _col] = "Blank";
                    return true;
                }
                return false;
            }

            return false;
        }

        public void CheckForAdjacentColor(int _row,int _col,String color,String matrixValue)
        {
            if (this.row == _row && this.col == _col)
            {
                // `color` is a 1-based index into `_blocks_color`, so "1" selects the first colour
                // name.
                String _colored_image = _rotor_back+"_Rotor_" + GamePlay.Instance._blocks_color[Convert.ToInt32(color) - 1];
                // A repeated colour adds no layer and causes no spin.
                if(!_rotorImages.Contains(_colored_image))
                {
                    can_update = true;
                    _rotorImages.Add(_colored_image);
                }
                if (_rotorImages.Count == (no_of_leaves + 1))
                {
                    this._row = _row;
                    this._col = _col;
                    this.matrixValue = matrixValue;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            String _indi_rotor_image="";
            for (int i = 0; i < _rotorImages.Count; i++)
            {
                _indi_rotor_image = _rotorImages[i];
                // Each layer is centred on the cell's pixel centre and rotated by the tweened
                // angle, converted to radians.
                spriteBatch.Draw(GamePlay.Instance._assets[13], Vector2(GamePlay.leftGap + col * GamePlay.imageWidth + GamePlay.imageWidth / 2, GamePlay.upperGap + row * GamePlay.imageHeight + GamePlay.imageHeight / 2), new Rectangle?(GamePlay._sprites[_indi_rotor_image]._source), Color.White, GamePlay._sprites[_indi_rotor_image].angle+MathHelper.ToRadians(_rotate.Location.X),
                GamePlay._sprites[_indi_rotor_image].center, 0.65f,
                                SpriteEffects.None, 0);
            }
        }
         

    }
}
