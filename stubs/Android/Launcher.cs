// Stand-in for the Android host's start of the app: create the launcher activity and run its lifecycle, as Android does.
using System;
using System.IO;

namespace Android.App
{
    public static class Launcher
    {
        /// <summary>On desktop OnCreate returns only when the game window closes.</summary>
        static void Main()
        {
            // Android gives the app its files folder (Personal) before it starts; the database and
            // the services' files are kept there.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            new Panda_Farm_Android.Activity1().Launch();
        }
    }
}
