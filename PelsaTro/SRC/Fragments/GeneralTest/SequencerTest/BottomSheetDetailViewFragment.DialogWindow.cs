/*
 * Sets up a bottom sheet dialog that holds caller-supplied analog signals and file name and path,
 * and reads the frame index from the controller held statically by SplashActivity. On API level 27
 * and above it replaces the dialog window's background with a two-layer drawable whose white layer
 * begins at the display height.
 */
using System.Collections.Generic;
using LorroVan.AMProSequencer;
using LorroVan.Master;
using QuareLia.DataManager;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using static Android.Views.ViewTreeObserver;
using PelsaTro.SRC.Activities.Splash;
using Android.Support.V4.Content;
using Android.Support.V4.App;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest {
    public partial class BottomSheetDetailViewFragment : BottomSheetDialogFragment, IOnGlobalLayoutListener {

        public List<AnalogSignal> AnalogSignals { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }

        /// <summary>
        /// Re-read from SplashActivity on each access, so a replaced controller is seen
        /// immediately.
        /// </summary>
        private AMProSequencerController OwnerController
            => SplashActivity.OwnerController;
        /// <summary>
        /// Reads the shared controller's frame index on every read.
        /// </summary>
        public int CurrentFrameIndex => SplashActivity.OwnerController.CurrentFrameIndex;

        public override Dialog OnCreateDialog(Bundle savedInstanceState) {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Below API 27 the dialog keeps its default window background.
            if ((int)Build.VERSION.SdkInt >= 27) {
                setWhiteNavigationBar(dialog);
            }
            return dialog;
        }

        private void setWhiteNavigationBar(Dialog dialog) {
            var window = dialog.Window;
            // With no window, the background is left unchanged.
            if (window != null) {
                var metrics = new DisplayMetrics();
                window.WindowManager.DefaultDisplay.GetMetrics(metrics);

                // Given no color, this first layer keeps everything above the white layer
                // unpainted.
                var dimDrawable = new GradientDrawable();
                // ...create a white bottom navigation
                var navigationBarDrawable = new GradientDrawable();
                navigationBarDrawable.SetColor((int)Color.White);
                var layerDrawable = new LayerDrawable(new Drawable[] { dimDrawable, navigationBarDrawable });
                // ...set its height
                layerDrawable.SetLayerInsetTop(1, metrics.HeightPixels);

                window.SetBackgroundDrawable(layerDrawable);
            }
        }

        /// <summary>
        /// Empty override; the view gets no setup here.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState) {
        }
    }
}
