/*
 * Shows a pop-up with an animated prompt and a close button over a 70% dark overlay; the prompt
 * cycles through 16 frames taken from a sprite sheet. ReInitialize restarts at frame 1 and slides
 * the box from 500 px above to rest. A tap on the animated prompt calls ShowInterStitialAd(false),
 * and a tap on the close button calls GamePlay's UserClosedVideoWithoutReward. Either tap ends
 * gesture reading for the frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Toy_Blast;
using TweenEngine;

namespace Shared
{
    class RewardVideoPopUp : GameScreen
    {
        static RewardVideoPopUp _instance;
        TweenAccesors.TweenObject _tween;
        public static RewardVideoPopUp Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RewardVideoPopUp();
                }
                return _instance;
            }
        }
        public RewardVideoPopUp()
        {
            isBottomAddAvailable = true;
            isTopAddAvailable = true;
            isServerAddAvailable = false;
            myGestureType = GestureType.Tap;
        }
        public override void Initialize()
        {
            // ReInitialize and Draw use _tween, so Initialize must run first.
            _tween = new TweenAccesors.TweenObject();
            base.Initialize();
        }
        public override void ReInitialize()
        {
            video_frame = 1;
            _tween.Location = new Vector2(0, -500);
            _tween.Equation = TweenEquations.easeOutBack;
            screenManager.UpdateTweenTarget(_tween, (int)TweenMemberType.Location_Y, 1f, 0);
            base.ReInitialize();
        }
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, new Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            spriteBatch.Draw(GamePlay.Instance.SpriteArray[34], new Vector2(Device_Width / 2, Device_Height / 2) + _tween.Location, null, Color.White, 0.0f, new Vector2(GamePlay.Instance.SpriteArray[34].Width / 2, GamePlay.Instance.SpriteArray[34].Height / 2), 1.0f, SpriteEffects.None, 0f);
            if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
            {
                // The source rectangle, rotation and origin come from the GamePlay._sprites entry
                // named by a prefix plus video_frame; the frame is drawn at 70% scale and centred
                // horizontally.
                spriteBatch.Draw(GamePlay.Instance.SpriteArray[22], new Vector2(Device_Width / 2, 370 + _tween.Location.Y), GamePlay._sprites["videonex" + video_frame]._source, Color.White, GamePlay._sprites["videonex" + video_frame].angle, GamePlay._sprites["videonex" + video_frame].center, 0.7f, SpriteEffects.None, 0f);
                spriteBatch.Draw(LevelPage.Instance._textures[10], new Vector2(530, 145 + _tween.Location.Y), Color.White);
            }
            else
            {
                spriteBatch.Draw(GamePlay.Instance.SpriteArray[22], new Vector2(Device_Width / 2, 530 + _tween.Location.Y), GamePlay._sprites["videonex" + video_frame]._source, Color.White, GamePlay._sprites["videonex" + video_frame].angle, GamePlay._sprites["videonex" + video_frame].center, 0.7f, SpriteEffects.None, 0f);
                spriteBatch.Draw(LevelPage.Instance._textures[10], new Vector2(370, 310 + _tween.Location.Y), Color.White);
            }
            base.Draw(gameTime);
        }
        /// <summary>
        /// Counts Update calls between frame steps.
        /// </summary>
        int delay = 0;
        int video_frame;
        public override void Update(GameTime gameTime)
        {
            // video_frame advances on every third call: delay goes 0, 1, 2, then resets as the
            // frame steps, and frame 16 is followed by frame 1.
            if (delay < 2)
            {
                delay++;
            }
            else
            {
                delay = 0;
                if (video_frame < 16)
                {
                    video_frame++;
                }
                else
                {
                    video_frame = 1;
                }
            }
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    // The hit size uses the current frame's source size at the same 0.7 scale Draw
                    // uses, so it changes as the frames change.
                    int width = (int)(GamePlay._sprites["videonex" + video_frame]._source.Width * 0.7f);
                    int height = (int)(GamePlay._sprites["videonex" + video_frame]._source.Height * 0.7f);
                   
                    if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
                    {
                        // Hit rectangles ignore the tween offset and are tested even while the box
                        // slides in.
                        if (screenManager.checkPoints(new Rectangle((Device_Width - width) / 2, 320, width, height)) == true)
                        {
                            screenManager.ShowInterStitialAd(false);
                            break;
                        }
                        // The close button's hit rectangle at (530, 145) matches where Draw puts
                        // it once the tween Y is 0.
                        if (screenManager.checkPoints(new Rectangle(530, 145, LevelPage.Instance._textures[10].Width, LevelPage.Instance._textures[10].Height)) == true)
                        {
                            GamePlay.Instance.UserClosedVideoWithoutReward();
                            break;
                        }
                    }
                    else
                    {
                        // Portrait runs the same two tests at the portrait positions: y 480 for
                        // the prompt and (370, 310) for the close button.
                        if (screenManager.checkPoints(new Rectangle((Device_Width - width) / 2, 480, width, height)) == true)
                        {
                            screenManager.ShowInterStitialAd(false);
                            break;
                        }
                        if (screenManager.checkPoints(new Rectangle(370, 310, LevelPage.Instance._textures[10].Width, LevelPage.Instance._textures[10].Height)) == true)
                        {
                            GamePlay.Instance.UserClosedVideoWithoutReward();
                            break;
                        }
                    }
                }
            }
            base.Update(gameTime);
        }
    }
}
