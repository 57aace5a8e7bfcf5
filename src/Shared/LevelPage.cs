/*
 * Shows the level map for one episode of up to 100 levels, lets the player scroll it, pick an
 * unlocked level and start it with chosen powers. ReInitialize, and ReInitializeNew when an
 * episode arrow is tapped, turn MainPage.LevelNumber into an episode and a 1-based level within
 * it. They then set the scroll offset CurrentYCord so that level is in view, and start a
 * one-second tween that walks the player icon from the previous level to the current one. Each
 * Update reads gestures in updateLevel, resolves a remembered tap in checkTapping, and opens the
 * goal overlay through Call_Play_Screen once the icon has landed or an unlocked level is tapped.
 * Draw adds CurrentYCord to every map Y, so all positions from the orientation-specific table
 * scroll together, and the overlay's play button spends selected powers and hands the global level
 * number to GamePlay.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;
using Penguin_Rescue;
using TweenEngine;
using Toy_Blast;
using SpineAnimation = Penguin_Rescue.SpineAnimation;

namespace Shared
{
    /// <summary>
    /// A single instance serves every visit. Every map coordinate comes from _levelPositions, which
    /// UpdateConfiguration must fill before ReInitialize, Draw or checkTapping index into it.
    /// </summary>
    sealed class LevelPage : GameScreen
    {
        /// <summary>
        /// Vertical scroll offset added to every map Y. At 0 the bottom of the map is shown, and
        /// larger values push the map down to reveal higher levels. Dragging keeps it between 0 and
        /// the value that puts the episode's last level at screen Y 280.
        /// </summary>
        float CurrentYCord=0;
        Texture2D lockImage;
        Texture2D unlockImage;
        /// <summary>
        /// Screen point of the tap kept for checkTapping, which runs later in the same Update.
        /// </summary>
        Vector2 tappingPosition;
        /// <summary>
        /// Set by a map tap in updateLevel and consumed by checkTapping. It is cleared whenever the
        /// overlay opens or closes, so an old tap cannot select a level afterwards.
        /// </summary>
        bool isTap = false;
        /// <summary>
        /// Copy of actualLevel, used only to index the position table when the scroll offset is
        /// computed.
        /// </summary>
        int tempLevelNumber;
        /// <summary>
        /// Animation for the free-reward widget at the top right; Update repositions it every frame
        /// relative to the right edge.
        /// </summary>
        SpineAnimation _video_ad;
        int episode_number = 0;
        /// <summary>
        /// Level within the current episode, 1-based, after MainPage.LevelNumber has been reduced
        /// modulo 100 and clamped to Max_Level. Draw indexes _levelPositions with actualLevel - 1
        /// for the player marker and icon, so it must stay between 1 and the table size.
        /// </summary>
        public static int actualLevel = 0;

        /// <summary>
        /// End point of the icon tween. Draw and Update compare _icon_move.Location to it with
        /// exact equality to tell whether the walk has finished, so both ends are built from the
        /// same expression.
        /// </summary>
        Vector2 iconFinal;
        /// <summary>
        /// Drives the player icon between two level slots. _tweenObject drives the overlay: its Y
        /// is the slide offset and its X is added to several overlay scales.
        /// </summary>
        TweenAccesors.TweenObject _icon_move;
        TweenAccesors.TweenObject _tweenObject;
        /// <summary>
        /// Set to true when the play button starts a level from this screen.
        /// </summary>
        internal static bool camefromLevelPage;
        /// <summary>
        /// 1 shows the player marker and icon, 0 hides them. ReInitializeNew sets 0 when the
        /// episode on screen does not hold MainPage.LevelNumber.
        /// </summary>
        float icon_transparency;

        /// <summary>
        /// Eight background tiles, drawn stacked from the bottom of the map upwards.
        /// </summary>
        public Texture2D[] _mapBackground = new Texture2D[8];
        /// <summary>
        /// Shared texture slots. The indexes read here are 0, 2, 3, 4 to 8 (the marker animation),
        /// 9, 10, 11, 13 and 14, so those slots need textures before LoadContent and Draw use them.
        /// </summary>
        public Texture2D[] _textures = new Texture2D[15];

        /// <summary>
        /// Map coordinates of each level slot, index 0 for level 1 of the episode. Y decreases
        /// upwards, so higher levels have more negative Y and need a larger CurrentYCord to come
        /// into view.
        /// </summary>
        List<Vector2> _levelPositions = new List<Vector2>();
        /// <summary>
        /// Three parallel arrays indexed 0 to 2, one entry per power: remaining count, chosen for
        /// the next start, and unlocked.
        /// </summary>
        public int[] _power_count = new int[3];
        public bool[] selected_power = new bool[3];
        public bool[] is_active_power = new bool[3];

        /// <summary>
        /// Number of levels in the episode on screen, taken from Max_Level_per_episode. Draw shows
        /// this many slots, and the drag limit uses the position of the last of them.
        /// </summary>
        int Max_Level = 100;
        Color _bak_goal = new Color(54, 23, 15);
        /// <summary>
        /// Seven episodes, 630 levels in all. ReInitialize walks the running total to find the
        /// episode holding a level; for example, 630 falls in the last one (600 &lt; 630 ≤ 630),
        /// and any level above 630 is put there too.
        /// </summary>
        int[] Max_Level_per_episode = new int[7] { 100, 100, 100, 100, 100, 100, 30 };

        /// <summary>
        /// Base size of a level's tap box; checkTapping enlarges it to 48 by 55.
        /// </summary>
        int button_height = 35, button_width = 35;

        /// <summary>
        /// Private, so the screen is reached only through Instance. The three flags inherited from
        /// GameScreen are all switched off for this screen.
        /// </summary>
        LevelPage():base()
        {
            this.isTopAddAvailable = false;
            this.isBottomAddAvailable = false;
            this.isServerAddAvailable = false;
        }

        /// <summary>
        /// Backing field for Instance.
        /// </summary>
        static LevelPage levelPage;

        /// <summary>
        /// Created on first access and then reused, so the episode, scroll and power arrays persist
        /// between visits.
        /// </summary>
        public static LevelPage Instance
        {
            get
            {
                if (levelPage == null)
                {
                    levelPage = new LevelPage();
                }
                return levelPage;
            }
        }

        /// <summary>
        /// Creates both tween objects before UpdateConfiguration, which fills _levelPositions for
        /// the current orientation; ReInitialize later indexes that table. It also builds the
        /// reward-widget animation for this screen and a second one stored on GamePlay.Instance.
        /// </summary>
        public override void Initialize()
        {
            _tweenObject = new TweenAccesors.TweenObject();
            _icon_move = new TweenAccesors.TweenObject();
            this.UpdateConfiguration();
            _video_ad = new SpineAnimation(new Vector2(0, 0), "lihe", 0, 0, true);
            Toy_Blast.GamePlay.Instance._video_ad = new SpineAnimation(new Vector2(0, 0), "lihe2", 0, 0, true);
            base.Initialize();
        }

        Texture2D textIcon;
        float rotation = 0;
        /// <summary>
        /// True while the goal overlay is open. It blocks map taps, episode arrows and dragging,
        /// and it enables the play-button pulse in Update.
        /// </summary>
        public bool isPlayScreen = false;
        /// <summary>
        /// Portrait table of exactly 100 positions on a 480-pixel-wide map. Y runs from about 585
        /// at level 1 to about -2741 near the top, which is why the scroll offset grows into the
        /// thousands.
        /// </summary>
        private void AddLevelPositions()
        {
            // Cleared first, so a change of orientation replaces the table instead of appending to
            // it.
            _levelPositions.Clear();
            _levelPositions.Add(new Vector2(76.69526f, 584.8538f));
            _levelPositions.Add(new Vector2(159.2112f, 558.8528f));
            _levelPositions.Add(new Vector2(243.9844f, 576.8459f));
            _levelPositions.Add(new Vector2(335.0946f, 591.8362f));
            _levelPositions.Add(new Vector2(419.9854f, 557.8518f));
            _levelPositions.Add(new Vector2(441.9331f, 487.8567f));
            _levelPositions.Add(new Vector2(375.6928f, 423.843f));
            _levelPositions.Add(new Vector2(299.9854f, 408.8636f));
            _levelPositions.Add(new Vector2(220.9527f, 407.8854f));
            _levelPositions.Add(new Vector2(147.7913f, 393.8382f));
            _levelPositions.Add(new Vector2(99.99023f, 337.695f));
            _levelPositions.Add(new Vector2(166.9426f, 203.7482f));
            _levelPositions.Add(new Vector2(258.9844f, 204.0298f));
            _levelPositions.Add(new Vector2(341.9824f, 205.824f));
            _levelPositions.Add(new Vector2(417.2021f, 155.8499f));
            _levelPositions.Add(new Vector2(307.9681f, 60.04166f));
            _levelPositions.Add(new Vector2(223.9893f, 58.63058f));
            _levelPositions.Add(new Vector2(139.4824f, 48.05435f));
            _levelPositions.Add(new Vector2(84.99023f, 6.887756f));
            _levelPositions.Add(new Vector2(96.9873f, -62.94574f));
            _levelPositions.Add(new Vector2(179.9446f, -66.9603f));
            _levelPositions.Add(new Vector2(264.9902f, -51.44516f));
            _levelPositions.Add(new Vector2(332.9883f, -88.41736f));
            _levelPositions.Add(new Vector2(322.9761f, -148.9427f));
            _levelPositions.Add(new Vector2(237.9191f, -216.9359f));
            _levelPositions.Add(new Vector2(146.9824f, -292.9452f));
            _levelPositions.Add(new Vector2(86.00379f, -326.954f));
            _levelPositions.Add(new Vector2(44.55125f, -396.5161f));
            _levelPositions.Add(new Vector2(68.30254f, -488.261f));
            _levelPositions.Add(new Vector2(192.1253f, -486.9393f));
            _levelPositions.Add(new Vector2(293.9573f, -457.9354f));
            _levelPositions.Add(new Vector2(401.9824f, -473.5083f));
            _levelPositions.Add(new Vector2(390.6921f, -554.9325f));
            _levelPositions.Add(new Vector2(305.9766f, -573.9266f));
            _levelPositions.Add(new Vector2(241.9922f, -620.5027f));
            _levelPositions.Add(new Vector2(304.9025f, -693.9218f));
            _levelPositions.Add(new Vector2(400.073f, -757.1372f));
            _levelPositions.Add(new Vector2(434.9128f, -828.1577f));
            _levelPositions.Add(new Vector2(434.9854f, -893.1479f));
            _levelPositions.Add(new Vector2(373.9746f, -933.0374f));
            _levelPositions.Add(new Vector2(288.6632f, -919.1489f));
            _levelPositions.Add(new Vector2(222.6618f, -875.1548f));
            _levelPositions.Add(new Vector2(152.9956f, -849.1538f));
            _levelPositions.Add(new Vector2(96.97998f, -892.147f));
            _levelPositions.Add(new Vector2(113.9941f, -961.4618f));
            _levelPositions.Add(new Vector2(120.2854f, -1032.137f));
            _levelPositions.Add(new Vector2(96.9873f, -1102.094f));
            _levelPositions.Add(new Vector2(235.9863f, -1078.94f));
            _levelPositions.Add(new Vector2(338.9795f, -1101.932f));
            _levelPositions.Add(new Vector2(304.9535f, -1177.932f));
            _levelPositions.Add(new Vector2(222.9932f, -1218.427f));
            _levelPositions.Add(new Vector2(170.9912f, -1269.962f));
            _levelPositions.Add(new Vector2(243.4863f, -1310.916f));
            _levelPositions.Add(new Vector2(322.9834f, -1314.745f));
            _levelPositions.Add(new Vector2(404.9854f, -1340.277f));
            _levelPositions.Add(new Vector2(441.9353f, -1404.91f));
            _levelPositions.Add(new Vector2(389.0042f, -1459.905f));
            _levelPositions.Add(new Vector2(305.9766f, -1454.928f));
            _levelPositions.Add(new Vector2(237.4731f, -1383.914f));
            _levelPositions.Add(new Vector2(137.7418f, -1394.925f));
            _levelPositions.Add(new Vector2(61.22871f, -1457.893f));
            _levelPositions.Add(new Vector2(110.9839f, -1517.903f));
            _levelPositions.Add(new Vector2(185.77f, -1567.903f));
            _levelPositions.Add(new Vector2(213.9844f, -1659.228f));
            _levelPositions.Add(new Vector2(147.9932f, -1701.581f));
            _levelPositions.Add(new Vector2(79.48053f, -1760.896f));
            _levelPositions.Add(new Vector2(54.99023f, -1826.868f));
            _levelPositions.Add(new Vector2(123.9844f, -1860.896f));
            _levelPositions.Add(new Vector2(217.9834f, -1845.906f));
            _levelPositions.Add(new Vector2(311.9824f, -1819.404f));
            _levelPositions.Add(new Vector2(404.9854f, -1804.927f));
            _levelPositions.Add(new Vector2(438.9844f, -1885.821f));
            _levelPositions.Add(new Vector2(395.3775f, -1948.909f));
            _levelPositions.Add(new Vector2(310.9863f, -1958.108f));
            _levelPositions.Add(new Vector2(223.2683f, -1955.891f));
            _levelPositions.Add(new Vector2(118.0683f, -1979.89f));
            _levelPositions.Add(new Vector2(74.28071f, -2046.907f));
            _levelPositions.Add(new Vector2(128.4961f, -2107.893f));
            _levelPositions.Add(new Vector2(212.2831f, -2135.364f));
            _levelPositions.Add(new Vector2(304.9805f, -2147.473f));
            _levelPositions.Add(new Vector2(394.9962f, -2147.473f));
            _levelPositions.Add(new Vector2(441.0435f, -2194.47f));
            _levelPositions.Add(new Vector2(449.888f, -2282.458f));
            _levelPositions.Add(new Vector2(389.48f, -2338.464f));
            _levelPositions.Add(new Vector2(322.9761f, -2373.474f));
            _levelPositions.Add(new Vector2(273.9844f, -2335.482f));
            _levelPositions.Add(new Vector2(222.9932f, -2293.469f));
            _levelPositions.Add(new Vector2(147.9932f, -2280.222f));
            _levelPositions.Add(new Vector2(85.1796f, -2318.28f));
            _levelPositions.Add(new Vector2(87.99316f, -2383.392f));
            _levelPositions.Add(new Vector2(143.9941f, -2420.123f));
            _levelPositions.Add(new Vector2(193.9893f, -2479.428f));
            _levelPositions.Add(new Vector2(111.9518f, -2571.437f));
            _levelPositions.Add(new Vector2(67.9834f, -2626.452f));
            _levelPositions.Add(new Vector2(85.61494f, -2696.44f));
            _levelPositions.Add(new Vector2(152.9956f, -2740.935f));
            _levelPositions.Add(new Vector2(219.9902f, -2710.075f));
            _levelPositions.Add(new Vector2(279.9902f, -2666.654f));
            _levelPositions.Add(new Vector2(359.48f, -2652.446f));
            _levelPositions.Add(new Vector2(424.4897f, -2685.954f));
        }

        /// <summary>
        /// Runs each time the screen is shown and fixes the episode, the level within it, the
        /// scroll and the icon walk. Order matters here: EnablePowers runs before actualLevel is
        /// reduced, so it sees the raw MainPage.LevelNumber.
        /// </summary>
        public override void ReInitialize()
        {
            // Only taps and vertical drags are reported to updateLevel.
            myGestureType = GestureType.Tap | GestureType.VerticalDrag;
            icon_transparency = 1f;
            actualLevel = MainPage.LevelNumber;
            // A reward video may load and an interstitial is requested on every visit to the map.
            screenManager.can_load_reward_video = true;
            screenManager.RequestInterstitial();
            EnablePowers();
            // Clears selections left from the last start. The play button decrements the counts
            // but leaves the flags set, so this reset is what clears them.
            for (int i = 0; i < selected_power.Length; i++)
            {
                selected_power[i] = false;
            }
            int total = 0;
            current_episode = 0;
            bool episodeFound = false;
            // Finds the first episode whose running total reaches the level. For example, 250
            // passes 100 and 200 and stops at 300, giving episode 2; 200 stops at 200, giving
            // episode 1.
            for (int i = 0; i < Max_Level_per_episode.Length; i++)
            {
                total += Max_Level_per_episode[i];
                if (actualLevel <= total)
                {
                    current_episode = i;
                    episodeFound = true;
                    break;
                }
            }
            // Levels beyond 630 stay in the last episode and are clamped further down.
            if(!episodeFound)
            {
                current_episode = Max_Level_per_episode.Length - 1;
            }
            Max_Level = Max_Level_per_episode[current_episode];

            // Maps the global level to 1..100 inside its episode: 250 becomes 50, while multiples
            // of 100 become 100 rather than 0, which keeps actualLevel - 1 a valid index. A
            // LevelNumber of 0 also takes this branch and becomes 100 in episode 0.
            if (actualLevel % 100 == 0)
            {
                actualLevel = 100;
            }
            else
            {
                actualLevel %= 100;
            }
            // Only the 30-level episode can exceed its size here; for example, 640 gives 40, which
            // is clamped to 30.
            if (actualLevel > Max_Level)
            {
                actualLevel = Max_Level;
            }
            isTap = false;
            CurrentYCord = 0;
            tempLevelNumber = actualLevel;
            is_first_time = true;
            // Scrolls so the level sits at screen Y 280. Level 50 in portrait has Y -1177.932, so
            // CurrentYCord becomes 1457.932, and -1177.932 + 1457.932 = 280.
            CurrentYCord = 280 - _levelPositions[tempLevelNumber - 1].Y;
            _scale_button = 0.75f;
            up = true;
            // The first eleven portrait levels already lie near the bottom, so the map is left
            // almost unscrolled.
            if (actualLevel < 12 && screenManager.screen_orientation == ScreenManager.Orientation.Portrait)
            {
                CurrentYCord = 10;
            }

            Vector2 start;
            // Level 1 has no previous slot, so start and end coincide and the icon counts as
            // arrived at once.
            if (actualLevel == 1)
            {
                start = _levelPositions[actualLevel - 1] + new Vector2(3, CurrentYCord - 70);
                iconFinal = _levelPositions[actualLevel - 1] + new Vector2(3, CurrentYCord - 70);
            }
            else
            {
                // The +3 and -70 offsets must be identical in both points, because Update and Draw
                // compare the tween location to iconFinal exactly.
                iconFinal = _levelPositions[actualLevel - 1] + new Vector2(3, CurrentYCord - 70);
                start = _levelPositions[actualLevel - 2] + new Vector2(3, CurrentYCord - 70);
            }
            // Sets the same two flags on GamePlay and GameSummary that ReInitializeNew sets.
            Toy_Blast.GamePlay.isGameSummaryPage = false;
            GameSummary.isLevelComplete = true;
            // Stops any walk still running from an earlier visit before restarting the icon from
            // start.
            screenManager.tweenManager.killTarget(_icon_move);
            _icon_move.Equation = TweenEquations.easeNone;
            _icon_move.Location = start;
            // Moves the icon over one second with linear easing. Update opens the overlay once it
            // lands.
            screenManager.UpdateTween(_icon_move, (int)TweenMemberType.Location_XY, 1f, iconFinal);

            // Scales the profile picture so its longer side is 60 pixels; for example, 120x80
            // gives 0.5. With no picture, the blank texture is drawn at scale 0, so nothing shows.
            if (screenManager._activiy.myfacebookvar.profilePicture != null)
            {
                fb_picture = screenManager._activiy.myfacebookvar.profilePicture;
                if (fb_picture.Width > fb_picture.Height)
                {
                    textIconScale = 60f / fb_picture.Width;
                }
                else
                {
                    textIconScale = 60f / fb_picture.Height;
                }
            }
            else
            {
                fb_picture = screenManager.blank;
                textIconScale = 0f;
            }
            base.ReInitialize();
        }

        /// <summary>
        /// Unlocks one power the first time the player's level is exactly 40, 50 or 60 (powers 0, 1
        /// and 2). It reads actualLevel while it still holds the raw MainPage.LevelNumber.
        /// </summary>
        void EnablePowers()
        {
            int index = -1;
            if (actualLevel == 40)
            {
                index = 0;
            }
            else if (actualLevel == 50)
            {
                index = 1;
            }
            else if (actualLevel == 60)
            {
                index = 2;
            }
            if (index != -1)
            {
                // is_active_power stops a second grant of three. Two records are written through
                // MainPage.UpdateDatabaseInfo: one at the power's index and one at 3 + index.
                if (!is_active_power[index])
                {
                    _power_count[index] = 3;
                    is_active_power[index] = true;
                    MainPage.UpdateDatabaseInfo(index, 3, 3, 0);
                    MainPage.UpdateDatabaseInfo(3 + index, 1, 3, 0);
                }
            }
        }

        /// <summary>
        /// Scale for the profile picture, set in ReInitialize.
        /// </summary>
        float textIconScale;
        /// <summary>
        /// Episode on screen, zero-based. Map numbers are current_episode * 100 + slot; for
        /// example, slot 5 in episode 2 is level 205.
        /// </summary>
        int current_episode = 0;
        /// <summary>
        /// Episode bar background; _button is the arrow image, drawn flipped for the next arrow.
        /// </summary>
        Texture2D _title_back;
        Texture2D _button;

        /// <summary>
        /// Loads the lock, unlock, star and episode-bar textures. star is static and shared;
        /// star[0] is drawn for earned stars and star[1] for missing ones.
        /// </summary>
        public override void LoadContent()
        {
            lockImage = LoadAsset<Texture2D>("lock");
            unlockImage = LoadAsset<Texture2D>("unlock");
            star[0] = LoadAsset<Texture2D>("gamePage\\star");
            star[1] = LoadAsset<Texture2D>("gamePage\\star1");
            _title_back = LoadAsset<Texture2D>("LevelPage\\TitleRibbons");
            _button = LoadAsset<Texture2D>("LevelPage\\button");
            // Takes the texture in _textures[9], which is drawn behind the profile picture.
            textIcon = _textures[9];
            // Rebuilds GamePlay's sprite dictionary, which supplies the Rotor, Bomb and
            // Collect_Color_Blast frames drawn in the overlay.
            Load_Files_Per_Mode();
            base.LoadContent();
        }
       
        /// <summary>
        /// Fills GamePlay._sprites from six sprite-sheet plists. Each entry under frames becomes a
        /// SpriteFrame keyed by its name without .png, built from its frame rectangle string and
        /// its rotated flag.
        /// </summary>
        private void Load_Files_Per_Mode()
        {
            // Cleared first, so loading again does not re-add names that are already present.
            Toy_Blast.GamePlay._sprites.Clear();
            SpriteReader.PList framesPlist = new SpriteReader.PList();
            string[] spritesheets = new string[6] { "_images.xml", "animation.xml", "BigTNT.xml", "FrozenCoin.xml", "bubble_animation.xml", "numbers.xml" };
            for (int k = 0; k < spritesheets.Length; k++)
            {
                SpriteReader.PList pList = new SpriteReader.PList();
                pList.Load(spritesheets[k]);
                framesPlist = (SpriteReader.PList)pList["frames"];
                foreach (var output in framesPlist)
                {
                    var name = output.Key;
                    name = name.Replace(".png", "");
                    var outputPlist = (SpriteReader.PList)framesPlist[output.Key];
                    object obj = null;
                    outputPlist.TryGetValue("frame", out obj);
                    var outobj = obj as string;
                    object rotated = null;
                    outputPlist.TryGetValue("rotated", out rotated);
                    // Only frames from bubble_animation.xml get the bubble flag.
                    bool isBubble = spritesheets[k] == "bubble_animation.xml";
                    Toy_Blast.GamePlay._sprites.Add(name, new SpriteReader.SpriteFrame(outobj, (bool)rotated, false, isBubble));
                }
            }
        }
        /// <summary>
        /// Reads one sheet whose entries use the textureRect and textureRotated keys instead of
        /// frame and rotated, and adds them to _sprites without clearing it first.
        /// </summary>
        void LoadNewPlist()
        {
            SpriteReader.PList framesPlist = new SpriteReader.PList();
            string[] spritesheets = new string[1]{"Content\\XML_Files\\480X320_3.xml"};
            for (int k = 0; k < spritesheets.Length; k++)
            {
                SpriteReader.PList pList = new SpriteReader.PList();
                pList.Load(spritesheets[k]);
                framesPlist = (SpriteReader.PList)pList["frames"];
                foreach (var output in framesPlist)
                {
                    var name = output.Key;
                    name = name.Replace(".png", "");
                    var outputPlist = (SpriteReader.PList)framesPlist[output.Key];
                    object obj = null;
                    outputPlist.TryGetValue("textureRect", out obj);
                    var outobj = obj as string;
                    object rotated = null;
                    outputPlist.TryGetValue("textureRotated", out rotated);
                    Toy_Blast.GamePlay._sprites.Add(name, new SpriteReader.SpriteFrame(outobj, (bool)rotated, false, false));
                }
            }
        }
        /// <summary>
        /// Called at start-up and on a change of orientation. It picks the position table, the
        /// play-button Y and the close-button point, then recomputes the level and the scroll.
        /// Unlike ReInitialize, it keeps the stored current_episode rather than deriving a new one.
        /// </summary>
        public override void UpdateConfiguration()
        {
            if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
            {
                AddLevelPositionsForLandScape();
                play_button_y = 415;
                _close_button_position = new Point(525, 40);
            }
            else
            {
                AddLevelPositions();
                play_button_y = 620;
                _close_button_position = new Point(375, 125);
            }
            CurrentYCord = 0;
            actualLevel = MainPage.LevelNumber;
            // In episode 0 the level is only clamped, not reduced; for example, a LevelNumber of
            // 250 becomes 100 there.
            if (current_episode > 0)
            {
                if (actualLevel % 100 == 0)
                {
                    actualLevel = 100;
                }
                else
                {
                    actualLevel %= 100;
                }
            }
            if (actualLevel > Max_Level)
            {
                actualLevel = Max_Level;
            }
            tempLevelNumber = actualLevel;
            // Same placement rule as ReInitialize: the level ends up at screen Y 280.
            CurrentYCord = 280 - _levelPositions[tempLevelNumber - 1].Y;
            if (actualLevel < 12 && screenManager.screen_orientation == ScreenManager.Orientation.Portrait)
            {
                CurrentYCord = 10;
            }
            // When the episode on screen does not hold the player's level, the icon is hidden and
            // the map stays near the bottom, as ReInitializeNew left it.
            if(icon_transparency == 0)
            {
                CurrentYCord = 10;
            }
            base.UpdateConfiguration();
        }

        /// <summary>
        /// Landscape table of 210 positions on an 800-pixel-wide map. Draw uses at most the first
        /// Max_Level entries, while checkTapping scans the whole list.
        /// </summary>
        private void AddLevelPositionsForLandScape()
        {
            _levelPositions.Clear();
            _levelPositions.Add(new Vector2(79.98047f, 160.2295f));
            _levelPositions.Add(new Vector2(207.5819f, 93.55045f));
            _levelPositions.Add(new Vector2(369.9707f, 105.1571f));
            _levelPositions.Add(new Vector2(524.4751f, 130.6436f));
            _levelPositions.Add(new Vector2(674.4751f, 93.64899f));
            _levelPositions.Add(new Vector2(743.9697f, -17.7886f));
            _levelPositions.Add(new Vector2(646.9929f, -139.7467f));
            _levelPositions.Add(new Vector2(472.9736f, -173.6319f));
            _levelPositions.Add(new Vector2(321.1211f, -183.4532f));
            _levelPositions.Add(new Vector2(184.9854f, -226.7437f));
            _levelPositions.Add(new Vector2(187.9883f, -337.6135f));
            _levelPositions.Add(new Vector2(200.0725f, -488.9424f));
            _levelPositions.Add(new Vector2(331.9824f, -521.8818f));
            _levelPositions.Add(new Vector2(460.9619f, -515.8454f));
            _levelPositions.Add(new Vector2(608.96f, -514.5785f));
            _levelPositions.Add(new Vector2(700.0455f, -585.8107f));
            _levelPositions.Add(new Vector2(647.937f, -702.1095f));
            _levelPositions.Add(new Vector2(493.9697f, -752.0708f));
            _levelPositions.Add(new Vector2(332.9834f, -748.4321f));
            _levelPositions.Add(new Vector2(191.9922f, -782.0864f));
            _levelPositions.Add(new Vector2(128.9795f, -877.5869f));
            _levelPositions.Add(new Vector2(211.9873f, -976.3503f));
            _levelPositions.Add(new Vector2(369.9707f, -948.8528f));
            _levelPositions.Add(new Vector2(523.9826f, -961.3699f));
            _levelPositions.Add(new Vector2(575.9766f, -1061.013f));
            _levelPositions.Add(new Vector2(490.9668f, -1133.753f));
            _levelPositions.Add(new Vector2(388.5325f, -1222.237f));
            _levelPositions.Add(new Vector2(302.9785f, -1328.757f));
            _levelPositions.Add(new Vector2(167.1235f, -1377.794f));
            _levelPositions.Add(new Vector2(87.98828f, -1465.787f));
            _levelPositions.Add(new Vector2(57.9834f, -1581.484f));
            _levelPositions.Add(new Vector2(121.4966f, -1684.492f));
            _levelPositions.Add(new Vector2(273.9746f, -1675.785f));
            _levelPositions.Add(new Vector2(444.9707f, -1625.503f));
            _levelPositions.Add(new Vector2(599.4447f, -1611.001f));
            _levelPositions.Add(new Vector2(699.9756f, -1690.498f));
            _levelPositions.Add(new Vector2(604.48f, -1793.491f));
            _levelPositions.Add(new Vector2(468.7681f, -1813.283f));
            _levelPositions.Add(new Vector2(393.9521f, -1900.28f));
            _levelPositions.Add(new Vector2(470.7662f, -2001.662f));
            _levelPositions.Add(new Vector2(601.4771f, -2043.776f));
            _levelPositions.Add(new Vector2(688.9648f, -2144.518f));
            _levelPositions.Add(new Vector2(725.9766f, -2255.524f));
            _levelPositions.Add(new Vector2(700.1027f, -2374.008f));
            _levelPositions.Add(new Vector2(562.4634f, -2412.006f));
            _levelPositions.Add(new Vector2(432.4425f, -2358.012f));
            _levelPositions.Add(new Vector2(325.9766f, -2284.008f));
            _levelPositions.Add(new Vector2(193.4692f, -2287.509f));
            _levelPositions.Add(new Vector2(163.9233f, -2402.159f));
            _levelPositions.Add(new Vector2(219.9707f, -2502.896f));
            _levelPositions.Add(new Vector2(158.9844f, -2606.044f));
            _levelPositions.Add(new Vector2(205.5536f, -2700.06f));
            _levelPositions.Add(new Vector2(342.2411f, -2678.058f));
            _levelPositions.Add(new Vector2(486.4624f, -2638.566f));
            _levelPositions.Add(new Vector2(596.894f, -2713.053f));
            _levelPositions.Add(new Vector2(532.9692f, -2806.843f));
            _levelPositions.Add(new Vector2(408.9288f, -2863.84f));
            _levelPositions.Add(new Vector2(296.8295f, -2934.841f));
            _levelPositions.Add(new Vector2(370.1648f, -3032.244f));
            _levelPositions.Add(new Vector2(517.9688f, -3040.916f));
            _levelPositions.Add(new Vector2(656.0388f, -3077.427f));
            _levelPositions.Add(new Vector2(728.9985f, -3165.42f));
            _levelPositions.Add(new Vector2(685.9619f, -3272.374f));
            _levelPositions.Add(new Vector2(544.9707f, -3286.511f));
            _levelPositions.Add(new Vector2(451.9775f, -3210.067f));
            _levelPositions.Add(new Vector2(341.9678f, -3130.425f));
            _levelPositions.Add(new Vector2(214.9902f, -3183.423f));
            _levelPositions.Add(new Vector2(268.4692f, -3288.195f));
            _levelPositions.Add(new Vector2(379.9805f, -3368.681f));
            _levelPositions.Add(new Vector2(470.9717f, -3460.556f));
            _levelPositions.Add(new Vector2(389.008f, -3557.499f));
            _levelPositions.Add(new Vector2(255.9967f, -3656.58f));
            _levelPositions.Add(new Vector2(162.1087f, -3749.051f));
            _levelPositions.Add(new Vector2(104.9609f, -3845.042f));
            _levelPositions.Add(new Vector2(139.0499f, -3946.043f));
            _levelPositions.Add(new Vector2(270.9717f, -3956.517f));
            _levelPositions.Add(new Vector2(391.9678f, -3922.42f));
            _levelPositions.Add(new Vector2(541.9678f, -3875.164f));
            _levelPositions.Add(new Vector2(690.7177f, -3869.005f));
            _levelPositions.Add(new Vector2(728.994f, -3980.511f));
            _levelPositions.Add(new Vector2(687.9639f, -4086.26f));
            _levelPositions.Add(new Vector2(542.0685f, -4122.499f));
            _levelPositions.Add(new Vector2(398.8594f, -4121.28f));
            _levelPositions.Add(new Vector2(243.9497f, -4122.499f));
            _levelPositions.Add(new Vector2(147.9008f, -4201.087f));
            _levelPositions.Add(new Vector2(152.4092f, -4319.793f));
            _levelPositions.Add(new Vector2(250.5613f, -4388.074f));
            _levelPositions.Add(new Vector2(375.9766f, -4423.069f));
            _levelPositions.Add(new Vector2(507.9146f, -4427.137f));
            _levelPositions.Add(new Vector2(646.564f, -4432.897f));
            _levelPositions.Add(new Vector2(740.9668f, -4509.148f));
            _levelPositions.Add(new Vector2(749.9756f, -4638.49f));
            _levelPositions.Add(new Vector2(676.9775f, -4734.98f));
            _levelPositions.Add(new Vector2(552.0508f, -4800.01f));
            _levelPositions.Add(new Vector2(446.8803f, -4746.829f));
            _levelPositions.Add(new Vector2(352.9785f, -4666.98f));
            _levelPositions.Add(new Vector2(220.6656f, -4662.007f));
            _levelPositions.Add(new Vector2(128.9357f, -4735f));
            _levelPositions.Add(new Vector2(177.0629f, -4843.003f));
            _levelPositions.Add(new Vector2(275.9766f, -4913.506f));
            _levelPositions.Add(new Vector2(315.4907f, -5021.861f));
            _levelPositions.Add(new Vector2(193.4692f, -5127.864f));
            _levelPositions.Add(new Vector2(116.957f, -5207.361f));
            _levelPositions.Add(new Vector2(128.9795f, -5329.378f));
            _levelPositions.Add(new Vector2(240.4907f, -5417.372f));
            _levelPositions.Add(new Vector2(378.9795f, -5365.377f));
            _levelPositions.Add(new Vector2(485.5842f, -5283.39f));
            _levelPositions.Add(new Vector2(624.3157f, -5279.708f));
            _levelPositions.Add(new Vector2(724.0579f, -5374.22f));
            _levelPositions.Add(new Vector2(679.1665f, -5531.374f));
            _levelPositions.Add(new Vector2(528.9624f, -5658.361f));
            _levelPositions.Add(new Vector2(575.9766f, -5864.658f));
            _levelPositions.Add(new Vector2(719.4702f, -5968.732f));
            _levelPositions.Add(new Vector2(650.1921f, -6112.59f));
            _levelPositions.Add(new Vector2(478.9795f, -6081.096f));
            _levelPositions.Add(new Vector2(304.9805f, -6047.555f));
            _levelPositions.Add(new Vector2(149.9444f, -6093.591f));
            _levelPositions.Add(new Vector2(91.86733f, -6223.394f));
            _levelPositions.Add(new Vector2(179.9805f, -6358.047f));
            _levelPositions.Add(new Vector2(332.9834f, -6398.052f));
            _levelPositions.Add(new Vector2(372.8004f, -6532.042f));
            _levelPositions.Add(new Vector2(263.9464f, -6635.36f));
            _levelPositions.Add(new Vector2(128.9795f, -6705.306f));
            _levelPositions.Add(new Vector2(88.98926f, -6835.227f));
            _levelPositions.Add(new Vector2(185.9863f, -6976.7f));
            _levelPositions.Add(new Vector2(357.9834f, -6926.689f));
            _levelPositions.Add(new Vector2(512.3097f, -6849.735f));
            _levelPositions.Add(new Vector2(680.1224f, -6858.396f));
            _levelPositions.Add(new Vector2(739.2113f, -6996.272f));
            _levelPositions.Add(new Vector2(729.0427f, -7163.265f));
            _levelPositions.Add(new Vector2(605.9814f, -7282.9f));
            _levelPositions.Add(new Vector2(450.9766f, -7379.844f));
            _levelPositions.Add(new Vector2(276.2428f, -7429.832f));
            _levelPositions.Add(new Vector2(126.9775f, -7512f));
            _levelPositions.Add(new Vector2(84.41927f, -7646.004f));
            _levelPositions.Add(new Vector2(198.9746f, -7761.99f));
            _levelPositions.Add(new Vector2(397.9058f, -7729.998f));
            _levelPositions.Add(new Vector2(570.9279f, -7707f));
            _levelPositions.Add(new Vector2(697.1584f, -7783.806f));
            _levelPositions.Add(new Vector2(652.9565f, -7932.925f));
            _levelPositions.Add(new Vector2(469.9707f, -7992.937f));
            _levelPositions.Add(new Vector2(323.9746f, -8092.381f));
            _levelPositions.Add(new Vector2(291.9678f, -8393.137f));
            _levelPositions.Add(new Vector2(426.9775f, -8475.139f));
            _levelPositions.Add(new Vector2(617.9688f, -8458.603f));
            _levelPositions.Add(new Vector2(747.9736f, -8542.736f));
            _levelPositions.Add(new Vector2(629.3962f, -8659.235f));
            _levelPositions.Add(new Vector2(492.4661f, -8730.236f));
            _levelPositions.Add(new Vector2(334.9854f, -8661.15f));
            _levelPositions.Add(new Vector2(182.9834f, -8608.346f));
            _levelPositions.Add(new Vector2(83.03157f, -8709.23f));
            _levelPositions.Add(new Vector2(163.4888f, -8812.238f));
            _levelPositions.Add(new Vector2(228.9795f, -8924.166f));
            _levelPositions.Add(new Vector2(296.9727f, -9045.063f));
            _levelPositions.Add(new Vector2(216.9922f, -9186.119f));
            _levelPositions.Add(new Vector2(81.96819f, -9278.119f));
            _levelPositions.Add(new Vector2(161.0282f, -9407.128f));
            _levelPositions.Add(new Vector2(330.0101f, -9358.07f));
            _levelPositions.Add(new Vector2(458.9844f, -9243.093f));
            _levelPositions.Add(new Vector2(629.4767f, -9197.873f));
            _levelPositions.Add(new Vector2(737.9639f, -9311.129f));
            _levelPositions.Add(new Vector2(664.539f, -9459.89f));
            _levelPositions.Add(new Vector2(511.5695f, -9521.882f));
            _levelPositions.Add(new Vector2(410.9863f, -9620.834f));
            _levelPositions.Add(new Vector2(467.9688f, -9751.828f));
            _levelPositions.Add(new Vector2(596.873f, -9838.061f));
            _levelPositions.Add(new Vector2(667.0609f, -9959.157f));
            _levelPositions.Add(new Vector2(682.959f, -10085.16f));
            _levelPositions.Add(new Vector2(643.9697f, -10199.24f));
            _levelPositions.Add(new Vector2(478.9795f, -10213.69f));
            _levelPositions.Add(new Vector2(351.932f, -10160.71f));
            _levelPositions.Add(new Vector2(190.9912f, -10111.46f));
            _levelPositions.Add(new Vector2(110.4858f, -10246.2f));
            _levelPositions.Add(new Vector2(141.9922f, -10387.79f));
            _levelPositions.Add(new Vector2(311.8994f, -10481.79f));
            _levelPositions.Add(new Vector2(151.9775f, -10565.69f));
            _levelPositions.Add(new Vector2(168.4937f, -10714.29f));
            _levelPositions.Add(new Vector2(329.2073f, -10756.87f));
            _levelPositions.Add(new Vector2(484.4849f, -10705.59f));
            _levelPositions.Add(new Vector2(640.9668f, -10757.09f));
            _levelPositions.Add(new Vector2(725.9766f, -10857.58f));
            _levelPositions.Add(new Vector2(749.9756f, -10980.09f));
            _levelPositions.Add(new Vector2(631.958f, -11073.34f));
            _levelPositions.Add(new Vector2(460.9619f, -11075.85f));
            _levelPositions.Add(new Vector2(296.9727f, -11087.84f));
            _levelPositions.Add(new Vector2(163.9762f, -11119.31f));
            _levelPositions.Add(new Vector2(148.9746f, -11241.99f));
            _levelPositions.Add(new Vector2(164.7451f, -11372.73f));
            _levelPositions.Add(new Vector2(160.9863f, -11503.98f));
            _levelPositions.Add(new Vector2(135.9863f, -11639.61f));
            _levelPositions.Add(new Vector2(291.9678f, -11701.66f));
            _levelPositions.Add(new Vector2(431.6207f, -11601.46f));
            _levelPositions.Add(new Vector2(573.9746f, -11575.58f));
            _levelPositions.Add(new Vector2(715.0547f, -11652.58f));
            _levelPositions.Add(new Vector2(691.987f, -11785.58f));
            _levelPositions.Add(new Vector2(547.9423f, -11841.71f));
            _levelPositions.Add(new Vector2(404.7622f, -11865.72f));
            _levelPositions.Add(new Vector2(314.158f, -11939.79f));
            _levelPositions.Add(new Vector2(366.9229f, -12053.38f));
            _levelPositions.Add(new Vector2(416.9678f, -12156.39f));
            _levelPositions.Add(new Vector2(388.9648f, -12268.98f));
            _levelPositions.Add(new Vector2(257.9834f, -12324.37f));
            _levelPositions.Add(new Vector2(122.9736f, -12373.62f));
            _levelPositions.Add(new Vector2(81.48302f, -12494.27f));
            _levelPositions.Add(new Vector2(138.9893f, -12624.76f));
            _levelPositions.Add(new Vector2(250.9766f, -12723.69f));
            _levelPositions.Add(new Vector2(384.5872f, -12657.09f));
            _levelPositions.Add(new Vector2(485.7059f, -12567.7f));
            _levelPositions.Add(new Vector2(655.0495f, -12584.64f));
            _levelPositions.Add(new Vector2(709.4564f, -12713.69f));
        }

        /// <summary>
        /// Frame counter from 0 to 23, advanced in Update.
        /// </summary>
        int animateIndex = 0;
        Texture2D fb_picture;
        /// <summary>
        /// Global level number of the overlay, set by Call_Play_Screen and passed to GamePlay by
        /// the play button.
        /// </summary>
        public int calculateLevel = 0;
        public static Texture2D[] star = new Texture2D[2];
        /// <summary>
        /// Draws, in this order: the background tiles, the animated marker at the player's level,
        /// every level slot, the episode bar, the player icon, the overlay when open, and the coin
        /// and reward widgets. Everything on the map adds CurrentYCord to its Y so it scrolls as
        /// one.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Tiles are square: 480 in portrait, 800 in landscape. The first tile ends at the
            // screen bottom, so it starts at Y 320 in portrait (800 - 480) and -320 in landscape
            // (480 - 800); each next tile is one tile height higher.
            int width = 480;
            int height = 480;
            int startY = 800 - height;
            if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
            {
                width = 800;
                height = 800;
                startY = 480 - height;
            }
            int[] p = new int[8] { 0, 1, 2, 3, 4, 5, 6, 7 };
            for (int i = 0; i < p.Length; i++)
            {
                // height + 1 makes neighbouring tiles overlap by one row.
                spriteBatch.Draw(_mapBackground[p[i]], new Rectangle(0, (int)(startY + CurrentYCord), width, height + 1), Color.White);
                startY -= height;
            }
            // The marker frame is _textures[4 + animateIndex / 5]. animateIndex runs 0 to 23, so
            // this cycles slots 4 to 8, each held for five updates except slot 8, which gets four
            // (20 to 23).
            spriteBatch.Draw(_textures[4 + (animateIndex / 5)], _levelPositions[actualLevel - 1] + new Vector2(0, CurrentYCord), null, Color.White * icon_transparency, 0, new Vector2(_textures[4 + (animateIndex / 5)].Width / 2, _textures[4 + (animateIndex / 5)].Height / 2), 1);

            // The loop index i is the slot within the episode. The local actualLevel hides the
            // static field and holds the global number; for example, episode 2 with i = 4 gives
            // 205.
            for (int i = 0; i < Max_Level; i++)
            {
                int actualLevel = current_episode * 100 + (i + 1);
                // A slot is unlocked when it is not beyond the player's level and shows its number
                // and stars; otherwise it shows the lock image and _textures[11].
                if (actualLevel <= MainPage.LevelNumber)
                {
                    spriteBatch.Draw(unlockImage, _levelPositions[i] + new Vector2(0, CurrentYCord - 10), null, Color.White, 0, new Vector2(unlockImage.Width / 2, unlockImage.Height / 2), 0.65f);
                    string text = "" + actualLevel;
                    // Shifts the text left 5.5 pixels per digit to roughly centre the number on
                    // the slot.
                    spriteBatch.DrawString(gameFont, text, _levelPositions[i] + new Vector2(-(text.Length) * 5.5f, CurrentYCord - 32), Color.Brown, 0, new Vector2(0, 0), 0.475f, SpriteEffects.None, 0);
                    // Star scores are indexed by the global level, so adventure_starList_ needs an
                    // entry for every level shown as unlocked. A score other than 1, 2 or 3 shows
                    // three empty stars.
                    int starScore = MainPage.Instance.adventure_starList_[actualLevel - 1];
                    if (starScore == 1)
                    {
                        spriteBatch.Draw(star[0], _levelPositions[i] + new Vector2(-15, CurrentYCord + 5), null, Color.White, 0, new Vector2(star[0].Width / 2, star[0].Height / 2), 0.17f, SpriteEffects.None, 0);
                        spriteBatch.Draw(star[1], _levelPositions[i] + new Vector2(0, CurrentYCord + 12), null, Color.White, 0, new Vector2(star[1].Width / 2, star[1].Height / 2), 0.17f, SpriteEffects.None, 0);
                        spriteBatch.Draw(star[1], _levelPositions[i] + new Vector2(15, CurrentYCord + 5), null, Color.White, 0, new Vector2(star[1].Width / 2, star[1].Height / 2), 0.17f, SpriteEffects.None, 0);
                    }
                    else if (starScore == 2)
                    {
                        spriteBatch.Draw(star[0], _levelPositions[i] + new Vector2(-15, CurrentYCord + 5), null, Color.White, 0, new Vector2(star[0].Width / 2, star[0].Height / 2), 0.17f, SpriteEffects.None, 0);
                        spriteBatch.Draw(star[0], _levelPositions[i] + new Vector2(0, CurrentYCord + 12), null, Color.White, 0, new Vector2(star[0].Width / 2, star[0].Height / 2), 0.17f, SpriteEffects.None, 0);
                        spriteBatch.Draw(star[1], _levelPositions[i] + new Vector2(15, CurrentYCord + 5), null, Color.White, 0, new Vector2(star[1].Width / 2, star[1].Height / 2), 0.17f, SpriteEffects.None, 0);
                    }
                    else if (starScore == 3)
                    {
                        spriteBatch.Draw(star[0], _levelPositions[i] + new Vector2(-15, CurrentYCord + 5), null, Color.White, 0, new Vector2(star[0].Width / 2, star[0].Height / 2), 0.17f, SpriteEffects.None, 0);
                        spriteBatch.Draw(star[0], _levelPositions[i] + new Vector2(0, CurrentYCord + 12), null, Color.White, 0, new Vector2(star[0].Width / 2, star[0].Height / 2), 0.17f, SpriteEffects.None, 0);
                        spriteBatch.Draw(star[0], _levelPositions[i] + new Vector2(15, CurrentYCord + 5), null, Color.White, 0, new Vector2(star[0].Width / 2, star[0].Height / 2), 0.17f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(star[1], _levelPositions[i] + new Vector2(-15, CurrentYCord + 5), null, Color.White, 0, new Vector2(star[1].Width / 2, star[1].Height / 2), 0.17f, SpriteEffects.None, 0);
                        spriteBatch.Draw(star[1], _levelPositions[i] + new Vector2(0, CurrentYCord + 12), null, Color.White, 0, new Vector2(star[1].Width / 2, star[1].Height / 2), 0.17f, SpriteEffects.None, 0);
                        spriteBatch.Draw(star[1], _levelPositions[i] + new Vector2(15, CurrentYCord + 5), null, Color.White, 0, new Vector2(star[1].Width / 2, star[1].Height / 2), 0.17f, SpriteEffects.None, 0);
                    }
                }
                else
                {
                    spriteBatch.Draw(lockImage, _levelPositions[i] + new Vector2(0, CurrentYCord - 10), null, Color.White, 0, new Vector2(lockImage.Width / 2, lockImage.Height / 2), 0.65f);
                    spriteBatch.Draw(_textures[11], _levelPositions[i] + new Vector2(2, CurrentYCord - 20), null, Color.White, 0, new Vector2(_textures[11].Width / 2, _textures[11].Height / 2), 0.36f);
                }
            }

            // Episode bar at the bottom. The label is centred by measuring it at the same 0.75
            // scale it is drawn with.
            spriteBatch.Draw(_title_back, new Vector2(Device_Width / 2, Device_Height - 50), null, Color.White, 0, new Vector2(_title_back.Width / 2, _title_back.Height / 2), 0.75f);
            spriteBatch.DrawString(gameFont, "Episode " + (current_episode + 1), new Vector2((Device_Width - 0.75f * gameFont.MeasureString("Episode " + (current_episode + 1)).X) / 2, Device_Height - 50 - 18), Color.White, 0, new Vector2(0, 0), 0.75f, SpriteEffects.None, 0);

            // The previous and next arrows appear only when that episode exists. Their tap boxes
            // in updateLevel are centred on the same points, 190 pixels either side of the screen
            // centre.
            if(current_episode > 0)
            {
                spriteBatch.Draw(_button, new Vector2(Device_Width / 2 - 190, Device_Height - 50), null, Color.White, 0, new Vector2(_button.Width / 2, _button.Height / 2), 1f);
            }
            if(current_episode < Max_Level_per_episode.Length - 1)
            {
                spriteBatch.Draw(_button, new Vector2(Device_Width / 2 + 190, Device_Height - 50), null, Color.White, 0, new Vector2(_button.Width / 2, _button.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
            }
            // After the walk, the icon is pinned to the level slot so it follows scrolling. During
            // the walk it follows the tween point; drags are ignored then, so that point stays in
            // step with the map.
            if (_icon_move.Location == iconFinal)
            {
                spriteBatch.Draw(textIcon, _levelPositions[actualLevel - 1] + new Vector2(3, CurrentYCord - 85), null, Color.White * icon_transparency, 0, new Vector2(textIcon.Width / 2, textIcon.Height / 2), 1);
                spriteBatch.Draw(fb_picture, _levelPositions[actualLevel - 1] + new Vector2(3, CurrentYCord - 90), null, Color.White * icon_transparency, 0, new Vector2(fb_picture.Width / 2, fb_picture.Height / 2), textIconScale);
            }
            else
            {
                spriteBatch.Draw(textIcon, _icon_move.Location + new Vector2(0, -15), null, Color.White * icon_transparency, 0, new Vector2(textIcon.Height / 2, textIcon.Height / 2), 1);
                spriteBatch.Draw(fb_picture, _icon_move.Location + new Vector2(-3, -20), null, Color.White * icon_transparency, 0, new Vector2(fb_picture.Width / 2, fb_picture.Height / 2), textIconScale);
            }
            // The overlay is drawn after the map so it covers it, but before the coin and reward
            // widgets, which stay on top.
            if (isPlayScreen)
            {
                Target_Screen_Draw();
            }
            // Coin counter at the top left.
            spriteBatch.Draw(Toy_Blast.GamePlay.Instance._assets[10], new Vector2(10, 10), Color.White);
            spriteBatch.DrawString(gameFont, "" + MainPage.TotalCoins, new Vector2(70, 21), Color.Brown, 0, new Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
            // Reward widget at the top right. updateLevel accepts taps in the box at Device_Width
            // - 112, 5, 90 by 100 only while an ad is available.
            if (screenManager.Is_Any_Vidoe_Ad_Available())
            {
                _video_ad.Draw(gameTime, spriteBatch, screenManager);
                spriteBatch.DrawString(gameFont, "Free", new Vector2(Device_Width - 90, 65), Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gameFont, "Cookies", new Vector2(Device_Width - 105, 88), Color.White, 0, new Vector2(0, 0), 0.45f, SpriteEffects.None, 0);
            }
            base.Draw(gameTime);
        }

        bool up = false;
        float _scale_button;

        /// <summary>
        /// Pulses the play-button scale between 0.75 and 0.85 by 0.01 per update, turning at each
        /// end, so each direction takes about ten updates.
        /// </summary>
        public void UpdateButton()
        {
            if (up)
            {
                if (_scale_button + 0.01f < 0.85f)
                {
                    _scale_button += 0.01f;
                }
                else
                {
                    _scale_button = 0.85f;
                    up = false;
                }
            }
            else
            {
                if (_scale_button - 0.01f > 0.75f)
                {
                    _scale_button -= 0.01f;
                }
                else
                {
                    _scale_button = 0.75f;
                    up = true;
                }
            }
        }
        /// <summary>
        /// Armed by ReInitialize and ReInitializeNew, so Update opens the overlay once after the
        /// icon walk.
        /// </summary>
        bool is_first_time = false;
        /// <summary>
        /// Y of the play button: 620 in portrait, 415 in landscape.
        /// </summary>
        int play_button_y = 0;
        /// <summary>
        /// Top-left of the close button, which is also the origin of its tap box.
        /// </summary>
        Point _close_button_position;
        /// <summary>
        /// Draws the goal overlay over a 70 percent black veil. The header, stars, close button and
        /// play button add the full tween Location. The lower block adds only t, which carries just
        /// its Y, so everything slides down together.
        /// </summary>
        private void Target_Screen_Draw()
        {
            Vector2 t = new Vector2(0, _tweenObject.Location.Y);
            float scale = _tweenObject.Location.X;

            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            spriteBatch.Draw(GameSummary.Instance.gameSummaryImage, new Vector2(Device_Width / 2, Device_Height / 2) + _tweenObject.Location, null, Color.White, 0, new Vector2(GameSummary.Instance.gameSummaryImage.Width / 2, GameSummary.Instance.gameSummaryImage.Height / 2), new Vector2(1, 1.25f), SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, "LEVEL " + calculateLevel, new Vector2((Device_Width - 0.9f * gameFont.MeasureString("LEVEL " + calculateLevel).X) / 2, 150) + _tweenObject.Location, Color.Brown, 0, new Vector2(0, 0), 0.9f, SpriteEffects.None, 0);
            spriteBatch.Draw(star[1], new Vector2(140, 295) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(-13), new Vector2(star[1].Width / 2, star[1].Height / 2), 0.82f, SpriteEffects.None, 0);
            spriteBatch.Draw(star[1], new Vector2(239, 255) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(0), new Vector2(star[1].Width / 2, star[1].Height / 2), 0.82f, SpriteEffects.None, 0);
            spriteBatch.Draw(star[1], new Vector2(338, 295) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(16), new Vector2(star[1].Width / 2, star[1].Height / 2), 0.82f, SpriteEffects.None, 0);
            // calculateLevel is global, so this reads the same star list as the map. Three empty
            // stars are drawn first and the earned ones over them.
            int starScore = MainPage.Instance.adventure_starList_[calculateLevel - 1];
            if (starScore == 1)
            {
                spriteBatch.Draw(star[0], new Vector2(140, 295) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(-13), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.82f, SpriteEffects.None, 0);
            }
            else if(starScore == 2)
            {
                spriteBatch.Draw(star[0], new Vector2(140, 295) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(-13), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.82f, SpriteEffects.None, 0);
                spriteBatch.Draw(star[0], new Vector2(239, 255) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(0), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.82f, SpriteEffects.None, 0);
            }
            else if (starScore == 3)
            {
                spriteBatch.Draw(star[0], new Vector2(140, 295) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(-13), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.82f, SpriteEffects.None, 0);
                spriteBatch.Draw(star[0], new Vector2(239, 255) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(0), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.82f, SpriteEffects.None, 0);
                spriteBatch.Draw(star[0], new Vector2(338, 295) + _tweenObject.Location, null, Color.White, MathHelper.ToRadians(16), new Vector2(star[0].Width / 2, star[0].Height / 2), 0.82f, SpriteEffects.None, 0);
            }
            // The goals and powers block sits 30 pixels below its nominal coordinates.
            t = new Vector2(0, _tweenObject.Location.Y + 30);
            spriteBatch.Draw(_textures[0], new Vector2(Device_Width / 2, 375) + t, null, Color.White, 0, new Vector2(_textures[0].Width / 2, _textures[0].Height / 2), 1 + scale);
            spriteBatch.DrawString(gameFont, "Start Level With:", new Vector2((Device_Width - 0.6f * gameFont.MeasureString("Start Level With:").X) / 2, 425) + t, Color.Brown, 0, new Vector2(0, 0), 0.6f + scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(gameFont, "Goal", new Vector2((Device_Width - 0.6f * gameFont.MeasureString("Goal").X) / 2, 325) + t, Color.Brown, 0, new Vector2(0, 0), 0.6f + scale, SpriteEffects.None, 0);
            // Centres the goals in 75-pixel cells with integer division. For example, three goals
            // on a 480-wide screen give (480 - 225) / 2 = 127, so the cells start at 127, 202 and
            // 277.
            float begin_x = (Device_Width - Toy_Blast.GamePlay.Instance._list_of_target.Count * 75) / 2;
            for (int i = 0; i < Toy_Blast.GamePlay.Instance._list_of_target.Count; i++)
            {
                Toy_Blast.GamePlay.Instance._list_of_target[i].Draw(spriteBatch, new Vector2(begin_x + i * 75, 361) + t);
                spriteBatch.DrawString(gameFont, "" + Toy_Blast.GamePlay.Instance._list_of_target[i]._level_display_count, new Vector2(begin_x + i * 75, 386) + new Vector2(51, -10) + t, Color.Brown, 0, new Vector2(0, 0), 0.5f + scale, SpriteEffects.None, 0);
            }

            //powers
            spriteBatch.Draw(_textures[3], new Vector2(Device_Width / 2, 505) + t, null, Color.White, 0, new Vector2(_textures[3].Width / 2, _textures[3].Height / 2), new Vector2(0.95f, 0.95f));
            // Sprite names and draw scales of the three powers, looked up in the dictionary that
            // Load_Files_Per_Mode filled.
            string[] powerSpriteNames = new string[3] { "Rotor", "Bomb", "Collect_Color_Blast" };
            float[] powerScale = new float[] { 0.42f, 0.47f, 0.37f };
            // Three power slots 80 pixels apart, at X 158, 238 and 318, matching the portrait hit
            // boxes in updateLevel. An active power shows a check when selected, its count when it
            // has any, and otherwise _assets[7]. A power not yet unlocked shows _textures[14].
            for (int i = 0; i < 3; i++)
            {
                if (is_active_power[i])
                {
                    spriteBatch.Draw(_textures[2], new Vector2(158 + i * 80, 507) + t, null, Color.White, 0, new Vector2(_textures[2].Width / 2, _textures[2].Height / 2), 0.6f + scale);
                    spriteBatch.Draw(_textures[13], new Vector2(158 + i * 80, 505) + t, new Rectangle?(Toy_Blast.GamePlay._sprites[powerSpriteNames[i]]._source), Color.White, Toy_Blast.GamePlay._sprites[powerSpriteNames[i]].angle, Toy_Blast.GamePlay._sprites[powerSpriteNames[i]].center, powerScale[i] + scale);
                    if (selected_power[i])
                    {
                        spriteBatch.Draw(Toy_Blast.GamePlay.Instance._assets[9], new Vector2(175 + i * 80, 520) + t, null, Color.White, 0, new Vector2((Toy_Blast.GamePlay.Instance._assets[9]).Width / 2, (Toy_Blast.GamePlay.Instance._assets[9]).Height / 2), 0.5f);
                    }
                    else if (_power_count[i] > 0)
                    {
                        spriteBatch.DrawString(Bitmap_Font, "" + _power_count[i], new Vector2(165 + i * 80, 510) + t, Color.White, 0, new Vector2(0, 0), 0.8f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(Toy_Blast.GamePlay.Instance._assets[7], new Vector2(180 + i * 80, 525) + t, null, Color.White, 0, new Vector2((Toy_Blast.GamePlay.Instance._assets[7]).Width / 2, (Toy_Blast.GamePlay.Instance._assets[7]).Height / 2), 0.45f);
                    }
                }
                else
                {
                    spriteBatch.Draw(_textures[14], new Vector2(158 + i * 80, 507) + t, null, Color.White, 0, new Vector2(_textures[14].Width / 2, _textures[14].Height / 2), 0.7f + scale);
                }
            }
            //Start Button

            spriteBatch.Draw(_textures[10], new Vector2(_close_button_position.X, _close_button_position.Y) + _tweenObject.Location, Color.White);
            spriteBatch.Draw(MainPage.Instance.button, new Vector2(Device_Width / 2, play_button_y) + _tweenObject.Location, null, Color.White, 0, new Vector2(MainPage.Instance.button.Width / 2, MainPage.Instance.button.Height / 2), _scale_button);
        }
        /// <summary>
        /// Per frame: opens the overlay once after the icon walk ends, steps the marker animation,
        /// reads gestures, then resolves the tap. updateLevel must run before checkTapping, so a
        /// tap read this frame is handled in the same frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // is_first_time makes this a single opening per ReInitialize. actualLevel is the slot
            // within the episode, and Call_Play_Screen adds the episode offset.
            if (is_first_time && _icon_move.Location == iconFinal && !isPlayScreen)
            {
                is_first_time = false;
                calculateLevel = actualLevel;
                Call_Play_Screen(calculateLevel);
            }
            // 24-frame cycle for the map marker, read by Draw as animateIndex / 5.
            if (animateIndex < 23)
            {
                animateIndex++;
            }
            else
            {
                animateIndex = 0;
            }
            // rotation counts 0 to 359, one step per update.
            rotation++;
            rotation %= 360;
            updateLevel(gameTime);
            checkTapping();
            if (isPlayScreen)
            {
                UpdateButton();
            }
            // The widget is placed relative to the right edge, so it keeps its place after an
            // orientation change.
            _video_ad.UpdatePosition(gameTime, new Vector2(Device_Width - 70, 100));
            base.Update(gameTime);
        }

        /// <summary>
        /// Drains every queued gesture each frame. While the icon is still walking, gestures are
        /// read and dropped, so nothing can tap or scroll until it lands.
        /// </summary>
        public void updateLevel(GameTime gameTime)
        {
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (_icon_move.Location == iconFinal)
                {
                    switch (gesture.GestureType)
                    {
                        // Taps are checked in priority order: the reward widget, the previous
                        // episode, the next episode, the overlay's own controls, and otherwise a
                        // map tap left for checkTapping.
                        case GestureType.Tap:
                            if (screenManager.checkPoints(new Rectangle(Device_Width - 112, 5, 90, 100)) && screenManager.Is_Any_Vidoe_Ad_Available())
                            {
                                ScreenManager.free_coins = true;
                                screenManager.ShowRewardedVideo();
                            }
                            else if (!isPlayScreen && screenManager.checkPoints(new Rectangle(Device_Width / 2 - (38 + 190), Device_Height - 28 - 50, 38 * 2, 55)) && current_episode > 0)
                            {
                                // The previous-arrow box is 76 by 55, centred on (Device_Width / 2
                                // - 190, Device_Height - 50). On a 480 by 800 screen it spans X 12
                                // to 88 and Y 722 to 777.
                                current_episode--;
                                // Keeps MainPage.LevelNumber but rebuilds the map, scroll and icon
                                // for the new episode.
                                ReInitializeNew();
                            }
                            else if (!isPlayScreen && screenManager.checkPoints(new Rectangle(Device_Width / 2 + (190 - 38), Device_Height - 28 - 50, 38 * 2, 55)) && current_episode < Max_Level_per_episode.Length - 1)
                            {
                                current_episode++;
                                ReInitializeNew();
                            }
                            else
                            {
                                if (isPlayScreen)
                                {
                                    // The play button's box follows its pulsing scale and is
                                    // centred on play_button_y.
                                    int w = (int)(MainPage.Instance.button.Width * _scale_button);
                                    int h = (int)(MainPage.Instance.button.Height * _scale_button);
                                    if (screenManager.checkPoints(new Rectangle((Device_Width - w) / 2, play_button_y - h / 2, w, h)))
                                    {
                                        AudioManager.PlaySound("click");
                                        // Spends one of each selected power and stores the new
                                        // count. The selection flags stay set until ReInitialize
                                        // clears them.
                                        for (int i = 0; i < selected_power.Length; i++)
                                        {
                                            if (selected_power[i])
                                            {
                                                _power_count[i]--;
                                                MainPage.UpdateDatabaseInfo(i, _power_count[i], 3, 0);
                                            }
                                        }
                                        isPlayScreen = false;
                                        isTap = false;
                                        LevelPage.camefromLevelPage = true;
                                        Toy_Blast.GamePlay.Instance.retry_count = 0;
                                        // GamePlay receives the global level number computed in
                                        // Call_Play_Screen, not the slot.
                                        Toy_Blast.GamePlay.levelNumber = calculateLevel;
                                        // The overlay flag is cleared before switching, so this
                                        // screen comes back without the overlay.
                                        screenManager.setCurrentScreen(Toy_Blast.GamePlay.Instance);
                                    }
                                    else if (screenManager.checkPoints(new Rectangle(_close_button_position.X, _close_button_position.Y, _textures[10].Width, _textures[10].Height)))
                                    {
                                        // Close hides the overlay and drops any selection without
                                        // spending powers.
                                        AudioManager.PlaySound("click");
                                        isTap = false;
                                        isPlayScreen = false;
                                        for (int i = 0; i < selected_power.Length; i++)
                                        {
                                            selected_power[i] = false;
                                        }
                                    }
                                    else
                                    {
                                        // Portrait power boxes match the drawn slots at 158 + i *
                                        // 80, sized from _textures[2] at 0.6 with 15 extra pixels
                                        // below. The tween's Y is added, so the boxes follow the
                                        // panel while it slides.
                                        if (screenManager.screen_orientation == ScreenManager.Orientation.Portrait)
                                        {
                                            w = (int)(_textures[2].Width * 0.6f);
                                            h = (int)(_textures[2].Height * 0.6f);
                                            for (int i = 0; i < 3; i++)
                                            {
                                                if (screenManager.checkPoints(new Rectangle(158 + i * 80 - w / 2, 507 - h / 2 + (int)_tweenObject.Location.Y, w, h + 15)))
                                                {
                                                    // With stock, a tap toggles the selection. With
                                                    // none, an unlocked power opens PowerAddScreen with
                                                    // code 5 + i, and a locked one does nothing. The
                                                    // first box hit ends the loop.
                                                    if (_power_count[i] > 0)
                                                    {
                                                        selected_power[i] = !selected_power[i];
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (is_active_power[i])
                                                        {
                                                            PowerAddScreen.Instance._selected_power = 5 + i;
                                                            screenManager.setCurrentScreen(PowerAddScreen.Instance, true);
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Landscape uses its own grid, starting at X 335 with
                                            // slots 65 apart at Y 347, and boxes at 0.45 of the
                                            // frame size with no extra height.
                                            w = (int)(_textures[2].Width * 0.45f);
                                            h = (int)(_textures[2].Height * 0.45f);
                                            for (int i = 0; i < 3; i++)
                                            {
                                                if (screenManager.checkPoints(new Rectangle(335 + i * 65 - w / 2, 347 - h / 2 + (int)_tweenObject.Location.Y, w, h)))
                                                {
                                                    if (_power_count[i] > 0)
                                                    {
                                                        selected_power[i] = !selected_power[i];
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (is_active_power[i])
                                                        {
                                                            PowerAddScreen.Instance._selected_power = 5 + i;
                                                            screenManager.setCurrentScreen(PowerAddScreen.Instance, true);
                                                        }
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (!isTap)
                                {
                                    // Outside the overlay, the first map tap is kept until
                                    // checkTapping has handled it; later taps in the same frame
                                    // are ignored.
                                    isTap = true;
                                    tappingPosition = gesture.Position;
                                }
                            }
                            break;
                        case GestureType.VerticalDrag:
                            if (!isPlayScreen)
                            {
                                // Dragging up (negative Delta.Y) lowers CurrentYCord toward 0, and
                                // dragging down raises it toward max_y. Both directions clamp at
                                // the limit instead of overshooting, so the offset never goes
                                // below 0.
                                if (gesture.Delta.Y < 0 && Math.Abs(CurrentYCord) > 0)
                                {
                                    if (CurrentYCord + gesture.Delta.Y > 0)
                                    {
                                        CurrentYCord += gesture.Delta.Y;
                                    }
                                    else
                                    {
                                        CurrentYCord = 0;
                                    }
                                }
                                // Limit that puts the episode's last level at screen Y 280.
                                // Portrait level 100 has Y -2685.954, so max_y is 2965.954; for
                                // the 30-level episode it is 280 + 486.9393 = 766.9393.
                                float max_y = 280 - _levelPositions[Max_Level - 1].Y;
                                if (gesture.Delta.Y > 0 && CurrentYCord < max_y)
                                {
                                    if (CurrentYCord + gesture.Delta.Y < max_y)
                                    {
                                        CurrentYCord += gesture.Delta.Y;
                                    }
                                    else
                                    {
                                        CurrentYCord = max_y;
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the view after an episode arrow has changed current_episode, reusing
        /// MainPage.LevelNumber. The level is reduced and clamped as in UpdateConfiguration.
        /// Scrolling then puts the level at Device_Height / 2 instead of 280.
        /// </summary>
        private void ReInitializeNew()
        {
            actualLevel = MainPage.LevelNumber;
            Max_Level = Max_Level_per_episode[current_episode];

            if (current_episode > 0)
            {
                if (actualLevel % 100 == 0)
                {
                    actualLevel = 100;
                }
                else
                {
                    actualLevel %= 100;
                }
            }
            if (actualLevel > Max_Level)
            {
                actualLevel = Max_Level;
            }
            isTap = false;
            CurrentYCord = 0;
            tempLevelNumber = actualLevel;
            // For example, level 50 in portrait on an 800-high screen gives 400 + 1177.932 =
            // 1577.932.
            CurrentYCord = Device_Height / 2 - _levelPositions[tempLevelNumber - 1].Y;
            _scale_button = 0.75f;
            up = true;
            // The same early-level portrait rule applies here as well.
            if (actualLevel < 12 && screenManager.screen_orientation == ScreenManager.Orientation.Portrait)
            {
                CurrentYCord = 10;
            }

            Toy_Blast.GamePlay.isGameSummaryPage = false;
            GameSummary.isLevelComplete = true;

            // The icon walk and the automatic overlay happen only in the episode that holds the
            // player's level. LevelNumber 250 viewed in episode 2 gives slot 50 and total 250, so
            // the icon walks. Viewed in episode 0, it gives 250 clamped to 100 and total 100, so
            // the icon is hidden.
            int total_level = current_episode * 100 + actualLevel;
            if (total_level == MainPage.LevelNumber)
            {
                icon_transparency = 1;
                is_first_time = true;
                Vector2 start;
                if (actualLevel == 1)
                {
                    start = _levelPositions[actualLevel - 1] + new Vector2(3, CurrentYCord - 70);
                    iconFinal = _levelPositions[actualLevel - 1] + new Vector2(3, CurrentYCord - 70);
                }
                else
                {
                    iconFinal = _levelPositions[actualLevel - 1] + new Vector2(3, CurrentYCord - 70);
                    start = _levelPositions[actualLevel - 2] + new Vector2(3, CurrentYCord - 70);
                }
                // Restarts the walk exactly as ReInitialize does, so Update opens the overlay
                // again when it lands.
                screenManager.tweenManager.killTarget(_icon_move);
                _icon_move.Equation = TweenEquations.easeNone;
                _icon_move.Location = start;
                screenManager.UpdateTween(_icon_move, (int)TweenMemberType.Location_XY, 1f, iconFinal);
            }
            else
            {
                // The icon is hidden and the map is left near the bottom of the episode.
                icon_transparency = 0;
                CurrentYCord = 10;
            }

        }
        /// <summary>
        /// Turns the remembered tap into a level choice. Each slot's box is 48 by 55, offset from
        /// the slot by a quarter of the unlock image size plus 5 to the left and 17 up, and
        /// scrolled with CurrentYCord.
        /// </summary>
        public void checkTapping()
        {
            if (isTap && !isPlayScreen)
            {
                // isTap is tested only on entry, so a miss clears it, but the loop still tests
                // every remaining slot against tappingPosition. The first unlocked hit wins and
                // returns.
                for (int i = 0; i < _levelPositions.Count; i++)
                {
                    Rectangle imgRect = new Rectangle(
                        Convert.ToInt32(_levelPositions[i].X - unlockImage.Width / 4 - 5),
                        Convert.ToInt32(_levelPositions[i].Y + CurrentYCord - unlockImage.Height / 4 - 17),
                        button_width + 13,
                        button_height + 20);
                    if (screenManager.checkPoints(imgRect, tappingPosition))
                    {
                        // Locked slots are skipped, because their level, current_episode * 100 + i
                        // + 1, is beyond MainPage.LevelNumber.
                        if(current_episode * 100 + (i + 1) <= MainPage.LevelNumber)
                        {
                            // Passed as the slot number; Call_Play_Screen converts it to the
                            // global level.
                            calculateLevel = i + 1;
                            AudioManager.PlaySound("click");
                            Call_Play_Screen(calculateLevel);
                            return;
                        }
                        isTap = false;
                    }
                    else
                    {
                        isTap = false;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the goal overlay for a slot of the current episode. It stores the global number
        /// (slot 5 in episode 2 gives 205), resets GamePlay's targets and asks LevelMatrix for that
        /// level, whose goals Target_Screen_Draw lists. It then slides the panel in.
        /// </summary>
        private void Call_Play_Screen(int calculateLevel)
        {
            this.calculateLevel = calculateLevel + current_episode * 100;
            // Cleared before Initialize and LevelMatrix.Level fill it again, so goals from an
            // earlier overlay do not remain.
            Toy_Blast.GamePlay.Instance._list_of_target.Clear();
            Toy_Blast.GamePlay.Instance.Initialize();
            Toy_Blast.LevelMatrix.Instance.Level(this.calculateLevel);
            isPlayScreen = true;
            // Stopping the old tween first keeps two slides from driving Location at once.
            screenManager.tweenManager.killTarget(_tweenObject);
            // The panel starts 500 pixels up; only Y is tweened, so the X offset (the icons'
            // extra scale in Target_Screen_Draw) stays 0 for the slide.
            _tweenObject.Location = new Vector2(0, -500);
            // 1.5-second elastic ease-out of Location.Y from -500 to 0, so the panel overshoots
            // slightly before it settles.
            Timeline.createSequence()
                .beginSequence()
                .push(Tween.to(_tweenObject, (int)TweenMemberType.Location_Y, 1.5f)
                .target(0)
                .ease(TweenEquations.easeOutElastic))
                .end()
                .start(screenManager.tweenManager);
        }

        /// <summary>
        /// The back key first closes the overlay; only when no overlay is open does it return to
        /// MainPage.
        /// </summary>
        public void onBackKey()
        {
            if (isPlayScreen)
            {
                isPlayScreen = false;
                isTap = false;
            }
            else
            {
                screenManager.setCurrentScreen(MainPage.Instance);
            }
        }
    }
}
