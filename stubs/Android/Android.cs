// Stand-in for the Android host: URI, bundle, runtime attributes, views, the namespaces the game imports, and Java.Lang.
using System;

namespace Android.Net
{
    public class Uri
    {
        readonly string uri;

        Uri(string uri) { this.uri = uri; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => uri;
    }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Android.Content.Context context) { }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        /// <summary>
        /// Always false in this stub, with no listener to call; Android calls an attached click
        /// listener and returns true when one is set.
        /// </summary>
        public virtual bool CallOnClick() => false;
    }

    [Flags]
    public enum StatusBarVisibility { }

    public class Window
    {
        public View DecorView { get; } = new View(null);
    }
}

namespace Android.Widget { }
namespace Android.Media { }
namespace Android.Provider { }
namespace Android.Database { }

namespace Java.Lang
{
    public class Object { }

    public class Exception : System.Exception { }
}
