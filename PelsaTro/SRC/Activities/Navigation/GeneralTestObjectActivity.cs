/*
 * Lets the user view and edit a device's nominal values, limits, timing values, residual factors
 * and nameplate and location text, all held on the shared SplashActivity.OwnerController model.
 * OnCreate binds the views, sets up the unit spinners and hooks the field handlers, then LoadData
 * shows each stored base-unit value as a number plus a unit-prefix position. An edit is committed
 * when a field loses focus or its unit spinner changes. Update_Entries then reverts blank input,
 * rescales the number into range, keeps each line-to-line voltage linked to its line-to-neutral
 * pair by √3, and calls SaveData, which writes every field back to the model. A global layout
 * listener notices when the soft keyboard closes and clears focus, which sends the focused field
 * through the same commit path.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Content.PM;
using Android.Util;
using QuareLia.DataManager;
using LorroVan;
using Android.Net;
using QuareLia;
using System.IO;
using AMProAppLuncherController;
using Android.Views.InputMethods;
using PelsaTro.SRC.Activities.GeneralTest.QuickTest;
using System.Diagnostics;
using Android.Content.Res;
using Android.Graphics;
using PelsaTro.SRC.Activities.Splash;
namespace PelsaTro.SRC.Activities.Navigation
{
    /// <summary>
    /// Registered in OnCreate as a global layout listener on the window's root view, so
    /// OnGlobalLayout runs after every layout pass of this screen.
    /// </summary>
    [Activity(Label = "GeneralTestObjectActivity")]
    public class GeneralTestObjectActivity : Activity, ViewTreeObserver.IOnGlobalLayoutListener
    {

        public GlobalSetting GlobalSetting { get; set; }

        /// <summary>
        /// True from the moment the keyboard is seen open until the first layout with it closed, so
        /// OnGlobalLayout clears focus once per close rather than on every pass.
        /// </summary>
        private bool hideShowSoftKeyboardFlag = false;
        public int defaultKeyboardHeightDP = 100;
        /// <summary>
        /// Keyboard-detection threshold in dp: 148 on API 21 and later, 100 before. OnGlobalLayout
        /// converts it to pixels.
        /// </summary>
        public int EstimatedKeyboardDP = 100 + ((int)Android.OS.Build.VERSION.SdkInt >= 21 ? 48 : 0);

        /// <summary>
        /// Filled in place by each OnGlobalLayout call with the window's visible display frame.
        /// </summary>
        public Rect rect = new Rect();

        private Button btnBack;

        /// <summary>
        /// Spinner_ItemSelected finds the matching field as child 0 of the spinner's parent, so
        /// each spinner must share a parent with its EditText placed first.
        /// </summary>
        private Spinner spFNomUnit;
        private Spinner spVNomLNUnit;
        private Spinner spVNomUnit;
        private Spinner spVPrimUnit;
        private Spinner spVPrimLNUnit;
        private Spinner spINomUnit;
        private Spinner spIPrimUnit;
        private Spinner spVMaxUnit;
        private Spinner spIMaxUnit;
        private Spinner spDebounceTimeUnit;
        private Spinner spDeglitchTimeUnit;

        /// <summary>
        /// The field last passed to Update_Entries. correctNumberAndUnit reads its Tag when a value
        /// cannot be rescaled into range.
        /// </summary>
        private EditText entry;

        /// <summary>
        /// Free-text fields, indices 0 to 9 in GetEntries. Their text is saved to the model without
        /// parsing.
        /// </summary>
        private EditText edtDescriptionNamePlate;
        private EditText edtManufacturerNamePlate;
        private EditText edtDeviceTypeNamePlate;
        private EditText edtDeviceAddressLocation;
        private EditText edtSerialNumberNamePlate;
        private EditText edtAdditionalNamePlate;
        private EditText edtSubstationAddressLocation;
        private EditText edtSubstationLocation;
        private EditText edtBayLocation;
        private EditText edtBayAddressLocation;

        /// <summary>
        /// Numeric fields, indices 10 to 22 in GetEntries. SaveData parses their text, so they must
        /// hold a number whenever any field is committed.
        /// </summary>
        private EditText edtFNom;
        private EditText edtVNomLN;
        private EditText edtVNom;
        private EditText edtVPrim;
        private EditText edtVPrimLN;
        private EditText edtINom;
        private EditText edtIPrim;
        private EditText edtVLNVN;
        private EditText edtININom;
        private EditText edtVMax;
        private EditText edtIMax;
        private EditText edtDebounceTime;
        private EditText edtDeglitchTime;

        /// <summary>
        /// Adapters are shared by all spinners of one quantity. Each moves one position per factor
        /// of 1000, so every array must list its units in ascending steps of 1000, with item text
        /// whose first character is the prefix changeToNumber reads.
        /// </summary>
        ArrayAdapter adapterTimeArray;
        ArrayAdapter adapterVoltageArray;
        ArrayAdapter adapterFrequencyArray;
        ArrayAdapter adapterCurrentArray;
        

        /// <summary>
        /// The order matters: views are looked up before ConstructorInit and InitApp attach
        /// handlers to them. LoadData runs after the spinner handlers exist, so selections it sets
        /// can raise ItemSelected and run the commit path.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            RequestedOrientation = ScreenOrientation.Portrait;
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // Every ID looked up below must exist in this layout. A missing one leaves a null
            // field, and attaching a handler to it then throws.
            SetContentView(Resource.Layout.activity_generalobjecttest);
            spFNomUnit = FindViewById<Spinner>(Resource.Id.spFNomUnit);
            spVNomLNUnit = FindViewById<Spinner>(Resource.Id.spVNomLNUnit);
            spVNomUnit = FindViewById<Spinner>(Resource.Id.spVNomUnit);
            spVPrimUnit = FindViewById<Spinner>(Resource.Id.spVPrimUnit);
            spVPrimLNUnit = FindViewById<Spinner>(Resource.Id.spVPrimLNUnit);
            spINomUnit = FindViewById<Spinner>(Resource.Id.spINomUnit);
            spIPrimUnit = FindViewById<Spinner>(Resource.Id.spIPrimUnit);
            spVMaxUnit = FindViewById<Spinner>(Resource.Id.spVMaxUnit);
            spIMaxUnit = FindViewById<Spinner>(Resource.Id.spIMaxUnit);
            spDebounceTimeUnit = FindViewById<Spinner>(Resource.Id.spDebounceTimeUnit);
            spDeglitchTimeUnit = FindViewById<Spinner>(Resource.Id.spDeglitchTimeUnit);

            btnBack = FindViewById<Button>(Resource.Id.btnBack);

            edtDescriptionNamePlate = FindViewById<EditText>(Resource.Id.edtDescriptionNamePlate);
            edtManufacturerNamePlate = FindViewById<EditText>(Resource.Id.edtManufacturerNamePlate);
            edtDeviceTypeNamePlate = FindViewById<EditText>(Resource.Id.edtDeviceTypeNamePlate);
            edtDeviceAddressLocation = FindViewById<EditText>(Resource.Id.edtDeviceAddressLocation);
            edtSerialNumberNamePlate = FindViewById<EditText>(Resource.Id.edtSerialNumberNamePlate);
            edtAdditionalNamePlate = FindViewById<EditText>(Resource.Id.edtAdditionalNamePlate);
            edtSubstationAddressLocation = FindViewById<EditText>(Resource.Id.edtSubstationAddressLocation);
            edtSubstationLocation = FindViewById<EditText>(Resource.Id.edtSubstationLocation);
            edtBayLocation = FindViewById<EditText>(Resource.Id.edtBayLocation);
            edtBayAddressLocation = FindViewById<EditText>(Resource.Id.edtBayAddressLocation);

            edtFNom = FindViewById<EditText>(Resource.Id.edtFNom);
            edtVNomLN = FindViewById<EditText>(Resource.Id.edtVNomLN);
            edtVNom = FindViewById<EditText>(Resource.Id.edtVNom);
            edtVPrim = FindViewById<EditText>(Resource.Id.edtVPrim);
            edtVPrimLN = FindViewById<EditText>(Resource.Id.edtVPrimLN);
            edtINom = FindViewById<EditText>(Resource.Id.edtINom);
            edtIPrim = FindViewById<EditText>(Resource.Id.edtIPrim);
            edtVLNVN = FindViewById<EditText>(Resource.Id.edtVLNVN);
            edtININom = FindViewById<EditText>(Resource.Id.edtININom);
            edtIMax = FindViewById<EditText>(Resource.Id.edtIMax);
            edtVMax = FindViewById<EditText>(Resource.Id.edtVMax);
            edtDebounceTime = FindViewById<EditText>(Resource.Id.edtDebounceTime);
            edtDeglitchTime = FindViewById<EditText>(Resource.Id.edtDeglitchTime);

            // ConstructorInit gives the spinners their adapters and selection handler, then
            // InitApp gives all 23 fields their focus and editor handlers.
            ConstructorInit();
            InitApp();

            // Pushes the analog output configuration and a hardware-change notice to the shared
            // controller before closing. Field values are not saved here because each commit has
            // already called SaveData.
            btnBack.Click += delegate {
                SplashActivity.OwnerController.HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
                SplashActivity.OwnerController.OnHardwareConfigChange();
                
                
                
                String str = Intent.GetStringExtra("fromQuickTestActivity");
                // GetStringExtra returns null when the extra is absent, so the QuickTestActivity
                // fragments reload their hardware config only when the caller passed exactly
                // "true".
                if (Intent.GetStringExtra("fromQuickTestActivity") == "true")
                {
                    QuickTestActivity.detailViewFragment.LoadHardwareConfig();
                    QuickTestActivity.settingFragment.LoadHardwareConfig();
                }
                Finish();
            };
            LoadData();

            // From here on, OnGlobalLayout runs on every layout of the window, including the
            // resize when the soft keyboard opens or closes.
            Window.DecorView.RootView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        /// <summary>
        /// System back skips btnBack's hardware update. It starts MainActivity with ClearTop, which
        /// removes any activities above an existing MainActivity in the task, then finishes this
        /// one.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }
        /// <summary>
        /// Builds the four unit adapters from string-array resources, using MainActivity.Instance
        /// as the context, and uses the drop-down item layout for both the closed spinner and its
        /// list.
        /// </summary>
        private void ConstructorInit()
        {
            adapterTimeArray = ArrayAdapter.CreateFromResource(
                    MainActivity.Instance, Resource.Array.time, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterTimeArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterVoltageArray = ArrayAdapter.CreateFromResource(
                    MainActivity.Instance, Resource.Array.voltage, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterVoltageArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterFrequencyArray = ArrayAdapter.CreateFromResource(
                    MainActivity.Instance, Resource.Array.frequency, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterFrequencyArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

            adapterCurrentArray = ArrayAdapter.CreateFromResource(
                    MainActivity.Instance, Resource.Array.current, Android.Resource.Layout.SimpleSpinnerDropDownItem);
            adapterCurrentArray.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);


            // All eleven spinners share one handler. It works out which field to commit from the
            // layout, not from which spinner fired.
            spFNomUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spVNomLNUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spVNomUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spVPrimUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spVPrimLNUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spINomUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spIPrimUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spVMaxUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spIMaxUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spDebounceTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
            spDeglitchTimeUnit.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);

            // Spinners of the same quantity share one adapter instance, but each keeps its own
            // selected position.
            spFNomUnit.Adapter = adapterFrequencyArray;
            spVNomLNUnit.Adapter = adapterVoltageArray;
            spVNomUnit.Adapter = adapterVoltageArray;
            spVPrimUnit.Adapter = adapterVoltageArray;
            spVPrimLNUnit.Adapter = adapterVoltageArray;
            spINomUnit.Adapter = adapterCurrentArray;
            spIPrimUnit.Adapter = adapterCurrentArray;
            spVMaxUnit.Adapter = adapterVoltageArray;
            spIMaxUnit.Adapter = adapterCurrentArray;
            spDebounceTimeUnit.Adapter = adapterTimeArray;
            spDeglitchTimeUnit.Adapter = adapterTimeArray;

        }
        /// <summary>
        /// The bound of 23 must equal the number of cases in GetEntries. Any larger index returns
        /// null, and attaching a handler to it throws.
        /// </summary>
        private void InitApp()
        {
            for (int i = 0; i < 23; i++)
            {
                GetEntries(i).FocusChange += new EventHandler<View.FocusChangeEventArgs>(Entries_Focused);
                GetEntries(i).EditorAction += new EventHandler<TextView.EditorActionEventArgs>(EditText_EditorAction);
            }
        }
        /// <summary>
        /// Maps a loop index to a field: 0 to 9 are text fields and 10 to 22 are numeric. Note that
        /// edtIMax is 19 and edtVMax is 20.
        /// </summary>
        private EditText GetEntries(int i)
        {
            switch (i)
            {
                case 0: return edtDescriptionNamePlate;
                case 1: return edtManufacturerNamePlate;
                case 2: return edtDeviceTypeNamePlate;
                case 3: return edtDeviceAddressLocation;
                case 4: return edtSerialNumberNamePlate;
                case 5: return edtAdditionalNamePlate;
                case 6: return edtSubstationAddressLocation;
                case 7: return edtSubstationLocation;
                case 8: return edtBayLocation;
                case 9: return edtBayAddressLocation;
                case 10: return edtFNom;
                case 11: return edtVNomLN;
                case 12: return edtVNom;
                case 13: return edtVPrim;
                case 14: return edtVPrimLN;
                case 15: return edtINom;
                case 16: return edtIPrim;
                case 17: return edtVLNVN;
                case 18: return edtININom;
                case 19: return edtIMax;
                case 20: return edtVMax;
                case 21: return edtDebounceTime;
                case 22: return edtDeglitchTime;
                default: return null;
            }
        }

        /// <summary>
        /// On the IME Done action, clearing focus raises a focus-loss event, so Entries_Focused
        /// commits the field before the keyboard is hidden using the field's window token.
        /// </summary>
        private void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                EditText edittext = (EditText)sender;
                edittext.ClearFocus();
                InputMethodManager imm = (InputMethodManager)GetSystemService(Activity.InputMethodService);
                imm.HideSoftInputFromWindow(edittext.WindowToken, 0);
            }
        }
        /// <summary>
        /// Runs on every selection, including ones set in code. It sets the shown item's text size
        /// to 10, then commits the sibling field so its number is rescaled and re-saved under the
        /// new unit. For example, with VNom at "100" switched to kV, VNomLN becomes 100000/√3 ≈
        /// 57735.03 V, which shows as 57.74 one position up.
        /// </summary>
        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            Spinner spinner = (Spinner)sender;
            ((TextView)(spinner.GetChildAt(0))).TextSize = 10;
            EditText spinnerEntry = (EditText)((ViewGroup)spinner.Parent).GetChildAt(0);

            Update_Entries(spinnerEntry);
        }
        /// <summary>
        /// On focus gain, the current text is stored in Tag as the value to restore if the edit is
        /// blank or cannot be rescaled. On focus loss, the field is committed.
        /// </summary>
        private void Entries_Focused(object sender, View.FocusChangeEventArgs e)
        {
            bool boolean = e.HasFocus;
            entry = sender as EditText;

            if (boolean)
            {
                entry.Tag = entry.Text;
            }
            else
            {
                Update_Entries(entry);
            }
        }

        /// <summary>
        /// Commits one field. It first reverts invalid text, then rescales the field and updates
        /// its linked field, then writes all fields to the model.
        /// </summary>
        private void Update_Entries(EditText entry)
        {
            this.entry = entry;
            if (entry == edtDescriptionNamePlate || entry == edtManufacturerNamePlate || entry == edtDeviceTypeNamePlate || entry == edtDeviceAddressLocation || entry == edtSerialNumberNamePlate || entry == edtAdditionalNamePlate || entry == edtSubstationAddressLocation || entry == edtSubstationLocation || entry == edtBayLocation || entry == edtBayAddressLocation)
            {
                // Only text that is non-empty but all whitespace reverts to the snapshot. Empty
                // text is kept, so a text field can be cleared.
                if (!string.IsNullOrEmpty(entry.Text) && entry.Text.Trim().Length == 0)
                {
                    entry.Text = entry.Tag.ToString();
                }
            }
            else
            {
                // Blank text, whitespace, a lone "-" or a lone "." reverts to the text held when
                // the field gained focus.
                if (entry.Text.Trim().Length == 0 || entry.Text == "-" || entry.Text == ".")
                {
                    entry.Text = entry.Tag.ToString();
                }
            }
            // Frequency uses the "Hz" scale, which has only two unit positions.
            if (entry == edtFNom)
            {
                Tuple<String, int> tuple = correctNumberAndUnit(edtFNom.Text, spFNomUnit.SelectedItemPosition, "Hz");
                edtFNom.Text = tuple.Item1;
                spFNomUnit.SetSelection(tuple.Item2);
            }

            // Converts line-to-neutral to line-to-line: the value in volts times √3, divided by
            // one unit of VNom's selected prefix so the result is in VNom's unit. For example, 100
            // V with VNom in kV gives 0.1732, which rescales to 173.21 one position down. Both
            // fields are then rescaled.
            if (entry == edtVNomLN)
            {
                edtVNom.Text = (changeToNumber(edtVNomLN.Text, spVNomLNUnit.SelectedItem.ToString()) * Math.Sqrt(3) / changeToNumber("1", spVNomUnit.SelectedItem.ToString())).ToString();
                Tuple<String, int> tuple1 = correctNumberAndUnit(edtVNom.Text, spVNomUnit.SelectedItemPosition, "V");
                edtVNom.Text = tuple1.Item1;
                spVNomUnit.SetSelection(tuple1.Item2);

                Tuple<String, int> tuple = correctNumberAndUnit(edtVNomLN.Text, spVNomLNUnit.SelectedItemPosition, "V");
                edtVNomLN.Text = tuple.Item1;
                spVNomLNUnit.SetSelection(tuple.Item2);
            }

            // The reverse link divides by √3. A result already between 1 and 1000, such as 400/√3,
            // passes through correctNumberAndUnit unchanged and keeps its full unrounded digits.
            if (entry == edtVNom)
            {
                edtVNomLN.Text = (changeToNumber(edtVNom.Text, spVNomUnit.SelectedItem.ToString()) / Math.Sqrt(3) / changeToNumber("1", spVNomLNUnit.SelectedItem.ToString())).ToString();
                Tuple<String, int> tuple = correctNumberAndUnit(edtVNomLN.Text, spVNomLNUnit.SelectedItemPosition, "V");
                edtVNomLN.Text = tuple.Item1;
                spVNomLNUnit.SetSelection(tuple.Item2);

                Tuple<String, int> tuple1 = correctNumberAndUnit(edtVNom.Text, spVNomUnit.SelectedItemPosition, "V");
                edtVNom.Text = tuple1.Item1;
                spVNomUnit.SetSelection(tuple1.Item2);
            }

            // Primary voltages follow the same √3 link in both directions as the nominal pair
            // above.
            if (entry == edtVPrim)
            {
                edtVPrimLN.Text = (changeToNumber(edtVPrim.Text, spVPrimUnit.SelectedItem.ToString()) / Math.Sqrt(3) / changeToNumber("1", spVPrimLNUnit.SelectedItem.ToString())).ToString();
                Tuple<String, int> tuple = correctNumberAndUnit(edtVPrimLN.Text, spVPrimLNUnit.SelectedItemPosition, "V");
                edtVPrimLN.Text = tuple.Item1;
                spVPrimLNUnit.SetSelection(tuple.Item2);

                Tuple<String, int> tuple1 = correctNumberAndUnit(edtVPrim.Text, spVPrimUnit.SelectedItemPosition, "V");
                edtVPrim.Text = tuple1.Item1;
                spVPrimUnit.SetSelection(tuple1.Item2);
            }

            if (entry == edtVPrimLN)
            {
                edtVPrim.Text = (changeToNumber(edtVPrimLN.Text, spVPrimLNUnit.SelectedItem.ToString()) * Math.Sqrt(3) / changeToNumber("1", spVPrimUnit.SelectedItem.ToString())).ToString();
                Tuple<String, int> tuple = correctNumberAndUnit(edtVPrim.Text, spVPrimUnit.SelectedItemPosition, "V");
                edtVPrim.Text = tuple.Item1;
                spVPrimUnit.SetSelection(tuple.Item2);

                Tuple<String, int> tuple1 = correctNumberAndUnit(edtVPrimLN.Text, spVPrimLNUnit.SelectedItemPosition, "V");
                edtVPrimLN.Text = tuple1.Item1;
                spVPrimLNUnit.SetSelection(tuple1.Item2);
            }

            // Currents and times are only rescaled. edtVMax, edtVLNVN and edtININom have no branch
            // here, so their text is saved as typed.
            if (entry == edtINom)
            {
                Tuple<String, int> tuple = correctNumberAndUnit(edtINom.Text, spINomUnit.SelectedItemPosition, "A");
                edtINom.Text = tuple.Item1;
                spINomUnit.SetSelection(tuple.Item2);
            }
            if (entry == edtIPrim)
            {
                Tuple<String, int> tuple = correctNumberAndUnit(edtIPrim.Text, spIPrimUnit.SelectedItemPosition, "A");
                edtIPrim.Text = tuple.Item1;
                spIPrimUnit.SetSelection(tuple.Item2);
            }

            if (entry == edtIMax)
            {
                Tuple<String, int> tuple = correctNumberAndUnit(edtIMax.Text, spIMaxUnit.SelectedItemPosition, "A");
                edtIMax.Text = tuple.Item1;
                spIMaxUnit.SetSelection(tuple.Item2);
            }
            if (entry == edtDebounceTime)
            {
                Tuple<String, int> tuple = correctNumberAndUnit(edtDebounceTime.Text, spDebounceTimeUnit.SelectedItemPosition, "s");
                edtDebounceTime.Text = tuple.Item1;
                spDebounceTimeUnit.SetSelection(tuple.Item2);
            }
            if (entry == edtDeglitchTime)
            {
                Tuple<String, int> tuple = correctNumberAndUnit(edtDeglitchTime.Text, spDeglitchTimeUnit.SelectedItemPosition, "s");
                edtDeglitchTime.Text = tuple.Item1;
                spDeglitchTimeUnit.SetSelection(tuple.Item2);
            }

            // Every field is written back, not just the edited one, so unparsable text in any
            // numeric field makes SaveData throw during any commit.
            SaveData();
        }
        /// <summary>
        /// Each stored base-unit value is split into a display number and a spinner position. VMax
        /// is passed "A", which has the same four units and start position 2 as "V".
        /// </summary>
        public void LoadData()
        {
            load(edtFNom, spFNomUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.FNom, "Hz");
            load(edtVNomLN, spVNomLNUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.VNomLN, "V");
            load(edtVNom, spVNomUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.VNom, "V");
            load(edtVPrim, spVPrimUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.VPrim, "V");
            load(edtVPrimLN, spVPrimLNUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.VPrimLN, "V");
            load(edtINom, spINomUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.INom, "A");
            load(edtIPrim, spIPrimUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.IPrim, "A");
            load(edtIMax, spIMaxUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Limits.IMax, "A");
            load(edtVMax, spVMaxUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Limits.VMax, "A");
            load(edtDebounceTime, spDebounceTimeUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Misc.DebounceTime, "s");
            load(edtDeglitchTime, spDeglitchTimeUnit, SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Misc.DeglitchTime, "s");

            edtVLNVN.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.ResidualFactors.VLNVN.ToString();
            edtININom.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.ResidualFactors.ININom.ToString();

            edtDescriptionNamePlate.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.Description.ToString();
            edtManufacturerNamePlate.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.Manufacturer.ToString();
            edtDeviceTypeNamePlate.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.DeviceType.ToString();
            edtDeviceAddressLocation.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.DeviceAddress.ToString();
            edtSerialNumberNamePlate.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.SerialNumber.ToString();
            edtAdditionalNamePlate.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.AdditionalInfo2.ToString();
            edtSubstationLocation.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.Substation.ToString();
            edtSubstationAddressLocation.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.SubstationAddress.ToString();
            edtBayLocation.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.Bay.ToString();
            edtBayAddressLocation.Text = SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.BayAddress.ToString();
        }
        public void SaveData()
        {
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.Description = edtDescriptionNamePlate.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.Manufacturer = edtManufacturerNamePlate.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.DeviceType = edtDeviceTypeNamePlate.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.DeviceAddress = edtDeviceAddressLocation.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.SerialNumber = edtSerialNumberNamePlate.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NamePlate.AdditionalInfo2 = edtAdditionalNamePlate.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.Substation = edtSubstationLocation.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.SubstationAddress = edtSubstationAddressLocation.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.Bay = edtBayLocation.Text;
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Location.BayAddress = edtBayAddressLocation.Text;

            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.ResidualFactors.VLNVN = Convert.ToDouble(edtVLNVN.Text);
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.ResidualFactors.ININom = Convert.ToDouble(edtININom.Text);

            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.FNom = changeToNumber(edtFNom.Text, spFNomUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.VNomLN = changeToNumber(edtVNomLN.Text, spVNomLNUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.VNom = changeToNumber(edtVNom.Text, spVNomUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.VPrim = changeToNumber(edtVPrim.Text, spVPrimUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.VPrimLN = changeToNumber(edtVPrimLN.Text, spVPrimLNUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.INom = changeToNumber(edtINom.Text, spINomUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.NominalValues.IPrim = changeToNumber(edtIPrim.Text, spIPrimUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Limits.IMax = changeToNumber(edtIMax.Text, spIMaxUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Limits.VMax = changeToNumber(edtVMax.Text, spVMaxUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Misc.DebounceTime = changeToNumber(edtDebounceTime.Text, spDebounceTimeUnit.SelectedItem.ToString());
            SplashActivity.OwnerController.XRioData.XRio.Rio.Device.Misc.DeglitchTime = changeToNumber(edtDeglitchTime.Text, spDeglitchTimeUnit.SelectedItem.ToString());
        }
        /// <summary>
        /// Rescales an edited number so it shows in [1, 1000) by moving the unit spinner one step
        /// per factor of 1000. For example, with V at position 2, "1500" becomes "1.50" at position
        /// 3. unitCount is the number of unit entries, so the highest valid position is
        /// unitCount - 1. The input text is parsed with the current culture.
        /// </summary>
        public Tuple<String, int> correctNumberAndUnit(String EntryNumber, int position, String BaseUnit)
        {
            // An unlisted base unit leaves unitCount at 0. There is then one pass, and any value
            // of 1000 or more reverts to the Tag, because position is never below -1.
            int unitCount = 0;
            switch (BaseUnit)
            {
                case "s": unitCount = 4; break;
                case "V": unitCount = 4; break;
                case "Hz": unitCount = 2; break;
                case "A": unitCount = 4; break;
                case "Ω": unitCount = 4; break;
            }
            // There are at most unitCount + 1 passes. Each pass can shift the value by one
            // factor of 1000 in either direction.
            for (int i = 0; i <= unitCount; i++)
            {
                // Zero cannot be brought into range by scaling, so it is returned unchanged at the
                // current position.
                if (Convert.ToDouble(EntryNumber) == 0)
                {
                    break;
                }
                if (Math.Abs(Convert.ToDouble(EntryNumber)) >= 1000)
                {
                    // The highest valid position is unitCount - 1. A value of 1000 or more there
                    // reverts instead of moving up.
                    if (position < unitCount - 1)
                    {
                        // Each step rounds to two decimals. For example, "1234567" at position 1
                        // becomes "1234.57" at position 2, then "1.23" at position 3, so digits
                        // beyond the second decimal are lost.
                        EntryNumber = (Convert.ToDouble(EntryNumber) / 1000).ToString("F2");
                        position++;
                    }
                    else
                    {
                        // The Tag used here is the one on the field being committed, when it has
                        // one.
                        EntryNumber = entry?.Tag?.ToString() ?? EntryNumber;
                        break;
                    }
                }
                // Math.Abs lets negative numbers scale too: "-0.5" at position 2 becomes "-500.00"
                // at position 1.
                if (Math.Abs(Convert.ToDouble(EntryNumber)) < 1)
                {
                    if (position > 0)
                    {
                        // For example, "0.0005" at position 2 becomes "0.50" at position 1, then
                        // "500.00" at position 0.
                        EntryNumber = (Convert.ToDouble(EntryNumber) * 1000).ToString("F2");
                        position--;
                    }
                    else
                    {
                        // At position 0, a value below 1 cannot move down, so the edit is replaced
                        // by the field's Tag.
                        EntryNumber = entry?.Tag?.ToString() ?? EntryNumber;
                        break;
                    }
                }
            }
            return Tuple.Create(EntryNumber, position);
        }
        /// <summary>
        /// Sets the field text, then the spinner position. The position comes unclamped from
        /// convertDataTONumberUnit.
        /// </summary>
        private void load(EditText entry, Spinner label, double value, String unit)
        {
            Tuple<String, int> numberAndUnit = convertDataTONumberUnit(value, unit);
            entry.Text = numberAndUnit.Item1;
            label.SetSelection(numberAndUnit.Item2);
        }
        /// <summary>
        /// Starts from the base-unit position (2 for s, V, A and Ω; 1 for Hz; 0 otherwise) and
        /// moves one position per factor of 1000. There is no range clamp and no rounding. For
        /// example, 0.0125 s gives "12.5" at 1 and 132000 V gives "132" at 3. Only positive values
        /// below 1 are scaled up, so zero and negative values stay at the base position.
        /// </summary>
        public Tuple<String, int> convertDataTONumberUnit(double EntryNumber, String unit)
        {
            int index = 0, unitCount = 0;
            switch (unit)
            {
                case "s": unitCount = 4; index = 2; break;
                case "V": unitCount = 4; index = 2; break;
                case "Hz": unitCount = 2; index = 1; break;
                case "A": unitCount = 4; index = 2; break;
                case "Ω": unitCount = 4; index = 2; break;
            }
            // There are unitCount + 1 passes, which caps how many factors of 1000 a value
            // can move.
            for (int i = 0; i <= unitCount; i++)
            {
                if (Convert.ToDouble(EntryNumber) >= 1000)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) / 1000;
                    index++;
                }

                if (Convert.ToDouble(EntryNumber) < 1 && Convert.ToDouble(EntryNumber) > 0)
                {
                    EntryNumber = Convert.ToDouble(EntryNumber) * 1000;
                    index--;
                }
            }
            return Tuple.Create(EntryNumber.ToString(), index);
        }
        /// <summary>
        /// Converts displayed text to a base-unit value using the first character of the unit text
        /// as a prefix. Single-character units such as "V" give factor 1, as does "Hz", whose "H"
        /// falls to the default. For example, "250" with "mA" gives 0.25.
        /// </summary>
        public double changeToNumber(String EntryNumber, String Entryunit)
        {
            if (Entryunit.Length > 1)
            {
                Entryunit = Entryunit.Substring(0, 1);
            }
            else
            {
                Entryunit = "";
            }

            double factor = 1;
            switch (Entryunit)
            {
                case "µ": factor = 0.000001; break;
                case "m": factor = 0.001; break;
                case "": factor = 1.0; break;
                case "k": factor = 1000.0; break;
                default: factor = 1.0; break;
            }
            // These partial inputs count as zero. Text with surrounding spaces is not trimmed
            // before parsing.
            if (EntryNumber == "" || EntryNumber == "-" || EntryNumber == ".")
            {
                EntryNumber = "0";
            }
            return Convert.ToDouble(EntryNumber) * factor;
        }
        /// <summary>
        /// Treats a gap between the root view's height and the visible frame of at least the
        /// threshold as an open keyboard. For example, at density 3 the threshold is 444 px, so a
        /// 1920 px root with a 1100 px visible frame (gap 820) counts as open. On the first layout
        /// after it closes, focus is cleared from the view tree, so the focused field loses focus
        /// and Entries_Focused commits it.
        /// </summary>
        public void OnGlobalLayout()
        {

            int estimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, EstimatedKeyboardDP, Window.DecorView.RootView.Resources.DisplayMetrics);


            Window.DecorView.RootView.GetWindowVisibleDisplayFrame(rect);


            int heightDiff = Window.DecorView.RootView.Height - (rect.Bottom - rect.Top);
            bool isKeyboardShown = heightDiff >= estimatedKeyboardHeight;

            if (isKeyboardShown)
            {
                hideShowSoftKeyboardFlag = true;
            }
            else
            {
                if (hideShowSoftKeyboardFlag)
                {
                    Window.DecorView.RootView.ClearFocus();

                    hideShowSoftKeyboardFlag = false;
                }
            }
        }
    }
}
