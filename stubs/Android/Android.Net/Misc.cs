// Stand-in for Android.Net.Uri, Android.Net.Wifi.WifiManager, Android.Webkit.MimeTypeMap,
// Android.Media.MediaPlayer and Android.Preferences.PreferenceManager of Mono.Android.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.StandIn;

namespace Android.Net
{
    [Register("android/net/Uri", DoNotGenerateAcw = true)]
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));

        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath.Replace('\\', '/'));

        public override string ToString() => text;

        public override bool Equals(object obj) => obj is Uri u && u.text == text;

        public override int GetHashCode() => text.GetHashCode();
    }
}

namespace Android.Net.Wifi
{
    [Register("android/net/wifi/WifiManager", DoNotGenerateAcw = true)]
    public sealed class WifiManager : Java.Lang.Object
    {
        internal static readonly WifiManager Instance = new WifiManager();

        private WifiManager() { }

        /// <summary>
        /// This always reports success and changes nothing. Android toggles the Wi-Fi radio and can
        /// return false.
        /// </summary>
        public bool SetWifiEnabled(bool enabled) => true;
    }
}

namespace Android.Webkit
{
    [Register("android/webkit/MimeTypeMap", DoNotGenerateAcw = true)]
    public sealed class MimeTypeMap : Java.Lang.Object
    {
        /// <summary>
        /// Only these ten extensions are known, so any other extension, such as gif or mp3, gives
        /// null. Android's table covers many more types.
        /// </summary>
        private static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "pdf", "application/pdf" }, { "txt", "text/plain" }, { "xml", "text/xml" }, { "html", "text/html" },
            { "png", "image/png" }, { "jpg", "image/jpeg" }, { "jpeg", "image/jpeg" }, { "zip", "application/zip" },
            { "csv", "text/comma-separated-values" }, { "bin", "application/octet-stream" },
        };

        private MimeTypeMap() { }

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        /// <summary>Android's rule: the text after the last dot of the file part, if it is plain (letters, digits …).</summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return "";
            int cut = url.IndexOfAny(new[] { '#', '?' });
            if (cut >= 0)
                url = url.Substring(0, cut);
            string file = url.Substring(url.LastIndexOf('/') + 1);
            int dot = file.LastIndexOf('.');
            if (file.Length == 0 || dot < 0)
                return "";
            string ext = file.Substring(dot + 1);
            foreach (char c in ext)
                if (!(char.IsLetterOrDigit(c) || "()_-~!.*'".IndexOf(c) >= 0))
                    return "";
            return ext;
        }

        public string GetMimeTypeFromExtension(string extension)
            => extension != null && types.TryGetValue(extension, out string t) ? t : null;
    }
}

namespace Android.Media
{
    /// <summary>A player of the app's raw resources; there is no sound.</summary>
    [Register("android/media/MediaPlayer", DoNotGenerateAcw = true)]
    public class MediaPlayer : Java.Lang.Object
    {
        /// <summary>A player of a raw resource; null when the resource file is missing (as when Android can't prepare it).</summary>
        public static MediaPlayer Create(Context context, int resid)
            => ResourceTable.FileOf(resid) == null ? null : new MediaPlayer();

        public void Start() { }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
            => SharedPreferences.Get(Host.PackageName + "_preferences");
    }
}
