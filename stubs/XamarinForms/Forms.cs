// Stand-in for Xamarin.Forms on Android: Forms.Init(activity, bundle) and Device.BeginInvokeOnMainThread,
// which posts to the Android stand-in's main loop (the same one as Activity.RunOnUiThread).
using System;
using Android.App;
using Android.OS;
using Android.StandIn;

namespace Xamarin.Forms
{
    public static class Forms
    {
        internal static bool IsInitialized { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => IsInitialized = true;
    }

    public static class Device
    {
        /// <summary>Posts the action to the main (UI) thread's loop.</summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("You MUST call Xamarin.Forms.Init(); prior to using it.");
            MainLoop.Post(action);
        }
    }
}
