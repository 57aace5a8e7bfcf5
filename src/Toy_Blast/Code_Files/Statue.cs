/*
 * Tracks a 2x2 ring obstacle through three stages and clears its cells when it finishes. The
 * constructor records the four grid cells and their shared centre. CheckForAdjacent advances the
 * stage when a reported cell is one of those four, and Reset must run between rounds because only
 * one advance is allowed per Reset. On the last stage it adds a collect animation, blanks its
 * cells in _matrix and returns true, while Draw shows the current stage.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using static Toy_Blast.Code_Files.GamePlay;

namespace Toy_Blast.Code_Files
{
    class Statue : StaticThing
    {
        /// <summary>
        /// The four covered cells, stored as (row, column) in Point's X and Y.
        /// </summary>
        Point[] _listOfPoint = new Point[4];
        Vector2 position;
        string current_index;
        bool is_index_set;
        
        public Statue(int _row, int _col)
        {
            _listOfPoint[0] = new Point(_row, _col);
            _listOfPoint[1] = new Point(_row, _col + 1);
            _listOfPoint[2] = new Point(_row + 1, _col);
            _listOfPoint[3] = new Point(_row + 1, _col + 1);
            // The corner shared by the four cells, which is the statue's centre; it is used for
            // drawing and for the collect animation.
            position = new Vector2(GamePlay.leftGap + (_col + 1)*GamePlay.imageWidth,GamePlay.upperGap + (_row + 1)*GamePlay.imageHeight);
            current_index = "Fixed_Ring_One";
        }
        public void Reset()
        {
            is_index_set = false;
        }
        public bool CheckForAdjacent(int _row, int _col, string _color="")
        {
            // This guard lets a single blast touching several of the statue's cells advance it by
            // only one stage.
            if (!is_index_set)
            {
                for (int i = 0; i < _listOfPoint.Length; i++)
                {
                    if (_row == _listOfPoint[i].X && _col == _listOfPoint[i].Y) 
                    {
                        int _count = -1;
                        if (current_index == "Fixed_Ring_One")
                        {
                            current_index = "Fixed_Ring_Two";
                            is_index_set = true;
                        }
                        else if (current_index == "Fixed_Ring_Two")
                        {
                            current_index = "Fixed_Ring_Three";
                            is_index_set = true;
                        }
                        else if (current_index == "Fixed_Ring_Three")
                        {
                            is_index_set = true;
                            // On the third stage the ring is reported to the level goals. When
                            // ResourcesToCollect returns true, a collect effect is shown with the
                            // count it gave.
                            if (Instance.ResourcesToCollect("Ring", out _count))
                            {
                                Instance._listOfCollect.Add(new Collect(position, _count, 0));
                            }
                            for (int j = 0; j < _listOfPoint.Length; j++)
                            {
                                _matrix[_listOfPoint[j].X, _listOfPoint[j].Y] = "Blank";
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        internal void Draw(SpriteBatch spriteBatch)
        {
            string image_name = (GamePlay.Instance._image_mapping_data)[current_index].image_name;
            // Drawn from asset 13 at a fixed 0.65 scale, centred on position.
            spriteBatch.Draw(Instance._assets[13], position,
                new Microsoft.Xna.Framework.Rectangle?(_sprites[image_name]._source), Color.White,
                _sprites[image_name].angle,
                _sprites[image_name].center,
                0.65f,
                SpriteEffects.None, 0);
        }
    }
}
