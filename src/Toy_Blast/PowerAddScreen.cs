/*
 * Shows a purchase popup for one power-up, identified by `_selected_power` (0–7), and charges
 * coins to add three uses of it. The caller sets `_selected_power` and then calls `ReInitialize`,
 * which picks the title, description and layout offsets that `Draw` uses. `Update` hit-tests taps
 * against the same two button rectangles that `Draw` paints: Cancel and a buy button labelled with
 * the price. A purchase changes the shared coin total and power counts in `MainPage` or
 * `LevelPage` and then saves them. If the player is short of coins, an Android alert is shown
 * instead.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Android.App;
using TweenEngine;
using TweenAccesors;
using System.Xml.Serialization;
using Shared;
using Toy_Blast.Code_Files;
using DBHelper;

namespace Toy_Blast
{
    class PowerAddScreen : GameScreen
    {
        public static PowerAddScreen Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PowerAddScreen();
                    
                }
                return _instance;
            }
        }
        /// <summary>
        /// Coin price for each power index, in the same order as the titles in `ReInitialize`. For
        /// example, index 2 ("Cross Rocket") costs 150 and index 5 ("Rocket") costs 50.
        /// </summary>
        int[] _power_rate = { 50, 100, 150, 200, 200, 50, 100, 150 };
        /// <summary>
        /// Indices 0–4 are tools whose counts live in `MainPage._power_count[index]`. Indices 5–7
        /// are boosters whose counts live in `LevelPage.Instance._power_count[index - 5]`. Any
        /// value outside 0–7 throws when the arrays are indexed.
        /// </summary>
        public int _selected_power;
        static PowerAddScreen _instance;
        Texture2D pop_up;
        String power_title;
        String _power_description;
        /// <summary>
        /// Vertical shift, in pixels, added to every description line in `Draw`.
        /// </summary>
        float ygap_power_description;
        /// <summary>
        /// Vertical shift, in pixels, added to the power icon's y position in `Draw`.
        /// </summary>
        int power_gap;

        public PowerAddScreen()
        {
            // The tap gesture set here is the only type `Update` handles; any other gesture it
            // reads is dropped.
            this.isBottomAddAvailable = true;
            this.myGestureType = GestureType.Tap;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Must run after `_selected_power` is set, because the title, description and both offsets
        /// are derived here and only read in `Draw`.
        /// </summary>
        public override void ReInitialize()
        {
            // Title order matches `_power_rate` and the index split used in `Update` and `Draw`.
            String[] _power_titles = { "Hammer Tool", "Rocket Tool", "Cross Rocket", "Ring Tool", "Paint Brush", "Rocket", "Bomb","Color Cube"};
            power_title = _power_titles[_selected_power];
            // A '#' inside a description marks a line break; `Draw` splits on it and stacks the
            // pieces.
            _power_description="";
            switch (_selected_power)
            {
                case 0:
                    _power_description = "Removes a single item.";
                    ygap_power_description = 0;
                    power_gap = 0;
                    break;
                case 1:
                    _power_description = "Removes all items in#a row.";
                    ygap_power_description = -10;
                    power_gap = -6;
                    break;
                case 2:
                    _power_description = "Removes all items in#a row and column.";
                    ygap_power_description = -10;
                    power_gap = -9;
                    break;
                case 3:
                    _power_description = "Removes all items of#same color.";
                    ygap_power_description = -10;
                    power_gap = -5;
                    break;
                case 4:
                    _power_description = "Changes color of a cube.";
                    ygap_power_description = 0;
                    power_gap = -8;
                    break;
                case 5:
                    _power_description = "Place a rocket at a random#place on the board";
                    ygap_power_description = 0;
                    power_gap = -8;
                    break;
                case 6:
                    _power_description = "Place a bomb at a random#place on the board.";
                    ygap_power_description = 0;
                    power_gap = -8;
                    break;
                case 7:
                    _power_description = "Place a color blast cube#at a random place#on the board.";
                    ygap_power_description = 0;
                    power_gap = -8;
                    break;
                // An unmatched index leaves the description empty and keeps whatever offsets the
                // previous selection set.
                default:
                    break;
            }
            base.ReInitialize();
        }

        public override void LoadContent()
        {
        }

        public override void Update(GameTime gameTime)
        {
            // Drains every queued gesture each frame, so several taps in one frame are each
            // hit-tested.
            while (TouchPanel.IsGestureAvailable)
            {
                this.gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    
                    int _diff = 0;
                    int _height = 0;
                    // These origins must match the button rectangles in `Draw`. In landscape,
                    // Cancel covers x 248–383 and the buy button covers x 418–553, both starting
                    // at y 380; in portrait they start at x 88 and 258, at y 530.
                    if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
                    {
                        _diff = 160;
                        _height = 380;
                    }
                    else
                    {
                        _diff = 0;
                        _height = 530;
                    }

                    for (int i = 0; i < 2; i++)
                    {
                        if (screenManager.checkPoints(this.Rectangle(_diff + 88 + i * 170, _height, 135, 50)))
                        {

                            // i = 0 is Cancel and i = 1 is the buy button; closing the popup just
                            // swaps the screen back.
                            switch (i)
                            {
                                case 0:
                                    screenManager.swapScreen();
                                    break;
                                case 1:
                                    // Example: with 120 coins, buying "Rocket" (index 5, price 50)
                                    // adds 3 to booster slot 0 and leaves 70 coins.
                                    if (MainPage.TotalCoins >= _power_rate[_selected_power])
                                    {
                                        // For tools, the local helper saves the new count together
                                        // with the updated coin total.
                                        if (_selected_power < 5)
                                        {
                                            MainPage._power_count[_selected_power] += 3;
                                            MainPage.TotalCoins -= _power_rate[_selected_power];
                                            UpdateDatabaseInfo(_selected_power, MainPage._power_count[_selected_power]);
                                        }
                                        else
                                        {
                                            // Boosters are counted at `index - 5`: Rocket goes to
                                            // slot 0, Bomb to 1 and Color Cube to 2.
                                            LevelPage.Instance._power_count[_selected_power - 5] +=3;
                                            MainPage.TotalCoins-=_power_rate[_selected_power];
                                            // The booster count is saved through `MainPage`'s
                                            // helper. The coin total is then passed to the local
                                            // helper under key 5.
                                            MainPage.UpdateDatabaseInfo(_selected_power - 5, LevelPage.Instance._power_count[_selected_power - 5], 3, 0);
                                            UpdateDatabaseInfo(5, MainPage.TotalCoins);
                                        }
                                        screenManager.swapScreen();
                                    }
                                    else
                                    {
                                        // The popup stays open here; it is closed only by the
                                        // alert's Ok handler.
                                        ShowMessage();
                                    }
                                    break;
                                default: break;
                            }

                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Dims the whole screen with 70% black before the popup is drawn over it.
            spriteBatch.Draw(screenManager.blank, this.Rectangle(0, 0, this.Device_Width, this.Device_Height), Color.Black * 0.7f);
            // Reuses the game summary's background image as the popup frame, centred on the
            // device.
            pop_up = GameSummary.Instance.gameSummaryImage;
            spriteBatch.Draw(pop_up, Vector2(this.Device_Width / 2, this.Device_Height / 2), null, Color.White, 0, this.Vector2(pop_up.Width / 2, pop_up.Height / 2), 1f, SpriteEffects.None, 0);
            if (screenManager.screen_orientation == ScreenManager.Orientation.Landscape)
            {
                // Centres the title by measuring it at the same 1.3 scale it is drawn with.
                spriteBatch.DrawString(this.Bitmap_Font, power_title, Vector2((this.Device_Width - 1.3f * this.Bitmap_Font.MeasureString(power_title).X) / 2, 60), Color.Yellow, 0, Vector2(0, 0), 1.3f, SpriteEffects.None, 0);
                pop_up = GamePlay.Instance._assets[1];
                int _dif = 160;
                spriteBatch.Draw(pop_up, Vector2(this.Device_Width / 2, 180), null, Color.White, 0, this.Vector2(pop_up.Width / 2, pop_up.Height / 2), 1f, SpriteEffects.None, 0);
                // Tools draw their own texture at `_assets[14 + index]`. Boosters are cut from
                // sprite sheet texture 13 by name: index 5 maps to "Rotor", 6 to "Bomb" and 7 to
                // "Collect_Color_Blast".
                if (_selected_power < 5)
                    spriteBatch.Draw(GamePlay.Instance._assets[14 + _selected_power], Vector2(this.Device_Width / 2 - 30, 190 + power_gap), null, Color.White, 0, this.Vector2(GamePlay.Instance._assets[14 + _selected_power].Width / 2, GamePlay.Instance._assets[14 + _selected_power].Height / 2), 1f, SpriteEffects.None, 0);
                else {
                    String[] _names = { "Rotor", "Bomb", "Collect_Color_Blast" };
                    spriteBatch.Draw(LevelPage.Instance._textures[13], Vector2(this.Device_Width / 2 - 30, 190+power_gap), new Rectangle?(GamePlay._sprites[_names[_selected_power - 5]]._source), Color.White, GamePlay._sprites[_names[_selected_power - 5]].angle, GamePlay._sprites[_names[_selected_power - 5]].center, 0.9f, SpriteEffects.None, 0);
                }


                spriteBatch.DrawString(this.Bitmap_Font, "X 3", Vector2(270 + _dif, 165), Color.Yellow, 0, Vector2(0, 0), 1, SpriteEffects.None, 0);
                String[] _power_description_lines = _power_description.Split('#');
                for (int i = 0; i < _power_description_lines.Length; i++)
                {
                    spriteBatch.DrawString(this.Bitmap_Font, _power_description_lines[i], Vector2((this.Device_Width - 0.7f * this.Bitmap_Font.MeasureString(_power_description_lines[i]).X) / 2, 290 + i * (28) + ygap_power_description), Color.White, 0, Vector2(0, 0), 0.7f, SpriteEffects.None, 0);
                }
                // The buy button shows the price rather than a word.
                String[] _labels = { "Cancel", _power_rate[_selected_power] + "" };
                float[] _lableGap = { 5, 0 };

                for (int i = 0; i < 2; i++)
                {
                    // These rectangles are the tap targets tested in `Update`, so moving them
                    // means changing both places.
                    spriteBatch.Draw(GamePlay.Instance._assets[2], Rectangle(_dif + 88 + i * 170, 380, 135, 50), Color.White);
                    spriteBatch.DrawString(this.Bitmap_Font, _labels[i], Vector2(_dif + 88 + i * (180) + 40, 385 + _lableGap[i]), Color.White, 0, Vector2(0, 0), 0.65f + i * 0.1f, SpriteEffects.None, 0);
                }
            }
            else
            {
                // Portrait uses the game font at 0.8 scale for the title and lays everything out
                // lower on the screen.
                spriteBatch.DrawString(GameScreen.gameFont, power_title, Vector2((this.Device_Width - 0.8f * GameScreen.gameFont.MeasureString(power_title).X) / 2, 210), Color.Yellow, 0, Vector2(0, 0), 0.8f, SpriteEffects.None, 0);
                pop_up = GamePlay.Instance._assets[1];
                spriteBatch.Draw(pop_up, Vector2(this.Device_Width / 2, 340), null, Color.White, 0, this.Vector2(pop_up.Width / 2, pop_up.Height / 2), 1f, SpriteEffects.None, 0);
                if(_selected_power<5)
                    spriteBatch.Draw(GamePlay.Instance._assets[14+_selected_power], Vector2(this.Device_Width / 2 - 30, 350+power_gap), null, Color.White, 0, this.Vector2(GamePlay.Instance._assets[14 + _selected_power].Width / 2, GamePlay.Instance._assets[14 + _selected_power].Height / 2), 1f, SpriteEffects.None, 0);
                else
                {
                    String[] _names = { "Rotor", "Bomb", "Collect_Color_Blast" };
                    spriteBatch.Draw(LevelPage.Instance._textures[13], Vector2(this.Device_Width / 2 - 30, 350+power_gap), new Rectangle?(GamePlay._sprites[_names[_selected_power - 5]]._source), Color.White, GamePlay._sprites[_names[_selected_power - 5]].angle, GamePlay._sprites[_names[_selected_power - 5]].center, 0.9f, SpriteEffects.None, 0);
                }

                spriteBatch.DrawString(GameScreen.gameFont, "X 3", Vector2(270, 315), Color.Yellow, 0, Vector2(0, 0), 1, SpriteEffects.None, 0);
                String[] _power_description_lines = _power_description.Split('#');
                for (int i = 0; i < _power_description_lines.Length; i++)
                {
                    // Portrait description lines use scale 0.6 and a 30 px spacing, starting at y
                    // 440.
                    spriteBatch.DrawString(this.Bitmap_Font, _power_description_lines[i], Vector2((this.Device_Width - 0.6f * this.Bitmap_Font.MeasureString(_power_description_lines[i]).X) / 2, 440 + i * (30) + ygap_power_description), Color.White, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
                }
                String[] _labels = { "Cancel", _power_rate[_selected_power] + "" };
                float[] _lableGap = { 5, 0 };

                for (int i = 0; i < 2; i++)
                {
                    // Same rectangles as the portrait hit-test in `Update` (y 530).
                    spriteBatch.Draw(GamePlay.Instance._assets[2], Rectangle(88 + i * 170, 530, 135, 50), Color.White);
                    spriteBatch.DrawString(GameScreen.gameFont, _labels[i], Vector2(92 + i * (180) + 40, 537 + _lableGap[i]), Color.White, 0, Vector2(0, 0), 0.45f + i * 0.1f, SpriteEffects.None, 0);
                }
            }
            // Coin icon and current coin total in the top-left corner; the total reflects a
            // purchase on the next frame.
            spriteBatch.Draw(GamePlay.Instance._assets[10], Vector2(10, 10), Color.White);
            spriteBatch.DrawString(GameScreen.gameFont, MainPage.TotalCoins + "", Vector2(70, 21), Color.Brown, 0f, Vector2(0, 0), 0.6f, SpriteEffects.None, 0f);
            base.Draw(gameTime);
        }

        /// <summary>
        /// Saves `updatedValue` under `power`, together with the current coin total. Any exception
        /// from the database write is caught and ignored, so the in-memory counts and coins keep
        /// their changed values either way.
        /// </summary>
        void UpdateDatabaseInfo(int power,int updatedValue)
        {
            try
            {

                DatabaseHelperClass helper = new DatabaseHelperClass();
                helper.UpdatePowerInfo(power, 2, updatedValue + "",MainPage.TotalCoins+"");

            }
            catch
            {

            }

        }

        /// <summary>
        /// Builds a native alert on the Android activity. Android dialogs must be shown from the UI
        /// thread, so `Show` is posted with `RunOnUiThread` rather than called from the game loop.
        /// </summary>
        void ShowMessage()
        {

            Android.App.AlertDialog.Builder alert = new AlertDialog.Builder(Panda_Farm_Android.Activity1._instance);
            alert.SetTitle("Not Enough Cookies");
            alert.SetMessage("Earn more cookies by watching videos.");
            // Pressing Ok closes the popup and restores full-screen mode through `OnNoClick`.
            alert.SetPositiveButton("Ok", (senderAlert, args) =>
            {
                OnNoClick();
            });
            alert.SetOnCancelListener(this.screenManager._activiy);
            this.screenManager._activiy.RunOnUiThread(() => { alert.Show(); });

        }

        void OnNoClick()
        {
            screenManager.swapScreen();
            screenManager.Do_full_screen();
        }
        /// Shop
        void OnYesClick()
        {
            screenManager.swapScreen();
            screenManager.setCurrentScreen(Toy_Blast.Code_Files.BuyCoinsScreen.Instance, true, false);
        }

    }
}
