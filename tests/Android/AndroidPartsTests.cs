using System.IO;
using System.Linq;
using Android.App;
using Color = Android.Graphics.Color;
using Android.Graphics.Drawables;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using Com.Github.Talravan.Android.Spinkit;
using Com.Github.Talravan.Android.Spinkit.Style;
using Com.Zenvafen.Alerter;
using Xunit;

namespace PelsaTro.Tests
{
    // The app's busy spinners (SpinKit styles) and alert banners (Alerter), on an activity made from
    // a layout as the app's screens are.
    [Collection("Android stand-in")]
    public class AndroidPartsTests
    {
        // What Xamarin generates as Resource.designer.cs for the layout and colour below.
        public static class TestResource
        {
            public static class Id
            {
                public const int spin_kit = 0x7f0a0001;
                public const int spinKitWave = 0x7f0a0002;
            }

            public static class Layout
            {
                public const int screen = 0x7f0b0001;
            }

            public static class Color
            {
                public const int red = 0x7f050001;
            }
        }

        public class ScreenActivity : Activity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                SetContentView(TestResource.Layout.screen);
            }
        }

        private static Activity StartScreen()
        {
            string dir = Path.Combine(Path.GetTempPath(), "android-parts-tests", "Resources");
            Directory.CreateDirectory(Path.Combine(dir, "layout"));
            Directory.CreateDirectory(Path.Combine(dir, "values"));
            File.WriteAllText(Path.Combine(dir, "layout", "screen.xml"),
                "<LinearLayout xmlns:android=\"http://schemas.android.com/apk/res/android\" android:orientation=\"vertical\">" +
                "<ProgressBar android:id=\"@+id/spin_kit\" />" +
                "<com.github.talravan.android.spinkit.SpinKitView android:id=\"@+id/spinKitWave\" android:visibility=\"gone\" />" +
                "</LinearLayout>");
            File.WriteAllText(Path.Combine(dir, "values", "colors.xml"), "<resources><color name=\"red\">#FF0000</color></resources>");
            ResourceTable.ResourceClass = typeof(TestResource);
            ResourceTable.ResourceDirectory = dir;

            Host.Launch(typeof(ScreenActivity));
            MainLoop.RunPending();
            return Host.CurrentActivity;
        }

        [Fact]
        public void SpinKitStylesBecomeTheIndeterminateDrawablesOfTheLayoutsProgressBars()
        {
            Activity activity = StartScreen();

            // Splash: the plain progress bar turns into a multiple pulse
            var splash = (ProgressBar)activity.FindViewById(TestResource.Id.spin_kit);
            splash.IndeterminateDrawable = new MultiplePulse();
            // test screens: the SpinKitView of the layout waves while the device works
            var busy = activity.FindViewById<SpinKitView>(TestResource.Id.spinKitWave);
            busy.IndeterminateDrawable = new Wave();
            busy.Visibility = ViewStates.Visible;

            Assert.IsType<MultiplePulse>(splash.IndeterminateDrawable);
            Assert.IsType<Wave>(busy.IndeterminateDrawable);
            Assert.NotEqual(System.IntPtr.Zero, busy.IndeterminateDrawable.Handle);
            Assert.True(busy.IsShown);
        }

        [Fact]
        public void AlerterShowsTitleTextAndColourAtopTheActivityAndReplacesTheAlertBefore()
        {
            Activity activity = StartScreen();

            Alerter.Create(activity).SetTitle("Connection").SetText("Connecting ...").SetBackgroundColorRes(TestResource.Color.red).Show();
            Alerter.Create(activity).SetTitle("Error").SetText("Unknown Error Occurs").SetBackgroundColorRes(TestResource.Color.red).Show();
            MainLoop.RunPending();

            var decor = (ViewGroup)activity.Window.DecorView;
            Alert alert = Enumerable.Range(0, decor.ChildCount).Select(decor.GetChildAt).OfType<Alert>().Single();
            Assert.Equal(new[] { "Error", "Unknown Error Occurs" },
                Enumerable.Range(0, alert.ChildCount).Select(i => ((TextView)alert.GetChildAt(i)).Text));
            Assert.Equal(Color.Red, ((ColorDrawable)alert.Background).Color);
        }
    }
}
