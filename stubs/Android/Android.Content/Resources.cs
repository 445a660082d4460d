// Stand-in for Android.Content.Res (Resources, AssetManager) of Mono.Android: values come from the app's
// Resources/values*.xml and Assets/ through Android.StandIn.ResourceTable.
using System;
using System.IO;
using Android.Runtime;
using Android.StandIn;
using Android.Util;

namespace Android.Content.Res
{
    [Register("android/content/res/Resources", DoNotGenerateAcw = true)]
    public class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        public virtual DisplayMetrics DisplayMetrics => Host.DisplayMetrics;

        public virtual string GetString(int id) => ResourceTable.GetString(id);

        public virtual int GetColor(int id) => ResourceTable.GetColor(id);

        /// <summary>The id of a resource by name, as Android does it: defType "drawable", "id" …; 0 if there is none.</summary>
        public virtual int GetIdentifier(string name, string defType, string defPackage)
        {
            if (name == null)
                return 0;
            string n = name;
            int colon = n.IndexOf(':');
            if (colon >= 0)
            {
                defPackage = n.Substring(0, colon);
                n = n.Substring(colon + 1);
            }
            int slash = n.IndexOf('/');
            if (slash >= 0)
            {
                defType = n.Substring(0, slash);
                n = n.Substring(slash + 1);
            }
            // Unlike Android, which looks the name up within the given package, this stub ignores
            // any package other than "android", so a name with the app's package, or with none,
            // gives the same id.
            return ResourceTable.IdOf((defPackage == "android" ? "android:" : "") + defType, n);
        }

        public class NotFoundException : AndroidRuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    /// <summary>The app's Assets/ folder.</summary>
    [Register("android/content/res/AssetManager", DoNotGenerateAcw = true)]
    public sealed class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            string path = Path.Combine(ResourceTable.AssetsDirectory, fileName.Replace('/', Path.DirectorySeparatorChar));
            if (!System.IO.File.Exists(path))
                throw new Java.IO.FileNotFoundException(fileName);
            return System.IO.File.OpenRead(path);
        }
    }
}
