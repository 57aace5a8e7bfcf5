/*
 * Runs the game's screens and the services they share. A static list holds every screen, and three
 * references pick the screen that updates, the one that draws, and an optional backdrop that keeps
 * drawing behind an overlay; setCurrentScreen and swapScreen move these references. Each frame,
 * Update advances only the current screen, the tween manager and the coin reward. Draw renders the
 * backdrop, then the current screen, then the coin reward, all in one camera-transformed batch
 * over a 480 by 800 canvas. A one-second timer refreshes the banner and serves deferred
 * interstitial and rewarded-video loads through AdManager, and tap tests map the stored gesture
 * through the camera, so LoadContent must run before any of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Input;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Media;
using System.Resources;
using System.Threading;
using Panda_Farm_Android;

namespace Shared
{
    // The \ScreenManager is a DrawableGameComponent which means it has Update and Draw methods, just like the
    // normal Game object.
    public class ScreenManager : DrawableGameComponent
    {
        public enum Language
        {
            English,
            NonEnglish
        };
        public enum Orientation
        {
            Portrait,
            Landscape
        };
        public static Language language;
        #region Declaration Section

        public Orientation screen_orientation;
        /// <summary>
        /// Static, so every ScreenManager sees the same list. Initialize clears it, and
        /// setCurrentScreen adds each screen the first time it is shown, so each screen is loaded
        /// and initialised once for as long as the list lives.
        /// </summary>
        public static List<GameScreen> gameScreens = new List<GameScreen>();
        private static List<string> workingList = new List<string>();
        public int device_width;
        public int device_height;

        // A content manager for the class to use, so it has its own resources.
        public ContentManager screenManagerContent;

        public SpriteBatch spriteBatch;

        public static SpriteFont GameFont;
        public static SpriteFont ArialFont;

        public static GestureSample gesture;
        public Texture2D blank;

        public static Texture2D massageBox;

        public static MouseState mouseState;

        public TweenEngine.TweenManager tweenManager;

        /// <summary>
        /// The one screen that Update advances. Once setCurrentScreen or swapScreen returns, it is
        /// the same screen as drawableGameScreen.
        /// </summary>
        public static GameScreen updateableGameScreen;
        public static GameScreen drawableGameScreen;
        /// <summary>
        /// The screen drawn behind the current one while an overlay is open, or null when there is
        /// none. onBackKey uses null to tell a normal page from an overlay.
        /// </summary>
        public static GameScreen fadedGameScreen;

        /// <summary>
        /// Set to drawableGameScreen on every Draw, in both branches.
        /// </summary>
        public static GameScreen AddPageGameScreen;

        public SpriteFont _bitmapFont;
        /// <summary>
        /// Covers the viewport in device pixels rather than canvas units, because fade draws it
        /// without the camera matrix.
        /// </summary>
        Rectangle fadedRect;

        public static XDocument languageManagerDocument;
        public static XDocument launguageDocument;
        string currentCulture;

        public static string Game_Name;
        public Rectangle adProviderRectangle;

        public static bool isBrowserLaunch;

        #endregion

        #region Properties

        public List<GameScreen> screenList
        {
            get { return gameScreens; }
        }

        #endregion

        /// <summary>
        /// The constructor is public so that the Game object can make one.
        /// </summary>
        /// <param name="game">The 'parent' game that this object will be attached to.</param>
        public ScreenManager(Game game) :
            base(game)
        {
            _coin_reward = new Coin();
            // Only the first ScreenManager built becomes _instance; later ones leave it pointing
            // at the first.
            if (_instance == null)
            {
                _instance = this;
            }
            isNewVersionAvailable = false;
            GameVersion = 1;
            Game_Name = "Panda Farm";

            // The activity is read here, so it must exist before the manager is built; AdManager
            // and the exit dialog both use it.
            _activiy = Activity1._instance;
            MainPage.GetCScoreList();
            // The banner is requested once now. After that, the timer set up in Initialize asks
            // again about every 121 seconds.
            _bannerAd = new AdRequest(this, "");
            _bannerAd.RequestAd();
        }

        /// <summary>
        /// Initializes the screen manager, starts the ad timer and sets up the ad manager.
        /// </summary>
        public override void Initialize()
        {
            showInterstitial = false;
            // Make sure the gameScreens collection is empty before we start
            gameScreens.Clear();
            bannerAdCount = 0;
            // Guarded so that a second Initialize call neither starts another timer nor subscribes
            // t_Elapsed twice.
            if (t == null)
            {
                t = new System.Timers.Timer();
                t.Interval = 1000;
                t.Elapsed += t_Elapsed;
                t.Start();
            }
            // Created once and bound to the activity; every ad call in this class goes through
            // _ads.
            if (_ads == null)
            {
                _ads = new AdManager();
                _ads.CreateAd(_activiy);
            }
            // Ten source rectangles in the NumFont1 texture, one per array index, all on the strip
            // at y 151 and 43 pixels tall, each with its own width. Rectangle returns a struct, so
            // every entry is a separate copy even though one scratch field fills them all.
            _num_rect[0] = Rectangle(0, 151, 41, 43);
            _num_rect[1] = Rectangle(388, 151, 21, 43);
            _num_rect[2] = Rectangle(220, 151, 35, 43);
            _num_rect[3] = Rectangle(355, 151, 33, 43);
            _num_rect[4] = Rectangle(149, 151, 36, 43);
            _num_rect[5] = Rectangle(322, 151, 33, 43);
            _num_rect[6] = Rectangle(113, 151, 36, 43);
            _num_rect[7] = Rectangle(289, 151, 33, 43);
            _num_rect[8] = Rectangle(255, 151, 34, 43);
            _num_rect[9] = Rectangle(77, 151, 36, 43);
            base.Initialize();
        }

        /// <summary>
        /// Called when a rewarded video pays out; free_coins, set by ShowInterStitialAd, chooses
        /// the prize. Coins add 10, save the new total through storeLevelAndTotalScore and start
        /// the coin animation; otherwise GamePlay grants extra moves. The event name carries the ad
        /// network.
        /// </summary>
        internal void Reward_User(string ad_network)
        {
            if (free_coins)
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("User_Rewarded_Coins_" + ad_network);
                MainPage.TotalCoins += 10;
                MainPage.storeLevelAndTotalScore(2, MainPage.TotalCoins);
                _instance.RewardCoin(10);
            }
            else
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("User_Rewarded_Moves_" + ad_network);
                Toy_Blast.GamePlay.Instance.RewardUserMoves();
            }
        }

        /// <summary>
        /// Handles a closed rewarded video. For a moves video, GamePlay is told when
        /// is_user_rewarded is still false. For a coins video only the flag is cleared, so the next
        /// video pays moves unless told otherwise.
        /// </summary>
        internal void CloseVideo()
        {
            if (!free_coins)
            {
                if (!Toy_Blast.GamePlay.is_user_rewarded)
                {
                    Toy_Blast.GamePlay.Instance.UserClosedVideoWithoutReward();
                }
            }
            else
            {
                free_coins = false;
            }
        }

        /// <summary>
        /// Runs once a second on the timer's thread, not the game loop. Ticks 1 to 120 raise the
        /// count from 0 to 120, and tick 121 resets it and requests a banner, so about every 121
        /// seconds. It also serves the interstitial and rewarded-video requests that other code
        /// flags.
        /// </summary>
        protected void t_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (bannerAdCount < 120)
                {
                    bannerAdCount++;
                }
                else
                {
                    bannerAdCount = 0;
                    _bannerAd.RequestAd();
                }
                if (requestInterstitial)
                {
                    // Each flag is cleared before its load, so one request causes at most one load
                    // even if the load throws.
                    requestInterstitial = false;
                    LoadFullScreenAd();
                }
                if (can_load_reward_video)
                {
                    can_load_reward_video = false;
                    LoadRewardAd();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// These methods forward straight to AdManager. Loads are reached only through the timer
        /// flags; shows and checks are called directly.
        /// </summary>
        private void LoadFullScreenAd()
        {
            _ads.LoadInterstitial();
        }

        public bool Is_Interstitial_Loaded()
        {
            return _ads.Is_Interstitial_Loaded();
        }

        private void LoadRewardAd()
        {
            _ads.LoadRewardAd();
        }

        public void ShowRewardedVideo()
        {
            _ads.ShowRewardedVideo();
        }

        public bool IsRewardLoaded()
        {
            return _ads.IsRewardLoaded();
        }

        public bool Is_Any_Vidoe_Ad_Available()
        {
            return _ads.Is_Any_Video_Ad_Available();
        }

        public void ShowInterstitialAd(int level)
        {
            _ads.ShowInterstitialAd(level);
        }

        /// <summary>
        /// Builds the state every other method relies on: the canvas size, the camera, the Spine
        /// renderer, the sprite batch, fonts and textures, and the tween manager.
        /// </summary>
        protected override void LoadContent()
        {
            // GetOrientation returns Portrait, so the canvas here is 480 wide by 800 high.
            if (GetOrientation() == Orientation.Landscape)
            {
                device_width = 800;
                device_height = 480;
                screen_orientation = Orientation.Landscape;
            }
            else
            {
                device_width = 480;
                device_height = 800;
                screen_orientation = Orientation.Portrait;
            }

            Spine.SkeletonMeshRenderer.virtual_width = device_width;
            Spine.SkeletonMeshRenderer.virtual_height = device_height;
            // The camera built on this adapter supplies the view matrix used by Draw and the
            // ScreenToWorld mapping used by every tap test.
            var viewportAdapter = new MyCamera.ViewportAdapters.BoxingViewportAdapter(base.Game.Window, base.GraphicsDevice, device_width, device_height);
            _camera = new MyCamera.Camera2D(viewportAdapter);

            _camera.Zoom = 1f;
            viewportAdapter.Reset();

            skeletonRenderer = new Spine.SkeletonMeshRenderer(base.GraphicsDevice);
            screenManagerContent = Game.Content;

            //create a sprite batch
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);

            // load assets and set vars            
            GameFont = screenManagerContent.Load<SpriteFont>("game_font");
            _bitmapFont = screenManagerContent.Load<SpriteFont>("bitmap");
            _num_font = screenManagerContent.Load<Texture2D>("NumFont1");
            ArialFont = screenManagerContent.Load<SpriteFont>("number");
            blank = screenManagerContent.Load<Texture2D>("blank");
            coin_back = screenManagerContent.Load<Texture2D>("gamePage\\33");
            // Taken from the real viewport in device pixels, for use by fade outside the camera
            // transform.
            fadedRect = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
            // Guarded so a reload keeps running tweens and registers the accessors only once. The
            // waypoint limit of 10 applies to every tween made after this.
            if (tweenManager == null)
            {
                tweenManager = new TweenEngine.TweenManager();
                TweenEngine.Tween.registerAccessor(typeof(TweenAccesors.TweenObject), new TweenAccesors.Vector2Accessor());
                TweenEngine.Tween.registerAccessor(typeof(TweenAccesors.TweenTexture2D), new TweenAccesors.SpriteAccessor());
                TweenEngine.Tween.setWaypointsLimit(10);
            }
            base.LoadContent();
        }

        private Orientation GetOrientation()
        {
            return Orientation.Portrait;
        }

        /// <summary>
        /// Re-derives the canvas size from screen_orientation as it now stands and lets every
        /// screen lay itself out again. It then resends the current screen's ad flags. Unlike
        /// LoadContent, it does not rebuild the camera.
        /// </summary>
        public void UpdateConfiguration()
        {
            if (screen_orientation == Orientation.Landscape)
            {
                device_width = 800;
                device_height = 480;
                Spine.SkeletonMeshRenderer.virtual_width = 800;
                Spine.SkeletonMeshRenderer.virtual_height = 480;
            }
            else
            {
                device_width = 480;
                device_height = 800;
                Spine.SkeletonMeshRenderer.virtual_width = 480;
                Spine.SkeletonMeshRenderer.virtual_height = 800;
            }

            for (var i = 0; i < gameScreens.Count; i++)
            {
                gameScreens[i].UpdateConfiguration();
            }
            if (updateableGameScreen != null)
            {
                UpdateAds(updateableGameScreen.isTopAddAvailable, updateableGameScreen.isBottomAddAvailable);
            }
        }

        /// <summary>
        /// Allows the screen to draw itself.
        /// </summary>
        /// <param name="gameTime"></param>		
        public override void Draw(GameTime gameTime)
        {

            GraphicsDevice.Clear(Color.Black);

            // Every screen draws inside this single batch, so screen coordinates are canvas units
            // that the camera maps onto the window.
            Matrix cameraMatrix = _camera.GetViewMatrix(Vector2.Zero);

            spriteBatch.Begin(transformMatrix: cameraMatrix);

            // Precondition: drawableGameScreen, and fadedGameScreen when set, must be in
            // gameScreens. IndexOf returns -1 for a screen that is not there, and the indexer then
            // throws; setCurrentScreen adds each screen before making it current.
            if (fadedGameScreen == null)
            {
                gameScreens[gameScreens.IndexOf(drawableGameScreen)].Draw(gameTime);
                AddPageGameScreen = drawableGameScreen;
            }
            else
            {
                // The backdrop is drawn first so the overlay lands on top of it. The coin reward
                // comes after both, so it shows over any screen.
                gameScreens[gameScreens.IndexOf(fadedGameScreen)].Draw(gameTime);
                AddPageGameScreen = drawableGameScreen;
                gameScreens[gameScreens.IndexOf(drawableGameScreen)].Draw(gameTime);
            }
            _coin_reward.Draw(spriteBatch, _bitmapFont, this);
            spriteBatch.End();

            // now, let the update/draw pass continue to the screens
            base.Draw(gameTime);
        }

        /// <summary>
        /// Back-button state from the previous Update, so a press acts only on its first frame.
        /// </summary>
        ButtonState lastBack;

        /// <summary>
        /// Allows the screen to run logic, such as updating the transition position.
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Android's back key reports as GamePad Back. A press that lasts several frames calls
            // onBackKey once, on its first frame.
            ButtonState back = GamePad.GetState(PlayerIndex.One).Buttons.Back;
            if (back == ButtonState.Pressed && lastBack != ButtonState.Pressed)
            {
                onBackKey();
            }
            lastBack = back;
            // Only the current screen updates, so a backdrop keeps drawing but stands still.
            // Tweens advance by real elapsed seconds, which makes every tween duration here a time
            // in seconds.
            gameScreens[gameScreens.IndexOf(updateableGameScreen)].Update(gameTime);
            tweenManager.update((float)gameTime.ElapsedGameTime.TotalSeconds);
            _coin_reward.Update(this);
            base.Update(gameTime);
        }

        /// <summary>
        /// Starts the coin display for coin_count coins; Update and Draw then run it every frame.
        /// </summary>
        public void RewardCoin(int coin_count)
        {
            _coin_reward.Initialize(coin_count, this);
        }

        /// <summary>
        /// A relative tween moves the value by relativeTargetPosition from where it stands when it
        /// starts. For example, from 100 with 50 it ends at 150, whereas UpdateTweenTarget would
        /// end at 50. The object's own Equation sets the easing.
        /// </summary>
        public void UpdateTween(TweenAccesors.TweenObject _tweenObject, int _accessor, float duration, float relativeTargetPosition)
        {
            var tween = (TweenEngine.Tween.to(_tweenObject, _accessor, duration)
            .ease(_tweenObject.Equation)
            .targetRelative(relativeTargetPosition));
            tween.start(tweenManager);
        }

        public void UpdateTweenTarget(TweenAccesors.TweenObject _tweenObject, int _accessor, float duration, float relativeTargetPosition)
        {
            var tween = (TweenEngine.Tween.to(_tweenObject, _accessor, duration)
            .ease(_tweenObject.Equation)
            .target(relativeTargetPosition));
            tween.start(tweenManager);
        }

        /// <summary>
        /// An absolute tween on two values, such as a position going to target X and Y.
        /// </summary>
        public void UpdateTween(TweenAccesors.TweenObject _tweenObject, int _accessor, float duration, Vector2 _target_position)
        {
            var tween = (TweenEngine.Tween.to(_tweenObject, _accessor, duration)
            .ease(_tweenObject.Equation)
            .target(_target_position.X, _target_position.Y));
            tween.start(tweenManager);
        }

        /// <summary>
        /// Moves the two values of accessor 0 to (0, 0). With isReward_load it takes 1 second and
        /// stays there. Otherwise a sequence gets there in 0.5 seconds, waits 2 seconds, then moves
        /// to (-510, -510) in 0.5 seconds, about 3 seconds in all.
        /// </summary>
        public void UpdateComplete(TweenAccesors.TweenObject _tweenObject, bool isReward_load = false)
        {
            if (isReward_load)
            {
                var tween = (TweenEngine.Tween.to(_tweenObject, 0, 1f)
                .target(0, 0)
                .ease(_tweenObject.Equation));
                tween.start(tweenManager);
            }
            else
            {
                var tween1 = (TweenEngine.Tween.to(_tweenObject, 0, 0.5f)
                 .target(0, 0)
                 .ease(_tweenObject.Equation));

                var tween2 = (TweenEngine.Tween.to(_tweenObject, 0, 0.5f)
                .target(-510, -510)
                .ease(_tweenObject.Equation))
                .Delay(2f);
                TweenEngine.Timeline.createSequence().push(tween1).push(tween2).start(tweenManager);
            }
        }

        /// <summary>
        /// Resets the object to the canvas centre, (240, 400) in portrait, at scale 0 and
        /// transparency 0. For 1.5 seconds it grows to 1.5 with an overshooting ease while accessor
        /// 5 goes to 1. Then, for 1 second, it moves to target while scaling to scale, 2.5 seconds
        /// in all.
        /// </summary>
        public void Update_Power(TweenAccesors.TweenTexture2D _tweenObject, Vector2 target, float scale)
        {
            _tweenObject.setTransparency(0f);
            _tweenObject.setPosition(device_width / 2, device_height / 2);
            _tweenObject.setScale(0f, 0f);
            TweenEngine.Timeline.createSequence().
                beginParallel().
                push(TweenEngine.Tween.to(_tweenObject, TweenEngine.TweenAccesors.SCALE, 1.5f).target(1.5f, 1.5f).ease(TweenEngine.TweenEquations.easeOutBack)).push(TweenEngine.Tween.to(_tweenObject, 5, 1.5f).target(1f).ease(TweenEngine.TweenEquations.easeNone)).
                end().
                beginParallel().
                push(TweenEngine.Tween.to(_tweenObject, TweenEngine.TweenAccesors.POSITION, 1f).target(target.X, target.Y).ease(TweenEngine.TweenEquations.easeInSine)).push(TweenEngine.Tween.to(_tweenObject, TweenEngine.TweenAccesors.SCALE, 1f).target(scale, scale).ease(TweenEngine.TweenEquations.easeInSine))
                .
                end().
                start(tweenManager);
        }

        /// <summary>
        /// Starts from the object's current state: it grows to scale 1 over 1 second, then for 0.75
        /// seconds moves to target while accessor 5 falls to 0.
        /// </summary>
        public void Update_Point(TweenAccesors.TweenTexture2D _tweenObject, Vector2 target)
        {
            TweenEngine.Timeline.createSequence().
                push(TweenEngine.Tween.to(_tweenObject, TweenEngine.TweenAccesors.SCALE, 1f).target(1f, 1f).ease(TweenEngine.TweenEquations.easeOutBack)).
                beginParallel().
                push(TweenEngine.Tween.to(_tweenObject, TweenEngine.TweenAccesors.POSITION, 0.75f).target(target.X, target.Y).ease(TweenEngine.TweenEquations.easeInSine)).push(TweenEngine.Tween.to(_tweenObject, 5, 0.75f).target(0).ease(TweenEngine.TweenEquations.easeInSine))
                .
                end().
                start(tweenManager);
        }

        /// <summary>
        /// Same as the Vector2 overload above, except that the easing is passed in instead of taken
        /// from the object.
        /// </summary>
        public void UpdateTween(TweenAccesors.TweenTexture2D _tweenObject, int _accessor, float duration, Vector2 _targetPosition, TweenEngine.TweenEquation _equation)
        {
            var tween = (TweenEngine.Tween.to(_tweenObject, _accessor, duration)
            .ease(_equation)
            .target(_targetPosition.X, _targetPosition.Y));
            tween.start(tweenManager);
        }

        /// <summary>
        /// Starts at scale 0.5. For a rotate block, scale swings to 0.3 and back, one second each
        /// way, repeated 100 times. Otherwise it moves to target in 1 second while shrinking to 0.1
        /// over 2 seconds, and each of the 100 repeats starts again from the starting values.
        /// </summary>
        public void UpdateHand(TweenAccesors.TweenTexture2D _tweenObject, Vector2 target, bool isRotateBolck = false)
        {
            _tweenObject.setScale(0.5f, 0.5f);
            if (isRotateBolck)
            {
                var tween = (TweenEngine.Tween.to(_tweenObject, TweenEngine.TweenAccesors.SCALE, 1f)
                .target(0.3f, 0.3f)
                .ease(TweenEngine.TweenEquations.easeNone)).Delay(0f).repeatYoyo(100, 0f);
                tween.start(tweenManager);
            }
            else
            {

                TweenEngine.Timeline.createParallel().
               beginParallel().
               push(TweenEngine.Tween.to(_tweenObject, TweenEngine.TweenAccesors.POSITION, 1f).target(target.X, target.Y).ease(TweenEngine.TweenEquations.easeNone)).push(TweenEngine.Tween.to(_tweenObject, TweenEngine.TweenAccesors.SCALE, 2f).target(0.1f, 0.1f).ease(TweenEngine.TweenEquations.easeNone)).
               end().Delay(0f).repeat(100, 0f)
               .
               start(tweenManager);
            }
        }
        protected override void UnloadContent()
        {
            base.UnloadContent();
        }

        /// <summary>
        /// True when the stored gesture lands in _backButton, under the edge rules of the Rectangle
        /// overload of checkPoints.
        /// </summary>
        public bool IsClickBackKey(Rectangle _backButton)
        {
            if (checkPoints(_backButton))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// switching to new screen
        /// </summary>
        public void setCurrentScreen(GameScreen ScreenInstance, bool isPreviousScreenFaded = false, bool isWordListAlwaysUpdates = false)
        {
            const bool bitFlag = true;

            // When isPreviousScreenFaded is true, the screen now showing becomes the backdrop
            // under the new one; otherwise any backdrop is dropped.
            if (isPreviousScreenFaded == true && isPreviousScreenFaded == bitFlag)
            {
                fadedGameScreen = drawableGameScreen;
            }
            else
            {
                fadedGameScreen = null;
            }

            // On a screen's first appearance only, it is added to the list, given this manager,
            // loaded, and then initialised, in that order, so Initialize can use loaded assets.
            // Later switches to the same screen skip all four steps.
            if (!gameScreens.Contains(ScreenInstance))
            {
                gameScreens.Add(ScreenInstance);

                ScreenInstance.screenManager = this;
                ScreenInstance.LoadContent();
                updateableGameScreen = ScreenInstance;
                updateableGameScreen.Initialize();
            }

            // Every switch, first or not, reinitialises the screen, recomputes its ad rectangle
            // and sends its top and bottom ad flags to AdManager. A new screen therefore gets both
            // Initialize and ReInitialize in the same call.
            updateableGameScreen = ScreenInstance;
            drawableGameScreen = updateableGameScreen;
            updateableGameScreen.myGestureType = drawableGameScreen.myGestureType;
            updateableGameScreen.ReInitialize();
            updateableGameScreen.SetAdRectangle();
            // Raised on every switch; this class only ever sets it to true.
            isScreenChange = true;
            UpdateAds(updateableGameScreen.isTopAddAvailable, updateableGameScreen.isBottomAddAvailable);
        }

        /// <summary>
        /// Closes an overlay by making the backdrop the current screen again and redoing its ad
        /// setup; with no backdrop it does nothing. Unlike setCurrentScreen, it does not
        /// reinitialise the restored screen.
        /// </summary>
        public void swapScreen()
        {
            if (fadedGameScreen != null)
            {

                updateableGameScreen = fadedGameScreen;
                updateableGameScreen.SetAdRectangle();
                updateableGameScreen.myGestureType = fadedGameScreen.myGestureType;
                drawableGameScreen = updateableGameScreen;

                fadedGameScreen = null;
                isScreenChange = true;
                UpdateAds(updateableGameScreen.isTopAddAvailable, updateableGameScreen.isBottomAddAvailable);
            }
        }

        public void UpdateAds(bool isTopadd, bool isBottomAd)
        {
            _ads.UpdateAds(isTopadd, isBottomAd);
        }

        public bool checkPoints(Rectangle rectangleName)
        {
            // Taps are in screen pixels. They are turned into canvas units through the camera
            // before testing against layout rectangles. Uses the last gesture stored in gesture.
            Vector2 final_pos = _camera.ScreenToWorld(gesture.Position);
            // Convert.ToInt32 rounds to the nearest integer, ties to even. Rectangle.Contains
            // includes the left and top edges but not the right and bottom. For a rectangle at
            // (10, 10) sized 20, a tap at x 9.6 rounds to 10 and hits, while x 30 misses.
            if (rectangleName.Contains(Convert.ToInt32(final_pos.X), Convert.ToInt32(final_pos.Y)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses strict comparisons on both axes, so a tap exactly on any edge misses. With
        /// vectorName (10, 10) and size 20, x values of 10 and 30 fail, while 10.5 passes.
        /// </summary>
        public bool checkPoints(Vector2 vectorName, int assets_Width, int assets_height)
        {
            Vector2 final_pos = _camera.ScreenToWorld(gesture.Position);
            if (((final_pos.X > vectorName.X) && (final_pos.X < (vectorName.X + assets_Width))))
            {
                if (((final_pos.Y > vectorName.Y) && (final_pos.Y < (vectorName.Y + assets_height))))
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Tests the position passed in instead of the stored gesture, using float coordinates with
        /// no rounding.
        /// </summary>
        public bool checkPoints(Rectangle rectangleName, Vector2 tappingPos)
        {
            Vector2 ps = _camera.ScreenToWorld(tappingPos);
            if (rectangleName.Contains(ps.X,ps.Y))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Scratch value reused by Rectangle. Because Rectangle is a struct, each return hands the
        /// caller a copy, so callers never share this field.
        /// </summary>
        private static Rectangle rect = new Rectangle(0, 0, 0, 0);
        public static Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
            return rect;
        }

        /// <summary>
        /// Darkens the viewport with black at fading_percentage out of 100; for example, 50 gives
        /// half opacity. It begins its own batch without the camera matrix, so fadedRect in device
        /// pixels covers the whole viewport.
        /// </summary>
        public void fade(float fading_percentage)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(blank, fadedRect, Color.Black * (fading_percentage / 100f));
            spriteBatch.End();
        }

        /// <summary>
        /// A tap is checked against the banner only when the current screen has a server ad and the
        /// stored gesture hits adProviderRectangle. The method then returns true as handled even if
        /// there is no URL or no app to open it. It returns false only if opening throws.
        /// </summary>
        public bool isClickOnAdd()
        {
            if (updateableGameScreen.isServerAddAvailable)
            {
                if (checkPoints(adProviderRectangle))
                {
                    try
                    {
                        if (_bannerAd.CLickURL != null && _bannerAd.CLickURL!="")
                        {
                            Android.Net.Uri uri = Android.Net.Uri.Parse(_bannerAd.CLickURL);
                            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
                            // Starting an intent that no activity can handle throws on Android, so
                            // the URL opens only when some app can handle it.
                            if (Activity1._instance.PackageManager.QueryIntentActivities(intent, 0).Count > 0)
                            {
                                Activity1._instance.StartActivity(intent);
                            }
                        }

                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }           
            }
            return false;

        }

        public void onBackKey()
        {
            // Back on the main page asks to exit. On other normal pages it opens the message box
            // over the page; with an overlay open it closes it, and a rewarded video popup counts
            // as closed without reward, the moves offer as closed by its button. The level page and
            // game summary handle back themselves, and the splash ignores it.
            if(updateableGameScreen == MainPage.Instance)
            {
                ShowExitDialog();               
            }
            else if (updateableGameScreen != LevelPage.Instance && updateableGameScreen != SplashScreen.Instance && Toy_Blast.GamePlay.isGameSummaryPage==false)
            {
                // With no backdrop the screen is a normal page, so the message box opens over it
                // and the page stays drawn underneath.
                if (fadedGameScreen == null)
                {
                    setCurrentScreen(MessageBox.Instance, true);
                }
                else if (updateableGameScreen == RewardVideoPopUp.Instance)
                {
                    Toy_Blast.GamePlay.Instance.UserClosedVideoWithoutReward();
                }
                else if (updateableGameScreen == Toy_Blast.BuyScreen.Instance)
                {
                    // Closing the buy screen clears its flag and lets gameplay continue before the
                    // page underneath is restored.
                    Toy_Blast.BuyScreen.isBuyScreen = false;
                    Toy_Blast.GamePlay.Instance.canGoFurther = true;
                    swapScreen();
                }
                else
                {
                    swapScreen();
                }

            }
            else
            {
                if (updateableGameScreen == LevelPage.Instance)
                {
                    LevelPage.Instance.onBackKey();
                }
                else if (Toy_Blast.GamePlay.isGameSummaryPage == true)
                {
                    // The summary flag is cleared first, because while it is true the back key
                    // never reaches the normal-page branch.
                    Toy_Blast.GamePlay.isGameSummaryPage = false;
                    setCurrentScreen(LevelPage.Instance);
                }
            }
        }

        /// <summary>
        /// Yes moves the app's task to the background rather than finishing it; No calls
        /// Do_full_screen on the activity. Android dialogs must be shown on the UI thread, so only
        /// Show is posted there.
        /// </summary>
        private void ShowExitDialog()
        {
            Android.App.AlertDialog.Builder alert = new Android.App.AlertDialog.Builder(Activity1._instance);
            alert.SetTitle("Do you want to exit ?");
            alert.SetPositiveButton("Yes", (senderAlert, args) =>
            {
                Microsoft.Xna.Framework.Game.Activity.MoveTaskToBack(true);
            });
            alert.SetNegativeButton("No", (senderAlert, args) =>
            {
                Do_full_screen();
            });
            alert.SetOnCancelListener(_activiy);
            _activiy.RunOnUiThread(() =>
            {
                alert.Show();               
            });
        }

        /// <summary>
        /// Only raises a flag; t_Elapsed performs the load on the timer thread within about a
        /// second.
        /// </summary>
        internal void RequestInterstitial()
        {
            requestInterstitial = true;
        }

        public void Do_full_screen()
        {
            _activiy.Do_full_screen();
        }

        public static bool isScreenChange;

        public Texture2D _num_font
        {
            get;
            set;
        }

        public static int GameVersion;
        public static bool isNewVersionAvailable;


        public static float _backgoundScale = 0;
        public Activity1 _activiy;
        /// <summary>
        /// The one-second ad timer, created once in Initialize.
        /// </summary>
        private System.Timers.Timer t;
        /// <summary>
        /// Seconds counted since the last banner request, from 0 to 120.
        /// </summary>
        private int bannerAdCount;
        public AdRequest _bannerAd;
        public Coin _coin_reward;
        public Texture2D coin_back;
        public AdManager _ads;
        public static ScreenManager _instance;
        public bool showInterstitial;
        public MyCamera.Camera2D _camera;
        /// <summary>
        /// Set to ask t_Elapsed for a rewarded-video load; cleared when the request is served.
        /// </summary>
        public bool can_load_reward_video;
        public Spine.SkeletonMeshRenderer skeletonRenderer;
        public Rectangle[] _num_rect = new Rectangle[10];
        /// <summary>
        /// Chooses what a rewarded video pays: true for 10 coins, false for extra moves.
        /// ShowInterStitialAd sets it, and CloseVideo clears it after a coins video.
        /// </summary>
        public static bool free_coins;
        public bool requestInterstitial;
        /// <summary>
        /// Over the video popup the rewarded video plays, its reward going by free_coins; elsewhere
        /// a loaded interstitial shows, which gives nothing, and the next one is asked for.
        /// </summary>
        internal void ShowInterStitialAd(bool isFreeCoins = false)
        {
            free_coins = isFreeCoins;
            if (updateableGameScreen == RewardVideoPopUp.Instance)
            {
                // Cleared before the video plays, so CloseVideo treats the close as unrewarded
                // unless the flag is set during the video.
                Toy_Blast.GamePlay.is_user_rewarded = false;
                ShowRewardedVideo();
            }
            else if (Is_Interstitial_Loaded())
            {
                // After an interstitial is shown, the next one is requested so another can be
                // ready later.
                ShowInterstitialAd(Toy_Blast.GamePlay.levelNumber);
                RequestInterstitial();
            }
        }
    }
}
