/*
 * Holds the parameters for one relay test setup, grouped by the 151, 149 and 127 test groups,
 * along with the chosen test type within each group. The main constructor gives the settings fixed
 * defaults. The copy constructor and Clone build on it, so a copy first receives those defaults
 * and then the source object's values. GetXml writes the settings as flat child elements under one
 * root. LoadXml walks the children of such a root, assigns each known child by its local name, and
 * collects structural and parse problems in ErrorWarnings. The warning list belongs to each
 * instance: copies start with an empty one, GetErrors hands out a copy, and Dispose sets it to
 * null, after which the list-based methods cannot be used.
 */
using QuareLia;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Settings container for one relay test setup across the 151, 149 and 127 test groups. Copy it
    /// with the copy constructor or Clone, and round-trip it through GetXml and LoadXml.
    /// </summary>
    public class ElvotecRelay : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Both constructor paths set this to a new empty list. Because the setter is public, a
        /// caller can swap in another list, and LoadXml, ClearErrors and GetErrors then work on
        /// whichever list is current.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings
        {
            get;set;
        }

        /// <summary>
        /// The test point arrays are public fields with fixed initial contents. GetXml never writes
        /// them and LoadXml never reads them, so they always start from these values.
        /// </summary>
        public double[] TestPoints = new double[] { 0.0, 0.5, 1, 2, 3, 5, 10, 30, 60, 100 };
        /// <summary>
        /// Field initializers run for each new instance, including ones made by the copy
        /// constructor or Clone. Every object therefore gets its own arrays, and changing an
        /// element on one instance is not seen on another.
        /// </summary>
        public double[] InjectedCurrentTestPointsStartANdOperateTime = new double[] { 1.32, 2, 5, 10, 20 };
        /// <summary>
        /// The current and time setting point arrays both hold the same three values, 0, 50 and
        /// 100, but they are separate arrays, so editing one leaves the other as it is.
        /// </summary>
        public double[] CurrentSettingTestPoints = new double[] { 0.0, 50.0, 100.0 };
        public double[] TimeSettingTestPoints = new double[]{ 0.0, 50.0, 100.0};
        /// <summary>
        /// These values run downward from 0.8 to 0.0, the reverse order of the rising start and
        /// operate time points two lines above.
        /// </summary>
        public double[] InjectedCurrentTestPointsResetTime = new double[] { 0.8, 0.4, 0.2, 0.1, 0.0 };

        /// <summary>
        /// The five restraint points rise from 0.2 to 1.1. The control array below holds only two
        /// points, 0.8 and 1.1.
        /// </summary>
        public double[] VoltageResraintTestPoints = new double[] { 0.2, 0.25, 0.625, 1, 1.1 };
        public double[] VoltageControlTestPoints = new double[] { 0.8, 1.1 };

        /// <summary>
        /// The 127 time, voltage setting and reset ratio arrays each start with the same 0, 50, 100
        /// contents, but like all the arrays here each one is a separate instance.
        /// </summary>
        public double[] TimeSettingOverUnderVoltageTestPoints_127 = { 0, 50, 100 };
        public double[] VoltageSettingOverUnderVoltageTestPoints_127 = { 0, 50, 100 };
        /// <summary>
        /// The over-voltage points (1.2, 1.6, 2) and the under-voltage points on the next line
        /// (0.8, 0.4, 0) sit at equal distances above and below 1: 0.2, 0.6 and 1.0 in each
        /// direction.
        /// </summary>
        public double[] InjectVoltageOverVoltageTestPoints_59 = { 1.2, 1.6, 2 };
        public double[] InjectVoltageUnderVoltageTestPoints_27 = { 0.8, 0.4, 0 };
        public double[] ResetRatioTestPoints_127 = { 0, 50, 100 };


        /// <summary>
        /// An int setting that LoadXml reads back with int.Parse. A stored value therefore has to
        /// be a whole number within the int range, or the load stops at this element. The
        /// constructor sets 0.
        /// </summary>
        public int CurveResponseToTimeVaryingValue
        {
            get;
            set;
        }

        /// <summary>
        /// Also int and also parsed with int.Parse on load. Its default is 0.
        /// </summary>
        public int NominalCurrentResponseToTimeVaryingValue
        {
            get; set;
        }

        /// <summary>
        /// G1 and G2 default to 2.0 and 5.0. Both are doubles, so LoadXml reads them through
        /// ParseDouble rather than int.Parse.
        /// </summary>
        public double G1ResponseToTimeVaryingValue
        {
            get;
            set;
        }
        public double G2ResponseToTimeVaryingValue
        {
            get;
            set;
        }
        /// <summary>
        /// One of several ProtectionType_ int selectors, one for each 151 test, all defaulting to
        /// 0. Each is stored, copied and serialised independently, so changing one does not change
        /// the others.
        /// </summary>
        public int ProtectionType_ResponseToTimeVaryingValue_151
        {
            get;
            set;
        }
        /// <summary>
        /// The absolute accuracy for the setting-value test defaults to 0.025, and the relative one
        /// on the next property to 5.0. The reset ratio test has its own pair with the same
        /// defaults, but the two pairs are kept, copied and written separately.
        /// </summary>
        public double Abs_Accuracy_AccuracyOfSettingValue_151
        {
            get;
            set;
        }
        public double Rel_Accuracy_AccuracyOfSettingValue_151
        {
            get;set;
        }
        /// <summary>
        /// The pickup range end defaults to 4.0 and the start, just below, to 1.0. LoadXml assigns
        /// each one independently, and this class does not enforce any order between them.
        /// </summary>
        public double PickupRangeEndAccuracyOfSettingValue
        {
            get; set;
        }
        public double PickupRangeStartAccuracyOfSettingValue
        {
            get;set;
        }
        /// <summary>
        /// Defaults to 1.1, the same value the constructor gives GT_ResetRatioDetermination_151.
        /// </summary>
        public double GT_AccuracyOfSettingValue_151
        {
            get;set;
        }
        public int ProtectionType_AccuracyOfSetting_151
        {
            get;set;
        }
        /// <summary>
        /// Defaults to 0.08, the same as StepTime_ResetRatioDetermination_151.
        /// </summary>
        public double StepTime_AccuracyOfSettingValue_151
        {
            get; set;
        }
        public double IsettingAccuracyOfSettingValue
        {
            get;set;
        }
        public double IsettingResetRatioDetermination
        {
            get;set;
        }
        /// <summary>
        /// The reset ratio test's absolute and relative accuracies default to 0.025 and 5.0. Its
        /// pickup range below defaults to 1.0 through 4.0, matching the setting-value test's
        /// defaults.
        /// </summary>
        public double Abs_Accuracy_ResetRatioDetermination_151
        {
            get;
            set;
        }
        public double Rel_Accuracy_ResetRatioDetermination_151
        {
            get; set;
        }
        public double PickupRangeStartResetRatioDetermination
        {
            get; set;
        }
        public double PickupRangeEndResetRatioDetermination
        {
            get; set;
        }
        /// <summary>
        /// An int read with int.Parse on load. It defaults to 0 and sits alongside the two reset
        /// ratio values below.
        /// </summary>
        public int ResetCharacteristicResetRatioDetermination
        {
            get; set;
        }
        public int ProtectionType_ResetRatioDetermination_151
        {
            get; set;
        }
        public double StepTime_ResetRatioDetermination_151
        {
            get; set;
        }
        public double GT_ResetRatioDetermination_151
        {
            get;set;
        }
        /// <summary>
        /// The instant reset ratio defaults to 95.0, and the disk emulation value further down
        /// defaults to 90.0. Both are doubles read through ParseDouble.
        /// </summary>
        public double ResetRatioInstant_ResetRatioDetermination_151
        {
            get; set;
        }
        /// <summary>
        /// An int trigger selector that defaults to 0. The reset time test has its own,
        /// Trigger_ResetTime_151, which also defaults to 0.
        /// </summary>
        public int Trigger_ResetRatioDetermination_151
        {
            get;set;
        }
        public double ResetRatioDiskEmulation_ResetRatioDetermination_151
        {
            get; set;
        }
        /// <summary>
        /// The operate time range defaults to 0.05 through 3.2, and the operate current range on
        /// the next properties to 0.1 through 4.0. The reset time group repeats the same four
        /// defaults in its own properties.
        /// </summary>
        public double OperateTimeStartStartAndOperateTime
        {
            get;
            set;
        }

        public double OperateTimeEndStartAndOperateTime
        {
            get; set;
        }
        /// <summary>
        /// Here both the property and its XML element use the Currenr spelling, so the element name
        /// matches the property name. The end value below is different: its property is spelled
        /// Current while its element keeps Currenr.
        /// </summary>
        public double OperateCurrenrStartStartAndOperateTime
        {
            get; set;
        }
        public double OperateCurrentEndStartAndOperateTime
        {
            get; set;
        }
        public double TimeSettingStartAndOperateTime
        {
            get; set;
        }
        public int ProtectionType_ResetTime_151
        {
            get;set;
        }
        public int Trigger_ResetTime_151
        {
            get; set;
        }
        /// <summary>
        /// Defaults to 1, while CurveResetTime defaults to 0 and CurveStep1OvershootTime to 1. All
        /// three are ints parsed with int.Parse.
        /// </summary>
        public int CurveStartAndOperateTime
        {
            get;set;
        }
        public double TnomStartAndOperateTime
        {
            get;set;
        }

        public double Isetting
        {
            get; set;
        }
        public double StartTimeStartAndOperateTime
        {
            get; set;
        }
        /// <summary>
        /// The relative and absolute current tolerances default to 5.0 and 0.05, and the time
        /// tolerances below to 5.0 and 0.04. The reset time group's four tolerance properties use
        /// the same defaults.
        /// </summary>
        public double RelativeCurrentTolStartAndOperate
        {
            get; set;
        }
        public double AbsoluteCurrentTolStartAndOperate
        {
            get; set;
        }
        public double RelativeTimeTolStartAndOperate
        {
            get; set;
        }
        public double AbsoluteTimeTolStartAndOperate
        {
            get; set;
        }
        public int ProtectionType_StartAndOperateTime_151
        {
            get; set;
        }
        /// <summary>
        /// Defaults to 0.0, as does TimeSettingStartAndOperateTime.
        /// </summary>
        public double TimeSettingResetTime
        {
            get;set;
        }
        /// <summary>
        /// The reset time ranges default to 0.05 through 3.2 for time and 0.1 through 4.0 for
        /// current. These are the same numbers used for the start and operate time ranges, but held
        /// in separate properties.
        /// </summary>
        public double StartTimeRangeResetTime
        {
            get; set;
        }
        public double EndTimeRangeResetTime
        {
            get; set;
        }
        public double StartCurrentRangeResetTime
        {
            get; set;
        }
        public double EndCurrentRangeResetTime
        {
            get; set;
        }
        public double RelCurrentTolResetTime
        {
            get; set;
        }
        public double AbsCurrentTolResetTime
        {
            get; set;
        }
        public double RelTimeTolResetTime
        {
            get; set;
        }
        public double AbsTimeTolResetTime
        {
            get; set;
        }
        public int CurveResetTime
        {
            get; set;
        }
        /// <summary>
        /// The overshoot settings default to 0.0 for the injection current time and 0.05 for the
        /// time setting. The two int selectors in this group default to 0, and the curve selector
        /// to 1.
        /// </summary>
        public double InjectionCurrentTimeOvershootTime
        {
            get; set;
        }
        public double TimeSetting_OvershootTime_151
        {
            get; set;
        }
        public int NominalCurrentStep1OvershootTime
        {
            get; set;
        }
        public int ProtectionType_OvershootTime_151
        {
            get; set;
        }
        public int CurveStep1OvershootTime
        {
            get; set;
        }
        /// <summary>
        /// The only bool setting in the class. The constructor sets it to true.
        /// </summary>
        public bool Step1OvershootTimechk
        {
            get; set;
        }
        public double TimeSetting
        {
            get; set;
        }
        /// <summary>
        /// The voltage influence defaults are 100.0 for nominal voltage, 1.0 for current setting,
        /// 10.0 for pickup accuracy and 80.0 for the threshold. The int selector VoltageInfluence
        /// defaults to 0.
        /// </summary>
        public double NominalVoltageVoltageInfluence
        {
            get; set;
        }
        public double CurrentSettingVoltageInfluence
        {
            get; set;
        }
        public double AccuracyOfPickupVoltageInfluence
        {
            get; set;
        }
        public int VoltageInfluence
        {
            get; set;
        }
        public double VoltThreshVoltageInfluence
        {
            get; set;
        }
        /// <summary>
        /// The only string setting. GetXml writes it as element text, which LINQ to XML escapes, so
        /// characters such as &lt; and &amp; survive a round trip. A null value is written as an
        /// empty element and comes back from LoadXml as an empty string rather than null.
        /// </summary>
        public String VoltageInfluenceText
        {
            get; set;
        }
        /// <summary>
        /// The 127 setting-value accuracy defaults to 5.0, with a pickup range of 10.0 through
        /// 110.0 and a time range of 0.0 through 20.0 below.
        /// </summary>
        public double AccuracyOfSettingValue_127
        {
            get; set;
        }
        public double StartPickupAccuracyOfsettingValue_127
        {
            get; set;
        }
        public double EndPickupAccuracyOfsettingValue_127
        {
            get; set;
        }
        public double StartTimeAccuracyOfsettingValue_127
        {
            get; set;
        }
        public double EndTimeAccuracyOfsettingValue_127
        {
            get; set;
        }
        /// <summary>
        /// Both voltage settings start at 0.0 and are read back through ParseDouble.
        /// </summary>
        public double Vsetting_27_127
        {
            get; set;
        }
        public double Vsetting_59_127
        {
            get; set;
        }
        /// <summary>
        /// This int selector and the two operation quantity selectors below default to 0. Each is
        /// parsed with int.Parse, so non-integer text ends the load at that element.
        /// </summary>
        public int VoltageProtectionAccuracyOfSettingValue_127
        {
            get; set;
        }
        public int OperationQuantityAccuracyOfSettingValue_59
        {
            get; set;
        }
        public int OperationQuantityAccuracyOfSettingValue_27
        {
            get; set;
        }
        /// <summary>
        /// The 127 reset ratio ranges default to 10.0 through 110.0 for pickup and 1.01 through 3
        /// for reset, with AccuracyOfReset_127 at 5.0.
        /// </summary>
        public double StartPickupRangeResetRatio_127
        {
            get; set;
        }
        public double EndPickupRangeResetRatio_127
        {
            get; set;
        }
        public double StartResetRangeResetRatio_127
        {
            get; set;
        }
        public double EndResetRangeResetRatio_127
        {
            get; set;
        }
        public double ResetRatioSetting_127
        {
            get; set;
        }
        public double AccuracyOfReset_127
        {
            get; set;
        }
        /// <summary>
        /// The three 127 reset time selectors are ints that default to 0.
        /// </summary>
        public int VoltageProtectionResetTime_127
        {
            get; set;
        }
        public int OperationQuantityResetTime_27_127
        {
            get; set;
        }
        public int OperationQuantityResetTime_59_127
        {
            get; set;
        }
        /// <summary>
        /// The 127 start and operate defaults are a start time of 0.05, a pickup range of 10.0
        /// through 110, and a range of 0.0 through 20.0.
        /// </summary>
        public double StartTimeStartAndOperateTime_127
        {
            get; set;
        }
        public double StartPickupRangeStartAndOperateTime_127
        {
            get; set;
        }
        public double EndPickupRangeStartAndOperateTime_127
        {
            get; set;
        }
        public double StartstartAndOperateTime_127
        {
            get; set;
        }
        public double EndStartAndOperateTime_127
        {
            get; set;
        }
        /// <summary>
        /// The 127 trip time tolerances default to 1.0 relative and 0.01 absolute. These differ
        /// from the 151 start and operate time tolerances of 5.0 and 0.04.
        /// </summary>
        public double TripTimeTolerancesStartAndOperteTime_Rel_127
        {
            get; set;
        }
        public double TripTimeTolerancesStartAndOperteTime_Abs_127
        {
            get; set;
        }
        public double TimeSetting_127
        {
            get; set;
        }
        /// <summary>
        /// Neither inject voltage is assigned in the main constructor, so both start at 0.0 as the
        /// language default. The copy constructor, GetXml and LoadXml all handle them.
        /// </summary>
        public double InjectVoltage_59_127
        {
            get; set;
        }
        public double InjectVoltage_27_127
        {
            get; set;
        }
        public int VoltageProtectionStartAndOperateTime_127
        {
            get; set;
        }
        public int OperationQuantityStartAndOperateTime_27_127
        {
            get; set;
        }
        public int OperationQuantityStartAndOperateTime_59_127
        {
            get; set;
        }

        /// <summary>
        /// Defaults to IEC_60255_151. The three group selections below default to
        /// StartAndOperateTime, NoName and AccuracyOfSettingValue_127, and the copy constructor
        /// copies all four.
        /// </summary>
        public RelayTestTypes RelayTestType
        {
            get; set;
        }
        public IEC_60255_151 IEC60255151
        {
            get; set;
        }
        public IEC_60255_149 IEC60255149
        {
            get; set;
        }
        public IEC_60255_127 IEC60255127
        {
            get; set;
        }


        /// <summary>
        /// Set from the constructor argument. Dispose sets this property and HardwareData to null
        /// but leaves GlobalSetting alone.
        /// </summary>
        public XRioDataContainer XRioData
        {
            get;
            set;
        }

        public HardwareConfiguration HardwareData
        {
            get;
            set;
        }

        public GlobalSetting GlobalSetting
        {
            get;
            set;
        }

        public ElvotecRelay(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            // A fresh list for every instance, so no warnings from another object are carried in.
            ErrorWarnings = new List<ErrorWarning>();
            // The three arguments are stored as given, without a null check. The copy constructor
            // passes through whatever the source holds, including null after Dispose.
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;

            // The defaults below follow the tests in turn: response to time-varying value,
            // accuracy of setting value, reset ratio, start and operate time, reset time,
            // overshoot, voltage influence, and then the 127 tests.
            CurveResponseToTimeVaryingValue = 0;
            NominalCurrentResponseToTimeVaryingValue = 0;
            ProtectionType_ResponseToTimeVaryingValue_151 = 0;
            G1ResponseToTimeVaryingValue = 2.0;
            G2ResponseToTimeVaryingValue = 5.0;
            Abs_Accuracy_AccuracyOfSettingValue_151 = 0.025;
            Rel_Accuracy_AccuracyOfSettingValue_151 = 5.0;
            PickupRangeEndAccuracyOfSettingValue = 4.0;
            PickupRangeStartAccuracyOfSettingValue = 1.0;
            GT_AccuracyOfSettingValue_151 = 1.1;
            ProtectionType_AccuracyOfSetting_151 = 0;
            StepTime_AccuracyOfSettingValue_151 = 0.08;
            Rel_Accuracy_ResetRatioDetermination_151 = 5.0;
            Abs_Accuracy_ResetRatioDetermination_151 = 0.025;
            PickupRangeStartResetRatioDetermination = 1.0;
            PickupRangeEndResetRatioDetermination = 4.0;
            ResetCharacteristicResetRatioDetermination = 0;
            StepTime_ResetRatioDetermination_151 = 0.08;
            ResetRatioInstant_ResetRatioDetermination_151 = 95.0;
            ResetRatioDiskEmulation_ResetRatioDetermination_151 = 90.0;
            ProtectionType_ResetRatioDetermination_151 = 0;
            GT_ResetRatioDetermination_151 = 1.1;
            Trigger_ResetRatioDetermination_151 = 0;
            ProtectionType_StartAndOperateTime_151 = 0;
            // The start and operate ranges are 0.05 through 3.2 for time and 0.1 through 4.0 for
            // current. The tolerances follow a few lines down.
            OperateTimeStartStartAndOperateTime = 0.05;
            OperateTimeEndStartAndOperateTime = 3.2;
            OperateCurrenrStartStartAndOperateTime = 0.1;
            OperateCurrentEndStartAndOperateTime = 4.0;
            CurveStartAndOperateTime = 1;
            StartTimeStartAndOperateTime = 0.04;
            RelativeCurrentTolStartAndOperate = 5.0;
            AbsoluteCurrentTolStartAndOperate = 0.05;
            RelativeTimeTolStartAndOperate = 5.0;
            AbsoluteTimeTolStartAndOperate = 0.04;
            Trigger_ResetTime_151 = 0;
            // Both time settings start at 0.0, and the reset time ranges and tolerances after them
            // mirror the start and operate defaults.
            TimeSettingResetTime = 0.0;
            TimeSettingStartAndOperateTime = 0.0;
            StartTimeRangeResetTime = 0.05;
            EndTimeRangeResetTime = 3.2;
            StartCurrentRangeResetTime = 0.1;
            EndCurrentRangeResetTime = 4.0;
            RelCurrentTolResetTime = 5.0;
            AbsCurrentTolResetTime = 0.05;
            RelTimeTolResetTime = 5.0;
            AbsTimeTolResetTime = 0.04;
            CurveResetTime = 0;
            ProtectionType_ResetTime_151 = 0;
            InjectionCurrentTimeOvershootTime = 0.0;
            NominalCurrentStep1OvershootTime = 0;
            ProtectionType_OvershootTime_151 = 0;
            CurveStep1OvershootTime = 1;
            TimeSetting_OvershootTime_151 = 0.05;
            Step1OvershootTimechk = true;
            // The voltage influence group, including the string default held by
            // VoltageInfluenceText.
            NominalVoltageVoltageInfluence = 100.0;
            CurrentSettingVoltageInfluence = 1.0;
            VoltageInfluence = 0;
            AccuracyOfPickupVoltageInfluence = 10.0;
            VoltThreshVoltageInfluence = 80.0;
            VoltageInfluenceText = "Voltage Restraint";
            // The 127 accuracy-of-setting defaults, followed by its int selectors, which all start
            // at 0.
            AccuracyOfSettingValue_127 = 5.0;
            StartPickupAccuracyOfsettingValue_127 = 10.0;
            EndPickupAccuracyOfsettingValue_127 = 110.0;
            StartTimeAccuracyOfsettingValue_127 = 0.0;
            EndTimeAccuracyOfsettingValue_127 = 20.0;
            VoltageProtectionAccuracyOfSettingValue_127 = 0;
            OperationQuantityAccuracyOfSettingValue_59 = 0;
            OperationQuantityAccuracyOfSettingValue_27 = 0;
            Vsetting_27_127 = 0.0;
            Vsetting_59_127 = 0.0;
            TimeSetting_127 = 0.0;
            VoltageProtectionResetTime_127 = 0;
            OperationQuantityResetTime_27_127 = 0;
            OperationQuantityResetTime_59_127 = 0;
            // For the 127 reset ratio ranges, the pickup range spans 10.0 through 110.0 and the
            // reset range 1.01 through 3.
            StartPickupRangeResetRatio_127 = 10.0;
            EndPickupRangeResetRatio_127 = 110.0;
            StartResetRangeResetRatio_127 = 1.01;
            EndResetRangeResetRatio_127 = 3;
            AccuracyOfReset_127 = 5.0;
            StartTimeStartAndOperateTime_127 = 0.05;
            StartPickupRangeStartAndOperateTime_127 = 10.0;
            EndPickupRangeStartAndOperateTime_127 = 110;
            StartstartAndOperateTime_127 = 0.0;
            EndStartAndOperateTime_127 = 20.0;
            TripTimeTolerancesStartAndOperteTime_Rel_127 = 1.0;
            TripTimeTolerancesStartAndOperteTime_Abs_127 = 0.01;
            VoltageProtectionStartAndOperateTime_127 = 0;
            OperationQuantityStartAndOperateTime_27_127 = 0;
            OperationQuantityStartAndOperateTime_59_127 = 0;

            // The four test selections are set last. None of the defaults above depends on them.
            RelayTestType = RelayTestTypes.IEC_60255_151;
            IEC60255151 = IEC_60255_151.StartAndOperateTime;
            IEC60255149 = IEC_60255_149.NoName;
            IEC60255127 = IEC_60255_127.AccuracyOfSettingValue_127;

        }
        /// <summary>
        /// Copy constructor. It chains to the main constructor so that every default is set first
        /// and ErrorWarnings starts as a new empty list. The listed values are then overwritten
        /// from other.
        /// </summary>
        public ElvotecRelay(ElvotecRelay other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            // A null other throws NullReferenceException while the : this(...) arguments are
            // evaluated, before the main constructor runs. These assignments run after that
            // constructor, so any property not listed here keeps its constructor default instead
            // of taking other's value.
            CurveResponseToTimeVaryingValue = other.CurveResponseToTimeVaryingValue;
            NominalCurrentResponseToTimeVaryingValue = other.NominalCurrentResponseToTimeVaryingValue;
            G1ResponseToTimeVaryingValue = other.G1ResponseToTimeVaryingValue;
            G2ResponseToTimeVaryingValue = other.G2ResponseToTimeVaryingValue;
            ProtectionType_ResponseToTimeVaryingValue_151 = other.ProtectionType_ResponseToTimeVaryingValue_151;
            Abs_Accuracy_AccuracyOfSettingValue_151 = other.Abs_Accuracy_AccuracyOfSettingValue_151;
            Rel_Accuracy_AccuracyOfSettingValue_151 = other.Rel_Accuracy_AccuracyOfSettingValue_151;
            PickupRangeStartAccuracyOfSettingValue = other.PickupRangeStartAccuracyOfSettingValue;
            PickupRangeEndAccuracyOfSettingValue = other.PickupRangeEndAccuracyOfSettingValue;
            GT_AccuracyOfSettingValue_151 = other.GT_AccuracyOfSettingValue_151;
            ProtectionType_AccuracyOfSetting_151 = other.ProtectionType_AccuracyOfSetting_151;
            StepTime_AccuracyOfSettingValue_151 = other.StepTime_AccuracyOfSettingValue_151;
            Abs_Accuracy_ResetRatioDetermination_151 = other.Abs_Accuracy_ResetRatioDetermination_151;
            Rel_Accuracy_ResetRatioDetermination_151 = other.Rel_Accuracy_ResetRatioDetermination_151;
            PickupRangeStartResetRatioDetermination = other.PickupRangeStartResetRatioDetermination;
            PickupRangeEndResetRatioDetermination = other.PickupRangeEndResetRatioDetermination;
            ResetCharacteristicResetRatioDetermination = other.ResetCharacteristicResetRatioDetermination;
            StepTime_ResetRatioDetermination_151 = other.StepTime_ResetRatioDetermination_151;
            ResetRatioInstant_ResetRatioDetermination_151 = other.ResetRatioInstant_ResetRatioDetermination_151;
            ResetRatioDiskEmulation_ResetRatioDetermination_151 = other.ResetRatioDiskEmulation_ResetRatioDetermination_151;
            ProtectionType_ResetRatioDetermination_151 = other.ProtectionType_ResetRatioDetermination_151;
            GT_ResetRatioDetermination_151 = other.GT_ResetRatioDetermination_151;
            Trigger_ResetRatioDetermination_151 = other.Trigger_ResetRatioDetermination_151;
            ProtectionType_StartAndOperateTime_151 = other.ProtectionType_StartAndOperateTime_151;
            // The operate time and current ranges are copied one by one. Nothing here re-checks
            // that start is below end.
            OperateTimeStartStartAndOperateTime = other.OperateTimeStartStartAndOperateTime;
            OperateTimeEndStartAndOperateTime = other.OperateTimeEndStartAndOperateTime;
            OperateCurrenrStartStartAndOperateTime = other.OperateCurrenrStartStartAndOperateTime;
            OperateCurrentEndStartAndOperateTime = other.OperateCurrentEndStartAndOperateTime;
            CurveStartAndOperateTime = other.CurveStartAndOperateTime;
            StartTimeStartAndOperateTime = other.StartTimeStartAndOperateTime;
            RelativeCurrentTolStartAndOperate = other.RelativeCurrentTolStartAndOperate;
            AbsoluteCurrentTolStartAndOperate = other.AbsoluteCurrentTolStartAndOperate;
            RelativeTimeTolStartAndOperate = other.RelativeTimeTolStartAndOperate;
            AbsoluteTimeTolStartAndOperate = other.AbsoluteTimeTolStartAndOperate;
            TimeSettingResetTime = other.TimeSettingResetTime;
            TimeSettingStartAndOperateTime = other.TimeSettingStartAndOperateTime;
            StartTimeRangeResetTime = other.StartTimeRangeResetTime;
            EndTimeRangeResetTime = other.EndTimeRangeResetTime;
            StartCurrentRangeResetTime = other.StartCurrentRangeResetTime;
            EndCurrentRangeResetTime = other.EndCurrentRangeResetTime;
            RelCurrentTolResetTime = other.RelCurrentTolResetTime;
            AbsCurrentTolResetTime = other.AbsCurrentTolResetTime;
            RelTimeTolResetTime = other.RelTimeTolResetTime;
            AbsTimeTolResetTime = other.AbsTimeTolResetTime;
            CurveResetTime = other.CurveResetTime;
            ProtectionType_ResetTime_151 = other.ProtectionType_ResetTime_151;
            Trigger_ResetTime_151 = other.Trigger_ResetTime_151;
            InjectionCurrentTimeOvershootTime = other.InjectionCurrentTimeOvershootTime;
            CurveStep1OvershootTime = other.CurveStep1OvershootTime;
            NominalCurrentStep1OvershootTime = other.NominalCurrentStep1OvershootTime;
            TimeSetting_OvershootTime_151 = other.TimeSetting_OvershootTime_151;
            ProtectionType_OvershootTime_151 = other.ProtectionType_OvershootTime_151;
            NominalVoltageVoltageInfluence = other.NominalVoltageVoltageInfluence;
            CurrentSettingVoltageInfluence = other.CurrentSettingVoltageInfluence;
            VoltageInfluence = other.VoltageInfluence;
            AccuracyOfPickupVoltageInfluence = other.AccuracyOfPickupVoltageInfluence;
            VoltThreshVoltageInfluence = other.VoltThreshVoltageInfluence;
            AccuracyOfSettingValue_127 = other.AccuracyOfSettingValue_127;
            StartPickupAccuracyOfsettingValue_127 = other.StartPickupAccuracyOfsettingValue_127;
            EndPickupAccuracyOfsettingValue_127 = other.EndPickupAccuracyOfsettingValue_127;
            VoltageProtectionAccuracyOfSettingValue_127 = other.VoltageProtectionAccuracyOfSettingValue_127;
            OperationQuantityAccuracyOfSettingValue_59 = other.OperationQuantityAccuracyOfSettingValue_59;
            OperationQuantityAccuracyOfSettingValue_27 = other.OperationQuantityAccuracyOfSettingValue_27;
            StartTimeAccuracyOfsettingValue_127 = other.StartTimeAccuracyOfsettingValue_127;
            EndTimeAccuracyOfsettingValue_127 = other.EndTimeAccuracyOfsettingValue_127;
            Vsetting_27_127 = other.Vsetting_27_127;
            Vsetting_59_127 = other.Vsetting_59_127;
            TimeSetting_127 = other.TimeSetting_127;
            VoltageProtectionResetTime_127 = other.VoltageProtectionResetTime_127;
            OperationQuantityResetTime_27_127 = other.OperationQuantityResetTime_27_127;
            OperationQuantityResetTime_59_127 = other.OperationQuantityResetTime_59_127;
            StartPickupRangeResetRatio_127 = other.StartPickupRangeResetRatio_127;
            EndPickupRangeResetRatio_127 = other.EndPickupRangeResetRatio_127;
            StartResetRangeResetRatio_127 = other.StartResetRangeResetRatio_127;
            EndResetRangeResetRatio_127 = other.EndResetRangeResetRatio_127;
            AccuracyOfReset_127 = other.AccuracyOfReset_127;
            StartTimeStartAndOperateTime_127 = other.StartTimeStartAndOperateTime_127;
            StartPickupRangeStartAndOperateTime_127 = other.StartPickupRangeStartAndOperateTime_127;
            EndPickupRangeStartAndOperateTime_127 = other.EndPickupRangeStartAndOperateTime_127;
            StartstartAndOperateTime_127 = other.StartstartAndOperateTime_127;
            EndStartAndOperateTime_127 = other.EndStartAndOperateTime_127;
            TripTimeTolerancesStartAndOperteTime_Rel_127 = other.TripTimeTolerancesStartAndOperteTime_Rel_127;
            TripTimeTolerancesStartAndOperteTime_Abs_127 = other.TripTimeTolerancesStartAndOperteTime_Abs_127;
            VoltageProtectionStartAndOperateTime_127 = other.VoltageProtectionStartAndOperateTime_127;
            OperationQuantityStartAndOperateTime_27_127 = other.OperationQuantityStartAndOperateTime_27_127;
            OperationQuantityStartAndOperateTime_59_127 = other.OperationQuantityStartAndOperateTime_59_127;
            // The inject voltages have no constructor default, so they hold 0.0 until these two
            // lines give them other's values.
            InjectVoltage_27_127 = other.InjectVoltage_27_127;
            InjectVoltage_59_127 = other.InjectVoltage_59_127;
            // The test type selections are copied last, after all numeric settings.
            RelayTestType = other.RelayTestType;
            IEC60255151 = other.IEC60255151;
            IEC60255149 = other.IEC60255149;
            IEC60255127 = other.IEC60255127;
        }


        /// <summary>
        /// Returns a new ElvotecRelay built by the copy constructor. The result has its own empty
        /// ErrorWarnings list.
        /// </summary>
        public object Clone()
        {
            // ICloneable requires an object return type, so callers cast the result back to
            // ElvotecRelay.
            return new ElvotecRelay(this);
        }

        /// <summary>
        /// Builds one child element per setting under a "ElvotecRelay" root. Element names must
        /// match the case labels in LoadXml, or the value is reported as an unknown element on
        /// reload and keeps its default. forReport does not change the output.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // The root name equals the source string that LoadXml compares against, so a root
            // built here passes LoadXml's root check. GetXml does not use ErrorWarnings, so it
            // still works after Dispose.
            XElement xMainElement = new XElement("ElvotecRelay");

            // LINQ to XML writes double and int values in invariant form, for example 0.025 and
            // never 0,025, whatever the current culture.
            xMainElement.Add(new XElement("CurveResponseToTimeVaryingValue", CurveResponseToTimeVaryingValue));
            // Int settings are written as plain integers such as 0 or 1, which is the form
            // LoadXml's int.Parse calls accept.
            xMainElement.Add(new XElement("NominalCurrentResponseToTimeVaryingValue", NominalCurrentResponseToTimeVaryingValue));
            // Doubles are written in their shortest round-trip form. G1's default of 2.0, for
            // example, appears as the text 2.
            xMainElement.Add(new XElement("G1ResponseToTimeVaryingValue", G1ResponseToTimeVaryingValue));
            xMainElement.Add(new XElement("G2ResponseToTimeVaryingValue", G2ResponseToTimeVaryingValue));
            xMainElement.Add(new XElement("ProtectionType_ResponseToTimeVaryingValue_151", ProtectionType_ResponseToTimeVaryingValue_151));
            xMainElement.Add(new XElement("Abs_Accuracy_AccuracyOfSettingValue_151", Abs_Accuracy_AccuracyOfSettingValue_151));
            xMainElement.Add(new XElement("Rel_Accuracy_AccuracyOfSettingValue_151", Rel_Accuracy_AccuracyOfSettingValue_151));
            xMainElement.Add(new XElement("PickupRangeEndAccuracyOfSettingValue", PickupRangeEndAccuracyOfSettingValue));
            xMainElement.Add(new XElement("PickupRangeStartAccuracyOfSettingValue", PickupRangeStartAccuracyOfSettingValue));
            // The element order here differs from the property order in places. LoadXml matches
            // elements by name, so the order carries no meaning.
            xMainElement.Add(new XElement("ProtectionType_AccuracyOfSetting_151", ProtectionType_AccuracyOfSetting_151));
            xMainElement.Add(new XElement("GT_AccuracyOfSettingValue_151", GT_AccuracyOfSettingValue_151));
            xMainElement.Add(new XElement("StepTime_AccuracyOfSettingValue_151", StepTime_AccuracyOfSettingValue_151));
            xMainElement.Add(new XElement("Abs_Accuracy_ResetRatioDetermination_151", Abs_Accuracy_ResetRatioDetermination_151));
            xMainElement.Add(new XElement("Rel_Accuracy_ResetRatioDetermination_151", Rel_Accuracy_ResetRatioDetermination_151));
            xMainElement.Add(new XElement("PickupRangeStartResetRatioDetermination", PickupRangeStartResetRatioDetermination));
            xMainElement.Add(new XElement("PickupRangeEndResetRatioDetermination", PickupRangeEndResetRatioDetermination));
            xMainElement.Add(new XElement("ResetCharacteristicResetRatioDetermination", ResetCharacteristicResetRatioDetermination));
            xMainElement.Add(new XElement("StepTime_ResetRatioDetermination_151", StepTime_ResetRatioDetermination_151));
            xMainElement.Add(new XElement("ResetRatioInstant_ResetRatioDetermination_151", ResetRatioInstant_ResetRatioDetermination_151));
            xMainElement.Add(new XElement("ResetRatioDiskEmulation_ResetRatioDetermination_151", ResetRatioDiskEmulation_ResetRatioDetermination_151));
            xMainElement.Add(new XElement("ProtectionType_ResetRatioDetermination_151", ProtectionType_ResetRatioDetermination_151));
            xMainElement.Add(new XElement("GT_ResetRatioDetermination_151", GT_ResetRatioDetermination_151));
            xMainElement.Add(new XElement("Trigger_ResetRatioDetermination_151", Trigger_ResetRatioDetermination_151));
            xMainElement.Add(new XElement("ProtectionType_StartAndOperateTime_151", ProtectionType_StartAndOperateTime_151));
            xMainElement.Add(new XElement("OperateTimeStartStartAndOperateTime", OperateTimeStartStartAndOperateTime));
            xMainElement.Add(new XElement("OperateTimeEndStartAndOperateTime", OperateTimeEndStartAndOperateTime));
            xMainElement.Add(new XElement("OperateCurrenrStartStartAndOperateTime", OperateCurrenrStartStartAndOperateTime));
            // The element name here is spelled differently from the property name. LoadXml matches
            // this exact spelling, so both places must change together.
            xMainElement.Add(new XElement("OperateCurrenrEndStartAndOperateTime", OperateCurrentEndStartAndOperateTime));
            xMainElement.Add(new XElement("CurveStartAndOperateTime", CurveStartAndOperateTime));
            xMainElement.Add(new XElement("RelativeCurrentTolStartAndOperate", RelativeCurrentTolStartAndOperate));
            xMainElement.Add(new XElement("AbsoluteCurrentTolStartAndOperate", AbsoluteCurrentTolStartAndOperate));
            xMainElement.Add(new XElement("RelativeTimeTolStartAndOperate", RelativeTimeTolStartAndOperate));
            xMainElement.Add(new XElement("AbsoluteTimeTolStartAndOperate", AbsoluteTimeTolStartAndOperate));
            xMainElement.Add(new XElement("StartTimeStartAndOperateTime", StartTimeStartAndOperateTime));
            // Each time setting gets its own element, so the reset time and start and operate
            // values reload independently.
            xMainElement.Add(new XElement("TimeSettingResetTime", TimeSettingResetTime));
            xMainElement.Add(new XElement("TimeSettingStartAndOperateTime", TimeSettingStartAndOperateTime));
            xMainElement.Add(new XElement("ProtectionType_ResetTime_151", ProtectionType_ResetTime_151));
            xMainElement.Add(new XElement("Trigger_ResetTime_151", Trigger_ResetTime_151));
            xMainElement.Add(new XElement("StartTimeRangeResetTime", StartTimeRangeResetTime));
            xMainElement.Add(new XElement("EndTimeRangeResetTime", EndTimeRangeResetTime));
            xMainElement.Add(new XElement("StartCurrentRangeResetTime", StartCurrentRangeResetTime));
            xMainElement.Add(new XElement("EndCurrentRangeResetTime", EndCurrentRangeResetTime));
            xMainElement.Add(new XElement("RelCurrentTolResetTime", RelCurrentTolResetTime));
            xMainElement.Add(new XElement("AbsCurrentTolResetTime", AbsCurrentTolResetTime));
            xMainElement.Add(new XElement("RelTimeTolResetTime", RelTimeTolResetTime));
            xMainElement.Add(new XElement("AbsTimeTolResetTime", AbsTimeTolResetTime));
            xMainElement.Add(new XElement("CurveResetTime", CurveResetTime));
            xMainElement.Add(new XElement("InjectionCurrentTimeOvershootTime", InjectionCurrentTimeOvershootTime));
            xMainElement.Add(new XElement("CurveStep1OvershootTime", CurveStep1OvershootTime));
            xMainElement.Add(new XElement("ProtectionType_OvershootTime_151", ProtectionType_OvershootTime_151));
            xMainElement.Add(new XElement("NominalCurrentStep1OvershootTime", NominalCurrentStep1OvershootTime));
            xMainElement.Add(new XElement("TimeSetting_OvershootTime_151", TimeSetting_OvershootTime_151));
            // The voltage influence group, including its text element. That element is read back
            // as raw text rather than parsed.
            xMainElement.Add(new XElement("NominalVoltageVoltageInfluence", NominalVoltageVoltageInfluence));
            xMainElement.Add(new XElement("CurrentSettingVoltageInfluence", CurrentSettingVoltageInfluence));
            xMainElement.Add(new XElement("VoltageInfluence", VoltageInfluence));
            xMainElement.Add(new XElement("AccuracyOfPickupVoltageInfluence", AccuracyOfPickupVoltageInfluence));
            xMainElement.Add(new XElement("VoltageInfluenceText", VoltageInfluenceText));
            xMainElement.Add(new XElement("VoltThreshVoltageInfluence", VoltThreshVoltageInfluence));
            xMainElement.Add(new XElement("AccuracyOfSettingValue_127", AccuracyOfSettingValue_127));
            // This element name and the next are shorter than the property names. LoadXml reads
            // them under the same short names.
            xMainElement.Add(new XElement("StartPickupAccuracy_127", StartPickupAccuracyOfsettingValue_127));
            xMainElement.Add(new XElement("EndPickupAccuracy_127", EndPickupAccuracyOfsettingValue_127));
            xMainElement.Add(new XElement("StartTimeAccuracyOfsettingValue_127", StartTimeAccuracyOfsettingValue_127));
            xMainElement.Add(new XElement("EndTimeAccuracyOfsettingValue_127", EndTimeAccuracyOfsettingValue_127));
            // The 127 int selectors are written as integers and read back with int.Parse. A
            // hand-edited value such as 1.0 would stop the load there.
            xMainElement.Add(new XElement("VoltageProtectionAccuracyOfSettingValue_127", VoltageProtectionAccuracyOfSettingValue_127));
            xMainElement.Add(new XElement("OperationQuantityAccuracyOfSettingValue_59", OperationQuantityAccuracyOfSettingValue_59));
            xMainElement.Add(new XElement("OperationQuantityAccuracyOfSettingValue_27", OperationQuantityAccuracyOfSettingValue_27));
            xMainElement.Add(new XElement("Vsetting_27_127", Vsetting_27_127));
            xMainElement.Add(new XElement("Vsetting_59_127", Vsetting_59_127));
            xMainElement.Add(new XElement("TimeSetting_127", TimeSetting_127));
            xMainElement.Add(new XElement("VoltageProtectionResetTime_127", VoltageProtectionResetTime_127));
            xMainElement.Add(new XElement("OperationQuantityResetTime_27_127", OperationQuantityResetTime_27_127));
            xMainElement.Add(new XElement("OperationQuantityResetTime_59_127", OperationQuantityResetTime_59_127));
            xMainElement.Add(new XElement("StartPickupRangeResetRatio_127", StartPickupRangeResetRatio_127));
            xMainElement.Add(new XElement("EndPickupRangeResetRatio_127", EndPickupRangeResetRatio_127));
            xMainElement.Add(new XElement("StartResetRangeResetRatio_127", StartResetRangeResetRatio_127));
            xMainElement.Add(new XElement("EndResetRangeResetRatio_127", EndResetRangeResetRatio_127));
            xMainElement.Add(new XElement("AccuracyOfReset_127", AccuracyOfReset_127));
            xMainElement.Add(new XElement("StartTimeStartAndOperateTime_127", StartTimeStartAndOperateTime_127));
            xMainElement.Add(new XElement("StartPickupRangeStartAndOperateTime_127", StartPickupRangeStartAndOperateTime_127));
            xMainElement.Add(new XElement("EndPickupRangeStartAndOperateTime_127", EndPickupRangeStartAndOperateTime_127));
            xMainElement.Add(new XElement("StartstartAndOperateTime_127", StartstartAndOperateTime_127));
            xMainElement.Add(new XElement("EndStartAndOperateTime_127", EndStartAndOperateTime_127));
            xMainElement.Add(new XElement("TripTimeTolerancesStartAndOperteTime_Rel_127", TripTimeTolerancesStartAndOperteTime_Rel_127));
            xMainElement.Add(new XElement("TripTimeTolerancesStartAndOperteTime_Abs_127", TripTimeTolerancesStartAndOperteTime_Abs_127));
            xMainElement.Add(new XElement("VoltageProtectionStartAndOperateTime_127", VoltageProtectionStartAndOperateTime_127));
            xMainElement.Add(new XElement("OperationQuantityStartAndOperateTime_27_127", OperationQuantityStartAndOperateTime_27_127));
            xMainElement.Add(new XElement("OperationQuantityStartAndOperateTime_59_127", OperationQuantityStartAndOperateTime_59_127));
            // The inject voltages are the last two elements. Because LoadXml ignores order,
            // nothing depends on their position.
            xMainElement.Add(new XElement("InjectVoltage_27_127", InjectVoltage_27_127));
            xMainElement.Add(new XElement("InjectVoltage_59_127", InjectVoltage_59_127));

            // A new element tree is built on every call, so changing the returned tree does not
            // affect this object.
            return xMainElement;
        }

        /// <summary>
        /// Reads settings from a "ElvotecRelay" element. Problems go into ErrorWarnings as
        /// warnings instead of being thrown. Any setting that is absent from the XML keeps its
        /// current value.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // Used as the source in every ParseDouble and ErrorWarning call, and also as the
            // required root name. Comparing an XName with this string means the root must be named
            // ElvotecRelay with no namespace.
            string source = "ElvotecRelay";

            // Every exception, including ones raised partway through the loop, ends in a single
            // "Invalid element" warning. Settings assigned before the failure stay assigned, and
            // the rest are skipped.
            try
            {
                // A null xElement throws when Name is read here. The catch below handles that case
                // and reports empty name and path strings.
                if (xElement.Name == source)
                {
                    // Each child node is cast to XElement. A text or comment node among the
                    // children makes the cast throw, which stops the whole load through the catch.
                    for (XElement xNode = (XElement)xElement.FirstNode; xNode != null; xNode = (XElement)xNode.NextNode)
                    {
                        // LocalName drops any namespace, so a child in a namespace still matches a
                        // case here even though the root must not have one. Matching is
                        // case-sensitive, so a child named curveResetTime is reported as unknown.
                        string name = xNode.Name.LocalName;
                        // Each matched case ends in continue, which skips the unknown-element
                        // warning after the switch. Only names with no case reach that warning.
                        switch (name)
                        {
                            case "CurveResponseToTimeVaryingValue":
                                // int.Parse throws on empty or non-numeric text, or on a value
                                // outside the int range. That aborts the rest of the load, unlike
                                // the ParseDouble calls, which pass source and ErrorWarnings along
                                // for their own reporting.
                                CurveResponseToTimeVaryingValue = int.Parse(xNode.Value);
                                continue;

                            // For example, int.Parse accepts surrounding white space, so a value
                            // of " 3 " sets 3. A value of 3.0 or 1,000 throws and ends the load at
                            // this element.
                            case "NominalCurrentResponseToTimeVaryingValue": 
                                NominalCurrentResponseToTimeVaryingValue = int.Parse(xNode.Value);
                                continue;
                            case "G1ResponseToTimeVaryingValue": 
                                // If the same element appears twice, the assignment runs twice and
                                // the later value wins. With two G1 elements holding 1 and 4, G1
                                // ends as 4.
                                G1ResponseToTimeVaryingValue = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "G2ResponseToTimeVaryingValue":
                                G2ResponseToTimeVaryingValue = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "ProtectionType_ResponseToTimeVaryingValue_151":
                                // For example, if this element holds x while G1 and G2 came
                                // earlier in the XML, G1 and G2 keep their loaded values and every
                                // element after this one keeps its previous value.
                                ProtectionType_ResponseToTimeVaryingValue_151 = int.Parse(xNode.Value);
                                continue;
                            case "Abs_Accuracy_AccuracyOfSettingValue_151":
                                Abs_Accuracy_AccuracyOfSettingValue_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "Rel_Accuracy_AccuracyOfSettingValue_151":
                                Rel_Accuracy_AccuracyOfSettingValue_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "PickupRangeEndAccuracyOfSettingValue":
                                PickupRangeEndAccuracyOfSettingValue = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "PickupRangeStartAccuracyOfSettingValue":
                                PickupRangeStartAccuracyOfSettingValue = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "GT_AccuracyOfSettingValue_151":
                                GT_AccuracyOfSettingValue_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "StepTime_AccuracyOfSettingValue_151":
                                StepTime_AccuracyOfSettingValue_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "ProtectionType_AccuracyOfSetting_151":
                                // Another int.Parse case. The one warning the catch adds does not
                                // say that this element was the cause.
                                ProtectionType_AccuracyOfSetting_151 = int.Parse(xNode.Value);
                                continue;
                            case "Abs_Accuracy_ResetRatioDetermination_151":
                                Abs_Accuracy_ResetRatioDetermination_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "Rel_Accuracy_ResetRatioDetermination_151":
                                Rel_Accuracy_ResetRatioDetermination_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "PickupRangeStartResetRatioDetermination":
                                PickupRangeStartResetRatioDetermination = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "PickupRangeEndResetRatioDetermination":
                                PickupRangeEndResetRatioDetermination = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "ResetCharacteristicResetRatioDetermination":
                                // An int parse in the middle of the reset ratio cases. A bad value
                                // here leaves the reset ratio doubles that come later in the XML
                                // unread.
                                ResetCharacteristicResetRatioDetermination = int.Parse(xNode.Value);
                                continue;
                            case "StepTime_ResetRatioDetermination_151":
                                StepTime_ResetRatioDetermination_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "ResetRatioInstant_ResetRatioDetermination_151":
                                ResetRatioInstant_ResetRatioDetermination_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "ResetRatioDiskEmulation_ResetRatioDetermination_151":
                                ResetRatioDiskEmulation_ResetRatioDetermination_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "ProtectionType_ResetRatioDetermination_151":
                                ProtectionType_ResetRatioDetermination_151 = int.Parse(xNode.Value);
                                continue;
                            case "GT_ResetRatioDetermination_151":
                                GT_ResetRatioDetermination_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "Trigger_ResetRatioDetermination_151":
                                Trigger_ResetRatioDetermination_151 = int.Parse(xNode.Value);
                                continue;
                            case "ProtectionType_StartAndOperateTime_151":
                                ProtectionType_StartAndOperateTime_151 =int.Parse( xNode.Value);
                                continue;
                            case "OperateTimeStartStartAndOperateTime":
                                OperateTimeStartStartAndOperateTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "OperateTimeEndStartAndOperateTime":
                                OperateTimeEndStartAndOperateTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "OperateCurrenrStartStartAndOperateTime":
                                OperateCurrenrStartStartAndOperateTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            // This case matches the Currenr spelling that GetXml writes. An
                            // element spelled with Current would fall through to the
                            // unknown-element warning, and the property would keep its value.
                            case "OperateCurrenrEndStartAndOperateTime":
                                OperateCurrentEndStartAndOperateTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "CurveStartAndOperateTime":
                                CurveStartAndOperateTime = int.Parse(xNode.Value);
                                continue;
                            case "RelativeCurrentTolStartAndOperate":
                                RelativeCurrentTolStartAndOperate = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "AbsoluteCurrentTolStartAndOperate":
                                AbsoluteCurrentTolStartAndOperate = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "RelativeTimeTolStartAndOperate":
                                RelativeTimeTolStartAndOperate = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "AbsoluteTimeTolStartAndOperate":
                                AbsoluteTimeTolStartAndOperate = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "StartTimeStartAndOperateTime":
                                StartTimeStartAndOperateTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "TimeSettingResetTime":
                                // The two time settings are read by separate cases, so an XML that
                                // holds only one of them leaves the other as it was.
                                TimeSettingResetTime= xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "TimeSettingStartAndOperateTime":
                                TimeSettingStartAndOperateTime= xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "ProtectionType_ResetTime_151":
                                ProtectionType_ResetTime_151 = int.Parse(xNode.Value);
                                continue;
                            case "Trigger_ResetTime_151":
                                Trigger_ResetTime_151 = int.Parse(xNode.Value);
                                continue;
                            case "StartTimeRangeResetTime":
                                StartTimeRangeResetTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "EndTimeRangeResetTime":
                                EndTimeRangeResetTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "StartCurrentRangeResetTime":
                                StartCurrentRangeResetTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "EndCurrentRangeResetTime":
                                EndCurrentRangeResetTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "RelCurrentTolResetTime":
                                RelCurrentTolResetTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "AbsCurrentTolResetTime":
                                AbsCurrentTolResetTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "RelTimeTolResetTime":
                                RelTimeTolResetTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "AbsTimeTolResetTime":
                                AbsTimeTolResetTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "CurveResetTime":
                                // Curve selectors are ints, so a curve value written as 1.0 stops
                                // the load rather than being rounded.
                                CurveResetTime = int.Parse(xNode.Value);
                                continue;
                            case "InjectionCurrentTimeOvershootTime":
                                InjectionCurrentTimeOvershootTime = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "CurveStep1OvershootTime":
                                CurveStep1OvershootTime = int.Parse(xNode.Value);
                                continue;
                            case "ProtectionType_OvershootTime_151":
                                ProtectionType_OvershootTime_151 = int.Parse(xNode.Value);
                                continue;
                            case "NominalCurrentStep1OvershootTime":
                                NominalCurrentStep1OvershootTime = int.Parse(xNode.Value);
                                continue;
                            case "TimeSetting_OvershootTime_151":
                                TimeSetting_OvershootTime_151 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;

                            case "NominalVoltageVoltageInfluence":
                                // The voltage influence doubles go through ParseDouble.
                                // VoltageInfluence, two cases down, is the only int in this group.
                                NominalVoltageVoltageInfluence = xNode.ParseDouble(source, ErrorWarnings); 
                                continue;
                            case "CurrentSettingVoltageInfluence":
                                CurrentSettingVoltageInfluence= xNode.ParseDouble(source, ErrorWarnings); 
                                continue;
                            case "VoltageInfluence":
                                VoltageInfluence = int.Parse(xNode.Value);
                                continue;
                            case "AccuracyOfPickupVoltageInfluence":
                                AccuracyOfPickupVoltageInfluence= xNode.ParseDouble(source, ErrorWarnings); 
                                continue;
                            case "VoltageInfluenceText":
                                // The text is taken as-is, so an empty element gives an empty
                                // string.
                                VoltageInfluenceText = xNode.Value;
                                continue;
                            case "VoltThreshVoltageInfluence":
                                VoltThreshVoltageInfluence = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "AccuracyOfSettingValue_127":
                                AccuracyOfSettingValue_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            // This is the short element name that GetXml writes. An element
                            // carrying the full property name,
                            // StartPickupAccuracyOfsettingValue_127, would be reported as unknown.
                            case "StartPickupAccuracy_127":
                                StartPickupAccuracyOfsettingValue_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "EndPickupAccuracy_127":
                                EndPickupAccuracyOfsettingValue_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "VoltageProtectionAccuracyOfSettingValue_127":
                                VoltageProtectionAccuracyOfSettingValue_127 = int.Parse(xNode.Value);
                                continue;
                            case "OperationQuantityAccuracyOfSettingValue_59":
                                OperationQuantityAccuracyOfSettingValue_59 = int.Parse(xNode.Value);
                                continue;
                            case "OperationQuantityAccuracyOfSettingValue_27":
                                OperationQuantityAccuracyOfSettingValue_27 = int.Parse(xNode.Value);
                                continue;
                            case "StartTimeAccuracyOfsettingValue_127":
                                StartTimeAccuracyOfsettingValue_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "EndTimeAccuracyOfsettingValue_127":
                                EndTimeAccuracyOfsettingValue_127 = xNode.ParseDouble(source, ErrorWarnings);
                                // The Vsetting_27_127 label shares this line with the previous
                                // continue, but it is an ordinary case like the others.
                                continue; case "Vsetting_27_127":
                                Vsetting_27_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "Vsetting_59_127":
                                Vsetting_59_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "TimeSetting_127":
                                TimeSetting_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "VoltageProtectionResetTime_127":
                                // All three 127 reset time selectors are ints parsed with
                                // int.Parse.
                                VoltageProtectionResetTime_127 = int.Parse(xNode.Value);
                                continue;
                            case "OperationQuantityResetTime_27_127":
                                OperationQuantityResetTime_27_127 = int.Parse(xNode.Value);
                                continue;
                            case "OperationQuantityResetTime_59_127":
                                OperationQuantityResetTime_59_127 = int.Parse(xNode.Value);
                                continue;
                            case "StartPickupRangeResetRatio_127":
                                StartPickupRangeResetRatio_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "EndPickupRangeResetRatio_127":
                                EndPickupRangeResetRatio_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "StartResetRangeResetRatio_127":
                                StartResetRangeResetRatio_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "EndResetRangeResetRatio_127":
                                EndResetRangeResetRatio_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "AccuracyOfReset_127":
                                AccuracyOfReset_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "StartTimeStartAndOperateTime_127":
                                // The 127 start and operate settings: pickup and time ranges,
                                // followed by the relative and absolute trip time tolerances.
                                StartTimeStartAndOperateTime_127 = xNode.ParseDouble(source, ErrorWarnings); 
                                continue;
                            case "StartPickupRangeStartAndOperateTime_127":
                                StartPickupRangeStartAndOperateTime_127 = xNode.ParseDouble(source, ErrorWarnings); 
                                continue;
                            case "EndPickupRangeStartAndOperateTime_127":
                                EndPickupRangeStartAndOperateTime_127= xNode.ParseDouble(source, ErrorWarnings); 
                                continue;
                            case "StartstartAndOperateTime_127":
                                StartstartAndOperateTime_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "EndStartAndOperateTime_127":
                                EndStartAndOperateTime_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "TripTimeTolerancesStartAndOperteTime_Rel_127":
                                TripTimeTolerancesStartAndOperteTime_Rel_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "TripTimeTolerancesStartAndOperteTime_Abs_127":
                                TripTimeTolerancesStartAndOperteTime_Abs_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "VoltageProtectionStartAndOperateTime_127":
                                // The 127 start and operate selectors are ints, so the same rule
                                // applies: whole numbers only, or the load stops.
                                VoltageProtectionStartAndOperateTime_127= int.Parse(xNode.Value);
                                continue;
                            case "OperationQuantityStartAndOperateTime_27_127":
                                OperationQuantityStartAndOperateTime_27_127 = int.Parse(xNode.Value);
                                continue;
                            case "OperationQuantityStartAndOperateTime_59_127": 
                                OperationQuantityStartAndOperateTime_59_127= int.Parse(xNode.Value);
                                continue;
                            case "InjectVoltage_27_127":
                                // The inject voltages have no constructor default, so if these
                                // elements are missing the values stay 0.0 on a fresh object.
                                InjectVoltage_27_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                            case "InjectVoltage_59_127":
                                InjectVoltage_59_127 = xNode.ParseDouble(source, ErrorWarnings);
                                continue;
                        }
                        // An element with no matching case is reported as a warning and skipped.
                        // Loading continues with the next sibling.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", source, xNode.Name.LocalName, xNode.GetPath(), ErrorWarningTypes.Warning));

                    }
                }
                else
                {
                    // The root element name is wrong, so no values are read.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", source, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }


            }
            catch
            {
                // The warning carries the root element's name and path, not those of the child
                // being read, so it does not show which setting failed. If Dispose has already
                // nulled ErrorWarnings, this Add throws out of LoadXml.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", source, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Removes all collected warnings. This throws once Dispose has set ErrorWarnings to null.
        /// </summary>
        public void ClearErrors()
        {
            // Only this instance's list is emptied. Lists returned earlier by GetErrors keep their
            // items.
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a copy of the list, so callers that add to or clear the result do not change
        /// ErrorWarnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            // The new list has the same count and order as ErrorWarnings at the moment of the
            // call. Later additions to ErrorWarnings do not appear in it.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Drops the warning list and the shared references. GlobalSetting is left in place. After
        /// this call ErrorWarnings is null, so LoadXml, ClearErrors and GetErrors must not be used
        /// on this instance.
        /// </summary>
        public void Dispose()
        {
            // Any exception during cleanup is swallowed, so Dispose never throws.
            try
            {
                // Because of the null-conditional call, a second Dispose finds the list already
                // null and skips the Clear.
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                // Only the references held by this object are dropped. This method does not call
                // Dispose on those objects.
                XRioData = null;
                HardwareData = null;

            }
            catch { }
        }
    }
}
