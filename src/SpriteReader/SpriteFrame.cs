using System;
using Microsoft.Xna.Framework;

namespace SpriteReader
{
    /// <summary>
    /// One frame of a sprite sheet, ready for SpriteBatch.Draw: the source rectangle, the angle to
    /// draw it at and the origin at its centre.
    /// </summary>
    public class SpriteFrame
    {
        public Rectangle _source;
        public float angle;
        public Vector2 center;

        /// <summary>
        /// rect is the sheet's "{{x,y},{w,h}}": where the frame sits and its upright size. A
        /// rotated frame is stored turned 90 degrees clockwise, so in the sheet it is h wide and w
        /// high, and drawing it at -90 degrees around its centre turns it upright again. The last
        /// two flags change nothing here.
        /// </summary>
        public SpriteFrame(string rect, bool rotated, bool unused, bool isBubble)
        {
            string[] numbers = rect.Split(new[] { '{', '}', ',' }, StringSplitOptions.RemoveEmptyEntries);
            int x = int.Parse(numbers[0]);
            int y = int.Parse(numbers[1]);
            int w = int.Parse(numbers[2]);
            int h = int.Parse(numbers[3]);
            _source = rotated ? new Rectangle(x, y, h, w) : new Rectangle(x, y, w, h);
            angle = rotated ? -MathHelper.PiOver2 : 0f;
            center = new Vector2(_source.Width / 2f, _source.Height / 2f);
        }
    }
}
