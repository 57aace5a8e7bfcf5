/*
 * Shows a three-button modal over a dimmed screen. The modal drops in from above, animates the
 * tapped button, slides away and then changes screen according to the choice. ReInitialize parks
 * the tween object 600 px above and tweens its Y to 0, and Draw and the hit tests add that Y so
 * the panel and buttons move together. A tap in Update records the button index, and UpdateScale
 * grows then shrinks that button and starts an exit tween toward Y 850. When Update sees Y at
 * exactly 850 it runs updtion with the recorded index and then clears it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Security;
using Toy_Blast;
using TweenEngine;
using static TweenEngine.TweenAccesors;

namespace Shared
{
    sealed class MessageBox : GameScreen
    {
        const int massageBox_Width = 470;
        const int massageBox_Height = 532;

        /// <summary>
        /// These layout values are defaults; the constructor overwrites them by
        /// ScreenManager.language, and the default language case keeps them as initialized.
        /// </summary>
        int massageBoxBorderLine = 30;
        int Outer_gap = 0;


        int Buttons_InnerGap = 30;
        int offsetForInnerText = 6;
        int numberOfButton;
        int clickedButton;

        float innerTextsScaling = 0.8f;

        public massageState drawMassageOn;

        Texture2D[] Button = new Texture2D[2];
        public Texture2D massageBoxImage;

        bool isPauseScreen;

        public static int leftGap;


        /// <summary>
        /// Extra pixels added on each side of a drawn button, from 0 at rest up to 4 during a
        /// press, so a 110 px button is drawn up to 118 px square around the same centre.
        /// </summary>
        public int[] _scale = new int[3];

        /// <summary>
        /// True while the matching button is still growing in UpdateScale; it is cleared once that
        /// button reaches scale 4.
        /// </summary>
        public bool[] isClick = new bool[3];

        int[] button = new int[3] { 13, 12, 14 };
        static MessageBox massageBox;

        /// <summary>
        /// Private, so the single instance comes from Instance; only text scaling and the
        /// inner-text offset differ between the two languages.
        /// </summary>
        MessageBox()
        {
            isBottomAddAvailable = true;
            isTopAddAvailable = false;
            isServerAddAvailable = true;
            myGestureType = GestureType.Tap;
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    {
                        Text_Scaling = 0.75f;
                        massageBoxBorderLine = 30;
                        Buttons_InnerGap = 25;
                        offsetForInnerText = 6;
                        innerTextsScaling = 0.8f;
                    }
                    break;
                case ScreenManager.Language.NonEnglish:
                    {
                        Text_Scaling = 0.6f;
                        massageBoxBorderLine = 30;
                        Buttons_InnerGap = 25;
                        offsetForInnerText = 0;
                        innerTextsScaling = 0.8f;
                    }
                    break;
                default:
                    break;
            }
        }
        public static MessageBox Instance
        {
            get
            {
                if (massageBox == null)
                {
                    massageBox = new MessageBox();
                }
                return massageBox;
            }
        }
        public override void Initialize()
        {
            // ReInitialize, Draw and Update all read _tweenObject, so Initialize must run before
            // them.
            _tweenObject = new TweenObject();
            numberOfButton = 3;
            base.Initialize();
        }

        public override void ReInitialize()
        {
            isServerAddAvailable = true;
            for (int i = 0; i < isClick.Length; i++)
            {
                isClick[i] = false;
                _scale[i] = 0;
            }
            isButtonClicked = false;
            leftGap = Device_Width;
            // -1 means no choice is pending; Update accepts a tap only while this is -1 and
            // isButtonClicked is false.
            clickedButton = -1;
            _tweenObject.Equation = TweenEquations.easeOutBack;
            // Start 600 px above rest and tween Y to 0 with an overshooting ease, so the box drops
            // into place.
            _tweenObject.Location = new Vector2(0, -600);
            screenManager.UpdateTweenTarget(_tweenObject, (int)TweenMemberType.Location_Y, 1f, 0);
            base.ReInitialize();
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void SetAdRectangle()
        {
            // Reserves an 80 px strip across the full device width at the top of the screen as the
            // ad rectangle.
            int height = 80;
            screenManager.adProviderRectangle = new Microsoft.Xna.Framework.Rectangle(0, 0, Device_Width, height);
            base.SetAdRectangle();
        }

        public bool isButtonClicked;




        public override void Draw(GameTime gameTime)
        {

            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            spriteBatch.Draw(GamePlay.Instance.SpriteArray[7], new Vector2(Device_Width / 2, Device_Height / 2) + _tweenObject.Location, null, Color.White, 0.0f, new Vector2(GamePlay.Instance.SpriteArray[7].Width / 2, GamePlay.Instance.SpriteArray[7].Height / 2), 1.0f, SpriteEffects.None, 0f);

            {
                // Buttons sit 130 px apart at x 55, 185 and 315 and y 360 plus the tween Y;
                // subtracting _scale from the corner and adding twice it to the size grows each
                // button evenly about its centre.
                for (int i = 0; i < 3; i++)
                {
                    //Scale
                    spriteBatch.Draw(GamePlay.Instance.SpriteArray[38 + i], new Rectangle(55 + i * 130 - _scale[i], 360 + (int)_tweenObject.Location.Y - _scale[i], 110 + 2 * _scale[i], 110 + 2 * _scale[i]), Color.White);
                }
            }

            spriteBatch.Draw(GamePlay.Instance.SpriteArray[6], new Vector2((Device_Width - GamePlay.Instance.SpriteArray[6].Width) / 2, 230) + _tweenObject.Location, Color.White);

            base.Draw(gameTime);
        }

        bool canDetectTouch;
        TweenObject _tweenObject;
        public override void Update(GameTime gameTime)
        {
            // 850 is the target of the exit tween started in UpdateScale; clickedButton goes back
            // to -1 so later frames that still see 850 call updtion(-1), which does nothing.
            if (_tweenObject.Location.Y == 850)
            {
                screenManager.tweenManager.killTarget(_tweenObject);
                updtion(clickedButton);
                clickedButton = -1;
            }
            UpdateScale();
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();

                if (gesture.GestureType == GestureType.Tap)
                {

                    // A tap on the ad area ends gesture reading for this frame, so no button is
                    // tested against it.
                    if (screenManager.isClickOnAdd() == true)
                    {
                        break;
                    }

                    // Taps are ignored while a press animates or a choice waits for the exit
                    // tween, so only one choice is acted on.
                    if (!isButtonClicked && clickedButton == -1)
                    {

                        if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                if (screenManager.checkPoints(new Rectangle(215 + i * 130, 195 + (int)_tweenObject.Location.Y, 110, 110)))
                                {
                                    AudioManager.PlaySound("click");
                                    isButtonClicked = true;
                                    isClick[i] = true;
                                    clickedButton = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                // Portrait hit rectangles equal the drawn button rectangles
                                // without press scaling; break keeps the first button hit.
                                if (screenManager.checkPoints(new Rectangle(55 + i * 130, 360 + (int)_tweenObject.Location.Y, 110, 110)))
                                {
                                    AudioManager.PlaySound("click");
                                    isButtonClicked = true;
                                    isClick[i] = true;
                                    clickedButton = i;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Called once per Update. For a tapped button, _scale rises 1, 2, 3, then is set to 4 and
        /// isClick is cleared; it then falls 3, 2, 1, 0, about eight calls in all. With
        /// screenNumber 0, the default, reaching 0 also starts the exit.
        /// </summary>
        public void UpdateScale(int screenNumber = 0)
        {
            if (isButtonClicked)
            {
                for (int i = 0; i < isClick.Length; i++)
                {
                    if (isClick[i])
                    {
                        if (_scale[i] + 1 < 4)
                        {
                            _scale[i]++;
                        }
                        else
                        {
                            _scale[i] = 4;
                            isClick[i] = false;
                        }
                    }
                    else
                    {
                        // Buttons that are not growing shrink toward 0; buttons already at rest
                        // simply stay at 0.
                        if (_scale[i] - 1 > 0)
                        {
                            _scale[i]--;
                        }
                        else
                        {
                            _scale[i] = 0;
                            // Only the tapped button returning to 0 triggers the exit;
                            // clickedButton stays set so updtion knows the choice when the tween
                            // ends.
                            if (screenNumber == 0 && i == clickedButton)
                            {
                                isButtonClicked = false;
                                screenManager.tweenManager.killTarget(_tweenObject);
                                // Restart from Y 0 with an elastic ease toward 850, the value
                                // Update waits for.
                                _tweenObject.Equation = TweenEquations.easeInOutElastic;
                                _tweenObject.Location = new Vector2(0, 0);
                                screenManager.UpdateTweenTarget(_tweenObject, (int)TweenMemberType.Location_Y, 1f, 850);
                            }
                        }
                    }
                }
            }
        }
        public void updtion(int updationValue)
        {
            // Index 0 opens the main page, 1 swaps screen and reinitializes gameplay, and 2 only
            // swaps screen; any other value does nothing.
            switch (updationValue)
            {
                case 0:
                    {
                        screenManager.setCurrentScreen(MainPage.Instance, false, false);
                    }
                    break;
                case 1:
                    {
                        screenManager.swapScreen();
                        GamePlay.Instance.ReInitialize();
                    }
                    break;
                case 2:
                    {
                        screenManager.swapScreen();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
