/*
 * Holds a transformer test object's nameplate settings, winding vector groups and tap-changer
 * settings, and keeps a table of per-tap voltages derived from them. The main constructor fills
 * its Content fields, computes the temperature correction factors, builds the tap table from
 * NoOfTaps and StartTapsNo and then fills the voltage and tap-number lists. The copy constructor
 * takes another instance's fields and rebuilds the table from clones of its tap objects.
 * dt_Trans_TestObject is shared state: Trans_Tap_CreatTable and Trans_Tap_Add write its rows, and
 * CalculateAllTapVoltageAndTapNo writes tap voltages into them and reads them back into
 * TapVoltagList and TapNoList, following TapValueCalculated.
 */
#pragma warning disable IDE0044, IDE0060, IDE1006, IDE0017, IDE0007

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
    {
        public partial class Transformer_TestObject : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
        {
            #region Properties

            /// <summary>
            ///  Taps Voltages
            /// </summary>
            public Arithmetic.Content Taps_FirstVoltage { get; set; } = null;

            /// <summary>
            ///  Taps Voltages
            /// </summary>
            public Arithmetic.Content Taps_MiddleVoltage { get; set; } = null;

            /// <summary>
            ///  Taps Voltages
            /// </summary>
            public Arithmetic.Content Taps_LastVoltage { get; set; } = null;

            /// <summary>
            /// Time in ms
            /// </summary>
            public Arithmetic.Content TapOpertion_Time { get; set; } = null;

            /// <summary>
            /// Duration Last Pk: Time
            /// </summary>
            public Arithmetic.Content TapOpertion_Pulse { get; set; } = null;
            public Arithmetic.Content TapOpertion_Threshold { get; set; } = null;

            /// <summary>
            /// Setting a value whose time of day is exactly midnight keeps its date but takes the
            /// current clock time, so a date-only value is stored with a time of day; any other
            /// time is stored unchanged.
            /// </summary>
            public DateTime TestDateTime
            {
                get
                {
                    return testDateTime;
                }
                set
                {
                    testDateTime = value;
                    //needed for compatibality with old TKP-files
                    if (testDateTime.TimeOfDay == new TimeSpan(0, 0, 0))
                    {
                        // Example: a value at 00:00:00, set while the clock reads 14:30:10,
                        // becomes the same date at 14:30:10. Both constructors assign through this
                        // setter.
                        testDateTime = testDateTime.Date + DateTime.Now.TimeOfDay;
                    }
                }
            }

            /// <summary>
            /// If true its a three-winding transformer
            /// </summary>
            public bool ThreeWinding { get; set; }

            /// <summary>
            /// If is true its a single phase transfomer
            /// </summary>
            public bool SinglePhase { get; set; }

            /// <summary>
            /// Vector group for winding 1
            /// </summary>
            public VectorGroupS1 VecGS1 { get; set; }

            /// <summary>
            /// Vector group for winding 2
            /// </summary>
            public VectorGroupS2 VecGS2 { get; set; }

            /// <summary>
            /// Vector group for winding 3
            /// </summary>
            public VectorGroupS3 VecGS3 { get; set; }

            /// <summary>
            /// Vector group for single phase winding 1
            /// </summary>
            public VectorGroupS1_SinglePhase VecGS1_SinglePhase { get; set; }

            /// <summary>
            /// Vector group for single phase for winding 2
            /// </summary>
            public VectorGroupS2_SinglePhase VecGS2_SinglePhase { get; set; }

            /// <summary>
            /// Vector group for single phase winding 3
            /// </summary>
            public VectorGroupS3_SinglePhase VecGS3_SinglePhase { get; set; }

            /// <summary>
            ///  if ConNom vector group number is Odd
            /// </summary>
            public ConnectionNumberOdd ConNomOdd { get; set; }

            /// <summary>
            /// if ConNom vector group number is even
            /// </summary>
            public ConnectionNumberEven ConNomEven { get; set; }

            public ConnectionNumberThreeOdd ConNomThreeOdd { get; set; }
            public ConnectionNumberThreeEven ConNomThreeEven { get; set; }

            /// <summary>
            /// CalculateAllTapVoltageAndTapNo divides tap voltages by √3 in two cases: UHVFactor is
            /// set and the tap changer is on S1, or ULVFactor is set and it is on S2. With a single
            /// tap, only UHVFactor is checked.
            /// </summary>
            public bool UHVFactor { get; set; }
            public bool ULVFactor { get; set; }
            public bool UTVFactor { get; set; }

            /// <summary>
            /// Picks the constant in SetCorrectionFactorTemp: 234.5 for Copper and 225 for any
            /// other material, with WindingMaterial_W2 doing the same for
            /// SetCorrectionFactorTemp_W2. Changing a material does not recompute the factor until
            /// that method is called again.
            /// </summary>
            public WindingMaterial WindingMaterial { get; set; }
            public WindingMaterial WindingMaterial_W2 { get; set; }

            /// <summary>
            /// Inputs and result of SetCorrectionFactorTemp_W2, the second-winding counterparts of
            /// WindingTemp, WindingRefTemp and CorrectionFactorTemp; the factor is refreshed only
            /// when that method runs.
            /// </summary>
            public Arithmetic.Content WindingTemp_W2 { get; set; } = null;
            public Arithmetic.Content WindingRefTemp_W2 { get; set; } = null;
            public Arithmetic.Content CorrectionFactorTemp_W2 { get; set; } = null;

            public TapChangerType TapChngerType { get; set; }

            /// <summary>
            /// if TapChngerEqual is True the tap-spacing is equal 0% - X% - 0%
            /// </summary>
            public bool EqualTap { get; set; }

            /// <summary>
            /// The side of transformer with no. 1 or 2
            /// </summary>
            public SideOfTransformer TapChngerSide { get; set; }

            /// <summary>
            /// Table of functional testing object
            /// </summary>
            public DataTable dt_Trans_TestObject { get; set; } = null;

            public Transformer_TTR_Types TTR_Type { get; set; }

            #region Tap Test

            /// <summary>
            /// Determine if the tap test must be manual or automatic 
            /// </summary>
            public TapOperationType TapOperation { get; set; }

            /// <summary>
            /// if the tap operation is automatic, this enum define the basis of start
            /// </summary>
            public TapOperationAutomatic TapOperationAuto { get; set; }

            /// <summary>
            /// Determine the part of inprogress binary if the tap test is inprogress binary
            /// </summary>
            public TransTestObject Tap_Inprogress_Binary { get; set; }

            /// <summary>
            /// Determine if the inprogress binary test during reversing
            /// </summary>
            public InprogressBinaryCondition Tap_Inprogress_Reverse { get; set; }

            /// <summary>
            /// Determine the type of inprogress binary
            /// </summary>
            public InprogressBinaryType BinaryType { get; set; }

            /// <summary>
            /// Save the voltage value as a list of text. Used for naming parematers
            /// </summary>
            public List<string> TapVoltagList { get; set; }

            /// <summary>
            /// Save the tap-no 1 as a list of text. Used for naming parematers
            /// </summary>
            public List<string> TapNoList { get; set; }

            #endregion

            public TapChangerType label { get; set; }

            public bool EasyMode { get; set; }

            /// <summary>
            /// Chooses how CalculateAllTapVoltageAndTapNo fills the tap voltages. Assigning it
            /// directly neither recalculates nor changes how Taps_FirstVoltage is formatted;
            /// ChangeTapValueCalculated does both. This matters because Middle reads
            /// Taps_FirstVoltage as a percent step rather than a voltage.
            /// </summary>
            public TapChangerCalculate TapValueCalculated { get; set; }

            /// <summary>
            /// True if the vector group of winding 1 and winding 2 has an even connection number
            /// </summary>
            public bool IsEven
            {
                // Only the seven listed pairs count as even: D with D, any mix of Y and Yn, and D
                // with Z or Zn. Any other pair returns false, including the Yn and D pair the
                // constructor starts with, which the constructor pairs with ConNomOdd._11.
                get
                {
                    return (VecGS1 == VectorGroupS1.D && VecGS2 == VectorGroupS2.D)
                        || (VecGS1 == VectorGroupS1.Y && VecGS2 == VectorGroupS2.Y)
                        || (VecGS1 == VectorGroupS1.Yn && VecGS2 == VectorGroupS2.Yn)
                        || (VecGS1 == VectorGroupS1.Y && VecGS2 == VectorGroupS2.Yn)
                        || (VecGS1 == VectorGroupS1.Yn && VecGS2 == VectorGroupS2.Y)
                        || (VecGS1 == VectorGroupS1.D && VecGS2 == VectorGroupS2.Z)
                        || (VecGS1 == VectorGroupS1.D && VecGS2 == VectorGroupS2.Zn);
                }
            }

            /// <summary>
            /// Winding 1 accepts only D, Yn and Y, while windings 2 and 3 also accept Z and Zn.
            /// </summary>
            public bool Supported_W1
            {
                get
                {
                    return VecGS1 == VectorGroupS1.D || VecGS1 == VectorGroupS1.Yn || VecGS1 == VectorGroupS1.Y;
                }
            }

            public bool Supported_W2
            {
                get
                {
                    return VecGS2 == VectorGroupS2.D || VecGS2 == VectorGroupS2.Yn || VecGS2 == VectorGroupS2.Zn || VecGS2 == VectorGroupS2.Z || VecGS2 == VectorGroupS2.Y;
                }
            }

            /// <summary>
            /// Same set as winding 2 plus None, so VectorGroupS3.None counts as supported.
            /// </summary>
            public bool Supported_W3
            {
                get
                {
                    return VecGS3 == VectorGroupS3.D || VecGS3 == VectorGroupS3.Yn || VecGS3 == VectorGroupS3.Zn || VecGS3 == VectorGroupS3.Z || VecGS3 == VectorGroupS3.Y || VecGS3 == VectorGroupS3.None;
                }
            }

            /// <summary>
            /// True if the vector group of winding 1 and winding 3 has an even connection number
            /// </summary>
            public bool IsEvenThree
            {
                // Mirrors IsEven for winding 1 against winding 3 with the same seven pairs; a
                // VecGS3 of None matches none of them and gives false.
                get
                {
                    return (VecGS1 == VectorGroupS1.D && VecGS3 == VectorGroupS3.D)
                        || (VecGS1 == VectorGroupS1.D && VecGS3 == VectorGroupS3.Z)
                        || (VecGS1 == VectorGroupS1.D && VecGS3 == VectorGroupS3.Zn)
                        || (VecGS1 == VectorGroupS1.Y && VecGS3 == VectorGroupS3.Y)
                        || (VecGS1 == VectorGroupS1.Y && VecGS3 == VectorGroupS3.Yn)
                        || (VecGS1 == VectorGroupS1.Yn && VecGS3 == VectorGroupS3.Yn)
                        || (VecGS1 == VectorGroupS1.Yn && VecGS3 == VectorGroupS3.Y);
                }
            }

            #endregion

            #region Public Methids

            /// <summary>
            /// Order matters here. XRioData and GlobalSetting are assigned before any Content is
            /// created, because each Content takes them. The Content fields exist before the
            /// correction factors are computed, the table exists before Trans_Tap_CreatTable fills
            /// it, and both lists exist before CalculateAllTapVoltageAndTapNo clears them.
            /// </summary>
            public Transformer_TestObject(
                XRioDataContainer xRioData,
                HardwareConfiguration hardwareData,
                GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();

                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;

                SerialNo = new Arithmetic.Content("", XRioData, false);
                Country = new Arithmetic.Content("", XRioData, false);
                Company = new Arithmetic.Content("", XRioData, false);
                Station = new Arithmetic.Content("", XRioData, false);
                SystemCode = new Arithmetic.Content("", XRioData, false);
                Manufacturer = new Arithmetic.Content("", XRioData, false);
                TransManufacturerYear = new Arithmetic.Content("", XRioData, false);
                FeederBay = new Arithmetic.Content("", XRioData, false);
                CoolingClass = new Arithmetic.Content("ONAF", XRioData, false);
                TempRiseWinding = new Arithmetic.Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 56.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                TestedBy = new Arithmetic.Content("", XRioData, false);
                ApprovedBy = new Arithmetic.Content("", XRioData, false);
                VectorGroup = new Arithmetic.Content("", XRioData, true);
                VectorGroupLabel = new Arithmetic.Content("", XRioData, false);
                UHV = new Arithmetic.Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 63000.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                ULV = new Arithmetic.Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 20000.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                UTV = new Arithmetic.Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                Power = new Arithmetic.Content(GlobalSetting, FormatTypes.Power_S, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 30000.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                Uk = new Arithmetic.Content(GlobalSetting, FormatTypes.Percent_ForComtradeSignalScale, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 4.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                TTR_Tol_Ratiodev = new Arithmetic.Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.5, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                TTR_Tol_Phasedev = new Arithmetic.Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 5.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                WindingResistance = new Arithmetic.Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.1, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                WindingTemp = new Arithmetic.Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 20.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                WindingRefTemp = new Arithmetic.Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 75.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                // The value given here is replaced by SetCorrectionFactorTemp below. The tooltip
                // shows the formula it uses, with Tr matching WindingRefTemp and Tm matching
                // WindingTemp.
                CorrectionFactorTemp = new Arithmetic.Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false)
                {
                    ToolTipText = "C.f.=(Tk+Tr)/(Tk+Tm)\n TK For Copper = 234.5\n TK For Aluminium = 225"
                };

                // NoOfTaps and StartTapsNo drive the tap table: Trans_Tap_CreatTable makes one row
                // per tap, numbered upward from StartTapsNo. CalculateAllTapVoltageAndTapNo treats
                // a count of exactly 1 as a single tap whose voltage comes from UHV.
                StartTapsNo = new Arithmetic.Content(GlobalSetting, FormatTypes.None, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                NoOfTaps = new Arithmetic.Content(GlobalSetting, FormatTypes.None, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.0, Constants.DoubleMax, 1.0, false, "na", "na", "", false);

                // CalculateAllTapVoltageAndTapNo reads Taps_FirstVoltage and Taps_MiddleVoltage.
                // ChangeTapValueCalculated rewrites Taps_FirstVoltage's format and value whenever
                // the mode switches to FML, Middle or FS, so an entered value there does not
                // survive such a switch.
                Taps_FirstVoltage = new Arithmetic.Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 72450.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                Taps_MiddleVoltage = new Arithmetic.Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 63000.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                Taps_LastVoltage = new Arithmetic.Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 53550.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                TapOpertion_Time = new Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 10.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                TapOpertion_Pulse = new Arithmetic.Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                TapOpertion_Threshold = new Arithmetic.Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 100.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);

                WindingTemp_W2 = new Arithmetic.Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 20.0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                WindingRefTemp_W2 = new Arithmetic.Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 75.0d, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                CorrectionFactorTemp_W2 = new Arithmetic.Content(GlobalSetting, FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false)
                {
                    ToolTipText = "C.f.=(Tk+Tr)/(Tk+Tm)\n TK For Copper = 234.5\n TK For Aluminium = 225"
                };

                // These first calls run before WindingMaterial and WindingMaterial_W2 are assigned
                // below, so they use whatever the materials hold at this point.
                SetCorrectionFactorTemp();
                SetCorrectionFactorTemp_W2();

                VecGS1 = VectorGroupS1.Yn;
                VecGS2 = VectorGroupS2.D;

                VecGS1_SinglePhase = VectorGroupS1_SinglePhase.IA;
                VecGS2_SinglePhase = VectorGroupS2_SinglePhase.I;
                VecGS3_SinglePhase = VectorGroupS3_SinglePhase.I;

                ConNomOdd = ConnectionNumberOdd._11;

                WindingMaterial = QuareLia.WindingMaterial.Copper;
                WindingMaterial_W2 = QuareLia.WindingMaterial.Aluminum;
                // Recomputes both factors now that the materials are Copper and Aluminum. The
                // factor fields do not follow later changes to material or temperature until these
                // methods are called again.
                SetCorrectionFactorTemp();
                SetCorrectionFactorTemp_W2();

                TapChngerSide = SideOfTransformer.S1;
                TapChngerType = TapChangerType.OLTC;
                TTR_Type = Transformer_TTR_Types.Transformer_44;
                EqualTap = true;
                ThreeWinding = false;
                SinglePhase = false;
                UHVFactor = false;
                ULVFactor = false;
                UTVFactor = false;
                TapOperation = TapOperationType.Manual;
                TapOperationAuto = TapOperationAutomatic.Time;

                EasyMode = false;

                // The table must exist before Trans_Tap_CreatTable and
                // CalculateAllTapVoltageAndTapNo below, which write to and read from its rows.
                InitialDataTableTestobject();

                Tap_Inprogress_Binary = TransTestObject._08;
                Tap_Inprogress_Reverse = InprogressBinaryCondition.No;
                BinaryType = InprogressBinaryType.Dry;

                TapVoltagList = new List<string>();
                TapNoList = new List<string>();

                // Goes through the TestDateTime setter, so only a call at exactly midnight would
                // have its time replaced.
                TestDateTime = DateTime.Now;
                TapValueCalculated = TapChangerCalculate.FML;
                TransVectorGroup();

                // Builds the rows before the lists are filled. If NoOfTaps is exactly 1,
                // CalculateAllTapVoltageAndTapNo takes its single-tap branch and fills the lists
                // from UHV instead of from the rows.
                Trans_Tap_CreatTable();
                CalculateAllTapVoltageAndTapNo();
            }

            /// <summary>
            /// XRioData, HardwareData and GlobalSetting are taken directly from other, each Content
            /// field is set to other's Clone(), and the error list and both text lists go through
            /// Utilities.Clone. Nothing is recalculated: TapVoltagList and TapNoList come from
            /// other rather than being rebuilt from the new rows, and the correction factors are
            /// not recomputed.
            /// </summary>
            public Transformer_TestObject(TransformerTest.Transformer_TestObject other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                SerialNo?.Dispose(); SerialNo = other.SerialNo.Clone();
                Country?.Dispose(); Country = other.Country.Clone();
                Company?.Dispose(); Company = other.Company.Clone();
                Station?.Dispose(); Station = other.Station.Clone();
                SystemCode?.Dispose(); SystemCode = other.SystemCode.Clone();
                Manufacturer?.Dispose(); Manufacturer = other.Manufacturer.Clone();
                TransManufacturerYear?.Dispose(); TransManufacturerYear = other.TransManufacturerYear.Clone();
                FeederBay?.Dispose(); FeederBay = other.FeederBay.Clone();
                CoolingClass?.Dispose(); CoolingClass = other.CoolingClass.Clone();
                TempRiseWinding?.Dispose(); TempRiseWinding = other.TempRiseWinding.Clone();
                TestedBy?.Dispose(); TestedBy = other.TestedBy.Clone();
                ApprovedBy?.Dispose(); ApprovedBy = other.ApprovedBy.Clone();
                VectorGroup?.Dispose(); VectorGroup = other.VectorGroup.Clone();
                VectorGroupLabel?.Dispose(); VectorGroupLabel = other.VectorGroupLabel.Clone();
                UHV?.Dispose(); UHV = other.UHV.Clone();
                ULV?.Dispose(); ULV = other.ULV.Clone();
                UTV?.Dispose(); UTV = other.UTV.Clone();
                Power?.Dispose(); Power = other.Power.Clone();
                Uk?.Dispose(); Uk = other.Uk.Clone();
                TTR_Tol_Ratiodev?.Dispose(); TTR_Tol_Ratiodev = other.TTR_Tol_Ratiodev.Clone();
                TTR_Tol_Phasedev?.Dispose(); TTR_Tol_Phasedev = other.TTR_Tol_Phasedev.Clone();
                WindingResistance?.Dispose(); WindingResistance = other.WindingResistance.Clone();
                WindingTemp?.Dispose(); WindingTemp = other.WindingTemp.Clone();
                WindingRefTemp?.Dispose(); WindingRefTemp = other.WindingRefTemp.Clone();
                CorrectionFactorTemp?.Dispose(); CorrectionFactorTemp = other.CorrectionFactorTemp.Clone();
                WindingTemp_W2?.Dispose(); WindingTemp_W2 = other.WindingTemp_W2.Clone();
                WindingRefTemp_W2?.Dispose(); WindingRefTemp_W2 = other.WindingRefTemp_W2.Clone();
                CorrectionFactorTemp_W2?.Dispose(); CorrectionFactorTemp_W2 = other.CorrectionFactorTemp_W2.Clone();
                StartTapsNo?.Dispose(); StartTapsNo = other.StartTapsNo.Clone();
                NoOfTaps?.Dispose(); NoOfTaps = other.NoOfTaps.Clone();
                Taps_FirstVoltage?.Dispose(); Taps_FirstVoltage = other.Taps_FirstVoltage.Clone();
                Taps_MiddleVoltage?.Dispose(); Taps_MiddleVoltage = other.Taps_MiddleVoltage.Clone();
                Taps_LastVoltage?.Dispose(); Taps_LastVoltage = other.Taps_LastVoltage.Clone();
                TapOpertion_Time?.Dispose(); TapOpertion_Time = other.TapOpertion_Time.Clone();
                TapOpertion_Pulse?.Dispose(); TapOpertion_Pulse = other.TapOpertion_Pulse.Clone();
                TapOpertion_Threshold?.Dispose(); TapOpertion_Threshold = other.TapOpertion_Threshold.Clone();
                TapChngerSide = other.TapChngerSide;
                TapChngerType = other.TapChngerType;
                TTR_Type = other.TTR_Type;
                EqualTap = other.EqualTap;
                ThreeWinding = other.ThreeWinding;
                EasyMode = other.EasyMode;
                SinglePhase = other.SinglePhase;
                TapOperation = other.TapOperation;
                VecGS1 = other.VecGS1;
                VecGS2 = other.VecGS2;
                VecGS3 = other.VecGS3;
                VecGS1_SinglePhase = other.VecGS1_SinglePhase;
                VecGS2_SinglePhase = other.VecGS2_SinglePhase;
                VecGS3_SinglePhase = other.VecGS3_SinglePhase;
                ConNomOdd = other.ConNomOdd;
                ConNomEven = other.ConNomEven;
                ConNomThreeOdd = other.ConNomThreeOdd;
                ConNomThreeEven = other.ConNomThreeEven;
                WindingMaterial = other.WindingMaterial;
                WindingMaterial_W2 = other.WindingMaterial_W2;

                Tap_Inprogress_Binary = other.Tap_Inprogress_Binary;
                Tap_Inprogress_Reverse = other.Tap_Inprogress_Reverse;
                BinaryType = other.BinaryType;

                TapVoltagList = Utilities.Clone(other.TapVoltagList);

                TapNoList = Utilities.Clone(other.TapNoList);

                // Assigned through the setter, so a midnight time in other is replaced by the
                // current clock time rather than taken as is.
                TestDateTime = other.TestDateTime;

                UHVFactor = other.UHVFactor;
                ULVFactor = other.ULVFactor;
                UTVFactor = other.UTVFactor;

                TapValueCalculated = other.TapValueCalculated;

                // The table starts out null, so it has to be created before the loop, since
                // Trans_Tap_Add writes into dt_Trans_TestObject.
                InitialDataTableTestobject();
                // Each row is rebuilt from the Clone() of the tap object in other's colObject
                // cell. Trans_Tap_Add then sets the TapNo and Value cells from that clone rather
                // than from other's cells, and rows keep other's order.
                for (int i = 0; i < other.dt_Trans_TestObject.Rows.Count; i++)
                {
                    Trans_Tap_Add((other.dt_Trans_TestObject.Rows[i][colTransTestObjectDataTable.colObject.ToString()] as Transformer_TestObject_VoltageValue).Clone() as TransformerTest.Transformer_TestObject.Transformer_TestObject_VoltageValue);
                }
            }

            #endregion
            /// <summary>
            /// The three columns are typed object, so cells hold references: colTapNo and colValue
            /// get a tap's TapNo and Value Content objects, and colObject gets the tap itself (see
            /// Trans_Tap_Add). Calling this again replaces the table without clearing the old rows.
            /// </summary>
            private void InitialDataTableTestobject()
            {
                dt_Trans_TestObject = new DataTable();
                dt_Trans_TestObject.Columns.Add(colTransTestObjectDataTable.colTapNo.ToString(), typeof(object));
                dt_Trans_TestObject.Columns.Add(colTransTestObjectDataTable.colValue.ToString(), typeof(object));
                dt_Trans_TestObject.Columns.Add(colTransTestObjectDataTable.colObject.ToString(), typeof(object));
            }

            /// <summary>
            /// Sets the mode, puts Taps_FirstVoltage into the form that mode reads, then
            /// recalculates. Middle turns it into a percent step of 4.0, FML and FS turn it back
            /// into a voltage of 72450, and Custom or any other value leaves it as it is.
            /// </summary>
            public void ChangeTapValueCalculated(TapChangerCalculate tapChangerCalculate)
            {
                TapValueCalculated = tapChangerCalculate;
                switch (TapValueCalculated)
                {
                    case TapChangerCalculate.FML:
                        Taps_FirstVoltage.FormatType = FormatTypes.Voltage;
                        Taps_FirstVoltage.Value = 72450.0;
                        break;

                    case TapChangerCalculate.Middle:
                        Taps_FirstVoltage.FormatType = FormatTypes.Percent_Dev;
                        Taps_FirstVoltage.Value = 4.0;
                        break;

                    case TapChangerCalculate.FS:
                        Taps_FirstVoltage.FormatType = FormatTypes.Voltage;
                        Taps_FirstVoltage.Value = 72450.0;
                        break;

                    case TapChangerCalculate.Custom:
                        break;

                    default:
                        break;
                }

                // Recalculating here makes the table voltages and both lists follow the new mode
                // at once.
                CalculateAllTapVoltageAndTapNo();
            }

            /// <summary>
            /// Remove all rows in Table
            /// </summary>
            public void Trans_Tap_RemoveAll()
            {
                // Walks from the last row down, so removing a row never shifts one still to be
                // visited.
                for (int i = dt_Trans_TestObject.Rows.Count - 1; i >= 0; i--)
                {
                    Trans_Tap_RemoveAt(i);
                }
            }

            private void Trans_Tap_RemoveAt(int index)
            {
                // An index at or beyond the row count is ignored instead of throwing.
                if (dt_Trans_TestObject.Rows.Count > index)
                {
                    Utilities.DisposeClear(dt_Trans_TestObject.Rows[index]);
                    dt_Trans_TestObject.Rows.RemoveAt(index);
                }
            }

            /// <summary>
            /// Create New table according to NoOfTaps
            /// </summary>
            public void Trans_Tap_CreatTable()
            {
                // Every existing row is removed first, so the table ends up holding only the rows
                // this loop builds.
                Trans_Tap_RemoveAll();

                // The loop runs while i is below NoOfTaps, so a fractional count such as 5.7 gives 6 rows.
                // Its minimum of 1 means at least one row is built.
                for (int i = 0; i < NoOfTaps.Value; i++)
                {
                    TransformerTest.Transformer_TestObject.Transformer_TestObject_VoltageValue currentTap = new Transformer_TestObject_VoltageValue(
                        XRioData,
                        HardwareData,
                        GlobalSetting);

                    // Tap numbers run upward from StartTapsNo: a start of 1 with 5 taps gives 1,
                    // 2, 3, 4, 5. The text comes from double.ToString, so a fractional start keeps
                    // its fraction.
                    currentTap.TapNo.SText = (StartTapsNo.Value + i).ToString();

                    Trans_Tap_Add(currentTap);
                }
            }

            /// <summary>
            /// The row holds the same TapNo and Value objects as the tap, not separate values. So
            /// when CalculateAllTapVoltageAndTapNo sets the Value cell's Value, the tap itself
            /// changes too.
            /// </summary>
            public void Trans_Tap_Add(TransformerTest.Transformer_TestObject.Transformer_TestObject_VoltageValue data)
            {
                DataRow row = dt_Trans_TestObject.NewRow();
                row[colTransTestObjectDataTable.colTapNo.ToString()] = data.TapNo;
                row[colTransTestObjectDataTable.colValue.ToString()] = data.Value;
                row[colTransTestObjectDataTable.colObject.ToString()] = data;
                dt_Trans_TestObject.Rows.Add(row);
            }

            /// <summary>
            /// Temperature correction factor (Tk + reference) / (Tk + measured), with Tk 234.5 for
            /// Copper and 225 for any other material. Example: Copper with WindingRefTemp 75 and
            /// WindingTemp 20 gives 309.5 / 254.5 ≈ 1.216.
            /// </summary>
            public void SetCorrectionFactorTemp()
            {
                if (WindingMaterial == WindingMaterial.Copper)
                {
                    CorrectionFactorTemp.Value = ((234.5 + WindingRefTemp.Value) / (234.5 + WindingTemp.Value));
                }
                else
                {
                    CorrectionFactorTemp.Value = ((225.0 + WindingRefTemp.Value) / (225.0 + WindingTemp.Value));
                }
            }

            /// <summary>
            /// Same formula for the second winding, using the _W2 fields. Example: Aluminum with 75
            /// and 20 gives (225 + 75) / (225 + 20) = 300 / 245 ≈ 1.224.
            /// </summary>
            public void SetCorrectionFactorTemp_W2()
            {
                if (WindingMaterial_W2 == WindingMaterial.Copper)
                {
                    CorrectionFactorTemp_W2.Value = ((234.5 + WindingRefTemp_W2.Value) / (234.5 + WindingTemp_W2.Value));
                }
                else
                {
                    CorrectionFactorTemp_W2.Value = ((225.0 + WindingRefTemp_W2.Value) / (225.0 + WindingTemp_W2.Value));
                }
            }

            /// <summary>
            /// If "Easy Mode Test (TAP Changer)" or "Transformer Vector Group" is change the Taps table must be recalculated
            /// </summary>
            public void CalculateAllTapVoltageAndTapNo()
            {
                // Both lists are emptied first, so after the call they hold only this
                // calculation's entries.
                TapVoltagList.Clear();
                TapNoList.Clear();

                // A count of exactly 1 goes to the single-tap branch, which also keeps the FML
                // divisor (NoOfTaps - 1) / 2 from being zero.
                if (NoOfTaps.Value != 1)
                {
                    // The table is rebuilt only when its row count differs from the count that
                    // NoOfTaps gives, so the lists below follow NoOfTaps.
                    if (dt_Trans_TestObject.Rows.Count != Math.Ceiling(NoOfTaps.Value))
                    {
                        Trans_Tap_CreatTable();
                    }

                    // Working on locals keeps the √3 scaling below from changing the stored
                    // Content values.
                    double middleVoltage = Taps_MiddleVoltage.Value;
                    double firstVoltage = Taps_FirstVoltage.Value;
                    // && binds tighter than ||, so this reads as (UHVFactor and tap changer on S1)
                    // or (ULVFactor and tap changer on S2). Example: a middle voltage of 63000
                    // becomes 63000 / √3 ≈ 36373.3.
                    if (UHVFactor && (TapChngerSide == SideOfTransformer.S1) || ULVFactor && (TapChngerSide == SideOfTransformer.S2))
                    {
                        /* if UHV or ULV tap-changer rated voltage is in phase to phase value changed to phase value
                        */
                        middleVoltage /= Math.Sqrt(3);
                        // In Middle mode firstVoltage is a percent step, not a voltage, so it is
                        // not scaled.
                        if (TapValueCalculated != TapChangerCalculate.Middle) firstVoltage /= Math.Sqrt(3);
                    }

                    double incrementVoltage = 0.0;
                    switch (TapValueCalculated)
                    {
                        case TapChangerCalculate.FML:
                            // FML steps from the first tap to the middle tap in (NoOfTaps - 1) / 2
                            // equal steps and keeps going past it. Example: 5 taps, first 72450,
                            // middle 63000: the step is (63000 - 72450) / 2 = -4725, giving 72450,
                            // 67725, 63000, 58275, 53550.
                            incrementVoltage = (middleVoltage - firstVoltage) / ((NoOfTaps.Value - 1) / 2);

                            double tempTap_FML = firstVoltage;
                            // The loop bound matches the row count, Math.Ceiling(NoOfTaps), which
                            // the rebuild check above ensures, so every index is a real row.
                            for (int i = 0; i < NoOfTaps.Value; i++)
                            {
                                (dt_Trans_TestObject.Rows[i][colTransTestObjectDataTable.colValue.ToString()] as Arithmetic.Content).Value = tempTap_FML;

                                tempTap_FML += incrementVoltage;
                            }
                            break;
                        case TapChangerCalculate.Middle:
                            // Middle reads firstVoltage as a percent of the middle voltage and
                            // centres the taps on it, starting (NoOfTaps - 1) / 2 steps above and
                            // stepping down. Example: middle 63000, 4.0 percent, 5 taps: step
                            // 2520, start 63000 + 2520 × 2 = 68040, giving 68040, 65520, 63000,
                            // 60480, 57960.
                            incrementVoltage = middleVoltage * firstVoltage / 100;

                            double tempTap_Middle = middleVoltage + (incrementVoltage * ((NoOfTaps.Value - 1.0) / 2.0));
                            for (int i = 0; i < NoOfTaps.Value; i++)
                            {
                                (dt_Trans_TestObject.Rows[i][colTransTestObjectDataTable.colValue.ToString()] as Arithmetic.Content).Value = tempTap_Middle;

                                tempTap_Middle -= incrementVoltage;
                            }
                            break;
                        case TapChangerCalculate.FS:
                            // FS takes first minus middle as one whole step per tap, starting at
                            // the first voltage and stepping down. Example: first 72450 and middle
                            // 63000 give a step of 9450, so 5 taps give 72450, 63000, 53550,
                            // 44100, 34650.
                            incrementVoltage = (firstVoltage - middleVoltage);

                            double tempTap_FS = firstVoltage;
                            for (int i = 0; i < NoOfTaps.Value; i++)
                            {
                                (dt_Trans_TestObject.Rows[i][colTransTestObjectDataTable.colValue.ToString()] as Arithmetic.Content).Value = tempTap_FS;

                                tempTap_FS -= incrementVoltage;
                            }
                            break;
                        // Custom writes nothing, so the rows keep the voltages they already hold
                        // and only the lists below are refreshed from them.
                        case TapChangerCalculate.Custom:
                            break;
                        default:
                            break;
                    }

                    // The lists are read back from the rows in every mode. Voltages pass through
                    // double.ToString, so the current culture decides the decimal separator, and
                    // tap numbers use the TapNo text set when the row was built.
                    for (int i = 0; i < dt_Trans_TestObject.Rows.Count; i++)
                    {
                        TapVoltagList.Add(((dt_Trans_TestObject.Rows[i][colTransTestObjectDataTable.colValue.ToString()] as Arithmetic.Content).Value).ToString());
                        TapNoList.Add((dt_Trans_TestObject.Rows[i][colTransTestObjectDataTable.colTapNo.ToString()] as Arithmetic.Content).SText);
                    }
                }
                else
                {
                    // Single-tap case: the voltage is UHV, divided by √3 only when UHVFactor is
                    // set, regardless of TapChngerSide and ULVFactor. The table rows are neither
                    // rebuilt nor read. Example: UHV 63000 with UHVFactor set gives ≈ 36373.3.
                    double tapVoltage = UHV.Value;

                    if (UHVFactor)
                    {
                        tapVoltage = (UHV.Value / Math.Sqrt(3));
                    }

                    TapVoltagList.Add(tapVoltage.ToString());
                    // The tap number is StartTapsNo turned to text and trimmed, not a row's TapNo
                    // text.
                    TapNoList.Add(StartTapsNo.ToString().Trim());
                }
            }
        }
    }
}
