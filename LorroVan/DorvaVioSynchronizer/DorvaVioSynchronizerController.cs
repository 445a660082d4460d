/*
 * Drives a synchronizer test room: it sets up two system voltage outputs and five binary inputs,
 * builds a fixed test of three frames (prefault, fault, post fault), and keeps shot, check and
 * function tests as table rows whose colObject cell holds the test element. Points sit in a plane
 * with frequency difference on X and voltage difference on Y, where the RIO trip region is drawn
 * and where results are judged. UpdateTest turns a point into frame values for a given test; shot
 * and function rows are prepared through it, and LoadXml rebuilds every loaded point through it.
 * LoadXml must read the saved base state before any table, because the tables are rebuilt against
 * a clone of the loaded test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using ZedGraph;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.SynchronizerReport;
using QuareLia.Extra;
using QuareLia.Rio;
using LorroVan.Master;
using LorroVan.Medium;
using System.Drawing;
using QuareLia.Arithmetic;
using LorroVan.Properties;
using QuareLia.ComponentModel;

namespace LorroVan.DorvaVioSynchronizer
{
    /// <summary>
    /// Specializes the medium controller for synchronizer testing. The magnetic cursor, check line
    /// and temp line are retyped through new properties. The shot, check and function tables are
    /// lists holding one table per fault type. FaultTypeCount is 1, so each list holds a single
    /// table, and every per-fault-type loop in the class runs once with index 0.
    /// </summary>
    public class DorvaVioSynchronizerController : LorroVan.Medium.MediumController, System.IDisposable
    {

        #region ProcessPreSearchForPoint

        protected override bool ProcessPreSearchForPoint(TestInfo Test, BaseTestPointElement tpe, bool isOnlineTestResult)
        {
            // During the pre-search, only points that passed are taken as found.
            return tpe.State == TestState.Passed;
        }

        #endregion

        #region Function

        #region CalcSearchFolkDev

        protected override void CalcSearchFolkDev(TestFolkElement tfe)
        {

        }

        #endregion

        #region CalculateFunctionStateAndDrawLine

        /// <summary>
        /// Judges a function-test point after its run and redraws its track. The verdict comes from
        /// one sample at the trip time. The track comes from a list of sample times, each mapped
        /// through the same peak-signal lookup, so every plotted point sits on the same axes as the
        /// verdict. The point is cast to SynchronizerTestFunctionElement without a check, so it
        /// must be one.
        /// </summary>
        protected override void CalculateFunctionStateAndDrawLine(BaseTestPointElement btpe)
        {
            // The result samples of this point's own run; only the frame 1 samples are used for
            // the track below.
            var trd = btpe.TestInfo.ResultDataList;
            // The trip time is used only for the verdict sample; the track below picks its own
            // times.
            double tripTime = GetTripTime(btpe);
            var BTPE = (((SynchronizerTestFunctionElement)btpe));
            // This is the peak measured signal at the trip time. Its frequency and RMS give the
            // point where the breaker closed.
            var SignalMax = CalculatePointByTimeAnySignal(SignalViewCalculateType.MaxAbs, 1, -1, BothRMSINS.RMS, false, tripTime);

            // The pass rule is taken at the trip instant. The point is (measured frequency minus
            // System 1 frequency, measured RMS minus System 1 voltage), on the same axes as the
            // trip region. Only a closing inside the region (TRIPPING) counts as Passed; the
            // tolerance band (ANY) and outside (NONTRIPPING) count as Failed.
            var tripType = XRioData.XRio.Rio.Synchronizer.GetTripType(new PointPair(SignalMax.Frequency - BTPE.System1.F.Value, SignalMax.RMS - BTPE.System1.V.Value));

            // Example: System 1 at 50 Hz and 100 V with a measured peak of 50.1 Hz and 102 V gives
            // the point (0.1, 2). If the trip region classes that point as TRIPPING the state is
            // Passed, and for any other type it is Failed.
            BTPE.State = tripType == SynchronizerTripTypes.TRIPPING ? TestState.Passed : TestState.Failed;

            // Frame 1 is the fault frame built in InitTestNear. If it has no result samples, no
            // track can be drawn, so the line is cleared and hidden.
            var trdFrames = trd.FindAll(r => r.FrameNumber == 1);
            if (trdFrames != null && trdFrames.Count > 0)
            {
                //Change in AmplitudeUp, AmplitudeDown, FrequencyUp or FrequencyDown in the frame
                List<double> tempPoints = new List<double>();
                // tempPoints collects times on the scaled axis. When no input ever changes, it
                // ends up as just the start and end times, which draws a straight two-point track.
                tempPoints.Add(0);
                // TotalTime is scaled by 1/10000 onto the time axis that
                // CalculatePointByTimeAnySignal takes. For example, 25000 becomes 2.5. The track
                // always starts at 0 and ends at the last fault-frame sample.
                tempPoints.Add(trdFrames.Last().TotalTime / MathConst.Pow_10_4);

                // The loop stops one short of the last sample so that i + 1 is a valid index. With
                // a single fault-frame sample it does not run at all, and the track keeps only its
                // two end times.
                for (int i = 0; i < trdFrames.Count - 1; i++)
                {
                    // A sample is a break point when any used generator-model input changes
                    // between this sample and the next. An index of -1 means the input is not
                    // assigned and is skipped, so an unassigned input can never index TripValues.
                    if (
                            (TestNear.FrameList[1].Synchronizer_AmpUp != -1 && trdFrames[i].TripValues[TestNear.FrameList[1].Synchronizer_AmpUp] != trdFrames[i + 1].TripValues[TestNear.FrameList[1].Synchronizer_AmpUp]) ||
                            (TestNear.FrameList[1].Synchronizer_AmpDown != -1 && trdFrames[i].TripValues[TestNear.FrameList[1].Synchronizer_AmpDown] != trdFrames[i + 1].TripValues[TestNear.FrameList[1].Synchronizer_AmpDown]) ||
                            (TestNear.FrameList[1].Synchronizer_FreqUp != -1 && trdFrames[i].TripValues[TestNear.FrameList[1].Synchronizer_FreqUp] != trdFrames[i + 1].TripValues[TestNear.FrameList[1].Synchronizer_FreqUp]) ||
                            (TestNear.FrameList[1].Synchronizer_FreqDown != -1 && trdFrames[i].TripValues[TestNear.FrameList[1].Synchronizer_FreqDown] != trdFrames[i + 1].TripValues[TestNear.FrameList[1].Synchronizer_FreqDown])
                            )
                    {
                        // Each break time is added together with points 1 ms before and after it.
                        // This makes the plotted track bend sharply at the change instead of
                        // cutting the corner. For example, a change at 0.5 adds 0.499, 0.5 and
                        // 0.501.
                        tempPoints.Add(trdFrames[i].TotalTime / MathConst.Pow_10_4);
                        tempPoints.Add(trdFrames[i].TotalTime / MathConst.Pow_10_4 - 0.001);
                        tempPoints.Add(trdFrames[i].TotalTime / MathConst.Pow_10_4 + 0.001);
                    }
                }

                // Distinct runs before Sort so that coinciding break times, or a break exactly at
                // 0 or at the end, plot only once. The sort makes the track follow time order.
                tempPoints = tempPoints.Distinct().ToList();
                tempPoints.Sort();

                // Clearing first makes each call redraw the track from nothing instead of adding
                // to the points drawn by an earlier call.
                BTPE.LineItem.Clear();
                // The end symbol marks where the track stops, that is the trip or the end of the
                // run.
                BTPE.LineItem.Symbol.DrawSymbolForLastPoint = true;

                // Each time goes through the same lookup used for the verdict, with the same
                // arguments and only the instant changed, so the track and the trip point share
                // one coordinate system.
                for (int i = 0; i < tempPoints.Count; i++)
                {
                    SignalMax = CalculatePointByTimeAnySignal(SignalViewCalculateType.MaxAbs, 1, -1, BothRMSINS.RMS, false, tempPoints[i]);
                    // X is measured frequency minus System 1 frequency and Y is measured RMS minus
                    // System 1 voltage. For example, 49.8 Hz and 98 V measured against 50 Hz and
                    // 100 V plot at (-0.2, -2).
                    BTPE.LineItem.AddPoint((SignalMax.Frequency - BTPE.System1.F.Value), (SignalMax.RMS - BTPE.System1.V.Value));
                }

                BTPE.LineItem.IsVisible = true;
            }
            else
            {
                BTPE.LineItem.Clear();
                BTPE.LineItem.IsVisible = false;
            }
        }

        #endregion

        #endregion

        #region Report

        #region InitReport

        /// <summary>
        /// Installs this room's report settings. The base runs first, so the two assignments after
        /// it are the values left in place. With byTemplate both come from the stored synchronizer
        /// template settings; without it both are new synchronizer defaults.
        /// </summary>
        public override void InitReport(bool byTemplate)
        {
            base.InitReport(byTemplate);

            // With a template, a clone of the shared settings is used, so editing the room never
            // changes the template.
            this.ReportSettings = byTemplate ? Global.SWS.Settings.ReportSettingsPackage.SynchronizerReportSettings.Clone() as ReportSettings : new SynchronizerReportSettings(ReportAndSettingTypes.Synchronizer);

            // InternalReportSettings is built by its own call, so without a template it is a
            // second new object and never the same instance as ReportSettings.
            this.InternalReportSettings = byTemplate ? Global.SWS.Settings.ReportSettingsPackage.SynchronizerReportSettings.Clone() as ReportSettings : new SynchronizerReportSettings(ReportAndSettingTypes.Synchronizer);
        }

        /// <summary>
        /// Typed view of ReportSettings.ReportForm. The as-cast yields null when the stored form is
        /// some other type, and GenerateHTML reads through this property directly, so the form has
        /// to be an AMProSynchronizerReportDefenitionData before a report is built. The setter
        /// writes into whatever settings object InitReport installed.
        /// </summary>
        public AMProSynchronizerReportDefenitionData ReportForm
        {
            get
            {
                return ReportSettings.ReportForm as AMProSynchronizerReportDefenitionData;
            }
            set
            {
                ReportSettings.ReportForm = value;
            }
        }

        #endregion

        #region GenerateHTML

        /// <summary>
        /// Builds the report as HTML from the sections its report form names: the abstract's date
        /// and time, location, test module, comment and tester.
        /// </summary>
        public override string GenerateHTML()
        {
            // The four heading counters are passed by ref into every ReportAddHeader call, so they
            // carry numbering from one header to the next. Resetting them and the row buffers here
            // makes each generation start from empty state rather than continue the last one.
            RA_counter1 = 0; RA_counter2 = 0; RA_counter3 = 0; RA_counter4 = 0;
            RA_inputData = new List<List<string>>();
            Counter_ListOfRA_dataHTML = 0;
            ListOfRA_dataHTML_String = "";
            ReportDocumentSettings document = ReportForm.ReportDocumentSettings;
            // When the form is not checked, no section is added and the method returns HtmlData as
            // it already stands.
            if (ReportForm._checked)
            {
                // The title header carries FileName. The sections after it appear in the order
                // their flags are tested below.
                Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"DorvaVio Synchronizer: " + FileName, LevelIncludeNumber.H1, document.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Abstract: ", LevelIncludeNumber.H1, document.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                // Each section is added only when its flag in ReportForm.Abstract is set. Date and
                // Time and Test Module get their own H2 header here, while Location, Comment and
                // Tested By are called with the include-number setting and no header is added for
                // them in this method.
                if (ReportForm.Abstract.Date_and_Time)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Date and Time", LevelIncludeNumber.H2, document.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    ___ReportForm_Abstract_Date_and_Time(true, false, true, true, true, true, true, true);
                }
                if (ReportForm.Abstract.Location)
                    ___ReportForm_Abstract_Location(document.ReportIncludeNumber);
                if (ReportForm.Abstract.Test_Module)
                {
                    Add_Data_To_Array(QuareLia.Utilities.ReportAddHeader(@"Test Module", LevelIncludeNumber.H2, document.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    ___ReportForm_Abstract_Test_Module(document.ShowBorder);
                }
                if (ReportForm.Abstract.Comment)
                    ___ReportForm_Abstract_Comment(document.UserComment, document.ReportIncludeNumber, document.ShowBorder);
                if (ReportForm.Abstract.Tested_By)
                    ___ReportForm_Abstract_Tested_By(document.TesterMan, document.TestApprovedBy, document.TesterCompany, document.ShowTesterMan, document.ShowTestApprovedBy, document.ShowTesterCompany, document.ReportIncludeNumber, document.ShowBorder);
            }
            return HtmlData.ToString();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The three directories are read from the global settings on every access, so every
        /// synchronizer room uses the same room, report-settings and report-file folders.
        /// </summary>
        public override TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.SynchronizerDirectory; }
        }

        public override TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.SynchronizerReportSettingsDirectory; }
        }

        public override TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get { return Global.SWS.Settings.GeneralDirectoryData.SynchronizerReportFilesDirectory; }
        }

        public override string FileExtention
        {
            get { return Constants.SynchronizerFileExtention; }
        }

        /// <summary>
        /// Returns 1. This sizes the shot, check and function table lists and the manual-selection
        /// list, and bounds every per-fault-type loop in this class.
        /// </summary>
        public override int FaultTypeCount
        {
            get { return 1; }
        }

        #endregion

        #endregion

        #region Cursors, CheckLines and TempLine



        /// <summary>
        /// The new keyword hides the base property with a typed view. Reads cast the base value
        /// with as, so a cursor of another type reads as null; writes go straight to the base, so
        /// both views always refer to one object.
        /// </summary>
        public new SynchronizerTestPointElement MagneticCursor
        {
            get { return base.MagneticCursor as SynchronizerTestPointElement; }
            set { base.MagneticCursor = value; }
        }

        /// <summary>
        /// Same typed-view pattern as MagneticCursor, here for the magnetic check line as a
        /// SynchronizerTestLineElement.
        /// </summary>
        public new SynchronizerTestLineElement MagneticCheckLine
        {
            get { return base.MagneticCheckLine as SynchronizerTestLineElement; }
            set { base.MagneticCheckLine = value; }
        }

        /// <summary>
        /// Same typed view for the temporary line; InitImpedanceViewCurveList disposes and replaces
        /// it on each call.
        /// </summary>
        public new SynchronizerTestLineElement MagneticTempLine
        {
            get { return base.MagneticTempLine as SynchronizerTestLineElement; }
            set { base.MagneticTempLine = value; }
        }

        /// <summary>
        /// The trip region curves of the RIO synchronizer block, taken over in
        /// InitImpedanceViewCurveList.
        /// </summary>
        public LineItem MainZoneLineItem { get; set; }
        /// <summary>
        /// InitImpedanceViewCurveList adds entries 0 and 1 to the plot, so the list taken from the
        /// RIO synchronizer block needs at least two items.
        /// </summary>
        public List<LineItem> DeadZonesLineItem { get; set; }
        /// <summary>
        /// Lower and upper tolerance band curves, both taken from the RIO block and added to the
        /// plot next to the main zone.
        /// </summary>
        public LineItem LowBandToleranceLineItem { get; set; }
        public LineItem UpBandToleranceLineItem { get; set; }

        /// <summary>
        /// Fault-frame time-outs of the check and function tests (made in InitialData).
        /// </summary>
        public Content MaxFaultTimeCheck { get; set; }
        /// <summary>
        /// Time-out for Function tests. CalculateMaxFaultTime copies it into the fault frame, just
        /// as it copies MaxFaultTimeCheck for Check tests.
        /// </summary>
        public Content MaxFaultTimeSynchronizer { get; set; }
        #endregion

        #region Variables for report
        private bool _z = true;
        private bool _phi = true;
        private bool _r = true;
        private bool _x = true;
        private bool _zRelative = true;
        private bool _percent = true;
        private bool _percentOf = true;
        private bool _tNom = true;
        private bool _tact = true;
        private bool _dev = true;
        private bool _dev_Sec = true;
        private bool _tmin = true;
        private bool _tmax = true;
        private bool _iTest = true;
        private bool _vTest = true;
        private bool _typeTest = true;
        private bool _userComment = true;
        #endregion

        #region Constructor/ Destructor

        /// <summary>
        /// The base is built first with the voltage switch and controller type, then New receives
        /// newArgument.
        /// </summary>
        public DorvaVioSynchronizerController(VccArgumentSwitch vccSwitch = null, NewArgumentParameters newArgument = null, InitialControllerTypes initialControllerType = InitialControllerTypes.Normal) : base(vccSwitch, initialControllerType)
        {
            New(newArgument);
        }

        ~DorvaVioSynchronizerController()
        {
        }

        #endregion

        #region InitialData

        /// <summary>
        /// Sets the room type and global settings, creates the two time-out contents, and only then
        /// runs the base initialization. The contents have to exist before UpdateTest, GetXml or
        /// LoadXml run, because each of them reaches MaxFaultTimeCheck or MaxFaultTimeSynchronizer
        /// directly.
        /// </summary>
        public override void InitialData(NewArgumentParameters newArgument)
        {
            Type = ControllerRoomTypes.Synchronizer;

            // newArgument.GlobalSetting is the byTemplate flag. True takes the stored synchronizer
            // template; false creates defaults on the first call and leaves existing settings
            // untouched afterwards.
            UpdateGlobalSetting(newArgument.GlobalSetting);

            // Both are time contents with two decimals and limits of ±1e16. They are tagged so
            // that links and XML can find them by name.
            MaxFaultTimeCheck = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 2, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { Tag = "MaxFaultTimeCheck" };
            MaxFaultTimeSynchronizer = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 2, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "") { Tag = "MaxFaultTimeSynchronizer" };

            // PassIfGetAnyTrip is assigned after base.InitialData, so its value here replaces any
            // value the base assigns.
            base.InitialData(newArgument);

            // The run is passed as soon as any trip is seen.
            PassIfGetAnyTrip = true;
        }

        protected override void UpdateGlobalSetting(bool byTemplate)
        {
            // The first call creates the settings. Later calls only overwrite them, and only when
            // byTemplate is set, so existing references stay valid.
            if (GlobalSetting == null)
                GlobalSetting = byTemplate ? Global.SWS.Settings.GlobalSettingsPackage.SynchronizerGlobalSettings.Clone() as GlobalSetting : new GlobalSetting(ReportAndSettingTypes.Synchronizer);
            else
            {
                if (byTemplate)
                    GlobalSetting.Copy(Global.SWS.Settings.GlobalSettingsPackage.SynchronizerGlobalSettings);
            }
        }

        #endregion

        #region InitHardwareConfiguration


        /// <summary>
        /// Writes this room's default hardware map on top of the base defaults: the two system
        /// voltages on the first two voltage outputs, no current outputs, five binary inputs and
        /// four unused binary outputs. The channel mapping is rebuilt at the end so it reflects
        /// every target set here.
        /// </summary>
        protected override void InitHardwareConfiguration()
        {
            base.InitHardwareConfiguration();

            #region Assign Default Value

            HardwareData.AnalogOutputConfig.Current.AnalogCurrentOutputType = AnalogCurrentOutputTypes.FourtyMA;

            // Only the first two voltage outputs are used, one for each system. All current
            // outputs are off.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Target = AnalogOutputV.VL1E;     //VC1: 1 - 10
            // Channel 0 carries System 1 and channel 1 carries System 2, matching the S1 and S2
            // labels set below; channels 2 to 5 stay unused.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Target = AnalogOutputV.VL2E;     //VC2: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Target = AnalogOutputV.Not_Used;    //VC3: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Target = AnalogOutputV.Not_Used;    //VC4: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Target = AnalogOutputV.Not_Used;    //VER: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Target = AnalogOutputV.Not_Used;    //VES: 1 - 10

            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Target = AnalogOutputI.Not_Used;    //CC1: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Target = AnalogOutputI.Not_Used;    //CC2: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Target = AnalogOutputI.Not_Used;    //CC3: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Target = AnalogOutputI.Not_Used;    //CC4: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Target = AnalogOutputI.Not_Used;    //CER: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Target = AnalogOutputI.Not_Used;    //CES: 4 - 20

            // Labels for unused channels come from the Not_Used description, so each reads the
            // same as its target.
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[0].Label = "S1 V L1-L2"; //VC1: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[1].Label = "S2 V L1-L2"; //VC2: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[2].Label = AnalogOutputV.Not_Used.GetDescription(); //VC3: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[3].Label = AnalogOutputV.Not_Used.GetDescription(); //VC4: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[4].Label = AnalogOutputV.Not_Used.GetDescription(); //VER: 1 - 10
            HardwareData.AnalogOutputConfig.Voltage.ChannelsForDTBL[5].Label = AnalogOutputV.Not_Used.GetDescription(); //VES: 1 - 10

            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[0].Label = AnalogOutputI.Not_Used.GetDescription(); //CC1: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[1].Label = AnalogOutputI.Not_Used.GetDescription(); //CC2: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[2].Label = AnalogOutputI.Not_Used.GetDescription(); //CC3: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[3].Label = AnalogOutputI.Not_Used.GetDescription(); //CC4: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[4].Label = AnalogOutputI.Not_Used.GetDescription(); //CER: 4 - 20
            HardwareData.AnalogOutputConfig.Current.ChannelsForDTBL[5].Label = AnalogOutputI.Not_Used.GetDescription(); //CES: 4 - 20
            #endregion

            #region binary

            #region input

            //Binary Input Set Default Value
            HardwareData.BinaryInputConfig.ContactDataList[0].Target = BinaryInputContactTargets.V1_greaterthan;
            // The first four inputs are the V>, V<, F>, F< commands, in the order that UpdateTest
            // relies on.
            HardwareData.BinaryInputConfig.ContactDataList[0].Label = "V>";
            HardwareData.BinaryInputConfig.ContactDataList[0].Type = BinaryInputContactTypes.OpenContact;
            HardwareData.BinaryInputConfig.ContactDataList[0].Threshold = 0;

            HardwareData.BinaryInputConfig.ContactDataList[1].Target = BinaryInputContactTargets.V1_lessthan;
            HardwareData.BinaryInputConfig.ContactDataList[1].Label = "V<";
            HardwareData.BinaryInputConfig.ContactDataList[1].Type = BinaryInputContactTypes.OpenContact;
            HardwareData.BinaryInputConfig.ContactDataList[1].Threshold = 0;


            HardwareData.BinaryInputConfig.ContactDataList[2].Target = BinaryInputContactTargets.S1_F_greaterthan;
            HardwareData.BinaryInputConfig.ContactDataList[2].Label = "F>";
            HardwareData.BinaryInputConfig.ContactDataList[2].Type = BinaryInputContactTypes.OpenContact;
            HardwareData.BinaryInputConfig.ContactDataList[2].Threshold = 0;

            HardwareData.BinaryInputConfig.ContactDataList[3].Target = BinaryInputContactTargets.S1_F_lessthan;
            HardwareData.BinaryInputConfig.ContactDataList[3].Label = "F<";
            HardwareData.BinaryInputConfig.ContactDataList[3].Type = BinaryInputContactTypes.OpenContact;
            HardwareData.BinaryInputConfig.ContactDataList[3].Threshold = 0;

            // The fifth input, index 4, is the breaker load-current contact. It is not among the
            // four inputs UpdateTest wires to trip-value indices 0 to 3.
            HardwareData.BinaryInputConfig.ContactDataList[4].Target = BinaryInputContactTargets.Breaker_LoadCurrent;
            HardwareData.BinaryInputConfig.ContactDataList[4].Label = BinaryInputContactTargets.Breaker_LoadCurrent.GetDescription();
            HardwareData.BinaryInputConfig.ContactDataList[4].Type = BinaryInputContactTypes.OpenContact;
            HardwareData.BinaryInputConfig.ContactDataList[4].Threshold = 0;

            #endregion

            #region output

            //Binary Output Set Default Value
            HardwareData.BinaryOutputConfig.ContactDataList[0].Target = BinaryOutputContactTargets.Not_Used;
            // All four binary outputs start unused, so UpdateBinaryOutput finds no ExtZoneActive
            // contact and leaves the frames' outputs alone until one is assigned.
            HardwareData.BinaryOutputConfig.ContactDataList[1].Target = BinaryOutputContactTargets.Not_Used;
            HardwareData.BinaryOutputConfig.ContactDataList[2].Target = BinaryOutputContactTargets.Not_Used;
            HardwareData.BinaryOutputConfig.ContactDataList[3].Target = BinaryOutputContactTargets.Not_Used;

            HardwareData.BinaryOutputConfig.ContactDataList[0].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[1].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[2].Label = BinaryOutputContactTargets.Not_Used.GetDescription();
            HardwareData.BinaryOutputConfig.ContactDataList[3].Label = BinaryOutputContactTargets.Not_Used.GetDescription();

            #endregion

            #endregion

            // The channel mapping must be rebuilt after all targets are set.
            HardwareData.AnalogOutputConfig.UpdateSoftwareHardwawreChannel();
        }

        #endregion

        #region InitRioObjects

        /// <summary>
        /// Marks the RIO data as a synchronizer block set, reorders its blocks after the type is
        /// set, and caps the device voltage. The base runs first, so these values replace any it
        /// set.
        /// </summary>
        protected override void InitRioObjects(NewArgumentParameters newArgument)
        {
            base.InitRioObjects(newArgument);

            RioData.RoomRioType = RioTypes.Synchronizer;
            RioData.OrderBlocks();

            // The device voltage limit for this room is 300.
            RioData.Device.Limits.VMax = 300 ;
        }

        #endregion

        #region InitTestNear

        protected override void InitTestNear()
        {
            // The room always has three frames in this order: 0 prefault, 1 fault, 2 post fault.
            // Many methods index them directly.
            TestNear.HavePreFault = true;

            // Frames are added in order, so the prefault frame becomes FrameList[0]; UpdateTest
            // and UpdateBinaryOutput index the frames by these positions.
            _Frame PrevFaultFrame = new _Frame("Prefault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(PrevFaultFrame);

            var tempFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            tempFrag.AnalogeOutputMode = AnalogOutputModes.Disable;
            PrevFaultFrame.AddFrag(tempFrag);

            // The prefault frame ends on a 0.1 timeout.
            PrevFaultFrame.TriggerSetting.TimeOut.Value = 0.1;
            PrevFaultFrame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            PrevFaultFrame.TriggerSetting.Conditions[(int)Trigger.TriggerIntputTypes.TimeOut] = Trigger.TriggerConditions._1;

            _Frame FaultFrame = new _Frame("Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            // Synchronizer mode starts on here, but UpdateTest clears it on every call and turns
            // it back on only for Function tests.
            FaultFrame.Synchronizer_Mode = true;
            TestNear.AddFrame(FaultFrame);

            tempFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            FaultFrame.AddFrag(tempFrag);

            tempFrag.AnalogeOutputMode = AnalogOutputModes.Disable;
            // The fault frame times out at 100 until CalculateMaxFaultTime replaces this per test.
            // The delay after trigger follows the breaker trip time in the relay data.
            FaultFrame.TriggerSetting.TimeOut.Value = 100;
            FaultFrame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;
            FaultFrame.TriggerSetting.Conditions[(int)Trigger.TriggerIntputTypes.TimeOut] = Trigger.TriggerConditions._1;
            // With factor 1 and offset 0 the delay equals the linked relay value; for example, a
            // linked trip time of 0.05 gives a delay of 0.05.
            FaultFrame.TriggerSetting.DelayAfterTrigger.LinkToXrio("XRIO/RIO/CBCONFIGURATION/TRIPTIME", factor: 1, offset: 0);

            _Frame PostFaultFrame = new _Frame("Post Fault", XRioData, HardwareData, GlobalSetting, CharacteristicViewData);
            TestNear.AddFrame(PostFaultFrame);

            tempFrag = new _BaseFrag(XRioData, HardwareData, GlobalSetting);
            tempFrag.AnalogeOutputMode = AnalogOutputModes.Disable;
            PostFaultFrame.AddFrag(tempFrag);

            PostFaultFrame.TriggerSetting.TimeOut.Value = 0.1;
            // The post-fault frame ends on its time-out. It keeps the last frequency and amplitude,
            // so the outputs do not jump after the fault frame.
            PostFaultFrame.TriggerSetting.StateTerminationType = Trigger.StateTerminationTypes.TimeOut;

            PostFaultFrame.ContinuesFrequency = true;
            PostFaultFrame.ContinueLastStateAmplitudeStatus = true;

            // Both the cursor and the final info load the same three-frame test, so they start out
            // consistent.
            MagneticCursor.TestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, this.Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, ControllerRoomTypes.Synchronizer, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding); 
        }

        #endregion

        #region InitSignalViewSaveLoad

        /// <summary>
        /// Creates new signal-view settings, validates them, and then overwrites the time window,
        /// cursor times, diagram ranges and trace titles with this room's defaults.
        /// </summary>
        public override void InitSignalViewSaveLoad()
        {
            SignalViewData = new SaveAndLoadSignalView(GlobalSetting, XRioData);
            // Validation runs before the defaults are written, so the values assigned below are
            // the ones that stay.
            ValidationSignalViewData();

            // The view window spans -0.1 to 2.5, so it starts just before time 0.
            SignalViewData.Tmin = -0.1;
            SignalViewData.Tmax = 2.5;
            SignalViewData.C1Time = -0.1;
            SignalViewData.C2Time = 2.2;
            SignalViewData.C3Time = -2.2;
            SignalViewData.C4Time = 2.2;
            SignalViewData.C5Time = -2.2;
            SignalViewData.C6Time = 0;

            SaveAndLoadZedGraphs View;

            // Each diagram is adjusted only when the indexer returns an entry, so a missing
            // diagram is skipped rather than dereferenced.
            View = SignalViewData.ZedgraphData[SignalViewDiagrams.Amp];
            if (View != null)
            {
                View.Ymin = -98.79609;
                View.Ymax = 99.24516;
                View.Visibility = true;
            }

            View = SignalViewData.ZedgraphData[SignalViewDiagrams.AmpInput];
            if (View != null)
            {
                View.Ymin = -98.79609;
                View.Ymax = 99.24516;
                View.Visibility = true;
            }

            View = SignalViewData.ZedgraphData[SignalViewDiagrams.Misc];
            if (View != null)
            {
                View.Visibility = true;
            }

            // Every title is first set to Not Used and then the first two are overwritten, so the
            // list needs at least two entries.
            for (int i = 0; i < SignalViewData.ShowActualSignalsInDiagrams.Count; i++)
            {
                SignalViewData.ShowActualSignalsInDiagrams[i].SignalTitle = "Not Used";
            }
            // Only the first two signal traces have titles, Trip and Start. The rest are marked
            // unused.
            SignalViewData.ShowActualSignalsInDiagrams[0].SignalTitle = "Trip";
            SignalViewData.ShowActualSignalsInDiagrams[1].SignalTitle = "Start";
        }

        #endregion

        #region InitDataSourcesAndVariables

        /// <summary>
        /// Sets this room's search, time-out and table defaults after the base. The table lists are
        /// recreated, so any earlier rows are dropped; then the columns, selection indexes and
        /// angle list are set up.
        /// </summary>
        protected override void InitDataSourcesAndVariables()
        {
            base.InitDataSourcesAndVariables();

            // The absolute search step is a time of 0.05; the relative step only gets a percent
            // format here.
            AbsoluteSearchResolution.FormatType = FormatTypes.Time;
            AbsoluteSearchResolution.Value = 0.05;

            RelativeSearchResolution.FormatType = FormatTypes.Percent;

            ILoadAmplitude.FormatType = FormatTypes.Current;

            // Paired with MaxFaultTimeType set to Absolute further down. Shot tests take their
            // time-out from the base rule in CalculateMaxFaultTime.
            MaxFaultTimeAbs.Value = 2;

            DtblShot = new List<DataTable>();
            DtblCheck = new List<DataTable>();
            DtblFunction = new List<DataTable>();
            // There is one shot, check and function table for each fault type. FaultTypeCount is
            // 1, so each list holds one table.
            for (int i = 0; i < FaultTypeCount; i++)
            {
                // Table names carry the fault-type index, for example DTBLShot0 for the one shot
                // table that exists here.
                DtblShot.Add(new DataTable("DTBLShot" + i.ToString()));
                DtblCheck.Add(new DataTable("DTBLCheck" + i.ToString()));
                DtblFunction.Add(new DataTable("DtblFunction" + i.ToString()));
            }

            foreach (DataTable dtblShot in DtblShot)
            {
                // Every cell except the image is typed Object so it can hold the element's Content
                // objects themselves. The Add and Insert methods store those references, so a row
                // shares its values with its element. colObject holds the element, and every other
                // method reads stored tests back through that cell.
                dtblShot.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                dtblShot.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(Object));

                // Shot rows carry System 1 in its own columns and System 2 in the start-point
                // columns, the layout AddShotTest and LoadXml fill.
                dtblShot.Columns.Add(SynchronizerShotTableColumns.colSys1V.ToString(), typeof(Object));
                dtblShot.Columns.Add(SynchronizerShotTableColumns.colSys1F.ToString(), typeof(Object));
                dtblShot.Columns.Add(SynchronizerShotTableColumns.colSys1Phi.ToString(), typeof(Object));

                dtblShot.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString(), typeof(Object));
                dtblShot.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString(), typeof(Object));
                dtblShot.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString(), typeof(Object));
                dtblShot.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString(), typeof(Object));
                dtblShot.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString(), typeof(Object));
                dtblShot.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString(), typeof(Object));

                dtblShot.Columns.Add(MutualShotTableColumns.colTNom.ToString(), typeof(Object));
                dtblShot.Columns.Add(MutualShotTableColumns.colTAct.ToString(), typeof(Object));
                dtblShot.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(Object));
                dtblShot.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(Object));
            }

            foreach (DataTable dtblCheck in DtblCheck)
            {
                // Check rows also carry the generator-model rates, the ramp's final point and the
                // values at the moment the breaker closed.
                dtblCheck.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                dtblCheck.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(Object));

                dtblCheck.Columns.Add(SynchronizerCheckSearchFunctionTableColumns.colGMDV_Dt.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerCheckSearchFunctionTableColumns.colGMDF_Dt.ToString(), typeof(Object));

                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString(), typeof(Object));

                dtblCheck.Columns.Add(SynchronizerCheckSearchTableColumns.colFinalPointDV.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerCheckSearchTableColumns.colFinalPointV.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerCheckSearchTableColumns.colFinalPointDF.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerCheckSearchTableColumns.colFinalPointF.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerCheckSearchTableColumns.colFinalPointDPhi.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerCheckSearchTableColumns.colFinalPointPhi.ToString(), typeof(Object));

                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDV.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesV.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDF.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesF.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDPhi.ToString(), typeof(Object));
                dtblCheck.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesPhi.ToString(), typeof(Object));


                dtblCheck.Columns.Add(MutualShotTableColumns.colTNom.ToString(), typeof(Object));
                dtblCheck.Columns.Add(MutualShotTableColumns.colTAct.ToString(), typeof(Object));
                dtblCheck.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(Object));
                dtblCheck.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(Object));


            }

            foreach (DataTable dtblFunction in DtblFunction)
            {
                dtblFunction.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString(), typeof(System.Drawing.Image));
                dtblFunction.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString(), typeof(Object));

                // Function rows carry the generator-model type and rates, the start point and the
                // closing values, with the tSync column holding the element's OutputAct.
                dtblFunction.Columns.Add(SynchronizerFunctionTableColumns.colGMType.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerCheckSearchFunctionTableColumns.colGMDV_Dt.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerCheckSearchFunctionTableColumns.colGMDF_Dt.ToString(), typeof(Object));

                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString(), typeof(Object));

                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDV.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesV.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDF.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesF.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDPhi.ToString(), typeof(Object));
                dtblFunction.Columns.Add(SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesPhi.ToString(), typeof(Object));

                dtblFunction.Columns.Add(SynchronizerFunctionTableColumns.coltSync.ToString(), typeof(Object));
                dtblFunction.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString(), typeof(Object));
                dtblFunction.Columns.Add(MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString(), typeof(Object));
            }

            // One false entry per fault type, so with FaultTypeCount 1 the list has a single
            // entry.
            SequenceFaultTypeManualSelection = new List<bool>();
            for (int i = 0; i < FaultTypeCount; i++)
            {
                SequenceFaultTypeManualSelection.Add(false);

            }

            PreFaultCurrentAmplitudeIsFixedCurrent = true;
            PreFaultCurrentAngleIsFixedAngle = true;

            MaxFaultTimeType = MaxFaultTimeTypes.Absolute;

            SetMinMaxOfContet();

            UpdateLinks();

            // -1 means no row is selected in any table.
            ShotSelectedIndex = -1;
            PDSelectedIndex = -1;
            CheckSelectedIndex = -1;
            SearchSelectedIndex = -1;
            StabilitySelectedIndex = -1;

            //AddfaultTypeAndAngle
            AddfaultTypeAndAngle = new List<double>();
            // The list is positional, with seventeen values in all. The inline notes tag where the
            // Shot, Stability, Check and Function groups begin, and only places in the Check and
            // Function groups get nonzero values.
            AddfaultTypeAndAngle.Add(0);    //Shot
            AddfaultTypeAndAngle.Add(0);    
            AddfaultTypeAndAngle.Add(0);    
            AddfaultTypeAndAngle.Add(0);    //Stability
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(0);
            // 75 matches the check-line angle given to the magnetic check line in InitCursor.
            AddfaultTypeAndAngle.Add(75);    // Check
            AddfaultTypeAndAngle.Add(75);
            AddfaultTypeAndAngle.Add(0); 
            AddfaultTypeAndAngle.Add(1);            // Function
            AddfaultTypeAndAngle.Add(0);
            AddfaultTypeAndAngle.Add(1);
            AddfaultTypeAndAngle.Add(0);

        }

        /// <summary>
        /// Hands the whole controller to Utilities.UpdateValueByLink. InitDataSourcesAndVariables
        /// and LoadXml both call this after their own values are in place.
        /// </summary>
        protected override void UpdateLinks()
        {
            Utilities.UpdateValueByLink(this, null);
        }

        #endregion

        #region RefreshAllAfterHardwareConfigChange

        protected override void RefreshAllAfterHardwareConfigChange()
        {
            base.RefreshAllAfterHardwareConfigChange();
        }

        #endregion

        #region RefreshAll

        public override void RefreshAll()
        {
            base.RefreshAll();
        }

        #endregion

        #region SaveUserPrimitives

        protected override void SaveShotPrimitives(int colIndex)
        {

        }

        protected override void SaveCheckPrimitives(int colIndex)
        {
        }

        protected override void SaveFunctionPrimitives(int colIndex)
        {
        }

        #endregion

        #region SetCursorExtraData

        /// <summary>
        /// Copies the nine System 1 and System 2 values of a point into the magnetic cursor after
        /// the base data. Only each Content's Value is written, so the cursor keeps its own Content
        /// objects and later cursor edits do not reach the stored element. The point must be a
        /// SynchronizerTestPointElement; the as-cast gives null otherwise and the first copy
        /// throws.
        /// </summary>
        public override void SetMagneticCursorExtraData(BaseTestPointElement tpe)
        {
            base.SetMagneticCursorExtraData(tpe);

            var temp = tpe as SynchronizerTestPointElement;

            MagneticCursor.System1.V.Value = temp.System1.V.Value;
            MagneticCursor.System1.F.Value = temp.System1.F.Value;
            MagneticCursor.System1.Phi.Value = temp.System1.Phi.Value;

            MagneticCursor.System2.V.Value = temp.System2.V.Value;
            MagneticCursor.System2.F.Value = temp.System2.F.Value;
            MagneticCursor.System2.Phi.Value = temp.System2.Phi.Value;

            MagneticCursor.System2.DV.Value = temp.System2.DV.Value;
            MagneticCursor.System2.DF.Value = temp.System2.DF.Value;
            MagneticCursor.System2.DPhi.Value = temp.System2.DPhi.Value;
        }

        /// <summary>
        /// Same approach for the check line: base data first, then the values of System 1,
        /// StartPoint and FinalPoint. System 2 is not copied here.
        /// </summary>
        public override void SetMagneticCheckLineExtraData(BaseTestLineElement tle)
        {
            base.SetMagneticCheckLineExtraData(tle);
            var temp = tle as SynchronizerTestLineElement;

            MagneticCheckLine.System1.V.Value = temp.System1.V.Value;
            MagneticCheckLine.System1.F.Value = temp.System1.F.Value;
            MagneticCheckLine.System1.Phi.Value = temp.System1.Phi.Value;

            MagneticCheckLine.StartPoint.V.Value = temp.StartPoint.V.Value;
            MagneticCheckLine.StartPoint.F.Value = temp.StartPoint.F.Value;
            MagneticCheckLine.StartPoint.Phi.Value = temp.StartPoint.Phi.Value;

            MagneticCheckLine.StartPoint.DV.Value = temp.StartPoint.DV.Value;
            MagneticCheckLine.StartPoint.DF.Value = temp.StartPoint.DF.Value;
            MagneticCheckLine.StartPoint.DPhi.Value = temp.StartPoint.DPhi.Value;

            MagneticCheckLine.FinalPoint.V.Value = temp.FinalPoint.V.Value;
            MagneticCheckLine.FinalPoint.F.Value = temp.FinalPoint.F.Value;
            MagneticCheckLine.FinalPoint.Phi.Value = temp.FinalPoint.Phi.Value;

            MagneticCheckLine.FinalPoint.DV.Value = temp.FinalPoint.DV.Value;
            MagneticCheckLine.FinalPoint.DF.Value = temp.FinalPoint.DF.Value;
            MagneticCheckLine.FinalPoint.DPhi.Value = temp.FinalPoint.DPhi.Value;
        }

        #endregion

        #region Impedance View

        #region InitImpedanceViewCurveList

        /// <summary>
        /// Rebuilds the whole characteristic plot. A new CurveList drops every earlier curve, the
        /// magnetic items are hidden, and the trip-region curves are taken from the RIO block. The
        /// magnetic items and each stored shot, check and function element are then added again
        /// before visibility is set for the current view. InitCursor must have run first, because
        /// the magnetic items are read here.
        /// </summary>
        public override void InitImpedanceViewCurveList()
        {
            base.InitImpedanceViewCurveList();

            // Both axes use the same zoom limits from Constants.
            CharacteristicViewXAxisMin = Constants.ZminFormZoom;
            CharacteristicViewXAxisMax = Constants.ZmaxFormZoom;

            CharacteristicViewYAxisMin = Constants.ZminFormZoom;
            CharacteristicViewYAxisMax = Constants.ZmaxFormZoom;

            GraphCurveList = new CurveList();

            if (MagneticTempLine != null)
                MagneticTempLine.Dispose();
            // The temporary line is replaced, not reused. The old one is disposed first so that
            // its curve does not linger.
            MagneticTempLine = new SynchronizerTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), new Complex(0, 0), 0, TestTypes.Check);
            MagneticTempLine.LineElement.LineItem.Symbol.Type = SymbolType.None;
            MagneticTempLine.LineElement.LineItem.Color = System.Drawing.Color.DarkGray;
            MagneticTempLine.LineElement.LineItem.Symbol.DoChangeSizeScale = false;


            // The chained assignment hides all four magnetic items; UpdateGraphVisibility at the
            // end shows the ones the current test type needs.
            MagneticCheckLine.IsVisible = MagneticTempLine.IsVisible = MagneticCursor.IsVisible = MagneticFunction.IsVisible = false;

            // The trip region graphics must be generated before their line items are added to the
            // plot.
            RioData.Synchronizer.GenerateTripCharGraphics();
            // These are references to the RIO block's items, so the plot and the RIO data share
            // the same line items.
            MainZoneLineItem = RioData.Synchronizer.MainZoneLineItem;
            DeadZonesLineItem = RioData.Synchronizer.DeadZonesLineItem;
            LowBandToleranceLineItem = RioData.Synchronizer.LowBandToleranceLineItem;
            UpBandToleranceLineItem = RioData.Synchronizer.UpBandToleranceLineItem;


            CharacteristicViewCurveListAddAndAntiAlias(MainZoneLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(DeadZonesLineItem[0]);
            CharacteristicViewCurveListAddAndAntiAlias(DeadZonesLineItem[1]);
            CharacteristicViewCurveListAddAndAntiAlias(LowBandToleranceLineItem);
            CharacteristicViewCurveListAddAndAntiAlias(UpBandToleranceLineItem);

            // Assigning the length to itself keeps its number, while whatever the setter does on
            // assignment runs once more.
            MagneticCheckLine.Length.Value = MagneticCheckLine.Length.Value;

            CharacteristicViewCurveListAddAndAntiAlias(MagneticCursor.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticTempLine.LineElement.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticCheckLine.LineElement.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticFunction.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(MagneticFunction.CursorResult.LineItem);

            // The magnetic check line's test points are plotted too, each as its own line item.
            MagneticCheckLine.TestFolks.ForEach(tfe =>
            {
                tfe.TestPointElements.ForEach(tpe =>
                {
                    CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem);
                });
            });

            // Stored elements are read back from each row's colObject cell; each cast requires the
            // row to hold the matching synchronizer type.
            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                {
                    var temp = (SynchronizerTestPointElement)DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(temp.LineItem);
                }
            }

            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblCheck[i].Rows.Count; j++)
                {
                    var temp = (SynchronizerTestLineElement)DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(temp.LineElement.LineItem);
                    temp.TestFolks.ForEach(tfe =>
                    {
                        tfe.TestPointElements.ForEach(tpe =>
                        {
                            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem);
                        });
                    });
                }
            }

            for (int i = 0; i < FaultTypeCount; i++)
            {
                for (int j = 0; j < DtblFunction[i].Rows.Count; j++)
                {
                    var temp = (SynchronizerTestFunctionElement)DtblFunction[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()];
                    CharacteristicViewCurveListAddAndAntiAlias(temp.LineItem);

                    // Each function row is selected in turn so that its time result can be
                    // recomputed. After the loop, the selection is left on the last row.
                    OnDgFunctionChangeSelection_TestView(j);
                    // The cursor result is created before the time result is recomputed and before
                    // its line item is added, so both steps find it.
                    temp.CreateCursorResult();

                    RecalculateTimeResultFunctionByIndex(j);
                    CharacteristicViewCurveListAddAndAntiAlias(temp.CursorResult.LineItem);

                }
            }
            UpdateGraphVisibility();
        }

        #endregion

        #region InitCharacteristicViewSaveLoad
        /// <summary>
        /// Sets the default look and behaviour of the characteristic view for a new room. AfterLoad
        /// sets Type to ImpedanceView again after a file is read.
        /// </summary>
        protected override void InitCharacteristicViewSaveLoad()
        {
            CharacteristicViewData = new CharacteristicViewExtraData();

            CharacteristicViewData.ImpXmin = -0.1236;
            CharacteristicViewData.ImpXmax = 0.1236;
            CharacteristicViewData.ImpYmin = -2.472;
            CharacteristicViewData.ImpYmax = 2.472;
            CharacteristicViewData.ImpZoomMode = false;
            CharacteristicViewData.ImpSelected_tActPoint = false;
            CharacteristicViewData.ImpAll_tActPoint = false;
            CharacteristicViewData.ImpSelected_zActPoint = false;
            CharacteristicViewData.ImpAll_zActPoint = false;
            CharacteristicViewData.ImpSelected_Zone = false;
            CharacteristicViewData.ImpAll_Zone = false;
            CharacteristicViewData.ImpAll_ShowZoneNumber = false;
            CharacteristicViewData.ImpRowNumber = false;
            CharacteristicViewData.ImpSnapToLine = true;
            CharacteristicViewData.ImpSnapToGrid = false;
            CharacteristicViewData.ImpOptimizeAll = false;
            CharacteristicViewData.ImpZoomDuringTest = false;
            CharacteristicViewData.ImpPanMode = false;
            CharacteristicViewData.ImpShow_Curve_Tolerance = true;
            CharacteristicViewData.ImpShow_Curve_LineAngle = true;
            CharacteristicViewData.ImpShow_Result_Reaches = true;
            CharacteristicViewData.ImpShow_Result_Shots = true;
            CharacteristicViewData.ImpShow_Tests_Shots = true;
            CharacteristicViewData.ImpShow_Tests_CheckLines = true;
            CharacteristicViewData.ImpShow_Tests_SearchLines = false;
            CharacteristicViewData.ImpShow_Grid_PolarGrid = false;
            CharacteristicViewData.ImpShow_Grid_CartesianGrid = true;
            CharacteristicViewData.ImpColor_BackGround = System.Drawing.Color.White;
            CharacteristicViewData.ImpColor_Grid = Constants.GridColor;
            CharacteristicViewData.ImpColor_Tolerance = Constants.ToleranceColor;
            CharacteristicViewData.ImpColor_Characteristic_Tripping = Constants.TrippingColor;
            CharacteristicViewData.ImpColor_Characteristic_Starting = Constants.StartingColor;
            CharacteristicViewData.ImpColor_Characteristic_Extended = Constants.ExtendedColor;
            CharacteristicViewData.ImpColor_Characteristic_NonTripping = Constants.NonTrippingColor;
            CharacteristicViewData.showZL1E = false;
            CharacteristicViewData.showZL2E = false;
            CharacteristicViewData.showZL3E = false;
            CharacteristicViewData.showZL1L2 = false;
            CharacteristicViewData.showZL2L3 = false;
            CharacteristicViewData.showZL3L1 = false;
            CharacteristicViewData.showL2ZL3 = false;
            CharacteristicViewData.Type = CharacteristicViewTypes.ImpedanceView;
        }
        #endregion

        #endregion

        #region Setting

        protected override void ShowErrorSetting()
        {
            var frag = TestNear.FrameList[1].FragMain;
        }

        #endregion

        #region Graphical User Interface

        #region UpdateGraphVisibility

        /// <summary>
        /// Shows stored tests only for the given fault type and test type, then shows or hides the
        /// magnetic items for that type. Example: fault type 0 with Check hides every shot and
        /// function row, shows check lines when ImpShow_Tests_CheckLines is on, and shows the
        /// magnetic cursor, check line and temp line unless ForReport is set.
        /// </summary>
        public override void UpdateGraphVisibility(int faultTypeVisibility, TestTypes testType)
        {
            // Stored tests are shown only for the active fault type and test type. Shots and check
            // lines also depend on their show options.
            if (testType == TestTypes.Shot || testType == TestTypes.Check || testType == TestTypes.Function)
            {

                for (int i = 0; i < FaultTypeCount; i++)
                {
                    for (int j = 0; j < DtblShot[i].Rows.Count; j++)
                    {
                        (DtblShot[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestPointElement).IsVisible = faultTypeVisibility == i && testType == TestTypes.Shot && CharacteristicViewData.ImpShow_Tests_Shots;
                    }
                    for (int j = 0; j < DtblCheck[i].Rows.Count; j++)
                    {
                        (DtblCheck[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement).IsVisible = faultTypeVisibility == i && testType == TestTypes.Check && CharacteristicViewData.ImpShow_Tests_CheckLines;
                    }
                    for (int j = 0; j < DtblFunction[i].Rows.Count; j++)
                    {
                        (DtblFunction[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as SynchronizerTestFunctionElement).IsVisible = faultTypeVisibility == i && testType == TestTypes.Function;
                    }

                }



            }

            // A test type other than Shot, Check and Function matches no case, so the magnetic
            // items keep their current visibility.
            switch (testType)
            {
                case TestTypes.Shot:
                    // In report mode the magnetic cursor and lines stay hidden.
                    MagneticCursor.IsVisible = !ForReport;
                    MagneticCheckLine.IsVisible = false;
                    MagneticTempLine.IsVisible = false;
                    MagneticFunction.IsVisible = false;
                    // Dragging a line is allowed only in the Check case.
                    CanDrawDragLine = false;
                    break;
                case TestTypes.Check:
                    MagneticCursor.IsVisible = !ForReport;
                    MagneticCheckLine.IsVisible = !ForReport;
                    MagneticTempLine.IsVisible = !ForReport;
                    MagneticFunction.IsVisible = false;
                    CanDrawDragLine = true;
                    break;
                case TestTypes.Function:
                    MagneticCursor.IsVisible = false;
                    MagneticCheckLine.IsVisible = false;
                    MagneticTempLine.IsVisible = false;
                    MagneticFunction.IsVisible = !ForReport;
                    CanDrawDragLine = false;
                    break;
            }
        }

        #endregion

        #endregion

        #region SetMinMaxOfContet

        protected override void SetMinMaxOfContet()
        {
            var imax = TestNear.FrameList[1].FragMain.Imax;
            var vmax = TestNear.FrameList[1].FragMain.Vmax;

            base.SetMinMaxOfContet();
        }

        #endregion

        #region Cursor

        #region InitCursor

        /// <summary>
        /// Creates fresh magnetic cursor, check line and function elements, disposing any previous
        /// ones first. InitImpedanceViewCurveList and UpdateGraphVisibility read these elements, so
        /// this has to run before them.
        /// </summary>
        protected override void InitCursor()
        {
            // The old elements are disposed before they are replaced, so their graph items are
            // released.
            if (MagneticCursor != null)
                MagneticCursor.Dispose();

            MagneticCursor = new SynchronizerTestPointElement(XRioData, HardwareData, GlobalSetting);
            MagneticCursor.Label = "Magnetic Cursor";
            // The line item starts from one-point arrays of zeros, drawn as a size-12 magenta
            // plus.
            MagneticCursor.LineItem = ZedGraphHelpers.NewLineItem("", new double[1], new double[1], System.Drawing.Color.Magenta, SymbolType.Plus, 12, false);
            MagneticCursor.LineItem.Symbol.IsAntiAlias = true;

            if (MagneticCheckLine != null)
                MagneticCheckLine.Dispose();

            MagneticCheckLine = new SynchronizerTestLineElement(XRioData, HardwareData, GlobalSetting, new Complex(0, 0), new Complex(0, 0), 0, 0, TestTypes.Check);
            MagneticCheckLine.Label = "Magnetic CheckLine";
            MagneticCheckLine.LineElement.LineItem.Color = System.Drawing.Color.Magenta;
            MagneticCheckLine.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticCheckLine.LineElement.LineItem.Symbol.Size = 3;
            MagneticCheckLine.TestType = TestTypes.Check;
            // The check-line angle of 75 matches the Check entries in AddfaultTypeAndAngle.
            MagneticCheckLine.Angle.Value = 75;

            if (MagneticFunction != null)
                MagneticFunction.Dispose();

            MagneticFunction = new SynchronizerTestFunctionElement(XRioData, HardwareData, GlobalSetting);
            MagneticFunction.Label = "Magnetic Function";
            // The function element gets the same one-point magenta plus line item as the cursor.
            MagneticFunction.LineItem = ZedGraphHelpers.NewLineItem("", new double[1], new double[1], System.Drawing.Color.Magenta, SymbolType.Plus, 12, false);
            MagneticFunction.TestType = TestTypes.Function;
            // The cursor result is created here so that MagneticFunction.CursorResult.LineItem
            // exists when InitImpedanceViewCurveList adds it to the plot.
            MagneticFunction.CreateCursorResult();
        }

        #endregion

        #endregion

        #region UpdateBinaryOutput

        /// <summary>
        /// Sets the ExtZoneActive output, if one is assigned, to short circuit while extended zones
        /// are active and to open otherwise, in all three frames of TestNear. The index found in
        /// the hardware contact list is used on each frame's contact list, so the two lists must
        /// line up position for position.
        /// </summary>
        public override void UpdateBinaryOutput()
        {
            int index = -1;

            // The ExtraZones output, if one is assigned, is set the same way in all three frames.
            // -1 means no contact has that target.
            index = HardwareData.BinaryOutputConfig.ContactDataList.ToList().FindIndex(b => b.Target == BinaryOutputContactTargets.ExtZoneActive);

            if (index != -1)
            {
                // Example: with IsExtendedZonesActive true and the contact at index 2, contact 2
                // is short-circuited in the prefault, fault and post-fault frames.
                TestNear.FrameList[0].BinOutConfig.BinaryOutputContacts[index].Status = IsExtendedZonesActive ? BinaryOutputContactStatus.ShortCircuit : BinaryOutputContactStatus.OpenCircuit;
                TestNear.FrameList[1].BinOutConfig.BinaryOutputContacts[index].Status = IsExtendedZonesActive ? BinaryOutputContactStatus.ShortCircuit : BinaryOutputContactStatus.OpenCircuit;
                TestNear.FrameList[2].BinOutConfig.BinaryOutputContacts[index].Status = IsExtendedZonesActive ? BinaryOutputContactStatus.ShortCircuit : BinaryOutputContactStatus.OpenCircuit;
            }
        }

        #endregion

        #region UpdateAnalogOutput
        public override void UpdateAnalogOutput()
        {

        }
        #endregion

        #region GetLinkRefrences

        protected override List<LinkToXRioReport> GetLinkRefrences()
        {
            List<LinkToXRioReport> retList = new List<LinkToXRioReport>();

            // Room-level links come first under the Room setting / prefix, followed by the links
            // of the test itself.
            retList.AddRange(Utilities.LinkToXRioReport(this, "Room setting / "));
            retList.AddRange(TestNear.GetLinkRefrences());

            return retList;
        }

        #endregion

        #region CalcTestPointTimes

        /// <summary>
        /// Sets a point's nominal cell from the trip region: the text, the cell color and a fixed
        /// value, then refreshes its line item. Example: a shot that the region classes as
        /// NONTRIPPING shows that text on light green, while any function point shows TRIPPING on
        /// light blue.
        /// </summary>
        public override void CalcTestPointTimes(BaseTestPointElement tpe)
        {
            // Function points always get the TRIPPING nominal, because their outcome comes from the
            // generator-model run, not from where they sit in the trip region.
            var stts = tpe.TestType == TestTypes.Function ? SynchronizerTripTypes.TRIPPING : XRioData.XRio.Rio.Synchronizer.GetTripType(tpe.Position);

            // The nominal cell shows the trip type as text instead of a time. The color follows
            // it: light yellow for ANY, light blue for TRIPPING, light green for NONTRIPPING.
            tpe.OutputNom.PositiveInfinityValue = tpe.OutputNom.NegativeInfinityValue = stts.ToString();
            tpe.OutputNom.ReadOnlyColor = stts == SynchronizerTripTypes.ANY ? System.Drawing.Color.LightYellow : stts == SynchronizerTripTypes.TRIPPING ? System.Drawing.Color.LightBlue : System.Drawing.Color.LightGreen;

            // The nominal value is pinned to -1e16, the same lower limit given to the time
            // contents in InitialData, so the text set above is what identifies the expected
            // result.
            tpe.OutputNom.Value = -1e16;
            tpe.CorrectLineItem();
        }

        #endregion

        #region SetMagneticCursorPosition_FromPoint

        /// <summary>
        /// The magnetic function element follows the same position as the cursor, so switching to
        /// Function mode keeps the spot already picked.
        /// </summary>
        public override void SetMagneticCursorPosition_FromPoint(PointPair point)
        {
            base.SetMagneticCursorPosition_FromPoint(point);
            MagneticFunction.Position = point;
        }

        #endregion

        #region Shot

        #region CalcShotPointValues

        /// <summary>
        /// Prepares a shot point before it runs: nominal text, frame values, pre-run state and
        /// symbol. UpdateTest has to run before the state test, because it reloads the point's
        /// TestInfo, whose HaveError is read next. Example: with DC offset active, a point at
        /// (-0.1, 2) is Out_Of_Range and gets a magenta border.
        /// </summary>
        protected override void CalcShotPointValues(_Test test, BaseTestPointElement tpe)
        {
            var tmp = tpe as SynchronizerTestPointElement;

            CalcTestPointTimes(tmp);

            UpdateTest(test, tmp);

            // Before a run, a point is only NotTested or OutOfRange. With DC offset active, any
            // negative DF or DV counts as out of range.
            tpe.State = test.HaveError || tpe.TestInfo.HaveError || (IsActiveDCOffsett && (tpe.Position.X < 0 || tpe.Position.Y < 0)) ?
                TestState.Out_Of_Range : TestState.Not_Tested;

            // Shots are drawn as size-10 circles with a width-2 border that does not scale; only
            // the border color marks Out_Of_Range.
            tpe.LineItem.Symbol.Type = SymbolType.Circle;
            tpe.LineItem.Symbol.IsAntiAlias = true;
            tpe.LineItem.Symbol.Size = 10;
            tpe.LineItem.Symbol.Border.Color = tpe.State == TestState.Out_Of_Range ? System.Drawing.Color.Magenta : System.Drawing.Color.Gray;
            tpe.LineItem.Symbol.Border.Width = 2;
            tpe.LineItem.Symbol.DoChangeSizeScale = false;
        }

        #endregion

        #region AddShotTest
        /// <summary>
        /// Stores a new shot built from the given point's values, not the point itself, so later
        /// cursor moves leave the row alone. The new element is prepared against the caller's test,
        /// which UpdateTest rewrites, and its Content objects go straight into the row.
        /// </summary>
        public override void AddShotTest(_Test test, BaseTestPointElement tpe, int faultType)
        {
            var tmp = tpe as SynchronizerTestPointElement;

            // A point's position is (DF, DV): frequency difference on X and voltage difference on
            // Y, the same axes used to judge results.
            SynchronizerTestPointElement tle = new SynchronizerTestPointElement(XRioData, HardwareData, GlobalSetting, new Complex(tmp.System2.DF.Value, tmp.System2.DV.Value), faultType, TestTypes.Shot);
            // Example: DF 0.1 and DV 2 place the shot at (0.1, 2); the nine copies below bring
            // over the rest of the point's system values.
            tle.System1.V.Value = tmp.System1.V.Value;
            tle.System1.F.Value = tmp.System1.F.Value;
            tle.System1.Phi.Value = tmp.System1.Phi.Value;

            tle.System2.V.Value = tmp.System2.V.Value;
            tle.System2.F.Value = tmp.System2.F.Value;
            tle.System2.Phi.Value = tmp.System2.Phi.Value;

            tle.System2.DV.Value = tmp.System2.DV.Value;
            tle.System2.DF.Value = tmp.System2.DF.Value;
            tle.System2.DPhi.Value = tmp.System2.DPhi.Value;

            CalcShotPointValues(test, tle);

            DataRow newRow = DtblShot[faultType].NewRow();

            // Only two images are possible here, because CalcShotPointValues sets only NotTested
            // or OutOfRange.
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = tle.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
            // The assessment cell holds the element's own StateContent, so it shows the element's
            // state text.
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = tle.StateContent;

            newRow[SynchronizerShotTableColumns.colSys1V.ToString()] = tle.System1.V;
            newRow[SynchronizerShotTableColumns.colSys1F.ToString()] = tle.System1.F;
            newRow[SynchronizerShotTableColumns.colSys1Phi.ToString()] = tle.System1.Phi;

            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString()] = tle.System2.DV;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString()] = tle.System2.V;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString()] = tle.System2.DF;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString()] = tle.System2.F;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString()] = tle.System2.DPhi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString()] = tle.System2.Phi;

            // The nominal and actual cells are the element's OutputNom and OutputAct; OutputNom
            // has just been given its trip-type text by CalcTestPointTimes.
            newRow[MutualShotTableColumns.colTNom.ToString()] = tle.OutputNom;
            newRow[MutualShotTableColumns.colTAct.ToString()] = tle.OutputAct;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tle.UserComment;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tle;

            // The shot's curve is added to the plot at once; UpdateGraphVisibility decides later
            // whether it shows.
            CharacteristicViewCurveListAddAndAntiAlias(tle.LineItem);

            // The cursor takes the new shot's values, so the next shot starts from the last one
            // entered.
            SetMagneticCursorExtraData(tle);
            DtblShot[faultType].Rows.Add(newRow);
        }
        #endregion

        #region InsertShotTest
        /// <summary>
        /// Same as AddShotTest except that the row is placed at index with InsertAt; an index
        /// greater than the row count appends the row at the end.
        /// </summary>
        public override void InsertShotTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
        {
            var tmp = tpe as SynchronizerTestPointElement;

            SynchronizerTestPointElement tle = new SynchronizerTestPointElement(XRioData, HardwareData, GlobalSetting, new Complex(tmp.System2.DF.Value, tmp.System2.DV.Value), faultType, TestTypes.Shot);
            tle.System1.V.Value = tmp.System1.V.Value;
            tle.System1.F.Value = tmp.System1.F.Value;
            tle.System1.Phi.Value = tmp.System1.Phi.Value;

            tle.System2.V.Value = tmp.System2.V.Value;
            tle.System2.F.Value = tmp.System2.F.Value;
            tle.System2.Phi.Value = tmp.System2.Phi.Value;

            tle.System2.DV.Value = tmp.System2.DV.Value;
            tle.System2.DF.Value = tmp.System2.DF.Value;
            tle.System2.DPhi.Value = tmp.System2.DPhi.Value;
            CalcShotPointValues(test, tle);

            DataRow newRow = DtblShot[faultType].NewRow();

            newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = tle.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = tle.StateContent;

            newRow[SynchronizerShotTableColumns.colSys1V.ToString()] = tle.System1.V;
            newRow[SynchronizerShotTableColumns.colSys1F.ToString()] = tle.System1.F;
            newRow[SynchronizerShotTableColumns.colSys1Phi.ToString()] = tle.System1.Phi;

            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString()] = tle.System2.DV;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString()] = tle.System2.V;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString()] = tle.System2.DF;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString()] = tle.System2.F;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString()] = tle.System2.DPhi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString()] = tle.System2.Phi;

            newRow[MutualShotTableColumns.colTNom.ToString()] = tle.OutputNom;
            newRow[MutualShotTableColumns.colTAct.ToString()] = tle.OutputAct;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tle.UserComment;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tle;

            CharacteristicViewCurveListAddAndAntiAlias(tle.LineItem);

            SetMagneticCursorExtraData(tle);

            DtblShot[faultType].Rows.InsertAt(newRow, index);
        }
        #endregion

        #region CalculateMaxFaultTime
        /// <summary>
        /// Example: a Check test with MaxFaultTimeCheck at 3 sets the fault frame of test to time
        /// out after 3, and a Function test uses MaxFaultTimeSynchronizer the same way.
        /// </summary>
        protected override void CalculateMaxFaultTime(_Test test, BaseTestPointElement bPoint)
        {
            // Each test type has its own timeout source. Other types leave the timeout unchanged.
            if (bPoint.TestType == TestTypes.Shot)
            {
                base.CalculateMaxFaultTime(test, bPoint);
            }
            if (bPoint.TestType == TestTypes.Check)
            {
                test.FrameList[1].TriggerSetting.TimeOut.Value = MaxFaultTimeCheck.Value;
            }
            if (bPoint.TestType == TestTypes.Function)
            {
                test.FrameList[1].TriggerSetting.TimeOut.Value = MaxFaultTimeSynchronizer.Value;
            }
        }
        #endregion

        #region UpdateTest
        /// <summary>
        /// Writes a point into the three frames of test and reloads the point's TestInfo. Prefault
        /// and post fault get the point's System 1 and System 2 values. The fault frame becomes a
        /// ramp for Check, or a normal frame for Shot and Function, with Function adding the
        /// generator-model rates. The point is cast to SynchronizerTestPointElement without a
        /// check, and test needs at least three frames.
        /// </summary>
        protected override void UpdateTest(_Test test, BaseTestPointElement bPoint, Content source = null)
        {
            _Frame frameprefault = test.FrameList[0];
            _Frame frameFault = test.FrameList[1];
            _Frame frameFinal = test.FrameList[2];

            SynchronizerTestPointElement tmp = (SynchronizerTestPointElement)bPoint;

            // The prefault and post-fault frames get the same System 1 and System 2 values. Each
            // side of the fault frame therefore holds the start state steady.
            frameprefault.FragMain.Va1AmplitudeDoub = frameFinal.FragMain.Va1AmplitudeDoub = tmp.System1.V.Value;
            frameprefault.FragMain.Va1PhaseDoub = frameFinal.FragMain.Va1PhaseDoub = tmp.System1.Phi.Value;
            frameprefault.FragMain.Va1FrequencyDoub = frameFinal.FragMain.Va1FrequencyDoub = tmp.System1.F.Value;

            frameprefault.FragMain.Va2AmplitudeDoub = frameFinal.FragMain.Va2AmplitudeDoub = tmp.System2.V.Value;
            frameprefault.FragMain.Va2PhaseDoub = frameFinal.FragMain.Va2PhaseDoub = tmp.System2.Phi.Value;
            frameprefault.FragMain.Va2FrequencyDoub = frameFinal.FragMain.Va2FrequencyDoub = tmp.System2.F.Value;


            // Synchronizer mode and its rates are cleared on every update. Without this, a shot or
            // check test run after a function test would keep the generator-model ramp. Only the
            // Function branch below turns them back on.
            frameFault.Synchronizer_Mode = false;
            frameFault.Synchronizer_DAmp.Value = 0;
            frameFault.Synchronizer_DFreq.Value = 0;

            // The fault-frame timeout is chosen by test type before the frame type changes. Shot
            // uses the base rule, Check uses MaxFaultTimeCheck, and Function uses
            // MaxFaultTimeSynchronizer.
            CalculateMaxFaultTime(test, bPoint);

            if (bPoint.TestType == TestTypes.Check)
            {
                frameFault.ChangeType(FrameType.ContinuousRamp);
                // If there is no end point, the ramp ends where it starts (System 2). This gives a
                // zero-length ramp instead of a null dereference.
                if (tmp.FinalPoint == null)
                    tmp.FinalPoint = tmp.System2;

                // Example: System 2 starting at 100 V and 50 Hz with FinalPoint at 110 V and 50.5
                // Hz ramps the second output between those values, while System 1 stays fixed
                // across the frame.
                frameFault.FragMain.Va1AmplitudeDoub = tmp.System1.V.Value;
                frameFault.FragMain.Va1FrequencyDoub = tmp.System1.F.Value;
                frameFault.FragMain.Va1PhaseDoub = tmp.System1.Phi.Value;

                frameFault.FragMain.Va2AmplitudeDoub = tmp.System2.V.Value;
                frameFault.FragMain.Va2FrequencyDoub = tmp.System2.F.Value;
                frameFault.FragMain.Va2PhaseDoub = tmp.System2.Phi.Value;

                // System 1 has the same start and end values, so only System 2 ramps from its
                // start values to FinalPoint.
                frameFault.FragFinal.Va1AmplitudeDoub = tmp.System1.V.Value;
                frameFault.FragFinal.Va1FrequencyDoub = tmp.System1.F.Value;
                frameFault.FragFinal.Va1PhaseDoub = tmp.System1.Phi.Value;

                frameFault.FragFinal.Va2AmplitudeDoub = tmp.FinalPoint.V.Value;
                frameFault.FragFinal.Va2FrequencyDoub = tmp.FinalPoint.F.Value;
                frameFault.FragFinal.Va2PhaseDoub = tmp.FinalPoint.Phi.Value;

                // The ramp deltas must be computed after both FragMain and FragFinal are fully
                // set.
                frameFault.CalculateDeltaForContinueRamp();
            }
            else
            {
                frameFault.ChangeType(FrameType.Normal);

                // For a Shot the fault frame gets the same values as the prefault and post-fault
                // frames, so all three frames carry one constant state; only a Function test adds
                // the rates below.
                frameFault.FragMain.Va1AmplitudeDoub = tmp.System1.V.Value;
                frameFault.FragMain.Va1PhaseDoub = tmp.System1.Phi.Value;
                frameFault.FragMain.Va1FrequencyDoub = tmp.System1.F.Value;

                frameFault.FragMain.Va2AmplitudeDoub = tmp.System2.V.Value;
                frameFault.FragMain.Va2PhaseDoub = tmp.System2.Phi.Value;
                frameFault.FragMain.Va2FrequencyDoub = tmp.System2.F.Value;

                if (bPoint.TestType == TestTypes.Function)
                {
                    // Only System 2, output Va2, is moved by the generator model.
                    frameFault.Synchronizer_Mode = true;
                    frameFault.Synchronizer_System2 = AnalogSignals.Va2;
                    // The rates come from the point's generator model; for example DV_DT 1 and
                    // DF_DT 0.1 are copied as 1 and 0.1. The point must be a
                    // SynchronizerTestFunctionElement here, or the as-cast gives null.
                    frameFault.Synchronizer_DAmp.Value = (bPoint as SynchronizerTestFunctionElement).GeneratorModel.DV_DT.Value;
                    frameFault.Synchronizer_DFreq.Value = (bPoint as SynchronizerTestFunctionElement).GeneratorModel.DF_DT.Value;
                    // These trip-value indices are the binary input positions set up in
                    // InitHardwareConfiguration: 0 is V>, 1 is V<, 2 is F>, 3 is F<.
                    // CalculateFunctionStateAndDrawLine reads the same indices back, so reordering
                    // those contacts changes which input drives which ramp.
                    frameFault.Synchronizer_AmpUp = 0;
                    frameFault.Synchronizer_AmpDown = 1;
                    frameFault.Synchronizer_FreqUp = 2;
                    frameFault.Synchronizer_FreqDown = 3;
                }
            }
            // TestInfo is loaded last so that it captures the frames after every change above.
            bPoint.TestInfo.Load(test, FragNew, FragDelta, FragFinal, this.Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
        }

        #endregion

        /// <summary>
        /// Refreshes TestNear from whichever magnetic element is active, reloads FinalTestInfo, and
        /// appends any error text to the cursor's state. Returns at once while TestNear does not
        /// exist.
        /// </summary>
        public override void UpdateTestNear()
        {
            if (TestNear == null)
                return;

            // In Function mode the function element is updated instead of the cursor. Check mode
            // also recomputes the check line after the cursor.
            if (MagneticCursor.TestType == TestTypes.Function)
                CalcShotPointValues(TestNear, MagneticFunction);
            else
            {
                CalcShotPointValues(TestNear, MagneticCursor);
                if (MagneticCursor.TestType == TestTypes.Check)
                    CalcCheckLineValues(TestNear, MagneticCheckLine);
            }
            // FinalTestInfo is reloaded after TestNear has been rewritten, so both infos describe
            // the same test.
            FinalTestInfo.Load(TestNear, FragNew, FragDelta, FragFinal, this.Type, Communication.AMTData, TesterSampleRate, TurnOffRelayForWinding);
            // Any test errors are appended to the cursor's state text.
            MagneticCursor.StateContent.SText +=  (TestNear.HaveError || FinalTestInfo.HaveError ? " : " + TestNear.ErrorString + FinalTestInfo.ErrorString : "");
        }

        /// <summary>
        /// Restores view and link state after a load: the view type is set to impedance, ignored
        /// characteristics are loaded, and links are reattached through linkManager before the base
        /// finishes.
        /// </summary>
        public override void AfterLoad(bool forReport)
        {
            CharacteristicViewData.Type = CharacteristicViewTypes.ImpedanceView;
            LoadIgnoreCharacteristic();
            QuareLia.Utilities.SetLink(this, linkManager);
            base.AfterLoad(forReport);
        }

        #endregion

        #region Check

        #region LoadMagneticCursorToFaultFrag
        public override void LoadMagneticCursorToFaultFrag()
        {
            var frag = TestNear.FrameList[1].FragMain;

            base.LoadMagneticCursorToFaultFrag();
        }
        #endregion



        /// <summary>
        /// Example: a line starting at DF 0.2 and DV -3 gets the single critical point (0.2, -3).
        /// The list is cleared first, so no earlier points remain.
        /// </summary>
        public override void FindBandsAndCriticalPoints(BaseTestLineElement tle, List<PointPairList> pplBands)
        {
            var stle = (SynchronizerTestLineElement)(object)tle;

            tle.CriticalPoints.Clear();
            // For this room, the only critical point of a line is its start point, at (DF, DV).
            tle.CriticalPoints.Add(new PointPair(stle.StartPoint.DF.Value, stle.StartPoint.DV.Value));
        }

        /// <summary>
        /// The line's FinalPoint object is handed to the new point, so UpdateTest ramps to the
        /// line's own end point whenever the line has one.
        /// </summary>
        protected override BaseTestPointElement CreatePointToCalcCheckSearchLineValues(BaseTestPointElement tpe, BaseTestLineElement tle)
        {
            // The point takes the line's end point, so UpdateTest builds the same ramp as the
            // line.
            return new SynchronizerTestPointElement(XRioData, HardwareData, GlobalSetting, (Complex)tpe.Position, tpe.FaultType, tpe.TestType) { FinalPoint = (tle as SynchronizerTestLineElement).FinalPoint };
        }

        /// <summary>
        /// Stores a new check line built from the given line's start and end points, prepared
        /// against test, drawn gray with small circles and shown at once. Its row shares the line's
        /// Content objects.
        /// </summary>
        protected override void AddCheckTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            SynchronizerTestLineElement stle = new SynchronizerTestLineElement(XRioData, HardwareData, GlobalSetting, (Complex)tle.LineElement.StartPoint, (Complex)tle.LineElement.EndPoint, 0, faultType, TestTypes.Check);
            stle.LineElement.LineItem.Color = System.Drawing.Color.Gray;
            stle.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            stle.LineElement.LineItem.Symbol.Size = 2;
            stle.LineElement.LineItem.Symbol.DoChangeSizeScale = false;

            CalcCheckLineValues(test, stle);

            stle.IsVisible = true;

            DataRow newRow = DtblCheck[stle.FaultType].NewRow();

            // Any state other than Out_Of_Range gets the not-tested image here.
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = stle.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested;
            // Unlike shot rows, the assessment is a new Content made from the state description,
            // not the element's own StateContent.
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(stle.State.GetDescription(), XRioData, true);
            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDV_Dt.ToString()] = stle.GeneratorModel.DV_DT;
            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDF_Dt.ToString()] = stle.GeneratorModel.DF_DT;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString()] = stle.StartPoint.DV;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString()] = stle.StartPoint.V;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString()] = stle.StartPoint.DF;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString()] = stle.StartPoint.F;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString()] = stle.StartPoint.DPhi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString()] = stle.StartPoint.Phi;
            newRow[SynchronizerCheckSearchTableColumns.colFinalPointDV.ToString()] = stle.FinalPoint.DV;
            newRow[SynchronizerCheckSearchTableColumns.colFinalPointV.ToString()] = stle.FinalPoint.V;
            newRow[SynchronizerCheckSearchTableColumns.colFinalPointDF.ToString()] = stle.FinalPoint.DF;
            newRow[SynchronizerCheckSearchTableColumns.colFinalPointF.ToString()] = stle.FinalPoint.F;
            newRow[SynchronizerCheckSearchTableColumns.colFinalPointDPhi.ToString()] = stle.FinalPoint.DPhi;
            newRow[SynchronizerCheckSearchTableColumns.colFinalPointPhi.ToString()] = stle.FinalPoint.Phi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDV.ToString()] = stle.WhenCBCloses.DV;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesV.ToString()] = stle.WhenCBCloses.V;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDF.ToString()] = stle.WhenCBCloses.DF;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesF.ToString()] = stle.WhenCBCloses.F;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDPhi.ToString()] = stle.WhenCBCloses.DPhi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesPhi.ToString()] = stle.WhenCBCloses.Phi;
            newRow[MutualShotTableColumns.colTNom.ToString()] = stle.TNom;
            newRow[MutualShotTableColumns.colTAct.ToString()] = stle.TAct;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = stle.UserComment;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = stle;

            CharacteristicViewCurveListAddAndAntiAlias(stle.LineElement.LineItem);

            stle.LineElement.LineItem.Label.Text = stle.ToString();

            DtblCheck[stle.FaultType].Rows.Add(newRow);
        }

        /// <summary>
        /// The index is stored first because CalculateMagneticCheckLineInRoom reads
        /// CheckSelectedIndex. That call copies the selected line's state into TestNear.State,
        /// which the test below then reads.
        /// </summary>
        public override void OnDgCheckChangeSelection_TestView(int rowIndex)
        {
            CheckSelectedIndex = rowIndex;

            CalculateMagneticCheckLine();
            // The cursor shape is reset only when the selected line has not run or is out of
            // range.
            if (TestNear.State == TestState.Not_Tested || TestNear.State == TestState.Out_Of_Range)
            {
                CalculateMagneticCursorShape_Normal(false);
            }
        }

        /// <summary>
        /// The line is loaded into the magnetic check line first; UpdateTestNear then rebuilds the
        /// test from it.
        /// </summary>
        public override void CalculateMagneticCheckLine()
        {
            CalculateMagneticCheckLineInRoom();
            UpdateTestNear();
        }

        /// <summary>
        /// With a row selected, the magnetic check line takes that line's data and the signal view
        /// shows its stored run; with -1 the base behaviour applies.
        /// </summary>
        protected override void CalculateMagneticCheckLineInRoom()
        {
            if (CheckSelectedIndex != -1)
            {
                var temp = CheckTable.Rows[CheckSelectedIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
                SetMagneticCheckLine_FromLine(temp);
                MagneticCheckLine.Clean();
                // The shown waveforms come from the first test point of the first folk of the
                // selected line.
                TestNear.ResultDataList = temp.TestFolks[0].TestPointElements[0].TestInfo.ResultDataList;
                // The actual analog values come from the same stored point as the result samples,
                // so both describe one run.
                TestNear.AnalogActualEqualReference(temp.TestFolks[0].TestPointElements[0].TestInfo.AnalogActualValue);
                CalculateLineItemActualMainAndItsRMS(0);

                TestNear.State = temp.State;
            }
            else
                base.CalculateMagneticCheckLineInRoom();
        }

        public override void SetMagneticCheckLine_FromLine(BaseTestLineElement btle)
        {
            // The points are cloned, so moving the magnetic line cannot move the stored line.
            MagneticCheckLine.LineElement.StartPoint = btle.LineElement.StartPoint.Clone();
            MagneticCheckLine.LineElement.EndPoint = btle.LineElement.EndPoint.Clone();
            SetMagneticCheckLineExtraData(btle);
            // OnValueChange runs after the points and extra data are all set, so it sees the
            // complete line.
            MagneticCheckLine.OnValueChange();
        }

        #endregion

        #region Function

        #region CalcFunctionPointValues
        /// <summary>
        /// Prepares a function point before it runs. Unlike CalcShotPointValues it does not set the
        /// nominal cell; LoadXml calls CalcTestPointTimes itself afterwards. The state is read
        /// after UpdateTest because UpdateTest reloads TestInfo.
        /// </summary>
        protected override void CalcFunctionPointValues(_Test test, BaseTestPointElement btpe)
        {
            UpdateTest(test, btpe);

            SynchronizerTestFunctionElement temp = (SynchronizerTestFunctionElement)btpe;
            // Before a run, a function point is only NotTested or OutOfRange.
            temp.State = test.HaveError || temp.TestInfo.HaveError ? TestState.Out_Of_Range : TestState.Not_Tested;

            temp.LineItem.Symbol.Type = SymbolType.Circle;
            temp.LineItem.Symbol.IsAntiAlias = true;
            temp.LineItem.Symbol.Size = 10;
            temp.LineItem.Symbol.Border.Color = temp.State == TestState.Out_Of_Range ? System.Drawing.Color.Magenta : System.Drawing.Color.Gray;
            temp.LineItem.Symbol.Border.Width = 2;
            temp.LineItem.Symbol.DoChangeSizeScale = false;
        }
        #endregion

        #region AddFunctionTest
        /// <summary>
        /// Stores a new function test at the given position, copying only the generator-model rates
        /// from btpe. The element is prepared against test, its row shares its Content objects, and
        /// its cursor result is created before both line items are plotted. btpe must be a
        /// SynchronizerTestFunctionElement, because the as-casts are not checked.
        /// </summary>
        public override void AddFunctionTest(_Test test, BaseTestPointElement btpe, int faultType)
        {
            SynchronizerTestFunctionElement btpelet = new SynchronizerTestFunctionElement(XRioData, HardwareData, GlobalSetting, (Complex)btpe.Position, faultType, TestTypes.Function);
            btpelet.GeneratorModel.DV_DT.Value = (btpe as SynchronizerTestFunctionElement).GeneratorModel.DV_DT.Value;
            btpelet.GeneratorModel.DF_DT.Value = (btpe as SynchronizerTestFunctionElement).GeneratorModel.DF_DT.Value;

            CalcFunctionPointValues(test, btpelet);

            DataRow newRow = DtblFunction[faultType].NewRow();

            newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = btpelet.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(btpelet.State.GetDescription(), XRioData, true);
            newRow[SynchronizerFunctionTableColumns.colGMType.ToString()] = btpelet.GeneratorModel.Type;
            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDV_Dt.ToString()] = btpelet.GeneratorModel.DV_DT;
            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDF_Dt.ToString()] = btpelet.GeneratorModel.DF_DT;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString()] = btpelet.System2.DV;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString()] = btpelet.System2.V;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString()] = btpelet.System2.DF;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString()] = btpelet.System2.F;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString()] = btpelet.System2.DPhi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString()] = btpelet.System2.Phi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDV.ToString()] = btpelet.WhenCBCloses.DV;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesV.ToString()] = btpelet.WhenCBCloses.V;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDF.ToString()] = btpelet.WhenCBCloses.DF;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesF.ToString()] = btpelet.WhenCBCloses.F;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDPhi.ToString()] = btpelet.WhenCBCloses.DPhi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesPhi.ToString()] = btpelet.WhenCBCloses.Phi;
            // The tSync column shows the element's OutputAct.
            newRow[SynchronizerFunctionTableColumns.coltSync.ToString()] = btpelet.OutputAct;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = btpelet.UserComment;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = btpelet;

            // The result cursor must exist before its line item is added to the plot.
            btpelet.CreateCursorResult();

            CharacteristicViewCurveListAddAndAntiAlias(btpelet.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(btpelet.CursorResult.LineItem);

            SetMagneticCursorExtraData(btpelet);
            DtblFunction[faultType].Rows.Add(newRow);

        }
        #endregion

        #region InsertFunctionTest
        /// <summary>
        /// Same as AddFunctionTest, except that the row goes in at index and the cursor result is
        /// filled from the element's own XML right after it is created.
        /// </summary>
        public override void InsertFunctionTest(_Test test, BaseTestPointElement btpe, int faultType, int index)
        {
            SynchronizerTestFunctionElement btpelet = new SynchronizerTestFunctionElement(XRioData, HardwareData, GlobalSetting, (Complex)btpe.Position, faultType, TestTypes.Function);

            btpelet.GeneratorModel.DF_DT.Value = (btpe as SynchronizerTestFunctionElement).GeneratorModel.DF_DT.Value;
            btpelet.GeneratorModel.DV_DT.Value = (btpe as SynchronizerTestFunctionElement).GeneratorModel.DV_DT.Value;

            CalcFunctionPointValues(test, btpelet);

            btpelet.CreateCursorResult();
            // The element's XML is produced with ForReport and loaded straight into its cursor
            // result.
            btpelet.CursorResult.LoadXml(btpelet.GetXml(ForReport));

            DataRow newRow = DtblFunction[faultType].NewRow();

            newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = btpelet.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(btpelet.State.GetDescription(), XRioData, true);
            newRow[SynchronizerFunctionTableColumns.colGMType.ToString()] = btpelet.GeneratorModel.Type;
            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDV_Dt.ToString()] = btpelet.GeneratorModel.DV_DT;
            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDF_Dt.ToString()] = btpelet.GeneratorModel.DF_DT;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString()] = btpelet.System2.DV;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString()] = btpelet.System2.V;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString()] = btpelet.System2.DF;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString()] = btpelet.System2.F;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString()] = btpelet.System2.DPhi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString()] = btpelet.System2.Phi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDV.ToString()] = btpelet.WhenCBCloses.DV;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesV.ToString()] = btpelet.WhenCBCloses.V;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDF.ToString()] = btpelet.WhenCBCloses.DF;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesF.ToString()] = btpelet.WhenCBCloses.F;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDPhi.ToString()] = btpelet.WhenCBCloses.DPhi;
            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesPhi.ToString()] = btpelet.WhenCBCloses.Phi;
            newRow[SynchronizerFunctionTableColumns.coltSync.ToString()] = btpelet.OutputAct;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = btpelet.UserComment;
            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = btpelet;

            CharacteristicViewCurveListAddAndAntiAlias(btpelet.LineItem);
            CharacteristicViewCurveListAddAndAntiAlias(btpelet.CursorResult.LineItem);

            SetMagneticCursorExtraData(btpelet);

            DtblFunction[faultType].Rows.InsertAt(newRow, index);
        }
        #endregion

        /// <summary>
        /// In Function mode, a row selected in the table shows the magnetic function as a large
        /// blue circle; other modes leave the symbol as it is.
        /// </summary>
        public override void CalculateMagneticFunctionShape_TableSelect()
        {
            if (MagneticCursor.TestType == TestTypes.Function)
            {
                MagneticFunction.LineItem.Symbol.Type = SymbolType.Circle;
                MagneticFunction.LineItem.Symbol.Size = 16;
                MagneticFunction.LineItem.Symbol.Border.Width = 2;
                MagneticFunction.LineItem.Symbol.Border.Color = System.Drawing.Color.Blue;
            }
        }

        /// <summary>
        /// Example: no error in TestNear or FinalTestInfo gives a size-12 magenta plus and
        /// Not_Tested; any error gives a thick magenta circle and Out_Of_Range. Outside Function
        /// mode nothing changes.
        /// </summary>
        public override void CalculateMagneticFunctionShape_Normal()
        {
            if (MagneticCursor.TestType == TestTypes.Function)
            {
                // An error in either the test or the final info marks the cursor out of range with
                // a heavy circle.
                if (!TestNear.HaveError && !FinalTestInfo.HaveError)
                {
                    MagneticFunction.LineItem.Symbol.Type = SymbolType.Plus;
                    MagneticFunction.LineItem.Symbol.Size = 12;
                    MagneticFunction.LineItem.Symbol.Border.Width = 1f;
                    MagneticFunction.LineItem.Symbol.Border.Color = System.Drawing.Color.Magenta;
                    TestNear.State = TestState.Not_Tested;
                }
                else
                {
                    MagneticFunction.LineItem.Symbol.Type = SymbolType.Circle;
                    MagneticFunction.LineItem.Symbol.Size = 12;
                    MagneticFunction.LineItem.Symbol.Border.Width = 3f;
                    MagneticFunction.LineItem.Symbol.Border.Color = System.Drawing.Color.Magenta;
                    TestNear.State = TestState.Out_Of_Range;
                }

            }
        }

        #endregion

        #region Dispose

        public override void Dispose()
        {
            // Any exception during disposal is ignored, so the remaining steps are skipped without
            // the error reaching the caller.
            try
            {
                // Each reference is set to null after its element is disposed, so a second call
                // finds null and the conditional calls skip it.
                MagneticCursor?.Dispose();
                MagneticCursor = null;

                MagneticCheckLine?.Dispose();
                MagneticCheckLine = null;

                MagneticTempLine?.Dispose();
                MagneticTempLine = null;

                base.Dispose();
            }
            catch
            {
            }
        }

        #endregion

        #region GetXml, LoadXml

        #region GetXml

        /// <summary>
        /// Writes the controller as a DorvaVioSynchronizerController element. Each magnetic element
        /// and time-out content sits inside its own wrapper element, which is the layout LoadXml
        /// reads through FirstNode.
        /// </summary>
        public override XElement GetXml(bool forReport = false)
        {
            XElement xRoot = new XElement(XName.Get("DorvaVioSynchronizerController"));

            // The base state is written first, because LoadXml needs it loaded before the tables.
            xRoot.Add(base.GetXml());

            // The flag is written as the XML text true or false, which Boolean.Parse in LoadXml
            // reads back.
            xRoot.Add(new XElement(XName.Get("IsExtendedZonesActive"), IsExtendedZonesActive));

            xRoot.Add(new XElement(XName.Get("MagneticCursor"), MagneticCursor.GetXml()));

            xRoot.Add(new XElement(XName.Get("MagneticCheckLine"), MagneticCheckLine.GetXml()));

            xRoot.Add(new XElement(XName.Get("MagneticTempLine"), MagneticTempLine.GetXml()));
            xRoot.Add(new XElement(XName.Get("MagneticFunction"), MagneticFunction.GetXml()));
            xRoot.Add(new XElement(XName.Get("MaxFaultTimeCheck"), MaxFaultTimeCheck.GetXml()));
            xRoot.Add(new XElement(XName.Get("MaxFaultTimeSynchronizer"), MaxFaultTimeSynchronizer.GetXml()));

            // The tables come last. They store each row's colObject element, which LoadXml
            // rebuilds into a full test element.
            xRoot.Add(Utilities.GetXml(DtblShot, "DTBLShot", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            xRoot.Add(Utilities.GetXml(DtblCheck, "DTBLCheck", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            xRoot.Add(Utilities.GetXml(DtblFunction, "DTBLFunction", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));

            return xRoot;

        }

        #endregion

        #region LoadXml

        /// <summary>
        /// Reads a saved controller. The base state is restored and cloned first; later children
        /// fill the magnetic elements and time-outs. Each table is cleared and rebuilt row by row,
        /// and every element's warnings are gathered into ErrorWarnings.
        /// </summary>
        public override void LoadXml(XElement xElement, bool oldVersion = false)
        {

            string rootElementName = "DorvaVioSynchronizerController";

            // A root with another name loads nothing and records one Invalid element warning. A
            // null element throws on the name check and reaches the catch, which records an empty
            // name and path.
            try
            {
                // Either root name is accepted. Both are read with the same child layout.
                if (xElement.Name == rootElementName || xElement.Name == "ELREVANSynchronizer")
                {
                    _Test tempTest = null;
                    // Every child node is cast to XElement. A comment or text node here throws,
                    // and the catch below reports the whole element as invalid.
                    for (XElement el1 = (XElement)xElement.FirstNode; el1 != null; el1 = (XElement)el1.NextNode)
                    {
                        switch (el1.Name.LocalName)
                        {
                            case "MediumController":
                                base.LoadXml(el1, oldVersion);
                                // The voltage limit of the fault frame is copied to the prefault
                                // and post-fault frames, so all three frames limit alike after
                                // load.
                                TestNear.FrameList[0].FragMain.VLimitFrag.Value = TestNear.FrameList[2].FragMain.VLimitFrag.Value = TestNear.FrameList[1].FragMain.VLimitFrag.Value;
                                // This clone of the freshly loaded TestNear is the scratch test
                                // that every table row below is rebuilt against. It is disposed
                                // after the loop, so "MediumController" must come before any DTBL
                                // element. GetXml writes it first. If a DTBL element comes first,
                                // tempTest is still null, UpdateTest throws and the catch records
                                // one "Invalid element" with the room partly loaded.
                                tempTest = TestNear.Clone() ;
                                break;
                            case "IsExtendedZonesActive":
                                // A value Boolean.Parse cannot read throws, which ends the load in
                                // the catch with one Invalid element warning.
                                IsExtendedZonesActive = Boolean.Parse(el1.Value);
                                break;
                            case "MagneticCursor":
                                // The saved element sits inside the wrapper, so the wrapper's
                                // first child is what gets loaded; its warnings are then added to
                                // the controller's list.
                                MagneticCursor.LoadXml(el1.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCursor.ErrorWarnings);
                                break;
                            case "MagneticCheckLine":
                                MagneticCheckLine.LoadXml(el1.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCheckLine.ErrorWarnings);
                                break;
                            case "MagneticTempLine":
                                MagneticTempLine.LoadXml(el1.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticTempLine.ErrorWarnings);
                                break;
                            case "MagneticFunction":
                                MagneticFunction.LoadXml(el1.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticFunction.ErrorWarnings);
                                break;
                            case "MaxFaultTimeCheck":
                                MaxFaultTimeCheck.LoadXml(el1.FirstNode as XElement);
                                ErrorWarnings.AddRange(MaxFaultTimeCheck.ErrorWarnings);
                                break;
                            case "MaxFaultTimeSynchronizer":
                                MaxFaultTimeSynchronizer.LoadXml(el1.FirstNode as XElement);
                                ErrorWarnings.AddRange(MaxFaultTimeSynchronizer.ErrorWarnings);
                                break;
                            case "DTBLShot":
                                // All shot tables are emptied first, so the loaded rows replace
                                // the current ones rather than add to them.
                                DtblShot.ForEach(tempD => tempD.Rows.Clear());
                                // Outer index i walks the saved per-fault-type tables. Each row
                                // still goes to the table named by the element's own FaultType.
                                // With FaultTypeCount 1, both are table 0.
                                for (int i = 0; i < el1.Elements().Count(); i++)
                                {
                                    // Three levels are walked: each saved table, its rows, and
                                    // each row's children, whose first child element holds one
                                    // saved point.
                                    var el11 = el1.Elements().ToList()[i].Elements().ToList();
                                    for (int j = 0; j < el11.Count; j++)
                                    {
                                        var el111 = el11[j].Elements().ToList();
                                        for (int k = 0; k < el111.Count; k++)
                                        {
                                            var el112 = el111[k].FirstNode as XElement;
                                            // A fresh element is loaded for every saved point, so
                                            // no loaded row shares an object with the magnetic
                                            // cursor.
                                            SynchronizerTestPointElement tempTestPointElement = new SynchronizerTestPointElement(XRioData, HardwareData, GlobalSetting);
                                            tempTestPointElement.LoadXml(el112);
                                            // Rebuilding the test against tempTest restores
                                            // TestInfo for the loaded point without touching
                                            // TestNear.
                                            UpdateTest(tempTest, tempTestPointElement);
                                            ErrorWarnings.AddRange(tempTestPointElement.ErrorWarnings);
                                            // A new gray circle is placed at the loaded position
                                            // and then restyled below according to the state.
                                            tempTestPointElement.LineItem = ZedGraphHelpers.NewLineItem("", new double[] { tempTestPointElement.Position.X }, new double[] { tempTestPointElement.Position.Y }, System.Drawing.Color.Gray, SymbolType.Circle, 10, false);
                                            tempTestPointElement.LineItem.Label.Text = ToString();

                                            DataRow newRow = DtblShot[tempTestPointElement.FaultType].NewRow();

                                            // Passed gets a green plus, the failed and warning
                                            // states a red cross, Out_Of_Range a magenta circle
                                            // and Not_Tested a gray circle. Any other state keeps
                                            // the default look and leaves the image cell unset.
                                            switch (tempTestPointElement.State)
                                            {
                                                case TestState.Not_Tested:
                                                    newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.notTested;
                                                    tempTestPointElement.LineItem.Symbol.Type = SymbolType.Circle;
                                                    tempTestPointElement.LineItem.Color = System.Drawing.Color.Gray;
                                                    tempTestPointElement.LineItem.Symbol.Border.Width = 2;
                                                    tempTestPointElement.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Passed:
                                                    newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.passed;
                                                    tempTestPointElement.LineItem.Symbol.Type = SymbolType.Plus;
                                                    tempTestPointElement.LineItem.Color = System.Drawing.Color.Green;
                                                    tempTestPointElement.LineItem.Symbol.Border.Width = 3;
                                                    tempTestPointElement.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Failed:
                                                case TestState.Warning1:
                                                case TestState.Warning2:
                                                case TestState.CloseToTolerance:
                                                case TestState.CloseToLimits:
                                                case TestState.Warning3:
                                                    newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.failed;
                                                    tempTestPointElement.LineItem.Symbol.Type = SymbolType.XCross;
                                                    tempTestPointElement.LineItem.Color = System.Drawing.Color.Red;
                                                    tempTestPointElement.LineItem.Symbol.Border.Width = 3;
                                                    tempTestPointElement.LineItem.Symbol.Size = 8;
                                                    break;
                                                case TestState.Out_Of_Range:
                                                    newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.outOfRange;
                                                    tempTestPointElement.LineItem.Symbol.Type = SymbolType.Circle;
                                                    tempTestPointElement.LineItem.Color = System.Drawing.Color.Magenta;
                                                    tempTestPointElement.LineItem.Symbol.Border.Width = 2;
                                                    tempTestPointElement.LineItem.Symbol.Size = 10;
                                                    break;
                                            }

                                            // The nominal trip type is recomputed against the
                                            // current trip region, not taken from the file.
                                            CalcTestPointTimes(tempTestPointElement);

                                            // The assessment cell is a new Content built from the
                                            // loaded state's description.
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tempTestPointElement.State.GetDescription(), XRioData, true);

                                            newRow[SynchronizerShotTableColumns.colSys1V.ToString()] = tempTestPointElement.System1.V;
                                            newRow[SynchronizerShotTableColumns.colSys1F.ToString()] = tempTestPointElement.System1.F;
                                            newRow[SynchronizerShotTableColumns.colSys1Phi.ToString()] = tempTestPointElement.System1.Phi;

                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString()] = tempTestPointElement.System2.DV;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString()] = tempTestPointElement.System2.V;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString()] = tempTestPointElement.System2.DF;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString()] = tempTestPointElement.System2.F;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString()] = tempTestPointElement.System2.DPhi;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString()] = tempTestPointElement.System2.Phi;

                                            newRow[MutualShotTableColumns.colTNom.ToString()] = tempTestPointElement.OutputNom;
                                            newRow[MutualShotTableColumns.colTAct.ToString()] = tempTestPointElement.OutputAct;

                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tempTestPointElement.UserComment;
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tempTestPointElement;

                                            DtblShot[tempTestPointElement.FaultType].Rows.Add(newRow);
                                        }
                                    }
                                }
                                break;
                            case "DTBLCheck":
                                // Check tables are emptied and rebuilt with the same three-level
                                // walk as the shot tables.
                                DtblCheck.ForEach(tempD => tempD.Rows.Clear());
                                var el22 = el1.Elements().ToList();
                                for (int l = 0; l < el22.Count; l++)
                                {
                                    var el21 = el22[l].Elements().ToList();
                                    for (int i = 0; i < el21.Count; i++)
                                    {
                                        var el211 = el21[i].Elements().ToList();
                                        for (int j = 0; j < el211.Count; j++)
                                        {
                                            var el212 = el211[j].FirstNode as XElement;
                                            SynchronizerTestLineElement tempTestLineElement = new SynchronizerTestLineElement(XRioData, HardwareData, GlobalSetting);
                                            tempTestLineElement.LoadXml(el212);
                                            tempTestLineElement.LineElement.LineItem.IsVisible = true;
                                            // Every point of every folk of the line is rebuilt
                                            // against the scratch test and restyled from its
                                            // loaded state.
                                            foreach (TestFolkElement tfe in tempTestLineElement.TestFolks)
                                            {
                                                foreach (BaseTestPointElement tpe in tfe.TestPointElements)
                                                {
                                                    SynchronizerTestPointElement spnt = tpe as SynchronizerTestPointElement;
                                                    // Each check-line point takes the line's end point
                                                    // before UpdateTest, so its ramp rebuilds to the
                                                    // same end as the line.
                                                    spnt.FinalPoint = tempTestLineElement.FinalPoint;
                                                    UpdateTest(tempTest, spnt);
                                                    tpe.LineItem = ZedGraphHelpers.NewLineItem("", new double[] { tpe.Position.X }, new double[] { tpe.Position.Y }, System.Drawing.Color.Gray, SymbolType.Circle, 10, false);

                                                    switch (tpe.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            tpe.LineItem.Symbol.Type = SymbolType.Circle;
                                                            tpe.LineItem.Color = System.Drawing.Color.Gray;
                                                            tpe.LineItem.Symbol.Border.Width = 2;
                                                            tpe.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            tpe.LineItem.Symbol.Type = SymbolType.Plus;
                                                            tpe.LineItem.Color = System.Drawing.Color.Green;
                                                            tpe.LineItem.Symbol.Border.Width = 3;
                                                            tpe.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Failed:
                                                        case TestState.Warning1:
                                                        case TestState.Warning2:
                                                        case TestState.CloseToTolerance:
                                                        case TestState.CloseToLimits:
                                                        case TestState.Warning3:
                                                            tpe.LineItem.Symbol.Type = SymbolType.XCross;
                                                            tpe.LineItem.Color = System.Drawing.Color.Red;
                                                            tpe.LineItem.Symbol.Border.Width = 3;
                                                            tpe.LineItem.Symbol.Size = 8;
                                                            break;
                                                        case TestState.Out_Of_Range:
                                                            tpe.LineItem.Symbol.Type = SymbolType.Circle;
                                                            tpe.LineItem.Color = System.Drawing.Color.Magenta;
                                                            tpe.LineItem.Symbol.Border.Width = 2;
                                                            tpe.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }
                                            }
                                            DataRow newRow = DtblCheck[tempTestLineElement.FaultType].NewRow();


                                            // Any state other than Passed, Not_Tested and
                                            // Out_Of_Range shows the failed image, the warning
                                            // states included.
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = tempTestLineElement.State == TestState.Passed ? Properties.Resources.passed :
                                                                                                                        tempTestLineElement.State == TestState.Not_Tested ? Properties.Resources.notTested :
                                                                                                                        tempTestLineElement.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange :
                                                                                                                         Properties.Resources.failed;
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tempTestLineElement.State.GetDescription(), XRioData, true);
                                            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDV_Dt.ToString()] = tempTestLineElement.GeneratorModel.DV_DT;
                                            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDF_Dt.ToString()] = tempTestLineElement.GeneratorModel.DF_DT;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString()] = tempTestLineElement.StartPoint.DV;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString()] = tempTestLineElement.StartPoint.V;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString()] = tempTestLineElement.StartPoint.DF;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString()] = tempTestLineElement.StartPoint.F;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString()] = tempTestLineElement.StartPoint.DPhi;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString()] = tempTestLineElement.StartPoint.Phi;
                                            newRow[SynchronizerCheckSearchTableColumns.colFinalPointDV.ToString()] = tempTestLineElement.FinalPoint.DV;
                                            newRow[SynchronizerCheckSearchTableColumns.colFinalPointV.ToString()] = tempTestLineElement.FinalPoint.V;
                                            newRow[SynchronizerCheckSearchTableColumns.colFinalPointDF.ToString()] = tempTestLineElement.FinalPoint.DF;
                                            newRow[SynchronizerCheckSearchTableColumns.colFinalPointF.ToString()] = tempTestLineElement.FinalPoint.F;
                                            newRow[SynchronizerCheckSearchTableColumns.colFinalPointDPhi.ToString()] = tempTestLineElement.FinalPoint.DPhi;
                                            newRow[SynchronizerCheckSearchTableColumns.colFinalPointPhi.ToString()] = tempTestLineElement.FinalPoint.Phi;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDV.ToString()] = tempTestLineElement.WhenCBCloses.DV;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesV.ToString()] = tempTestLineElement.WhenCBCloses.V;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDF.ToString()] = tempTestLineElement.WhenCBCloses.DF;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesF.ToString()] = tempTestLineElement.WhenCBCloses.F;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDPhi.ToString()] = tempTestLineElement.WhenCBCloses.DPhi;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesPhi.ToString()] = tempTestLineElement.WhenCBCloses.Phi;
                                            newRow[MutualShotTableColumns.colTNom.ToString()] = tempTestLineElement.TNom;
                                            newRow[MutualShotTableColumns.colTAct.ToString()] = tempTestLineElement.TAct;
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tempTestLineElement.UserComment;
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tempTestLineElement;

                                            tempTestLineElement.LineElement.LineItem.Label.Text = tempTestLineElement.ToString();
                                            DtblCheck[tempTestLineElement.FaultType].Rows.Add(newRow);
                                        }
                                    }
                                }
                                break;
                            case "DTBLFunction":
                                // Function tables are emptied and rebuilt with the same
                                // three-level walk.
                                DtblFunction.ForEach(tempD => tempD.Rows.Clear());
                                var el32 = el1.Elements().ToList();
                                for (int l = 0; l < el32.Count; l++)
                                {
                                    var el31 = el32[l].Elements().ToList();
                                    for (int i = 0; i < el31.Count; i++)
                                    {
                                        var el311 = el31[i].Elements().ToList();
                                        for (int j = 0; j < el311.Count; j++)
                                        {
                                            var el312 = el311[j].FirstNode as XElement;
                                            SynchronizerTestFunctionElement tempTestPointElement = new SynchronizerTestFunctionElement(XRioData, HardwareData, GlobalSetting);
                                            tempTestPointElement.LoadXml(el312);
                                            // The line item is created before
                                            // CalcFunctionPointValues because that method styles
                                            // LineItem.Symbol.
                                            tempTestPointElement.LineItem = ZedGraphHelpers.NewLineItem("", new double[] { tempTestPointElement.Position.X }, new double[] { tempTestPointElement.Position.Y }, System.Drawing.Color.Gray, SymbolType.Circle, 10, false);
                                            // CalcFunctionPointValues assigns State, so the switch
                                            // below works on the state it sets rather than on the
                                            // one read from the file.
                                            CalcFunctionPointValues(tempTest, tempTestPointElement);
                                            ErrorWarnings.AddRange(tempTestPointElement.ErrorWarnings);
                                            tempTestPointElement.LineItem.Label.Text = ToString();

                                            // The row comes from and is added to the table for
                                            // the element's FaultType.
                                            DataRow newRow = DtblFunction[tempTestPointElement.FaultType].NewRow();

                                            // These style values replace the ones
                                            // CalcFunctionPointValues set; only Out_Of_Range
                                            // changes them again below.
                                            tempTestPointElement.LineItem.Symbol.Type = SymbolType.Circle;
                                            tempTestPointElement.LineItem.Color = System.Drawing.Color.Gray;
                                            tempTestPointElement.LineItem.Symbol.Border.Width = 2;
                                            tempTestPointElement.LineItem.Symbol.Size = 10;
                                            // Loaded function points start hidden.
                                            // UpdateGraphVisibility shows them only when the
                                            // Function view is active.
                                            tempTestPointElement.LineItem.IsVisible = false;

                                            // Only Out_Of_Range changes the symbol here; the other
                                            // states set just the image, and the point keeps its
                                            // gray circle.
                                            switch (tempTestPointElement.State)
                                            {
                                                case TestState.Not_Tested:
                                                    newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.notTested;
                                                    break;
                                                case TestState.Passed:
                                                    newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.passed;
                                                    break;
                                                case TestState.Failed:
                                                case TestState.Warning1:
                                                case TestState.Warning2:
                                                case TestState.CloseToTolerance:
                                                case TestState.CloseToLimits:
                                                case TestState.Warning3:
                                                    newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.failed;
                                                    break;
                                                case TestState.Out_Of_Range:
                                                    newRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.outOfRange;
                                                    tempTestPointElement.LineItem.Symbol.Type = SymbolType.Circle;
                                                    tempTestPointElement.LineItem.Color = System.Drawing.Color.Magenta;
                                                    tempTestPointElement.LineItem.Symbol.Border.Width = 2;
                                                    tempTestPointElement.LineItem.Symbol.Size = 10;
                                                    break;
                                            }

                                            // CalcTestPointTimes gives every function point the
                                            // TRIPPING nominal, as it does for new function
                                            // points.
                                            CalcTestPointTimes(tempTestPointElement);
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tempTestPointElement.State.GetDescription(), XRioData, true);
                                            newRow[SynchronizerFunctionTableColumns.colGMType.ToString()] = tempTestPointElement.GeneratorModel.Type;
                                            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDV_Dt.ToString()] = tempTestPointElement.GeneratorModel.DV_DT;
                                            newRow[SynchronizerCheckSearchFunctionTableColumns.colGMDF_Dt.ToString()] = tempTestPointElement.GeneratorModel.DF_DT;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDV.ToString()] = tempTestPointElement.System2.DV;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointV.ToString()] = tempTestPointElement.System2.V;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDF.ToString()] = tempTestPointElement.System2.DF;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointF.ToString()] = tempTestPointElement.System2.F;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointDPhi.ToString()] = tempTestPointElement.System2.DPhi;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colStartPointPhi.ToString()] = tempTestPointElement.System2.Phi;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDV.ToString()] = tempTestPointElement.WhenCBCloses.DV;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesV.ToString()] = tempTestPointElement.WhenCBCloses.V;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDF.ToString()] = tempTestPointElement.WhenCBCloses.DF;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesF.ToString()] = tempTestPointElement.WhenCBCloses.F;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesDPhi.ToString()] = tempTestPointElement.WhenCBCloses.DPhi;
                                            newRow[SynchronizerShotCheckSearchFunctionTableColumns.colWhenCBClosesPhi.ToString()] = tempTestPointElement.WhenCBCloses.Phi;
                                            newRow[SynchronizerFunctionTableColumns.coltSync.ToString()] = tempTestPointElement.OutputAct;
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tempTestPointElement.UserComment;
                                            newRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tempTestPointElement;

                                            DtblFunction[tempTestPointElement.FaultType].Rows.Add(newRow);
                                        }
                                    }
                                }
                                break;
                            default:
                                // Unknown children are reported but do not stop the rest from
                                // loading.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", rootElementName, el1.Name.LocalName, Utilities.GetPath(el1), ErrorWarningTypes.Error));
                                break;
                        }
                    }

                    // Links are updated once, after all children are read, so linked values are
                    // applied to the loaded data.
                    UpdateLinks();
                    // The scratch test is only needed while the rows are rebuilt, so it is
                    // disposed here.
                    tempTest.Dispose();
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", rootElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Error));
            }
            catch
            {
                // Any exception during loading is recorded as a single "Invalid element" warning.
                // Whatever was loaded before the failure stays in place.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", rootElementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Error));
            }
        }

        #endregion

        #endregion
    }
}
