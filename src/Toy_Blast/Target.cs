/*
 * Describes one level goal shown in the goal panel: which board item is counted, how many, and
 * where its icon sits. The constructor maps a board matrix value, plus a leaf count for rotors, to
 * a sprite key, texture index and base scale, mostly through
 * GamePlay.Instance._image_mapping_data. It then fixes the icon position from a slot number and
 * the screen orientation. Scale starts a short pulse that Update advances once per call, and Draw
 * adds that pulse to the base scale. A second Draw overload renders the same icon at a
 * caller-given spot, larger and without the pulse.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Shared;

namespace Toy_Blast
{
    class Target:StaticThing
    {
        /// <summary>
        /// Sprite key chosen in the constructor and exposed read-only through Index; left unset
        /// when the matrix value matches no case.
        /// </summary>
        string _index;
        /// <summary>
        /// Starts at the constructor's count, like _target_count, but the two are separate fields
        /// and can be changed independently through their properties.
        /// </summary>
        public int _level_display_count;

        int _target_count;

        public Vector2 position;

        /// <summary>
        /// Extra scale added on top of _default_scale while a pulse runs; it stays between 0 and
        /// 0.09.
        /// </summary>
        float _scale;
        /// <summary>
        /// isScale marks a pulse in progress; isUp selects its growing or shrinking phase.
        /// </summary>
        bool isScale;
        bool isUp;
        int matrix_value;
        /// <summary>
        /// Setting this later does not repeat the sprite lookup done in the constructor.
        /// </summary>
        public int Matrix_value
        {
            get { return matrix_value; }
            set { matrix_value = value; }
        }
        public string Index
        {
            get { return _index; }

        }
        /// <summary>
        /// Key into GamePlay._sprites for the source rectangle, angle and origin used by both Draw
        /// overloads.
        /// </summary>
        string _image_name;
        /// <summary>
        /// Index into LevelPage.Instance._textures used by both Draw overloads.
        /// </summary>
        public int _texture_index;

        /// <summary>
        /// Base draw scale; starts at 0.45, and cases that do not set it keep that value.
        /// </summary>
        public float _default_scale;

        public int Target_count
        {
            get { return _target_count; }
            set { _target_count = value; }

        }

        public int Level_display_count
        {
            get { return _level_display_count; }
            set { _level_display_count = value; }

        }

        /// <summary>
        /// _positionNo picks one of four panel slots, and _rotor_leaf is read only when
        /// _matrix_value is 69. A value that matches no case leaves _index, _image_name and
        /// _texture_index unset.
        /// </summary>
        public Target(int _matrix_value,int count,int _positionNo,int _rotor_leaf)
        {
            matrix_value = _matrix_value;
            _default_scale = 0.45f;

            switch (matrix_value)
            {
                // Plain blocks 1–6 append the value itself, e.g. 3 gives "Move_Block3".
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    _index = "Move_Block" + matrix_value;
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.45f;
                    break;
                // Crystal blocks 41–46 keep only the last digit, e.g. 43 % 10 = 3 gives
                // "Move_Block_Crystal3".
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                    _index = "Move_Block_Crystal" + matrix_value % 10;
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.45f;
                    break;
                // The toy goals 8, 18, 28 and 38 all use base scale 0.80, while 128 uses 0.6.
                case 8:
                    _index = "Move_Toy_One";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.80f;
                    break;

                case 18:
                    _index = "Move_Toy_Two";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.80f;
                    break;

                case 300:
                    _index = "Move_Bomb_Blast";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.56f;
                    break;
                case 28:
                    _index = "Move_Toy_Three";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.80f;
                    break;

                case 38:
                    _index = "Move_Toy_Four";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.80f;
                    break;

                case 7:
                    _index = "Move_Beach";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.80f;
                    break;

                case 57:
                    _index = "Move_Pig_Bank";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.55f;
                    break;

                // No scale is set here, so 900 keeps the initial 0.45.
                case 900:
                    _index = "H_V_Blast";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;

                case 800:
                    _index = "Collect_Color_Blast";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.45f;
                    break;

                // Bubble, and likewise Hat, Colored_Bowling_Pin, Tube, ButterFly, Fixed_Coin_Four,
                // Fixed_Gum, Ring, Move_Ginger, Move_Ufo_Two, Move_Shell, Move_Duck, Box_Teddy and
                // the rotors, keep base scale 0.45.
                case 10:
                    _index = "Bubble";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;

                case 50:
                    _index = "Cage";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.65f;
                    break;

                case 9:
                    _index = "Fixed_Brick";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.475f;
                    break;

                case 219:
                    _index = "Fixed_Metal";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.65f;
                    break;

                case 89:
                    _index = "Colored_Brick";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.60f;
                    break;

                case 79:
                    _index = "Fixed_Ice";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.60f;
                    break;

                case 189:
                    _index = "Toast";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.35f;
                    break;

                // The rotor key depends on its leaf count: 4, 5 or 6 select the four-, five- or
                // six-colored sprite, and any other count leaves the sprite fields unset.
                case 69:
                    if (_rotor_leaf == 4)
                    {
                        _index = "Four_Colored_Rotor";
                        _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                        _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    }
                    else if (_rotor_leaf == 5)
                    {
                        _index = "Five_Colored_Rotor";
                        _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                        _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    }
                    else if (_rotor_leaf == 6)
                    {
                        _index = "Six_Colored_Rotor";
                        _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                        _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    }
                    break;

                case 30:
                    _index = "Hat";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;

                case 80:
                    _index = "Jar";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.90f;
                    break;

                // Chicken, Pearl and Tube skip the mapping table: the key is also the sprite name
                // and texture index 13 is fixed.
                case 77:
                    _index = "Chicken";
                    _image_name = "Chicken";
                    _texture_index = 13;
                    _default_scale = 0.7f;
                    break;

                case 107:
                    _index = "Pearl";
                    _image_name = "Pearl";
                    _texture_index = 13;
                    _default_scale = 0.37f;
                    break;

                case 169:
                    _index = "Bowling_Pin";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.5f;
                    break;

                case 269:
                    _index = "Colored_Bowling_Pin";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;

                case 479:
                    _index = "Tube";
                    _image_name = "Tube";
                    _texture_index = 13;
                    break;
                case 68:
                    _index = "Move_Cat";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.7f;
                    break;

                case 90:
                    _index = "ButterFly";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;

                case 709:
                    _index = "Fixed_Coin_Four";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;

                case 719:
                    _index = "Fixed_Gum";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;

                case 729:
                    _index = "Ring";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 127:
                    _index = "Move_Ginger";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 97:
                    _index = "Move_Ufo_Two";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 137:
                    _index = "Move_Shell";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 167:
                    _index = "Move_Duck";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 177:
                    _index = "Move_Crab";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.60f;
                    break;
                case 207:
                    _index = "Box_Teddy";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    break;
                case 128:
                    _index = "Move_Toy_Five";
                    _image_name = GamePlay.Instance._image_mapping_data[_index].image_name;
                    _texture_index = GamePlay.Instance._image_mapping_data[_index].texture_index;
                    _default_scale = 0.6f;
                    break;
            }

            // The pulse starts idle, and both counts begin equal to the requested amount.
            isScale = false;
            _level_display_count = count;
            _target_count = count;
            // Slots form a 2x2 grid: 0 and 1 share the top row, 2 and 3 the bottom row, and 0 and
            // 2 the left column. In landscape the columns sit at x = 48 and 107 and the rows at y
            // = 230 and 275.
            if (GamePlay.Instance.screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
            {
                switch (_positionNo)
                {
                    default:
                        break;
                    case 0:
                        position = Vector2(48, 230);
                        break;
                    case 1:
                        position = Vector2(107, 230);
                        break;
                    case 2:
                        position = Vector2(48, 275);
                        break;
                    case 3:
                        position = Vector2(107, 275);
                        break;
                }
            }
            else
            {
                // Portrait uses columns x = 55 and 120 and rows y = 70 and 122; in either
                // orientation a slot outside 0–3 leaves position at Vector2.Zero.
                switch (_positionNo)
                {
                    default:
                        break;
                    case 0:
                        position = Vector2(55, 70);
                        break;
                    case 1:
                        position = Vector2(120, 70);
                        break;
                    case 2:
                        position = Vector2(55, 122);
                        break;
                    case 3:
                        position = Vector2(120, 122);
                        break;
                }
            }
        }

        /// <summary>
        /// Restarts the pulse in its growing phase; _scale is not reset, so a call mid-pulse grows
        /// from the current value.
        /// </summary>
        public void Scale()
        {
            isScale = true;
            isUp = true;
        }

        /// <summary>
        /// Advances the pulse one fixed step per call, so its length is counted in calls, not in
        /// time. Growing adds 0.03 until the next step would reach 0.09, then clamps at 0.09 and
        /// turns down. Shrinking subtracts 0.04 per call, e.g. 0.09 → 0.05 → 0.01 → 0, where the
        /// pulse stops and isScale clears.
        /// </summary>
        public void Update()
        {
            if (isScale)
            {
                if (isUp)
                {
                    if (_scale + 0.03f < 0.09f)
                    {
                        _scale += 0.03f;
                    }
                    else
                    {
                        _scale =  0.09f;
                        isUp = false;
                    }
                }
                else
                {
                    if (_scale - 0.04f > 0)
                    {
                        _scale -= 0.04f;
                    }
                    else
                    {
                        _scale = 0f;
                        isScale = false;
                    }
                }
            }
        }

        /// <summary>
        /// Draws at the panel position with the pulse added to the base scale, e.g. a base of 0.45
        /// peaks at 0.54; source rectangle, rotation and origin come from
        /// GamePlay._sprites[_image_name].
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(LevelPage.Instance._textures[_texture_index],
                                     position,
                                     new Rectangle?(GamePlay._sprites[_image_name]._source),

                                     Color.White,
                                     GamePlay._sprites[_image_name].angle,
                                     GamePlay._sprites[_image_name].center,
                                     _default_scale + _scale,
                                     SpriteEffects.None, 0f);
        }

        /// <summary>
        /// The parameter hides the position field, so this draws at the given point shifted by (25,
        /// 25), at 1.2 times the base scale (0.45 becomes 0.54) and ignoring any pulse.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            spriteBatch.Draw(LevelPage.Instance._textures[_texture_index],
                                     position + Vector2(25, 25),
                                     new Rectangle?(GamePlay._sprites[_image_name]._source),

                                     Color.White,
                                     GamePlay._sprites[_image_name].angle,
                                     GamePlay._sprites[_image_name].center,
                                     _default_scale * 1.2f,
                                     SpriteEffects.None, 0f);
        }
    }
}
