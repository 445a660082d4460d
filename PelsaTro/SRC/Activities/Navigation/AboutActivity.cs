/*
 * Shows a static about screen whose only control, a back button, returns to MainActivity and
 * closes the activities stacked above it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using System;

namespace PelsaTro.SRC.Activities.Navigation
{
    // Activities >> About >> Activity

    [Activity(Label = "AboutActivity")]
    public class AboutActivity : Activity
    {
        Button btnBack;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            RequestedOrientation = ScreenOrientation.Portrait;

            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.About_Frag_Layout);

            btnBack = FindViewById<Button>(Resource.Id.btnBack);

            btnBack.Click += BtnBack_Click;
        }

        void BtnBack_Click(object sender, EventArgs e)
        {
            Intent mainIntent = new Intent(this, typeof(MainActivity));
            // Without ClearTop, each press would push another MainActivity on top of the existing
            // one. With it, the activities above MainActivity, this one included, are closed on
            // the way back.
            mainIntent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(mainIntent);
        }
    }
}
