/*
 * Decides when to ask the player to rate the game and opens the store page. Initialise refills the
 * popup text, then either counts this launch through LoadState or forces the first prompt. It then
 * picks the title, message and button texts for the current state and switches the screen manager
 * to RatePopUp. The launch count and reviewed flag come from MainPage.settingArray and are written
 * back through MainPage.Instance.UpdateInfo. Review marks the game as reviewed and opens the store
 * listing through Activity1._instance, so that activity must already exist.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Android.Content.PM;
using Panda_Farm_Android;
using Microsoft.Xna.Framework.Content;
using Shared;

namespace Shared.Helpers
{
    public class FeedbackHelper
    {
        /// <summary>
        /// Single shared instance behind a private constructor, so _state carries over from one
        /// Initialise call to the next.
        /// </summary>
        public static readonly FeedbackHelper Default = new FeedbackHelper();

        private const string LAUNCH_COUNT = "LAUNCH_COUNT";
        private const string REVIEWED = "REVIEWED";
        /// <summary>
        /// A prompt is due only when the counted launch equals one of these five values exactly.
        /// </summary>
        private const int FIRST_COUNT = 5;
        private const int SECOND_COUNT = 10;
        private const int THIRD_COUNT = 15;
        private const int FOURTH_COUNT = 20;
        private const int FIFTH_COUNT = 25;
        /// <summary>
        /// Static and rebuilt by every Initialise: index 0 is the title, 1 and 2 are the two
        /// messages, and 3 and 4 are the button texts.
        /// </summary>
        public static List<string> wordsList = new List<string>();

        int _launchCount;
        bool _reviewed;
        FeedbackState _state;

        public FeedbackState State
        {
            get { return _state; }
            set { _state = value; }

        }
        public string Message { get; set; }
        string Title { get; set; }
        string YesText { get; set; }
        string NoText { get; set; }


        FeedbackHelper()
        {
        }

        void LoadState()
        {
            try
            {
                // settingArray[3] holds the stored launch count and settingArray[2] the reviewed
                // flag, where 0 means not reviewed; any exception, such as a missing array, leaves
                // the count and state as they were.
                _launchCount = MainPage.settingArray[3];
                if (MainPage.settingArray[2] == 0)
                {
                    _reviewed = false;
                }
                else
                {
                    _reviewed = true;
                }
                if (!_reviewed)
                {

                    // Counting stops once the game is reviewed, so no later prompt can be chosen.
                    // For example, a stored count of 4 becomes 5 and selects FirstReview, while a
                    // stored 7 becomes 8 and matches nothing.
                    _launchCount++;
                    // _state is set only on an exact match; on any other count it keeps whatever
                    // value it already had.
                    if (_launchCount == FIRST_COUNT)
                        _state = FeedbackState.FirstReview;
                    else if (_launchCount == SECOND_COUNT)
                        _state = FeedbackState.SecondReview;
                    else if (_launchCount == THIRD_COUNT)
                        _state = FeedbackState.ThirdReview;
                    else if (_launchCount == FOURTH_COUNT)
                        _state = FeedbackState.FourthReview;
                    else if (_launchCount == FIFTH_COUNT)
                        _state = FeedbackState.FIFTHReview;

                    StoreState();
                }
            }
            catch (Exception ex)
            {
            }

        }

        void StoreState()
        {
            try
            {
                // The count is written as a string under UpdateInfo key 4; failures are ignored,
                // so the count may go unsaved.
                MainPage.Instance.UpdateInfo(4, _launchCount + "");
            }
            catch (Exception ex)
            {
            }
        }

        public void Reviewed()
        {
            _reviewed = true;
            // The in-memory setting is changed before the save, so LoadState sees the reviewed
            // flag later in this run even if UpdateInfo throws.
            MainPage.settingArray[2] = 1;

            try
            {
                MainPage.Instance.UpdateInfo(3, "1");
            }
            catch { }
        }

        public void Initialise(ScreenManager screenManager, bool isGame = false)
        {
            wordsList.Clear();
            wordsList.Add("Enjoying Panda Farm?");
            wordsList.Add("We'd love you to rate our game.#Showing us some love on the store#helps us to continue to work on the#game and make things even better!");
            wordsList.Add("You look to be getting a lot of#use out of our game!#Please give us 5 rating to#show your appreciation.");
            wordsList.Add("rate now");
            wordsList.Add("may be later");

            // With isGame true the launch is not counted, and the first prompt is shown whatever
            // the count or reviewed flag.
            if (!isGame)
            {
                LoadState();
            }
            else
            {
                _state = FeedbackState.FirstReview;
            }
            // The First, Third and Fifth prompts use message 1 and the Second and Fourth use
            // message 2; any other state shows nothing.
            if (State == FeedbackState.FirstReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
            }
            else if (State == FeedbackState.SecondReview)
            {
                Title = wordsList[0];
                Message = wordsList[2];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
            }
            else if (State == FeedbackState.ThirdReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
            }
            else if (State == FeedbackState.FourthReview)
            {
                Title = wordsList[0];
                Message = wordsList[2];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
            }
            else if (State == FeedbackState.FIFTHReview)
            {
                Title = wordsList[0];
                Message = wordsList[1];
                YesText = wordsList[3];
                NoText = wordsList[4];
                ShowMessage(screenManager);
            }            
        }

        void ShowMessage(ScreenManager screenManager)
        {
            screenManager.setCurrentScreen(RatePopUp.Instance, true, false);
        }

        public void Review()
        {

            // The game is marked as reviewed before the store opens, so the flag is set even when
            // no app can open the link.
            Reviewed();
            Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + Activity1._instance.ApplicationContext.PackageName);
            Intent intent = new Intent(Intent.ActionView, uri);
            // StartActivity is called only when some installed activity can handle the market
            // link, because starting an intent that nothing handles throws.
            if (Activity1._instance.PackageManager.QueryIntentActivities(intent, 0).Count > 0)
            {
                Activity1._instance.StartActivity(intent);
            }
        }
    }
}
