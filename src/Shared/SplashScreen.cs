/*
 * Shows a stretched logo with a centred loading image for a fixed number of updates, while its
 * LoadContent loads sounds, music and the level page's tile and map textures. When the count runs
 * out, it switches to the gameplay screen so that screen is loaded and initialised, then straight
 * to the main page, and starts the feedback helper. It is a single instance, created on first use.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyCamera;
using Spine;
using Shared.Helpers;
using Toy_Blast;

namespace Shared
{
    /// <summary>
    /// Used to display a simple image as a splash
    /// </summary>
    sealed class SplashScreen : GameScreen
    {
        #region Declaration
        /// <summary>
        /// Update counter that rises by 6 up to 480, so 80 updates pass and the 81st switches
        /// screens.
        /// </summary>
        private int progressvalue;
        Texture2D Logo;
        Texture2D loading;
        static SplashScreen splashScreen;
        public static bool isSplash;
        public Texture2D[] _spine_pngs;
        string[] _xmlFiles = new string[] { 
            "cross_effect.xml", "Allbox.xml", "star.xml"
        };
        #endregion

        private SplashScreen()
        {
        }


        public static SplashScreen Instance
        {
            get
            {
                if (splashScreen == null)
                {
                    splashScreen = new SplashScreen();
                }
                return splashScreen;
            }
        }

        public override void LoadContent()
        {
            AudioManager.LoadSounds(screenManager.screenManagerContent);
            AudioManager.LoadMusic(screenManager.screenManagerContent);
            Logo = LoadAsset<Texture2D>("logo");
            loading = LoadAsset<Texture2D>("loading");

            // Fills arrays that LevelPage has already sized; the loop bounds come from their
            // lengths. The names run from LevelPage\0 upward and from XML_Files\map_1 upward.
            for (int i = 0; i < LevelPage.Instance._textures.Length; i++)
            {
                LevelPage.Instance._textures[i] = LoadAsset<Texture2D>("LevelPage\\" + i);
            }
            for (int i = 0; i < LevelPage.Instance._mapBackground.Length; i++)
            {
                LevelPage.Instance._mapBackground[i] = LoadAsset<Texture2D>("XML_Files\\map_" + (i + 1));
            }
            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            // The logo is stretched across the whole canvas. The loading image is centred by
            // drawing it at the canvas middle with its origin at its own centre.
            spriteBatch.Draw(Logo, Rectangle(0, 0, Device_Width, Device_Height), Color.White);
            spriteBatch.Draw(loading, Vector2(Device_Width/2, Device_Height/2), null, Color.White, 0, Vector2(loading.Width / 2, loading.Height / 2), 1f, SpriteEffects.None, 0);
            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            if (progressvalue < 480)
            {
                progressvalue += 6;
            }
            else
            {
                // isSplash is true only while GamePlay is being made the current screen, so code
                // run inside that call can read it.
                isSplash = true;
                GamePlay.levelNumber = 1;
                screenManager.setCurrentScreen(GamePlay.Instance);
                isSplash = false;
                // MainPage replaces GamePlay at once. No faded flag is passed, so GamePlay is not
                // kept as a backdrop.
                screenManager.setCurrentScreen(MainPage.Instance);
                FeedbackHelper.Default.Initialise(screenManager, false);
                // Reset so that a later showing of the splash waits the full count again.
                progressvalue = 0;
            }
            base.Update(gameTime);
        }
    }
}
