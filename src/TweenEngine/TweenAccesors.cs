namespace TweenEngine
{
    /// <summary>
    /// Names for the accessor ids, reached with "using static" (MessageBox) or in full
    /// (TweenEngine.TweenAccesors.POSITION). It is a class, not a namespace, so that it can hold
    /// constants.
    /// </summary>
    static class TweenAccesors
    {
        /// <summary>
        /// SpriteAccessor ids, the same numbers as TweenAccesorTexture.
        /// </summary>
        public const int POSITION = 1, SCALE = 3;

        /// <summary>
        /// Lets MessageBox name the project's TweenObject without a using of its namespace.
        /// </summary>
        public class TweenObject : global::TweenAccesors.TweenObject
        {
        }

        /// <summary>
        /// What the pause box leads to, in the order of its buttons and of updtion's cases.
        /// </summary>
        public enum massageState
        {
            MainPage,
            Restart,
            Resume
        }
    }

    /// <summary>
    /// The Vector2Accessor ids; Vector2Accessor says what each one moves.
    /// </summary>
    enum TweenMemberType
    {
        Location_X = 0,
        Location_Y = 1,
        Location_XY = 2
    }
}
