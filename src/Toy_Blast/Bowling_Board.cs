/*
 * Models a bowling-pin obstacle that covers a 2x2 block of grid cells and holds up to ten pins
 * drawn in a 4-3-2-1 triangle. The constructor records the four covered cells, lays out the pins
 * and picks plain or colored board art. CheckForAdjacent is called with a grid cell, and when that
 * cell is one of the four it may knock off the last pin, queue a Collect and a flying projectile
 * in GamePlay, and start a short shake. When the last pin goes, the four cells in GamePlay._matrix
 * are set to "Blank" and the method returns true. UpdateConfiguration re-lays the surviving pins
 * from the first cell, filling the triangle from its top row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using Android.Widget;
using Android.Media;
using Android.Views;
using Android_Media = Android.Media;
using Microsoft.Xna.Framework.Audio;
using TweenEngine;
using TweenAccesors;

namespace Toy_Blast
{
    class Bowling_Board:StaticThing
    {
        /// <summary>
        /// Board draw point: the corner shared by the four covered cells, which is the centre of
        /// the 2x2 block, so the board sprite drawn around its centre sits over all four cells.
        /// </summary>
        Vector2 position;
        /// <summary>
        /// Empty for a plain board; otherwise a numeric string that is offset by one into
        /// GamePlay._blocks_color and that also only lets matching colors knock pins off.
        /// </summary>
        string _pin_color;
        /// <summary>
        /// Screen positions of the pins still standing; pins are always removed from the end, so
        /// the last slot laid out goes first.
        /// </summary>
        List<Vector2> _listOfPins = new List<Vector2>();
        string image_pin;
        /// <summary>
        /// The four covered cells with X as row and Y as column, in the order top-left, top-right,
        /// bottom-left, bottom-right.
        /// </summary>
        Point[] _listOfPoint = new Point[4];
        string _board_image;
        float board_Scale;
        float pin_scale;

        /// <summary>
        /// Takes the top-left cell of the footprint, so the board also claims (row, col+1), (row+1,
        /// col) and (row+1, col+1); callers must keep row+1 and col+1 inside the grid.
        /// </summary>
        public Bowling_Board(int _row, int _col,string _color="")
        {
            _pin_color = _color; 
            _listOfPoint[0] = new Point(_row, _col);
            _listOfPoint[1] = new Point(_row, _col+1);
            _listOfPoint[2] = new Point(_row+1, _col);
            _listOfPoint[3] = new Point(_row+1, _col+1);
            AddPins(_row, _col);
            // The pin image key is the color appended to "Bowling_Pin", so color "2" looks up
            // "Bowling_Pin2" and a plain board looks up "Bowling_Pin".
            image_pin = GamePlay.Instance._image_mapping_data["Bowling_Pin" + _color].image_name;
            if (_color == "")
            {
                _board_image = "Bowling_Board";
                board_Scale = 0.5f;
                pin_scale = 0.53f;
            }
            else
            {
                // Color "3" picks _blocks_color[2]; a color string that is not a number makes
                // Convert.ToInt32 throw.
                _board_image = "Board_" + GamePlay.Instance._blocks_color[Convert.ToInt32(_color) - 1];
                board_Scale = 0.65f;
                pin_scale = 0.4f;
            }
        }

        /// <summary>
        /// Lays out ten pins in rows of 4, 3, 2 and 1 below the top-left cell, 20 px apart, each
        /// row 5 px lower and starting 10 px further right, so each pin sits between two pins of
        /// the row above; with that cell starting at x 100 and imageWidth 60, the rows start at x
        /// 124, 134, 144 and 154.
        /// </summary>
        void AddPins(int row,int col)
        {
            _listOfPins.Clear();
            position = Vector2(GamePlay.leftGap + (col+1) * GamePlay.imageWidth,GamePlay.upperGap + (row+1) * GamePlay.imageHeight);
            float _x = GamePlay.leftGap + (col ) * GamePlay.imageWidth + (GamePlay.imageWidth / 2)-6;
            // The first row sits 3 px above the bottom edge of the top-left cell.
            float _y = GamePlay.upperGap + (row ) * GamePlay.imageHeight + GamePlay.imageHeight-3;
            for (int i = 0; i < 4; i++)
            {
                _listOfPins.Add(Vector2(_x, _y));
                _x = _x + 20;
            }
            _x = GamePlay.leftGap + (col ) * GamePlay.imageWidth + (GamePlay.imageWidth / 2)+4;
            _y = _y + 5;
            for (int i = 0; i < 3; i++)
            {
                _listOfPins.Add(Vector2(_x, _y));
                _x = _x + 20;
            }
            _x = GamePlay.leftGap + (col ) * GamePlay.imageWidth + (GamePlay.imageWidth / 2)+14;
            _y = _y + 5;
            for (int i = 0; i < 2; i++)
            {
                _listOfPins.Add(Vector2(_x, _y));
                _x = _x + 20;
            }
            _x = GamePlay.leftGap + (col ) * GamePlay.imageWidth + (GamePlay.imageWidth / 2)+24;
            _y = _y + 5;
            for (int i = 0; i < 1; i++)
            {
                _listOfPins.Add(Vector2(_x, _y));
                _x = _x + 20;
            }
        }

        /// <summary>
        /// Rebuilds the same slots as AddPins for a new anchor but stops once the old pin count is
        /// reached, so six surviving pins fill the row of four and two of the row of three; with no
        /// pins left it returns on the first check with an empty list.
        /// </summary>
        void AddPinsAfterRotate(int row, int col)
        {
            // Read before Clear, since the count is the only thing carried over from the old
            // layout.
            int total_pins = _listOfPins.Count;
            _listOfPins.Clear();
            position = Vector2(GamePlay.leftGap + (col + 1) * GamePlay.imageWidth, GamePlay.upperGap + (row + 1) * GamePlay.imageHeight);
            float _x = GamePlay.leftGap + (col ) * GamePlay.imageWidth + (GamePlay.imageWidth / 2)-6;
            float _y = GamePlay.upperGap + (row ) * GamePlay.imageHeight + GamePlay.imageHeight-3;
            for (int i = 0; i < 4; i++)
            {
                if (_listOfPins.Count < total_pins)
                {
                    _listOfPins.Add(Vector2(_x, _y));
                    _x = _x + 20;
                }
                else
                {
                    return;
                }
            }
            _x = GamePlay.leftGap + (col ) * GamePlay.imageWidth + (GamePlay.imageWidth / 2)+4;
            _y = _y + 5;
            for (int i = 0; i < 3; i++)
            {
                if (_listOfPins.Count < total_pins)
                {
                    _listOfPins.Add(Vector2(_x, _y));
                    _x = _x + 20;
                }
                else
                {
                    return;
                }
            }
            _x = GamePlay.leftGap + (col ) * GamePlay.imageWidth + (GamePlay.imageWidth / 2)+14;
            _y = _y + 5;
            for (int i = 0; i < 2; i++)
            {
                if (_listOfPins.Count < total_pins)
                {
                    _listOfPins.Add(Vector2(_x, _y));
                    _x = _x + 20;
                }
                else
                {
                    return;
                }
            }
            _x = GamePlay.leftGap + (col ) * GamePlay.imageWidth + (GamePlay.imageWidth / 2)+24;
            _y = _y + 5;
            for (int i = 0; i < 1; i++)
            {
                if (_listOfPins.Count < total_pins)
                {
                    _listOfPins.Add(Vector2(_x, _y));
                    _x = _x + 20;
                }
                else
                {
                    return;
                }
            }
        }

        public void UpdateConfiguration()
        {
            // _listOfPoint is set only in the constructor, so this re-lays the pins around the
            // same top-left cell.
            AddPinsAfterRotate(_listOfPoint[0].X, _listOfPoint[0].Y);
        }
        /// <summary>
        /// Offsets added when drawing the board and the pins; they rest at zero and are bumped on
        /// each hit to make the shake.
        /// </summary>
        TweenObject _tween = new TweenObject();
        TweenObject _tween_pin = new TweenObject();
        
        public void Draw(SpriteBatch spriteBatch)
        {
            string _name = _board_image;
            // Board and pins are drawn from asset 13 as one sheet, each using the source
            // rectangle, rotation and origin stored under its name in GamePlay._sprites.
            spriteBatch.Draw(GamePlay.Instance._assets[13], position+_tween.Location, GamePlay._sprites[_name]._source, Color.White, GamePlay._sprites[_name].angle, GamePlay._sprites[_name].center, board_Scale, SpriteEffects.None, 0f);
            for (int i = 0; i < _listOfPins.Count; i++)
            {
                string _image = image_pin;
                spriteBatch.Draw(GamePlay.Instance._assets[13], _listOfPins[i] + _tween_pin.Location, GamePlay._sprites[_image]._source, Color.White, GamePlay._sprites[_image].angle, GamePlay._sprites[_image].center, pin_scale, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// The four footprint cells are distinct, so at most one iteration matches; the result is
        /// true only on the hit that removes the last pin, and false for a miss or for a hit that
        /// leaves pins standing.
        /// </summary>
        public bool CheckForAdjacent(int _row, int _col, string _color = "")
        {
            for (int i = 0; i < _listOfPoint.Length; i++)
            {
                if (_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y)
                {
                    if (_pin_color == "")
                    {
                        int position;
                        // This local position is the index of the matching target slot filled by
                        // ResourcesToCollect, not the board field; the pin falls even when no slot
                        // is found, only the Collect is skipped.
                        if (GamePlay.Instance.ResourcesToCollect("Bowling_Pin", out position))
                        {
                            GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], position, 0));
                        }
                        GamePlay.Instance.listOfProjectileStone.Add(new ProjectileMotion(image_pin, _listOfPins[_listOfPins.Count - 1].X, _listOfPins[_listOfPins.Count - 1].Y, 1, MainPage.ran.Next(80, 100), MainPage.ran.Next(3, 15), 0));
                        _listOfPins.RemoveAt(_listOfPins.Count - 1);
                    }
                    else
                    {
                        int position;
                        // A hit carrying no color knocks a pin off any colored board, while a
                        // colored hit needs to match _pin_color.
                        if (_color == "")
                        {
                            if (GamePlay.Instance.ResourcesToCollect("Colored_Bowling_Pin", out position))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], position, 0));
                            }
                            GamePlay.Instance.listOfProjectileStone.Add(new ProjectileMotion(image_pin, _listOfPins[_listOfPins.Count - 1].X, _listOfPins[_listOfPins.Count - 1].Y, 1, MainPage.ran.Next(80, 100), MainPage.ran.Next(3, 15), 0));
                            _listOfPins.RemoveAt(_listOfPins.Count - 1);
                        }
                        else if (_color == _pin_color)
                        {
                            if (GamePlay.Instance.ResourcesToCollect("Colored_Bowling_Pin", out position))
                            {
                                GamePlay.Instance._listOfCollect.Add(new Collect(_listOfPins[_listOfPins.Count - 1], position, 0));
                            }
                            GamePlay.Instance.listOfProjectileStone.Add(new ProjectileMotion(image_pin, _listOfPins[_listOfPins.Count - 1].X, _listOfPins[_listOfPins.Count - 1].Y, 1, MainPage.ran.Next(80, 100), MainPage.ran.Next(3, 15), 0));
                            _listOfPins.RemoveAt(_listOfPins.Count - 1);
                        }
                    }
                    // The running tweens are killed first so a new hit restarts the shake instead
                    // of competing with the old one; board and pins jump right by 10 and 15 px and
                    // ease back to 0 over 0.3 s and 0.4 s, overshooting slightly, so they wobble
                    // out of step.
                    GamePlay.Instance.screenManager.tweenManager.killTarget(_tween);
                    _tween.Location = Vector2(10, 0);

                    Tween.to(_tween, (int)TweenMemberType.Location_XY, 0.3f).ease(TweenEquations.easeOutBack).target(0, 0).start(GamePlay.Instance.screenManager.tweenManager);
                    GamePlay.Instance.screenManager.tweenManager.killTarget(_tween_pin);
                    _tween_pin.Location = Vector2(15, 0);

                    Tween.to(_tween_pin, (int)TweenMemberType.Location_XY, 0.4f).ease(TweenEquations.easeOutBack).target(0, 0).start(GamePlay.Instance.screenManager.tweenManager);
                    
                    // The shake above runs even on a colored hit that removed nothing; clearing
                    // the cells only happens once the list is empty.
                    if (_listOfPins.Count==0)
                    {
                        
                        for (int j = 0; j < _listOfPoint.Length; j++)
                        {

                            GamePlay._matrix[_listOfPoint[j].X, _listOfPoint[j].Y] = "Blank";
                        }
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
