/*
 * Holds the nested CTTest test records for a current-driven ratio test, a voltage-driven ratio
 * test and the constructor of the secondary-burden test. Each record is built from the shared
 * XRio, hardware and global-setting objects plus a CT_TestObject, and it derives its nominal ratio
 * and expected secondary value from that object's primary and secondary currents. Measured results
 * are graded through read-only state properties. These pick a limit from the core type and
 * accuracy class, and sometimes from a load percentage, then compare the magnitude of a deviation
 * against it. GetXml and LoadXml round-trip every stored value. LoadXml reports problems into
 * ErrorWarnings instead of throwing.
 */
using System;
using System.Collections.Generic;
using QuareLia.Interfaces;
using System.Xml.Linq;
using QuareLia;

namespace QuareLia.DataManager
{
    /// <summary>
    /// CT test includes Current&Voltage transformer ratio and Polarity In precent current & voltage and Excitationa current &Voltage in precent and Knee point Voltage in precent and secondary burden
    /// </summary>
    public partial class CTTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region classes
        public partial class CT_Ratio_WithCurrent : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Calculated Properties
            /// <summary>
            /// Grades the phase result of the current-driven ratio test. A limit is chosen from
            /// TestObject.CoreType, TestObject.TestSettingClass and the test current as a
            /// percentage of rated primary current, then compared with the magnitude of
            /// ActPhase_Minute. The result is recomputed on every read from current property
            /// values, so it follows any later change to ITest, TestObject or ActPhase_Minute.
            /// </summary>
            public TestState PolarityState
            {
                get
                {
                    // The test current expressed as a percentage of the rated primary. For
                    // example, ITest 1 with PrimaryCurrent 100 gives 1. A zero PrimaryCurrent
                    // yields infinity, or NaN when ITest is also 0; both fail the lower band tests
                    // and land in the last else branch of each class.
                    double ITpercent = (ITest * 100.0) / TestObject.PrimaryCurrent;

                    // Stays 0 when the core type or class is not matched below, so such a test
                    // passes only when ActPhase_Minute is exactly zero.
                    double StandartLimit = 0.0;

                    // Only the Measuring and Protection core types set a limit; any other value
                    // keeps the limit at 0.
                    switch (TestObject.CoreType)
                    {
                        #region CT_CoreType_Measuring
                        case CoreTypes.Measuring:
                            // For measuring cores the limit tightens as the load percentage rises;
                            // classes not listed here leave the limit at 0.
                            switch (TestObject.TestSettingClass)
                            {
                                #region CT_AccClass_01
                                case TestSettingClasss._01:
                                    // Bands are inclusive at the top. Exactly 5 falls in the first
                                    // band, exactly 20 in the second, and anything above 20 in the
                                    // last. With ITpercent 1, class _01 gets a limit of 15.
                                    if (ITpercent <= 5)
                                    {
                                        StandartLimit = 15.0;
                                    }
                                    else if (ITpercent > 5 && ITpercent <= 20)
                                    {
                                        StandartLimit = 8.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 5.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_02
                                case TestSettingClasss._02:
                                    if (ITpercent <= 5)
                                    {
                                        StandartLimit = 30;
                                    }
                                    else if (ITpercent > 5 && ITpercent <= 20)
                                    {
                                        StandartLimit = 15;
                                    }
                                    else
                                    {
                                        StandartLimit = 10;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_05
                                case TestSettingClasss._05:
                                    if (ITpercent <= 5)
                                    {
                                        StandartLimit = 90.0;
                                    }
                                    else if (ITpercent > 5 && ITpercent <= 20)
                                    {
                                        StandartLimit = 45.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 30.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_1
                                case TestSettingClasss._1:
                                    if (ITpercent <= 5)
                                    {
                                        StandartLimit = 180.0;
                                    }
                                    else if (ITpercent > 5 && ITpercent <= 20)
                                    {
                                        StandartLimit = 90.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 60.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_0_2s
                                case TestSettingClasss._02s:
                                    // The two s-classes use tighter band edges of 1 and 5 percent
                                    // instead of 5 and 20. For example, ITpercent 3 under _02s
                                    // falls in the middle band and gets 15.
                                    if (ITpercent <= 1)
                                    {
                                        StandartLimit = 30.0;
                                    }
                                    else if (ITpercent > 1 && ITpercent <= 5)
                                    {
                                        StandartLimit = 15.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 10.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_0_5s
                                case TestSettingClasss._05s:
                                    if (ITpercent <= 1)
                                    {
                                        StandartLimit = 90.0;
                                    }
                                    else if (ITpercent > 1 && ITpercent <= 5)
                                    {
                                        StandartLimit = 45.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 30.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_3
                                case TestSettingClasss._3:
                                    // Class _3 has only two bands split at 50 percent, and here
                                    // the limit is larger above the split than below it.
                                    if (ITpercent <= 50)
                                    {
                                        StandartLimit = 90.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 360.0;
                                    }
                                    break;
                                    #endregion

                            }
                            break;
                        #endregion
                        #region CT_CoreType_Protection
                        case CoreTypes.Protection:

                            // For protection cores the limit is a fixed value per class and does
                            // not depend on ITpercent.
                            switch (TestObject.TestSettingClass)
                            {
                                #region CT_AccClass_5P or 5PR
                                case TestSettingClasss._5P_or_5PR:
                                    StandartLimit = 60;
                                    break;
                                #endregion
                                #region CT_AccClass_10P or 10_Pr
                                case TestSettingClasss._10P_or_10_Pr:
                                    StandartLimit = 360.0;
                                    break;
                                #endregion
                                #region CT_AccClass_X or PX
                                case TestSettingClasss.X_or_PX:
                                    StandartLimit = 360.0;
                                    break;
                                #endregion
                                #region CT_AccClass_PXR
                                case TestSettingClasss.PXR:
                                    StandartLimit = 360.0;
                                    break;
                                #endregion
                                #region CT_AccClass_TPX
                                case TestSettingClasss.TPX:
                                    StandartLimit = 30.0;
                                    break;
                                #endregion
                                #region CT_AccClass_TPY
                                case TestSettingClasss.TPY:
                                    StandartLimit = 60.0;
                                    break;
                                #endregion
                                #region CT_AccClass_TPZ
                                case TestSettingClasss.TPZ:
                                    StandartLimit = 180.0;
                                    break;
                                    #endregion
                            }
                            break;
                        #endregion
                    }

                    // The comparison is inclusive and uses the absolute value, so lag and lead are
                    // treated alike. With a limit of 15, ActPhase_Minute -15 passes and -15.1
                    // fails. A NaN deviation makes the comparison false and fails. No
                    // ClassMultiplier scaling is applied here.
                    if (StandartLimit >= Math.Abs(ActPhase_Minute))
                        return TestState.Passed;

                    return TestState.Failed;
                }
            }

            /// <summary>
            /// Passes only when ActPhase lies strictly between -45 and 45. Exactly ±45 fails, and
            /// so does NaN, because both comparisons are false and the negation then selects
            /// Failed.
            /// </summary>
            public TestState PolarityCheck
            {
                get
                {
                    if (!(ActPhase < 45.0 && ActPhase > -45.0))
                        return TestState.Failed;

                    return TestState.Passed;
                }
            }

            /// <summary>
            /// Stored, copied and round-tripped through XML, with a default of false from the main
            /// constructor.
            /// </summary>
            public bool DontChangeHardwareSettings
            {
                get; set;
            }
            #endregion

            #region Constructors
            /// <summary>
            /// The testObject argument must not be null, because the constructor already reads its
            /// primary and secondary currents to derive Nom and ICalc.
            /// </summary>
            public CT_Ratio_WithCurrent(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CT_TestObject testObject)
            {
                // A fresh list per instance, so LoadXml and the parsing helpers have somewhere to
                // record warnings.
                ErrorWarnings = new List<ErrorWarning>();

                // The context objects are kept by reference and are not copied.
                XRioData = xRioData;
                HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                TestObject = testObject;
                // ITest must be assigned before the calculation below, because ICalc is scaled by
                // it; calling the calculation first would leave ICalc at 0.
                ITest = 1.0;
                TimeTest = 0.30;
                // Derives Nom and ICalc. With PrimaryCurrent 100, SecondaryCurrent 5 and ITest 1,
                // this gives Nom 20 and ICalc 0.05.
                CalC_CurrentTransformerRatio_Icalc_WithCurrent();
                NomPhase = 0;
                Ampermeter = CTMeaurmentType.Automatic;
                CalibrationState = true;
                // All three assessments start as Not_Tested until a result is recorded or loaded.
                RatioAssess = PolAssessment.Not_Tested;
                PhaseAssess = PolAssessment.Not_Tested;
                PolAssess = PolAssessment.Not_Tested;
                DontChangeHardwareSettings = false;
            }
            /// <summary>
            /// Copy constructor used by Clone. Numeric and enum values are copied one by one.
            /// </summary>
            public CT_Ratio_WithCurrent(CT_Ratio_WithCurrent other)
            {
                ErrorWarnings?.Clear();
                // The error list is taken through Utilities.Clone rather than shared, so
                // ClearErrors on the copy does not empty the source's list.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                // XRioData, HardwareData and GlobalSetting stay shared with the source object.
                // Dispose sets them to null on one object only, and the copy keeps its own
                // references.
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                TestObject = other.TestObject;
                ITest = other.ITest;
                TimeTest = other.TimeTest;
                ICalc = other.ICalc;
                Imeas = other.Imeas;
                Nom = other.Nom;
                Act = other.Act;
                Dev = other.Dev;
                ActPhase = other.ActPhase;
                ActPhase_Minute = other.ActPhase_Minute;
                NomPhase = other.NomPhase;
                Pol = other.Pol;
                Iact = other.Iact;
                Ampermeter = other.Ampermeter;
                CalibrationState = other.CalibrationState;
                RatioAssess = other.RatioAssess;
                PhaseAssess = other.PhaseAssess;
                PolAssess = other.PolAssess;
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }
            #endregion

            #region Methods
            /// <summary>
            /// The null-conditional call makes this a no-op after Dispose, when the list is null.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
            }
            /// <summary>
            /// Returns a boxed copy made by the copy constructor; callers cast it back to
            /// CT_Ratio_WithCurrent.
            /// </summary>
            public object Clone()
            {
                return new CTTest.CT_Ratio_WithCurrent(this);
            }
            /// <summary>
            /// Releases the references to the list and the shared context objects, but leaves
            /// TestObject and all numeric results in place. Any exception is swallowed.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    // The list is emptied before the reference is dropped, so another holder of
                    // the same list instance also sees it empty.
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    XRioData = null;
                    HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch
                {

                }
            }
            /// <summary>
            /// Returns a new list, so callers can change it without touching ErrorWarnings. After
            /// Dispose the null list makes the List constructor throw ArgumentNullException.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(ErrorWarnings);
            }
            /// <summary>
            /// Writes one child element per stored value under a root named Ratio_WithCurrent. The
            /// names match the cases in LoadXml, so a saved record reads back into the same
            /// properties. The forReport flag does not change the output.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement xMainElement = new XElement(XName.Get("Ratio_WithCurrent"));
                xMainElement.Add(new XElement(XName.Get("ITest"), ITest));
                xMainElement.Add(new XElement(XName.Get("TimeTest"), TimeTest));
                xMainElement.Add(new XElement(XName.Get("ICalc"), ICalc));
                xMainElement.Add(new XElement(XName.Get("Imeas"), Imeas));
                xMainElement.Add(new XElement(XName.Get("Nom"), Nom));
                xMainElement.Add(new XElement(XName.Get("Act"), Act));
                xMainElement.Add(new XElement(XName.Get("Dev"), Dev));
                xMainElement.Add(new XElement(XName.Get("ActPhase"), ActPhase));
                xMainElement.Add(new XElement(XName.Get("ActPhase_Minute"), ActPhase_Minute));
                xMainElement.Add(new XElement(XName.Get("NomPhase"), NomPhase));
                xMainElement.Add(new XElement(XName.Get("Iact"), Iact));
                // Enum values are written as their names, which is the form Enum.Parse in LoadXml
                // expects.
                xMainElement.Add(new XElement(XName.Get("Ampermeter"), Ampermeter));
                xMainElement.Add(new XElement(XName.Get("CalibrationState"), CalibrationState));
                xMainElement.Add(new XElement(XName.Get("RatioAssess"), RatioAssess));
                xMainElement.Add(new XElement(XName.Get("PhaseAssess"), PhaseAssess));
                xMainElement.Add(new XElement(XName.Get("PolAssess"), PolAssess));
                xMainElement.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                return xMainElement;
            }
            /// <summary>
            /// Reads the children of a Ratio_WithCurrent element in document order and assigns each
            /// recognised one. Elements that are absent keep their current value, so loading over a
            /// constructed object keeps its defaults. Problems become warnings in ErrorWarnings
            /// instead of exceptions reaching the caller.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                // Used both as the expected root name and as the source label passed to every
                // warning.
                string curClassType = "Ratio_WithCurrent";
                try
                {
                    // The string converts to an XName with no namespace, so an element of the same
                    // local name inside a namespace does not match and falls to the else branch. A
                    // null xElement throws here and is reported by the catch block.
                    if (xElement.Name == curClassType)
                    {
                        // The cast throws if the first child is a comment or text node. An empty
                        // element gives null, and the loop then does not run.
                        XElement xEl = (XElement)xElement.FirstNode;

                        while (xEl != null)
                        {
                            switch (xEl.Name.LocalName) // Strings in XML is case sensetive
                            {
                                case "ITest":
                                    // The parse helper receives ErrorWarnings so that it can
                                    // report an unreadable value itself.
                                    ITest = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "TimeTest":
                                    TimeTest = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "ICalc":
                                    ICalc = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Imeas":
                                    Imeas = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Nom":
                                    Nom = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Act":
                                    Act = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Dev":
                                    Dev = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;

                                case "ActPhase":
                                    ActPhase = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "ActPhase_Minute":
                                    ActPhase_Minute = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "NomPhase":
                                    NomPhase = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Iact":
                                    Iact = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Ampermeter":
                                    // Enum.Parse is case-sensitive here and throws on an unknown
                                    // name. The catch block then ends the whole load, so later
                                    // elements are not read.
                                    Ampermeter = (CTMeaurmentType)Enum.Parse(typeof(CTMeaurmentType), xEl.Value);
                                    break;
                                // Both element names load into CalibrationState. GetXml writes
                                // only CalibrationState, so a load followed by a save renames the
                                // old element.
                                case "CT_TempCorrection":
                                case "CalibrationState":
                                    CalibrationState = Utilities.ParseBool(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "RatioAssess":
                                    // Compatibility for older xml files (to convert Passed to ManualPass) - 220912
                                    RatioAssess = (PolAssessment)Enum.Parse(typeof(PolAssessment), xEl.Value == "Passed" ? "ManualPass" : xEl.Value);
                                    break;
                                case "PhaseAssess":
                                    // Compatibility for older xml files (to convert Passed to ManualPass) - 220912
                                    PhaseAssess = (PolAssessment)Enum.Parse(typeof(PolAssessment), xEl.Value == "Passed" ? "ManualPass" : xEl.Value);
                                    break;
                                case "PolAssess":
                                    // Unlike RatioAssess and PhaseAssess, the stored text is
                                    // parsed as written with no Passed remapping.
                                    PolAssess = (PolAssessment)Enum.Parse(typeof(PolAssessment), xEl.Value);
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(xEl, curClassType, ErrorWarnings);
                                    break;
                                // An unrecognised child element is reported as a warning and
                                // skipped; reading continues with its next sibling.
                                default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", curClassType, xEl.Name.LocalName, Utilities.GetPath(xEl, "/"), ErrorWarningTypes.Warning));
                                    break;
                            }
                            // Stops after the last sibling. Otherwise the next node is cast to
                            // XElement, which throws on a comment or text node between elements
                            // and ends the load through the catch block.
                            if (xEl.NextNode == null)
                                break;
                            xEl = ((XElement)xEl.NextNode);
                        }
                    }
                    else
                    {
                        // The root name did not match, so nothing is read and one warning records
                        // the offending element's name and path.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", curClassType, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // Any exception ends loading part-way. Values assigned before the failure
                    // remain, and a single Invalid element warning is added. The null checks cover
                    // the case where xElement itself was null.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", curClassType, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            /// <summary>
            /// ICalc equals ITest divided by the nominal ratio. For example, 1 × (5 / 100) gives
            /// 0.05. A zero PrimaryCurrent makes it infinite.
            /// </summary>
            public void SetValueOfCT_Ratio_WithCurrent_ICalc()
            {
                ICalc = (ITest) * ((TestObject.SecondaryCurrent) / (TestObject.PrimaryCurrent));
            }
            /// <summary>
            /// Rated primary over rated secondary, for example 100 / 5 = 20. A zero
            /// SecondaryCurrent gives infinity.
            /// </summary>
            public void SetValueOfCT_Ratio_WithCurrent_CTRNom()
            {
                Nom = (TestObject.PrimaryCurrent) / (TestObject.SecondaryCurrent);
            }

            /// <summary>
            /// Recomputes both derived values from the current TestObject and ITest. Call it again
            /// after either changes, because neither value updates on its own. The two steps do not
            /// depend on each other's result.
            /// </summary>
            public void CalC_CurrentTransformerRatio_Icalc_WithCurrent() //for primery & secondery
            {
                SetValueOfCT_Ratio_WithCurrent_CTRNom();
                SetValueOfCT_Ratio_WithCurrent_ICalc();
            }

            /// <summary>
            /// Computes the measured ratio and its percentage deviation from Nom, so Nom must
            /// already be set by the calculation above. For example, Iact 100 and Imeas 4.9 give
            /// Act ≈ 20.408, and with Nom 20 that gives Dev ≈ +2.04.
            /// </summary>
            public void CT_CTR_WithCurrent_Act()
            {
                Act = (Iact) / (Imeas);
                // Positive Dev means the measured ratio is above nominal. An Imeas of 0 makes Act
                // infinite and Dev infinite as well.
                Dev = ((Act / Nom) - 1) * 100.0;
            }

            #endregion
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////////// 
        public class CT_Ratio_WithVoltage : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Properties
            /// <summary>
            /// Created empty by the main constructor, filled by LoadXml and the parse helpers, and
            /// set to null by Dispose.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings
            {
                get;
                set;
            }
            /// <summary>
            /// The context objects are supplied by the constructor, shared by copies and set to
            /// null by Dispose.
            /// </summary>
            public XRioDataContainer XRioData
            { get; set; }
            public HardwareConfiguration HardwareData
            { get; set; }
            public GlobalSetting GlobalSetting
            { get; set; }
            /// <summary>
            /// Test CT_Ratio_WithVoltage
            /// </summary>
            public CT_TestObject TestObject
            { get; set; }
            /// <summary>
            /// 1 Correction factor
            /// </summary>
            public double CorrectionFactor
            {
                // Defaults to 1.0. It is stored, copied and round-tripped through XML, and no
                // calculation in this class reads it.
                get;
                set;
            }
            /// <summary>
            /// 2 Test Voltage In Volt
            /// </summary>
            public double Vtest
            {
                // Scales Vcal and divides the load percentage in both grading properties, so a
                // zero Vtest drives that percentage to infinity or NaN.
                get;
                set;
            }
            /// <summary>
            /// 3 Test Frequency In Hertz
            /// </summary>
            public double Ftest
            {
                get;
                set;
            }
            /// <summary>
            /// 4 State Time
            /// </summary>
            public double StateTime
            {
                get;
                set;
            }
            /// <summary>
            /// 5 Calculated Primary Voltage 
            /// </summary>
            public double Vcal
            {
                // Set by CalC_CurrentTransformerRatio_Vcalc_WithVoltage; it stays 0 until that
                // method runs or a value is loaded.
                get;
                set;
            }
            /// <summary>
            /// 6 Actual Primary Voltage
            /// </summary>
            public double Vact
            {
                get;
                set;
            }
            /// <summary>
            ///7 Measured Secondary Voltage
            /// </summary>
            public double Vmeas
            {
                get;
                set;
            }
            /// <summary>
            /// 8 Nominal Transformer Ratio
            /// </summary>
            public double Nom
            {
                // Derived as PrimaryCurrent / SecondaryCurrent by the calculation method, or
                // restored from XML.
                get;
                set;
            }
            /// <summary>
            /// 9 Actual Transformer Ratio
            /// </summary>
            public double Act
            {
                get;
                set;
            }
            /// <summary>
            /// 10 Nominal Polarity Angle
            /// </summary>
            public double PolarityPhaseNom
            {
                get;
                set;
            }
            /// <summary>
            /// 11 Actual Polarity Phase Angle
            /// </summary>
            public double PolarityPhaseAct
            {
                // Graded by PolarityCheckVoltage against a fixed window from 45 to 135.
                get;
                set;
            }
            /// <summary>
            /// (True Positive) Voltmeter calibration in this test for this test
            /// </summary>
            public bool CalibrationState
            {
                // Defaults to true and is round-tripped through XML.
                get;
                set;
            }
            /// <summary>
            /// 13 Transformer Actual Error
            /// </summary>
            public double DevAct
            {
                // Compared by magnitude in TurnRatioState. No method in this class computes it, so
                // it arrives through the setter or LoadXml.
                get;
                set;
            }
            /// <summary>
            /// 14 Polarity Actual Error time
            /// </summary>
            public double PolarityActminute
            {
                // Compared by magnitude in PolarityState. LoadXml also accepts it under the
                // element name CT_Polarity_Act_minute.
                get;
                set;
            }
            /// <summary>
            /// 13 DontChangeHardwareSettings
            /// </summary>
            public bool DontChangeHardwareSettings
            {
                get;
                set;
            }

            /// <summary>
            /// Defaults to Bin10_200mV and is persisted by name, so LoadXml must find a matching
            /// enum member.
            /// </summary>
            public CBResistanceVMM VoltageMeasurmentMode
            {
                get;
                set;
            }
            /// <summary>
            /// Transformer Ratio state
            /// </summary>
            public PolAssessment RatioAssess
            { get; set; }
            /// <summary>
            /// Phase Angle state
            /// </summary>
            public PolAssessment PhaseAssess
            { get; set; }
            /// <summary>
            /// Polarity state
            /// </summary>
            public PolAssessment PolAssess
            { get; set; }
            #endregion

            #region Calculated Properties
            /// <summary>
            /// Grades the ratio deviation DevAct. A limit is chosen from core type, accuracy class
            /// and a load percentage, scaled by TestObject.ClassMultiplier, and then compared with
            /// the magnitude of DevAct. The result is recomputed on every read.
            /// </summary>
            public TestState TurnRatioState
            {
                get
                {
                    // The expression reduces to Burden × 100 / (Vtest × SecondaryCurrent), because
                    // PrimaryCurrent cancels when it is nonzero. For example, Burden 15, Vtest 5
                    // and SecondaryCurrent 5 give 60. A zero PrimaryCurrent gives 0/0 = NaN, and
                    // NaN lands in the last else branch.
                    double VkvPercent = ((TestObject.Burden) * ((TestObject.PrimaryCurrent) / (TestObject.SecondaryCurrent)) * 100.0) / (Vtest) / (TestObject.PrimaryCurrent);

                    // Stays 0 for unmatched core types or classes. Scaling by ClassMultiplier then
                    // keeps it at 0, so only a DevAct of exactly zero passes.
                    double StandartLimit = 0.0;

                    switch (TestObject.CoreType)
                    {
                        #region CT_CoreType_Measuring
                        case CoreTypes.Measuring:
                            switch (TestObject.TestSettingClass)
                            {
                                #region CT_AccClass_01
                                case TestSettingClasss._01:
                                    // Same band edges as the phase tables: up to 5, above 5 up to
                                    // 20, and above 20. With VkvPercent 60, class _05 falls in the
                                    // last band and gets 0.5.
                                    if (VkvPercent <= 5)
                                    {
                                        StandartLimit = 0.4;
                                    }
                                    else if (VkvPercent > 5 && VkvPercent <= 20)
                                    {
                                        StandartLimit = 0.2;
                                    }
                                    else
                                    {
                                        StandartLimit = 0.1;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_02
                                case TestSettingClasss._02:
                                    if (VkvPercent <= 5)
                                    {
                                        StandartLimit = 0.75;
                                    }
                                    else if (VkvPercent > 5 && VkvPercent <= 20)
                                    {
                                        StandartLimit = 0.35;
                                    }
                                    else
                                    {
                                        StandartLimit = 0.2;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_05
                                case TestSettingClasss._05:
                                    if (VkvPercent <= 5)
                                    {
                                        StandartLimit = 1.5;
                                    }
                                    else if (VkvPercent > 5 && VkvPercent <= 20)
                                    {
                                        StandartLimit = 0.75;
                                    }
                                    else
                                    {
                                        StandartLimit = 0.5;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_1
                                case TestSettingClasss._1:
                                    if (VkvPercent <= 5)
                                    {
                                        StandartLimit = 3;
                                    }
                                    else if (VkvPercent > 5 && VkvPercent <= 20)
                                    {
                                        StandartLimit = 1.5;
                                    }
                                    else
                                    {
                                        StandartLimit = 1;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_0_2s
                                case TestSettingClasss._02s:
                                    // The s-classes split at 1 and 5 percent instead of 5 and 20.
                                    if (VkvPercent <= 1)
                                    {
                                        StandartLimit = 0.75;
                                    }
                                    else if (VkvPercent > 1 && VkvPercent <= 5)
                                    {
                                        StandartLimit = 0.35;
                                    }
                                    else
                                    {
                                        StandartLimit = 0.2;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_0_5s
                                case TestSettingClasss._05s:
                                    if (VkvPercent <= 1)
                                    {
                                        StandartLimit = 1.5;
                                    }
                                    else if (VkvPercent > 1 && VkvPercent <= 5)
                                    {
                                        StandartLimit = 0.75;
                                    }
                                    else
                                    {
                                        StandartLimit = 0.5;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_3
                                case TestSettingClasss._3:
                                    // Class _3 has two bands split at 50 percent, with the larger
                                    // limit above the split.
                                    if (VkvPercent <= 50)
                                    {
                                        StandartLimit = 3;
                                    }
                                    else
                                    {
                                        StandartLimit = 5;
                                    }
                                    break;
                                    #endregion
                            }
                            break;
                        #endregion
                        #region CT_CoreType_Protection
                        case CoreTypes.Protection:

                            // Protection classes use one fixed limit each, independent of
                            // VkvPercent, before the multiplier below is applied.
                            switch (TestObject.TestSettingClass)
                            {
                                #region CT_AccClass_5P or 5PR
                                case TestSettingClasss._5P_or_5PR:
                                    StandartLimit = 1.0;
                                    break;
                                #endregion
                                #region CT_AccClass_10P or 10_Pr
                                case TestSettingClasss._10P_or_10_Pr:
                                    StandartLimit = 3.0;
                                    break;
                                #endregion
                                #region CT_AccClass_X or PX
                                case TestSettingClasss.X_or_PX:
                                    StandartLimit = 0.25;
                                    break;
                                #endregion
                                #region CT_AccClass_PXR
                                case TestSettingClasss.PXR:
                                    StandartLimit = 1.0;
                                    break;
                                #endregion
                                #region CT_AccClass_TPX
                                case TestSettingClasss.TPX:
                                    StandartLimit = 0.5;
                                    break;
                                #endregion
                                #region CT_AccClass_TPY
                                case TestSettingClasss.TPY:
                                    StandartLimit = 1.0;
                                    break;
                                #endregion
                                #region CT_AccClass_TPZ
                                case TestSettingClasss.TPZ:
                                    StandartLimit = 1.0;
                                    break;
                                    #endregion
                            }
                            break;
                        #endregion
                    }
                    // Every limit, including the protection ones, is scaled here. For example, 0.5
                    // with ClassMultiplier 2 becomes 1.0. This scaling appears only in this
                    // property and not in the phase grading.
                    StandartLimit *= TestObject.ClassMultiplier;

                    // Inclusive comparison on the absolute value. With a limit of 0.5, DevAct -0.3
                    // passes and 0.51 fails; a NaN DevAct fails.
                    if (StandartLimit >= Math.Abs(DevAct))
                        return TestState.Passed;

                    return TestState.Failed;

                }
            }

            /// <summary>
            /// Grades PolarityActminute with the same load percentage as TurnRatioState but against
            /// phase limits that are not scaled by ClassMultiplier. The tables match those used by
            /// the current-driven test.
            /// </summary>
            public TestState PolarityState
            {
                get
                {
                    // Same reduction as in TurnRatioState: Burden × 100 / (Vtest ×
                    // SecondaryCurrent). Vtest 0 or SecondaryCurrent 0 gives infinity, which falls
                    // in the last band.
                    double VkvPercent = ((TestObject.Burden) * ((TestObject.PrimaryCurrent) / (TestObject.SecondaryCurrent)) * 100.0) / (Vtest) / (TestObject.PrimaryCurrent);

                    double StandartLimit = 0.0;

                    // An unmatched core type or class leaves the limit at 0, so only an exact zero
                    // deviation passes.
                    switch (TestObject.CoreType)
                    {
                        #region CT_CoreType_Measuring
                        case CoreTypes.Measuring:
                            switch (TestObject.TestSettingClass)
                            {
                                #region CT_AccClass_01
                                case TestSettingClasss._01:
                                    if (VkvPercent <= 5)
                                    {
                                        StandartLimit = 15.0;
                                    }
                                    else if (VkvPercent > 5 && VkvPercent <= 20)
                                    {
                                        StandartLimit = 8.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 5.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_02
                                case TestSettingClasss._02:
                                    if (VkvPercent <= 5)
                                    {
                                        StandartLimit = 30;
                                    }
                                    else if (VkvPercent > 5 && VkvPercent <= 20)
                                    {
                                        StandartLimit = 15;
                                    }
                                    else
                                    {
                                        StandartLimit = 10;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_05
                                case TestSettingClasss._05:
                                    if (VkvPercent <= 5)
                                    {
                                        StandartLimit = 90.0;
                                    }
                                    else if (VkvPercent > 5 && VkvPercent <= 20)
                                    {
                                        StandartLimit = 45.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 30.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_1
                                case TestSettingClasss._1:
                                    if (VkvPercent <= 5)
                                    {
                                        StandartLimit = 180.0;
                                    }
                                    else if (VkvPercent > 5 && VkvPercent <= 20)
                                    {
                                        StandartLimit = 90.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 60.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_0_2s
                                case TestSettingClasss._02s:
                                    if (VkvPercent <= 1)
                                    {
                                        StandartLimit = 30.0;
                                    }
                                    else if (VkvPercent > 1 && VkvPercent <= 5)
                                    {
                                        StandartLimit = 15.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 10.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_0_5s
                                case TestSettingClasss._05s:
                                    if (VkvPercent <= 1)
                                    {
                                        StandartLimit = 90.0;
                                    }
                                    else if (VkvPercent > 1 && VkvPercent <= 5)
                                    {
                                        StandartLimit = 45.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 30.0;
                                    }
                                    break;
                                #endregion
                                #region CT_AccClass_3
                                case TestSettingClasss._3:
                                    // With VkvPercent 60, class _3 takes the else branch and gets
                                    // 360.
                                    if (VkvPercent <= 50)
                                    {
                                        StandartLimit = 90.0;
                                    }
                                    else
                                    {
                                        StandartLimit = 360.0;
                                    }
                                    break;
                                    #endregion

                            }
                            break;
                        #endregion
                        #region CT_CoreType_Protection
                        case CoreTypes.Protection:

                            // Each protection class uses a single limit regardless of VkvPercent.
                            switch (TestObject.TestSettingClass)
                            {
                                #region CT_AccClass_5P or 5PR
                                case TestSettingClasss._5P_or_5PR:
                                    StandartLimit = 60.0;
                                    break;
                                #endregion
                                #region CT_AccClass_10P or 10_Pr
                                case TestSettingClasss._10P_or_10_Pr:
                                    StandartLimit = 360.0;
                                    break;
                                #endregion
                                #region CT_AccClass_X or PX
                                case TestSettingClasss.X_or_PX:
                                    StandartLimit = 360.0;
                                    break;
                                #endregion
                                #region CT_AccClass_PXR
                                case TestSettingClasss.PXR:
                                    StandartLimit = 360.0;
                                    break;
                                #endregion
                                #region CT_AccClass_TPX
                                case TestSettingClasss.TPX:
                                    StandartLimit = 30.0;
                                    break;
                                #endregion
                                #region CT_AccClass_TPY
                                case TestSettingClasss.TPY:
                                    StandartLimit = 60.0;
                                    break;
                                #endregion
                                #region CT_AccClass_TPZ
                                case TestSettingClasss.TPZ:
                                    StandartLimit = 180.0;
                                    break;
                                    #endregion
                            }
                            break;
                        #endregion
                    }

                    // For example, class _1 with VkvPercent 60 gives a limit of 60, so
                    // PolarityActminute -45 passes and 61 fails.
                    if (StandartLimit >= Math.Abs(PolarityActminute))
                        return TestState.Passed;

                    return TestState.Failed;
                }
            }

            /// <summary>
            /// Checks only the measured angle against fixed bounds. PolarityPhaseNom is not read
            /// here, so changing it does not move the window.
            /// </summary>
            public TestState PolarityCheckVoltage
            {
                get
                {
                    // The window is open at both ends: 90 passes, while exactly 45, exactly 135
                    // and NaN fail.
                    if (!(PolarityPhaseAct < 135 && PolarityPhaseAct > 45))
                        return TestState.Failed;

                    return TestState.Passed;
                }
            }
            #endregion

            #region Constructors
            /// <summary>
            /// Unlike the current-driven constructor, this one derives nothing. Nom and Vcal stay 0
            /// until CalC_CurrentTransformerRatio_Vcalc_WithVoltage is called, so testObject is not
            /// read here.
            /// </summary>
            public CT_Ratio_WithVoltage(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CT_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();

                XRioData = xRioData;
                HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                TestObject = testObject;
                // Default test settings: 5 for Vtest, 50 for Ftest, and a state time of 1.
                Vtest = 5.0;
                Ftest = 50.0;
                StateTime = 1.0;
                CorrectionFactor = 1.0;
                // The nominal polarity angle defaults to 90, which is the centre of the window
                // used by PolarityCheckVoltage.
                PolarityPhaseNom = 90.0;
                CalibrationState = true;
                DontChangeHardwareSettings = false;
                RatioAssess = PolAssessment.Not_Tested;
                PhaseAssess = PolAssessment.Not_Tested;
                PolAssess = PolAssessment.Not_Tested;
                VoltageMeasurmentMode = CBResistanceVMM.Bin10_200mV;
            }
            /// <summary>
            /// Copy constructor behind Clone. It copies every stored value one by one, including
            /// the measurement mode and the three assessments.
            /// </summary>
            public CT_Ratio_WithVoltage(CT_Ratio_WithVoltage other)
            {
                ErrorWarnings?.Clear();
                // The error list is duplicated through Utilities.Clone, while the context
                // references below stay shared with the source.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                TestObject = other.TestObject;
                CorrectionFactor = other.CorrectionFactor;
                Vtest = other.Vtest;
                Ftest = other.Ftest;
                StateTime = other.StateTime;
                Vcal = other.Vcal;
                Vact = other.Vact;
                Vmeas = other.Vmeas;
                Nom = other.Nom;
                Act = other.Act;
                PolarityPhaseNom = other.PolarityPhaseNom;
                PolarityPhaseAct = other.PolarityPhaseAct;
                CalibrationState = other.CalibrationState;
                DevAct = other.DevAct;
                PolarityActminute = other.PolarityActminute;
                RatioAssess = other.RatioAssess;
                PhaseAssess = other.PhaseAssess;
                PolAssess = other.PolAssess;
                VoltageMeasurmentMode = other.VoltageMeasurmentMode;
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }
            #endregion

            #region Methods
            /// <summary>
            /// A no-op after Dispose, when the list is null.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
            }
            /// <summary>
            /// Returns a boxed copy made by the copy constructor.
            /// </summary>
            public object Clone()
            {
                return new CTTest.CT_Ratio_WithVoltage(this);
            }
            /// <summary>
            /// Drops the list and the context references but keeps TestObject and all results. Any
            /// exception is swallowed.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    XRioData = null;
                    HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch
                {

                }
            }
            /// <summary>
            /// Returns a separate list. After Dispose the null source makes the List constructor
            /// throw ArgumentNullException.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(ErrorWarnings);
            }
            /// <summary>
            /// Writes every stored value under a Ratio_WithVoltage root, using the element names
            /// LoadXml recognises. The forReport flag does not change the output.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement xMainElement = new XElement(XName.Get("Ratio_WithVoltage"));
                xMainElement.Add(new XElement(XName.Get("Vtest"), Vtest));
                xMainElement.Add(new XElement(XName.Get("Ftest"), Ftest));
                xMainElement.Add(new XElement(XName.Get("CorrectionFactor"), CorrectionFactor));
                xMainElement.Add(new XElement(XName.Get("StateTime"), StateTime));
                xMainElement.Add(new XElement(XName.Get("Vcal"), Vcal));
                xMainElement.Add(new XElement(XName.Get("Vact"), Vact));
                xMainElement.Add(new XElement(XName.Get("Vmeas"), Vmeas));
                xMainElement.Add(new XElement(XName.Get("Nom"), Nom));
                xMainElement.Add(new XElement(XName.Get("Act"), Act));
                xMainElement.Add(new XElement(XName.Get("PolarityPhaseNom"), PolarityPhaseNom));
                xMainElement.Add(new XElement(XName.Get("PolarityPhaseAct"), PolarityPhaseAct));
                xMainElement.Add(new XElement(XName.Get("CalibrationState"), CalibrationState));
                xMainElement.Add(new XElement(XName.Get("DevAct"), DevAct));
                xMainElement.Add(new XElement(XName.Get("PolarityActminute"), PolarityActminute));
                xMainElement.Add(new XElement(XName.Get("RatioAssess"), RatioAssess));
                xMainElement.Add(new XElement(XName.Get("PhaseAssess"), PhaseAssess));
                xMainElement.Add(new XElement(XName.Get("PolAssess"), PolAssess));
                xMainElement.Add(new XElement(XName.Get("VoltageMeasurmentMode"), VoltageMeasurmentMode));
                xMainElement.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                return xMainElement;
            }
            /// <summary>
            /// Same reading scheme as the current-driven test. Children are walked in document
            /// order, missing elements keep their current values, unknown ones become warnings, and
            /// any exception ends the load with one Invalid element warning.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string curClassType = "Ratio_WithVoltage";
                try
                {
                    // The root must be exactly Ratio_WithVoltage with no namespace; otherwise only
                    // a warning is added.
                    if (xElement.Name == curClassType)
                    {
                        // Throws if the first child is not an element; the catch block then
                        // records the failure.
                        XElement xEl = (XElement)xElement.FirstNode;

                        while (xEl != null)
                        {
                            switch (xEl.Name.LocalName) // Strings in XML is case sensetive
                            {
                                case "Vtest":
                                    Vtest = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Ftest":
                                    Ftest = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "CorrectionFactor":
                                    CorrectionFactor = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "StateTime":
                                    StateTime = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Vcal":
                                    Vcal = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Vact":
                                    Vact = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Vmeas":
                                    Vmeas = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Nom":
                                    Nom = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "Act":
                                    Act = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "PolarityPhaseNom":
                                    PolarityPhaseNom = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "PolarityPhaseAct":
                                    PolarityPhaseAct = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "CalibrationState":
                                    CalibrationState = Utilities.ParseBool(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "DevAct":
                                    DevAct = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                // The older element name loads into the same property. Saving
                                // again writes PolarityActminute.
                                case "CT_Polarity_Act_minute":
                                case "PolarityActminute":
                                    PolarityActminute = Utilities.ParseDouble(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(xEl, curClassType, ErrorWarnings);
                                    break;
                                case "RatioAssess":
                                    // Here a stored Passed is parsed as written; there is no
                                    // ManualPass remapping as in the current-driven test. An
                                    // unknown name throws, and the catch block ends the load.
                                    RatioAssess = (PolAssessment)Enum.Parse(typeof(PolAssessment), xEl.Value);
                                    break;
                                case "PhaseAssess":
                                    PhaseAssess = (PolAssessment)Enum.Parse(typeof(PolAssessment), xEl.Value);
                                    break;
                                case "PolAssess":
                                    PolAssess = (PolAssessment)Enum.Parse(typeof(PolAssessment), xEl.Value);
                                    break;
                                case "VoltageMeasurmentMode":
                                    // The text must match a CBResistanceVMM member name exactly,
                                    // because Enum.Parse is case-sensitive here.
                                    VoltageMeasurmentMode = (CBResistanceVMM)Enum.Parse(typeof(CBResistanceVMM), xEl.Value);
                                    break;
                                // The unknown element is skipped and reading moves on to the next
                                // sibling.
                                default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", curClassType, xEl.Name.LocalName, Utilities.GetPath(xEl, "/"), ErrorWarningTypes.Warning));
                                    break;
                            }
                            // Ends after the last sibling. A comment or text node between elements
                            // makes the next cast throw and stops the load.
                            if (xEl.NextNode == null)
                                break;
                            xEl = ((XElement)xEl.NextNode);
                        }
                    }
                    else
                    {
                        // The root name did not match, so no child is read.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", curClassType, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // Values assigned before the failure remain in place.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", curClassType, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }

            /// <summary>
            /// Derives the nominal ratio and the expected secondary voltage from TestObject and
            /// Vtest. Call it after construction and again after Vtest or the rated currents
            /// change.
            /// </summary>
            public void CalC_CurrentTransformerRatio_Vcalc_WithVoltage() //for primery & secondery
            {
                // For example, 100 / 5 gives Nom 20. A zero SecondaryCurrent gives infinity.
                Nom = (TestObject.PrimaryCurrent) / (TestObject.SecondaryCurrent);
                // Vtest divided by the nominal ratio; for example, 5 × (5 / 100) gives 0.25. A
                // zero PrimaryCurrent makes it infinite.
                Vcal = (Vtest) * ((TestObject.SecondaryCurrent) / (TestObject.PrimaryCurrent));
            }
            #endregion
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////////// 
        public partial class CT_SecondaryBurden_WithCurrent : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region Constructors
            /// <summary>
            /// Stores the context references and test object, then runs the burden calculation
            /// before setting the hardware flag.
            /// </summary>
            public CT_SecondaryBurden_WithCurrent(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CT_TestObject testObject)
            {
                // A fresh list per instance, so warnings from later loading have somewhere to go.
                ErrorWarnings = new List<ErrorWarning>();

                XRioData = xRioData;
                HardwareData = hardwareData;
                this.GlobalSetting = globalSetting;
                TestObject = testObject;
                // StateTime is assigned before Calc_ItestBurden runs, so that call already sees 5
                // rather than 0.
                StateTime = 5;
                Calc_ItestBurden();
                // Assigned after the calculation, so the calculation sees the field's default of
                // false.
                DontChangeHardwareSettings = false;
            }
            #endregion
        }
        /////////////////////////////////////////////////////////////////////////////////////////////////////// 
        #endregion
    }
}
