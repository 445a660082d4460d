/*
 * Builds the assessment entries for an under/over-voltage test sequence and picks report settings
 * for each test type. The pick-up ramp, drop-off ramp, trip-time and calculated-ratio methods each
 * read the test object row, and for ramps the threshold row, at the same RowIndex. Each then
 * labels its entry from the last frame in TestNear.FrameList and passes it to an Add…Item method
 * with -1 as the position. They must therefore run after that frame exists. The ratio condition
 * points at the two newest rows of DtblRampAssessment, so at least two ramp assessments must be
 * added before it.
 */
using System.Xml.Linq;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.SequencerReport;
using QuareLia.Global;
using LorroVan.Master;
using QuareLia.Arithmetic;
using System.Data;
using System;
using MySystem;
using Ionic.Zip;

namespace LorroVan.AMProSequencer
{
    /// <summary>
    /// Controller Class to change data in Sequencer
    /// </summary>

    public partial class AMProSequencerController : MasterController
    {
        #region teststuf

        /// <summary>
        /// Builds the pick-up check for one voltage test row: a level assessment for the current
        /// frame, then a ramp assessment on the last frame whose nominal is the per-unit assessment
        /// threshold.
        /// </summary>
        public void PickUp_RampAssessment_UOVoltage(int RowIndex, int PhaseIndex, string FaultType)
        {
            // RowIndex indexes both dt_TestObject and dt_UOVTest, so the two tables must stay
            // row-aligned; a missing row throws from the Rows indexer.
            DataRow rw = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex];
            // The as casts give null when a cell holds another type, and the later .Value reads
            // would then throw.
            var UOThreholdSetting = rw[ColUOVoltageTest.colObject.ToString()] as FunctionTest_UOV.Function_TestObject_Result;

            DataRow uorw = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[RowIndex];
            var UO_Threhold_SettingData = uorw[ColUOVTest.UO_Threhold_Setting_Data.ToString()] as FunctionTest_UOV.Function_UnderOver_Voltage_result;


            // The level assessment uses the header at CurrentFrameIndex, while the ramp below uses
            // the last frame's header, so these match only when the current frame is the last one.
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                StateName = TestNear.FrameList[CurrentFrameIndex].Header
            },
            -1);



            // With three frames and a last header "Ramp", RampState becomes "S3: Ramp". For
            // Condition, trigger C1 watches list entry 1 (labelled C2) rising 0>1, trigger C2
            // watches entry 0 (labelled C1), and any other trigger gives "End of State". For
            // Signal, FaultType "LE" with PhaseIndex 2 gives "V L2-E: V L2-E". Otherwise 12, 23
            // and 31 pick a phase pair, and any other value falls back to "V L1-L2".
            var ramp1 = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
            {
                Name = TestNear.FrameList[TestNear.FrameList.Count - 1].Header,
                RampState = "S" + TestNear.FrameList.Count + ": " + TestNear.FrameList[TestNear.FrameList.Count - 1].Header,
                Condition = (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.C1 ?
                                    "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 0>1" : (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.C2 ?
                                    "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1" : "End of State")),

                Signal = (FaultType == "LE" ? "V " + "L" + PhaseIndex + "-E: " + "V " + "L" + PhaseIndex + "-E" : PhaseIndex == 12 ? "V " + "L1-L2" : PhaseIndex == 23 ? "V " +
                                    "L2-L3" : PhaseIndex == 31 ? "V " + "L3-L1" : "V " + "L1-L2"),


                SignalType = "Amplitude",
                
                Nom = new Content(GlobalSetting, FormatTypes.frm5posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                    UO_Threhold_SettingData.AssessmentPU.Value)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                },

                DevMinus = new Content(GlobalSetting, FormatTypes.frm5posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                    UO_Threhold_SettingData.AssessmentPU.Value * UOThreholdSetting.TolVoltage.Value / 100)                    
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems                    
                },
                DevPlus = new Content(GlobalSetting, FormatTypes.frm5posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                    UO_Threhold_SettingData.AssessmentPU.Value * UOThreholdSetting.TolVoltage.Value / 100)                    
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                }
            };



            AddRampAssessmentItem(ramp1, -1);

        }

        /// <summary>
        /// Builds the drop-off check for the same row in the same way as the pick-up method. Two
        /// things differ: the nominal is the threshold scaled by ResetRatio, and the contact
        /// condition waits for a falling edge (1&gt;0) instead of a rising one.
        /// </summary>
        public void DropOff_RampAssessment_UOVoltage(int RowIndex, int PhaseIndex, string FaultType)
        {

            DataRow rw = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex];
            var UOThreholdSetting = rw[ColUOVoltageTest.colObject.ToString()] as FunctionTest_UOV.Function_TestObject_Result;

            DataRow uorw = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[RowIndex];
            var UO_Threhold_SettingData = uorw[ColUOVTest.UO_Threhold_Setting_Data.ToString()] as FunctionTest_UOV.Function_UnderOver_Voltage_result;



            // As in pick-up, this level assessment takes its name from the current frame, not from
            // the last frame used by the ramp.
            AddLevelAssessmentItem(new LevelAssessmentData(XRioData, HardwareData, GlobalSetting)
            {
                StateName = TestNear.FrameList[CurrentFrameIndex].Header
            },
            -1);



            // Condition uses the same contact selection as pick-up but with the 1>0 edge, so the
            // drop-off ramp ends when the chosen contact releases.
            var ramp1 = new RampAssessmentData(XRioData, GlobalSetting, HardwareData)
            {
                Name = TestNear.FrameList[TestNear.FrameList.Count - 1].Header,
                RampState = "S" + TestNear.FrameList.Count + ": " + TestNear.FrameList[TestNear.FrameList.Count - 1].Header,
                Condition = (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.C1 ?
                                    "C2: " + HardwareData.BinaryInputConfig.ContactDataList[1].Label + " 1>0" : (TestTemplate.UOVoltageTest.UOVoltage.StartTrigger == UO_StartTrigget.C2 ?
                                    "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 1>0" : "End of State")),

                Signal = (FaultType == "LE" ? "V " + "L" + PhaseIndex + "-E: " + "V " + "L" + PhaseIndex + "-E" : PhaseIndex == 12 ? "V " + "L1-L2" : PhaseIndex == 23 ? "V " +
                                    "L2-L3" : PhaseIndex == 31 ? "V " + "L3-L1" : "V " + "L1-L2"),


                SignalType = "Amplitude",
                
                Nom = new Content(GlobalSetting, FormatTypes.frm5posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                    UO_Threhold_SettingData.AssessmentPU.Value * UOThreholdSetting.ResetRatio.Value)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                },

                DevMinus = new Content(GlobalSetting, FormatTypes.frm5posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                UO_Threhold_SettingData.AssessmentPU.Value * UOThreholdSetting.ResetRatio.Value * UOThreholdSetting.TolVoltage.Value / 100)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                },
                DevPlus = new Content(GlobalSetting, FormatTypes.frm5posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                UO_Threhold_SettingData.AssessmentPU.Value * UOThreholdSetting.ResetRatio.Value * UOThreholdSetting.TolVoltage.Value / 100)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                }
            };



            AddRampAssessmentItem(ramp1, -1);





        }
        
        /// <summary>
        /// Enables serial hardware at 9600 baud when any of the CB, CT or transformer test objects
        /// is in EasyMode.
        /// </summary>
        private void EnableSerial()
        {
            if (TestTemplate.CBtest.TestObject.EasyMode || TestTemplate.CTtest.TestObject.EasyMode || TestTemplate.TransTest.TestObject.EasyMode)
            {
                HardwareData.ExtraSettingConfig.SerialConfigHardware.Enable = true;
                HardwareData.ExtraSettingConfig.SerialConfigHardware.BaudRate = Serial_BaudRate._9600;
            }
            else
            {
                // Only Enable is cleared here, so whatever baud rate was set earlier stays in the
                // config.
                HardwareData.ExtraSettingConfig.SerialConfigHardware.Enable = false;
            }
        }

        #endregion teststuff



        /// <summary>
        /// Defenition Report Spesiffic to the Current Test Type
        /// 
        /// </summary>
        public AMProSequencerReportDefenitionData ReportForm
        {
            // Returns null when the current ReportForm is not a
            // AMProSequencerReportDefenitionData.
            get { return ReportSettings.ReportForm as AMProSequencerReportDefenitionData; }
            // Writes into the ReportSettings object held at the time of the call. InitReport later
            // assigns a new ReportSettings, so a form set before that call is not carried over.
            set { ReportSettings.ReportForm = value; }
        }

        /// <summary>
        /// Adds a trip-time assessment for one row, named after the last frame plus PhaseName, e.g.
        /// "Trip_L1" for header "Trip" and phase "L1".
        /// </summary>
        public void UOVoltage_TimeAssessment_TimeTest(int RowIndex, string PhaseName)
        {
            DataRow rw = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex];
            var UOThreholdSetting = rw[ColUOVoltageTest.colObject.ToString()] as FunctionTest_UOV.Function_TestObject_Result;

            // IgnoreBefore, IgnoreAfter and Start all name the same last state ("S" + frame count
            // + header). Timing therefore starts at that state, and the stop is entry 0 of the
            // binary input list going 0>1.
            var TimeAssessmentItem = new TimeAssessmentData(XRioData, GlobalSetting, HardwareData)
            {
                Name = TestNear.FrameList[TestNear.FrameList.Count - 1].Header + "_" + PhaseName,

                IgnoreBefore = "S" + TestNear.FrameList.Count.ToString() + ": " + TestNear.FrameList[TestNear.FrameList.Count - 1].Header,

                IgnoreAfter = "S" + TestNear.FrameList.Count.ToString() + ": " + TestNear.FrameList[TestNear.FrameList.Count - 1].Header,

                Start = "S" + TestNear.FrameList.Count.ToString() + ": " + TestNear.FrameList[TestNear.FrameList.Count - 1].Header,

                Stop = "C1: " + HardwareData.BinaryInputConfig.ContactDataList[0].Label + " 0>1",
            };

            // TNom and the deviations are filled on objects already held by TimeAssessmentData
            // rather than created here, so the constructor must supply them or these assignments
            // throw.
            TimeAssessmentItem.TNom.Value = UOThreholdSetting.TimeSetting.Value;
            // TolTime is a percentage of the time setting, applied equally on both sides:
            // TimeSetting 2.0 with TolTime 10 gives 0.2 on each side.
            TimeAssessmentItem.DevPlus.Value = UOThreholdSetting.TimeSetting.Value * (UOThreholdSetting.TolTime.Value / 100);
            TimeAssessmentItem.DevMinus.Value = UOThreholdSetting.TimeSetting.Value * (UOThreholdSetting.TolTime.Value / 100);

            AddTimeAssessmentItem(TimeAssessmentItem, -1);

        }


        /// <summary>
        /// Adds a calculated Ratio condition between the two most recent ramp assessments. Counter
        /// is the count of ramp rows already in DtblRampAssessment: X points at row Counter-1 and Y
        /// at row Counter-2.
        /// </summary>
        public void DropOff_CalculatedRampAssessment_UOVoltage(int RowIndex,int Counter)
        {
            DataRow rw = TestTemplate.UOVoltageTest.TestObject.dt_TestObject.Rows[RowIndex];
            var UOThreholdSetting = rw[ColUOVoltageTest.colObject.ToString()] as FunctionTest_UOV.Function_TestObject_Result;

            DataRow uorw = TestTemplate.UOVoltageTest.UOVoltage.dt_UOVTest.Rows[RowIndex];
            _ = uorw[ColUOVTest.UO_Threhold_Setting_Data.ToString()];

            // For Counter 2, X is "R (02): " plus the first column of row 1 and Y is "R (01): "
            // plus row 0. The "0" is literal text, so Counter 10 gives "R (010)". A Counter below
            // 2 indexes a negative row and throws.
            var ramp1 = new CalculatedConditionsData(XRioData, GlobalSetting, HardwareData)
            {
                Name = TestNear.FrameList[TestNear.FrameList.Count - 1].Header + "_Ratio",
                Calc = CalculatedFormula.Ratio,

                X = "R (0" + Counter + "): " + DtblRampAssessment.Rows[Counter - 1].ItemArray[0],                
                Y = "R (0" + (Counter - 1) + "): " + DtblRampAssessment.Rows[Counter - 2].ItemArray[0], 

                Nom = new Content(GlobalSetting, FormatTypes.frm4posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                    UOThreholdSetting.ResetRatio.Value)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                },

                DevMinus = new Content(GlobalSetting, FormatTypes.frm4posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                    UOThreholdSetting.ResetRatio.Value * 0.1)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                },
                DevPlus = new Content(GlobalSetting, FormatTypes.frm4posnumber, XRioData, TypeOfTextNumbers.NumberWithoutEmpty,
                    UOThreholdSetting.ResetRatio.Value * 0.1)
                {
                    CanLinkToXRIO = true,
                    MenuItemNames = LinkToXrio_RemoveLink_MenuItems
                }
            };

            AddCalculatedConditionsItem(ramp1, -1);
        }

        /// <summary>
        /// Runs the base initialisation first, then replaces both ReportSettings and
        /// InternalReportSettings with settings matching TestType. Because of this order, the
        /// replacement outlasts anything base.InitReport assigned to these two properties. With
        /// byTemplate, each property gets its own Clone() result from the matching entry in the
        /// global settings package, cast with as. Without it, each gets a new
        /// SequencerReportSettings of the matching report type.
        /// </summary>
        public override void InitReport(bool byTemplate)
        {
            base.InitReport(byTemplate);
            switch (TestType)
            {
                // Normal, Quick and O_Voltage all share the Sequencer report settings.
                case SequencerTestTypes.Normal:
                case SequencerTestTypes.Quick:
                case SequencerTestTypes.O_Voltage://Overcurrent Test

                    // The as cast yields null if the clone is not a ReportSettings, and that null
                    // is stored as it is.
                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.SequencerReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.Sequencer);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.SequencerReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.Sequencer);

                    break;
                // Each case from here on pairs one test type with its own entry in the settings
                // package and its own ReportAndSettingTypes value.
                case SequencerTestTypes.CT://CT Test
                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.CTReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.CT);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.CTReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.CT);
                    break;
                case SequencerTestTypes.CB://CB Test
                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.CBReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.CB);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.CBReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.CB);
                    break;
                case SequencerTestTypes.CVT://CVT Test
                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.CVTReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.CVT);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.CVTReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.CVT);
                    break;
                case SequencerTestTypes.TRANS://TRANSF Test
                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.TRANSReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.TRANS);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.TRANSReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.TRANS);
                    break;
                case SequencerTestTypes.RESISTANCE://RESISTANCE Test
                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.RESISTANCEReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.RESISTANCE);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.RESISTANCEReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.RESISTANCE);
                    break;
                case SequencerTestTypes.RTD://RTD Test
                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.RTDReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.RTD);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.RTDReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.RTD);
                    break;
                // Template and Test_Wizard share the TEMPLATE report settings.
                case SequencerTestTypes.TEMPLATE://Template Test
                case SequencerTestTypes.Test_Wizard://Test Wizard
                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.TEMPLATEReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.TEMPLATE);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.TEMPLATEReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.TEMPLATE);
                    break;
                case SequencerTestTypes.FUNCTION:

                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.FUNCTIONReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.FUNCTION);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.FUNCTIONReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.FUNCTION);
                    break;

                case SequencerTestTypes.OC_Quick:

                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.OC_QuickReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.OC_Quick);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.OC_QuickReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.OC_Quick);
                    break;

                // UO_Voltage, the test type served by the assessment methods above, uses its own
                // UO_Voltage report settings.
                case SequencerTestTypes.UO_Voltage:

                    ReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.UO_VoltageReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.UO_Voltage);
                    InternalReportSettings = byTemplate ? (QuareLia.Global.SWS.Settings.ReportSettingsPackage.UO_VoltageReportSettings.Clone() as ReportSettings) : new SequencerReportSettings(ReportAndSettingTypes.UO_Voltage);
                    break;




                // Any test type not listed keeps whatever settings base.InitReport left in place.
                default:
                    break;
            }
        }







    }





}
