using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TweenEngine;

namespace TweenAccesors
{
    /// <summary>
    /// The SpriteAccessor ids for position and scale (Shared.Coin casts them to int).
    /// </summary>
    public enum TweenAccesorTexture
    {
        POSITION_XY = 1,
        SCALE_XY = 3
    }

    /// <summary>
    /// A sprite with tweenable position, scale, rotation and transparency. With an image name it
    /// draws that frame of the sheet in _image (GamePlay._sprites[name]); without one it draws
    /// the whole texture around its centre.
    /// </summary>
    public class TweenTexture2D
    {
        /// <summary>
        /// The SpriteAccessor ids, as GameSummary names them.
        /// </summary>
        public enum TweenAccess
        {
            POSITION_XY = 1,
            SCALE = 3
        }

        public Texture2D _image;
        public string _imageName;
        /// <summary>
        /// The goal's scale, recorded by Collect for the item it sends to the goal counter.
        /// </summary>
        public float _final_scale;
        internal Vector2 _position;
        internal Vector2 _scale;
        internal float _rotation;
        internal float _transparency = 1f;
        private Color _color;

        public TweenTexture2D(Texture2D image, Vector2 position, Vector2 scale, float rotation, Color color, string imageName = null)
        {
            _image = image;
            _position = position;
            _scale = scale;
            _rotation = rotation;
            _color = color;
            _imageName = imageName;
        }

        public Vector2 getPosition()
        {
            return _position;
        }

        public void setPosition(float x, float y)
        {
            _position = new Vector2(x, y);
        }

        public void setPosition(Vector2 position)
        {
            _position = position;
        }

        public Vector2 getScale()
        {
            return _scale;
        }

        public void setScale(float x, float y)
        {
            _scale = new Vector2(x, y);
        }

        /// <summary>
        /// 0 is invisible, 1 opaque.
        /// </summary>
        public void setTransparency(float transparency)
        {
            _transparency = transparency;
        }

        public Color getColor()
        {
            return _color * _transparency;
        }

        /// <summary>
        /// The sprite's own rotation, without the frame's angle.
        /// </summary>
        public float getRotation()
        {
            return _rotation;
        }

        /// <summary>
        /// The angle to draw the frame at: a frame stored turned in the sheet is turned back.
        /// </summary>
        public float getAngle()
        {
            return (_imageName == null ? 0f : Toy_Blast.GamePlay._sprites[_imageName].angle) + _rotation;
        }

        public Vector2 getCenter()
        {
            return _imageName == null ? new Vector2(_image.Width / 2, _image.Height / 2) : Toy_Blast.GamePlay._sprites[_imageName].center;
        }

        public Rectangle getSource()
        {
            return _imageName == null ? _image.Bounds : Toy_Blast.GamePlay._sprites[_imageName]._source;
        }

        /// <summary>
        /// Picks another frame of the same sheet; the frame is looked up when drawn.
        /// </summary>
        public void SetImagename(string imageName)
        {
            _imageName = imageName;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Draw(spriteBatch, 1f);
        }

        /// <summary>
        /// scaleFactor multiplies the sprite's own scale, e.g. the board's scale for the
        /// orientation.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, float scaleFactor)
        {
            spriteBatch.Draw(_image, _position, getSource(), getColor(), getAngle(), getCenter(), _scale * scaleFactor, SpriteEffects.None, 0f);
        }
    }

    /// <summary>
    /// Tween ids of a TweenTexture2D: 1 position (0 too), 3 scale, 5 transparency (one value), 2
    /// and 4 the rotation (one value).
    /// </summary>
    public class SpriteAccessor : TweenAccessor
    {
        public int getValues(object target, int tweenType, float[] returnValues)
        {
            TweenTexture2D sprite = (TweenTexture2D)target;
            switch (tweenType)
            {
                case 0:
                case (int)TweenAccesorTexture.POSITION_XY:
                    returnValues[0] = sprite._position.X;
                    returnValues[1] = sprite._position.Y;
                    return 2;
                case (int)TweenAccesorTexture.SCALE_XY:
                    returnValues[0] = sprite._scale.X;
                    returnValues[1] = sprite._scale.Y;
                    return 2;
                case 5:
                    returnValues[0] = sprite._transparency;
                    return 1;
                default:
                    returnValues[0] = sprite._rotation;
                    return 1;
            }
        }

        public void setValues(object target, int tweenType, float[] newValues)
        {
            TweenTexture2D sprite = (TweenTexture2D)target;
            switch (tweenType)
            {
                case 0:
                case (int)TweenAccesorTexture.POSITION_XY:
                    sprite._position = new Vector2(newValues[0], newValues[1]);
                    break;
                case (int)TweenAccesorTexture.SCALE_XY:
                    sprite._scale = new Vector2(newValues[0], newValues[1]);
                    break;
                case 5:
                    sprite._transparency = newValues[0];
                    break;
                default:
                    sprite._rotation = newValues[0];
                    break;
            }
        }
    }
}
