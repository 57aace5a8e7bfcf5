// Stand-in for the Facebook SDK (Xamarin.Facebook): sign-in of the one local user on a console login page; the token is kept in a file as the SDK keeps it across runs.
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;

namespace Xamarin.Facebook
{
    public static class FacebookSdk
    {
        /// <summary>Restores the token kept from an earlier run and its user's profile.</summary>
        public static void SdkInitialize(Context context)
        {
            if (File.Exists(AccessToken.FilePath))
            {
                string[] lines = File.ReadAllLines(AccessToken.FilePath);
                AccessToken.CurrentAccessToken = new AccessToken(lines[0], lines[1]);
                Profile.current = new Profile(lines[1]);
            }
        }
    }

    public class AccessToken
    {
        // Beside the game's database.
        internal static readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "facebook_token.txt");

        internal AccessToken(string token, string userId)
        {
            Token = token;
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }
        public string Token { get; }
        internal string UserId { get; }
    }

    public class Profile
    {
        internal static Profile current;

        internal Profile(string id) { Id = id; }

        public string Id { get; }

        /// <summary>One placeholder picture, copied beside the game, whatever size is asked.</summary>
        public Android.Net.Uri GetProfilePictureUri(int width, int height)
        {
            return Android.Net.Uri.Parse(new System.Uri(Path.Combine(AppContext.BaseDirectory, "profile_picture.png")).AbsoluteUri);
        }
    }

    public abstract class ProfileTracker
    {
        static readonly List<ProfileTracker> tracking = new List<ProfileTracker>();

        public void StartTracking() { tracking.Add(this); }

        protected abstract void OnCurrentProfileChanged(Profile oldProfile, Profile currentProfile);

        internal static void SetCurrentProfile(Profile profile)
        {
            Profile old = Profile.current;
            Profile.current = profile;
            foreach (ProfileTracker tracker in tracking) tracker.OnCurrentProfileChanged(old, profile);
        }
    }

    public interface ICallbackManager
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create() => new CallbackManager();

        /// <summary>The login here ends at once, with no activity of its own, so no result is ever for it.</summary>
        class CallbackManager : ICallbackManager
        {
            public bool OnActivityResult(int requestCode, int resultCode, Intent data) => false;
        }
    }

    public interface IFacebookCallback
    {
        void OnCancel();
        void OnError(FacebookException p0);
        void OnSuccess(Java.Lang.Object p0);
    }

    public class FacebookException : Java.Lang.Exception { }
}

namespace Xamarin.Facebook.Login
{
    public class LoginManager
    {
        public static LoginManager Instance { get; } = new LoginManager();

        /// <summary>The local user signs in with a new token. As in the SDK, the callback hears of it before the profile changes.</summary>
        internal void LogIn(IFacebookCallback callback)
        {
            string userId = Environment.UserName;
            AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"), userId);
            File.WriteAllLines(AccessToken.FilePath, new[] { AccessToken.CurrentAccessToken.Token, userId });
            callback.OnSuccess(new Java.Lang.Object());
            ProfileTracker.SetCurrentProfile(new Profile(userId));
        }

        public void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            File.Delete(AccessToken.FilePath);
            ProfileTracker.SetCurrentProfile(null);
        }
    }
}

namespace Xamarin.Facebook.Login.Widget
{
    public class LoginButton : Android.Views.View, IDialogInterfaceOnCancelListener
    {
        readonly Context context;
        IFacebookCallback callback;

        public LoginButton(Context context) : base(context) { this.context = context; }

        public void SetReadPermissions(IList<string> permissions) { }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            this.callback = callback;
        }

        /// <summary>Logs out when there is a token; else the sign-in page waits for the user on the console, apart from the game.</summary>
        public override bool CallOnClick()
        {
            if (AccessToken.CurrentAccessToken != null)
            {
                LoginManager.Instance.LogOut();
                return true;
            }
            var page = new Android.App.AlertDialog.Builder(context).SetTitle("Facebook: log in as " + Environment.UserName + "?")
                .SetPositiveButton("Log in", (s, e) => LoginManager.Instance.LogIn(callback))
                .SetNegativeButton("Cancel", (s, e) => callback.OnCancel())
                .SetOnCancelListener(this);
            ((Android.App.Activity)context).RunOnUiThread(() => page.Show());
            return true;
        }

        public void OnCancel(IDialogInterface dialog) => callback.OnCancel();
    }

    public class ProfilePictureView : Android.Views.View
    {
        public ProfilePictureView(Context context) : base(context) { }

        public string ProfileId { get; set; }
    }
}
