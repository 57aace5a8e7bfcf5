// Stand-in for App Center (analytics and crash reports): events are printed on the console.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name)
        {
            Console.WriteLine("Analytics event: " + name);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes { }
}
