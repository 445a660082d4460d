/*
 * Shows a contact screen with six phone entries, four web entries and a back button. Tapping a
 * phone entry opens the dialer with that number filled in, and tapping a web entry hands its link
 * to an app that can view it. The back button returns to MainActivity. The last three phone
 * entries fade in when the screen opens, each at its own speed, so they appear one after another.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Widget;
using Android.Views;
using System;
using Uri = Android.Net.Uri;

namespace PelsaTro.SRC.Activities.Navigation
{
    [Activity(Label = "ContactUsActivity")]
    public class ContactUsActivity : Activity
    {
        Button btnBack;
        TextView txtPhone1, txtPhone2, txtPhone3, txtPhone4, txtPhone5, txtPhone6;
        TextView txtWeb1, txtWeb2, txtWeb3, txtWeb4;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Portrait is requested before base.OnCreate so the screen starts in that orientation
            // rather than turning after it appears.
            RequestedOrientation = ScreenOrientation.Portrait;
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ContactUs_Frag_Layout);

            btnBack = FindViewById<Button>(Resource.Id.btnBack);

            txtPhone1 = FindViewById<TextView>(Resource.Id.txtPhone1);
            txtPhone2 = FindViewById<TextView>(Resource.Id.txtPhone2);
            txtPhone3 = FindViewById<TextView>(Resource.Id.txtPhone3);
            txtPhone4 = FindViewById<TextView>(Resource.Id.txtPhone4);
            txtPhone5 = FindViewById<TextView>(Resource.Id.txtPhone5);
            txtPhone6 = FindViewById<TextView>(Resource.Id.txtPhone6);

            txtWeb1 = FindViewById<TextView>(Resource.Id.txtWeb1);
            txtWeb2 = FindViewById<TextView>(Resource.Id.txtWeb2);
            txtWeb3 = FindViewById<TextView>(Resource.Id.txtWeb3);
            txtWeb4 = FindViewById<TextView>(Resource.Id.txtWeb4);

            // Alpha is set to 0 first so the animation has an invisible start to fade from. All
            // three animations start at the same moment and reach full opacity at 500, 700 and 900
            // ms, which staggers the entries by 200 ms each.
            txtPhone4.Alpha = 0f;
            txtPhone4.Animate()
                    .Alpha(1f)
                    .SetDuration(500)
                    .Start();

            txtPhone5.Alpha = 0f;
            txtPhone5.Animate()
                    .Alpha(1f)
                    .SetDuration(700)
                    .Start();

            txtPhone6.Alpha = 0f;
            txtPhone6.Animate()
                    .Alpha(1f)
                    .SetDuration(900)
                    .Start();

            btnBack.Click += BtnBack_Click;

            // ActionDial only opens the dialer with the number filled in and leaves placing the
            // call to the user, so no call permission is needed. The tel: scheme marks the URI as
            // a phone number.
            txtPhone1.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("tel:5550100001");
                var intent = new Intent(Intent.ActionDial, uri);
                StartActivity(intent);
            };

            // The remaining phone handlers follow the same pattern, each with its own fixed
            // number.
            txtPhone2.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("tel:5550100002");
                var intent = new Intent(Intent.ActionDial, uri);
                StartActivity(intent);
            };

            txtPhone3.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("tel:5550100003");
                var intent = new Intent(Intent.ActionDial, uri);
                StartActivity(intent);
            };

            txtPhone4.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("tel:5550100004");
                var intent = new Intent(Intent.ActionDial, uri);
                StartActivity(intent);
            };

            txtPhone5.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("tel:5550100005");
                var intent = new Intent(Intent.ActionDial, uri);
                StartActivity(intent);
            };

            txtPhone6.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("tel:5550100006");
                var intent = new Intent(Intent.ActionDial, uri);
                StartActivity(intent);
            };


            // ActionView hands the link to whichever installed app handles that kind of URI.
            // StartActivity throws ActivityNotFoundException when no app does.
            txtWeb1.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("http://www.company.example");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

            txtWeb2.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("http://www.company-org.example");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

            txtWeb3.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("https://www.t.me/examplechannel");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

            txtWeb4.Click += (object sender, EventArgs e) =>
            {
                var uri = Uri.Parse("https://t.me/joinchat/INVITE_CODE_PLACEHOLDER");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

        }

        /// <summary>
        /// ClearTop brings the existing MainActivity forward and closes the activities above it,
        /// this screen included, so repeated trips here and back do not grow the stack.
        /// </summary>
        void BtnBack_Click(object sender, EventArgs e)
        {
            Intent mainIntent = new Intent(this, typeof(MainActivity));
            mainIntent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(mainIntent);
        }
    }
}
