/*
 * Shows a bottom-sheet dialog where the user picks instantaneous or RMS display, toggles
 * optimization for all signals and sets the number of graph points. Values are read from and
 * written straight to the SignalViewData of the splash activity's controller. SetupDialog inflates
 * the layout, makes hiding the sheet dismiss the dialog, wires the controls and then calls
 * LoadData. Radio and checkbox changes are written immediately. The point count is validated and
 * saved only when its field loses focus, either from the Done key or when the layout listener sees
 * the soft keyboard close.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LorroVan.General;
using System;
using PelsaTro.SRC.Activities.Splash;
using PelsaTro.SRC.Fragments.GeneralTest.SequencerTest.EventHandlers;
using Graphics = Android.Graphics;

namespace PelsaTro.SRC.Fragments.GeneralTest.QuickTest
{

    /// <summary>
    /// Signal setting to select display options and number of point for grap display
    /// </summary>
    public class BottomSheetSignalSetting : BottomSheetDialogFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Read on every access, so every read and write here goes to whichever controller the
        /// splash activity holds at that moment.
        /// </summary>
        private LorroVan.AMProSequencer.AMProSequencerController OwnerController => Activities.Splash.SplashActivity.OwnerController;

        #region Keyboard

        public int defaultKeyboardHeightDP = 100;
        /// <summary>
        /// Threshold in dp for deciding that the soft keyboard is open: 148 on API 21 or later, 100
        /// before that. OnGlobalLayout converts it to pixels.
        /// </summary>
        public int EstimatedKeyboardDP = 100 + ((int)Android.OS.Build.VERSION.SdkInt >= 21 ? 48 : 0);
        /// <summary>
        /// Reused buffer that OnGlobalLayout fills with the visible window frame on each layout
        /// pass.
        /// </summary>
        public Graphics.Rect rect = new Graphics.Rect();

        /// <summary>
        /// Set once a layout pass has seen the keyboard open, so OnGlobalLayout clears focus only
        /// on the open-to-closed transition and not on every pass while the keyboard is hidden.
        /// </summary>
        private bool hideShowSoftKeyboardFlag = false;

        private View view;

        private RadioButton rbInst;
        private RadioButton rbRMS;
        private EditText edtNumberOfPoints, entry;
        private CheckBox chOptimization;
        #endregion

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);

            // The window background is replaced only on API 27 or later.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 27)
            {
                setWhiteNavigationBar(dialog);
            }

            return dialog;
        }

        private void setWhiteNavigationBar(Dialog dialog)
        {
            var window = dialog.Window;
            if (window != null)
            {
                DisplayMetrics metrics = new DisplayMetrics();
                window.WindowManager.DefaultDisplay.GetMetrics(metrics);

                GradientDrawable dimDrawable = new GradientDrawable();

                GradientDrawable navigationBarDrawable = new GradientDrawable();
                navigationBarDrawable.SetColor((int)Graphics.Color.White);

                // Layer 0 is an empty drawable. Layer 1 is white but inset from the top by the
                // full display height, so white is drawn only past the first HeightPixels pixels
                // of the window.
                Drawable[] layers = {dimDrawable, navigationBarDrawable};

                LayerDrawable windowBackground = new LayerDrawable(layers);
                windowBackground.SetLayerInsetTop(1, metrics.HeightPixels);

                window.SetBackgroundDrawable(windowBackground);
            }
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public override void SetupDialog(Dialog dialog, int style)
        {
            base.SetupDialog(dialog, style);
            // inflated and set the layout for the dialog
            // pass null as the parent view because its going in the dialog layout
            view = View.Inflate(this.Context, Resource.Layout.slide_signal_setting, null);
            // Must come before the layout-params lookup below, because view has no parent until it
            // is set as the dialog content.
            dialog.SetContentView(view);

            // set the bottom sheet behaviour
            var layoutParams = ((CoordinatorLayout.LayoutParams)((View)view.Parent).LayoutParameters);
            var behaviour = layoutParams.Behavior;
            if (behaviour != null)
            {
                var profileBottomSheetBehavior = new BottomSheetBehaviorOverride(SetOffsetText, SetStateText);
                ((BottomSheetBehavior)behaviour).SetBottomSheetCallback(profileBottomSheetBehavior);
            }

            edtNumberOfPoints = view.FindViewById<EditText>(Resource.Id.edtNumberOfPoints);
            rbInst = view.FindViewById<RadioButton>(Resource.Id.rbInst);
            rbRMS = view.FindViewById<RadioButton>(Resource.Id.rbRMS);
            chOptimization = view.FindViewById<CheckBox>(Resource.Id.chOptimization);

            // Handlers are attached before LoadData, so setting Checked there fires them; they
            // write back the same values, leaving SignalViewData unchanged.
            rbInst.CheckedChange += RbInst_CheckedChange;
            rbRMS.CheckedChange += RbRMS_CheckedChange;
            chOptimization.CheckedChange += chOptimization_CheckedChange;

            ConstructorInit();

            // Stored values are loaded first. The view is then registered for layout passes so
            // that a keyboard closing can drop focus.
            LoadData();

            //hidden keyboard
            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// Registers focus and editor-action handlers for each field that GetEntries maps. The loop
        /// bound of 1 covers only index 0, the point-count field.
        /// </summary>
        private void ConstructorInit()
        {
            for (int entrynum = 0; entrynum < 1; entrynum++)
            {
                GetEntries(entrynum).FocusChange += Entries_Focused;
                GetEntries(entrynum).EditorAction += EditText_EditorAction;
            }
        }

        private void chOptimization_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as CheckBox).Checked)
            {
                // Mirrors the checkbox state straight into the shared OptimizeAll flag.
                OwnerController.SignalViewData.OptimizeAll = true;
            }
            else
            {
                OwnerController.SignalViewData.OptimizeAll = false;
            }
        }

        /// <summary>
        /// Index-to-field lookup used by ConstructorInit. Only 0 maps to a field; any other index
        /// gives null.
        /// </summary>
        private EditText GetEntries(int i)
        {
            switch (i)
            {
                case 0:
                    return edtNumberOfPoints;
                default:
                    return null;
            }
        }
        /// <summary>
        /// On Done, clearing focus fires Entries_Focused with HasFocus false, which validates and
        /// saves the field. The keyboard is then hidden using the field's window token.
        /// </summary>
        void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                EditText edittext = (EditText)sender;
                edittext.ClearFocus();
                InputMethodManager imm = (InputMethodManager)this.Activity.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(edittext.WindowToken, 0);
            }

        }

        /// <summary>
        /// Copies shared SignalViewData into the controls: exactly one radio button ends up checked
        /// according to RMS, the checkbox follows OptimizeAll and the field shows the point count.
        /// </summary>
        public void LoadData()
        {
            if (SplashActivity.OwnerController.SignalViewData.RMS) { rbRMS.Checked = true; rbInst.Checked = false; }
            else { rbRMS.Checked = false; rbInst.Checked = true; }

            chOptimization.Checked = OwnerController.SignalViewData.OptimizeAll;
            edtNumberOfPoints.Text = Activities.Splash.SplashActivity.OwnerController.SignalViewData.NumberOfPointInGraph.ToString();
        }

        /// <summary>
        /// Convert.ToInt32 throws on text that is not a whole number, so this runs only after
        /// Update_Entries has normalised the field.
        /// </summary>
        public void SaveData()
        {
            Activities.Splash.SplashActivity.OwnerController.SignalViewData.NumberOfPointInGraph = Convert.ToInt32(edtNumberOfPoints.Text);
        }

        void Entries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            bool isFocused = e.HasFocus;
            // Remembers the last field whose focus changed.
            entry = sender as EditText;
            if (isFocused)
            {
                // The text present at focus gain is kept in Tag as the value to restore if the
                // edit turns out invalid.
                entry.Tag = entry.Text;
            }
            else
            {
                Update_Entries(entry);
            }
        }

        /// <summary>
        /// Validates a field that has just lost focus, then saves it. Blank text, a lone "-" or a
        /// lone "." restores the Tag value. For the point count, unparsable text restores Tag, and
        /// values are clamped to 50..1200 with fractions truncated: "2000" becomes "1200", "10"
        /// becomes "50" and "75.9" becomes "75".
        /// </summary>
        void Update_Entries(EditText entry)
        {
            if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
            {
                entry.Text = entry.Tag.ToString();
            }
            else
            {
                if (entry == edtNumberOfPoints)
                {
                    double points;
                    // Parsed with the invariant culture, so "." is the decimal separator whatever
                    // the device locale.
                    if (!double.TryParse(edtNumberOfPoints.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out points)) edtNumberOfPoints.Text = entry.Tag.ToString();
                    else if (points > 1200) edtNumberOfPoints.Text = "1200";
                    else if (points < 50) edtNumberOfPoints.Text = "50";
                    else edtNumberOfPoints.Text = ((int)points).ToString();
                }
            }
            SaveData();
        }

        /// <summary>
        /// The two radio buttons are kept exclusive by hand: each handler forces the other button
        /// to the opposite state and writes RMS. The nested handler call stops because setting
        /// Checked to its current value raises no further event.
        /// </summary>
        private void RbInst_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked)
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
        private void RbRMS_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            if ((sender as RadioButton).Checked)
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


        private void SetOffsetText(object sender, OnSlideEventArgs args)
        {
        }


        private void SetStateText(object sender, OnStateChangeEventArgs args)
        {
            // Swiping the sheet fully away hides it, so the dialog is dismissed to match.
            if (args.NewState == BottomSheetBehavior.StateHidden)
            {
                Dismiss();
            }
        }

        /// <summary>
        /// The keyboard counts as open when the root height exceeds the visible frame height by at
        /// least the threshold. For example, at density 2 the 148 dp threshold is 296 px, so a 2000
        /// px root with a 1400 px frame gives 600 and counts as open. On the first pass after it
        /// closes, focus is cleared from the focused field, which runs its lost-focus validation
        /// and save.
        /// </summary>
        public void OnGlobalLayout()
        {
            int heightDiff = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, view.Resources.DisplayMetrics);
            view.GetWindowVisibleDisplayFrame(rect);
            if (view.RootView.Height - (rect.Bottom - rect.Top) >= heightDiff)
            {
                this.hideShowSoftKeyboardFlag = true;
            }
            else
            {
                if (this.hideShowSoftKeyboardFlag)
                {
                    view.ClearFocus();
                    this.hideShowSoftKeyboardFlag = false;
                }
            }
        }
    }
}
