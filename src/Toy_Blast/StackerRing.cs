/*
 * Models a 2x2 board obstacle holding a stack of colored rings that come off one at a time when
 * hits land on its cells. The constructor records the four covered grid cells and builds the rings
 * bottom to top. CheckForAdjacent launches the top ring that is not yet flying toward a point
 * above the stand, and Ring.Fly drives it with a tween. Update removes rings that have arrived and
 * spawns a Collect while "Tube" is still to be collected. Once no rings remain, Update blanks the
 * four cells in GamePlay._matrix and sets can_remove; Draw layers the stand between the back and
 * front halves of every ring.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using TweenAccesors;
using TweenEngine;
namespace Toy_Blast
{
    class StackerRing : Shared.StaticThing
    {
        /// <summary>
        /// The four covered cells, stored as (row, col) in Point.X and Point.Y; CheckForAdjacent
        /// matches hits against them and Update blanks them.
        /// </summary>
        Point[] _listOfPoint = new Point[4];
        Vector2 position;
        /// <summary>
        /// Compared as text with the color argument of CheckForAdjacent; starts at 1 and grows by
        /// one with each accepted hit.
        /// </summary>
        int current_top_element;
        List<int> _rings = new List<int>();
        /// <summary>
        /// Ordered bottom ring first, so the last entry not yet flying is the top of the stack.
        /// </summary>
        List<Ring> _listOfRings = new List<Ring>();
        public bool can_remove;
        public bool _is_adjacent_touch;
        public StackerRing(int _row, int _col, int number_of_rings)
        {
            _listOfPoint[0] = new Point(_row, _col);
            _listOfPoint[1] = new Point(_row, _col + 1);
            _listOfPoint[2] = new Point(_row + 1, _col);
            _listOfPoint[3] = new Point(_row + 1, _col + 1);
            // Offset one cell in each axis from the top-left cell, e.g. _row = 2, _col = 3 gives x
            // = leftGap + 4 * imageWidth and y = upperGap + 3 * imageHeight.
            position = Vector2(GamePlay.leftGap + ((_col + 1) * GamePlay.imageWidth), GamePlay.upperGap + ((_row + 1) * GamePlay.imageHeight));
            current_top_element = 1;
            float _ring_scale = 0.6f;
            float _ring_y = position.Y + ((GamePlay.imageHeight) / 2) - (5);
            // Colors count down, so the bottom ring gets color number_of_rings - 1 and each ring
            // above is 0.05 smaller and 10 px higher. For 3 rings this gives color 2 at scale 0.6,
            // color 1 at 0.55 and 10 px up, and color 0 at 0.5 and 20 px up.
            for (int i = number_of_rings - 1; i >= 0; i--)
            {
                _listOfRings.Add(new Ring(i, _ring_scale, Vector2(position.X, _ring_y)));
                _ring_scale -= 0.05f;
                _ring_y -= 10;
            }
            _is_adjacent_touch = false;
        }

        /// <summary>
        /// Box, every ring's back half, the stand, then every ring's front half, so the stand shows
        /// between the halves of each ring. Ring sprites are named by _blocks_color[ring_color]
        /// plus "_Back" or "_Front" and drawn at the tween location, so flying rings move.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            string back_image =  "";
            string front_image =  "";
            spriteBatch.Draw(GamePlay.Instance._assets[13],
                                     position,
                                     new Rectangle?(GamePlay._sprites["Wooden_Box"]._source),

                                     Color.White,
                                     GamePlay._sprites["Wooden_Box"].angle,
                                     GamePlay._sprites["Wooden_Box"].center,
                                     0.5f,
                                     SpriteEffects.None, 0f);
            foreach (Ring _ring in _listOfRings)
            {
                back_image = GamePlay.Instance._blocks_color[_ring.ring_color] + "_Back";
                spriteBatch.Draw(GamePlay.Instance._assets[13],
                             _ring._tween.Location,
                             new Rectangle?(GamePlay._sprites[back_image]._source),

                             Color.White,
                             GamePlay._sprites[back_image].angle,
                             GamePlay._sprites[back_image].center,
                             _ring.ring_scale,
                             SpriteEffects.None, 0f);
            }
            spriteBatch.Draw(GamePlay.Instance._assets[13],
                                     position,
                                     new Rectangle?(GamePlay._sprites["Wooden_Stand"]._source),

                                     Color.White,
                                     GamePlay._sprites["Wooden_Stand"].angle,
                                     GamePlay._sprites["Wooden_Stand"].center,
                                     0.5f,
                                     SpriteEffects.None, 0f);
            foreach (Ring _ring in _listOfRings)
            {
                front_image = GamePlay.Instance._blocks_color[_ring.ring_color] + "_Front";
                spriteBatch.Draw(GamePlay.Instance._assets[13],
                             _ring._tween.Location,
                             new Rectangle?(GamePlay._sprites[front_image]._source),

                             Color.White,
                             GamePlay._sprites[front_image].angle,
                             GamePlay._sprites[front_image].center,
                             _ring.ring_scale,
                             SpriteEffects.None, 0f);
            }
            
        }

        public void Update()
        {
            for (int i = 0; i < _listOfRings.Count; i++)
            {
                // Arrival is detected by exact equality with _flying_ring_target, so a ring is
                // removed only once its tween lands exactly on that point.
                if (_listOfRings[i].can_fly_ring && _listOfRings[i]._tween.Location == _listOfRings[i]._flying_ring_target)
                {
                    GamePlay.Instance.screenManager.tweenManager.killTarget(this._listOfRings[i]._tween);
                    int number = -1;
                    // A Collect starts at the landing point only if "Tube" is still listed as a
                    // resource to collect; its count comes from the out parameter.
                    if (GamePlay.Instance.ResourcesToCollect("Tube", out number))
                    {
                        GamePlay.Instance._listOfCollect.Add(new Collect(_listOfRings[i]._flying_ring_target, number, 13, "Ring_" + GamePlay.Instance._blocks_color[_listOfRings[i].ring_color], _listOfRings[i].ring_scale, 0f));
                    }
                    _listOfRings.RemoveAt(i);
                    // Steps back after RemoveAt so the ring that shifted into index i is not
                    // skipped.
                    i--;
                }
            }

            // Also true for a stand built with zero rings; once empty, every Update blanks the
            // cells again and keeps can_remove set.
            if (_listOfRings.Count == 0)
            {
                for (int i = 0; i < _listOfPoint.Length; i++)
                {
                    GamePlay._matrix[_listOfPoint[i].X, _listOfPoint[i].Y] = "Blank";
                }
                can_remove = true;
            }
        }

        /// <summary>
        /// Acts only if (_row, _col) is one of the four covered cells. With no color, any hit
        /// launches the topmost ring not already flying, found by scanning from the list end. With
        /// a color, the color must equal current_top_element as text, e.g. "1" on the first hit and
        /// "2" on the next. The counter and _is_adjacent_touch change even when every ring is
        /// already flying, and the result is false in every path.
        /// </summary>
        public bool CheckForAdjacent(int _row, int _col,string _color = "")
        {
            for (int i = 0; i < _listOfPoint.Length; i++)
            {
                if (_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y)
                {
                    if (_color == "")
                    {
                        for (int j = _listOfRings.Count - 1; j >= 0; j--)
                        {
                            if (!_listOfRings[j].can_fly_ring)
                            {
                                _listOfRings[j].can_fly_ring = true;
                                // Landing point is 50 px above the stand position.
                                _listOfRings[j]._flying_ring_target = Vector2(position.X, position.Y - 50);
                                _listOfRings[j].Fly();
                                break;
                            }
                        }
                        _is_adjacent_touch = true;
                        current_top_element++;
                    }
                    else if (_color == current_top_element.ToString())
                    {
                        for (int j = _listOfRings.Count - 1; j >= 0; j--)
                        {
                            if (!_listOfRings[j].can_fly_ring)
                            {
                                _listOfRings[j].can_fly_ring = true;
                                _listOfRings[j]._flying_ring_target = Vector2(position.X, position.Y - 50);
                                _listOfRings[j].Fly();
                                break;
                            }
                        }
                        _is_adjacent_touch = true;
                        current_top_element++;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// One ring of a stack: its color index, its draw scale, and a tween object that carries its
    /// on-screen location.
    /// </summary>
    class Ring
    {
        public TweenObject _tween;
        public bool can_fly_ring;
        public Vector2 _flying_ring_target;
        public int ring_color;
        public float ring_scale;

        public Ring(int _color, float _ring_scale, Vector2 _ring_position)
        {
            ring_color = _color;
            ring_scale = _ring_scale;
            _tween = new TweenObject();
            // easeOutElastic overshoots the target and oscillates before settling on it.
            _tween.Equation = TweenEquations.easeOutElastic;
            _tween.Location = _ring_position;
        }

        /// <summary>
        /// Tweens Location toward _flying_ring_target with duration 1 on the screen manager's tween
        /// manager; the target must be set first, as CheckForAdjacent does.
        /// </summary>
        public void Fly()
        {
            Tween.to(_tween, (int)TweenMemberType.Location_XY, 1f)
                 .ease(_tween.Equation)
                 .target( _flying_ring_target.X,  _flying_ring_target.Y)
                 .start(GamePlay.Instance.screenManager.tweenManager);
        }
    }
}
