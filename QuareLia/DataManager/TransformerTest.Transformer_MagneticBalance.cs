namespace QuareLia.DataManager
{
    using System;
    using System.Collections.Generic;
    using Arithmetic;
    using Interfaces;

    public partial class TransformerTest
    {
        /// <summary>
        ///     <c>Transformer_MagneticBalance</c> contains all the data needed to perform the
        ///     Magnetic Balance test on a Transformer.
        /// </summary>
        public partial class Transformer_MagneticBalance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Created empty by the main constructor and copied as a separate list by the copy
            /// constructor.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }

            /// <summary>
            ///     Represents a list of Xrio files (Binary file containing all the hardware settings for
            ///     the AMpro) that is created when the table is viewed for viewing hardware setting.
            /// </summary>
            public XRioDataContainer XRioData { get; set; }

            /// <summary>
            /// Shared with the copies rather than cloned by the copy constructor.
            /// </summary>
            public HardwareConfiguration HardwareData { get; set; }

            /// <summary>
            ///     Represent all configuration of Transformer TurnRatio Test.
            /// </summary>
            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            ///     Represents the Test Object containing all the settings needed to perform the Transformer
            ///     Magnetic Balance test.
            /// </summary>
            public Transformer_TestObject TestObject { get; set; }

            /// <summary>
            ///     Represents the Test Object containing the data resulting from the Transformer Turn-Ratio
            ///     test of the same scheme.
            /// </summary>
            public Transformer_VectorGroup_TurnRatio_NoLoadTest TransTTR { get; set; }

            /// <summary>
            ///     Represents the direction in which supply is applied, either toward HV or LV.
            /// </summary>
            public TransSupplyDirection SupplyDirection { get; set; }

            /// <summary>
            ///     Represents the HV tap position at which the Magnetic Balance test is conducted. When the
            ///     <c>SupplyDirection</c>
            ///     indicates that the supply is applied to HV, this variable is selected from the HV tap positions,
            ///     and vice versa for the case where supply is applied to LV side.
            /// </summary>
            public double TapPosition { get; set; }

            /// <summary>
            ///     Represents phase A, B, or C of the selected Magnetic Balance Test.
            /// </summary>
            public TransMBSelectionPhase SelectionPhase { get; set; }

            /// <summary>
            ///     Represents the Nominal, Absolute, or percentage difference of captured results.
            /// </summary>
            public TransMBDisplayValue DisplayValue { get; set; }

            /// <summary>
            ///     Represents the type of the Current Report.
            /// </summary>
            public Trans_Report Report { get; set; }

            /// <summary>
            ///     Represents test voltage by which the Magnetic Balance test is performed.
            /// </summary>
            public Content Vtest { get; set; }

            /// <summary>
            ///     <c>StateTime</c> is the time by which the device is kept at each state (configuration).
            /// </summary>
            public Content StateTime { get; set; }

            /// <summary>VSB=+OFF, VSC=+OFF</summary>
            public Content Trans_MB_S1_A1 {
                get;
                set;
            }

            /// <summary>VSB=+OFF, VSC=-OFF</summary>
            public Content Trans_MB_S1_A2 {
                get;
                set;
            }

            /// <summary>VSB=+OFF, VSC=OFF</summary>
            public Content Trans_MB_S1_A3 {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=+OFF</summary>
            public Content Trans_MB_S1_A4 {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=-OFF</summary>
            public Content Trans_MB_S1_A5 {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=OFF</summary>
            public Content Trans_MB_S1_A6 {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=+OFF</summary>
            public Content Trans_MB_S1_A7 {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=-OFF</summary>
            public Content Trans_MB_S1_A8 {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=OFF</summary>
            public Content Trans_MB_S1_A9 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=-OFF</summary>
            public Content Trans_MB_S1_B1 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=OFF</summary>
            public Content Trans_MB_S1_B2 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=+OFF</summary>
            public Content Trans_MB_S1_B3 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=-OFF</summary>
            public Content Trans_MB_S1_B4 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=OFF</summary>
            public Content Trans_MB_S1_B5 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=+OFF</summary>
            public Content Trans_MB_S1_B6 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=-OFF</summary>
            public Content Trans_MB_S1_B7 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=OFF</summary>
            public Content Trans_MB_S1_B8 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=+OFF</summary>
            public Content Trans_MB_S1_B9 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=-OFF</summary>
            public Content Trans_MB_S1_C1 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=OFF</summary>
            public Content Trans_MB_S1_C2 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=+OFF</summary>
            public Content Trans_MB_S1_C3 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=-OFF</summary>
            public Content Trans_MB_S1_C4 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=OFF</summary>
            public Content Trans_MB_S1_C5 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=+OFF</summary>
            public Content Trans_MB_S1_C6 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=-OFF</summary>
            public Content Trans_MB_S1_C7 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=OFF</summary>
            public Content Trans_MB_S1_C8 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=+OFF</summary>
            public Content Trans_MB_S1_C9 {
                get;
                set;
            }

            /// <summary>VSB=+OFF, VSC=+OFF</summary>
            public Content Trans_MB_S2_A1 {
                get;
                set;
            }

            /// <summary>VSB=+OFF, VSC=-OFF</summary>
            public Content Trans_MB_S2_A2 {
                get;
                set;
            }

            /// <summary>VSB=+OFF, VSC=OFF</summary>
            public Content Trans_MB_S2_A3 {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=+OFF</summary>
            public Content Trans_MB_S2_A4 {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=-OFF</summary>
            public Content Trans_MB_S2_A5 {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=OFF</summary>
            public Content Trans_MB_S2_A6 {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=+OFF</summary>
            public Content Trans_MB_S2_A7 {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=-OFF</summary>
            public Content Trans_MB_S2_A8 {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=OFF</summary>
            public Content Trans_MB_S2_A9 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=-OFF</summary>
            public Content Trans_MB_S2_B1 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=OFF</summary>
            public Content Trans_MB_S2_B2 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=+OFF</summary>
            public Content Trans_MB_S2_B3 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=-OFF</summary>
            public Content Trans_MB_S2_B4 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=OFF</summary>
            public Content Trans_MB_S2_B5 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=+OFF</summary>
            public Content Trans_MB_S2_B6 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=-OFF</summary>
            public Content Trans_MB_S2_B7 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=OFF</summary>
            public Content Trans_MB_S2_B8 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=+OFF</summary>
            public Content Trans_MB_S2_B9 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=-OFF</summary>
            public Content Trans_MB_S2_C1 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=OFF</summary>
            public Content Trans_MB_S2_C2 {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=+OFF</summary>
            public Content Trans_MB_S2_C3 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=-OFF</summary>
            public Content Trans_MB_S2_C4 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=OFF</summary>
            public Content Trans_MB_S2_C5 {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=+OFF</summary>
            public Content Trans_MB_S2_C6 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=-OFF</summary>
            public Content Trans_MB_S2_C7 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=OFF</summary>
            public Content Trans_MB_S2_C8 {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=+OFF</summary>
            public Content Trans_MB_S2_C9 {
                get;
                set;
            }

            /// <summary>A1 = Trans_MB_S1_A9 - Trans_MB_S2_A1 (Test Ampro 1)</summary>
            public Content Trans_MB_Dev_A1 {
                get;
                set;
            }

            /// <summary>A2 = Trans_MB_S1_A8 - Trans_MB_S2_A2 (Test Ampro 1)</summary>
            public Content Trans_MB_Dev_A2 {
                get;
                set;
            }

            /// <summary>A3 = Trans_MB_S1_A7 - Trans_MB_S2_A3 (Test Ampro 1)</summary>
            public Content Trans_MB_Dev_A3 {
                get;
                set;
            }

            /// <summary>B1 = Trans_MB_S1_B9 - Trans_MB_S2_B1 (Test Ampro 2)</summary>
            public Content Trans_MB_Dev_B1 {
                get;
                set;
            }

            /// <summary>B2 = Trans_MB_S1_B8 - Trans_MB_S2_B2 (Test Ampro 2)</summary>
            public Content Trans_MB_Dev_B2 {
                get;
                set;
            }

            /// <summary>B3 = Trans_MB_S1_B7 - Trans_MB_S2_B3 (Test Ampro 2)</summary>
            public Content Trans_MB_Dev_B3 {
                get;
                set;
            }

            /// <summary>C1 = Trans_MB_S1_C9 - Trans_MB_S2_C1 (Test Ampro 3)</summary>
            public Content Trans_MB_Dev_C1 {
                get;
                set;
            }

            /// <summary>C2 = Trans_MB_S1_C8 - Trans_MB_S2_C2 (Test Ampro 3)</summary>
            public Content Trans_MB_Dev_C2 {
                get;
                set;
            }

            /// <summary>C3 = Trans_MB_S1_C7 - Trans_MB_S2_C3 (Test Ampro 3)</summary>
            public Content Trans_MB_Dev_C3 {
                get;
                set;
            }

            /// <summary>
            ///   The W2 is visible in the table in case of three phase or a single phase two windings
            ///   transformer
            /// </summary>
            public bool W2_visible {
                get;
                set;
            }

            /// <summary>
            ///   The Dev is visible in the table in case of two Ampro two or three Ampros setup. In all
            ///   other cases only <c>Trans_MB_S1_A1_abs</c> ... <c>Trans_MB_S1_C9_abs</c> are visible
            /// </summary>
            public bool Dev_visible {
                get;
                set;
            }

            /// <summary>VSB=+OFF, VSC=+OFF</summary>
            public double Trans_MB_S1_A1_abs {
                get;
                set;
            }

            /// <summary>VSB=+OFF, VSC=-OFF</summary>
            public double Trans_MB_S1_A2_abs {
                get;
                set;
            }

            /// <summary>VSB=+OFF, VSC=OFF</summary>
            public double Trans_MB_S1_A3_abs {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=+OFF</summary>
            public double Trans_MB_S1_A4_abs {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=-OFF</summary>
            public double Trans_MB_S1_A5_abs {
                get;
                set;
            }

            /// <summary>VSB=-OFF, VSC=OFF</summary>
            public double Trans_MB_S1_A6_abs {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=+OFF</summary>
            public double Trans_MB_S1_A7_abs {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=-OFF</summary>
            public double Trans_MB_S1_A8_abs {
                get;
                set;
            }

            /// <summary>VSB=OFF, VSC=OFF</summary>
            public double Trans_MB_S1_A9_abs {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=-OFF</summary>
            public double Trans_MB_S1_B1_abs {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=OFF</summary>
            public double Trans_MB_S1_B2_abs {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSC=+OFF</summary>
            public double Trans_MB_S1_B3_abs {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=-OFF</summary>
            public double Trans_MB_S1_B4_abs {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=OFF</summary>
            public double Trans_MB_S1_B5_abs {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSC=+OFF</summary>
            public double Trans_MB_S1_B6_abs {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=-OFF</summary>
            public double Trans_MB_S1_B7_abs {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=OFF</summary>
            public double Trans_MB_S1_B8_abs {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSC=+OFF</summary>
            public double Trans_MB_S1_B9_abs {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=-OFF</summary>
            public double Trans_MB_S1_C1_abs {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=OFF</summary>
            public double Trans_MB_S1_C2_abs {
                get;
                set;
            }

            /// <summary>VSA=-OFF, VSB=+OFF</summary>
            public double Trans_MB_S1_C3_abs {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=-OFF</summary>
            public double Trans_MB_S1_C4_abs {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=OFF</summary>
            public double Trans_MB_S1_C5_abs {
                get;
                set;
            }

            /// <summary>VSA=OFF, VSB=+OFF</summary>
            public double Trans_MB_S1_C6_abs {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=-OFF</summary>
            public double Trans_MB_S1_C7_abs {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=OFF</summary>
            public double Trans_MB_S1_C8_abs {
                get;
                set;
            }

            /// <summary>VSA=+OFF, VSB=+OFF</summary>
            public double Trans_MB_S1_C9_abs {
                get;
                set;
            }

            /// <summary>
            /// Not set by either constructor, so it starts at 0. The copy constructor does not copy
            /// it.
            /// </summary>
            public int SelectedRowIndexOfTable {
                get;
                set;
            }

            /// <summary>
            ///   this datatableis used for drawing the results in the binding source, for three phase
            ///   scheme containes W2, for single phase two winding scheme does not contain columns W2
            /// </summary>
            public System.Data.DataTable dt_Trans_MB {
                get;
                set;
            }

            /// <summary>
            /// Starts false in a new test and is copied as it is.
            /// </summary>
            public bool Trans_dt_EqualTap_MB {
                get;
                set;
            }

            /// <summary>
            /// Starts true in a new test and is copied as it is.
            /// </summary>
            public bool Trans_dt_WithoutAngle {
                get;
                set;
            }

            /// <summary>
            ///   represents the insert mode of the Tap vales.
            /// </summary>
            public InsertModel InsertTapMode {
                get;
                set;
            }

            /// <summary>
            ///   In Certain Scheme we do not want to change the Hardware Settings. So It should be stts so
            ///   We are able to override the AmproHardwareConfiguration XRioSettings Clone()
            /// </summary>
            public bool DontChangeHardwareSettings {
                get;
                set;
            }

            /// <summary>
            ///   Initialize with new test instance of Transformer MB
            /// </summary>
            /// <param name="globalSetting"> </param>
            /// <param name="testObject"> </param>
            /// <param name="TTR"> </param>
            /// <param name="xRioData"> </param>
            /// <param name="hardwareData"> </param>
            /// <param name="initialDataTable"> </param>
            public Transformer_MagneticBalance(XRioDataContainer xRioData, HardwareConfiguration hardwareData,
                GlobalSetting globalSetting, Transformer_TestObject testObject,
                Transformer_VectorGroup_TurnRatio_NoLoadTest TTR, bool initialDataTable = true) {

                // A fresh, empty list, so a new test starts with no errors or warnings carried
                // over from another object.
                this.ErrorWarnings = new List<ErrorWarning>();
                // The XRio container, hardware configuration and global settings are held by
                // reference. They are passed on to Vtest, StateTime and InsertTapMode below, so
                // all of these see the same shared objects.
                this.XRioData = xRioData;
                this.HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                this.TestObject = testObject;
                this.TransTTR = TTR;

                // Defaults for a new test: supply Yinj_Ymea, tap position 1, phase A, absolute
                // display and a result report. The copy constructor takes SelectionPhase,
                // DisplayValue and Report from the source instead.
                this.SupplyDirection = TransSupplyDirection.Yinj_Ymea;
                this.TapPosition = 1d;
                this.SelectionPhase = TransMBSelectionPhase.A;
                this.DisplayValue = TransMBDisplayValue.Absolute;
                this.Report = Trans_Report.Result;

                // The test voltage is a voltage Content bound to the shared settings and XRio
                // data. Its numeric limits and format are defined by the Content constructor
                // arguments, so change them there and not in the table code.
                this.Vtest = new Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData,
                    TypeOfTextNumbers.NumberWithoutEmpty, 15d, 150d, 1e-3, false, "na", "na", "", false);

                // The hold time at each switching state is a time Content built the same way as
                // Vtest but with its own numeric arguments. It is created before the data table
                // and InitData run, so both can already read it.
                this.StateTime = new Content(this.GlobalSetting, FormatTypes.Time, this.XRioData,
                    TypeOfTextNumbers.NumberWithoutEmpty, 1d, Constants.DoubleMax, 1e-3, false, "na", "na", "", false);

                // When this is false, no data table is built here and dt_Trans_MB stays null until
                // something else assigns it. Code that binds the table must allow for that.
                if (initialDataTable) {
                    this.InitialTransformer_MB_DataTable();
                }

                // These two flags are set after the optional table build, so
                // InitialTransformer_MB_DataTable sees them at their type default of false.
                this.Trans_dt_EqualTap_MB = false;
                this.Trans_dt_WithoutAngle = true;
                // InitData runs before InsertTapMode is created, so inside InitData InsertTapMode
                // is still null and must not be used there.
                this.InitData();

                // The tap insert model shares the same XRio, hardware and settings objects as this
                // test.
                this.InsertTapMode = new InsertModel(this.XRioData, this.HardwareData, this.GlobalSetting);
                this.DontChangeHardwareSettings = false;

                // Both tables start hidden. Whatever fills the table or the test object has to set
                // them true for the schemes that show the W2 or Dev columns.
                this.W2_visible = false;
                this.Dev_visible = false;
            }

            /// <summary>
            ///   Initialize the copy of Transformer MB Object from another instance.
            /// </summary>
            /// <param name="other"> </param>
            public Transformer_MagneticBalance(Transformer_MagneticBalance other) {
                // The error and warning list is cloned, so adding to or removing from the copy's
                // list does not change the source's list.
                this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
                // Only these three are shared with the source object. Changing them through the
                // copy also changes them for the original.
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                // The test object and the turn-ratio result are cloned, not shared, so editing the
                // copy leaves the source's transformer data unchanged. If either is null on the
                // source, this line throws.
                this.TestObject = (Transformer_TestObject)other.TestObject.Clone();
                this.TransTTR = (Transformer_VectorGroup_TurnRatio_NoLoadTest)other.TransTTR.Clone();
                this.SupplyDirection = other.SupplyDirection;
                this.SelectionPhase = other.SelectionPhase;
                this.DisplayValue = other.DisplayValue;
                this.Report = other.Report;
                // SelectedRowIndexOfTable is not copied, so the copy has its type default. The
                // table rows are cloned at the end.
                this.TapPosition = other.TapPosition;

                // Each Content is replaced by a clone of the source's value, so the copy owns its
                // own instances. Every Content on the source must be non-null, or the Clone call
                // throws.
                this.Vtest?.Dispose();
                this.Vtest = other.Vtest.Clone();

                this.StateTime?.Dispose();
                this.StateTime = other.StateTime.Clone();

                // Side 1, phase A switching states 1 to 9, in the same order as the property list.
                this.Trans_MB_S1_A1?.Dispose();
                this.Trans_MB_S1_A1 = other.Trans_MB_S1_A1.Clone();
                this.Trans_MB_S1_A2?.Dispose();
                this.Trans_MB_S1_A2 = other.Trans_MB_S1_A2.Clone();
                this.Trans_MB_S1_A3?.Dispose();
                this.Trans_MB_S1_A3 = other.Trans_MB_S1_A3.Clone();
                this.Trans_MB_S1_A4?.Dispose();
                this.Trans_MB_S1_A4 = other.Trans_MB_S1_A4.Clone();
                this.Trans_MB_S1_A5?.Dispose();
                this.Trans_MB_S1_A5 = other.Trans_MB_S1_A5.Clone();
                this.Trans_MB_S1_A6?.Dispose();
                this.Trans_MB_S1_A6 = other.Trans_MB_S1_A6.Clone();
                this.Trans_MB_S1_A7?.Dispose();
                this.Trans_MB_S1_A7 = other.Trans_MB_S1_A7.Clone();
                this.Trans_MB_S1_A8?.Dispose();
                this.Trans_MB_S1_A8 = other.Trans_MB_S1_A8.Clone();
                this.Trans_MB_S1_A9?.Dispose();
                this.Trans_MB_S1_A9 = other.Trans_MB_S1_A9.Clone();

                // Side 1, phase B states. The B and C states list VSA/VSC and VSA/VSB in a
                // different order from phase A, so match them by name, not by position.
                this.Trans_MB_S1_B1?.Dispose();
                this.Trans_MB_S1_B1 = other.Trans_MB_S1_B1.Clone();
                this.Trans_MB_S1_B2?.Dispose();
                this.Trans_MB_S1_B2 = other.Trans_MB_S1_B2.Clone();
                this.Trans_MB_S1_B3?.Dispose();
                this.Trans_MB_S1_B3 = other.Trans_MB_S1_B3.Clone();
                this.Trans_MB_S1_B4?.Dispose();
                this.Trans_MB_S1_B4 = other.Trans_MB_S1_B4.Clone();
                this.Trans_MB_S1_B5?.Dispose();
                this.Trans_MB_S1_B5 = other.Trans_MB_S1_B5.Clone();
                this.Trans_MB_S1_B6?.Dispose();
                this.Trans_MB_S1_B6 = other.Trans_MB_S1_B6.Clone();
                this.Trans_MB_S1_B7?.Dispose();
                this.Trans_MB_S1_B7 = other.Trans_MB_S1_B7.Clone();
                this.Trans_MB_S1_B8?.Dispose();
                this.Trans_MB_S1_B8 = other.Trans_MB_S1_B8.Clone();
                this.Trans_MB_S1_B9?.Dispose();
                this.Trans_MB_S1_B9 = other.Trans_MB_S1_B9.Clone();

                this.Trans_MB_S1_C1?.Dispose();
                this.Trans_MB_S1_C1 = other.Trans_MB_S1_C1.Clone();
                this.Trans_MB_S1_C2?.Dispose();
                this.Trans_MB_S1_C2 = other.Trans_MB_S1_C2.Clone();
                this.Trans_MB_S1_C3?.Dispose();
                this.Trans_MB_S1_C3 = other.Trans_MB_S1_C3.Clone();
                this.Trans_MB_S1_C4?.Dispose();
                this.Trans_MB_S1_C4 = other.Trans_MB_S1_C4.Clone();
                this.Trans_MB_S1_C5?.Dispose();
                this.Trans_MB_S1_C5 = other.Trans_MB_S1_C5.Clone();
                this.Trans_MB_S1_C6?.Dispose();
                this.Trans_MB_S1_C6 = other.Trans_MB_S1_C6.Clone();
                this.Trans_MB_S1_C7?.Dispose();
                this.Trans_MB_S1_C7 = other.Trans_MB_S1_C7.Clone();
                this.Trans_MB_S1_C8?.Dispose();
                this.Trans_MB_S1_C8 = other.Trans_MB_S1_C8.Clone();
                this.Trans_MB_S1_C9?.Dispose();
                this.Trans_MB_S1_C9 = other.Trans_MB_S1_C9.Clone();

                // Side 2 uses the same 27 state names as side 1.
                this.Trans_MB_S2_A1?.Dispose();
                this.Trans_MB_S2_A1 = other.Trans_MB_S2_A1.Clone();
                this.Trans_MB_S2_A2?.Dispose();
                this.Trans_MB_S2_A2 = other.Trans_MB_S2_A2.Clone();
                this.Trans_MB_S2_A3?.Dispose();
                this.Trans_MB_S2_A3 = other.Trans_MB_S2_A3.Clone();
                this.Trans_MB_S2_A4?.Dispose();
                this.Trans_MB_S2_A4 = other.Trans_MB_S2_A4.Clone();
                this.Trans_MB_S2_A5?.Dispose();
                this.Trans_MB_S2_A5 = other.Trans_MB_S2_A5.Clone();
                this.Trans_MB_S2_A6?.Dispose();
                this.Trans_MB_S2_A6 = other.Trans_MB_S2_A6.Clone();
                this.Trans_MB_S2_A7?.Dispose();
                this.Trans_MB_S2_A7 = other.Trans_MB_S2_A7.Clone();
                this.Trans_MB_S2_A8?.Dispose();
                this.Trans_MB_S2_A8 = other.Trans_MB_S2_A8.Clone();
                this.Trans_MB_S2_A9?.Dispose();
                this.Trans_MB_S2_A9 = other.Trans_MB_S2_A9.Clone();

                this.Trans_MB_S2_B1?.Dispose();
                this.Trans_MB_S2_B1 = other.Trans_MB_S2_B1.Clone();
                this.Trans_MB_S2_B2?.Dispose();
                this.Trans_MB_S2_B2 = other.Trans_MB_S2_B2.Clone();
                this.Trans_MB_S2_B3?.Dispose();
                this.Trans_MB_S2_B3 = other.Trans_MB_S2_B3.Clone();
                this.Trans_MB_S2_B4?.Dispose();
                this.Trans_MB_S2_B4 = other.Trans_MB_S2_B4.Clone();
                this.Trans_MB_S2_B5?.Dispose();
                this.Trans_MB_S2_B5 = other.Trans_MB_S2_B5.Clone();
                this.Trans_MB_S2_B6?.Dispose();
                this.Trans_MB_S2_B6 = other.Trans_MB_S2_B6.Clone();
                this.Trans_MB_S2_B7?.Dispose();
                this.Trans_MB_S2_B7 = other.Trans_MB_S2_B7.Clone();
                this.Trans_MB_S2_B8?.Dispose();
                this.Trans_MB_S2_B8 = other.Trans_MB_S2_B8.Clone();
                this.Trans_MB_S2_B9?.Dispose();
                this.Trans_MB_S2_B9 = other.Trans_MB_S2_B9.Clone();

                this.Trans_MB_S2_C1?.Dispose();
                this.Trans_MB_S2_C1 = other.Trans_MB_S2_C1.Clone();
                this.Trans_MB_S2_C2?.Dispose();
                this.Trans_MB_S2_C2 = other.Trans_MB_S2_C2.Clone();
                this.Trans_MB_S2_C3?.Dispose();
                this.Trans_MB_S2_C3 = other.Trans_MB_S2_C3.Clone();
                this.Trans_MB_S2_C4?.Dispose();
                this.Trans_MB_S2_C4 = other.Trans_MB_S2_C4.Clone();
                this.Trans_MB_S2_C5?.Dispose();
                this.Trans_MB_S2_C5 = other.Trans_MB_S2_C5.Clone();
                this.Trans_MB_S2_C6?.Dispose();
                this.Trans_MB_S2_C6 = other.Trans_MB_S2_C6.Clone();
                this.Trans_MB_S2_C7?.Dispose();
                this.Trans_MB_S2_C7 = other.Trans_MB_S2_C7.Clone();
                this.Trans_MB_S2_C8?.Dispose();
                this.Trans_MB_S2_C8 = other.Trans_MB_S2_C8.Clone();
                this.Trans_MB_S2_C9?.Dispose();
                this.Trans_MB_S2_C9 = other.Trans_MB_S2_C9.Clone();

                // The nine deviation values: three each for phases A, B and C.
                this.Trans_MB_Dev_A1?.Dispose();
                this.Trans_MB_Dev_A1 = other.Trans_MB_Dev_A1.Clone();
                this.Trans_MB_Dev_A2?.Dispose();
                this.Trans_MB_Dev_A2 = other.Trans_MB_Dev_A2.Clone();
                this.Trans_MB_Dev_A3?.Dispose();
                this.Trans_MB_Dev_A3 = other.Trans_MB_Dev_A3.Clone();

                this.Trans_MB_Dev_B1?.Dispose();
                this.Trans_MB_Dev_B1 = other.Trans_MB_Dev_B1.Clone();
                this.Trans_MB_Dev_B2?.Dispose();
                this.Trans_MB_Dev_B2 = other.Trans_MB_Dev_B2.Clone();
                this.Trans_MB_Dev_B3?.Dispose();
                this.Trans_MB_Dev_B3 = other.Trans_MB_Dev_B3.Clone();

                this.Trans_MB_Dev_C1?.Dispose();
                this.Trans_MB_Dev_C1 = other.Trans_MB_Dev_C1.Clone();
                this.Trans_MB_Dev_C2?.Dispose();
                this.Trans_MB_Dev_C2 = other.Trans_MB_Dev_C2.Clone();
                this.Trans_MB_Dev_C3?.Dispose();
                this.Trans_MB_Dev_C3 = other.Trans_MB_Dev_C3.Clone();

                // The _abs values are plain doubles, so they are copied by value. Only side 1 has
                // _abs fields.
                this.Trans_MB_S1_A1_abs = other.Trans_MB_S1_A1_abs;
                this.Trans_MB_S1_A2_abs = other.Trans_MB_S1_A2_abs;
                this.Trans_MB_S1_A3_abs = other.Trans_MB_S1_A3_abs;
                this.Trans_MB_S1_A4_abs = other.Trans_MB_S1_A4_abs;
                this.Trans_MB_S1_A5_abs = other.Trans_MB_S1_A5_abs;
                this.Trans_MB_S1_A6_abs = other.Trans_MB_S1_A6_abs;
                this.Trans_MB_S1_A7_abs = other.Trans_MB_S1_A7_abs;
                this.Trans_MB_S1_A8_abs = other.Trans_MB_S1_A8_abs;
                this.Trans_MB_S1_A9_abs = other.Trans_MB_S1_A9_abs;
                this.Trans_MB_S1_B1_abs = other.Trans_MB_S1_B1_abs;
                this.Trans_MB_S1_B2_abs = other.Trans_MB_S1_B2_abs;
                this.Trans_MB_S1_B3_abs = other.Trans_MB_S1_B3_abs;
                this.Trans_MB_S1_B4_abs = other.Trans_MB_S1_B4_abs;
                this.Trans_MB_S1_B5_abs = other.Trans_MB_S1_B5_abs;
                this.Trans_MB_S1_B6_abs = other.Trans_MB_S1_B6_abs;
                this.Trans_MB_S1_B7_abs = other.Trans_MB_S1_B7_abs;
                this.Trans_MB_S1_B8_abs = other.Trans_MB_S1_B8_abs;
                this.Trans_MB_S1_B9_abs = other.Trans_MB_S1_B9_abs;
                this.Trans_MB_S1_C1_abs = other.Trans_MB_S1_C1_abs;
                this.Trans_MB_S1_C2_abs = other.Trans_MB_S1_C2_abs;
                this.Trans_MB_S1_C3_abs = other.Trans_MB_S1_C3_abs;
                this.Trans_MB_S1_C4_abs = other.Trans_MB_S1_C4_abs;
                this.Trans_MB_S1_C5_abs = other.Trans_MB_S1_C5_abs;
                this.Trans_MB_S1_C6_abs = other.Trans_MB_S1_C6_abs;
                this.Trans_MB_S1_C7_abs = other.Trans_MB_S1_C7_abs;
                this.Trans_MB_S1_C8_abs = other.Trans_MB_S1_C8_abs;
                this.Trans_MB_S1_C9_abs = other.Trans_MB_S1_C9_abs;

                // These flags are copied before the hardware flag, and InsertTapMode is cloned so
                // that tap edits on the copy stay separate from the source.
                this.Trans_dt_EqualTap_MB = other.Trans_dt_EqualTap_MB;
                this.Trans_dt_WithoutAngle = other.Trans_dt_WithoutAngle;
                this.InsertTapMode = (InsertModel)other.InsertTapMode.Clone();
                this.DontChangeHardwareSettings = other.DontChangeHardwareSettings;

                // Table visibility is copied as it stands. It is not recomputed from the cloned
                // test object.
                this.W2_visible = other.W2_visible;
                this.Dev_visible = other.Dev_visible;

                this.InitialTransformer_MB_DataTable();
                for (int i = 0; i < other.dt_Trans_MB.Rows.Count; i++)
                {
                    this.Trans_MB_Add((Transformer_MB_Result)((Transformer_MB_Result)other.dt_Trans_MB.Rows[i][colTransMBDataTable.colObject.ToString()]).Clone(), i);
                }
            }
        }
    }
}
