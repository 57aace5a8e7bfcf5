// Stand-in for the Android host (Android.App): the activity, its manifest attribute and the alert dialog, on the desktop console.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Activity : Context
    {
        public Android.Views.Window Window { get; } = new Android.Views.Window();

        /// <summary>What Android does to start the activity; the launcher calls it.</summary>
        internal void Launch()
        {
            OnCreate(null);
            OnStart();
            OnResume();
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>The game loop is not the UI thread, and a dialog waits there for its answer.</summary>
        public void RunOnUiThread(Action action)
        {
            new Thread(() => action()) { IsBackground = true }.Start();
        }

        /// <summary>A desktop has no home screen to go back to: the game ends and its window closes.</summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            Console.WriteLine("Activity: moved to the background, the game ends");
            ((Microsoft.Xna.Framework.Game)typeof(Microsoft.Xna.Framework.Game).GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.Exit();
            return true;
        }

        /// <summary>The game draws in its own desktop window.</summary>
        public void SetContentView(Android.Views.View view) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label;
        public bool MainLauncher;
        public string Icon;
        public string Theme;
        public bool AlwaysRetainTaskState;
        public Android.Content.PM.LaunchMode LaunchMode;
        public Android.Content.PM.ScreenOrientation ScreenOrientation;
        public Android.Content.PM.ConfigChanges ConfigurationChanges;
    }

    public enum Result { }

    /// <summary>Printed on the console; the answer is a button's text or number, anything else cancels.</summary>
    public class AlertDialog : IDialogInterface
    {
        static readonly object console = new object();
        string title, message;
        readonly List<(string text, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(string, EventHandler<DialogClickEventArgs>)>();
        IDialogInterfaceOnCancelListener cancelListener;

        public void Show()
        {
            string answer;
            // One dialog at a time reads the console.
            lock (console)
            {
                Console.WriteLine("[Dialog] " + title);
                if (message != null) Console.WriteLine(message);
                for (int i = 0; i < buttons.Count; i++) Console.WriteLine("  " + (i + 1) + ". " + buttons[i].text);
                Console.Write("Answer (a button's text or number; empty cancels): ");
                answer = Console.ReadLine()?.Trim();
            }
            int b = buttons.FindIndex(x => string.Equals(x.text, answer, StringComparison.OrdinalIgnoreCase));
            if (b < 0 && int.TryParse(answer, out int n)) b = n - 1;
            if (b >= 0 && b < buttons.Count) buttons[b].handler(this, new DialogClickEventArgs());
            else cancelListener?.OnCancel(this);
        }

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();

            public Builder(Context context) { }

            public Builder SetTitle(string title) { dialog.title = title; return this; }
            public Builder SetMessage(string message) { dialog.message = message; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.buttons.Add((text, handler)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.buttons.Add((text, handler)); return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { dialog.cancelListener = listener; return this; }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}
