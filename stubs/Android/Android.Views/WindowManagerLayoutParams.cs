// Stand-in for Android.Views.WindowManagerLayoutParams of Mono.Android: the window layout parameters,
// here only their size constants (MatchParent, WrapContent), which the app passes to Window.SetLayout.
using Android.Runtime;

namespace Android.Views
{
    [Register("android/view/WindowManager$LayoutParams", DoNotGenerateAcw = true)]
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
    }
}
