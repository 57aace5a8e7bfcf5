/*
 * Hosts the game on Android: OnCreate prepares the database, builds the shared game and puts its
 * view on screen, sets up Facebook login and App Center, and hides the system bars. The activity
 * also listens for rewarded video ads, dialog cancel and Facebook login results. It passes ad
 * rewards and ad closes to ScreenManager, and login outcomes to the FacebookIntegration object and
 * MainPage fields. Facebook results arrive only because OnActivityResult hands them to the
 * callback manager that myfacebookvar holds.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Shared;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter;
using Android.Gms.Ads;
using Xamarin.Facebook;
using Android.Gms.Ads.Reward;
using Shared.Helpers;
using Android.Provider;
using Android.Net;
using Android.Database;

namespace Panda_Farm_Android
{
    /// <summary>
    /// ConfigurationChanges lists rotation, screen size and keyboard changes, so Android passes
    /// them to the running activity instead of destroying and recreating it.
    /// </summary>
    [Activity(Label = "Panda Farm", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash", AlwaysRetainTaskState = true, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Keyboard)]
    public class Activity1 : AndroidGameActivity, IFacebookCallback, IDialogInterfaceOnCancelListener, IRewardedVideoAdListener
    {
        /// <summary>
        /// Static and null until the first OnCreate runs, so any code that reads it, such as the
        /// store link, must run after that.
        /// </summary>
        internal static Activity1 _instance;
        public Shared.FacebookIntegration myfacebookvar;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The newest activity is kept in _instance, which the feedback helper uses to open
            // the store.
            _instance = this;
            
            DBHelper.DatabaseHelperClass dbmanager = new DBHelper.DatabaseHelperClass();
            dbmanager.CreateDatabase();

            var game = new Shared.Start();
            // The shared game registers its Android View as a service, and that view becomes the
            // activity's whole content.
            SetContentView((View)game.Services.GetService(typeof(View)));

            // Facebook setup runs only when no integration object exists yet, so a repeated
            // OnCreate on this instance does not build a second one.
            if (myfacebookvar == null)
            {
                myfacebookvar = new FacebookIntegration(this);
                myfacebookvar.FaceBookInitialization();
            }
            game.Run();

            AppCenter.Start("YOUR_APPCENTER_APP_SECRET", typeof(Analytics), typeof(Crashes));
            Do_full_screen();
        }
        public void Do_full_screen()
        {
            // Reads the current flags and ORs four more bits into them, so flags already set are
            // kept; casting back to StatusBarVisibility applies the combined value.
            var uiOptions = (int)this.Window.DecorView.SystemUiVisibility;
            uiOptions |= 1;
            uiOptions |= 4;
            uiOptions |= 0x00000002;
            uiOptions |= 0x00001000;

            this.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
        }
        protected override void OnResume()
        {
            // The flags are applied again on start, on resume and on dialog cancel, each a point
            // where the activity comes back to the front.
            Do_full_screen();
            base.OnResume();
        }
        protected override void OnStart()
        {
            Do_full_screen();
            base.OnStart();
        }
        //-------GOOGLE-ADS-LISTENER-CALLS-----
        public void OnCancel(IDialogInterface dialog)
        {
            Do_full_screen();
        }
        public void OnRewarded(IRewardItem reward)
        {
            // Passes "google" as the source name to Reward_User.
            ScreenManager._instance.Reward_User("google");
        }

        public void OnRewardedVideoAdClosed()
        {
            ScreenManager._instance.CloseVideo();
        }

        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
        }

        public void OnRewardedVideoAdLeftApplication()
        {
        }

        public void OnRewardedVideoAdLoaded()
        {
        }

        public void OnRewardedVideoAdOpened()
        {
        }

        public void OnRewardedVideoStarted()
        {
        }

        //---FACEBOOK-----
        public void OnCancel()
        {
            // Clears the in-progress flag and the status text after the user dismisses Facebook
            // login.
            myfacebookvar.fb_login_start = false;
            myfacebookvar.connecting_status = "";
        }

        public void OnError(FacebookException p0)
        {
            // On error, the status text and MainPage's popup scale, vertical gap and button label
            // are set to show a network message with an "Okay" button.
            myfacebookvar.connecting_status = "\n  Error Occured.Please check\n   your network connection \n               and try again.";
            MainPage.Instance.fb_scale = 0.65f;
            MainPage.Instance.y_gap_fb = 370;
            MainPage.Instance.button_text = "Okay";
            myfacebookvar.is_successful_connected = true;
        }

        public void OnSuccess(Java.Lang.Object p0)
        {
            // On success only the status text and layout change; nothing else is started here.
            myfacebookvar.connecting_status = "Successfully Login to facebook.\nFetching Game data if available\n            in your account.\n\n               Please wait......";
            MainPage.Instance.fb_scale = 0.6f;
            MainPage.Instance.y_gap_fb = 370;
        }

        protected override void OnActivityResult([GeneratedEnum] int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Every activity result, whatever its request code, goes to the Facebook callback
            // manager, which is what calls OnSuccess, OnError or OnCancel; this needs the
            // myfacebookvar that OnCreate sets.
            myfacebookvar.mFBCallManager.OnActivityResult(requestCode, (int)resultCode, data);
        }
    }

}
