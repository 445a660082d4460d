/*
 * Provides a main-screen page with three image buttons, each opening a different test activity.
 * NewInstance builds the fragment with its arguments; the framework then calls OnCreateView, which
 * inflates the layout, finds the buttons and wires their click handlers. Each handler calls
 * MainActivity.Instance.AbortThread before starting its activity, so that static instance must be
 * set whenever a button is pressed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using View = Android.Views.View;

namespace PelsaTro.SRC.Fragments.Main
{
    public class FragmentMain0 : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Set in OnCreateView; they stay null until the view has been created.
        /// </summary>
        private ImageButton btnQuickTest;
        private ImageButton btnCBTest;
        private ImageButton btnSequencerTest;

        /// <summary>
        /// Title and icon go into the Arguments bundle, which the framework keeps and restores when
        /// it recreates the fragment, unlike constructor parameters.
        /// </summary>
        public static FragmentMain0 NewInstance(string title, string icon)
        {
            var fragment = new FragmentMain0() { Arguments = new Bundle() };
            fragment.Arguments.PutString("title", title);
            fragment.Arguments.PutString("icon", icon);
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            // Use this to return your custom view for this Fragment
            View view = inflater.Inflate(Resource.Layout.fragment_main_item_test, container, false);
            // FindViewById returns null if the layout lacks the id, and attaching a click handler
            // below would then throw a NullReferenceException.
            btnCBTest = view.FindViewById<ImageButton>(Resource.Id.btnCBTest);
            btnQuickTest = view.FindViewById<ImageButton>(Resource.Id.btnQuickTest);
            btnSequencerTest = view.FindViewById<ImageButton>(Resource.Id.btnSequencerTest);

            btnQuickTest.Click += async (sender, args) =>
            {
                MainActivity.Instance.AbortThread();
                Intent intent = new Intent(MainActivity.Instance, typeof(Activities.GeneralTest.QuickTest.QuickTestActivity));
                // With ClearTop, if the target activity is already in the task, Android closes
                // every activity above it, so the back stack does not grow with another copy on
                // each press.
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            };
            btnCBTest.Click += async (sender, args) =>
            {
                MainActivity.Instance.AbortThread();
                Intent intent = new Intent(MainActivity.Instance, typeof(Activities.InstrumentTest.CBTest.CBTestActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            };
            btnSequencerTest.Click += async (sender, args) =>
            {
                MainActivity.Instance.AbortThread();
                Intent intent = new Intent(MainActivity.Instance, typeof(Activities.GeneralTest.SequencerTest.SequencerTestActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            };

            return view;
        }
    }
}
