// Stand-in for the Android host's start of the app: create the launcher activity and run its lifecycle, as Android does.
namespace Android.App
{
    public static class Launcher
    {
        /// <summary>On desktop OnCreate returns only when the game window closes.</summary>
        static void Main()
        {
            new Panda_Farm_Android.Activity1().Launch();
        }
    }
}
