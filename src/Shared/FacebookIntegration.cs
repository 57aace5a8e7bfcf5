/*
 * Links Facebook login to a PlayFab account and keeps game progress in sync between the device and
 * PlayFab user data. FaceBookInitialization must run before anything else: it starts the SDK and
 * the profile tracker, creates the login button and callback manager, and logs into PlayFab at
 * once when a Facebook token already exists. After that, profile changes and PlayFab callbacks
 * drive the flow; a login leads to a first data read, a success message, or a read of the stored
 * picture URI. The data read compares the local level count with the one stored on the server,
 * then either uploads local state or applies the server state and saves it to the local database.
 * These callbacks write the progress text and the layout values on MainPage.Instance for the
 * screen to show.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Xamarin.Facebook;
using Xamarin.Facebook.Login.Widget;

using PlayFab;
using PlayFab.ClientModels;

using Shared;
using System.Net;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using Xamarin.Facebook.Login;
using System.Collections.Generic;
using Toy_Blast;
using Panda_Farm_Android;

namespace Shared
{
    public class FacebookIntegration
    {
        public string profilePictureUri = "";
      
        Activity1 activity;
        MyProfileTracker mprofileTracker;
        public LoginButton BtnFBLogin;
        ProfilePictureView mprofile;
        public ICallbackManager mFBCallManager;
        /// <summary>
        /// True only when no token existed at initialization; the next successful PlayFab login
        /// then reads server data once and clears the flag.
        /// </summary>
        bool isFirstTimeLogin = false;
        /// <summary>
        /// 0 while logged out of Facebook and 1 while logged in. It is set at initialization and by
        /// each profile change, and it selects the branch in LoginToFacebook.
        /// </summary>
        public int login_status_button = 0;
        public Texture2D profilePicture;
        /// <summary>
        /// Set when the user starts a login through LoginToFacebook; OnLoginComplete shows the
        /// connect messages and the error popup only while it is set.
        /// </summary>
        public bool  fb_login_start = false;
        public string connecting_status;
        /// <summary>
        /// Static, and set to true only after PlayFab accepts the login; while it is false,
        /// UpdateUserData uploads nothing.
        /// </summary>
        public static bool IsClientLoggedIn = false;
        /// <summary>
        /// Filled by OnGetDataComplete; SaveDataToLocalDevice and the Star_Data branch of
        /// AssignRecordValue use it to bound the levels copied from the server.
        /// </summary>
        int MaxLevelFromLocalDevice = 0;
        /// <summary>
        /// Set on every outcome that ends the connect flow, errors included, so it marks that a
        /// message is ready, not that the login worked.
        /// </summary>
        public bool is_successful_connected = false;
        int MaxLevelNumberFromServer = 0;
        string play_fab_id = "YOUR_PLAYFAB_TITLE_ID";

        public FacebookIntegration(Activity1 _activity)
        {
            activity = _activity;
        }

        public void FaceBookInitialization()
        {
            FacebookSdk.SdkInitialize(activity);//Initializing FacebookSDK

            //Managing Profile Changes
            mprofileTracker = new MyProfileTracker();
            mprofileTracker.mOnProfileChanged += mProfileTracker_mOnProfileChanged;
            mprofileTracker.StartTracking();

            mprofile = new ProfilePictureView(activity);

            #region Login Button part

            BtnFBLogin = new LoginButton(activity);//Instantiating Login button
            BtnFBLogin.SetReadPermissions(new List<string>() { "public_profile" });//For Mention Required Fileds from Facebook

            mFBCallManager = CallbackManagerFactory.Create();
            BtnFBLogin.RegisterCallback(mFBCallManager, activity);
            #endregion

            isFirstTimeLogin = false;

            // An existing token means the user is still logged in, so the PlayFab login starts
            // right away and no first-time data read follows.
            if (AccessToken.CurrentAccessToken != null)
            {
                login_status_button = 1;
                LogIntoPlayFab();
            }
            else
            {
                isFirstTimeLogin = true;
                login_status_button = 0;
            }
        }
        public void LoginToFacebook()
        {
            switch (login_status_button)
            {
                // Case 0 sets the connecting text and popup layout before clicking; case 1 clicks
                // without changing any text.
                case 0:
                    fb_login_start = true;
                    connecting_status = "Connecting to facebook....";
                    MainPage.Instance.fb_scale = 0.6f;
                    MainPage.Instance.y_gap_fb = 450;
                    BtnFBLogin.CallOnClick();
                    break;
                case 1:
                    BtnFBLogin.CallOnClick();
                    break;
            }
        }

        //Managing Profile Changes
        void mProfileTracker_mOnProfileChanged(object sender, OnProfileChangedEventArgs e)
        {
            // Exceptions thrown from Java by the profile or picture calls are ignored, and any
            // steps after the throwing call are skipped.
            if (e.mProfile != null)
            {
                try
                {
                    mprofile.ProfileId = e.mProfile.Id;
                    login_status_button = 1;                    
                    // Asks Facebook for a 100 by 100 picture URI; GetProfilePic downloads it only
                    // when the string is non-empty.
                    profilePictureUri = e.mProfile.GetProfilePictureUri(100, 100).ToString();
                    LogIntoPlayFab();
                    GetProfilePic();
                }
                catch (Java.Lang.Exception) { }
            }
            else
            {
                // A null profile means the user logged out: the picture and the backend login go.
                login_status_button = 0;
                mprofile.ProfileId = null;
                profilePicture = null;
                IsClientLoggedIn = false;
            }
        }

        /// <summary>
        /// Each call creates a new WebClient; its completion handler disposes the client and turns
        /// the bytes into profilePicture.
        /// </summary>
        void GetProfilePic()
        {
            if(profilePictureUri != "")
            {
                WebClient client = new WebClient();
                client.DownloadDataCompleted += WebClient_DownloadDataCompleted;
                client.DownloadDataAsync(new Uri(profilePictureUri));
            }
        }

        #region PlayFab

        /// <summary>
        /// Reads AccessToken.CurrentAccessToken.Token, so a Facebook token must exist; the
        /// initialization and upload paths check for it first. With isCreateAccount true, PlayFab
        /// creates a new account for an unknown Facebook user. PlayFabSettings.TitleId is set
        /// globally before each login.
        /// </summary>
        public void LogIntoPlayFab(bool isCreateAccount =true)
        {
            PlayFabSettings.TitleId = play_fab_id;
            PlayFabClientAPI.LoginWithFacebookAsync(new LoginWithFacebookRequest()
            {
                AccessToken = AccessToken.CurrentAccessToken.Token,
                CreateAccount = isCreateAccount,
                TitleId = PlayFabSettings.TitleId
            }).ContinueWith(OnLoginComplete);
        }

        private void OnLoginComplete(System.Threading.Tasks.Task<PlayFabResult<LoginResult>> task)
        {
            // The Result and Error checks are independent. On success, isFirstTimeLogin is tested
            // first, then fb_login_start; if neither is set, the stored profile picture URI is
            // read.
            if (task.Result.Result != null)//if Login Successful
            {
                IsClientLoggedIn = true;

                if (isFirstTimeLogin) //if Just Connected
                {
                    isFirstTimeLogin = false;
                    ReadUserDataAfterLogin();
                }
                else if (fb_login_start) // if Connect Button pressed 
                {
                    connecting_status = "   Successfully synchronised with\n           Facebook.Now your game\n   progress will be saved on cloud.\n\n\n Please keep connected to internet\n         for game data synchronise.";
                    MainPage.Instance.fb_scale = 0.5f;
                    MainPage.Instance.y_gap_fb = 370;
                    MainPage.Instance.button_text = "Continue";
                    is_successful_connected = true;
                }
                else // if just login
                {
                    ReadProfilePictureUri();
                }
            }

            if (task.Result.Error != null)
            {
                // A failed PlayFab login shows the error text only when the user pressed connect,
                // and in that case it also logs out of Facebook.
                if (fb_login_start)
                {
                    connecting_status = "\n  Error Occured.Please check\n   your network connection \n               and try again.";
                    MainPage.Instance.fb_scale = 0.65f;
                    MainPage.Instance.y_gap_fb = 370;
                    MainPage.Instance.button_text = "Okay";
                    is_successful_connected = true;
                    LoginManager.Instance.LogOut();
                }
            }
        }

        public void ReadProfilePictureUri()
        {
           try
            {
                // Keys is null, so every stored key is requested.
                var request = new GetUserDataRequest() 
                {
                    Keys = null
                };
                PlayFabClientAPI.GetUserDataAsync(request).ContinueWith(OnGetProfilePictureComplete);
            }
            catch { }


        }

        /// <summary>
        /// Only the "profile_picture" key is used, and other keys from the full read are ignored;
        /// when that key is absent, nothing is downloaded.
        /// </summary>
        private void OnGetProfilePictureComplete(System.Threading.Tasks.Task<PlayFabResult<GetUserDataResult>> task)
        {
            if (task.Result.Result != null)//if task successful
            {
                foreach (KeyValuePair<string, UserDataRecord> dict in task.Result.Result.Data)
                {
                    if (dict.Key == "profile_picture")
                    {
                        profilePictureUri = dict.Value.Value;
                        GetProfilePic();
                    }
                }
            }
        }
        /// <summary>
        /// Disposes the client first. A cancelled or failed download, or bytes that FromStream
        /// cannot decode, leave profilePicture unchanged.
        /// </summary>
        private void WebClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs args)
        {
            ((WebClient)sender).Dispose();
            try
            {
                if (!args.Cancelled && args.Error == null)
                {
                    profilePicture = Texture2D.FromStream(ScreenManager._instance.GraphicsDevice, new MemoryStream(args.Result));
                }
            }
            catch { }
        }
        /// <summary>
        /// Writes one key; here it stores the profile picture URI for a new account.
        /// </summary>
        void UpdateUserData(string Key, string Value)
        {
            try
            {
                Dictionary<string, string> data = new Dictionary<string, string>();
                data.Add(Key, Value);

                var updateUserReq = new UpdateUserDataRequest() { Data = data };
                PlayFabClientAPI.UpdateUserDataAsync(updateUserReq).ContinueWith(OnUpdateComplete);//calling when task finished
            }
            catch { }
        }
        /// <summary>
        /// Builds three records. Star_Data joins the star counts of levels 0 to LevelNumber - 1
        /// with '#': LevelNumber 3 with stars 3, 2, 1 gives "3#2#1", and LevelNumber 0 gives an
        /// empty string. Score_Data is always an empty string.
        /// </summary>
        public void UpdateUserData()
        {
            if (IsClientLoggedIn)
            {
                Dictionary<string, string> data = new Dictionary<string, string>();

                string adv_level_data = "", adv_score_data = "";

                for (int i = 0; i < MainPage.LevelNumber; i++)
                {
                    if (i == MainPage.LevelNumber - 1)
                        adv_level_data += MainPage.Instance.adventure_starList_[i];
                    else
                        adv_level_data += MainPage.Instance.adventure_starList_[i] + "#";
                }

                data.Add("Star_Data", adv_level_data);
                data.Add("Score_Data", adv_score_data);
                // Global_Data has 21 '#'-separated fields, in the order AssignRecordValue reads
                // them. Field 0 is the level number, 1 to 3 are settings, 4 is coins, 5 to 9 are
                // MainPage power counts, 10 to 14 are GamePlay active flags, 15 to 17 are
                // LevelPage power counts and 18 to 20 are LevelPage active flags; each flag is "0"
                // or "1".
                data.Add("Global_Data", MainPage.LevelNumber + "#" + MainPage.settingArray[0] + "#" + MainPage.settingArray[1] + "#" + MainPage.settingArray[2] + "#" + MainPage.TotalCoins

                + "#" + MainPage._power_count[0] + "#" + MainPage._power_count[1] + "#" + MainPage._power_count[2] + "#" + MainPage._power_count[3] + "#" + MainPage._power_count[4]

                + "#" + ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[0]) + "#" + ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[1]) + "#" + ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[2]) + "#" + ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[3]) + "#" + ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[4])

                + "#" + LevelPage.Instance._power_count[0] + "#" + LevelPage.Instance._power_count[1] + "#" + LevelPage.Instance._power_count[2] 
                + "#" + ReturnPowerActiveStatus(LevelPage.Instance.is_active_power[0]) + "#" + ReturnPowerActiveStatus(LevelPage.Instance.is_active_power[1]) + "#" + ReturnPowerActiveStatus(LevelPage.Instance.is_active_power[2])); ;

                var request = new UpdateUserDataRequest() { Data = data };
                PlayFabClientAPI.UpdateUserDataAsync(request).ContinueWith(OnUpdateComplete);//calling when task finished
            }
            else//if User is Not Logged In
            {
                // When not logged into PlayFab, a saved Facebook token only starts a PlayFab
                // login; this call itself uploads nothing.
                if (AccessToken.CurrentAccessToken != null)
                {
                    LogIntoPlayFab();
                }
            }
        }


        /// <summary>
        /// Encodes a flag as "0" or "1", the form AssignRecordValue decodes; there, any text other
        /// than "0" reads as true.
        /// </summary>
        string ReturnPowerActiveStatus(bool value)
        {
            if (value == false) return "0";
            else return "1";
        }

        /// <summary>
        /// The result is checked, but no action follows on either outcome.
        /// </summary>
        void OnUpdateComplete(System.Threading.Tasks.Task<PlayFabResult<UpdateUserDataResult>> task)
        {
            if (task.Result.Result != null)//If Task is Succesful
            {
                
            }
        }

        /// <summary>
        /// Keys is null, so all stored records are returned. If starting the request throws, the
        /// same error text as a failed read is shown and Facebook is logged out.
        /// </summary>
        public void ReadUserDataAfterLogin()
        {
            try
            {
                var request = new GetUserDataRequest()
                {
                    Keys = null
                };
                PlayFabClientAPI.GetUserDataAsync(request).ContinueWith(OnGetDataComplete);
            }
            catch
            {
                connecting_status = "\n  Error Occured.Please check\n   your network connection \n               and try again.";
                MainPage.Instance.fb_scale = 0.65f;
                MainPage.Instance.y_gap_fb = 370;
                MainPage.Instance.button_text = "Okay";
                is_successful_connected = true;
                LoginManager.Instance.LogOut();
            }
        }

        private void OnGetDataComplete(System.Threading.Tasks.Task<PlayFabResult<GetUserDataResult>> task)
        {
            try
            {
                if (task.Result.Result != null)//if task successful
                {
                    // A non-empty result means the account already holds data; an empty one is
                    // treated as a new account.
                    if(task.Result.Result.Data.Count>0)
                    {
                        MaxLevelFromLocalDevice = MainPage.LevelNumber;
                        MaxLevelNumberFromServer = 0;

                        foreach (KeyValuePair<string, UserDataRecord> dict in task.Result.Result.Data)
                        {
                            if(dict.Key == "Global_Data")
                            {
                                // If Global_Data is missing, the server level stays 0, so any
                                // local progress above level 0 is uploaded.
                                MaxLevelNumberFromServer = ReturnMaxLevelFromServer(dict.Value.Value);
                            }
                        }
                        // The side with the higher level wins. Local 8 and server 5 uploads local
                        // state, equal levels upload nothing, and local 5 with server 8 applies
                        // every server record and saves it on the device.
                        if(MainPage.LevelNumber>= MaxLevelNumberFromServer)//if User Max Level  for  Synchronise
                        {
                            if (MainPage.LevelNumber != MaxLevelNumberFromServer)
                                UpdateUserData();
                        }
                        else // if server data for Synchronise
                        {
                            // AssignRecordValue must finish first, because SaveDataToLocalDevice
                            // writes the MainPage, GamePlay and LevelPage values that these
                            // records have just set.
                            foreach (KeyValuePair<string, UserDataRecord> dict in task.Result.Result.Data)
                            {
                                AssignRecordValue(dict.Key, dict.Value.Value);
                            }
                            //Save Local
                            SaveDataToLocalDevice();
                        }
                        connecting_status = " Successfully Fetched data From\n                    your account.\n\n        Please keep connected to \n          internet for game-data\n                   synchronise.";
                        MainPage.Instance.fb_scale = 0.6f;
                        MainPage.Instance.y_gap_fb = 370;
                        is_successful_connected = true;
                        MainPage.Instance.button_text = "Continue";
                        // When settingArray[1] is 1, the music is stopped; this check comes after
                        // any server settings have been applied.
                        if (MainPage.settingArray[1] == 1)
                            AudioManager.StopMusic();
                    }
                    else
                    {
                        connecting_status = "   Successfully synchronised with\n           Facebook.Now your game\n   progress will be saved on cloud.\n\n\n Please keep connected to internet\n         for game data synchronise.";
                        MainPage.Instance.fb_scale = 0.5f;
                        MainPage.Instance.y_gap_fb = 370;
                        MainPage.Instance.button_text = "Continue";
                        is_successful_connected = true;
                        if (MainPage.settingArray[1] == 1)
                            AudioManager.StopMusic();
                        // A new account only stores the picture URI here; this branch does not
                        // upload game progress.
                        if (profilePictureUri != "")
                        {
                            UpdateUserData("profile_picture", profilePictureUri);
                        }

                    }                  
                }
                if (task.Result.Error != null)
                {
                    connecting_status = "\n  Error Occured.Please check\n   your network connection \n               and try again.";
                    MainPage.Instance.fb_scale = 0.65f;
                    MainPage.Instance.y_gap_fb = 370;
                    MainPage.Instance.button_text = "Okay";
                    is_successful_connected = true;
                    LoginManager.Instance.LogOut();
                }
            }
            catch
            {
                // Any exception ends in the same error text and a Facebook logout; this includes a
                // parse failure in Convert.ToInt32 and a Global_Data record with fewer than 21
                // fields.
                connecting_status = "\n  Error Occured.Please check\n   your network connection \n               and try again.";
                MainPage.Instance.fb_scale = 0.65f;
                MainPage.Instance.y_gap_fb = 370;
                is_successful_connected = true;
                MainPage.Instance.button_text = "Okay";
                LoginManager.Instance.LogOut();
            }
        }

        /// <summary>
        /// Inserts one star row per level between the old local level and the server level. With
        /// MaxLevelFromLocalDevice 5 and MaxLevelNumberFromServer 8, rows 5, 6 and 7 take their
        /// stars from list indices 4, 5 and 6. The settings and power records are then written from
        /// the values just loaded.
        /// </summary>
        void SaveDataToLocalDevice()
        {
            List<DBHelper.tblStar> starList = new List<DBHelper.tblStar>();
            for (int i = MaxLevelFromLocalDevice; i < MaxLevelNumberFromServer; i++)
            {
                starList.Add(new DBHelper.tblStar("" + i, Convert.ToString(MainPage.Instance.adventure_starList_[i - 1]), "" + 0));
            }
            DBHelper.DatabaseHelperClass dbhelper = new DBHelper.DatabaseHelperClass();
            dbhelper.InsertMultipleRows(starList);

            dbhelper.UpdateInfoFromServer("" + MainPage.settingArray[0], "" + MainPage.settingArray[1], "" + MainPage.settingArray[2]); // Updating Setting Array
            // UpdatePowerInfoFromServer is called with the record numbers 2, 3 and 4, always with
            // seven values; slots with no data are passed as "0".
            dbhelper.UpdatePowerInfoFromServer(2, ""+MainPage._power_count[0], ""+MainPage._power_count[1], ""+MainPage._power_count[2], ""+MainPage._power_count[3], ""+MainPage._power_count[4], ""+MainPage.TotalCoins, ""+MainPage.LevelNumber); // Updating Power Array
            dbhelper.UpdatePowerInfoFromServer(3, "" + LevelPage.Instance._power_count[0], "" + LevelPage.Instance._power_count[1], "" + LevelPage.Instance._power_count[2], ""+ReturnPowerActiveStatus(LevelPage.Instance.is_active_power[0]), ""+ReturnPowerActiveStatus(LevelPage.Instance.is_active_power[1]), ""+ReturnPowerActiveStatus(LevelPage.Instance.is_active_power[2]), "0"); // Updating Levelpower Array
            dbhelper.UpdatePowerInfoFromServer(4, ""+ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[0]), ""+ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[1]), ""+ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[2]), ""+ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[3]), ""+ReturnPowerActiveStatus(GamePlay.Instance.is_power_active[4]), "0", "0"); // Updating Active Power Record
        }

        /// <summary>
        /// Returns the first '#' field as a number, so "8#1#0..." gives 8; a non-numeric field
        /// throws, and OnGetDataComplete catches it.
        /// </summary>
        int ReturnMaxLevelFromServer(string value)
        {
            string[] strGlobal = value.Split('#');
            if(strGlobal.Length>0)
                return Convert.ToInt32(strGlobal[0]);
            else
                return 0;
        }

        void AssignRecordValue(string key, string value)
        {
            switch(key)
            {
                case "Global_Data":
                    string[] strGlobal = value.Split('#');
                    if (strGlobal.Length > 0)
                    {
                        // Server data can only raise the level number, while settings, coins,
                        // power counts and flags are overwritten.
                        if (Convert.ToInt32(strGlobal[0]) > MainPage.LevelNumber)
                            MainPage.LevelNumber = Convert.ToInt32(strGlobal[0]);
                        MainPage.settingArray[0] = Convert.ToInt32(strGlobal[1]);
                        MainPage.settingArray[1] = Convert.ToInt32(strGlobal[2]);
                        MainPage.settingArray[2] = Convert.ToInt32(strGlobal[3]);
                        MainPage.TotalCoins = Convert.ToInt32(strGlobal[4]);

                        MainPage._power_count[0] = Convert.ToInt32(strGlobal[5]);
                        MainPage._power_count[1] = Convert.ToInt32(strGlobal[6]);
                        MainPage._power_count[2] = Convert.ToInt32(strGlobal[7]);
                        MainPage._power_count[3] = Convert.ToInt32(strGlobal[8]);
                        MainPage._power_count[4] = Convert.ToInt32(strGlobal[9]);

                        GamePlay.Instance.is_power_active[0] = strGlobal[10] == "0"?false:true;
                        GamePlay.Instance.is_power_active[1] = strGlobal[11] == "0" ? false : true;
                        GamePlay.Instance.is_power_active[2] = strGlobal[12] == "0" ? false : true;
                        GamePlay.Instance.is_power_active[3] = strGlobal[13] == "0" ? false : true;
                        GamePlay.Instance.is_power_active[4] = strGlobal[14] == "0" ? false : true;

                        LevelPage.Instance._power_count[0] = Convert.ToInt32(strGlobal[15]);
                        LevelPage.Instance._power_count[1] = Convert.ToInt32(strGlobal[16]);
                        LevelPage.Instance._power_count[2] = Convert.ToInt32(strGlobal[17]);

                        LevelPage.Instance.is_active_power[0] = strGlobal[18]=="0"? false: true ;
                        LevelPage.Instance.is_active_power[1] = strGlobal[19] == "0" ? false : true;
                        LevelPage.Instance.is_active_power[2] = strGlobal[20] == "0" ? false : true;
                    }
                    break;
                case "Star_Data":
                    string[] strLocal = value.Split('#');
                    if (strLocal.Length > 0)
                    {
                        // Copies server stars starting at the old local level: with
                        // MaxLevelFromLocalDevice 5 and eight stored values, i runs from 5 to 7
                        // and fills list indices 4 to 6 from the same string positions.
                        for (int i = MaxLevelFromLocalDevice; i < strLocal.Length; i++)
                            MainPage.Instance.adventure_starList_[i-1] = Convert.ToInt32(strLocal[i-1]);
                    }
                    break;
                // Score_Data is recognised, but nothing is applied from it.
                case "Score_Data":
                    break;
            }
        }

#endregion
    }

    /// <summary>
    /// Raises mOnProfileChanged with the new profile, which is null after a logout; the handler in
    /// FacebookIntegration treats null as logged out.
    /// </summary>
    public class MyProfileTracker : ProfileTracker
    {
        public event EventHandler<OnProfileChangedEventArgs> mOnProfileChanged;

        protected override void OnCurrentProfileChanged(Profile oldProfile, Profile newProfile)
        {
            mOnProfileChanged?.Invoke(this, new OnProfileChangedEventArgs(newProfile));
        }
    }
    
    /// <summary>
    /// Carries the profile passed by MyProfileTracker, so mProfile may be null.
    /// </summary>
    public class OnProfileChangedEventArgs : EventArgs
    {
        public Profile mProfile;

        

        void GetImage()
        {
            
        }

        public OnProfileChangedEventArgs(Profile profile)
        {
            mProfile = profile;
        }
    }
}
