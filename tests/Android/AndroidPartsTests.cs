/*
 * Checks that an Alerter banner appears on top of an activity built from a layout resource, and
 * that a second alert replaces the first. StartScreen writes a one-element layout and a colour
 * resource to a temporary folder and points ResourceTable at them and at TestResource's ids. It
 * then launches ScreenActivity through Host and drains the main loop before returning the current
 * activity. The test shows two alerts and inspects the activity window's decor view.
 */
using System.IO;
using System.Linq;
using Android.App;
using Color = Android.Graphics.Color;
using Android.Graphics.Drawables;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Widget;
using Com.Zenvafen.Alerter;
using Xunit;

namespace PelsaTro.Tests
{
    // The app's alert banners (Alerter), on an activity made from a layout as the app's screens are.
    [Collection("Android stand-in")]
    public class AndroidPartsTests
    {
        // What Xamarin generates as Resource.designer.cs for the layout and colour below.
        public static class TestResource
        {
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
                "<LinearLayout xmlns:android=\"http://schemas.android.com/apk/res/android\" android:orientation=\"vertical\" />");
            File.WriteAllText(Path.Combine(dir, "values", "colors.xml"), "<resources><color name=\"red\">#FF0000</color></resources>");
            ResourceTable.ResourceClass = typeof(TestResource);
            ResourceTable.ResourceDirectory = dir;

            Host.Launch(typeof(ScreenActivity));
            // Drains the main loop's pending work before CurrentActivity is read.
            MainLoop.RunPending();
            return Host.CurrentActivity;
        }

        [Fact]
        public void AlerterShowsTitleTextAndColourAtopTheActivityAndReplacesTheAlertBefore()
        {
            Activity activity = StartScreen();

            Alerter.Create(activity).SetTitle("Connection").SetText("Connecting ...").SetBackgroundColorRes(TestResource.Color.red).Show();
            Alerter.Create(activity).SetTitle("Error").SetText("Unknown Error Occurs").SetBackgroundColorRes(TestResource.Color.red).Show();
            // Both alerts are shown before the loop runs, so the second Show has to replace the
            // first.
            MainLoop.RunPending();

            var decor = (ViewGroup)activity.Window.DecorView;
            // Single throws if both alerts are still in the decor view, so this checks that one
            // was removed; the text check below shows which one stayed.
            Alert alert = Enumerable.Range(0, decor.ChildCount).Select(decor.GetChildAt).OfType<Alert>().Single();
            // Every child of the alert is cast to TextView, so the alert must hold exactly these
            // two text views, title first.
            Assert.Equal(new[] { "Error", "Unknown Error Occurs" },
                Enumerable.Range(0, alert.ChildCount).Select(i => ((TextView)alert.GetChildAt(i)).Text));
            Assert.Equal(Color.Red, ((ColorDrawable)alert.Background).Color);
        }
    }
}
