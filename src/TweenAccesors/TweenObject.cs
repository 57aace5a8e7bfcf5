using Microsoft.Xna.Framework;
using TweenEngine;

namespace TweenAccesors
{
    /// <summary>
    /// A tweened 2-D value: an offset, a position or, for the rotor, an angle in Location.X. Each
    /// owner keeps its own easing in Equation and hands it to the tween it starts.
    /// </summary>
    public class TweenObject
    {
        public Vector2 Location { get; set; }
        public TweenEquation Equation { get; set; }
    }

    /// <summary>
    /// Tween ids of a TweenObject: Location_Y moves Y alone; Location_X and Location_XY both move
    /// X and Y. So a Location_X tween given only X sends Y to 0 (by 0 when relative).
    /// </summary>
    public class Vector2Accessor : TweenAccessor
    {
        public int getValues(object target, int tweenType, float[] returnValues)
        {
            Vector2 location = ((TweenObject)target).Location;
            if (tweenType == (int)TweenMemberType.Location_Y)
            {
                returnValues[0] = location.Y;
                return 1;
            }
            returnValues[0] = location.X;
            returnValues[1] = location.Y;
            return 2;
        }

        public void setValues(object target, int tweenType, float[] newValues)
        {
            TweenObject tweenObject = (TweenObject)target;
            if (tweenType == (int)TweenMemberType.Location_Y)
            {
                tweenObject.Location = new Vector2(tweenObject.Location.X, newValues[0]);
            }
            else
            {
                tweenObject.Location = new Vector2(newValues[0], newValues[1]);
            }
        }
    }
}
