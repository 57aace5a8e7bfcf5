using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using TweenEngine;
using TweenAccesors;
using Shared.Helpers;
using Toy_Blast;

#if !__IOS__
using Microsoft.Xna.Framework.Input.Touch;
#endif


#if __IOS__
using MonoTouch.UIKit;
using MonoTouch.MessageUI;
#endif

namespace Shared
{
	internal sealed class GameSummary : Shared.GameScreen
	{
		Color color = Color.Black;
		public Texture2D gameSummaryImage;
		Vector2 diff = new Vector2(0, 0);
		
		int Initial_YGap;
		bool IsHomeNextClicked;
		bool isScreenMove;
		Star[] _stars = new Star[3];
		public static int starNumber;
		public static bool isLevelComplete;
		public GamePets _sad_panda;
		#region GameSummay
		static GameSummary gameSummary;
		bool canDetectTouch;
		public Texture2D effect;
		TweenObject _tweenObject;
		int[] _scale = new int[3];
		bool[] isClick = new bool[3];
		bool isStartCoins;
		int coinCount;
		public static int coin_given;
		List<TweenTexture2D> _coins = new List<TweenTexture2D>();
		string tempSTR = "";
		public static GameSummary Instance
		{
			get
			{
				if (gameSummary == null)
					gameSummary = new GameSummary();

				return gameSummary;
			}
		}


		/// <summary>
		/// Initializes the content.
		/// </summary>
		private GameSummary()
		{
			myGestureType = GestureType.Tap;
			
				switch (ScreenManager.language)
				{
					case ScreenManager.Language.English:
						Initial_YGap = 140;
						break;
					case ScreenManager.Language.NonEnglish:
						Initial_YGap = 147;
						break;
				}
		}
		int y_extra_gap_orientation;
		int x_extra_gap_orientation;

		public override void Initialize()
		{
			_tweenObject = new TweenObject();
			int ext = 10;
			_stars[0] = new Star(Vector2(129, 296 + ext), 0.86f, MathHelper.ToRadians(-13), 1);
			_stars[1] = new Star(Vector2(238, 253 + ext), 1f, MathHelper.ToRadians(0), 10);
			_stars[2] = new Star(Vector2(347, 296 + ext), 0.86f, MathHelper.ToRadians(16), 19);
			base.Initialize();
		}

		int starCount;
		int currentScore;
		int best_score;
		public override void ReInitialize()
		{
			IsHomeNextClicked = false;
			
			UpdateConfiguration();
			best_score = 0;
			isStartCoins = false;
			if (isLevelComplete)
			{
                if (GamePlay.isGameSummaryPage && GamePlay.levelNumber % 10 == 0)
                {
                    screenManager.ShowInterStitialAd(false);
                }
				for (int i = 0; i < _stars.Length; i++)
				{
					_stars[i].Reset(1 + i * 15, i + 1);
				}

				DBHelper.DatabaseHelperClass dB = new DBHelper.DatabaseHelperClass();
				DBHelper.tblStar tbl = dB.ReadLevelInfo(GamePlay.levelNumber);

				starCount = GamePlay.starCount;
				currentScore = GamePlay.levelScore;
				if (tbl != null)
				{
					best_score = Convert.ToInt32(tbl.Score);
				}
				_coins.Clear();
				coinCount = MainPage.TotalCoins - coin_given;
				if (screenManager.screen_orientation == ScreenManager.Orientation.Portrait)
				{
					for (int i = 0; i < coin_given; i++)
					{
						_coins.Add(new TweenTexture2D(GamePlay.Instance._assets[3], Vector2(Device_Width / 2, 100), Vector2(0.45f, 0.45f), 0, Color.White));
					}
				}
				else
				{
					for (int i = 0; i < coin_given; i++)
					{
						_coins.Add(new TweenTexture2D(GamePlay.Instance._assets[3], Vector2(100, Device_Height / 2), Vector2(0.45f, 0.45f), 0, Color.White));
					}
				}
			}
			else
			{
				_sad_panda = new GamePets(GamePlay.Instance.panda_game.ToyName() + "2");
				_sad_panda.SetAnimation("lose", 3, true);
			}
			for (int i = 0; i < isClick.Length; i++)
			{
				isClick[i] = false;
				_scale[i] = 0;
			}
			IsButtonClicked = false;
			ButtonNumber = -1;
			isScreenMove = true;
			starNumber = 1;
			canDetectTouch = false;
			screenManager.tweenManager.killTarget(_tweenObject);
			_tweenObject.Equation = TweenEquations.easeOutElastic;
			_tweenObject.Location = Vector2(-500, 0);
			screenManager.UpdateTween(_tweenObject, (int)TweenMemberType.Location_X, 1, 500);
			base.ReInitialize();
		}

		/// <summary>
		/// Loads the contents to be used.
		/// </summary>
		public override void LoadContent()
		{
			base.LoadContent();
		}

		/// <summary>
		/// Used to update scale of home,refresh and next button on game end page
		/// </summary>
		public void UpdateScale()
		{
			if (IsButtonClicked)
			{
				for (int i = 0; i < isClick.Length; i++)
				{
					if (isClick[i])
					{
						if ((_scale[i] + 1) < 4)
							_scale[i]++;
						else
						{
							_scale[i] = 4;
							isClick[i] = false;
						}
					}

					else
					{
						if ((_scale[i] - 1) > 0)
							_scale[i]--;
						else
						{
							_scale[i] = 0;
							if (i == ButtonNumber)
							{
								IsButtonClicked = false;
								screenManager.tweenManager.killTarget(_tweenObject);
								_tweenObject.Equation = TweenEquations.easeInOutElastic;
								_tweenObject.Location = Vector2(0, 0);
								screenManager.UpdateTween(_tweenObject, (int)TweenMemberType.Location_X, 1, 600);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// This is used to draw game summary
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.75f);
			switch (isLevelComplete)
			{
				case true:
					DrawCompleteAlertScreen();
					break;

				default:
					DrawFailedAlertScreen();
					break;
			}
			base.Draw(gameTime);
		}

		public override void SetAdRectangle()
		{
			if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
			{
				screenManager.adProviderRectangle = Rectangle(0, 0, 0, 0);
			}
			else
			{
				screenManager.adProviderRectangle = Rectangle(0, 0, 480, 80);
			}
			base.SetAdRectangle();
		}
		public override void UpdateConfiguration()
		{
			if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
			{
				y_extra_gap_orientation = -140;
				x_extra_gap_orientation = 160;
				screenManager.adProviderRectangle = Rectangle(0, 0, 0, 0);
				isTopAddAvailable = true;
				isBottomAddAvailable = false;
				isServerAddAvailable = false;
			}
			else
			{
				isTopAddAvailable = false;
				isBottomAddAvailable = true;
				isServerAddAvailable = true;
				y_extra_gap_orientation = 10;
				x_extra_gap_orientation = 0;
				screenManager.adProviderRectangle = Rectangle(0, 0, 480, 80);
			}
			screenManager.tweenManager.killTarget(_tweenObject);
			_tweenObject.Location = Vector2(0, 0);
			_stars[0].SetPosition(129 + x_extra_gap_orientation, 296 + y_extra_gap_orientation);
			_stars[1].SetPosition(238 + x_extra_gap_orientation, 253 + y_extra_gap_orientation);
			_stars[2].SetPosition(347 + x_extra_gap_orientation, 296 + y_extra_gap_orientation);
			base.UpdateConfiguration();
		}

		/// <summary>
		/// Draw Failed alert dialog
		/// </summary>
		private void DrawFailedAlertScreen()
		{
			spriteBatch.Draw(gameSummaryImage, Vector2(_tweenObject.Location.X + Device_Width / 2, Device_Height / 2), null, Color.White, 0, Vector2(gameSummaryImage.Width / 2, gameSummaryImage.Height / 2), 1, SpriteEffects.None, 0);
			spriteBatch.DrawString(gameFont, "LEVEL FAILED", Vector2((Device_Width - 0.75f * gameFont.MeasureString("LEVEL FAILED").X) / 2 + _tweenObject.Location.X, 205 + y_extra_gap_orientation), Color.Brown, 0, Vector2(0, 0), 0.75f, SpriteEffects.None, 0);
			
			_sad_panda.Draw(spriteBatch, _tweenObject.Location.X+Device_Width / 2, Device_Height / 2+100);
			
			for (int i = 0; i < 2; i++)
			{
				spriteBatch.Draw(GamePlay.Instance.SpriteArray[38 + i], Rectangle((int)_tweenObject.Location.X + 120 + i * 150 - _scale[i] + x_extra_gap_orientation, 500 - _scale[i] +y_extra_gap_orientation, 85 + 2 * _scale[i], 85 + 2 * _scale[i]), Color.White);
			}
		}

		/// <summary>
		/// Draw succesfull alert dilog
		/// </summary>
		private void DrawCompleteAlertScreen()
		{
			spriteBatch.Draw(gameSummaryImage, Vector2(_tweenObject.Location.X + Device_Width / 2, Device_Height / 2), null, Color.White, 0, Vector2(gameSummaryImage.Width / 2, gameSummaryImage.Height / 2), 1, SpriteEffects.None, 0);
			int extra_Y = y_extra_gap_orientation;
			int extra_X = x_extra_gap_orientation;
			spriteBatch.DrawString(gameFont, "LEVEL COMPLETED", Vector2((Device_Width - 0.7f * gameFont.MeasureString("LEVEL COMPLETED").X) / 2 + _tweenObject.Location.X, 370 + y_extra_gap_orientation), Color.Brown, 0, Vector2(0, 0), 0.70f, SpriteEffects.None, 0);
            spriteBatch.Draw(LevelPage.star[1], Vector2(_tweenObject.Location.X + 129 + extra_X, 296 + extra_Y), null, Color.White, MathHelper.ToRadians(-13), Vector2(LevelPage.star[1].Width / 2, LevelPage.star[1].Height / 2), 0.86f, SpriteEffects.None, 0);
            spriteBatch.Draw(LevelPage.star[1], Vector2(_tweenObject.Location.X + 238 + extra_X, 253 + extra_Y), null, Color.White, MathHelper.ToRadians(0), Vector2(LevelPage.star[1].Width / 2, LevelPage.star[1].Height / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.Draw(LevelPage.star[1], Vector2(_tweenObject.Location.X + 347 + extra_X, 296 + extra_Y), null, Color.White, MathHelper.ToRadians(16), Vector2(LevelPage.star[1].Width / 2, LevelPage.star[1].Height / 2), 0.86f, SpriteEffects.None, 0);
            extra_Y = y_extra_gap_orientation + 50;
			spriteBatch.DrawString(Bitmap_Font, "Score", Vector2(_tweenObject.Location.X + 140 + extra_X, Initial_YGap + 250 + extra_Y), Color.White, 0, Vector2(0, 0), 0.65f, SpriteEffects.None, 0);
			spriteBatch.DrawString(gameFont, string.Concat(currentScore), Vector2(_tweenObject.Location.X + 140 + extra_X + (0.65f * Bitmap_Font.MeasureString("Score").X - 0.6f * gameFont.MeasureString("" + currentScore).X) / 2, Initial_YGap + 290 + extra_Y), Color.White, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);

			spriteBatch.DrawString(Bitmap_Font, "Best", Vector2(_tweenObject.Location.X + 280 + extra_X, Initial_YGap + 250 + extra_Y), Color.White, 0, Vector2(0, 0), 0.65f, SpriteEffects.None, 0);
			spriteBatch.DrawString(gameFont, string.Concat(best_score), Vector2(_tweenObject.Location.X + 280 + extra_X + (0.65f * Bitmap_Font.MeasureString("Best").X - 0.6f * gameFont.MeasureString("" + best_score).X) / 2, Initial_YGap + 290 + extra_Y), Color.White, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);

			for (int i = 0; i < 3; i++)
			{
				spriteBatch.Draw(GamePlay.Instance.SpriteArray[38 + i], Rectangle((int)_tweenObject.Location.X + 100 + extra_X + i * 100 - _scale[i], 520 + y_extra_gap_orientation - _scale[i], 85 + 2 * _scale[i], 85 + 2 * _scale[i]), Color.White);
			}

			for (int i = 0; i < starCount; i++)
			{
				_stars[i].Draw(spriteBatch, _tweenObject.Location);
			}
			
			spriteBatch.Draw(GamePlay.Instance._assets[10], Vector2(10, 10), Color.White);
			spriteBatch.DrawString(gameFont, coinCount + "", Vector2(70, 21), Color.Brown, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
			
			if (_coins.Count > 0)
			{
				for (int i = 0; i < _coins.Count; i++)
				{
					spriteBatch.Draw(_coins[i]._image, _coins[i].getPosition(), null, _coins[i].getColor(), 0, Vector2(_coins[i]._image.Width / 2, _coins[i]._image.Height / 2), _coins[i].getScale(), SpriteEffects.None, 0);
				}
			}
		}

		public override void Update(GameTime gameTime)
		{
			if (isLevelComplete)
			{
				if (_tweenObject.Location.X == 0)
				{
					canDetectTouch = true;
					for (int i = 0; i < starCount; i++)
					{
						_stars[i].Movement();
					}

					if (!isStartCoins)
					{
						float delay = 0;
						for (int i = 0; i < _coins.Count; i++)
						{
							Timeline.createParallel().beginParallel()
							   .beginSequence()
							   .push(Tween.to(_coins[i], (int)TweenAccesors.TweenTexture2D.TweenAccess.SCALE, 0.5f).target(0.6f, 0.6f).ease(TweenEquations.easeNone))
							   .push(Tween.to(_coins[i], (int)TweenAccesors.TweenTexture2D.TweenAccess.SCALE, 1f).target(0.25f, 0.25f).ease(TweenEquations.easeNone))
							   .end()
							   .push(Tween.to(_coins[i], (int)TweenAccesors.TweenTexture2D.TweenAccess.POSITION_XY, 1.5f).target(40, 34).ease(TweenEquations.easeInBack))
							   .end().Delay(delay)
							   .start(screenManager.tweenManager);
							delay = delay + 0.2f;
						}
						isStartCoins = true;
					}
					else
					{
						for (int i = 0; i < _coins.Count; i++)
						{
							if (_coins[i].getPosition() == Vector2(40, 34))
							{
								coinCount++;
								screenManager.tweenManager.killTarget(_coins[i]);
								_coins.RemoveAt(i);
								i--;
							}
						}
					}
				}


			}
			else
			{
				_sad_panda.Update(gameTime.ElapsedGameTime.Milliseconds);
				if (_tweenObject.Location.X == 0)
				{
					canDetectTouch = true;
				}
			}
			UpdateScale();
			if (_tweenObject.Location.X == 600)
			{
				switch (ButtonNumber)
				{
					case 0:
						ButtonNumber = -1;
						IsHomeNextClicked = true;
						screenManager.setCurrentScreen(MainPage.Instance, false, false);
						break;
					case 2:
						IsHomeNextClicked = true;
                        ButtonNumber = -1;
						screenManager.swapScreen();
                        screenManager.setCurrentScreen(LevelPage.Instance, false, false);

                        if (MainPage.settingArray[2] == 0)
                        {
                            if (GamePlay.levelNumber % 25 == 0)
                                FeedbackHelper.Default.Initialise(screenManager, true);
                        }
                        break;
					case 1:
						ButtonNumber = -1;
						IsHomeNextClicked = true;
						screenManager.swapScreen();
						GamePlay.Instance.ReInitialize();
						break;
					default:
						break;

				}
			}
			while (TouchPanel.IsGestureAvailable)
			{
				gesture = TouchPanel.ReadGesture();
				if ((gesture.GestureType == GestureType.Tap && canDetectTouch))
				{
					if (screenManager.isClickOnAdd())
					{
						break;
					}
					if (isLevelComplete)
					{
						if (!IsHomeNextClicked)
						{
							for (int i = 0; i < 3; i++)
							{
								if (screenManager.checkPoints(Rectangle((int)_tweenObject.Location.X + 100 +x_extra_gap_orientation+ i * 100 - _scale[i], 520 +y_extra_gap_orientation- _scale[i], 85 + 2 * _scale[i], 85 + 2 * _scale[i])))
								{
								   AudioManager.PlaySound("click");
									isScreenMove = false;
									ButtonNumber = i;
									isClick[i] = true;
									IsButtonClicked = true;
									IsHomeNextClicked = true;
									break;
								}
							}
						}
					}
					else
					{
						if (!IsHomeNextClicked)
						{
							for (int i = 0; i < 2; i++)
							{
								if (screenManager.checkPoints(Rectangle((int)_tweenObject.Location.X + 120 +x_extra_gap_orientation+ i * 150 - _scale[i], 500 - _scale[i] +y_extra_gap_orientation, 85 + 2 * _scale[i], 85 + 2 * _scale[i])))
								{
								   AudioManager.PlaySound("click");
									isScreenMove = false;
									ButtonNumber = i;
									isClick[i] = true;
									IsButtonClicked = true;
									IsHomeNextClicked = true;
									break;
								}
							}
						}
					}
				}
			}
			base.Update(gameTime);
		}

        void ShowMessageBox()
        {
            
        }
	}
	#endregion
}
