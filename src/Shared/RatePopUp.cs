/*
 * Shows a rating prompt that slides down over an 80% dark overlay and offers two choices: close,
 * or close and request a review through FeedbackHelper. ReInitialize places the tween 500 px above
 * and tweens Y to 0. Update accepts taps only once the tween rests at (0, 0), and both choices
 * call swapScreen. Landscape lays the buttons side by side and portrait stacks them, and each Draw
 * branch pairs with the hit rectangles of the same orientation in Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using Toy_Blast;
using TweenEngine;

namespace Shared
{
    class RatePopUp : GameScreen
    {
        static RatePopUp _instance;
        TweenAccesors.TweenObject _tween;
        /// <summary>
        /// False until the slide-in finishes, so taps during the animation are read and dropped.
        /// </summary>
        bool can_touch_detect;
        public static RatePopUp Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RatePopUp();
                }
                return _instance;
            }
        }
        public override void Initialize()
        {
            // ReInitialize uses _tween, so Initialize must run first.
            _tween = new TweenAccesors.TweenObject();
            base.Initialize();
        }
        public RatePopUp()
        {
            myGestureType = GestureType.Tap;
        }
        public override void ReInitialize()
        {
            can_touch_detect = false;
            _tween.Location = new Vector2(0, -500);
            _tween.Equation = TweenEquations.easeOutBack;
            screenManager.UpdateTweenTarget(_tween, (int)TweenMemberType.Location_Y, 1f, 0);
            base.ReInitialize();
        }
        public override void Update(GameTime gameTime)
        {
            // The location must equal (0, 0) exactly; the tween is then killed so it stops driving
            // _tween.
            if (!can_touch_detect && _tween.Location == new Vector2(0, 0))
            {
                can_touch_detect = true;
                screenManager.tweenManager.killTarget(_tween);
            }
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap && can_touch_detect == true)
                {
                    if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
                    {
                        // Landscape buttons are 160 by 60 at x 230 and 410 and y 390, which is
                        // where Draw places them at rest (430 minus the 40 px lift). Index 0 only
                        // closes; index 1 closes and asks for a review.
                        for (int i = 0; i < 2; i++)
                        {
                            if (screenManager.checkPoints(new Rectangle((230 + i * 180), 390, 160, 60)) == true)
                            {
                                switch (i)
                                {
                                    case 0:
                                        {
                                            screenManager.swapScreen();
                                        }
                                        break;
                                    case 1:
                                        {
                                            screenManager.swapScreen();
                                            Shared.Helpers.FeedbackHelper.Default.Review();
                                           
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }
                    }
                    else
                    {
                        // Portrait hit areas use the drawn rest positions: the review button at
                        // 540 - 90 = 450 and the close button at 635 - 90 = 545, both centred and
                        // 160 px wide. After a match, break ends gesture reading for this frame.
                        if (screenManager.checkPoints(new Rectangle((Device_Width - 160) / 2, 450, 160, 60)) == true)
                        {
                            screenManager.swapScreen();
                            Shared.Helpers.FeedbackHelper.Default.Review();
                            break;

                        }
                        if (screenManager.checkPoints(new Rectangle((Device_Width - 160) / 2, 545, 160, 60)) == true)
                        {
                            screenManager.swapScreen();
                            break;

                        }
                    }
                }
            }
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.8f);
            if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
            {
                int y = 40;
                // The panel is drawn around its centre at 85% scale and lifted 40 px.
                spriteBatch.Draw(GamePlay.Instance.SpriteArray[20], new Vector2((Device_Width / 2), (Device_Height / 2) - y) + _tween.Location, null, Color.White, 0.0f, new Vector2(GamePlay.Instance.SpriteArray[20].Width / 2, GamePlay.Instance.SpriteArray[20].Height / 2), 0.85f, SpriteEffects.None, 0f);
                // Text is centred with a scaled font as x = (Device_Width - 0.6 × measured width)
                // / 2; for example, a 400 px measure on an 800 px screen gives (800 - 240) / 2 =
                // 280.
                spriteBatch.DrawString(gameFont, "Enjoying Panda Farm?", new Vector2((Device_Width - (0.6f * gameFont.MeasureString("Enjoying Panda Farm?").X)) / 2, 210 - y) + _tween.Location, Color.White, 0f, new Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
                // The feedback message is split on '#' into lines drawn 28 px apart, each centred
                // on its own.
                string[] text = Helpers.FeedbackHelper.Default.Message.Split('#');

                for (int i = 0; i < text.Length; i++)
                {
                    spriteBatch.DrawString(gameFont, text[i], new Vector2((Device_Width - (0.4f * gameFont.MeasureString(text[i]).X)) / 2, (275 + i * 28) - y) + _tween.Location, Color.White, 0f, new Vector2(0, 0), 0.4f, SpriteEffects.None, 0);

                }
                string[] button_names = new string[]
                {
                    "may be later",
                    "rate now"
                };
                for (int i = 0; i < 2; i++)
                {
                    // SpriteArray[17 - i] picks 17 for the first button and 16 for the second, the
                    // same pairing the portrait branch uses.
                    spriteBatch.Draw(GamePlay.Instance.SpriteArray[17-i], new Rectangle((230 + i * 180), 430 + (int)_tween.Location.Y - y, 160, 60), Color.White);
                    // The label is centred inside the 160 px button at left + (160 - 0.5 ×
                    // measured width) / 2.
                    spriteBatch.DrawString(gameFont, button_names[i], new Vector2((230 + i * 180) + ((160 - (0.5f * gameFont.MeasureString(button_names[i]).X)) / 2), 445 - y) + _tween.Location, Color.Black, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                }
            }
            else
            {
                int y = 90;
                // Portrait places the panel by its top-left corner, centred on screen and lifted
                // 90 px.
                spriteBatch.Draw(GamePlay.Instance.SpriteArray[20], new Vector2((Device_Width - GamePlay.Instance.SpriteArray[20].Width) / 2, ((Device_Height - GamePlay.Instance.SpriteArray[20].Height) / 2) - y) + _tween.Location, Color.White);
                spriteBatch.DrawString(gameFont, "Enjoying Panda Farm?", new Vector2((Device_Width - (0.65f * gameFont.MeasureString("Enjoying Panda Farm?").X)) / 2, 345 - y) + _tween.Location,  Color.White, 0f, new Vector2(0, 0), 0.65f, SpriteEffects.None, 0);
                string[] text = Helpers.FeedbackHelper.Default.Message.Split('#');
                
                for (int i = 0; i < text.Length; i++)
                {
                    spriteBatch.DrawString(gameFont, text[i], new Vector2((Device_Width - (0.45f * gameFont.MeasureString(text[i]).X)) / 2, (410 + i * 28) - y) + _tween.Location,  Color.White, 0f, new Vector2(0, 0), 0.45f, SpriteEffects.None, 0);

                }
                string[] button_names = new string[]
                {
                    "may be later",
                    "rate now"
                };
               
                    // The review button is drawn above the close button, the reverse of the
                    // button_names order.
                    spriteBatch.Draw(GamePlay.Instance.SpriteArray[16], new Rectangle((Device_Width - 160) / 2, 540 + (int)_tween.Location.Y - y, 160, 60), Color.White);
                    spriteBatch.DrawString(gameFont, button_names[1], new Vector2((Device_Width - (0.55f*gameFont.MeasureString(button_names[1]).X)) / 2, 553 - y) + _tween.Location, Color.Black, 0f, new Vector2(0, 0), 0.55f, SpriteEffects.None, 0);
                    spriteBatch.Draw(GamePlay.Instance.SpriteArray[17], new Rectangle((Device_Width - 160) / 2, 635 + (int)_tween.Location.Y - y, 160, 60), Color.White);
                    spriteBatch.DrawString(gameFont, button_names[0], new Vector2((Device_Width - (0.5f*gameFont.MeasureString(button_names[0]).X)) / 2, 650 - y) + _tween.Location, Color.Black, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                
            }

            base.Draw(gameTime);
        }

    }
}
