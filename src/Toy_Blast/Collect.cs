/*
 * Represents one collected item flying from the board to its slot in GamePlay's level target list.
 * Each constructor finds a start point, the slot's position and the image to draw, then calls
 * AddLevelTarget, which takes one from the slot's Target_count at once. If the slot still needed
 * items, the item is handed to GamePlay.UpdateTween to fly; otherwise it is flagged for deletion
 * and some constructors show a particle effect instead. Update is called with the item's index in
 * GamePlay._listOfCollect: it drops flagged items at once, and on arrival scales the target, plays
 * a rotating collect sound and lowers the displayed count via AddTarget.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using Android.Widget;
using Android.Media;
using Android.Views;
using Android_Media = Android.Media;
using Microsoft.Xna.Framework.Audio;
using TweenAccesors;
using Toy_Blast.Code_Files;

namespace Toy_Blast
{
    class Collect : StaticThing
    {
        public Vector2 current;
        /// <summary>
        /// Target slot position; Update detects arrival by comparing the tween position to it
        /// exactly.
        /// </summary>
        Vector2 final;
        float speed;
        public int scale;
        /// <summary>
        /// Amount taken from both Target_count and Level_display_count per item.
        /// </summary>
        public int score;
        public bool canMove = false;
        TweenTexture2D tweenObject;
        /// <summary>
        /// Shared by every Collect so successive arrivals cycle through the collect sounds.
        /// </summary>
        static int collectSound;
        int position_in_list;
        /// <summary>
        /// Set by AddLevelTarget when the slot already had nothing left to collect; Update then
        /// removes the item without any arrival effects.
        /// </summary>
        bool deleteObject = false;

        /// <summary>
        /// The image, texture and scale come from the target slot's mapping entry; a bowling pin
        /// flies at zero scale with final scale 0, so it moves without being drawn and is handed to
        /// UpdateTween with 3 rather than 0.
        /// </summary>
        public Collect(Vector2 current_pos, int position,float delay=0.0f)
        {
            this.position_in_list = position;
            current = Vector2(current_pos.X, current_pos.Y);

            // find target position
            final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;
            scale = 0;
            score = 1;

            var _name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
            var textureIndex = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
            int _value = GamePlay.Instance._list_of_target[position].Matrix_value;
            Vector2 _scale;
            if (_value >= 1 && _value <= 5)
            {
                _name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
                textureIndex = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
            }
            _scale = new Vector2(GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale, GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale);

            if (_name == "Bowling_Pin" || _name == "Colored_Bowling_Pin")
            {
                _scale = new Vector2(0f, 0f);
            }

            tweenObject = new TweenTexture2D(LevelPage.Instance._textures[textureIndex], this.current, _scale, 0, Color.White, _name);
            tweenObject._final_scale = 0.0f;
            this.canMove = true;

            
            // When the slot is already full, nothing is tweened and the item stays flagged for
            // deletion with no effect shown.
            if (AddLevelTarget() == false)
            {
                if (_name == "Bowling_Pin" || _name == "Colored_Bowling_Pin")
                {
                    GamePlay.Instance.UpdateTween(tweenObject, final, current,delay , 3);
                }
                else
                {
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 0);
                }

                return;
            }
        }

        /// <summary>
        /// The caller supplies the texture and image; "Bowling_Pin" is forced to 0.53 scale, the
        /// same as the pins on a plain bowling board, and the item shrinks or grows toward the
        /// slot's default scale while flying.
        /// </summary>
        public Collect(Vector2 current_pos, int position, int _texture_index, string _image_name, float scale = 1.0f,float delay=0)
        {
            this.position_in_list = position;
            current = Vector2(current_pos.X, current_pos.Y);
            this.final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;
            this.scale = 0;
            score = 1;
            Vector2 scale1 = Vector2(scale, scale);
            if (_image_name == "Bowling_Pin")
                scale1 = Vector2(0.53f, 0.53f);
            tweenObject = new TweenTexture2D(LevelPage.Instance._textures[_texture_index], this.current, scale1, 0, Color.White, _image_name);
            tweenObject._final_scale = GamePlay.Instance._list_of_target[position]._default_scale;
            this.canMove = true;

            if (AddLevelTarget() == false)
            {
                GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 0);
                return;
            }
            else
            {
                // Toast overrides the deletion flag set by AddLevelTarget, so it still flies and
                // is counted on arrival even though Target_count was clamped to 0.
                if (_image_name == "Toast")
                {
                    deleteObject = false;
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 0);
                    return;
                }
                else
                {
                    // Other items on a full slot burst into a particle effect at the start point
                    // instead of flying.
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(_image_name, current_pos));
                }
            }
        }

        /// <summary>
        /// Starts at the centre of cell (row, col): with leftGap 10, imageWidth 60 and col 2 the x
        /// is 10 + 120 + 30 = 160; when the slot is full nothing is tweened or shown.
        /// </summary>
        public Collect(int row,int col, int position, int _texture_index, string _image_name, float scale = 1.0f, float delay = 0)
        {
            this.position_in_list = position;
            current = Vector2(GamePlay.leftGap + (col) * GamePlay.imageWidth  , GamePlay.upperGap + (row  ) * GamePlay.imageHeight) + Vector2(GamePlay.imageWidth / 2, GamePlay.imageHeight / 2);
            this.final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;
            this.scale = 0;
            score = 1;
            Vector2 scale1 = Vector2(scale, scale);
            if (_image_name == "Bowling_Pin")
                scale1 = Vector2(0.53f, 0.53f);
            tweenObject = new TweenTexture2D(LevelPage.Instance._textures[_texture_index], this.current, scale1, 0, Color.White, _image_name);
            tweenObject._final_scale = GamePlay.Instance._list_of_target[position]._default_scale;
            this.canMove = true;

            if (AddLevelTarget() == false)
            {
                GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 0);
            }

        }

        /// <summary>
        /// Like the first constructor but starting at a cell centre; not_visible hides the item in
        /// flight, and is_in_merge suppresses the burst shown when the slot is already full.
        /// </summary>
        public Collect(int row,int col, int position, float delay=0,bool not_visible=false,bool is_in_merge=false)
        {
            this.position_in_list = position;
            current = Vector2(GamePlay.leftGap + (col) * GamePlay.imageWidth, GamePlay.upperGap + (row) * GamePlay.imageHeight) + Vector2(GamePlay.imageWidth / 2, GamePlay.imageHeight / 2);
            this.final = GamePlay.Instance._list_of_target[position].position;
            speed = Microsoft.Xna.Framework.Vector2.Distance(current, final) / 50;
            scale = 0;
            score = 1;

            var _name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
            var textureIndex = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
            int _value = GamePlay.Instance._list_of_target[position].Matrix_value;
            Vector2 _scale;
            float _default_scale;
            if (_value >= 1 && _value <= 5)
            {
                _name = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].image_name;
                textureIndex = GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].texture_index;
            }
            _scale = new Vector2(GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale, GamePlay.Instance._image_mapping_data[GamePlay.Instance._list_of_target[position].Index].scale);
            _default_scale = GamePlay.Instance._list_of_target[position]._default_scale;
            // The four toy images and not_visible items get zero scale and zero final scale, so
            // they travel invisibly.
            if(_name=="Toy_One" || _name=="Toy_Two" || _name=="Toy_Three" || _name=="Toy_Four" || not_visible==true)
            {
                _scale = new Vector2(0, 0);
                _default_scale = 0;
            }

            tweenObject = new TweenTexture2D(LevelPage.Instance._textures[textureIndex], this.current, _scale, 0, Color.White, _name);
            tweenObject._final_scale = _default_scale;
            this.canMove = true;


            if (AddLevelTarget() == false)
            {
                // Invisible items use mode 3 and the three rotor images use mode 4; everything
                // else uses 0.
                if (_name == "Toy_One" || _name == "Toy_Two" || _name == "Toy_Three" || _name == "Toy_Four"|| not_visible == true)
                {
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 3);
                    return;
                }
                if(_name == "Five_Colored_Rotor" || _name == "Four_Colored_Rotor" || _name == "Six_Colored_Rotor")
                {
                    GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 4);
                    return;
                }
                GamePlay.Instance.UpdateTween(tweenObject, final, current, delay, 0);
                return;
            }
            if(is_in_merge==false)
            {
                // Beach_Ball uses the "acorn" effect at the cell centre; other images use the
                // effect keyed by the slot's image index at that cell.
                if ( _name == "Beach_Ball")
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("acorn", Vector2((GamePlay.leftGap + (col) * GamePlay.imageWidth) + GamePlay.imageWidth / 2, (GamePlay.upperGap + (row) * GamePlay.imageHeight) + GamePlay.imageHeight / 2)));
                else
                    GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect(GamePlay.Instance._list_of_target[position].Index, row,col, false));
            }
        }
        /// <summary>
        /// remove must be this item's current index in GamePlay._listOfCollect; after RemoveAt,
        /// later items shift down by one.
        /// </summary>
        public void Update(int remove)
        {
            if (deleteObject)
            {
                GamePlay.Instance._listOfCollect.RemoveAt(remove);
                return;
            }
            // Requires the tween to end exactly on final; until then the item just keeps flying.
            if (tweenObject.getPosition() == final)
            {
                GamePlay.Instance._list_of_target[position_in_list].Scale();
                GamePlay.Instance._supernova_particle_effects.Add(new SuperNova_Particle_Effect("collect", final));
                // Counts 1, 2, 3, then wraps to 0, so consecutive arrivals play collect1,
                // collect2, collect3, collect0 and repeat.
                if (collectSound < 3)
                    collectSound++;
                else
                    collectSound = 0;
                AudioManager.PlaySound("collect" + collectSound);
                AddTarget();
                GamePlay.Instance._listOfCollect.RemoveAt(remove);
            }
        }

        /// <summary>
        /// Takes the item from the slot as soon as it is created: Target_count 3 becomes 2 and
        /// returns false so the item flies; at 0 the result would be -1, so the count stays 0, the
        /// item is flagged for deletion and true is returned.
        /// </summary>
        private bool AddLevelTarget()
        {
            if (GamePlay.Instance._list_of_target[position_in_list].Target_count - score >= 0)
            {
                GamePlay.Instance._list_of_target[position_in_list].Target_count = GamePlay.Instance._list_of_target[position_in_list].Target_count - score;
                return false;
            }
            else
            {
                GamePlay.Instance._list_of_target[position_in_list].Target_count = 0;
                deleteObject = true;
                return true;
            }
        }

        /// <summary>
        /// Level_display_count is lowered only on arrival, so the displayed count lags behind
        /// Target_count while items are in flight; it never goes below 0, and a count of 1 reaches
        /// 0 through the else branch.
        /// </summary>
        private void AddTarget()
        {
                if (GamePlay.Instance._list_of_target[position_in_list].Level_display_count - score > 0)
                    GamePlay.Instance._list_of_target[position_in_list].Level_display_count = GamePlay.Instance._list_of_target[position_in_list].Level_display_count - score;
                else
                    GamePlay.Instance._list_of_target[position_in_list].Level_display_count = 0;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            tweenObject.Draw(spriteBatch);
        }
    }


}
