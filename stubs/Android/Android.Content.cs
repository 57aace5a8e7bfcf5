// Stand-in for the Android host (Android.Content): context, intents and dialog interfaces; a view intent "opens" by being printed.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public class Context
    {
        public Context ApplicationContext => this;
        // Without a manifest the package is named after the assembly.
        public string PackageName => typeof(Context).Assembly.GetName().Name.ToLowerInvariant();
        public Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();

        public void StartActivity(Intent intent)
        {
            Console.WriteLine("StartActivity: " + intent.Action + " " + intent.Data);
        }
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; }
    }

    public interface IDialogInterface { }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs { }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        /// <summary>StartActivity prints any view intent with a URI, so that is the one handler.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, int flags)
        {
            var handlers = new List<ResolveInfo>();
            if (intent.Action == Intent.ActionView && intent.Data != null) handlers.Add(new ResolveInfo());
            return handlers;
        }
    }

    public class ResolveInfo { }

    public enum LaunchMode { SingleInstance = 3 }

    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }
}
