/*
 * Runs the start screen as one shared instance. It draws the background, title, two animated pets,
 * a bobbing play button, three icon buttons and a login button with a connection overlay, and it
 * turns taps into actions. Update reads taps into IsButtonClicked and ButtonNumber, and
 * UpdteButtons carries them out at the start of the next Update: it switches to LevelPage, asks
 * for a review, or toggles sound and music and saves them through DatabaseHelperClass. The static
 * GetCScoreList loads saved rows into the static settings, level, coins and power counts, and into
 * LevelPage and GamePlay state; the static store methods write progress back. ReInitialize must
 * run before Update or Draw, because it creates the pets that both of them use.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using DBHelper;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;
using Toy_Blast;
using Shared.Helpers;

namespace Shared
{
    /// <summary>
    /// Screen that can only be reached through Instance, since the constructor is private. Its
    /// static fields hold saved progress and settings that other screens read and write.
    /// </summary>
    sealed class MainPage : GameScreen
    {
        /// <summary>
        /// Textures loaded as MainPage\0 to MainPage\4. Indices 0 and 1 are the two sound icon
        /// states, chosen by settingArray[0]; 2 and 3 are the music icon states, chosen by 2 +
        /// settingArray[1]; 4 is the play button.
        /// </summary>
        public Texture2D[] _texture = new Texture2D[5];

        /// <summary>
        /// drawButtonsAndTexts and the hit test in Update both loop to this count, moving each
        /// button down by i * 90 pixels.
        /// </summary>
        private const int numberOfButton = 1;
        int X_gap;
        private const int Buttons_gap = 17;

        int buttonGap;
        int About_HelpImageButton_Width;
        public Texture2D button;

        /// <summary>
        /// Saved settings from the first score row: 0 is sound and 1 is music, each kept at 0 or 1
        /// because it picks an icon texture; 2 is review, 3 is launch, and 4 is language, which is
        /// -1 when unset.
        /// </summary>
        public static int[] settingArray = new int[5];
        /// <summary>
        /// Five power counts read from the second score row by AssignToyBlastValues; all of them
        /// are zero when no rows exist.
        /// </summary>
        public static int[] _power_count = new int[5];

        /// <summary>
        /// Stars per level, stored at level number minus one, so levels 1 to 700 fit. A zero is
        /// read by storeCoinForLevel as meaning no stored row.
        /// </summary>
        public int[] adventure_starList_ = new int[700];

        /// <summary>
        /// Current level shared with other screens; GetCScoreList sets it and
        /// storeLevelAndTotalScore writes it back.
        /// </summary>
        public static int LevelNumber;
        public static int TotalScoreUpdate;// total score in game
        public static int TotalCoins;

        public static System.Random ran = new System.Random();
        Color AllColor;

        /// <summary>
        /// Vertical base for the play button. UpdateConfiguration replaces this starting value with
        /// 170 in landscape and 255 otherwise.
        /// </summary>
        int Y_gap = 225;
        private enum Sound
        {
            On,
            Off
        }

        public static bool isSettingButton = false;

        //--------------------------------- facebook integration ----------------------------------//
        Texture2D[] fb = new Texture2D[2];
        /// <summary>
        /// Scale and y position of the connection status text, set when a login starts in
        /// UpdteButtons case 2.
        /// </summary>
        internal float fb_scale;
        internal int y_gap_fb;
        private static MainPage mainPage;
        //--------------------------------- facebook integration ----------------------------------//

        Texture2D[] toy_blast_tile;

        private const string ConnectionString = "isostore:/MyDB.sdf";
        public Texture2D textBackground;

        /// <summary>
        /// Sets the text scale from the language (0.9 for English, 0.7 for any other) and limits
        /// input to tap gestures.
        /// </summary>
        private MainPage()
        {
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    Text_Scaling = 0.9f;
                    break;
                case ScreenManager.Language.NonEnglish:
                    Text_Scaling = 0.7f;
                    break;
                default:
                    break;
            }
            myGestureType = GestureType.Tap;
            isBottomAddAvailable = false;
        }

        /// <summary>
        /// Creates the single MainPage on first read and returns that same object on every later
        /// read, so fields such as _texture and adventure_starList_ keep their values between
        /// visits.
        /// </summary>
        public static MainPage Instance
        {
            get
            {
                if (mainPage == null)
                {
                    mainPage = new MainPage();
                }
                return mainPage;
            }
        }

        /// <summary>
        /// Sets the highlight colour and clears TotalScoreUpdate before the base setup runs.
        /// </summary>
        public override void Initialize()
        {

            AllColor = new Color(255, 243, 0);
            TotalScoreUpdate = 0;
            base.Initialize();
        }

        private void ReadFontXML()
        {
            /////////////////About Font//////////////
            using (Stream stream = TitleContainer.OpenStream("font4.xml"))
            {
                XDocument xDocument = XDocument.Load(stream);
                foreach (XElement els1 in xDocument.Descendants("chars"))
                {
                    foreach (XElement el in els1.Elements())
                    {
                        XAttribute char_id = el.Attribute("id");
                        int xmlID = Convert.ToInt32(char_id.Value);
                        XAttribute char_x = el.Attribute("x");
                        int xmlX = Convert.ToInt32(char_x.Value);
                        XAttribute char_y = el.Attribute("y");
                        int xmlY = Convert.ToInt32(char_y.Value);
                        XAttribute char_width = el.Attribute("width");
                        int xmlWidth = Convert.ToInt32(char_width.Value);
                        XAttribute char_height = el.Attribute("height");
                        int xmlHeight = Convert.ToInt32(char_height.Value);
                    }
                }
            }
            ///////////////////////////////////
        }

        public float GetMultiLingualStringLengthFont(string _stringToWrite, float scale = 0.37f)
        {
            return 0f;
        }

        /// <summary>
        /// Runs each time the screen is shown. It restarts the menu music, recreates both pets with
        /// looping animations, applies the orientation layout and takes LevelPage out of
        /// ScreenManager.gameScreens. Update and Draw use _panda and _lion, so this must run before
        /// them.
        /// </summary>
        public override void ReInitialize()
        {
            AudioManager.PlayMusic("music", true);
            isSettingButton = true;
            X_gap = (Device_Width - Button_Width) / 2;
            About_HelpImageButton_Width = 80;
            buttonGap = 20;
            Toy_Blast.GamePlay.isGameSummaryPage = false;
            GetTotalScore();
            buttonNumber = 0;
            max_index = 4;
            _panda = new GamePets("panda3");
            _panda.SetAnimation("idle", 3, true);
            _lion = new GamePets("lion_ani2");
            _lion.SetAnimation("walk", 3, true);
            UpdateConfiguration();
            // IndexOf returns -1 when LevelPage is not in the list, and RemoveAt would throw for
            // that index, hence the check.
            int index = ScreenManager.gameScreens.IndexOf(LevelPage.Instance);
            if (index != -1)
            {
                ScreenManager.gameScreens.RemoveAt(index);
            }
            base.ReInitialize();
        }

        /// <summary>
        /// Loads the background, the play button, the title, the login and logout images and the
        /// numbered icon textures. The length of _texture sets how many numbered assets are
        /// requested.
        /// </summary>
        public override void LoadContent()
        {
            textBackground = LoadAsset<Texture2D>("mainPageBackGround");
            button = LoadAsset<Texture2D>("MainPage\\play1");
            game_title = LoadAsset<Texture2D>("title");

            //--------------------------------- facebook integration ----------------------------------//
            fb[0] = LoadAsset<Texture2D>("button_login2");
            fb[1] = LoadAsset<Texture2D>("button_logout2");
            //--------------------------------- facebook integration ----------------------------------//

            for (int i = 0; i < _texture.Length; i++)
            {
                _texture[i] = LoadAsset<Texture2D>("MainPage\\" + i);
            }
            base.LoadContent();
        }
        internal string button_text;
        private bool up = false;
        public int yButton = 0;
        private int buttonNumber = 0;
        private int delay = 0;
        private int max_index = 0;
        private Texture2D game_title;
        private GamePets _panda;
        private GamePets _lion;

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(textBackground, Rectangle(0, 0, Device_Width, Device_Height), Color.White);
            // An origin of half the title's size centres it on (Device_Width / 2, 150) after
            // scaling by 0.65.
            spriteBatch.Draw(game_title, Vector2(Device_Width / 2, 150), default(Rectangle?), Color.White, 0f, Vector2(game_title.Width / 2, game_title.Height / 2), 0.65f, SpriteEffects.None, 0f);

            _panda.Draw(spriteBatch, 100, 765);
            _lion.Draw(spriteBatch, 314, 102);

            spriteBatch.Draw(LevelPage.Instance._textures[1], Vector2(190, 675), Color.White);
            // The texture follows the stored setting, so toggling settingArray[0] or
            // settingArray[1] changes the icon on the next frame.
            spriteBatch.Draw(Instance._texture[settingArray[0]], Vector2(295, 675), default(Rectangle?), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);
            spriteBatch.Draw(Instance._texture[2 + settingArray[1]], Vector2(380, 675), default(Rectangle?), Color.White, 0f, new Vector2(0, 0), 1f, SpriteEffects.None, 0f);

            drawButtonsAndTexts();

            // A login_status_button of 0 shows the login image and any other value shows the
            // logout image, both 100 pixels right of centre at y 600.
            if (screenManager._activiy.myfacebookvar.login_status_button == 0)
            {
                spriteBatch.Draw(fb[0], new Vector2((Device_Width - fb[0].Width) / 2 + 100, 600), Color.White);
            }
            else
            {
                spriteBatch.Draw(fb[1], new Vector2((Device_Width - fb[1].Width) / 2 + 100, 600), Color.White);
            }
            //--------------------------------- facebook integration ----------------------------------//
            if (screenManager._activiy.myfacebookvar.fb_login_start)
            {
                spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.9f);
                spriteBatch.Draw(Toy_Blast.GamePlay.Instance.SpriteArray[20], new Vector2((Device_Width - Toy_Blast.GamePlay.Instance.SpriteArray[20].Width) / 2, (Device_Height - Toy_Blast.GamePlay.Instance.SpriteArray[20].Height) / 2), Color.White);
                // Centres the status text with x = (Device_Width - fb_scale * text width) / 2.
                // With a width of 480, scale 0.4 and text 300 pixels wide, x = (480 - 120) / 2 =
                // 180.
                spriteBatch.DrawString(Bitmap_Font, screenManager._activiy.myfacebookvar.connecting_status, new Vector2(((Device_Width - (fb_scale) * Bitmap_Font.MeasureString(screenManager._activiy.myfacebookvar.connecting_status).X) / 2), y_gap_fb), Color.White, 0f, new Vector2(0, 0), fb_scale, SpriteEffects.None, 0);
                if (screenManager._activiy.myfacebookvar.is_successful_connected)
                {
                    spriteBatch.Draw(Toy_Blast.GamePlay.Instance.SpriteArray[16], Rectangle((Device_Width - 160) / 2 + 10, 615, 160, 60), Color.White);
                    // Both the text and the 160 by 60 panel behind it are shifted 10 pixels right
                    // of centre. Update uses the same rectangle to close the overlay.
                    spriteBatch.DrawString(GameScreen.gameFont, button_text, new Vector2((10 + (Device_Width - (0.55f) * GameScreen.gameFont.MeasureString(button_text).X) / 2), 629), Color.Black, 0f, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0);
                }
            }
            //--------------------------------- facebook integration ----------------------------------//
            base.Draw(gameTime);
        }

        /// <summary>
        /// Sets Y_gap from the orientation. The play button's draw position and its hit area both
        /// start from Y_gap, so they stay aligned.
        /// </summary>
        public override void UpdateConfiguration()
        {
            if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
            {
                Y_gap = 170;
            }
            else
            {
                Y_gap = 255;
            }
            base.UpdateConfiguration();
        }

        /// <summary>
        /// Moves yButton one pixel per call between -10 and 10 and reverses at each end. When
        /// yButton is at a limit, the call flips the direction without moving, so one full cycle
        /// takes 42 calls. Starting from 0 with up false, it goes 0, -1 … -10, stays at -10 once,
        /// then climbs.
        /// </summary>
        public void UpdateButton()
        {
            if (up)
            {
                if (yButton < 10)
                {
                    yButton++;
                }
                else
                {
                    yButton = 10;
                    up = false;
                }
            }
            else
            {
                if (yButton > -10)
                {
                    yButton--;
                }
                else
                {
                    yButton = -10;
                    up = true;
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            UpdateButton();

            // The pets advance by each frame's elapsed milliseconds rather than by a fixed step
            // per frame.
            _panda.Update(gameTime.ElapsedGameTime.Milliseconds);
            _lion.Update(gameTime.ElapsedGameTime.Milliseconds);

            // The flag is cleared before UpdteButtons runs, so each recorded tap is acted on once,
            // one frame after it was read.
            if (IsButtonClicked)
            {
                IsButtonClicked = false;
                UpdteButtons(ButtonNumber);
            }
            // After a hit sets IsButtonClicked, any gestures still in the queue are read and
            // ignored, so UpdteButtons runs at most once per frame.
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                // When isClickOnAdd is true, gesture reading stops for this frame; gestures still
                // queued are read on the next frame.
                if (screenManager.isClickOnAdd())
                {
                    break;
                }
                else if (!IsButtonClicked)
                {
                    for (int i = 0; i < numberOfButton; i++)
                    {
                        // The hit area is centred where drawButtonsAndTexts draws the play button
                        // and sized by the button texture. With Y_gap 255 and yButton 0 the centre
                        // is at y 375. Subtracting yButton makes the area follow the bobbing.
                        if (screenManager.checkPoints(new Rectangle((Device_Width - button.Width) / 2, ((Y_gap + (120 - yButton)) - (button.Height / 2) + i * 90), button.Width, button.Height)))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 0;
                            AudioManager.PlaySound("click");
                            // This break only leaves the for loop, so the checks below still run
                            // for the same gesture.
                            break;
                        }
                    }
                    // Landscape uses its own positions for the three icon buttons and has no login
                    // checks.
                    if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
                    {
                        if (screenManager.checkPoints(Vector2(510f, 390f), LevelPage.Instance._textures[1].Width, LevelPage.Instance._textures[1].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 1;
                            AudioManager.PlaySound("click");
                            break;
                        }
                        else if (screenManager.checkPoints(Vector2(615f, 390f), _texture[settingArray[0]].Width, _texture[settingArray[0]].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 5;
                            AudioManager.PlaySound("click");
                            break;
                        }
                        else if (screenManager.checkPoints(Vector2(700f, 390f), _texture[2 + settingArray[1]].Width, _texture[2 + settingArray[1]].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 6;
                            AudioManager.PlaySound("click");
                            break;
                        }
                    }
                    else
                    {
                        //--------------------------------- facebook integration ----------------------------------//
                        if (screenManager._activiy.myfacebookvar.fb_login_start)
                        {
                            if ((screenManager._activiy.myfacebookvar.is_successful_connected) && (screenManager.checkPoints(Rectangle((Device_Width - 160) / 2 + 10, 615, 160, 60))))
                            {
                                screenManager._activiy.myfacebookvar.fb_login_start = false;
                                screenManager._activiy.myfacebookvar.connecting_status = "";
                                screenManager._activiy.myfacebookvar.is_successful_connected = false;
                            }
                            break;
                        }
                        else if (screenManager.checkPoints(Vector2((Device_Width - fb[0].Width) / 2 + 100, 600), fb[0].Width, fb[0].Height))
                        {
                            screenManager._activiy.myfacebookvar.LoginToFacebook();
                            break;
                        }
                        //--------------------------------- facebook integration ----------------------------------//
                        else if (screenManager.checkPoints(Vector2(190, 675), LevelPage.Instance._textures[1].Width, LevelPage.Instance._textures[1].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 1;
                            AudioManager.PlaySound("click");
                            break;
                        }
                        else if (screenManager.checkPoints(Vector2(295, 675), _texture[settingArray[0]].Width, _texture[settingArray[0]].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 5;
                            AudioManager.PlaySound("click");
                            break;
                        }
                        else if (screenManager.checkPoints(Vector2(380, 675), _texture[2 + settingArray[1]].Width, _texture[2 + settingArray[1]].Height))
                        {
                            IsButtonClicked = true;
                            ButtonNumber = 6;
                            AudioManager.PlaySound("click");
                            break;
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws each play button centred at (Device_Width / 2, Y_gap + 120 - yButton + i * 90).
        /// Its label is drawn 24 pixels higher, first in black one pixel up and left as a shadow,
        /// then in white on top.
        /// </summary>
        public void drawButtonsAndTexts()
        {
            Texture2D[] buttons = { _texture[4] };
            string[] texts = { "PLAY"};
            for (int i = 0; i < numberOfButton; i++)
            {
                spriteBatch.Draw(buttons[0], Vector2(Device_Width / 2, ((Y_gap + (120-yButton)) + i * 90)), default(Rectangle?), Color.White, 0f, new Vector2(buttons[0].Width / 2, buttons[0].Height / 2), 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(GameScreen.gameFont, texts[0], new Vector2(((Device_Width - 0.9f * GameScreen.gameFont.MeasureString(texts[0]).X) / 2) - 1, ((Y_gap + (96-yButton)) + i * 90) - 1), Color.Black, 0f, new Vector2(0, 0), 0.9f, SpriteEffects.None, 0);
                spriteBatch.DrawString(GameScreen.gameFont, texts[0], new Vector2(((Device_Width - 0.9f * GameScreen.gameFont.MeasureString(texts[0]).X) / 2), ((Y_gap + (96 - yButton)) + i * 90)), Color.White, 0f, new Vector2(0, 0), 0.9f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Carries out the action for the button number set by Update. 0 opens LevelPage with the
        /// game music, 1 asks for a review, 2 starts or repeats a login click depending on
        /// login_status_button, 5 and 6 toggle sound and music. Any other number does nothing.
        /// </summary>
        public void UpdteButtons(int buttonNumber)
        {
            switch (buttonNumber)
            {
                case 0:
                    AudioManager.PlayMusic("bg", true);
                    screenManager.setCurrentScreen(LevelPage.Instance);
                    break;
                case 2:
                    //--------------------------------- facebook integration ----------------------------------//
                    switch (screenManager._activiy.myfacebookvar.login_status_button)
                    {
                        // When not logged in, the overlay is shown with the connecting text at
                        // scale 0.4 and y 370 before the login button's click is triggered.
                        case 0:
                            screenManager._activiy.myfacebookvar.fb_login_start = true;
                            screenManager._activiy.myfacebookvar.connecting_status = "Connecting to facebook....";
                            fb_scale = 0.4f;
                            y_gap_fb = 370;
                            screenManager._activiy.myfacebookvar.BtnFBLogin.CallOnClick();
                            break;
                        // When logged in, the same click is triggered without showing the overlay.
                        case 1:
                            screenManager._activiy.myfacebookvar.BtnFBLogin.CallOnClick();
                            break;
                        default:
                            break;
                    }
                    break;
                case 1:
                    FeedbackHelper.Default.Review();
                    break;
                case 3:
                    break;
                case 4:
                    break;
                case 5:
                    // Each toggle saves the new value through UpdateInfo and then updates
                    // settingArray. Only 0 and 1 are handled, so any other stored value leaves the
                    // setting unchanged.
                    switch (settingArray[0])
                    {
                        case 0:
                            UpdateInfo(0, "1");
                            settingArray[0] = 1;
                            break;
                        case 1:
                            UpdateInfo(0, "0");
                            settingArray[0] = 0;
                            break;
                    }
                    break;
                case 6:
                    // A music value of 1 means off and stops playback; 0 starts the menu music
                    // again.
                    switch (settingArray[1])
                    {
                        case 0:
                            UpdateInfo(1, "1");
                            settingArray[1] = 1;
                            AudioManager.StopMusic();
                            break;
                        case 1:
                            UpdateInfo(1, "0");
                            settingArray[1] = 0;
                            AudioManager.PlayMusic("music", true);
                            break;
                    }
                    break;
                default:
                    break;
            }
        }
        //------------------------------------Database Storage--------------------------//
        public static void UpdateDatabaseInfo(int power, int updatedValue, int id, int coins)
        {
            try
            {
                DatabaseHelperClass dbHelperClass = new DatabaseHelperClass();
                dbHelperClass.UpdatePowerInfo(power, id, updatedValue.ToString(), coins.ToString());
            }
            catch { }
        }

        /// <summary>
        /// Saves one setting by index, using the same index as settingArray; exceptions are caught
        /// in the same way as in UpdateDatabaseInfo.
        /// </summary>
        public void UpdateInfo(int infoToUpdate, string updatedValue)
        {
            try
            {
                DatabaseHelperClass dbHelperClass = new DatabaseHelperClass();
                dbHelperClass.UpdateInfo(infoToUpdate, updatedValue);
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds the saved state: clears the star cache, reads the score and star rows, and
        /// fills the statics and the LevelPage and GamePlay fields. It has no try, so a failed read
        /// or a non-number in an unguarded column reaches the caller.
        /// </summary>
        public static void GetCScoreList()
        {
            for (int i = 0; i < Instance.adventure_starList_.Length; i++)
            {
                Instance.adventure_starList_[i] = 0;
            }
            DatabaseHelperClass dbHelperClass = new DatabaseHelperClass();
            IList<tblScore> _scoreList = (IList<tblScore>)dbHelperClass.ReadModeInformation();
            IList<tblStar> _starList = (IList<tblStar>)dbHelperClass.ReadLevelInformation();
            // Row 0 holds the settings in its Sound, Music, Review, Launch and Language columns.
            // An empty column gives 0, or -1 for language.
            if (_scoreList.Count > 0)
            {
                if (_scoreList[0].Sound != "") settingArray[0] = Convert.ToInt32(_scoreList[0].Sound); else settingArray[0] = 0;
                if (_scoreList[0].Music != "") settingArray[1] = Convert.ToInt32(_scoreList[0].Music); else settingArray[1] = 0;
                if (_scoreList[0].Review != "") settingArray[2] = Convert.ToInt32(_scoreList[0].Review); else settingArray[2] = 0;
                if (_scoreList[0].Launch != "") settingArray[3] = Convert.ToInt32(_scoreList[0].Launch); else settingArray[3] = 0;
                if (_scoreList[0].Language != "") settingArray[4] = Convert.ToInt32(_scoreList[0].Language); else settingArray[4] = -1;
                // With one row, the level is set to 1, three blank rows are inserted, and ids 2, 3
                // and 4 get starting values (the current TotalCoins for id 2 and 0 for the
                // others). Two rows also load the level, coins and power counts; three add the
                // level page powers; four add the game power flags. With more than four rows, only
                // the settings are read.
                if (_scoreList.Count == 1)
                {
                    LevelNumber = 1;
                    dbHelperClass.Insert(new tblScore("1"));
                    dbHelperClass.Insert(new tblScore("1"));
                    dbHelperClass.Insert(new tblScore("1"));
                    UpdateDatabaseInfo(0, 0, 2, TotalCoins);
                    UpdateDatabaseInfo(0, 0, 3, 0);
                    UpdateDatabaseInfo(0, 0, 4, 0);
                }
                else if (_scoreList.Count == 2)
                {
                    AssignToyBlastValues(_scoreList[1]);
                }
                else if (_scoreList.Count == 3)
                {
                    AssignToyBlastValues(_scoreList[1]);
                    AssignLevelPagePower(_scoreList[2]);
                }
                else if (_scoreList.Count == 4)
                {
                    AssignToyBlastValues(_scoreList[1]);
                    AssignLevelPagePower(_scoreList[2]);
                    AssignGamePowerStatus(_scoreList[3]);
                }
            }
            else
            {
                LevelNumber = 1;
                TotalCoins = 0;
                settingArray[0] = 0;
                settingArray[1] = 0;
                settingArray[2] = 0;
                settingArray[3] = 0;
                settingArray[4] = -1;
                _power_count[0] = 0;
                _power_count[1] = 0;
                _power_count[2] = 0;
                _power_count[3] = 0;
                _power_count[4] = 0;
            }
            if (_starList.Count > 0)
            {
                for (int i = 0; i < _starList.Count; i++)
                {
                    // An empty Star column is stored as 0. Level must be between 1 and 700 to fall
                    // inside the cache.
                    if (_starList[i].Star == "") Instance.PutValuesInStarList(Convert.ToInt32(_starList[i].Level), 0); else Instance.PutValuesInStarList(Convert.ToInt32(_starList[i].Level), Convert.ToInt32(_starList[i].Star));
                }
            }
        }

        /// <summary>
        /// Level numbers start at 1, so level 1 is stored at index 0.
        /// </summary>
        private void PutValuesInStarList(int level, int stars)
        {
            adventure_starList_[level - 1] = stars;
        }

        /// <summary>
        /// Sets the five GamePlay power flags from the fourth score row, reading Language, Launch,
        /// Music, Review and Sound in that order. An empty value or "0" gives false, and any other
        /// text gives true.
        /// </summary>
        private static void AssignGamePowerStatus(tblScore tblScore)
        {
            if (tblScore.Language != "")
            {
                if (tblScore.Language == "0")
                {
                    GamePlay.Instance.is_power_active[0] = false;
                }
                else GamePlay.Instance.is_power_active[0] = true;
            }
            else
            {
                GamePlay.Instance.is_power_active[0] = false;
            }
            if (tblScore.Launch != "")
            {
                if (tblScore.Launch == "0")
                {
                    GamePlay.Instance.is_power_active[1] = false;
                }
                else GamePlay.Instance.is_power_active[1] = true;
            }
            else
            {
                GamePlay.Instance.is_power_active[1] = false;
            }
            if (tblScore.Music != "")
            {
                if (tblScore.Music == "0")
                {
                    GamePlay.Instance.is_power_active[2] = false;
                }
                else GamePlay.Instance.is_power_active[2] = true;
            }
            else
            {
                GamePlay.Instance.is_power_active[2] = false;
            }
            if (tblScore.Review != "")
            {
                if (tblScore.Review == "0")
                {
                    GamePlay.Instance.is_power_active[3] = false;
                }
                else GamePlay.Instance.is_power_active[3] = true;
            }
            else
            {
                GamePlay.Instance.is_power_active[3] = false;
            }
            if (tblScore.Sound != "")
            {
                if (tblScore.Sound == "0")
                {
                    GamePlay.Instance.is_power_active[4] = false;
                }
                else GamePlay.Instance.is_power_active[4] = true;
            }
            else
            {
                GamePlay.Instance.is_power_active[4] = false;
            }
        }
        /// <summary>
        /// Reads the second score row. Level and TotalCoin are converted with no empty check, so
        /// they must hold numbers; the five power counts treat an empty value as 0.
        /// </summary>
        private static void AssignToyBlastValues(tblScore tblScore)
        {
            LevelNumber = Convert.ToInt32(tblScore.Level);
            TotalCoins = Convert.ToInt32(tblScore.TotalCoin);
            if (tblScore.Language != "") _power_count[0] = Convert.ToInt32(tblScore.Language); else _power_count[0] = 0;
            if (tblScore.Launch != "") _power_count[1] = Convert.ToInt32(tblScore.Launch); else _power_count[1] = 0;
            if (tblScore.Music != "") _power_count[2] = Convert.ToInt32(tblScore.Music); else _power_count[2] = 0;
            if (tblScore.Review != "") _power_count[3] = Convert.ToInt32(tblScore.Review); else _power_count[3] = 0;
            if (tblScore.Sound != "") _power_count[4] = Convert.ToInt32(tblScore.Sound); else _power_count[4] = 0;
        }

        /// <summary>
        /// Reads the third score row into LevelPage: counts 0 to 2 come from Language, Launch and
        /// Music, and active flags 0 to 2 from Review, Sound and TotalCoin. For TotalCoin only "0"
        /// and "1" set the flag; any other non-empty text leaves it as it was.
        /// </summary>
        private static void AssignLevelPagePower(tblScore tblScore)
        {
            if (tblScore.Language != "") LevelPage.Instance._power_count[0] = Convert.ToInt32(tblScore.Language); else LevelPage.Instance._power_count[0] = 0;
            if (tblScore.Launch != "") LevelPage.Instance._power_count[1] = Convert.ToInt32(tblScore.Launch); else LevelPage.Instance._power_count[1] = 0;
            if (tblScore.Music != "") LevelPage.Instance._power_count[2] = Convert.ToInt32(tblScore.Music); else LevelPage.Instance._power_count[2] = 0;
            if (tblScore.Review != "")
            {
                if (tblScore.Review == "0")
                {
                    LevelPage.Instance.is_active_power[0] = false;
                }
                else LevelPage.Instance.is_active_power[0] = true;
            }
            else
            {
                LevelPage.Instance.is_active_power[0] = false;
            }
            if (tblScore.Sound != "")
            {
                if (tblScore.Sound == "0")
                {
                    LevelPage.Instance.is_active_power[1] = false;
                }
                else LevelPage.Instance.is_active_power[1] = true;
            }
            else
            {
                LevelPage.Instance.is_active_power[1] = false;
            }
            if (tblScore.TotalCoin != "")
            {
                if (tblScore.TotalCoin == "0")
                {
                    LevelPage.Instance.is_active_power[2] = false;
                }
                else if (tblScore.TotalCoin == "1")
                {
                    LevelPage.Instance.is_active_power[2] = true;
                }
            }
            else
            {
                LevelPage.Instance.is_active_power[2] = false;
            }
        }
        private void GetTotalScore()
        {
        }

        /// <summary>
        /// Writes LevelNumber as text to the main row with the given ID. The overload below also
        /// writes a coin total.
        /// </summary>
        public static void storeLevelAndTotalScore(int ID)
        {
            try
            {
                DatabaseHelperClass dbHelperClass = new DatabaseHelperClass();
                dbHelperClass.UpdateMainLevel(LevelNumber + "", ID);
            }
            catch { }
        }

        public static void storeLevelAndTotalScore(int ID, int totalCoins)
        {
            try
            {
                DatabaseHelperClass dbHelperClass = new DatabaseHelperClass();
                dbHelperClass.UpdateMainLevel(LevelNumber + "", ID, totalCoins + "");
            }
            catch { }
        }

        /// <summary>
        /// Saves the finished level's result from GamePlay. If the cache holds 0 for that level, a
        /// new star row is inserted with the stars and score; otherwise the existing row is
        /// updated. GamePlay.levelNumber starts at 1 and must not exceed 700.
        /// </summary>
        public static void storeCoinForLevel()
        {
            try
            {
                // A zero here is taken to mean that no row exists yet, since GetCScoreList fills
                // the cache from the stored rows.
                if (Instance.adventure_starList_[GamePlay.levelNumber - 1] == 0)
                {
                    Instance.adventure_starList_[GamePlay.levelNumber - 1] = GamePlay.levelStar;
                    DatabaseHelperClass dbHelperClass = new DatabaseHelperClass();
                    dbHelperClass.Insert(new tblStar(GamePlay.levelNumber + "", Convert.ToString(GamePlay.levelStar), Convert.ToString(GamePlay.levelScore)));
                }
                else
                {
                    // The cached star count only ever goes up, and UpdateLevelInfo keeps the
                    // row's higher stars and higher score.
                    if (Instance.adventure_starList_[GamePlay.levelNumber - 1] < GamePlay.levelStar)
                    {
                        Instance.adventure_starList_[GamePlay.levelNumber - 1] = GamePlay.levelStar;
                    }
                    DatabaseHelperClass dbHelperClass = new DatabaseHelperClass();
                    dbHelperClass.UpdateLevelInfo(GamePlay.levelNumber + "", GamePlay.levelStar + "", GamePlay.levelScore.ToString());
                }
            }
            catch { }
        }

        public void drawSetting()
        {
        }
        //---------------------------- End Setting Page--------------------

        public static void ResetGame()
        {
        }
    }
}
