/*
 * Gathers the program's shared constants and settings in one static class: numeric limits, a
 * default unit and accuracy table, regular expressions, file extensions, folder paths, colours,
 * hardware counts, calibration tolerance matrices, version text and report labels. The static
 * constructor runs once before first use; it compiles the regexes, adds one table row per
 * FormatTypes value in enum order, and sets the debug flags. Folder paths are rebuilt on each read
 * by chaining getters from the root held in path_Rooming, and most levels pass through
 * ValidateDirectory, so reading a path creates its folders on disk. Setting Path_Rooming calls
 * ReadDebugFile, which can switch debug mode on from a text file through the DebugMode and
 * DebugPath setters, and those setters call SaveDebugParameter only when the value changes. The
 * version number, its dotted text, the stable or test folder suffix and IsStable all come from the
 * executing assembly's version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.IO;
using QuareLia.ComponentModel;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    public static class Constants
    {
        /// <summary>
        /// Backing field for DebugMode. Static field initializers run before the static constructor
        /// body, so the constructor's first DebugMode assignment compares against this false and
        /// calls SaveDebugParameter only when the machine check turns debug on.
        /// </summary>
        private static bool debugMode = false;
        /// <summary>
        /// Backing field for DebugPath. It is still null when the static constructor assigns the
        /// default log path, so that first assignment always counts as a change and always reaches
        /// SaveDebugParameter.
        /// </summary>
        private static string debugPath = null;
        /// <summary>
        /// Backing field for ShowRooms. It starts false and only the ShowRooms setter writes it,
        /// calling SaveDebugParameter in the same way as the other two debug settings.
        /// </summary>
        private static bool showRooms = false;
        /// <summary>
        /// Root folder that all the Path_Rooming getters build on. Only the Path_Rooming setter
        /// writes it, so it is null from type initialization until a caller sets it. ReadDebugFile
        /// tests this raw field rather than the getter, so a null root creates no folders.
        /// </summary>
        private static string path_Rooming = null;

        /// <summary>
        /// Maximum amount of Isc-Overcurrent
        /// </summary>
        public const double ImaxOverCurrent = 200;
        /// <summary>
        /// Minimum amount of Id-Overcurrent
        /// </summary>
        public const double IminOverCurrent = 0.001;

        /// <summary>
        /// A count kept as a double const. IdiffBiasMaxForZoom and IdiffbiasMax both return it, so
        /// changing it moves those limits too, while MaximumOfShowOfOvercurrentMoreDetail holds its
        /// own literal 500 and would not follow.
        /// </summary>
        public const double NumberofPointsInOvercurrentCharacteristic = 500;

        //For Arithmethic
        public const double DoubleMax = 1.0E+16;
        /// <summary>
        /// DoubleMin and DoubleMax form the open range in the third row of the calibration matrices
        /// below, and RioInfinity reuses DoubleMax. As consts, their values are copied into callers
        /// at compile time, so a change reaches other assemblies only when those are rebuilt.
        /// </summary>
        public const double DoubleMin = -1.0E+16;

        /// <summary>
        /// Starts at 0 and has a public setter. No member of this class reads or writes it
        /// afterwards, so its value is whatever callers last stored.
        /// </summary>
        public static int LastIdOfServers { get; set; } = 0;


        /// <summary>
        /// Maps an engineering prefix to its multiplier. Upper- and lower-case k are both 1000, "u"
        /// and "µ" are both micro, and the empty prefix is 1. Example: "5m" means 5 × 1.0E-3 =
        /// 0.005. This is a public mutable field, so any caller can change the shared map.
        /// </summary>
        public static Dictionary<string, double> ConversionFactors = new Dictionary<string, double>()
        {
                    { "T", 1.0E12 },
                    { "G", 1.0E9 },
                    { "M", 1.0E6 },
                    { "K", 1000 },
                    { "k", 1000 },
                    { "", 1 },
                    { "m", 1.0E-3 },
                    { "u", 1.0E-6 },
                    { "µ", 1.0E-6 },
                    { "n", 1.0E-9 },
                    { "p", 1.0E-12 }
        };

        /// <summary>
        /// The runtime calls this once, before the first use of any member. If anything inside
        /// throws, for example the enum count helper or a Regex constructor, the type fails to
        /// initialize and every later access to Constants raises TypeInitializationException. The
        /// work runs in three steps: first the regexes, then the default unit table, then the debug
        /// settings.
        /// </summary>
        static Constants()
        {
            // Accepts an upper-case letter or underscore first, then only upper-case letters,
            // digits or underscores. "A1" matches, while "1A" and "ab" do not.
            RegBlockID = new Regex("^([A-Z_]+[A-Z_0-9]*)$");
            // Has no anchors and accepts zero characters, so IsMatch succeeds on any text, even an
            // empty string; only the matched text tells anything. Match returns the run of
            // upper-case letters, digits or underscores that starts at the first position tried:
            // "AB_1-x" gives "AB_1", while "x AB" gives an empty match at position 0.
            RegPartialBlockID = new Regex("[A-Z_0-9]*");
            // Matches text whose first characters lie in the Arabic-script range from ا to ی.
            RTL = new Regex(@"^[ا-ی]+");

            // Built once per process here. The public setter on Unit_Accuracy_Engeneering_Default
            // still lets other code replace the whole table later.
            Unit_Accuracy_Engeneering_Default = new DataTable();
            // Column order here must match the argument order of every Rows.Add below: absolute
            // unit, absolute engineering factor, absolute accuracy, relative unit, relative
            // engineering factor, relative accuracy.
            Unit_Accuracy_Engeneering_Default.Columns.Add(DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString(), typeof(string));
            // The four numeric columns are typed int, so the integer literals passed to Rows.Add
            // below are stored as they are. A value that cannot convert to its column type makes
            // Rows.Add throw.
            Unit_Accuracy_Engeneering_Default.Columns.Add(DTBLNumberOfDecimalPlaces.colAbsoluteEngineeringFactor.ToString(), typeof(int));
            // Column names are the ToString text of DTBLNumberOfDecimalPlaces members, so readers
            // look a column up by that enum name rather than by its position.
            Unit_Accuracy_Engeneering_Default.Columns.Add(DTBLNumberOfDecimalPlaces.colAbsoluteAccuracy.ToString(), typeof(int));
            Unit_Accuracy_Engeneering_Default.Columns.Add(DTBLNumberOfDecimalPlaces.colRelativeUnit.ToString(), typeof(string));
            Unit_Accuracy_Engeneering_Default.Columns.Add(DTBLNumberOfDecimalPlaces.colRelativeEngineeringFactor.ToString(), typeof(int));
            Unit_Accuracy_Engeneering_Default.Columns.Add(DTBLNumberOfDecimalPlaces.colRelativeAccuracy.ToString(), typeof(int));

            // Walks the FormatTypes values by index and casts each int back to the enum. The
            // values must run from 0 to Count-1 with no gaps. Every value adds exactly one row
            // (the default case covers values without their own case), so row position and enum
            // value stay matched.
            for (int i = 0; i < EnumExtentions.Count(typeof(FormatTypes)); i++)
            {
                // Casting an int to an enum never throws in C#, and the case labels match by
                // numeric value. An index with no case label of its own falls to default, so each
                // pass adds exactly one row.
                switch ((FormatTypes)i)
                {
                    // Among the rows below, those for Ω, V, A, H, F, W and VA carry absolute
                    // factor 4 with accuracy 8. The rows whose unit already has a prefix (ms, mV,
                    // mA and µA) carry factor 0.
                    case FormatTypes.Impedance:
                        // "XXXXX" in the relative-unit column appears wherever the relative factor
                        // and accuracy are both 0. Formats that have a real relative base use
                        // names such as Vn, In, fn or Sn and carry 3 as the relative accuracy.
                        Unit_Accuracy_Engeneering_Default.Rows.Add("Ω", 4, 8, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.InverseImpedance:
                        // Matches the Impedance row in every number; only the unit symbol differs.
                        Unit_Accuracy_Engeneering_Default.Rows.Add("ʊ", 4, 8, "XXXXX", 0, 0);
                        break;
                    // "%" appears in several rows with different numbers. ImpedancePercent and
                    // Percent_ForComtradeSignalScale use factor 4 and accuracy 8, while
                    // Percent_Dev, Percent_IHarmonic and Time_Percent use 0 and 2, so the unit
                    // text alone does not identify a row.
                    case FormatTypes.ImpedancePercent:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("%", 4, 8, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Inductance:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("H", 4, 8, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Capacitance:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("F", 4, 8, "XXXXX", 0, 0);
                        break;
                    // Voltage and VoltagePerSecond differ only in the absolute unit text. Both use
                    // the Vn relative name with factor 0 and accuracy 3, as the two current rows
                    // do with In.
                    case FormatTypes.Voltage:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("V", 4, 8, "Vn", 0, 3);
                        break;
                    case FormatTypes.VoltagePerSecond:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("V/s", 4, 8, "Vn", 0, 3);
                        break;
                    case FormatTypes.Current:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("A", 4, 8, "In", 0, 3);
                        break;
                    case FormatTypes.CurrentPerSecond:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("A/s", 4, 8, "In", 0, 3);
                        break;
                    // Here the absolute unit column holds a name shaped like the relative bases
                    // above, with factor 0 and accuracy 3, while the relative columns carry the
                    // placeholder with zeros.
                    case FormatTypes.Current_Differential:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("In", 0, 3, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Current_Overcurrent:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("Iref", 0, 3, "XXXXX", 0, 0);
                        break;
                    // The two Prefault rows use absolute accuracy 2, one less than the 3 of
                    // Current_Overcurrent just above.
                    case FormatTypes.Current_Prefault_Overcurrent:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("IFault", 0, 2, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Current_Prefault_IBias:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("IBias", 0, 2, "XXXXX", 0, 0);
                        break;
                    // Angle shares factor 0 and accuracy 2 with the percentage rows that follow.
                    case FormatTypes.Angle:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("°", 0, 2, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Percent_Dev:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("%", 0, 2, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Percent_IHarmonic:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("%", 0, 2, "XXXXX", 0, 0);
                        break;
                    // Unlike most rows with the placeholder relative name, this one keeps relative
                    // accuracy 3. The energy rows, NoTable_Calib_Time_Integer, the three micro
                    // rows and NA_Unit do the same.
                    case FormatTypes.Percent_ForComtradeSignalScale:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("%", 4, 8, "XXXXX", 0, 3);
                        break;
                    case FormatTypes.TimeInput:
                        // TimeInput differs from Time only in absolute accuracy, 3 instead of 8.
                        // Keep the two rows apart if their precision should stay different.
                        Unit_Accuracy_Engeneering_Default.Rows.Add("s", 4, 3, "cy", 0, 3);
                        break;
                    case FormatTypes.Time:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("s", 4, 8, "cy", 0, 3);
                        break;
                    // Time_ms is the only time row with 0 in every numeric column, though it still
                    // names cy as its relative unit, like Time and TimeInput.
                    case FormatTypes.Time_ms:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("ms", 0, 0, "cy", 0, 0);
                        break;
                    case FormatTypes.Time_Percent:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("%", 0, 2, "XXXXX", 0, 0);
                        break;
                    // Negative_Time uses reciprocal units on both sides, 1/s and 1/cy, with the
                    // same 4, 8 and 3 as Time.
                    case FormatTypes.Negative_Time:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("1/s", 4, 8, "1/cy", 0, 3);
                        break;
                    case FormatTypes.Minute:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("min", 0, 4, "XXXXX", 0, 0);
                        break;
                    // Both frequency rows use absolute accuracy 4 where most of the SI rows use 8,
                    // and both take fn as the relative name.
                    case FormatTypes.Frequency:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("Hz", 4, 4, "fn", 0, 3);
                        break;
                    case FormatTypes.FrequencyPerSecond:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("Hz/s", 4, 4, "fn", 0, 3);
                        break;
                    // The three power rows follow the voltage pattern, each with its own relative
                    // name: Sn, Pn and Qn.
                    case FormatTypes.Power_S:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("VA", 4, 8, "Sn", 0, 3);
                        break;
                    case FormatTypes.Power_P:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("W", 4, 8, "Pn", 0, 3);
                        break;
                    case FormatTypes.Power_Q:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("Var", 4, 8, "Qn", 0, 3);
                        break;
                    // The energy rows keep the absolute numbers 4 and 8 but pair the placeholder
                    // relative name with relative accuracy 3.
                    case FormatTypes.EnergyPQ:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("VAh", 4, 8, "XXXXX", 0, 3);
                        break;
                    case FormatTypes.EnergyP:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("Wh", 4, 8, "XXXXX", 0, 3);
                        break;
                    case FormatTypes.EnergyQ:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("VARh", 4, 8, "XXXXX", 0, 3);
                        break;
                    // Flow follows the plain SI pattern of factor 4 and accuracy 8, with no
                    // relative base.
                    case FormatTypes.Flow:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("wb", 4, 8, "XXXXX", 0 ,0);
                        break;
                    // Temperature has 0 in every numeric column although its unit has no prefix.
                    case FormatTypes.Temperature:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("°C", 0, 0, "XXXXX", 0, 0);
                        break;
                    // Byte takes the SI pattern of 4 and 8.
                    case FormatTypes.Byte:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("B", 4, 8, "XXXXX", 0, 0);
                        break;
                    // The NoUnit rows all have an empty unit and differ only in absolute accuracy.
                    // The integer form has 0; the double, time-multiplier and SIR forms have 4;
                    // and the PF, coefficient, IxfIdiff, custom-draw and slope forms have 3.
                    case FormatTypes.NoUnit_Integer:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 0, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoUnit_Double:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 4, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoUnit_TimeMultiplier:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 4, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoUnit_SIR:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 4, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoUnit_PF:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 3, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoUnit_Coeficient_FormDiffHarmonic:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 3, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoUnit_IxfIdiff:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 3, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoUnit_CustomDraw:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 3, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoUnit_Slope:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 3, "XXXXX", 0, 0);
                        break;
                    // Factor and Factor_Integer share the unit x and differ only in absolute
                    // accuracy, 3 against 0.
                    case FormatTypes.Factor:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("x", 0, 3, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Factor_Integer:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("x", 0, 0, "XXXXX", 0, 0);
                        break;
                    // Point, Pixel and Pulse are whole-number rows with 0 in every numeric column.
                    case FormatTypes.Point:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("point", 0, 0, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Pixel:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("px", 0, 0, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.Pulse:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("puls", 0, 0, "XXXXX", 0, 0);
                        break;
                    // The NoTable rows still get their own rows, because the loop adds one row per
                    // enum value whatever its name.
                    case FormatTypes.NoTable_CustomRIO:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 4, 8, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoTable_TempXXX:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("XXX", 4, 8, "XXXXX", 0, 0);
                        break;
                    // The calibration integer rows use 0 everywhere, except the time row two cases
                    // below. That row follows the 4, 8 and relative accuracy 3 of the other s
                    // rows.
                    case FormatTypes.NoTable_Calib_Voltage_Integer:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("mV", 0, 0, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoTable_Calib_Current_Integer:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("mA", 0, 0, "XXXXX", 0, 0);
                        break;
                    case FormatTypes.NoTable_Calib_Time_Integer:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("s", 4, 8, "XXXXX", 0, 3);
                        break;
                    case FormatTypes.NoTable_Calib_Current_Integer_D:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("dmA", 0, 0, "XXXXX", 0, 0);
                        break;
                    // The three micro rows have 0 in both absolute numeric columns but keep
                    // relative accuracy 3.
                    case FormatTypes.MicroCurrent:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("µA", 0, 0, "XXXXX", 0, 3);
                        break;
                    case FormatTypes.D_MicroVoltage:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("DµV", 0, 0, "XXXXX", 0, 3);
                        break;
                    case FormatTypes.D_MicroCurrent:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("DµA", 0, 0, "XXXXX", 0, 3);
                        break;
                    // NA_Unit keeps the SI 4 and 8 with relative accuracy 3, with the literal text
                    // NA as its unit.
                    case FormatTypes.NA_Unit:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("NA", 4, 8, "XXXXX", 0, 3);
                        break;
                    // None also takes a row at its own index, so a lookup by (int)FormatTypes.None
                    // finds this row like any other.
                    case FormatTypes.None:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 0, "XXXXX", 0, 0);
                        break;
                    // Day is a whole-number row like Point and Pixel.
                    case FormatTypes.Day:
                        Unit_Accuracy_Engeneering_Default.Rows.Add("day", 0, 0, "XXXXX", 0, 0);
                        break;
                    default:
                        // Formats added after these get a unit-less row shown like
                        // NoUnit_Double, so every later row keeps its position.
                        Unit_Accuracy_Engeneering_Default.Rows.Add("", 0, 4, "XXXXX", 0, 0);
                        break;
                }
            }


            // Debug mode is switched on only when the machine name matches this exact string. On
            // any other machine the config file below decides.
            DebugMode = Environment.MachineName == "DEVSTATION - PC";
            // Assigned after DebugMode. The backing field is still null, so this assignment always
            // calls SaveDebugParameter. ReadDebugFile later writes the same text again when the
            // debug file has only one line.
            DebugPath = "D:/log.html";

            // The debug file is read only when debug mode is still off. The first line must be
            // exactly "true" to switch debug on, so an empty file leaves it off. An optional
            // second line replaces the log path; without it the default path is kept. The root
            // is not set yet here, so the Path_Rooming setter reads the file again.
            ReadDebugFile();
        }


        public static void SaveDebugParameter()
        {
        }
        public static void LoadDebugParameter()
        {
        }
        public static void IncreaseObjectCounter(string name, int index)
        {
        }
        public static void DecreaseObjectCounter(string name, int index)
        {
        }
        public static void PrintCounters(bool File_1)
        {
        }


        /// <summary>
        /// Row i describes FormatTypes value i, because the static constructor adds rows in index
        /// order, so Rows[(int)FormatTypes.Voltage] is the row with unit V. A table swapped in
        /// through the setter keeps that match only if it is built in the same order.
        /// </summary>
        public static DataTable Unit_Accuracy_Engeneering_Default { get; set; }


        /// <summary>
        /// Fixed at 7. NumberOfFilter and the length of PhaseShifting are also 7, but each is its
        /// own literal, so changing one leaves the others as they are.
        /// </summary>
        public static int DistanceFaultTypeCount
        {
            get
            {
                return 7;
            }
        }
        /// <summary>
        /// Starts null and is not assigned anywhere in this class, so code that formats with it
        /// must set it first or allow for null.
        /// </summary>
        public static CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// Besides its use by callers, this flag gates ReadDebugFile. Once it is true, later root
        /// changes no longer read the debug file.
        /// </summary>
        public static bool DebugMode
        {
            get => debugMode;
            // Saves only on a real change, so writing the same value again causes no save.
            set
            {
                if (debugMode != value)
                {
                    debugMode = value;
                    SaveDebugParameter();
                }
            }
        }
        /// <summary>
        /// The != check on strings compares text, not references. Assigning an equal string built
        /// elsewhere is therefore not a change and does not call SaveDebugParameter.
        /// </summary>
        public static string DebugPath
        {
            get => debugPath;
            // Same change-only save rule as DebugMode.
            set
            {
                if (debugPath != value)
                {
                    debugPath = value;
                    SaveDebugParameter();
                }
            }
        }
        /// <summary>
        /// Only this setter writes showRooms, which starts false; ReadDebugFile does not touch it.
        /// </summary>
        public static bool ShowRooms
        {
            get => showRooms;
            // Same change-only save rule as DebugMode.
            set
            {
                if (showRooms != value)
                {
                    showRooms = value;
                    SaveDebugParameter();
                }
            }
        }

        /// <summary>
        /// Fixed at 100, the same number as SendExtraEventListSize, NumberOfTransientGraphs and
        /// NumberOfSignalInTransientGraphs. None of them is derived from another.
        /// </summary>
        public static int LengthSerialPacket
        {
            get
            {
                return 100;
            }
        }
        public static string FileEncriptionKey
        {
            get
            {
                return "1234567890";
            }
        }
        #region "Security"
        public static string UserPassword { get; set; }
        /// <summary>
        /// These are plain static slots with public setters. Whatever one caller stores is what
        /// every other caller in the process reads next, and nothing in this class clears them.
        /// </summary>
        public static _Frame CopyOfState { get; set; }
        public static LevelAssessmentData CopyOfLevelAssessmentData { get; set; }
        //For Copy-Paste
        public static Content CopyData { get; set; }
        #endregion "Security"


        #region "Regular Expression"
        /// <summary>
        /// It is used to validate state names, hardware configuration ids, binary input names, ... which cannot be neither only digits nor started with a digit 
        /// </summary>
        public static Regex RegBlockID { get; private set; }
        /// <summary>
        /// Like RegBlockID and RTL, this has a private setter and is assigned only in the static
        /// constructor, so all callers share the same Regex object.
        /// </summary>
        public static Regex RegPartialBlockID { get; private set; }
        public static Regex RTL { get; private set; }

        /// <summary>
        /// Returned as a pattern string, so each caller builds its own Regex from it. Because the
        /// pattern uses \b rather than ^ and $, it also finds a dotted group of four numbers inside
        /// a longer line of text.
        /// </summary>
        public static string IPFormat
        {
            get
            {
                // A pattern string, not a compiled Regex. It checks only for four dot-separated
                // groups of one to three digits, bounded by word boundaries.
                return "\\b\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\.\\d{1,3}\\b";
            }
        }

        /// <summary>
        /// Anchored with ^ and $, so the whole input must be the address. Six valid pairs followed
        /// by a trailing space or newline do not match.
        /// </summary>
        public static String MACFormat
        {
            get
            {
                // Six two-digit hex pairs separated by ':' or '-'. Each separator is matched on
                // its own, so mixed separators also pass.
                return "^([0-9A-Fa-f]{2}[:-]){5}([0-9A-Fa-f]{2})$";
            }
        }

        #endregion "Regular Expression"


        #region "File Extentions"
        /// <summary>
        /// Each extension getter returns a literal that includes the leading dot. Callers can
        /// append it to a file name directly, or put "*" in front to get a dialog pattern, as
        /// FilterFileTypeOfRoom does.
        /// </summary>
        public static string ReportSettingsFileExtention
        {
            get
            {
                return ".vrs";
            }
        }
        /// <summary>
        /// Plain string equality in .NET is ordinal and case-sensitive, so ".XML" differs from this
        /// value unless the caller chooses a case-insensitive comparison. The same holds for every
        /// extension here.
        /// </summary>
        public static string XmlFileExtention
        {
            get
            {
                return ".xml";
            }
        }

        public static string XRioFileExtention
        {
            get
            {
                return ".xrio";
            }
        }
        public static string RioFileExtention
        {
            get
            {
                return ".rio";
            }
        }
        public static string TestObjectReportSettingsFileExtention
        {
            get
            {
                return ".tors";
            }
        }
        public static string XRioBlockReportFileExtention
        {
            get
            {
                return ".xrr";
            }
        }
        public static string GlobalVariableFileExtention
        {
            get
            {
                return ".glo";
            }
        }
        public static string HardwareConfigFileExtention
        {
            get
            {
                return ".vhc";
            }
        }
        public static string HardwareConfigReportSettingsFileExtention
        {
            get
            {
                return ".hcrs";
            }
        }
        public static string PauseFileExtention
        {
            get
            {
                return ".vps";
            }
        }
        public static string PauseReportSettingsFileExtention
        {
            get
            {
                return ".psrs";
            }
        }
        public static string ReportSettingsPackageFileExtention
        {
            get
            {
                return ".vrsp";
            }
        }
        public static string ReportFileExtention
        {
            get
            {
                return ".vrf";
            }
        }
        /// <summary>
        /// From here on, most test types come as a pair: a file extension and a report-settings
        /// extension. Each report-settings extension in this block ends in "rs".
        /// </summary>
        public static string DistanceFileExtention
        {
            get
            {
                return ".vadt";
            }
        }
        public static string DistanceReportSettingsFileExtention
        {
            get
            {
                return ".dtrs";
            }
        }
        public static string DifferentialNormalFileExtention
        {
            get
            {
                return ".vdf";
            }
        }
        public static string DifferentialNormalReportSettingsFileExtention
        {
            get
            {
                return ".dfrs";
            }
        }
        public static string DifferentialHarmonicFileExtention
        {
            get
            {
                return ".vdhf";
            }
        }
        public static string DifferentialHarmonicReportSettingsFileExtention
        {
            get
            {
                return ".dhrs";
            }
        }
        public static string SequencerFileExtention
        {
            get
            {
                return ".vseq";
            }
        }
        public static string SequencerReportSettingsFileExtention
        {
            get
            {
                return ".sqrs";
            }
        }
        public static string CTFileExtention
        {
            get
            {
                return ".vct";
            }
        }
        public static string CTReportSettingsFileExtention
        {
            get
            {
                return ".ctrs";
            }
        }
        public static string CBFileExtention
        {
            get
            {
                return ".vcb";
            }
        }
        public static string CBReportSettingsFileExtention
        {
            get
            {
                return ".cbrs";
            }
        }
        public static string CVTFileExtention
        {
            get
            {
                return ".vcvt";
            }
        }
        public static string CVTReportSettingsFileExtention
        {
            get
            {
                return ".cvtrs";
            }
        }
        /// <summary>
        /// ".vtrs" also ends in "rs", although it is the test file extension; its report-settings
        /// partner is ".trsrs". A suffix test alone therefore cannot sort these pairs.
        /// </summary>
        public static string TRANSFileExtention
        {
            get
            {
                return ".vtrs";
            }
        }
        public static string TRANSReportSettingsFileExtention
        {
            get
            {
                return ".trsrs";
            }
        }
        public static string CABLEFileExtention
        {
            get
            {
                return ".vcbl";
            }
        }
        public static string CABLEReportSettingsFileExtention
        {
            get
            {
                return ".cblrs";
            }
        }
        public static string RTDFileExtention
        {
            get
            {
                return ".vrtd";
            }
        }
        public static string RTDReportSettingsFileExtention
        {
            get
            {
                return ".rtdrs";
            }
        }
        public static string TEMPLATEFileExtention
        {
            get
            {
                return ".vtemp";
            }
        }
        public static string TEMPLATEReportSettingsFileExtention
        {
            get
            {
                return ".temprs";
            }
        }
        public static string O_VOltageFileExtention
        {
            get
            {
                return ".ovv";
            }
        }
        public static string O_VOltageReportSettingsFileExtention
        {
            get
            {
                return ".ovrs";
            }
        }
        public static string FUNCTIONFileExtention
        {
            get
            {
                return ".vfnc";
            }
        }
        public static string FUNCTIONReportSettingsFileExtention
        {
            get
            {
                return ".fncrs";
            }
        }
        public static string OC_QuickFileExtention
        {
            get
            {
                return ".vocq";
            }
        }
        public static string OC_QuickReportSettingsFileExtention
        {
            get
            {
                return ".ocqrs";
            }
        }
        public static string UO_VoltageFileExtention
        {
            get
            {
                return ".vuov";
            }
        }
        public static string UO_VoltageReportSettingsFileExtention
        {
            get
            {
                return ".ouovrs";
            }
        }
        public static string OvercurrentFileExtention
        {
            get
            {
                return ".vaoc";
            }
        }
        public static string OvercurrentReportSettingsFileExtention
        {
            get
            {
                return ".ocrs";
            }
        }
        public static string OvercurrentGrabberFileExtention
        {
            get
            {
                return ".vocgrb";
            }
        }
        public static string OvercurrentGrabberOmicronFileExtention
        {
            get
            {
                return ".ocgrab";
            }
        }
        /// <summary>
        /// The standard ".mp4" container extension.
        /// </summary>
        public static string HelpFilmFileExtention
        {
            get
            {
                return ".mp4";
            }
        }
        public static string TransducerFileExtention
        {
            get
            {
                return ".vtrd";
            }
        }
        public static string TransducerReportSettingsFileExtention
        {
            get
            {
                return ".trrs";
            }
        }
        public static string SynchronizerFileExtention
        {
            get
            {
                return ".vsnc";
            }
        }
        public static string SynchronizerReportSettingsFileExtention
        {
            get
            {
                return ".scrs";
            }
        }
        public static string VIStartingFileExtention
        {
            get
            {
                return ".vvis";
            }
        }
        public static string VIStartingReportSettingsFileExtention
        {
            get
            {
                return ".virs";
            }
        }
        public static string VCCFileExtention
        {
            get
            {
                return ".vcc";
            }
        }
        public static string VCCReportSettingsFileExtention
        {
            get
            {
                return ".vcrs";
            }
        }
        /// <summary>
        /// COMTRADE records pair a .cfg configuration file with data files; only the configuration
        /// extension is defined here.
        /// </summary>
        public static string ComtradeFileExtention
        {
            get
            {
                return ".cfg";
            }
        }
        public static string LayoutFileExtention
        {
            get
            {
                return ".vkl";
            }
        }
        public static string ShowHideTableFileExtention
        {
            get
            {
                return ".tbl";
            }
        }
        public static string ShowHideTableInReportFileExtention
        {
            get
            {
                return ".rpt";
            }
        }
        /// <summary>
        /// A standard image extension rather than one defined for this program.
        /// </summary>
        public static string VccPauseImageExtention
        {
            get
            {
                return ".png";
            }
        }
        public static string GeneralDirectoryDataExtention
        {
            get
            {
                return ".gdd";
            }
        }
        public static string GeneralSettingsExtention
        {
            get
            {
                return ".gst";
            }
        }
        public static string SWSFileExtention
        {
            get
            {
                return ".sws";
            }
        }
        public static string DeviceSettingFileExtention
        {
            get
            {
                return ".vds";
            }
        }
        public static string MeterFileExtention
        {
            get
            {
                return ".vme";
            }
        }
        public static string MeterReportSettingsFileExtention
        {
            get
            {
                return ".vmrs";
            }
        }
        public static string MegerTestFileExtention
        {
            get
            {
                return ".vmgt";
            }
        }
        public static string NumberOfDecimalPlacesSettingFileExtention
        {
            get
            {
                return ".vndps";
            }
        }
        /// <summary>
        /// Builds the file-dialog filter as description|pattern pairs. The first pair lists every
        /// pattern joined with ';'. Only the last pair has no trailing '|', because an extra
        /// separator would leave an unpaired entry in the filter.
        /// </summary>
        public static string FilterFileTypeOfRoom
        {
            // Rebuilt by string concatenation on each read. The first pair joins 13 patterns with
            // ';', and 13 single-type pairs follow, giving 14 description and pattern pairs in
            // all.
            get
            {
                string s = "";
                string ext;
                s += "All AMPro Files |";
                // The list joined here must match the single-type entries below, or "All AMPro
                // Files" and the separate entries will disagree.
                ext = "*" + SequencerFileExtention;
                ext += ";*" + CTFileExtention;
                ext += ";*" + CBFileExtention;
                ext += ";*" + CVTFileExtention;
                ext += ";*" + TRANSFileExtention;
                ext += ";*" + CABLEFileExtention;
                ext += ";*" + RTDFileExtention;
                ext += ";*" + TEMPLATEFileExtention;
                ext += ";*" + FUNCTIONFileExtention;
                ext += ";*" + DistanceFileExtention;
                ext += ";*" + DifferentialNormalFileExtention;
                ext += ";*" + DifferentialHarmonicFileExtention;
                ext += ";*" + OvercurrentFileExtention;
                s += ext + "|";

                // From here, ext holds a single extension without "*", unlike the joined list
                // above, so each entry inserts "*" itself. The first entry thus ends in
                // "(*.vseq)|*.vseq|".
                ext = SequencerFileExtention;
                s += "AMPro Sequencer File (*" + ext + ")|*" + ext + "|";
                ext = CTFileExtention;
                s += "AMPro CT Test File (*" + ext + ")|*" + ext + "|";
                ext = CBFileExtention;
                s += "AMPro CB Test File (*" + ext + ")|*" + ext + "|";
                ext = CVTFileExtention;
                s += "AMPro CVT Test File (*" + ext + ")|*" + ext + "|";
                ext = TRANSFileExtention;
                s += "AMPro Transformer Test File (*" + ext + ")|*" + ext + "|";
                ext = CABLEFileExtention;
                s += "AMPro Cable Test File (*" + ext + ")|*" + ext + "|";
                ext = RTDFileExtention;
                s += "AMPro RDT Test File (*" + ext + ")|*" + ext + "|";
                ext = TEMPLATEFileExtention;
                s += "AMPro Test Template File (*" + ext + ")|*" + ext + "|";
                ext = FUNCTIONFileExtention;
                s += "AMPro Function Test File (*" + ext + ")|*" + ext + "|";
                ext = DistanceFileExtention;
                s += "AMPro Distance File (*" + ext + ")|*" + ext + "|";
                ext = DifferentialNormalFileExtention;
                s += "AMPro Differential File (*" + ext + ")|*" + ext + "|";
                ext = DifferentialHarmonicFileExtention;
                s += "AMPro Differential (Harmonics) File (*" + ext + ")|*" + ext + "|";
                ext = OvercurrentFileExtention;
                s += "AMPro Overcurrent File (*" + ext + ")|*" + ext;
                return s;
            }
        }
        #endregion "File Extentions"
        //******************************************************************************    

        #region "For Folder"

        public static string VersionType
        {
            get
            {
                // The folder suffix follows the version text, so stable builds and test builds
                // read and write separate data folders. Changing the "Stable" wording in
                // VersionOfSoftwareTextWithPoint would change this check too.
                if (!VersionOfSoftwareTextWithPoint.Contains("Stable"))
                    return "_Test";
                else
                    return "_Stable";
            }
        }
        /// <summary>
        /// The root is joined to folder names by plain concatenation, so it must end with a
        /// directory separator. With a root of C:\Data\, the child folders land inside C:\Data;
        /// without the final separator, their names would be glued onto "Data". A null root
        /// concatenates as an empty string, which makes the child paths relative to the current
        /// directory.
        /// </summary>
        public static string Path_Rooming
        {
            // The stored root is returned through ValidateDirectory, so every read of the root
            // tries to create it if it is missing.
            get => ValidateDirectory(path_Rooming);
            // Stores the value as given and then calls ReadDebugFile. The root folder itself is
            // not created until a getter reads it.
            set
            {
                path_Rooming = value;
                ReadDebugFile();
            }
        }
        /// <summary>
        /// Called from the static constructor and from the Path_Rooming setter. The &amp;&amp;
        /// chain short-circuits from left to right: with no root nothing is touched, and with debug
        /// already on neither the config folders nor the file are checked.
        /// </summary>
        private static void ReadDebugFile()
        {
            // Reading the config-folder getter here runs ValidateDirectory on the root, the
            // versioned top folder and the config folder. Those folders are therefore created even
            // when debug.txt is absent.
            if (!string.IsNullOrEmpty(path_Rooming) && !DebugMode && File.Exists(Path_Rooming_Elvotec_ConfigFiles + "debug.txt"))
            {
                // ToArray drains the lazy ReadLines enumeration and closes the file. The
                // config-folder getter runs a second time here, repeating its directory checks. An
                // I/O error while reading is not caught, so it reaches the caller, including the
                // Path_Rooming setter.
                string[] text = File.ReadLines(Path_Rooming_Elvotec_ConfigFiles + "debug.txt").ToArray();
                // These assignments go through the property setters, so SaveDebugParameter runs
                // whenever the value actually changes.
                DebugMode = text.Length == 0 ? false : text[0] == "true";
                // With only one line, the path falls back to the same default the static
                // constructor uses, replacing any path set in between. The comparison with "true"
                // just above is case-sensitive, so "True" leaves debug off.
                DebugPath = text.Length > 1 ? text[1] : "D:/log.html";
            }
        }
        public static string Path_Rooming_Elvotec
        {
            // Each level of the folder chain calls ValidateDirectory, so reading a deep path
            // creates all of its parent folders too.
            get => ValidateDirectory(Path_Rooming + "Elvotec" + VersionType + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// The data folder sits beside the versioned top folder under the same root and carries the
        /// same VersionType suffix.
        /// </summary>
        public static string Path_Rooming_ElvotecData
        {
            get => ValidateDirectory(Path_Rooming + "ElvotecData" + VersionType + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// Reading this runs ValidateDirectory three times: on the root, on the data folder and on
        /// RoomTemplates.
        /// </summary>
        public static string Path_Rooming_ElvotecData_RoomTemplates
        {
            get => ValidateDirectory(Path_Rooming_ElvotecData + "RoomTemplates" + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// The same three-level chain as RoomTemplates: root, then data folder, then Resources.
        /// </summary>
        public static string Path_Rooming_ElvotecData_Resources
        {
            get => ValidateDirectory(Path_Rooming_ElvotecData + "Resources" + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// Makes four ValidateDirectory calls per read: root, data folder, Resources and Data. The
        /// Relay path below adds a fifth level but does not create it.
        /// </summary>
        public static string Path_Rooming_ElvotecData_Resources_Data
        {
            get => ValidateDirectory(Path_Rooming_ElvotecData_Resources + "Data" + Path.DirectorySeparatorChar);
        }
        public static string Path_Rooming_ElvotecData_Resources_Data_RelayFolder
        {
            // Unlike its sibling folders, this one is not passed through ValidateDirectory, so it
            // is never created here.
            get => Path_Rooming_ElvotecData_Resources_Data + "Relay" + Path.DirectorySeparatorChar;
        }
        /// <summary>
        /// Makes four calls per read, from the root down to Documents.
        /// </summary>
        public static string Path_Rooming_ElvotecData_Resources_Documents
        {
            get => ValidateDirectory(Path_Rooming_ElvotecData_Resources + "Documents" + Path.DirectorySeparatorChar);
        }
        public static string Path_Rooming_ElvotecData_Resources_Documents_CalibrationTable
        {
            // This is a file path, not a folder, so it is not passed through ValidateDirectory.
            // Reading it does create the Documents folder above it.
            get => Path_Rooming_ElvotecData_Resources_Documents + "CalibrationTable.xlsx";
        }
        public static string Path_Rooming_ElvotecData_Resources_Images
        {
            get => ValidateDirectory(Path_Rooming_ElvotecData_Resources + "Images" + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// The folder on disk is named Sound, singular, although the property name is plural.
        /// </summary>
        public static string Path_Rooming_ElvotecData_Resources_Sounds
        {
            get => ValidateDirectory(Path_Rooming_ElvotecData_Resources + "Sound" + Path.DirectorySeparatorChar);
        }
        public static string Path_Rooming_ElvotecData_Resources_Template
        {
            get => ValidateDirectory(Path_Rooming_ElvotecData_Resources + "Template" + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// ReadDebugFile looks here for debug.txt. Reading this path calls ValidateDirectory on the
        /// root, the versioned top folder and ConfigFile.
        /// </summary>
        public static string Path_Rooming_Elvotec_ConfigFiles
        {
            get => ValidateDirectory(Path_Rooming_Elvotec + "ConfigFile" + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// The display settings folder is the parent of the three folders below, so reading any of
        /// them also creates this one.
        /// </summary>
        public static string Path_Rooming_Elvotec_DisplaySettings
        {
            get => ValidateDirectory(Path_Rooming_Elvotec + "DisplaySettings" + Path.DirectorySeparatorChar);
        }
        public static string Path_Rooming_Elvotec_DisplaySettings_Layouts
        {
            get => ValidateDirectory(Path_Rooming_Elvotec_DisplaySettings + "Layou" + Path.DirectorySeparatorChar);
        }
        public static string Path_Rooming_Elvotec_DisplaySettings_ActiveLayout
        {
            get => ValidateDirectory(Path_Rooming_Elvotec_DisplaySettings + "ActiveLayout" + Path.DirectorySeparatorChar);
        }
        public static string Path_Rooming_Elvotec_DisplaySettings_ShowHideTableColumns
        {
            get => ValidateDirectory(Path_Rooming_Elvotec_DisplaySettings + "ShowHideTableColumn" + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// RoomAutoSave, TempFolder and Relay are direct children of the versioned top folder, two
        /// levels below the root.
        /// </summary>
        public static string Path_Rooming_Elvotec_RoomAutoSave
        {
            get => ValidateDirectory(Path_Rooming_Elvotec + "RoomAutoSave" + Path.DirectorySeparatorChar);
        }
        public static string Path_Rooming_Elvotec_TempFolder
        {
            get => ValidateDirectory(Path_Rooming_Elvotec + "TempFolder" + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// Unlike the Relay path under the data resources, this Relay folder is created when it is
        /// read.
        /// </summary>
        public static string Path_Rooming_Elvotec_RelayFolder
        {
            get => ValidateDirectory(Path_Rooming_Elvotec + "Relay" + Path.DirectorySeparatorChar);
        }
        /// <summary>
        /// Creates the folder if it is missing and always returns the input unchanged. Null or
        /// empty input is passed straight through. Any failure while creating the folder is
        /// ignored, so callers may get back a path that does not exist. Every property getter that
        /// calls this touches the file system on each read.
        /// </summary>
        private static string ValidateDirectory(string directory)
        {
            try
            {
                // The existence check keeps a folder that already exists from being passed to
                // CreateDirectory on every read. CreateDirectory would also accept an existing
                // folder without error.
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
            catch { }

            return directory;
        }
        public static string Path_Rooming_Elvotec_ExceptionLog
        {
            // The file name is joined as written, including the leading space, and no folder is
            // created for the file itself.
            get => Path_Rooming_Elvotec + " ExceptionLog.txt";
        }
        #endregion "For Folder"
        //******************************************************************************    

        #region "Computational Constants"
        public static int TimePrecision
        {
            // TimePrecision, DeltaPercision, ImpedancePrecision and AnglePercision are plain
            // literals. None of them is derived from the unit table built in the static
            // constructor.
            get
            {
                return 3;
            }
        }
        public static int DeltaPercision
        {
            get
            {
                return 4;
            }
        }
        /// <summary>
        /// Impedance and angle precision are both 6, written as separate literals.
        /// </summary>
        public static int ImpedancePrecision
        {
            get
            {
                return 6;
            }
        }
        public static int AnglePercision
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Computed on every read. Cache the result locally in tight loops.
        /// </summary>
        public static double Sqrt3
        {
            // Math.Sqrt(3) is about 1.7320508 and Sqrt2 below is about 1.4142136.
            get
            {
                return Math.Sqrt(3);
            }
        }
        public static double Sqrt2
        {
            get
            {
                return Math.Sqrt(2);
            }
        }


        public static int SendExtraEventListSize
        {
            get
            {
                return 100;
            }
        }
        public static double ZminFormZoom
        {
            get
            {
                // The minimum zoom impedance is tied to IminOverCurrent, 0.001, so changing that
                // constant changes this bound too.
                return IminOverCurrent;
            }
        }
        /// <summary>
        /// 900 sits 100 below ZMax, just as TMaxOvercurrentForZoom sits 100 below TMaxOvercurrent.
        /// </summary>
        public static double ZmaxFormZoom
        {
            get
            {
                return 900;
            }
        }
        /// <summary>
        /// ZMax, 1000, is a literal. ZMaxForSmoothTolerance, 100, is a tenth of it but not derived
        /// from it.
        /// </summary>
        public static double ZMax
        {
            get
            {
                return 1000;
            }
        }

        /// <summary>
        /// The bias zoom range runs from this 0 up to IdiffBiasMaxForZoom, 500.
        /// </summary>
        public static double IdiffBiasMinForZoom
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Reuses the overcurrent point count, 500, as the upper zoom bound.
        /// </summary>
        public static double IdiffBiasMaxForZoom
        {
            get
            {
                return NumberofPointsInOvercurrentCharacteristic;
            }
        }

        /// <summary>
        /// The zoom limits, 0.002 to 190, lie inside the absolute overcurrent limits of 0.001 to
        /// 200.
        /// </summary>
        public static double ImaxOverCurrentForZoom
        {
            get
            {
                return 190;
            }
        }
        /// <summary>
        /// 0.002 is twice IminOverCurrent, 0.001, but written as its own literal, so it does not
        /// move with that constant.
        /// </summary>
        public static double IminOverCurrentForZoom
        {
            get
            {
                return 0.002;
            }
        }
        /// <summary>
        /// The time zoom range, 0.002 to 900, lies inside TMinOvercurrent to TMaxOvercurrent, which
        /// is 0.001 to 1000.
        /// </summary>
        public static double TMinOvercurrentForZoom
        {
            get
            {
                return 0.002;
            }
        }
        public static double TMaxOvercurrentForZoom
        {
            get
            {
                return 900;
            }
        }


        /// <summary>
        /// 1000, the same as TMaxForOldOvercurrent and ZMax; each is a separate literal.
        /// </summary>
        public static double TMaxOvercurrent
        {
            get
            {
                return 1000;
            }
        }
        /// <summary>
        /// Like several other minimums in this class, this takes the value of IminOverCurrent,
        /// 0.001, so all of them move together when that constant changes.
        /// </summary>
        public static double TMinOvercurrent
        {
            get
            {
                return IminOverCurrent;
            }
        }

        public static double TMaxForOldOvercurrent
        {
            get
            {
                return 1000;
            }
        }

        /// <summary>
        /// An int, −10,000,000, far below any of the zoom limits in this class.
        /// </summary>
        public static int StartForPan
        {
            get
            {
                return -10000000;
            }
        }
        public static double ZMaxForSmoothTolerance
        {
            get
            {
                return 100;
            }
        }
        #endregion "Computational Constants"
        //******************************************************************************    

        #region "Hardware Constants"
        public static int BinaryInputCount
        {
            // Eight inputs. The C00 to C07 constants and the eight-matrix calibration arrays agree
            // with this count by value only, since none of them reads this property.
            // AnalogOvercurrentChannelCount and AnalogThermalChannelCount are also 8, each as its
            // own literal.
            get
            {
                return 8;
            }
        }
        /// <summary>
        /// 10, the same as CountActualBinary, with no link between them.
        /// </summary>
        public static int HarmonicCount
        {
            get
            {
                return 10;
            }
        }
        /// <summary>
        /// This and AnalogCurrentOutputCount feed the two signal-count sums below, so changing
        /// either one changes those sums. ChannelCount, also 12, is a literal and would not follow.
        /// </summary>
        public static int AnalogVoltageOutputCount
        {
            get
            {
                return 6;
            }
        }
        public static int AnalogCurrentOutputCount
        {
            get
            {
                return 6;
            }
        }
        /// <summary>
        /// 6 voltage + 6 current outputs = 12.
        /// </summary>
        public static int NumberOFSignalsBeforActualInMainLineItem
        {
            get
            {
                return AnalogVoltageOutputCount + AnalogCurrentOutputCount;
            }
        }
        /// <summary>
        /// Voltage outputs plus current outputs counted twice: 6 + 6 + 6 = 18.
        /// </summary>
        public static int NumberOFSignalsForActual
        {
            get
            {
                return AnalogVoltageOutputCount + AnalogCurrentOutputCount + AnalogCurrentOutputCount;
            }
        }
        /// <summary>
        /// The other and self channel counts are both 12, and the overcurrent and thermal counts
        /// are both 8. All four are literals.
        /// </summary>
        public static int AnalogOtherChannelCount
        {
            get
            {
                return 12;
            }
        }
        public static int AnalogOvercurrentChannelCount
        {
            get
            {
                return 8;
            }
        }
        public static int AnalogSelfChannelCount
        {
            get
            {
                return 12;
            }
        }
        public static int AnalogThermalChannelCount
        {
            get
            {
                return 8;
            }
        }
        #endregion "Hardware Constants"
        //******************************************************************************    

        #region "Color Constants"
        public static int MaxNumberOfAnalogSignals
        {
            // 25 is a literal. It is not tied to the 12 output channels or to the 18 signals
            // counted above.
            get
            {
                return 25;
            }
        }
        /// <summary>
        /// Color.FromArgb with three arguments gives full opacity. These getters build a new Color
        /// value on each read, and since Color is a struct, no shared object is handed out.
        /// </summary>
        public static Color NonTrippingColor
        {
            get
            {
                return Color.FromArgb(0, 128, 128);
            }
        }
        /// <summary>
        /// Same RGB value as NonTrippingColor, so the two cannot be told apart on screen.
        /// </summary>
        public static Color DoNotTestColor
        {
            get
            {
                return Color.FromArgb(0, 128, 128);
            }
        }
        /// <summary>
        /// (0, 0, 128) is also the value of VectorCurrent2Color.
        /// </summary>
        public static Color TrippingColor
        {
            get
            {
                return Color.FromArgb(0, 0, 128);
            }
        }
        /// <summary>
        /// (180, 0, 0) is a darker red than VectorCurrentColor's (255, 0, 0).
        /// </summary>
        public static Color StartingColor
        {
            get
            {
                return Color.FromArgb(180, 0, 0);
            }
        }
        /// <summary>
        /// Same RGB value as StartingColor.
        /// </summary>
        public static Color ShowOnlyColor
        {
            get
            {
                return Color.FromArgb(180, 0, 0);
            }
        }
        public static Color ExtendedColor
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        /// <summary>
        /// Same RGB value as ExtendedColor.
        /// </summary>
        public static Color AlarmColor
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        /// <summary>
        /// (192, 192, 192) matches VectorIBiasIdiffColorC_LL and VectorZCAColor.
        /// </summary>
        public static Color ToleranceColor
        {
            get
            {
                return Color.FromArgb(192, 192, 192);
            }
        }
        /// <summary>
        /// A 224 grey, lighter than ToleranceColor's 192 and VectorMajorColor's 200.
        /// </summary>
        public static Color GridColor
        {
            get
            {
                return Color.FromArgb(224, 224, 224);
            }
        }
        /// <summary>
        /// (0, 0, 255) is shared with VectorVoltageColor, SignalColor3, VectorCalculatedColor,
        /// KneePointVoltageColor and several of the vector colours below.
        /// </summary>
        public static Color ZTCharacteristicColor
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        /// <summary>
        /// Voltage vectors are blue and current vectors red, and the knee-point voltage and current
        /// colours below repeat this pair.
        /// </summary>
        public static Color VectorVoltageColor
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        public static Color VectorCurrentColor
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }
        public static Color VectorCurrent2Color
        {
            get
            {
                return Color.FromArgb(0, 0, 128);
            }
        }
        /// <summary>
        /// (0, 128, 0) is the same green as ExtendedColor, AlarmColor and SignalColor2.
        /// </summary>
        public static Color VectorPowersColor
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        /// <summary>
        /// Black, the same as VectorFontColor, while VectorFillColor is white.
        /// </summary>
        public static Color VectorZFaultColor
        {
            get
            {
                return Color.FromArgb(0, 0, 0);
            }
        }
        public static Color VectorFillColor
        {
            get
            {
                return Color.FromArgb(255, 255, 255);
            }
        }
        public static Color VectorFontColor
        {
            get
            {
                return Color.FromArgb(0, 0, 0);
            }
        }
        public static Color VectorMajorColor
        {
            get
            {
                return Color.FromArgb(200, 200, 200);
            }
        }


        /// <summary>
        /// SignalColor1 to 3 use the same red, green and blue order as the vector bin colours.
        /// </summary>
        public static Color SignalColor1
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }
        public static Color SignalColor2
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        public static Color SignalColor3
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        public static Color BinaryColor
        {
            get
            {
                return Color.FromArgb(255, 192, 128); //Orange
            }
        }


        /// <summary>
        /// The ten binary vector colours repeat a three-colour cycle: red, green, blue.
        /// </summary>
        public static Color VectorBin1Color
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }
        public static Color VectorBin2Color
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        public static Color VectorBin3Color
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        public static Color VectorBin4Color
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }
        public static Color VectorBin5Color
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        public static Color VectorBin6Color
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        public static Color VectorBin7Color
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }
        public static Color VectorBin8Color
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        public static Color VectorBin9Color
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        public static Color VectorBin10Color
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }


        /// <summary>
        /// The same blue as VectorZCNColor and VectorBin3Color.
        /// </summary>
        public static Color VectorCalculatedColor
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        /// <summary>
        /// The LN and LL sets use the same six colours as the ZAN to ZCA impedance vectors.
        /// </summary>
        public static Color VectorIBiasIdiffColorA_LN
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }
        public static Color VectorIBiasIdiffColorB_LN
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        public static Color VectorIBiasIdiffColorC_LN
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        public static Color VectorIBiasIdiffColorA_LL
        {
            get
            {
                return Color.FromArgb(255, 0, 128);
            }
        }
        public static Color VectorIBiasIdiffColorB_LL
        {
            get
            {
                return Color.FromArgb(128, 0, 0);
            }
        }
        public static Color VectorIBiasIdiffColorC_LL
        {
            get
            {
                return Color.FromArgb(192, 192, 192);
            }
        }
        public static Color VectorZANColor
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }
        public static Color VectorZBNColor
        {
            get
            {
                return Color.FromArgb(0, 128, 0);
            }
        }
        public static Color VectorZCNColor
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        public static Color VectorZABColor
        {
            get
            {
                return Color.FromArgb(255, 0, 128);
            }
        }
        public static Color VectorZBCColor
        {
            get
            {
                return Color.FromArgb(128, 0, 0);
            }
        }
        public static Color VectorZCAColor
        {
            get
            {
                return Color.FromArgb(192, 192, 192);
            }
        }
        /// <summary>
        /// The knee-point voltage and current colours repeat the vector voltage and current
        /// colours, blue and red.
        /// </summary>
        public static Color KneePointVoltageColor
        {
            get
            {
                return Color.FromArgb(0, 0, 255);
            }
        }
        public static Color KneePointCurrentColor
        {
            get
            {
                return Color.FromArgb(255, 0, 0);
            }
        }
        #endregion "Color Constants"
        //******************************************************************************    

        #region "For Transient Goose"
        public static Color LinkColor { get; } = Color.FromArgb(165, 165, 251);
        /// <summary>
        /// Unlike the getter-based colours above, these auto-properties with initializers are
        /// evaluated once during type initialization, and each read returns that stored value.
        /// </summary>
        public static Color BrokenColor { get; } = Color.FromArgb(250, 165, 250);
        public static Color ErrorColor { get; } = Color.FromArgb(255, 100, 100);
        
        public static Color DistinguishRowColor { get; } = Color.FromArgb(255, 255, 180);
        public static Color OrangeColor { get; } = Color.FromArgb(255, 192, 0);
        public static Color BlueColor { get; } = Color.FromArgb(0, 192, 255);
        /// <summary>
        /// Equal to the getter-based ExtendedColor, (0, 128, 0), but the two are kept as separate
        /// members.
        /// </summary>
        public static Color GreenColor { get; } = Color.FromArgb(0, 128, 0);
        #endregion "For Transient Goose"
        //******************************************************************************    

        #region "For Box Group"
        public static Color DefaultBorderColorOfGroupBox { get; } = Color.FromArgb(unchecked((int)(0xFF808080)));
        /// <summary>
        /// Same unchecked ARGB cast as above, with opaque alpha.
        /// </summary>
        public static Color DefaultTextForeColorOfGroupBox { get; } = Color.FromArgb(unchecked((int)(0xFF0000A0)));
        /// <summary>
        /// Same unchecked ARGB cast as above, with opaque alpha.
        /// </summary>
        public static Color DefaultTextBackColorOfGroupBox { get; } = Color.FromArgb(unchecked((int)(0xFFF0F0F0)));
        private static System.Drawing.Font defaultFontOfGroupBox = null;
        public static System.Drawing.Font DefaultFontOfGroupBox { get => defaultFontOfGroupBox; }
        #endregion "For Box Group"
        //******************************************************************************    

        #region "Hardware"
        public static double VmaxDCHardwareNewFirmware
        {
            // 150 is a literal.
            get
            {
                return 150;
            }
        }

        #region "Calibration"
        /// <summary>
        /// The analog-output calibration grid is 12 rows by 4 columns. The voltage and current grid
        /// below also has 12 rows, but only 2 columns.
        /// </summary>
        public static int CountCalibrationAnalogOutputRows
        {
            get
            {
                return 12;
            }
        }
        public static int CountCalibrationAnalogOutputColumns
        {
            get
            {
                return 4;
            }
        }

        public static int CountCalibrationVoltageCurrentRows
        {
            get
            {
                return 12;
            }
        }
        public static int CountCalibrationVoltageCurrentColumns
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// The binary-input grid is 11 rows by 9 columns.
        /// </summary>
        public static int CountCalibrationBinaryInputRows
        {
            get
            {
                return 11;
            }
        }
        public static int CountCalibrationBinaryInputColumns
        {
            get
            {
                return 9;
            }
        }
        public static int CountCalibrationAnalogInputRowsOnlyCurrent
        {
            get
            {
                return 12;
            }
        }

        /// <summary>
        /// 36 rows is three times the 12 of CountCalibrationAnalogInputRowsOnlyCurrent, though both
        /// are literals.
        /// </summary>
        public static int CountCalibrationAnalogInputRows
        {
            get
            {
                return 36;
            }
        }
        public static int CountCalibrationAnalogInputColumns
        {
            get
            {
                return 2;
            }
        }


        public static int StartOfActualAfterCalibration
        {
            get
            {
                return 26;
            }
        }


        public static double ToleranceForPhase
        {
            get
            {
                return 530;
            }
        }


        /// <summary>
        /// Every calibration matrix is a fresh 3×3 array on each read, so a caller that changes its
        /// copy does not affect other callers. In the third row, DoubleMin and DoubleMax bound only
        /// the second and third columns, so that row accepts any value.
        /// </summary>
        public static double[,] Calibration_Zero
        {
            // In this matrix and in every matrix below, the first column of row 3 equals that of
            // row 2, so the third row repeats the second row's centre with open bounds.
            get
            {
                // The first two rows bracket 0 with −1 and +1. The third row uses the arithmetic
                // limits as an unbounded range.
                return new double[3, 3]
                {
                        {0,       -1,   +1},
                        {0,       -1,   +1},
                        {0,  DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// In the first two rows the second and third columns bracket the first column. Example:
        /// 54500 ≤ 55600 ≤ 56500.
        /// </summary>
        public static double[,] CalibrationAnalogOutputVoltageValuesDC
        {
            // Row 2 allows 0 to 108000, exactly 0 to twice its centre of 54000. Row 1 is narrower:
            // 1100 below and 900 above 55600.
            get
            {
                return new double[3, 3]
                {
                        {55600,  54500, 56500},
                        {54000,      0, 108000},
                        {54000,   DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 narrows to 53800 to 55000 around 54500, which is 700 below and 500 above. Rows 2
        /// and 3 are the same as in the main DC voltage matrix.
        /// </summary>
        public static double[,] CalibrationAnalogOutputVoltageValuesDC_Aux
        {
            get
            {
                return new double[3, 3]
                {
                        {54500,  53800, 55000},
                        {54000,      0, 108000},
                        {54000,   DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 spans 40900 to 43250 around 42000, which is 1100 below and 1250 above. Row 2 again
        /// runs from 0 to twice its centre, 84000.
        /// </summary>
        public static double[,] CalibrationAnalogOutputCurrentValuesDC
        {
            get
            {
                return new double[3, 3]
                {
                        {42000, 40900, 43250},
                        {42000,     0, 84000},
                        {42000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Rows 1 and 2 are the same here: ±100 around 50000, which is ±0.2%.
        /// </summary>
        public static double[,] CalibrationAnalogOutputVoltageValuesAC
        {
            get
            {
                return new double[3, 3]
                {
                        {50000, 49900, 50100},
                        {50000, 49900, 50100},
                        {50000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 allows 60 below and 80 above 50000. Row 2 widens to ±10000, which is ±20%.
        /// </summary>
        public static double[,] CalibrationAnalogOutputCurrentValuesAC
        {
            get
            {
                return new double[3, 3]
                {
                        {50000,  49940,  50080},
                        {50000,  40000,  60000},
                        {50000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is uneven around 5000, 1500 below and 2500 above. Row 2 runs from 0 to 8000.
        /// </summary>
        public static double[,] CalibrationAnalogOutputVoltageTime
        {
            get
            {
                return new double[3, 3]
                {
                        {5000,   3500,  7500},
                        {5000,      0,  8000},
                        {5000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1's centre, 2200, differs from the 4300 of rows 2 and 3, so the first column is not
        /// constant down this matrix. Row 1 spans 400 to 4000.
        /// </summary>
        public static double[,] CalibrationAnalogOutputCurrentTime
        {
            get
            {
                return new double[3, 3]
                {
                        {2200,    400,  4000},
                        {4300,     0,  7000},
                        {4300, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is ±60 around 1660. Row 2 spans 95 to 3705, which is 1805 on either side of 1900,
        /// about ±95%.
        /// </summary>
        public static double[,] CalibrationVoltageCurrentSPI
        {
            get
            {
                return new double[3, 3]
                {
                        {1660, 1600,   1720},
                        {1900,   95,   3705},
                        {1900, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is uneven, 3500 below and 1500 above 95500. Row 2 runs from 0 to 200000, twice its
        /// centre.
        /// </summary>
        public static double[,] CalibrationVoltageCurrentValue
        {
            get
            {
                return new double[3, 3]
                {
                        {95500, 92000,  97000},
                        {100000,     0, 200000},
                        {100000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Rows 1 and 2 are identical, ±300 around 1500, which is ±20%.
        /// </summary>
        public static double[,] CalibrationBinaryInput_DryY1_Spi_Old
        {
            get
            {
                return new double[3, 3]
                {
                        { 1500,  1200,  1800},
                        { 1500,  1200,  1800},
                        { 1500,  DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 runs 500 below and 300 above 20700. Row 2 is ±20% of 20500, so 16400 to 24600.
        /// </summary>
        public static double[,] CalibrationBinaryInput_DryY1_Spi_New
        {
            get
            {
                return new double[3, 3]
                {
                        {20700, 20200, 21000},
                        {20500, 16400, 24600},
                        {20500, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 2 is uneven: 2400 is half of 4800 and 5760 is 1.2 times it, so the bounds are −50%
        /// and +20%.
        /// </summary>
        public static double[,] CalibrationBinaryInput_DryY2_Spi_New
        {
            get
            {
                return new double[3, 3]
                {
                        {4600, 4200,  5020},
                        {4800, 2400,  5760},
                        {4800, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 allows ±20 around 10000, which is ±0.2%. Row 2 allows ±20%.
        /// </summary>
        public static double[,] CalibrationBinaryInput_DryY2_DCValue
        {
            get
            {
                return new double[3, 3]
                {
                        {10000, 9980,  10020},
                        {10000, 8000,  12000},
                        {10000, DoubleMin, DoubleMax}
                };
            }
        }
        /// <summary>
        /// Both bounded rows are ±65 around 325, which is ±20%.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet188_Spi_Old
        {
            get
            {
                return new double[3, 3]
                {
                        { 325, 260, 390},
                        { 325, 260, 390},
                        { 325, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is ±100 around 3500. Row 2 is ±20%, so 2800 to 4200.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet188_Spi_New
        {
            get
            {
                return new double[3, 3]
                {
                        { 3500, 3400,  3600},
                        { 3500, 2800,  4200},
                        { 3500, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is ±20 around 30000. Row 2 is ±20%, so 24000 to 36000.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet188_DCValue
        {
            get
            {
                return new double[3, 3]
                {
                        {30000, 29980,   30020},
                        {30000, 24000,   36000},
                        {30000, DoubleMin, DoubleMax}
                };
            }
        }


        /// <summary>
        /// Holds one 3×3 matrix per input, eight in all, which matches BinaryInputCount. The jagged
        /// array and every matrix in it are newly built on each read. In the first row of each
        /// matrix only the first column is set; the second and third columns are 0.
        /// </summary>
        public static double[][,] CalibrationBinaryInput_Wet188_Spi
        {
            // In each matrix, the second-row bounds lie 100000000 below and above the centre, 20%
            // of 500000000. The first rows come in equal pairs (inputs 1 and 2 share 500006870, 3
            // and 4 share 500006630, and so on), while the second rows differ for every input.
            get
            {
                return new double[][,]
                {
                        new double[3, 3]
                        {
                                {500006870,  0,                  0                   },
                                {500006720,  400006720,          600006720           },
                                {500006720,  DoubleMin,         DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {500006870,  0,                  0                   },
                                {500006670,  400006670,          600006670           },
                                {500006670,  DoubleMin,         DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {500006630, 0,                  0                    },
                                {500006470, 400006470,          600006470            },
                                {500006470, DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {500006630, 0,                  0                    },
                                {500006450, 400006450,          600006450            },
                                {500006450, DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {500006400, 0,                  0                    },
                                {500006250, 400006250,          600006250            },
                                {500006250, DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {500006400, 0,                  0                    },
                                {500006200, 400006200,          600006200            },
                                {500006200, DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {500006180, 0,                  0                    },
                                {500006050, 400006050,          600006050            },
                                {500006050, DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {500006180,  0,                  0                   },
                                {500005950,  400005950,          600005950           },
                                {500005950,  DoubleMin,          DoubleMax           }
                        }
                };
            }
        }

        /// <summary>
        /// Row 1 is ±50 around 50000. Row 2 is ±20%, so 40000 to 60000.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet188_ACValue
        {
            get
            {
                return new double[3, 3]
                {
                        {50000, 49950,  50050},
                        {50000, 40000,  60000},
                        {50000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// A plain tolerance of 100, the same as the Wet30 counterpart; the Wet45 one is 700.
        /// </summary>
        public static double CalibrationBinaryInput_Wet188_ACValue_Spi_Tol
        {
            get
            {
                return 100;
            }
        }


        /// <summary>
        /// Both bounded rows are ±134 around 670, which is ±20%.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet30_Spi_Old
        {
            get
            {
                return new double[3, 3]
                {
                        { 670, 536, 804},
                        { 670, 536, 804},
                        { 670, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is ±75 around 7425. Row 2 is ±20% of a different centre, 7460, so 5968 to 8952.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet30_Spi_New
        {
            get
            {
                return new double[3, 3]
                {
                        {7425, 7350,  7500},
                        {7460, 5968,  8952},
                        {7460, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is uneven, 10 below and 15 above 10000. Row 2 is ±20%.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet30_DCValue
        {
            get
            {
                return new double[3, 3]
                {
                        {10000,  9990,   10015},
                        {10000,  8000,   12000},
                        {10000,  DoubleMin, DoubleMax}
                };
            }
        }


        /// <summary>
        /// Same layout as the Wet188 array: eight matrices, one per input, built fresh on each
        /// read.
        /// </summary>
        public static double[][,] CalibrationBinaryInput_Wet30_Spi
        {
            // The second-row bounds lie 40000000 on either side of the centre, 20% of 200000000.
            // Unlike the Wet188 set, both the first and the second rows come in equal pairs:
            // inputs 1 and 2, 3 and 4, 5 and 6, and 7 and 8.
            get
            {
                return new double[][,]
                {
                        new double[3, 3]
                        {
                                {200006820,  0,                  0                   },
                                {200008250,  160008250,          240008250           },
                                {200008250,  DoubleMin,          DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {200006820,  0,                  0                   },
                                {200008250,  160008250,          240008250           },
                                {200008250,  DoubleMin,          DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {200006580,  0,                  0                   },
                                {200007900,  160007900,          240007900           },
                                {200007900,  DoubleMin,          DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {200006580,  0,                  0                   },
                                {200007900,  160007900,          240007900           },
                                {200007900,  DoubleMin,          DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {200006360,  0,                  0                   },
                                {200007650,  160007650,          240007650           },
                                {200007650,  DoubleMin,          DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {200006360,  0,                  0                   },
                                {200007650,  160007650,          240007650           },
                                {200007650,  DoubleMin,          DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {200006130,  0,                  0                   },
                                {200007700,  160007700,          240007700           },
                                {200007700,  DoubleMin,          DoubleMax           }
                        },
                        new double[3, 3]
                        {
                                {200006130,  0,                  0                   },
                                {200007700,  160007700,          240007700           },
                                {200007700,  DoubleMin,          DoubleMax           }
                        }
                };
            }
        }

        /// <summary>
        /// Row 1 is ±20 around 20000. Row 2 is ±20%, so 16000 to 24000.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet30_ACValue
        {
            get
            {
                return new double[3, 3]
                {
                        { 20000 , 19980    ,    20020    },
                        { 20000 , 16000    ,    24000    },
                        { 20000 , DoubleMin,    DoubleMax}
                };
            }
        }

        public static double CalibrationBinaryInput_Wet30_ACValue_Spi_Tol
        {
            get
            {
                return 100;
            }
        }



        /// <summary>
        /// Both bounded rows are ±90 around 450, which is ±20%.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet45_Spi_Old
        {
            get
            {
                return new double[3, 3]
                {
                        { 450, 360, 540},
                        { 450, 360, 540},
                        { 450, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is ±125 around 5175. Row 2 is ±20% of 5200, so 4160 to 6240.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet45_Spi_New
        {
            get
            {
                return new double[3, 3]
                {
                        {5175, 5050, 5300},
                        {5200, 4160, 6240},
                        {5200, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Rows 1 and 2 are identical, ±200 around 1000.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet45_DCValue_Old
        {
            get
            {
                return new double[3, 3]
                {
                        { 1000,  800,  1200},
                        { 1000,  800,  1200},
                        { 1000,  DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is ±150 around 9750. Row 2 is ±20% of 10000.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet45_DCValue_New
        {
            get
            {
                return new double[3, 3]
                {
                        { 9750,  9600,  9900},
                        {10000,  8000, 12000},
                        {10000,  DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Same eight-matrix layout. Here the second row is the same for all eight inputs, and only
        /// the first row differs.
        /// </summary>
        public static double[][,] CalibrationBinaryInput_Wet45_Spi
        {
            // The second-row bounds lie 37140000 on each side of 185701800, about 20%. The first
            // rows pair up as in the other two sets: 185356924 for inputs 1 and 2, 185356684 for 3
            // and 4, and so on.
            get
            {
                return new double[][,]
                {
                        new double[3, 3]
                        {
                                {185356924,  0,                  0                    },
                                {185701800,  148561800,          222841800            },
                                {185701800,  DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {185356924,  0,                  0                    },
                                {185701800,  148561800,          222841800            },
                                {185701800,  DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {185356684,  0,                  0                    },
                                {185701800,  148561800,          222841800            },
                                {185701800,  DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {185356684,  0,                  0                    },
                                {185701800,  148561800,          222841800            },
                                {185701800,  DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {185356460,  0,                  0                    },
                                {185701800,  148561800,          222841800            },
                                {185701800,  DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {185356460,  0,                  0                    },
                                {185701800,  148561800,          222841800            },
                                {185701800,  DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {185356224,  0,                  0                    },
                                {185701800,  148561800,          222841800            },
                                {185701800,  DoubleMin,          DoubleMax            }
                        },
                        new double[3, 3]
                        {
                                {185356224,  0,                  0                    },
                                {185701800,  148561800,          222841800            },
                                {185701800,  DoubleMin,          DoubleMax            }
                        }
                };
            }
        }




        /// <summary>
        /// Row 1 is ±30 around 1850. Row 2 is ±20% of 2000.
        /// </summary>
        public static double[,] CalibrationBinaryInput_Wet45_ACValue
        {
            get
            {
                return new double[3, 3]
                {
                        { 1850,  1820,  1880},
                        { 2000,  1600,  2400},
                        { 2000,  DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// 700 is seven times the Wet188 and Wet30 tolerances of 100.
        /// </summary>
        public static double CalibrationBinaryInput_Wet45_ACValue_Spi_Tol
        {
            get
            {
                return 700;
            }
        }


        /// <summary>
        /// Row 1 is 120 below and 100 above 13600. Row 2 runs 40000 on either side of 10000, so it
        /// admits negative values.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin9PlusG1_Spi
        {
            get
            {
                return new double[3, 3]
                {
                        {13600, 13480,  13700},
                        {10000, -30000, 50000},
                        {10000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is 135 below and 165 above 28735. Row 2 is ±50%, so 14000 to 42000.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin9PlusG1_Value
        {
            get
            {
                return new double[3, 3]
                {
                        {28735, 28600,  28900},
                        {28000, 14000,  42000},
                        {28000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// The middle row allows ±1000000 around zero, which is much wider than the ±5 in the first
        /// row.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin9MinusG1_Spi
        {
            get
            {
                return new double[3, 3]
                {
                        {0,    -5,         5},
                        {0, -1000000,  1000000},
                        {0, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// As in the binary-input arrays, row 1 has zeros in both bound columns. Row 2's bounds lie
        /// 360000000 on either side of 1800004720, 20% of 1800000000. The literal 2160004720
        /// exceeds the int range, so C# types it as uint before it becomes a double, still exactly.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin9ACG1_Spi
        {
            get
            {
                return new double[3, 3]
                {
                        {1882002720,         0,           0},
                        {1800004720,  1440004720,  2160004720},
                        {1800004720,  DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is ±100 around 18850. Row 2 is ±20% of 18000.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin9ACG1_Value
        {
            get
            {
                return new double[3, 3]
                {
                        {18850,  18750,  18950},
                        {18000,  14400,  21600},
                        {18000,  DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// 400 for Bin9, against 150 for Bin10.
        /// </summary>
        public static double CalibrationBinaryInput_Bin9_ACValue_Tolerance
        {
            get
            {
                return 400;
            }
        }

        /// <summary>
        /// Row 1 is 550 below and 450 above 29550. Row 2 is ±40% of 25620, so 15372 to 35868.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin10PlusG1_Spi
        {
            get
            {
                return new double[3, 3]
                {
                        {29550, 29000,  30000},
                        {25620, 15372,  35868},
                        {25620, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is 350 below and 150 above 22750. Row 2 is ±40% of 19000, so 11400 to 26600.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin10PlusG1_Value
        {
            get
            {
                return new double[3, 3]
                {
                        {22750, 22400,  22900},
                        {19000, 11400,  26600},
                        {19000, DoubleMin, DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 allows ±20 around 0, four times the ±5 of Bin9. Row 2 is the same ±1000000.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin10MinusG1_Spi
        {
            get
            {
                return new double[3, 3]
                {
                        {       0,     -20,        20},
                        {       0, -1000000,   1000000},
                        {       0, DoubleMin,    DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 2's bounds lie 19000000 on either side of 95004200, 20% of 95000000. Row 1 has zeros
        /// in its bound columns, like the Bin9 AC matrix.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin10ACG1_Spi
        {
            get
            {
                return new double[3, 3]
                {
                        {99504700,        0,          0},
                        {95004200,  76004200,  114004200},
                        {95004200,  DoubleMin,  DoubleMax}
                };
            }
        }

        /// <summary>
        /// Row 1 is 275 below and 105 above 10075. Row 2 is ±20% of 9500, so 7600 to 11400.
        /// </summary>
        public static double[,] CalibrationAnalogInput_Bin10ACG1_Value
        {
            get
            {
                return new double[3, 3]
                {
                        {10075,  9800,  10180},
                        {9500,   7600,  11400},
                        {9500,  DoubleMin, DoubleMax}
                };
            }
        }

        public static double CalibrationBinaryInput_Bin10_ACValue_Tolerance
        {
            get
            {
                return 150;
            }
        }
        #endregion "Calibration"
        #endregion "Hardware"
        //******************************************************************************    

        #region "Versioning"
        public static int VersionOfSoftwareInt
        {
            get
            {
                string s = "";
                // GetExecutingAssembly returns the assembly that contains this class, so the
                // number is that assembly's version. That can differ from the version of the
                // program that loads it.
                Version v = Assembly.GetExecutingAssembly().GetName().Version;

                s += v.Major.ToString();

                // Padding applies only to one-digit parts, so the later two-digit split holds only
                // while minor, build and revision are each below 100. A part such as 123 adds
                // three digits and shifts everything after it.
                if (v.Minor.ToString().Length == 1)
                    s += "0" + v.Minor.ToString();
                else
                    s += v.Minor.ToString();

                if (v.Build.ToString().Length == 1)
                    s += "0" + v.Build.ToString();
                else
                    s += v.Build.ToString();

                if (v.Revision.ToString().Length == 1)
                    s += "0" + v.Revision.ToString();
                else
                    s += v.Revision.ToString();

                // The major part is not padded here; the text versions below pad the whole number
                // instead.
                return int.Parse(s);
            }
        }

        /// <summary>
        /// Only IsStable writes this field, which starts at 0.
        /// </summary>
        private static int isStable = 0;
        public static bool IsStable
        {
            get
            {
                if (isStable == 0)
                {
                    // The result is cached in isStable, where 0 means not yet computed, 1 means
                    // stable and 2 means test, so the assembly version is read only on the first
                    // call. Characters 6 and 7 of the eight-digit version string are the revision;
                    // revision 0 counts as stable.
                    isStable = int.Parse(VersionOfSoftwareInt.ToString("0#######").Substring(6, 2)) == 0 ? 1 : 2;
                }
                // Every read after the first returns the cached answer, while VersionType rechecks
                // the version text each time. Both reach the same verdict because both rest on the
                // revision being 0.
                return isStable == 1;
            }
        }
        public static string VersionOfSoftwareTextWithPoint
        {
            get
            {
                // The format "0#######" pads the packed version to eight digits, so a one-digit
                // major still splits evenly. Example: 1020300 becomes "01020300", giving "01",
                // "02", "03" and "00".
                string s = VersionOfSoftwareInt.ToString("0#######");
                // Thanks to the padding, the substrings at 0, 2, 4 and 6 are each two characters
                // long, provided the major part has at most two digits and the other parts are
                // below 100.
                string h = s.Substring(0, 2);
                string m = s.Substring(2, 2);
                string l = s.Substring(4, 2);
                string o = s.Substring(6, 2);

                // int.Parse turns "00" into 0 for the Stable branch. Any other revision keeps its
                // two-digit text in front of "-Test".
                return h + "." + m + "." + l + "." + (int.Parse(o) == 0 ? "Stable" : o + "-Test");
            }
        }

        public static string VersionOfSoftwareTextWithoutPoint
        {
            get
            {
                return Constants.VersionOfSoftwareInt.ToString();
            }
        }
        #endregion "Versioning"
        //******************************************************************************    

        #region "Signal View"
        public static int MaximumNumberOfSignalInOperation
        {
            get
            {
                return 4;
            }
        }
        public static int MaxNumberOfOperation
        {
            get
            {
                return 20;
            }
        }
        /// <summary>
        /// A literal display text; code that compares against it must match case and spelling
        /// exactly.
        /// </summary>
        public static string ShowLissajousString
        {
            get
            {
                return "Lissajous";
            }
        }
        public static int Number_Of_Point_Omit_ForRMS
        {
            get
            {
                return 5;
            }
        }
        public static double VandIMaxForSignalView
        {
            get
            {
                return 10000;
            }
        }
        /// <summary>
        /// MaxHScrolSignal, 1.0E+6, is a thousand times this 1000.
        /// </summary>
        public static double MaxTrackBarSignal
        {
            get
            {
                return 1000.0;
            }
        }
        public static double MaxHScrolSignal
        {
            get
            {
                return 1.0E+6;
            }
        }
        /// <summary>
        /// 1200 points per graph, a literal independent of NumberOfTransientGraphs.
        /// </summary>
        public static int NumberOfPointInGraph
        {
            get
            {
                return 1200;
            }
        }
        public static int NumberOfLineItemPart
        {
            get
            {
                return 4;
            }
        }
        public static int NumberOfTransientGraphs
        {
            get
            {
                return 100;
            }
        }
        public static int NumberOfSignalInTransientGraphs
        {
            get
            {
                return 100;
            }
        }
        /// <summary>
        /// 4000, the same as the trigger, state and delay time maxima below, each its own literal.
        /// </summary>
        public static double SignalViewTMaxToShowWithOptimization
        {
            get
            {
                return 4000;
            }
        }
        /// <summary>
        /// A new list is built on each read, so changes made by a caller do not carry over to later
        /// reads.
        /// </summary>
        public static List<string> LinkToXrioContexMenuItems
        {
            get
            {
                return new List<string>() { "Link to XRio", "Remove Link", "Go to Linked Value" };
            }
        }
        #endregion "Signal View"
        //******************************************************************************    

        #region "XrioEditor"
        public static string NoneSignal
        {
            get
            {
                // The angle brackets keep it from colliding with any name RegBlockID accepts,
                // since that pattern allows only upper-case letters, digits and underscores.
                return "<<none>>";
            }
        }
        /// <summary>
        /// The text comes from the enum description, so renaming that description also changes this
        /// string.
        /// </summary>
        public static string NotUsedString
        {
            get
            {
                return BinaryInputContactTargets.Not_Used.GetDescription();
            }
        }
        /// <summary>
        /// "End of State", "Logic" and "End of Test" are plain texts. The two with spaces also fall
        /// outside RegBlockID.
        /// </summary>
        public static string EndOfState
        {
            get
            {
                return "End of State";
            }
        }
        public static string Logic
        {
            get
            {
                return "Logic";
            }
        }
        public static string EndOfTest
        {
            get
            {
                return "End of Test";
            }
        }
        #endregion "XrioEditor"
        //******************************************************************************    

        #region "For Load XRio"
        public static double GlobalFrequencyForLoadXRio { set; get; }
        #endregion "For Load XRio"
        //******************************************************************************    

        #region "Control Properties"
        public static double ReadOnlyBrightnessFactor
        {
            // Above 1, so scaling a colour channel by it raises the channel: 150 × 1.3 = 195. A
            // channel above 196 would pass 255 when scaled, since 197 × 1.3 = 256.1.
            get
            {
                return 1.3;
            }
        }
        #endregion "Control Properties"
        //******************************************************************************    

        #region "Physical Constants"
        public static double[] PhaseShifting
        {
            // A new seven-element array on each read, so a caller may change its copy without
            // affecting others. Entries 0 and 6 are both 0.
            get
            {
                return new double[]
                {
                        0,
                        -120,
                        120,
                        30,
                        -90,
                        150,
                        0
                };
            }
        }
        /// <summary>
        /// 12 equals the six voltage outputs plus the six current outputs, but it is a literal, so
        /// it does not follow a change to either output count. CountActualAnalog is also 12.
        /// </summary>
        public static int ChannelCount
        {
            get
            {
                return 12;
            }
        }
        public static int BinaryOutputCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// 1000, a literal.
        /// </summary>
        public static int MaximumRepetition
        {
            get
            {
                return 1000;
            }
        }
        /// <summary>
        /// At 5000 samples per second, one sample lasts 0.0002 s.
        /// </summary>
        public static double NominalComtradeSampleRate
        {
            get
            {
                return 5000;
            }
        }
        /// <summary>
        /// 0.00005 s is 1/20000 s.
        /// </summary>
        public static double TimeCoeficcient
        {
            get
            {
                return 0.00005;
            }
        }
        /// <summary>
        /// 4 matches the four decimal places of DeltaOfBaseTime, 0.0001, though neither is derived
        /// from the other.
        /// </summary>
        public static int TimeRound
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Reuses the overcurrent point count, so this maximum is 500.
        /// </summary>
        public static double IdiffbiasMax
        {
            get
            {
                return NumberofPointsInOvercurrentCharacteristic;
            }
        }


        /// <summary>
        /// 50, a literal.
        /// </summary>
        public static int MaximumNumberOfShotOnSearchLine
        {
            get
            {
                return 50;
            }
        }
        #endregion "Physical Constants"
        //******************************************************************************    

        #region "Miscellaneous Constants"
        public static float BoldSignalWidth
        {
            // These are floats, so they can go straight to System.Drawing members that take a
            // float width, such as a Pen's width. Bold is twice the normal width.
            get
            {
                return 2;
            }
        }
        public static float NotBoldSignalWidth
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// In case of moving mouse top of form, cursor if forbidden for some seconds, for showing error message
        /// </summary>
        public static int CursurForbidden
        {
            get
            {
                return 3000;
            }
        }
        public static int ErrorMessage
        {
            // ErrorMessage, 5000, and ShowMessageInterval, 2000, are ints, like CursurForbidden's
            // 3000 above.
            get
            {
                return 5000;
            }
        }
        public static int ShowMessageInterval
        {
            get
            {
                return 2000;
            }
        }
        public static int MaxFragInFrameRamp
        {
            get
            {
                return 5000;
            }
        }
        /// <summary>
        /// 1500 is a double literal.
        /// </summary>
        public static double MaxFrequency
        {
            get
            {
                return 1500;
            }
        }
        public static int MaxNumberOfRedLine
        {
            get
            {
                return 40;
            }
        }

        //For DC-Delay

        public static double DcDelayMax
        {
            // The DC delay range runs from IminOverCurrent, 0.001, up to this 10.
            get
            {
                return 10;
            }
        }
        /// <summary>
        /// Also follows IminOverCurrent, 0.001.
        /// </summary>
        public static double DcDelayMin
        {
            get
            {
                return IminOverCurrent;
            }
        }


        /// <summary>
        /// Same step as DeltaOfBaseTime, 0.1 ms.
        /// </summary>
        public static double deltatContiuousRamp
        {
            get
            {
                return 0.0001; //0.1 ms
            }
        }


        /// <summary>
        /// Also follows IminOverCurrent, 0.001.
        /// </summary>
        public static double TminForTriggerTimeOut
        {
            get
            {
                return IminOverCurrent;
            }
        }
        public static double TMaxForTriggerTimeOut
        {
            // 4000, equal to TmaxForTimeOutForAllStates, ZTTMax, TestDelayTMax and
            // RepetitionDelayTMax; all are separate literals.
            get
            {
                return 4000;
            }
        }
        public static double TminForDeltaForQuick
        {
            // 0.01 is ten times TminForDeltaForStepRamp, which follows IminOverCurrent.
            get
            {
                return 0.01; //10 ms
            }
        }
        /// <summary>
        /// Also follows IminOverCurrent, 0.001.
        /// </summary>
        public static double TminForDeltaForStepRamp
        {
            get
            {
                return IminOverCurrent;
            }
        }
        public static double TmaxForTimeOutForAllStates
        {
            get
            {
                return 4000;
            }
        }
        /// <summary>
        /// 400 is a tenth of the 4000 used for all states.
        /// </summary>
        public static double TmaxForTimeOutForContinuousRamp
        {
            get
            {
                return 400;
            }
        }


        public static double ZTTMax
        {
            get
            {
                return 4000;
            }
        }
        public static double TestDelayTMax
        {
            get
            {
                return 4000;
            }
        }

        public static double RepetitionDelayTMax
        {
            get
            {
                return 4000;
            }
        }
        #endregion "Miscellaneous Constants"
        //******************************************************************************    

        #region "For Flash Parametr"
        public static int MaxNumberOfZoneCircle
        {
            // 40, the same as MaxNumberOfRedLine but a separate literal.
            get
            {
                return 40;
            }
        }
        /// <summary>
        /// Fixed lengths with no derivation in this class. The two main read lengths, 156 and 200,
        /// differ.
        /// </summary>
        public static int LenSatteliteOrQuickData
        {
            get
            {
                return 297;
            }
        }
        public static int LenSSP_ReadMain1
        {
            get
            {
                return 156;
            }
        }
        public static int LenSSP_ReadMain2
        {
            get
            {
                return 200;
            }
        }
        /// <summary>
        /// 12 and 10 are literals, and CountActualBinary is two more than BinaryInputCount.
        /// </summary>
        public static int CountActualAnalog
        {
            get
            {
                return 12;
            }
        }
        public static int CountActualBinary
        {
            get
            {
                return 10;
            }
        }
        /// <summary>
        /// Same value as No_Input_Assigned, 20, so the two states cannot be told apart by value
        /// alone.
        /// </summary>
        public static int Not_Toggle
        {
            get
            {
                return 20;
            }
        }
        /// <summary>
        /// 30 differs from both 20-valued states, so this is the only one of the three that can be
        /// recognised by value alone.
        /// </summary>
        public static int Binnary_Toggled
        {
            get
            {
                return 30;
            }
        }
        public static int No_Input_Assigned
        {
            get
            {
                return 20;
            }
        }
        #endregion "For Flash Parametr"
        //******************************************************************************    

        #region "For Compute"
        public static int Byte_Of_TestResultData
        {
            // 24, a literal.
            get
            {
                return 24;
            }
        }
        public static int MaxX_VIStarting
        {
            get
            {
                return 1000;
            }
        }
        /// <summary>
        /// 72500, an int literal.
        /// </summary>
        public static int MaxLengthOfAnalogActualValue
        {
            get
            {
                return 72500;
            }
        }
        /// <summary>
        /// The same 0.0001 as deltatContiuousRamp and twice TimeCoeficcient, 0.00005; all three are
        /// separate literals.
        /// </summary>
        public static double DeltaOfBaseTime
        {
            get
            {
                return 0.0001; //0.1 ms
            }
        }

        #endregion
        //******************************************************************************    

        #region "For user define tables"
        public static int UserDefineTablesRowCount
        {
            // 20 rows, a literal.
            get
            {
                return 20;
            }
        }

        #endregion
        //******************************************************************************    

        #region "For auto calibration"

        public static double CalibrationBinaryInputAddDegreeForBinary0246
        {
            // The two four-input groups get different additions, 5800 and 6700, while Binary9 and
            // Binary10 share 650.
            get
            {
                return 5800;
            }
        }

        public static double CalibrationBinaryInputAddDegreeForBinary1357
        {
            get
            {
                return 6700;
            }
        }

        public static double CalibrationBinaryInputAddDegreeForBinary9
        {
            get
            {
                return 650;
            }
        }

        public static double CalibrationBinaryInputAddDegreeForBinary10
        {
            get
            {
                return 650;
            }
        }

        #endregion
        //******************************************************************************    

        #region "For Overcurrent"
        public static int NumberOfFilter
        {
            // Fixed at 7, the same as DistanceFaultTypeCount; the two are separate constants.
            get
            {
                return 7;
            }
        }
        /// <summary>
        /// The show minimum, 53, is above the hide minimum, 17, and
        /// MaximumOfShowOfOvercurrentMoreDetail is 500.
        /// </summary>
        public static int MinimumOfShowOfOvercurrentMoreDetail
        {
            get
            {
                return 53;
            }
        }
        public static int MinimumOfHideOfOvercurrentMoreDetail
        {
            get
            {
                return 17;
            }
        }
        /// <summary>
        /// Maximum z in overcurrent characteristic
        /// </summary>
        public static int MaximumOfShowOfOvercurrentMoreDetail
        {
            get
            {
                return 500;
            }
        }
        #endregion "For Overcurrent"
        #region "Report tree labels and element names"
        /// <summary>
        /// Texts of the report tree nodes; they read as the words of their names, like the
        /// literal node texts of the other report settings.
        /// </summary>
        public const string StringAMProOvercurrentReportForms = "AMProOvercurrent";
        /// <summary>
        /// As consts, these texts are copied into each compiled caller, so a changed label reaches
        /// another assembly only when that assembly is rebuilt.
        /// </summary>
        public const string StringAbstractTitle_s = "Abstract";
        public const string StringTestState_s = "Test State";
        public const string StringSummary_s = "Summary";
        public const string StringDetail_s = "Detail";
        public const string StringDateAndTime_s = "Date and Time";
        public const string StringFormatType_s = "Format Type";
        public const string StringPersian_s = "Persian";
        public const string StringChristian_s = "Christian";
        public const string StringCases_s = "Cases";
        public const string StringStartDateAndTime_s = "Start Date and Time";
        public const string StringEndDateAndTime_s = "End Date and Time";
        public const string StringTimeElapsed_s = "Time Elapsed";
        public const string StringReportDateAndTime = "Report Date and Time";
        public const string StringLocation_s = "Location";
        public const string StringTestModule_s = "Test Module";
        public const string StringComment = "Comment";
        public const string StringTestedBy = "Tested By";
        public const string StringTestObjectGeneralData_s = "Test Object - General Data";
        public const string StringDeviceSettings_s = "Device Settings";
        public const string StringSubstationBay_s = "Substation/Bay";
        public const string StringDevice_s = "Device";
        public const string StringNominalValue_s = "Nominal Value";
        public const string StringResidualVoltageCurrentFactors_s = "Residual Voltage/Current Factors";
        public const string StringLimitsTitle_s = "Limits";
        public const string StringDebounceDeglitchFilters_s = "Debounce/Deglitch Filters";
        public const string StringOverloadDetection_s = "Overload Detection";
        public const string StringOtherRIOFunctions_s = "Other RIO Functions";
        public const string StringTestObjectOvercurrentParameters_s = "Test Object - Overcurrent Parameters";
        public const string StringCharacteristicsTitle_s = "Characteristics";
        public const string StringElements_s = "Elements";
        public const string StringDirectionalPlane_s = "Directional Plane";
        public const string StringTolerancesReport_s = "Tolerances";
        public const string StringCustomReport_s = "Custom Report";
        public const string StringHardwareConfiguration_s = "Hardware Configuration";
        public const string StringTestEquipment_s = "Test Equipment";
        public const string StringHardwareCheck_s = "Hardware Check";
        public const string StringAnalogOutputs_s = "Analog Outputs";
        public const string StringBinaryAnalogInputs_s = "Binary/Analog Inputs";
        public const string StringBinaryOutputs_s = "Binary Outputs";
        public const string StringAnalogDCInput_s = "Analog DC Input";
        public const string StringLinkedXRIOReferences_s = "Linked XRIO References";
        public const string StringTestSettings_s = "Test Settings";
        public const string StringFaultInception_s = "Fault Inception";
        public const string StringTimes_s = "Times";
        public const string StringOther_s = "Other";
        public const string StringPickUpDropOffContact_s = "PickUp/DropOff Contact";
        public const string StringAuxiliaryBinaryOutputs_s = "Auxiliary Binary Outputs";
        public const string StringTriggerDetails_s = "Trigger Details";
        public const string StringTestResults_s = "Test Results";
        public const string StringShotTest_s = "Shot Test";
        public const string StringTable_s = "Table";
        public const string StringShortTable_s = "Short Table";
        public const string StringCharacteristicPlane_s = "Characteristic Plane";
        public const string StringSignalView_s = "Signal View";
        public const string StringVectorView_s = "Vector View";
        public const string StringCursorData_s = "Cursor Data";
        public const string StringDCPowerGraph_s = "DC Power Graph";
        public const string StringFinalShots_s = "Final Shots";
        public const string StringPickupDropOffTest_s = "Pickup/DropOff Test";
        /// <summary>
        /// The labels from L1-E to L3L1 make six, and L1L2L3 is a seventh. The shown code does not
        /// link them to DistanceFaultTypeCount, which is also 7.
        /// </summary>
        public const string StringL1E_s = "L1-E";
        public const string StringL2E_s = "L2-E";
        public const string StringL3E_s = "L3-E";
        public const string StringL1L2_s = "L1L2";
        public const string StringL2L3_s = "L2L3";
        public const string StringL3L1_s = "L3L1";
        public const string StringL1L2L3_s = "L1L2L3";
        public const string StringL1_s = "L1";
        public const string StringL2_s = "L2";
        public const string StringL3_s = "L3";
        public const string StringI2_s = "I2";
        public const string StringI30String = "3I0";
        /// <summary>
        /// XML element names; each is the name of what it stores.
        /// </summary>
        public const string BinaryOutputHardwareConfiguration = "BinaryOutputHardwareConfiguration";
        /// <summary>
        /// Each element name matches its constant's name letter for letter, so renaming a constant
        /// need not change the stored name, as long as the string stays the same.
        /// </summary>
        public const string XRio_Block_Report = "XRio_Block_Report";
        public const string isSelected = "isSelected";
        public const string title = "title";
        public const string table = "table";
        #endregion "Report tree labels and element names"

        #region "Test defaults"
        /// <summary>
        /// The value RIO parameters take as their unbounded limit, the same 1e16 the other
        /// parameter blocks use.
        /// </summary>
        public const double RioInfinity = DoubleMax;
        /// <summary>
        /// Degrees to radians.
        /// </summary>
        public const double ToRad = Math.PI / 180.0;
        /// <summary>
        /// The prefault frame is the first frame of a test.
        /// </summary>
        public const int IndexFramePrefault = 0;
        /// <summary>
        /// Trigger conditions of binary inputs 1 to 8.
        /// </summary>
        public const int C00 = 0, C01 = 1, C02 = 2, C03 = 3, C04 = 4, C05 = 5, C06 = 6, C07 = 7;
        /// <summary>
        /// The column of the CT excitation extra data that holds the whole result object.
        /// </summary>
        public static string VALUE_COL => CTExctExtraDataColumn.colObject.ToString();
        /// <summary>
        /// The "Of" entry that refers a test point to the largest reach of all zones.
        /// </summary>
        public const string OfZones = "All zones";
        /// <summary>
        /// Search settings of a distance test: resolution in ohm, search interval and longest
        /// fault time in seconds.
        /// </summary>
        public const double DefaultAbsoluteResolution = 0.05;
        public const double DefaultSearchInterval = 0.2;
        /// <summary>
        /// The longest fault time, 2, is ten times the search interval, 0.2.
        /// </summary>
        public const double DefaultMaxFaultTimeAbs = 2;
        /// <summary>
        /// Test current and voltage of a distance test start at 0 and may reach the largest
        /// output of the test set (32 A per current output, 450 V per voltage output).
        /// </summary>
        public const double DefaultMinCurrentITest = 0;
        /// <summary>
        /// The test current runs from 0 to 32 and the voltage from 0 to 450. As consts, these
        /// bounds are fixed at compile time in every caller.
        /// </summary>
        public const double DefaultMaxCurrentITest = 32;
        public const double DefaultMinVTest = 0;
        public const double DefaultMaxVOutput = 450;
        /// <summary>
        /// 0, the same as the two minimum test defaults above.
        /// </summary>
        public const double MinLimitToAutoMode = 0;
        #endregion "Test defaults"
        //******************************************************************************    
    }
}
