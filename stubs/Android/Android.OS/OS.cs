// Stand-in for Android.OS (Bundle, Build, Environment, IBinder, IParcelable) and Android.Util
// (DisplayMetrics, TypedValue, IAttributeSet, Property) of Mono.Android.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.StandIn;

namespace Android.OS
{
    [Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public void PutString(string key, string value) => map[key] = value;

        public void PutParcelable(string key, IParcelable value) => map[key] = value;

        public string GetString(string key) => key != null && map.TryGetValue(key, out object v) ? v as string : null;
    }

    public interface IParcelable : IJavaObject
    {
    }

    public interface IBinder : IJavaObject
    {
    }

    /// <summary>A window token: one per shown window.</summary>
    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        OMr1 = 27,
        P = 28,
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The API level the stand-in answers (Host.SdkInt, default 28).</summary>
            public static BuildVersionCodes SdkInt => Host.SdkInt;
        }
    }

    /// <summary>External storage: a folder the host names (default: "sdcard" beside the app).</summary>
    public static class Environment
    {
        /// <summary>
        /// This value is fixed at true here, whatever the host's storage is. Android reports what
        /// the device actually has.
        /// </summary>
        public static bool IsExternalStorageEmulated => true;

        public static Java.IO.File ExternalStorageDirectory => Host.Directory(Host.ExternalStorageDirectory);
    }
}

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    [Register("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }

        internal void SetTo(DisplayMetrics o)
        {
            WidthPixels = o.WidthPixels;
            HeightPixels = o.HeightPixels;
            Density = o.Density;
            ScaledDensity = o.ScaledDensity;
        }
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            // Only px, dip and sp are converted here. Android also converts pt, in and mm using
            // the display's xdpi.
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                default: return value;
            }
        }
    }

    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException(string message) : base(message) { }
    }

    /// <summary>A named property of a type (android.util.Property), here only as the base the SpinKit frame data binds.</summary>
    [Register("android/util/Property", DoNotGenerateAcw = true)]
    [Java.Interop.JavaTypeParameters(new string[] { "T", "V" })]
    public abstract class Property : Java.Lang.Object
    {
        protected Property(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected Property(Type type, string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
