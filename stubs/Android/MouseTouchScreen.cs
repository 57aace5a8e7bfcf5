// Stand-in for the phone's touch screen and back key: the left mouse button is fed into MonoGame's touch input, Escape is the back key.
using System;
using System.Reflection;

namespace Microsoft.Xna.Framework.Input.Touch
{
    public class MouseTouchScreen : GameComponent
    {
        // DesktopGL makes no touches from the mouse; its own touch events go in through this internal method.
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) });
        readonly Action backKey;
        MouseState lastMouse;
        bool escapeDown;

        public MouseTouchScreen(Game game, Action backKey) : base(game)
        {
            this.backKey = backKey;
            TouchPanel.EnableMouseTouchPoint = true;
            TouchPanel.EnableMouseGestures = true;
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool down = mouse.LeftButton == ButtonState.Pressed, wasDown = lastMouse.LeftButton == ButtonState.Pressed;
            if (down != wasDown || (down && mouse.Position != lastMouse.Position))
            {
                TouchLocationState state = !down ? TouchLocationState.Released : wasDown ? TouchLocationState.Moved : TouchLocationState.Pressed;
                addEvent.Invoke(null, new object[] { 0, state, mouse.Position.ToVector2(), true });
            }
            lastMouse = mouse;

            // One press is one back key, however long it is held.
            bool escape = Keyboard.GetState().IsKeyDown(Keys.Escape);
            if (escape && !escapeDown)
            {
                backKey();
            }
            escapeDown = escape;
        }
    }
}
