using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Shared
{
    /// <summary>
    /// The game the activity runs: a fixed 480x800 portrait canvas driven by the screen manager,
    /// which opens on the splash.
    /// </summary>
    public class Start : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        public Start()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 800;
            graphics.SupportedOrientations = DisplayOrientation.Portrait;
            IsMouseVisible = true;
            // The device and the screen manager exist before the activity signs in: a sign-in
            // kept from an earlier run can bring the profile picture before Run starts the game.
            // The screen manager is a component, so Initialize loads its content before the
            // first screen is shown in LoadContent.
            graphics.ApplyChanges();
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            // The phone's touch screen and back key (the mouse and Escape on a desktop).
            Components.Add(new MouseTouchScreen(this, screenManager.onBackKey));
        }

        protected override void LoadContent()
        {
            screenManager.setCurrentScreen(SplashScreen.Instance);
        }
    }
}
