// Stand-in for MonoGame's Android-only pieces: AndroidGameActivity and the static Game.Activity.
using Android.OS;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        /// <summary>
        /// Only records this activity; MonoGame's OnCreate also prepares the window and orientation
        /// listening.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            Game.Activity = this;
            base.OnCreate(savedInstanceState);
        }
    }

    public static class AndroidGame
    {
        static Android.App.Activity activity;

        extension(Game)
        {
            public static Android.App.Activity Activity { get => activity; set => activity = value; }
        }
    }
}
