/*
 * Holds the serialization, cleanup and calculation members of two nested test classes of CTTest:
 * an excitation test and a resistance test. For the excitation test, GetXml writes every setting
 * and result as a child of an ExcitationTest element. LoadXml reads them back by element name and
 * rebuilds the extra-data table from Result elements through the inner ExtraDataResult class.
 * RunCTFormula derives the excitation voltage, test frequency, VMax, CTRUser and
 * IPrim_for_Saturation_CT from the shared TestObject, and Calc_CT_IPrim repeats only the final
 * current step from stored values. Both test classes keep their problems in an ErrorWarnings list
 * that GetErrors copies out, and Dispose clears that list and drops the shared XRioData,
 * HardwareData and GlobalSetting references.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class CTTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class CT_ExcitationTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region dispose

            /// <summary>
            /// Releases the excitation test's state in a fixed order: the warning list, then the
            /// extra-data rows through Utilities.DisposeClear, then the table and the shared
            /// references. Any exception ends the remaining steps and is swallowed by the empty
            /// catch. For example, a second call, where ErrorWarnings and DtblExtraData are already
            /// null, stops at the Rows access and returns without error.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    Utilities.DisposeClear(DtblExtraData.Rows);
                    DtblExtraData = null;
                    // Only the references are cleared here. The objects themselves, which LoadXml
                    // also passes to each ExtraDataResult row, are not disposed.
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                }
                catch
                {
                }
            }

            #endregion

            #region GetError

            /// <summary>
            /// Returns a new list holding the current warnings, so callers can add or remove
            /// entries without changing ErrorWarnings. After Dispose has set ErrorWarnings to null,
            /// the List constructor throws ArgumentNullException.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(ErrorWarnings);
            }

            #endregion

            #region GetXml

            /// <summary>
            /// Builds the ExcitationTest element with one child per property. LoadXml dispatches by
            /// element name, so it does not depend on the order used here. XElement turns each
            /// value into text: doubles and bools come out in XmlConvert form and enums as their
            /// member names, which the matching Parse calls in LoadXml read back.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                var mainElement = new XElement(XName.Get("ExcitationTest"));
                // Some element names are string literals and others come from nameof, but LoadXml
                // matches all of them against literal case labels. Renaming a property written
                // with nameof therefore changes its element name, and LoadXml will then report
                // that element as unknown.
                mainElement.Add(new XElement(XName.Get("PolAssess"), PolAssess));
                mainElement.Add(new XElement(XName.Get("Assessment_Class"), Assessment_Class));
                mainElement.Add(new XElement(XName.Get("Assessment_FS"), Assessment_FS));
                // Written as its PolAssessment member name. When reading, LoadXml turns a stored
                // Passed into ManualPass before parsing.
                mainElement.Add(new XElement(XName.Get("Assess_Excitation"), Assess_Excitation));
                mainElement.Add(new XElement(XName.Get(nameof(Exc_Frequency_Test)), Exc_Frequency_Test));
                mainElement.Add(new XElement(XName.Get("Calc_Vexc_with_Vmax320"), Calc_Vexc_with_Vmax320));
                mainElement.Add(new XElement(XName.Get(nameof(VMax)), VMax));
                mainElement.Add(new XElement(XName.Get(nameof(IPrim_for_Saturation_CT)), IPrim_for_Saturation_CT));
                mainElement.Add(new XElement(XName.Get("IExc_For_Calc_IPrimary"), IExc_For_Calc_IPrimary));
                mainElement.Add(new XElement(XName.Get(nameof(CTR)), CTR));
                mainElement.Add(new XElement(XName.Get(nameof(CTRUser)), CTRUser));
                mainElement.Add(new XElement(XName.Get(nameof(RL)), RL));
                mainElement.Add(new XElement(XName.Get("VExc_For_Calc_IPrimary"), VExc_For_Calc_IPrimary));
                mainElement.Add(new XElement(XName.Get("CalcFromTestObject"), CalcFromTestObject));

                mainElement.Add(new XElement(XName.Get(nameof(Demagnetize)), Demagnetize));

                mainElement.Add(new XElement(XName.Get(nameof(ISRatioTable)), ISRatioTable));
                mainElement.Add(new XElement(XName.Get(nameof(ISRatioTable_Calibration)), ISRatioTable_Calibration));
                mainElement.Add(new XElement(XName.Get(nameof(ISRatioTable_PolChack)), ISRatioTable_PolChack));
                mainElement.Add(new XElement(XName.Get(nameof(ISRDC)), ISRDC));
                mainElement.Add(new XElement(XName.Get(nameof(ISCoreInfo)), ISCoreInfo));
                mainElement.Add(new XElement(XName.Get(nameof(VexAct)), VexAct));
                mainElement.Add(new XElement(XName.Get(nameof(DemagnetizeTime)), DemagnetizeTime));
                mainElement.Add(new XElement(XName.Get(nameof(DemagnetizeVoltage)), DemagnetizeVoltage));
                mainElement.Add(new XElement(XName.Get(nameof(IexAct)), IexAct));
                mainElement.Add(new XElement(XName.Get(nameof(NTurn)), NTurn));
                mainElement.Add(new XElement(XName.Get(nameof(RDC)), RDC));
                mainElement.Add(new XElement(XName.Get(nameof(RDC_Temperature)), RDC_Temperature));
                mainElement.Add(new XElement(XName.Get(nameof(Lm)), Lm));
                mainElement.Add(new XElement(XName.Get(nameof(RatioPrim)), RatioPrim));
                mainElement.Add(new XElement(XName.Get(nameof(RatioSec)), RatioSec));
                mainElement.Add(new XElement(XName.Get(nameof(RatioDev)), RatioDev));
                mainElement.Add(new XElement(XName.Get(nameof(RCF)), RCF));
                mainElement.Add(new XElement(XName.Get(nameof(Phase)), Phase));
                mainElement.Add(new XElement(XName.Get(nameof(Composite)), Composite));
                mainElement.Add(new XElement(XName.Get("Polarity"), Polarity));
                mainElement.Add(new XElement(XName.Get(nameof(LS)), LS));
                mainElement.Add(new XElement(XName.Get(nameof(TS)), TS));
                mainElement.Add(new XElement(XName.Get(nameof(Kr)), Kr));
                mainElement.Add(new XElement(XName.Get("CurrentMeasurmentModes"), CurrentMeasurmentModes));
                mainElement.Add(new XElement(XName.Get(nameof(DeexitationTime_Or_StepTime)), DeexitationTime_Or_StepTime));
                mainElement.Add(new XElement(XName.Get(nameof(TimeTest_Or_ResTime)), TimeTest_Or_ResTime));
                mainElement.Add(new XElement(XName.Get(nameof(StepNumber)), StepNumber));
                mainElement.Add(new XElement(XName.Get(nameof(VExcTime)), VExcTime));
                mainElement.Add(new XElement(XName.Get("Calc_Vexc_Nominal"), Calc_Vexc_Nominal));
                mainElement.Add(new XElement(XName.Get(nameof(DontChangeHardwareSettings)), DontChangeHardwareSettings));
                mainElement.Add(new XElement(XName.Get(nameof(Exc_ActRct)), Exc_ActRct));
                mainElement.Add(new XElement(XName.Get(nameof(EquivalentVMax)), EquivalentVMax));
                mainElement.Add(new XElement(XName.Get(nameof(CorrectionFactor)), CorrectionFactor));
                mainElement.Add(new XElement(XName.Get(nameof(ExtraData)), ExtraData));
                mainElement.Add(new XElement(XName.Get(nameof(K1)), K1));
                mainElement.Add(new XElement(XName.Get(nameof(K2)), K2));
                mainElement.Add(new XElement(XName.Get(nameof(X)), X));
                mainElement.Add(new XElement(XName.Get(nameof(Re)), Re));
                // The extra-data table is serialized by Utilities.GetXml under the name
                // DtblExtraData using the colObject column. The DtblExtraData case in LoadXml
                // rebuilds one ExtraDataResult row per child of that element.
                mainElement.Add(new XElement(Utilities.GetXml(DtblExtraData, "DtblExtraData", CTExctExtraDataColumn.colObject.ToString())));

                return mainElement;
            }

            #endregion

            #region LoadXml

            /// <summary>
            /// Reads an ExcitationTest element back into this object, matching each child by local
            /// name. Several properties also accept a second element name, so both spellings fill
            /// the same property. VMin, VStartKneePoint, RampType and Assessment_Exitation are
            /// accepted and ignored without a warning. A root with another name, or a null
            /// argument, adds one Invalid element warning and reads nothing. Any exception, such as
            /// bool.Parse or Enum.Parse on bad text or a non-element child failing the XElement
            /// cast, stops the loop and adds one Invalid element warning, keeping the values read
            /// so far.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string sectionName = "ExcitationTest";
                try
                {
                    if (xElement.Name == sectionName)
                        for (var childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                        {
                            // Values are assigned in document order, so when an element appears
                            // twice the later one wins.
                            switch (childElement.Name.LocalName)
                            {
                                case "VMin":
                                    break;
                                case "VStartKneePoint":
                                    break;
                                case "RampType":
                                    break;
                                case "Assessment_Exitation":
                                    break;
                                case "Assessment_Class":
                                    Assessment_Class = childElement.Value;
                                    break;

                                case "Assessment_FS":
                                    Assessment_FS = childElement.Value;
                                    break;
                                case "PolAssess":
                                    // Enum.Parse is case-sensitive here. Text that is neither a
                                    // member name nor a number throws ArgumentException and ends
                                    // the whole load through the outer catch.
                                    PolAssess = (PolAssessment)Enum.Parse(typeof(PolAssessment), childElement.Value);
                                    break;
                                case "Assess_Excitation":
                                    // A stored Passed is translated to ManualPass before parsing,
                                    // so such files load as a manual pass. Any other text must be
                                    // a PolAssessment member name or number.
                                    Assess_Excitation = (PolAssessment)Enum.Parse(typeof(PolAssessment), childElement.Value == "Passed" ? "ManualPass" : childElement.Value);
                                    break;
                                // Frequency is accepted as another name for Exc_Frequency_Test.
                                // Both go through Utilities.ParseDouble, which is given the
                                // section name and this test's warning list.
                                case "Frequency":
                                case "Exc_Frequency_Test":
                                    Exc_Frequency_Test = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                // E_fs_alf fills the same property as Calc_Vexc_with_Vmax320,
                                // which is the name GetXml writes.
                                case "E_fs_alf":
                                case "Calc_Vexc_with_Vmax320":
                                    Calc_Vexc_with_Vmax320 = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "VMax":
                                    VMax = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                // IPrim is read into IPrim_for_Saturation_CT, the same property
                                // GetXml writes under its own name.
                                case "IPrim":
                                case "IPrim_for_Saturation_CT":
                                    IPrim_for_Saturation_CT = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                // IExc and IExc_For_Calc_IPrimary both set the excitation current
                                // used by the IPrim_for_Saturation_CT formula.
                                case "IExc":
                                case "IExc_For_Calc_IPrimary":
                                    IExc_For_Calc_IPrimary = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "CTR":
                                    CTR = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "CTRUser":
                                    CTRUser = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "RL":
                                    RL = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                // VExc and VExc_For_Calc_IPrimary both set the voltage that
                                // Calc_CT_IPrim starts from.
                                case "VExc":
                                case "VExc_For_Calc_IPrimary":
                                    VExc_For_Calc_IPrimary = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "CalcFromTestObject":
                                    // bool.Parse accepts only true or false, ignoring case. Any
                                    // other text throws and ends the load, unlike ExtraData and
                                    // DontChangeHardwareSettings, which use Utilities.ParseBool
                                    // with the warning list.
                                    CalcFromTestObject = bool.Parse(childElement.Value);
                                    break;
                                case "Demagnetize":
                                    Demagnetize = bool.Parse(childElement.Value);
                                    break;

                                case "ISRatioTable":
                                    ISRatioTable = bool.Parse(childElement.Value);
                                    break;

                                case "ISRatioTable_Calibration":
                                    ISRatioTable_Calibration = bool.Parse(childElement.Value);
                                    break;
                                case "ISRatioTable_PolChack":
                                    ISRatioTable_PolChack = bool.Parse(childElement.Value);
                                    break;
                                case "ISRDC":
                                    ISRDC = bool.Parse(childElement.Value);
                                    break;
                                case "ISCoreInfo":
                                    ISCoreInfo = bool.Parse(childElement.Value);
                                    break;
                                case "VexAct":
                                    VexAct = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "DemagnetizeTime":
                                    DemagnetizeTime = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "DemagnetizeVoltage":
                                    DemagnetizeVoltage = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "IexAct":
                                    IexAct = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "NTurn":
                                    NTurn = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "RDC":
                                    RDC = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "RDC_Temperature":
                                    RDC_Temperature = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "Lm":
                                    Lm = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "RatioPrim":
                                    RatioPrim = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "RatioSec":
                                    RatioSec = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "RatioDev":
                                    RatioDev = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "RCF":
                                    RCF = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "Phase":
                                    Phase = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "Composite":
                                    Composite = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "Polarity":
                                    Polarity = childElement.Value;
                                    break;
                                case "LS":
                                    LS = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "TS":
                                    TS = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "Kr":
                                    Kr = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "CurrentMeasurmentModes":
                                    // Case-sensitive, like the other Enum.Parse calls. A bad value
                                    // ends the load through the outer catch.
                                    CurrentMeasurmentModes = (CTEXCtMeasurmentModes)Enum.Parse(typeof(CTEXCtMeasurmentModes), childElement.Value);
                                    break;
                                case "DeexitationTime_Or_StepTime":
                                    DeexitationTime_Or_StepTime = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "TimeTest_Or_ResTime":
                                    TimeTest_Or_ResTime = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "StepNumber":
                                    // The value is read as a double and cast to int, which drops
                                    // the fraction toward zero: 3.9 gives 3 and -2.7 gives -2.
                                    StepNumber = (int)Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);

                                    break;
                                case "VExcTime":
                                    VExcTime = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);

                                    break;
                                // Excitation50HZ is accepted as another name for
                                // Calc_Vexc_Nominal.
                                case "Excitation50HZ":
                                case "Calc_Vexc_Nominal":
                                    Calc_Vexc_Nominal = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "Exc_ActRct":
                                    Exc_ActRct = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "EquivalentVMax":
                                    EquivalentVMax = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "CorrectionFactor":
                                    CorrectionFactor = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);
                                    break;
                                case "ExtraData":
                                    ExtraData = Utilities.ParseBool(childElement, sectionName, ErrorWarnings);
                                    break;
                                case " K1":
                                case "K1":
                                    K1 = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);

                                    break;
                                case " K2":
                                case "K2":
                                    K2 = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);

                                    break;
                                case " X":
                                case "X":
                                    X = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);

                                    break;
                                case " Re":
                                case "Re":
                                    Re = Utilities.ParseDouble(childElement, sectionName, ErrorWarnings);

                                    break;
                                // Existing rows are disposed and removed first, so loading
                                // replaces the table instead of adding to it.
                                case "DtblExtraData":
                                    Utilities.DisposeClear(DtblExtraData.Rows);
                                    var XelemntExtraDatacolection = childElement.Elements().ToList();

                                    for (int i = 0; i < XelemntExtraDatacolection.Count; i++)
                                    {
                                        // Each row gets this test's own XRioData, HardwareData and
                                        // GlobalSetting references. A child named Result is loaded
                                        // directly. Any other child is treated as a wrapper whose
                                        // first child's first child is the Result element, so two
                                        // levels are unwrapped. A missing level throws and ends
                                        // the load through the outer catch.
                                        ExtraDataResult extraDataResultItem = new ExtraDataResult(XRioData, HardwareData, GlobalSetting);
                                        if (XelemntExtraDatacolection[i].Name.LocalName == "Result")
                                            extraDataResultItem.LoadXml(XelemntExtraDatacolection[i]);
                                        else
                                            extraDataResultItem.LoadXml((XelemntExtraDatacolection[i].FirstNode as XElement).FirstNode as XElement);
                                        // The row is added even when its LoadXml recorded
                                        // warnings. Those stay in the row's own ErrorWarnings and
                                        // are not copied into this test's list.
                                        AddNewRowToDtblExtraData(extraDataResultItem);
                                    }
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(childElement, sectionName, ErrorWarnings);
                                    break;
                                default:

                                    // An unknown child only adds a warning and the loop moves on,
                                    // so one unexpected element does not stop the rest from
                                    // loading.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", sectionName, childElement.Name.LocalName, Utilities.GetPath(childElement), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    else
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement != null ? xElement.Name.LocalName : "", xElement != null ? Utilities.GetPath(xElement) : "", ErrorWarningTypes.Warning));
                }
                catch { ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement != null ? xElement.Name.LocalName : "", xElement != null ? Utilities.GetPath(xElement) : "", ErrorWarningTypes.Warning)); }
            }

            #endregion

            #region CTFormula

            /// <summary>
            /// Derives the excitation settings from TestObject in four steps. First it splits
            /// Burden over SecondaryCurrent squared into a part scaled by CosPhi and a part scaled
            /// by sqrt(1 − CosPhi²). Then it picks a voltage formula by TestSettingClass, then
            /// limits that voltage and sets frequency and VMax, and last computes CTRUser and
            /// IPrim_for_Saturation_CT. Exc_ActRct, IExc_For_Calc_IPrimary and RL are read as they
            /// stand, so they must be set before the call.
            /// </summary>
            public void RunCTFormula()
            {
                // Example: Burden 15, SecondaryCurrent 5 and CosPhi 0.8 give 15 / 25 = 0.6, so the
                // real part is 0.48 and the imaginary part is 0.6 × 0.6 = 0.36. A CosPhi with an
                // absolute value above 1 makes Math.Sqrt return NaN. A SecondaryCurrent of 0
                // divides by zero, giving infinite or NaN parts.
                var realSinPointLoadBurden = (TestObject.Burden / Math.Pow(TestObject.SecondaryCurrent, 2)) * TestObject.CosPhi;
                var imagSinPointLoadBurden = (TestObject.Burden / Math.Pow(TestObject.SecondaryCurrent, 2)) * Math.Sqrt(1 - Math.Pow(TestObject.CosPhi, 2));
                // Any class not listed in this switch leaves Calc_Vexc_with_Vmax320 at its
                // previous value, which the steps after the switch then use.
                switch (TestObject.TestSettingClass)
                {
                    case TestSettingClasss._01:
                    case TestSettingClasss._02:
                    case TestSettingClasss._02s:
                    case TestSettingClasss._05:
                    case TestSettingClasss._05s:
                    case TestSettingClasss._1:
                    case TestSettingClasss._3:
                        // Continuing the example with Exc_ActRct 0.2 and Fs 10: sqrt(0.68² +
                        // 0.36²) = sqrt(0.592) ≈ 0.769, so the voltage is 10 × 5 × 0.769 ≈ 38.5.
                        Calc_Vexc_with_Vmax320 = TestObject.Fs * TestObject.SecondaryCurrent * Math.Sqrt(Math.Pow((Exc_ActRct + realSinPointLoadBurden), 2) + Math.Pow(imagSinPointLoadBurden, 2));
                        break;
                    case TestSettingClasss._5P_or_5PR:
                    case TestSettingClasss._10P_or_10_Pr:
                        // Same vector sum as the branch above, scaled by ALF in place of Fs.
                        Calc_Vexc_with_Vmax320 = TestObject.ALF * TestObject.SecondaryCurrent * Math.Sqrt(Math.Pow((Exc_ActRct + realSinPointLoadBurden), 2) + Math.Pow(imagSinPointLoadBurden, 2));
                        break;
                    case TestSettingClasss.X_or_PX:
                    case TestSettingClasss.PXR:
                        // These classes take the voltage straight from TestObject.KneePoint_e_m_f,
                        // without any burden or winding term.
                        Calc_Vexc_with_Vmax320 = TestObject.KneePoint_e_m_f;
                        break;
                    case TestSettingClasss.TPX:
                    case TestSettingClasss.TPY:
                    case TestSettingClasss.TPZ:
                        // Here Burden is added to Exc_ActRct directly, without the CosPhi split.
                        // Example: Kssc 20, Ktd 2, Exc_ActRct 0.2, Burden 0.8 and SecondaryCurrent
                        // 1 give 20 × 2 × 1.0 × 1 = 40.
                        Calc_Vexc_with_Vmax320 = TestObject.Kssc * TestObject.Ktd * (Exc_ActRct + TestObject.Burden) * TestObject.SecondaryCurrent;
                        break;
                }
                // When CalcFromTestObject is set, the voltage is kept at or below 320 by lowering
                // the test frequency in the same ratio. Otherwise the current Exc_Frequency_Test
                // is kept and the voltage is scaled to it.
                if (CalcFromTestObject)
                {
                    // VMax starts at 1.1 times the voltage and is overwritten below when the
                    // voltage is limited. On the path where the voltage is at most 320,
                    // Calc_Vexc_Nominal is not updated.
                    VMax = Calc_Vexc_with_Vmax320 * 1.1;
                    if (Calc_Vexc_with_Vmax320 <= 320)
                        Exc_Frequency_Test = TestObject.Frequency_TestObject;
                    else
                    {
                        Calc_Vexc_Nominal = Calc_Vexc_with_Vmax320;
                        // Example: a voltage of 640 at a TestObject frequency of 50 gives
                        // Calc_Vexc_Nominal 640, Exc_Frequency_Test 50 / (640 / 320) = 25, a
                        // voltage of 320 and VMax 320 × 1.4 = 448. The frequency must be computed
                        // before the next line replaces the voltage with 320.
                        Exc_Frequency_Test = TestObject.Frequency_TestObject / (Calc_Vexc_with_Vmax320 / 320d);
                        Calc_Vexc_with_Vmax320 = 320;
                        VMax = (Calc_Vexc_with_Vmax320) * 1.4;
                    }

                }
                else
                {
                    // The computed voltage becomes the nominal one and is rescaled by
                    // Exc_Frequency_Test over the TestObject frequency; VMax is left unchanged on
                    // this path. Example: nominal 200, Exc_Frequency_Test 2.5 and frequency 50
                    // give 2.5 × 200 / 50 = 10. A TestObject frequency of 0 makes the result
                    // infinite or NaN.
                    Calc_Vexc_Nominal = Calc_Vexc_with_Vmax320;
                    Calc_Vexc_with_Vmax320 = (this.Exc_Frequency_Test * Calc_Vexc_Nominal) / TestObject.Frequency_TestObject;
                }

                // The final voltage also becomes VExc_For_Calc_IPrimary, so a later Calc_CT_IPrim
                // call starts from it.
                VExc_For_Calc_IPrimary = Calc_Vexc_with_Vmax320;
                CTRUser = TestObject.PrimaryCurrent / TestObject.SecondaryCurrent;
                // Example: voltage 320, Exc_ActRct 0.2, IExc_For_Calc_IPrimary 0.05,
                // PrimaryCurrent 200, SecondaryCurrent 5 and RL 0.3 give CTRUser 40. The current
                // is then ((320 − 0.01) × 40) / 0.5 = 25599.2. If Exc_ActRct + RL is 0, the
                // division gives an infinite or NaN result.
                IPrim_for_Saturation_CT = ((Calc_Vexc_with_Vmax320 - Exc_ActRct * IExc_For_Calc_IPrimary) * CTRUser) / (Exc_ActRct + RL);
            }

            #endregion

            #region CT_TYPCore

            /// <summary>
            /// Turns off CalcFromTestObject and fixes frequency and VMax. A later RunCTFormula then
            /// takes the rescaling path: it keeps Exc_Frequency_Test at 2.5, scales the voltage to
            /// it and leaves VMax at 100.
            /// </summary>
            public void CTAdj_TYPCore()
            {
                CalcFromTestObject = false;
                Exc_Frequency_Test = 2.5;
                VMax = 100;
            }

            /// <summary>
            /// Recomputes only the current step of RunCTFormula from the stored
            /// VExc_For_Calc_IPrimary, Exc_ActRct, IExc_For_Calc_IPrimary, CTRUser and RL, without
            /// reading TestObject. CTRUser is used as last set by RunCTFormula or LoadXml.
            /// </summary>
            public void Calc_CT_IPrim()
            {
                IPrim_for_Saturation_CT = ((VExc_For_Calc_IPrimary - Exc_ActRct * IExc_For_Calc_IPrimary) * CTRUser) / (Exc_ActRct + RL);
            }

            #endregion

            #region inner classes

            /// <summary>
            /// One row of the extra-data table: a name, a voltage, a current and a deviation, each
            /// held in a Content object that reads and writes its own XML. The row shares the
            /// XRioData, HardwareData and GlobalSetting references it is given. It keeps its own
            /// warning list, which GetErrors merges with the warnings of the four Content objects.
            /// </summary>
            public class ExtraDataResult : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
            {

                public List<ErrorWarning> ErrorWarnings { set; get; }
                public XRioDataContainer XRioData { set; get; }
                public HardwareConfiguration HardwareData { set; get; }
                public GlobalSetting GlobalSetting { set; get; }

                public Content Name { set; get; }
                public Content Voltage { set; get; }
                public Content Current { set; get; }
                public Content Dev { set; get; }



                /// <summary>
                /// Name is built from an empty string. Voltage, Current and Dev use the Voltage,
                /// Current and Percent_Dev formats with the same limits and na texts. Dev uses
                /// NumberWithEmptyandNowIsEmpty, while Voltage and Current use NumberWithoutEmpty.
                /// </summary>
                public ExtraDataResult(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
                {
                    this.ErrorWarnings = new List<ErrorWarning>();
                    this.XRioData = xRioData;
                    this.HardwareData = hardwareData;
                    this.GlobalSetting = globalSetting;

                    this.Name = new Content("", XRioData, true);
                    var xrio = this.XRioData;
                    this.Voltage = new Content(this.GlobalSetting, FormatTypes.Voltage, xrio, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                    xrio = this.XRioData;
                    this.Current = new Content(this.GlobalSetting, FormatTypes.Current, xrio, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                    xrio = this.XRioData;
                    this.Dev = new Content(this.GlobalSetting, FormatTypes.Percent_Dev, xrio, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                }

                /// <summary>
                /// The four Content members are copied from the other instance, so each instance
                /// owns and disposes its own Content objects.
                /// </summary>
                public ExtraDataResult(ExtraDataResult other)
                {
                    // Warnings are cloned through Utilities.Clone, while the three shared
                    // references are assigned as references, so both rows point at the same
                    // XRioData, HardwareData and GlobalSetting.
                    this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                    this.XRioData = other.XRioData;
                    this.HardwareData = other.HardwareData;
                    this.GlobalSetting = other.GlobalSetting;

                    this.Name?.Dispose();
                    this.Name = new Content("", XRioData, true);
                    // Each value is carried over by writing the other row's Content to XML and
                    // loading it into the new one, so the copy holds exactly what Content.GetXml
                    // writes.
                    this.Name.LoadXml(other.Name.GetXml(false));
                    this.Voltage?.Dispose();
                    this.Voltage = new Content(this.GlobalSetting, FormatTypes.Voltage, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                    this.Voltage.LoadXml(other.Voltage.GetXml(false));
                    this.Current?.Dispose();
                    this.Current = new Content(this.GlobalSetting, FormatTypes.Current, this.XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                    this.Current.LoadXml(other.Current.GetXml(false));
                    this.Dev?.Dispose();
                    this.Dev = new Content(this.GlobalSetting, FormatTypes.Percent_Dev, this.XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na", "", false);
                    this.Dev.LoadXml(other.Dev.GetXml(false));

                }

                /// <summary>
                /// Returns a separate row built by the copy constructor.
                /// </summary>
                public object Clone()
                {
                    return new ExtraDataResult(this);
                }
                /// <summary>
                /// The null-conditional calls let this run after Dispose, when all four Content
                /// members are null.
                /// </summary>
                public void ClearErrors()
                {
                    this.ErrorWarnings?.Clear();
                    this.Name?.ClearErrors();
                    this.Voltage?.ClearErrors();
                    this.Current?.ClearErrors();
                    this.Dev?.ClearErrors();
                }

                /// <summary>
                /// Puts this row's warnings first, then those of Name, Voltage, Current and Dev in
                /// that order, into a new list. Unlike ClearErrors it has no null checks, so after
                /// Dispose it throws NullReferenceException.
                /// </summary>
                public List<ErrorWarning> GetErrors()
                {
                    var errors = new List<ErrorWarning>(this.ErrorWarnings);
                    errors.AddRange(this.Name.GetErrors());
                    errors.AddRange(this.Voltage.GetErrors());
                    errors.AddRange(this.Current.GetErrors());
                    errors.AddRange(this.Dev.GetErrors());
                    return errors;
                }

                /// <summary>
                /// The shared references, which were passed in through the constructor, are only
                /// set to null. ErrorWarnings is cleared but kept, so warnings can still be added
                /// after Dispose.
                /// </summary>
                public void Dispose()
                {
                    this.ErrorWarnings?.Clear();
                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                    this.Name?.Dispose();
                    this.Name = null;
                    this.Voltage?.Dispose();
                    this.Voltage = null;
                    this.Current?.Dispose();
                    this.Current = null;
                    this.Dev?.Dispose();
                    this.Dev = null;
                }

                /// <summary>
                /// Wraps each Content's XML in an element named after the member, giving Result,
                /// then Name, then the Content element, and the same for the others. LoadXml reads
                /// the first child of each wrapper, so the two methods must keep this nesting.
                /// </summary>
                public XElement GetXml(bool forReport = false)
                {
                    var result = new XElement(XName.Get("Result"));
                    result.Add(new XElement(XName.Get(nameof(Name)), this.Name.GetXml(false)));
                    result.Add(new XElement(XName.Get(nameof(Voltage)), this.Voltage.GetXml(false)));
                    result.Add(new XElement(XName.Get(nameof(Current)), this.Current.GetXml(false)));
                    result.Add(new XElement(XName.Get(nameof(Dev)), this.Dev.GetXml(false)));
                    return result;
                }

                /// <summary>
                /// Accepts only an element named Result and hands each wrapper's first child to the
                /// matching Content. An unknown child adds an Unknown element warning and the loop
                /// goes on. A wrong root name or any exception adds one Invalid element warning to
                /// this row's list.
                /// </summary>
                public void LoadXml(XElement xElement)
                {
                    string sectionName = "Result";
                    try
                    {
                        if (xElement.Name == sectionName)
                        {
                            for (var childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                            {
                                switch (childElement.Name.LocalName)
                                {
                                    case nameof(Name):
                                        this.Name.LoadXml(childElement.FirstNode as XElement);
                                        break;
                                    case nameof(Voltage):
                                        this.Voltage.LoadXml(childElement.FirstNode as XElement);
                                        break;
                                    case nameof(Current):
                                        this.Current.LoadXml(childElement.FirstNode as XElement);
                                        break;
                                    case nameof(Dev):
                                        this.Dev.LoadXml(childElement.FirstNode as XElement);
                                        break;
                                    default:
                                        this.ErrorWarnings.Add(new ErrorWarning("Unknown element", sectionName, childElement.Name.LocalName, Utilities.GetPath(childElement), ErrorWarningTypes.Warning));
                                        break;
                                }
                            }
                        }
                        else
                            this.ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                    }
                    catch { this.ErrorWarnings.Add(new ErrorWarning("Invalid element", sectionName, xElement.Name.LocalName, Utilities.GetPath(xElement), ErrorWarningTypes.Warning)); }
                }
            }

            #endregion

        }

        public partial class CT_ResistanceTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region const and fields

            public List<ErrorWarning> ErrorWarnings { set; get; }
            public XRioDataContainer XRioData { set; get; }
            public HardwareConfiguration HardwareData { set; get; }
            public GlobalSetting GlobalSetting { set; get; }

            /// <summary>
            /// TestObject is assigned, not copied, so every instance made by the copy constructor
            /// reads the same test object.
            /// </summary>
            public CT_TestObject TestObject { set; get; }
            public Double Vtest { set; get; }
            public Double StateTime { set; get; }
            public Double ResistanceAct { set; get; }
            public bool TempCorrection { set; get; }
            public Double Rref { set; get; }
            public bool DontChangeHardwareSettings { set; get; }

            #endregion

            #region CT_ResistanceTest

            /// <summary>
            /// StateTime is set to 5 and TempCorrection to false, together with TestObject and the
            /// shared references, before Calc_VtestResistance runs, so that call sees these values.
            /// DontChangeHardwareSettings is set to false only after it returns.
            /// </summary>
            public CT_ResistanceTest(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CT_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                this.TestObject = testObject;
                StateTime = 5;
                TempCorrection = false;
                this.Calc_VtestResistance();
                DontChangeHardwareSettings = false;
            }

            /// <summary>
            /// Copies every value field and clones the warning list, so warnings added to the copy
            /// stay out of the original. XRioData, HardwareData, GlobalSetting and TestObject point
            /// at the same objects in both.
            /// </summary>
            public CT_ResistanceTest(CT_ResistanceTest other)
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                this.TestObject = other.TestObject;
                this.Vtest = other.Vtest;
                this.StateTime = other.StateTime;
                this.ResistanceAct = other.ResistanceAct;
                this.TempCorrection = other.TempCorrection;
                this.Rref = other.Rref;
                this.DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }

            /// <summary>
            /// Empties the warning list in place. The null check lets it run after Dispose.
            /// </summary>
            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }

            #endregion

            /// <summary>
            /// Returns a new instance built by the copy constructor.
            /// </summary>
            public object Clone()
            {
                return new CT_ResistanceTest(this);
            }

            /// <summary>
            /// Clears and drops the warning list and the three shared references; TestObject and
            /// the numeric settings are left as they are. Any exception is swallowed by the empty
            /// catch.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                }
                catch
                {
                }
            }

            /// <summary>
            /// Returns a copy of the warning list. After Dispose the list is null, and the List
            /// constructor throws ArgumentNullException.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(ErrorWarnings);
            }
        }
    }
}
