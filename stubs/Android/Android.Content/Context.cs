// Stand-in for Android.Content.Context, Intent, ActivityFlags, ISharedPreferences and
// Android.Content.PM of Mono.Android. Starting an activity goes to the stand-in's activity manager
// (Android.StandIn.Host); shared preferences are read from Android's XML file of that name.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.StandIn;

namespace Android.Content
{
    /// <summary>
    /// Context.cs has no overview, since its first line of code has no number; the other three
    /// files take none for the same reason.
    /// </summary>
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string WifiService = "wifi";

        private Resources resources;
        private AssetManager assets;

        public Context() { }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Resources Resources => resources ?? (resources = new Resources());

        public virtual AssetManager Assets => assets ?? (assets = new AssetManager());

        public virtual string PackageName => Host.PackageName;

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            // Only the input_method and wifi names are answered here. Every other name gives null,
            // including services Android provides, such as window or connectivity.
            switch (name)
            {
                case InputMethodService: return Android.Views.InputMethods.InputMethodManager.Instance;
                case WifiService: return Android.Net.Wifi.WifiManager.Instance;
                default: return null;
            }
        }

        public virtual void StartActivity(Intent intent) => Host.StartActivity(this, intent);

        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        ClearTop = 67108864,
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// The context argument is ignored here, and the component is the Type itself. Android
        /// instead builds a ComponentName from the context's package and the class name.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        /// <summary>The activity class this intent starts (explicit intent), or null.</summary>
        public Type Component { get; set; }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public Bundle Extras { get; private set; }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        private Bundle E => Extras ?? (Extras = new Bundle());

        public Intent PutExtra(string name, string value)
        {
            E.PutString(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.E.PutParcelable(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public override string ToString()
        {
            string s = "Intent { ";
            if (Action != null) s += "act=" + Action + " ";
            if (Data != null) s += "dat=" + Data + " ";
            if (Type != null) s += "typ=" + Type + " ";
            if (Component != null) s += "cmp=" + Component.FullName + " ";
            if (Flags != 0) s += "flg=0x" + ((int)Flags).ToString("x") + " ";
            return s + "}";
        }
    }

    public interface ISharedPreferences : IJavaObject
    {
        bool GetBoolean(string key, bool defValue);
    }

    /// <summary>Preferences of one name, read from shared_prefs/&lt;name&gt;.xml of the app's data folder
    /// (Android's file format: &lt;map&gt;&lt;boolean name="…" value="true"/&gt;…&lt;/map&gt;).</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private readonly string file;

        internal static SharedPreferences Get(string name) => new SharedPreferences(Path.Combine(Host.Directory("shared_prefs").AbsolutePath, name + ".xml"));

        private SharedPreferences(string file)
        {
            this.file = file;
        }

        public bool GetBoolean(string key, bool defValue)
        {
            if (!System.IO.File.Exists(file))
                return defValue;
            // Only boolean entries are searched, so a key stored under another type gives defValue
            // here, where Android throws ClassCastException. The XML file is also reread on every
            // call rather than held in memory.
            XElement e = XDocument.Load(file).Root.Elements("boolean").FirstOrDefault(x => (string)x.Attribute("name") == key);
            return e == null ? defValue : (string)e.Attribute("value") == "true";
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        KeyboardHidden = 32,
        Orientation = 128,
    }
}
