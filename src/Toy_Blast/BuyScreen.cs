/*
 * Shows an offer of five extra moves for 50 of MainPage.TotalCoins over a dimmed game screen, with
 * the panel sliding down from above. Taps are read only once the slide-in has finished. The close
 * button returns to gameplay with GamePlay.canGoFurther set, while Continue sets the move count,
 * takes the coins, writes the new total through DBHelper and returns with GamePlay touch detection
 * re-enabled. isBuyScreen is a static flag cleared on either exit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using TweenEngine;
using TweenAccesors;
namespace Toy_Blast
{
    class BuyScreen : GameScreen
    {
        static BuyScreen _instance = null;
        public static bool isBuyScreen = false;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static BuyScreen Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new BuyScreen();
                return _instance;
               
            }
        }
        public BuyScreen()
        {
            this.myGestureType = GestureType.Tap;
        }
        
        public override void Initialize()
        {
            // Non-English text gets a smaller scale than English.
            switch (ScreenManager.language)
            {
                case ScreenManager.Language.English:
                    {
                        Text_Scaling = 0.7f;
                    }
                    break;
                case ScreenManager.Language.NonEnglish:
                    {
                        Text_Scaling = 0.5f;
                    }
                    break;
            }
                base.Initialize();
        }

        public override void ReInitialize()
        {
            // A fresh tween each time the screen is shown starts the panel 300 px above its
            // resting place and eases it down to 0 over one second with a small overshoot.
            _tween = new TweenObject();
            _tween.Location = Vector2(0, -300);
            _tween.Equation = TweenEquations.easeOutBack;
            Tween.to(_tween, (int)TweenMemberType.Location_Y, 1f).target(0).ease(_tween.Equation).start(this.screenManager.tweenManager);
            base.ReInitialize();
        }


        public override void LoadContent()
        {
            base.LoadContent();
        }
        TweenObject _tween;
        public override void Update(GameTime gameTime)
        {
            
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    // Y is exactly 0 only after the slide-in ends; the hit areas below ignore the
                    // tween offset, so this gate keeps them over the buttons as drawn, and X is
                    // never tweened.
                    if (this._tween.Location.Y == 0)
                    {
                        // Close button: same top-left corner and texture size as the image drawn
                        // in Draw.
                        if (this.screenManager.checkPoints(Vector2(Device_Width / 2 + 130, Device_Height / 2 - 95), LevelPage.Instance._textures[10].Width, LevelPage.Instance._textures[10].Height))
                        {
                            isBuyScreen = false;
                            GamePlay.Instance.canGoFurther = true;
                            this.screenManager.swapScreen();
                            // Leaving the loop leaves any further queued gestures for the next
                            // screen to read.
                            break;
                        }

                        else if ( this.screenManager.checkPoints(Vector2((Device_Width - MainPage.Instance._texture[4].Width) / 2, (Device_Height - MainPage.Instance._texture[4].Height) / 2 + 150), MainPage.Instance._texture[4].Width, MainPage.Instance._texture[4].Height))
                        {
                            // The move count is set to 5, not added to what remains.
                            GamePlay.moves = 5;
                            MainPage.TotalCoins = MainPage.TotalCoins - 50;
                            // Passes the already reduced total, so the stored value matches
                            // MainPage.TotalCoins.
                            UpdateDatabaseInfo(5, MainPage.TotalCoins);
                            isBuyScreen = false;
                            GamePlay.Instance.canDetectTouch = true;
                            this.screenManager.swapScreen();
                        }
                    }
                }
            }

            base.Update(gameTime);
        }
        /// <summary>
        /// Any exception from the database write is swallowed, so a failed write leaves the
        /// in-memory coin total changed but not stored.
        /// </summary>
        private void UpdateDatabaseInfo(int power, int updatedValue)
        {
            try
            {
                DBHelper.DatabaseHelperClass helper = new DBHelper.DatabaseHelperClass();
                helper.UpdatePowerInfo(power, 2, updatedValue + "", MainPage.TotalCoins + "");
            }
            catch
            {
            }
        }
        public override void Draw(GameTime gameTime)
        {
            // A full-screen black overlay at 70% opacity dims the game behind the panel.
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black*0.7f);
            spriteBatch.Draw(GamePlay.Instance._assets[28], Vector2(Device_Width / 2, Device_Height / 2) + _tween.Location, null, Color.White, 0f, Vector2(GamePlay.Instance._assets[28].Width / 2, GamePlay.Instance._assets[28].Height / 2), 1f, SpriteEffects.None, 0);
            // Text is drawn at 0.8 scale, so it is centred on 0.8 times its measured width: on a
            // 480 px screen a 300 px string becomes 240 px and starts at x 120.
            spriteBatch.DrawString(Bitmap_Font, "Get extra 5 moves", Vector2((Device_Width - (0.8f* Bitmap_Font.MeasureString("Get extra 5 moves").X))/2, Device_Height / 2-7) + _tween.Location, Color.Orange, 0, Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(Bitmap_Font, "for 50 cookies", Vector2((Device_Width - (0.8f* Bitmap_Font.MeasureString("for 50 cookies").X)) / 2, Device_Height / 2+27) + _tween.Location, Color.Orange, 0, Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0);


            spriteBatch.Draw(MainPage.Instance._texture[4], Vector2((Device_Width - MainPage.Instance._texture[4].Width) / 2, (Device_Height - MainPage.Instance._texture[4].Height) / 2 + 150) + _tween.Location, Color.White);
            
            spriteBatch.DrawString(Bitmap_Font, "Continue", Vector2((Device_Width - (0.8f* Bitmap_Font.MeasureString("Continue").X)) / 2, (Device_Height - MainPage.Instance._texture[4].Height) / 2 + 168) + _tween.Location, Color.White, 0, Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0);

            spriteBatch.Draw(LevelPage.Instance._textures[10], Vector2(Device_Width / 2 + 130, Device_Height / 2 - 95) + _tween.Location, Color.White);

            // The coin counter is drawn outside the tween offset, so it stays fixed in the
            // top-left corner during the slide-in.
            spriteBatch.Draw(GamePlay.Instance._assets[10], Vector2(10, 10), Color.White);
            spriteBatch.DrawString(Bitmap_Font, MainPage.TotalCoins + "", Vector2(70f, 22.5f), Color.Chocolate, 0, Vector2(0f, 0f), 0.75f, SpriteEffects.None, 0);

            base.Draw(gameTime);
        }
    }

}
