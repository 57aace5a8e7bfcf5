using Microsoft.Xna.Framework;

namespace Shared
{
    /// <summary>
    /// Base of the board pieces, effects and pets that are not screens. It gives them the same
    /// Vector2 and Rectangle helpers as GameScreen and FixedGrid. Because the helper is named
    /// Vector2, a subclass that needs a static member of the type must name it in full.
    /// </summary>
    public class StaticThing
    {
        private static Rectangle rect = new Rectangle(0, 0, 0, 0);
        private static Vector2 vect = new Vector2(0, 0);

        /// <summary>
        /// Rectangle and Vector2 are structs, so these helpers return copies; callers can keep the
        /// result even though the static field is overwritten on the next call.
        /// </summary>
        public Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }

        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;
            return vect;
        }
    }
}
