/*
 * A bottom-sheet dialog for editing the signal-view settings held on the shared sequencer
 * controller: instantaneous or RMS display, the number of graph points, and an optimize-all flag.
 * SetupDialog inflates the layout, wires the handlers, loads the current values from
 * OwnerController.SignalViewData, and then registers the sheet as a global-layout listener. Radio
 * and checkbox changes write straight to SignalViewData. The point count is validated and saved
 * only when its field loses focus. A bottom-sheet callback dismisses the dialog once the sheet is
 * hidden, and the layout listener clears focus when the soft keyboard closes, which triggers that
 * validation.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.Master;
using LorroVan.AMProSequencer;
using PelsaTro.SRC.Fragments.GeneralTest.SequencerTest.EventHandlers;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    public class BottomSheetSignalSetting : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {

        /// <summary>
        /// This is read from the splash activity's static on every access, so every load and save
        /// goes through that shared instance. A null value would throw in LoadData.
        /// </summary>
        private AMProSequencerController OwnerController => Activities.Splash.SplashActivity.OwnerController;

        /// <summary>
        /// This is true while the keyboard is judged open, so OnGlobalLayout clears focus only on
        /// the change from shown to hidden, not on every layout pass.
        /// </summary>
        private bool hideShowSoftKeyboardFlag = false;
        private View view = null;
        private RadioButton rbInst, rbRMS;
        private EditText edtNumberOfPoints;
        private CheckBox chOptimization;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {

            var dialog = base.OnCreateDialog(savedInstanceState);
            // Adjustments for API 27 (Android Oreo) to support appearance light status bar (change color of status bar text) with xml flag.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.OMr1)
            {
                setWhiteNavigationBar(dialog);
            }


            return dialog;
        }

        /// <summary>
        /// Builds a two-layer window background whose second, white layer is inset from the top by
        /// the full display height. Only the part of the window beyond that height is painted
        /// white; for a 1920 px display, white starts at y = 1920.
        /// </summary>
        private void setWhiteNavigationBar(Dialog dialog)
        {
            Window window = dialog.Window;
            if (window != null)
            {
                DisplayMetrics metrics = new DisplayMetrics();
                window.WindowManager.DefaultDisplay.GetMetrics(metrics);

                GradientDrawable dimDrawable = new GradientDrawable();
                GradientDrawable navigationBarDrawable = new GradientDrawable();
                navigationBarDrawable.SetColor((int)Android.Graphics.Color.White);
                Android.Graphics.Drawables.Drawable[] layers = {dimDrawable, navigationBarDrawable};

                LayerDrawable windowBackground = new LayerDrawable(layers);
                // Layer index 1 is navigationBarDrawable; layer 0 still covers the whole window.
                windowBackground.SetLayerInsetTop(1, metrics.HeightPixels);

                window.SetBackgroundDrawable(windowBackground);
            }
        }
        public int defaultKeyboardHeightDP = 100;
        /// <summary>
        /// This is 148 dp on API 21 and above and 100 dp below, and it is the threshold
        /// OnGlobalLayout uses to decide that the keyboard is showing.
        /// </summary>
        public int EstimatedKeyboardDP = 100 + ((int)Android.OS.Build.VERSION.SdkInt >= 21 ? 48 : 0);
        /// <summary>
        /// This is reused on each layout pass to receive the visible window frame.
        /// </summary>
        public Rect rect = new Rect();

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }
        public override void SetupDialog(Dialog dialog, int style)
        {
            base.SetupDialog(dialog, style);

            // Inflated with no parent; SetContentView places the view inside the dialog's
            // bottom-sheet container.
            view = View.Inflate(Context, Resource.Layout.layout_signal_test_settings, null);
            dialog.SetContentView(view);

            // After SetContentView, the parent is the sheet container, whose CoordinatorLayout
            // params carry the BottomSheetBehavior. The cast throws if the parent's params are of
            // another type.
            CoordinatorLayout.Behavior behavior = ((CoordinatorLayout.LayoutParams) ((View) view.Parent).LayoutParameters).Behavior;
            if (behavior != null)
            {
                var bottomSheetBehaviorOverride = new BottomSheetBehaviorOverride(SetOffsetText, SetStateText);
                ((BottomSheetBehavior) behavior).SetBottomSheetCallback(bottomSheetBehaviorOverride);
            }



            // ===========================================================================


            edtNumberOfPoints = view.FindViewById<EditText>(Resource.Id.edtNumberOfSamplesInGraph);
            rbInst = view.FindViewById<RadioButton>(Resource.Id.RbInst);
            rbRMS = view.FindViewById<RadioButton>(Resource.Id.RbRMS);
            chOptimization = view.FindViewById<CheckBox>(Resource.Id.chOptimizationAll);

            // The handlers are attached before LoadData, so LoadData's Checked assignments fire
            // them and write the same values back into SignalViewData.
            rbInst.CheckedChange += RbInst_CheckedChange;
            rbRMS.CheckedChange += RbRMS_CheckedChange;
            chOptimization.CheckedChange += ChOptimization_CheckedChange;

            // This must run after edtNumberOfPoints is found, because GetEntries returns that
            // field.
            ConstructorInit();
            LoadData();

            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        //===============================================================================================================

        private void ConstructorInit()
        {
            // The loop bound must match the cases in GetEntries; any index without a case yields
            // null and the event subscription throws.
            for (int i = 0; i < 1; i++)
            {
                GetEntries(i).FocusChange += Entries_Focused;
                GetEntries(i).EditorAction += EditText_EditorAction;
            }
        }

        //======================================================
        private EditText GetEntries(int i)
        {
            // Index 0 is the only mapped entry; every other index returns null.
            switch (i)
            {
                case 0: return edtNumberOfPoints;
            }
            return null;
        }

        //---------------------------------
        private void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Clearing focus on Done fires Entries_Focused with focus lost, which validates and
            // saves the value, and then the keyboard is hidden.
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                EditText entry = (EditText)sender;
                entry.ClearFocus();
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(entry.WindowToken, 0);
            }
        }
        //======================================================================================================================

        public void LoadData()
        {
            // Exactly one radio is set from the RMS flag, so rbRMS checked means RMS and rbInst
            // checked means instantaneous.
            if (OwnerController.SignalViewData.RMS)
            {
                rbRMS.Checked = true;
                rbInst.Checked = false;
            }
            else
            {
                rbRMS.Checked = false;
                rbInst.Checked = true;
            }
            edtNumberOfPoints.Text = OwnerController.SignalViewData.NumberOfPointInGraph.ToString();
            chOptimization.Checked = OwnerController.SignalViewData.OptimizeAll;
        }

        public void SaveData()
        {
            // Convert.ToInt32 throws on non-numeric text, so this relies on Update_Entries having
            // replaced such text first.
            OwnerController.SignalViewData.NumberOfPointInGraph = Convert.ToInt32(edtNumberOfPoints.Text);
        }
        //===================================================================================================================
        private EditText entry;

        /// <summary>
        /// Gaining focus stores the current text in Tag as a fallback; losing focus validates
        /// against that fallback and saves.
        /// </summary>
        private void Entries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            bool focus = e.HasFocus;
            entry = sender as EditText;
            if (focus == true)
            {
                entry.Tag = entry.Text;
            }
            else
            {
                Update_Entries(entry);
            }
        }

        private void Update_Entries(EditText entry)
        {
            // Blank text or a lone "-" or "." is reverted, so clearing "300" and leaving the field
            // restores "300".
            if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
            {
                entry.Text = entry.Tag.ToString();
            }
            else
            {
                if (entry == edtNumberOfPoints)
                {
                    // Clamps the point count to 50..1200, so 2000 becomes "1200" and 10 becomes
                    // "50". Text that is not a valid int is reverted to the Tag.
                    int points;
                    if (!int.TryParse(edtNumberOfPoints.Text, out points)) edtNumberOfPoints.Text = entry.Tag.ToString();
                    else if (points > 1200) edtNumberOfPoints.Text = "1200";
                    else if (points < 50) edtNumberOfPoints.Text = "50";
                }
            }

            // Runs on every path, including reverts, so SignalViewData always receives the text
            // left in the field.
            SaveData();
        }

        //===============================================================================================================

        private void RbInst_CheckedChange(object sender, RadioButton.CheckedChangeEventArgs e)
        {
            // Together with RbRMS_CheckedChange, this keeps exactly one radio checked and RMS
            // equal to rbRMS. Setting rbRMS.Checked fires its handler, which sets rbInst to the
            // state it already has; CompoundButton does not notify on an unchanged state, so the
            // chain stops there.
            if ((sender as RadioButton).Checked == true)
            {
                rbRMS.Checked = false;
                OwnerController.SignalViewData.RMS = false;
            }
            else
            {
                rbRMS.Checked = true;
                OwnerController.SignalViewData.RMS = true;
            }
        }
        private void RbRMS_CheckedChange(object sender, RadioButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked == true)
            {
                rbInst.Checked = false;
                OwnerController.SignalViewData.RMS = true;
            }
            else
            {
                rbInst.Checked = true;
                OwnerController.SignalViewData.RMS = false;
            }
        }

        private void ChOptimization_CheckedChange(object sender, RadioButton.CheckedChangeEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            OwnerController.SignalViewData.OptimizeAll = checkBox.Checked;
        }
        private void SetOffsetText(object sender, OnSlideEventArgs args)
        {
        }

        /// <summary>
        /// Swiping the sheet fully down reaches StateHidden, and the dialog is then dismissed
        /// rather than left as an empty overlay.
        /// </summary>
        private void SetStateText(object sender, OnStateChangeEventArgs args)
        {
            if (args.NewState == BottomSheetBehavior.StateHidden)
            {
                Dismiss();
            }
        }
        //=======================================================
        public void OnGlobalLayout()
        {
            // Convert to px since this value and the rect value result in px
            int editTextEstimatedKeyboardDP = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
            // The visible frame excludes the area covered by the soft keyboard.
            view.GetWindowVisibleDisplayFrame(rect);

            // The covered height is root height minus visible height. For example, a root of 1920
            // px and a visible frame of 1200 px give 720 px, which exceeds 148 dp at density 3.0
            // (444 px), so the keyboard counts as shown.
            if (view.RootView.Height - (rect.Bottom - rect.Top) >= editTextEstimatedKeyboardDP)
            {
                // Keyboard is shown
                hideShowSoftKeyboardFlag = true;
            }
            else
            {
                // Keyboard is hidden
                if (hideShowSoftKeyboardFlag == true)
                {
                    // Clearing focus when the keyboard closes, for example via Back, makes the
                    // edit field lose focus, so its value is validated and saved just as with
                    // Done.
                    view.ClearFocus();
                    hideShowSoftKeyboardFlag = false;
                }
            }
        }

    }

    //=========================================================================================
    //=========================================================================================
    //=========================================================================================

    public class BottomSheetBehaviorOverride : BottomSheetBehavior.BottomSheetCallback
    {
        /// <summary>
        /// Adapter that forwards the sheet's slide and state callbacks to delegates supplied by the
        /// owning fragment; both delegates must be non-null, because they are invoked without
        /// checks.
        /// </summary>
        private Action<object, OnSlideEventArgs> setOffsetText;
        private Action<object, OnStateChangeEventArgs> setStateText;

        public BottomSheetBehaviorOverride(Action<object, OnSlideEventArgs> setOffsetText, Action<object, OnStateChangeEventArgs> setStateText)
        {
            this.setOffsetText = setOffsetText;
            this.setStateText = setStateText;
        }

        public override void OnSlide(View bottomSheet, float slideOffset)
        {
            setOffsetText(bottomSheet, new OnSlideEventArgs(slideOffset));
        }

        public override void OnStateChanged(View bottomSheet, int newState)
        {
            // newState carries BottomSheetBehavior constants such as StateHidden, which
            // SetStateText compares against.
            setStateText(bottomSheet, new OnStateChangeEventArgs(newState));
        }
    }

}
