// Stand-in for Android.Resource and Android.Manifest of Mono.Android: the framework resource ids
// (Android's values) and permission names the app uses.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }

        public sealed class Color
        {
            public const int Transparent = 17170445;
        }

        public sealed class Id
        {
            public const int Content = 16908290;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string Internet = "android.permission.INTERNET";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
