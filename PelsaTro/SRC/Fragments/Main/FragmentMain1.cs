/*
 * Supplies a main-screen page that only shows a static layout, with no handlers or state of its
 * own. NewInstance stores title and icon in the Arguments bundle, and OnCreateView inflates the
 * layout without attaching it to the container, leaving that step to the fragment framework.
 */
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Views;
using View = Android.Views.View;

namespace PelsaTro.SRC.Fragments.Main
{
    public class FragmentMain1 : Android.Support.V4.App.Fragment
    {
        public static FragmentMain1 NewInstance(string title, string icon)
        {
            var fragment = new FragmentMain1() { Arguments = new Bundle() };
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
            return inflater.Inflate(Resource.Layout.fragment_main_item_appinfo, container, false);
        }
    }
}
