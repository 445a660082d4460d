/*
 * Reads a saved transformer test from XML and manages the lifetime and warning lists of its
 * sub-tests. LoadXml walks the children of a TransformerTest element in document order and routes
 * each by name: whole sections go to a sub-test's own LoadXml, single values are parsed into
 * fields of the test object or a sub-test, three tables are cleared and rebuilt row by row, and
 * listed names are dropped without reading. Unmatched names and any exception become warnings in
 * ErrorWarnings. The remaining methods fan out to the same nine sub-objects for calculation, row
 * removal, warning collection and disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Expects an element whose name is exactly TransformerTest with no namespace; any other
        /// name skips reading and ends at the warning after the try block. Children are applied one
        /// at a time and nothing is rolled back: if the fifth child throws, for example on enum
        /// text that Enum.Parse rejects, the first four stay applied, the rest are never read, and
        /// the catch adds one Invalid element warning. A null argument also lands in the catch,
        /// because xElement.Name is read first.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // Serves both as the required root name and as the source label passed to ParseDouble
            // and to every warning raised below.
            const string testType = "TransformerTest";
            try
            {
                if (xElement.Name == testType)
                {
                    // The hard cast requires every child node to be an element: a text or comment
                    // node here or at any later sibling throws InvalidCastException and ends the
                    // load through the catch. An element with no children gives null, the loop
                    // never runs, and the method returns without a warning.
                    XElement firstNode = (XElement)xElement.FirstNode;
                    // Shared by the three table cases; each resets it before use, the tap table to
                    // 1 and the winding and turn ratio tables to 0.
                    int rowNumber = 0;
                    for (; firstNode != null; firstNode = (XElement)firstNode.NextNode)
                    {
                        string localName = firstNode.Name.LocalName;
                        if (localName != null)
                        {
                            XElement cell;
                            string cellName;
                            Transformer_TestObject.Transformer_TestObject_VoltageValue transformer_TestObject_VoltageValue;
                            // Every matched case ends in continue, which moves on to the next
                            // sibling; only names that match no case fall out of the switch to the
                            // Unknown element warning below.
                            switch (localName)
                            {
                                // These names are recognised but read nothing: the child is
                                // skipped with no warning and its value is not stored anywhere by
                                // this method.
                                case "WindingResistanceDevPlus":
                                case "WindingResistanceDevMinus":
                                case "Trans_TTR_Tol_DevPlus":
                                case "Trans_TTR_Tol_DevMinus":
                                case "Trans_PhaseDisplacement_Tol_DevPlus":
                                case "Trans_PhaseDisplacement_Tol_DevMinus":
                                case "TransTap_Up_Down":
                                case "TransSelectPH":
                                case "EffectCoorectionaFactor":
                                case "TransVGRT_Side":
                                case "TTRVoltageMeas_2":
                                case "TTRVoltageMeas_3":
                                case "TransVGTR_TRact_2":
                                case "TransVGTR_TRact_3":
                                case "TransVGTR_PHDisplacementNom_2":
                                case "TransVGTR_PHDisplacementNom_3":
                                case "TransVGTR_PHDisplacementAct_2":
                                case "TransVGTR_PHDisplacementAct_3":
                                case "Trans_TTR_NoLoadCurrent_2":
                                case "Trans_TTR_NoLoadCurrent_3":
                                case "Trans_MB_Vcalc":
                                case "Trans_MB_S3_A2":
                                case "Trans_MB_S3_A3":
                                case "Trans_MB_S3_A1":
                                case "Trans_MB_1st_Binary":
                                case "Trans_MB_2nd_Binary":
                                case "Trans_MB_3rd_Binary":
                                case "LayoutStyle":
                                case "TTRVoltageCalc_2":
                                case "TransVGTR_TRnom_2":
                                    continue;
                                case "TransTestType":
                                    // This Enum.Parse overload is case-sensitive and throws on
                                    // text that names no member, which aborts the rest of the load
                                    // instead of warning about this one child.
                                    TransTestType = (TransformerTestTypes)Enum.Parse(typeof(TransformerTestTypes), firstNode.Value);
                                    continue;
                                // Whole sections are delegated: the section's first child node is
                                // passed with as, so a section whose first node is not an element
                                // hands null to the sub-test's LoadXml.
                                case "TestObject":
                                    TestObject.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "WindingResistanceTest":
                                    WindingResistance.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "VG_TR_NLTest":
                                // Both section names feed the same TTR sub-test, so if both appear
                                // they are loaded into the same object in document order.
                                case "TTRTest":
                                    TTR.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "MagneticBalanceTest":
                                    MagneticBalance.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "Demagnetize":
                                    Demagnetize.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "UKPercent":
                                    UKPercent.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "ContinuityTapChanger":
                                    ContinuityTapChanger.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "Megger":
                                    Megger.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "VectorGroupCheck":
                                    VectorGroupCheck.LoadXml(firstNode.FirstNode as XElement);
                                    continue;
                                case "WindingResistance":
                                    // Single numeric values go through Utilities.ParseDouble with
                                    // the node, the source label and this test's warning list, and
                                    // the returned double is written to the target Content's
                                    // Value. This WindingResistance is the test object's Content
                                    // field, not the WindingResistance sub-test loaded from the
                                    // WindingResistanceTest section.
                                    TestObject.WindingResistance.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransSerNo":
                                    // Text fields are copied verbatim into SText, without parsing.
                                    TestObject.SerialNo.SText = firstNode.Value;
                                    continue;
                                case "TransManufacturer":
                                    TestObject.Manufacturer.SText = firstNode.Value;
                                    continue;
                                case "TransPower":
                                    TestObject.Power.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransUHV":
                                    TestObject.UHV.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransULV":
                                    TestObject.ULV.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransUTV":
                                    TestObject.UTV.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransUk":
                                    TestObject.Uk.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "WindingTemp":
                                    TestObject.WindingTemp.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "WindingRefTemp":
                                    TestObject.WindingRefTemp.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "CorrectionFactorTemp":
                                    TestObject.CorrectionFactorTemp.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "NoOfTaps":
                                    TestObject.NoOfTaps.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_Taps_FirstVoltage":
                                    TestObject.Taps_FirstVoltage.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_Taps_MiddleVoltage":
                                    TestObject.Taps_MiddleVoltage.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_Taps_LastVoltage":
                                    TestObject.Taps_LastVoltage.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_TapOpertion_Time":
                                    TestObject.TapOpertion_Time.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_TapOpertion_Pulse":
                                    TestObject.TapOpertion_Pulse.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_TapOpertion_Threshold":
                                    TestObject.TapOpertion_Threshold.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "VecGS1":
                                    // Vector group and connection number fields are parsed
                                    // straight from the element text, so the stored text must
                                    // match a member name of the target enum exactly.
                                    TestObject.VecGS1 = (VectorGroupS1)Enum.Parse(typeof(VectorGroupS1), firstNode.Value);
                                    continue;
                                case "VecGS2":
                                    TestObject.VecGS2 = (VectorGroupS2)Enum.Parse(typeof(VectorGroupS2), firstNode.Value);
                                    continue;
                                case "VecGS3":
                                    TestObject.VecGS3 = (VectorGroupS3)Enum.Parse(typeof(VectorGroupS3), firstNode.Value);
                                    continue;
                                case "ConNomOdd":
                                    TestObject.ConNomOdd = (ConnectionNumberOdd)Enum.Parse(typeof(ConnectionNumberOdd), firstNode.Value);
                                    continue;
                                case "ConNomEven":
                                    TestObject.ConNomEven = (ConnectionNumberEven)Enum.Parse(typeof(ConnectionNumberEven), firstNode.Value);
                                    continue;
                                case "ConNomThreeOdd":
                                    TestObject.ConNomThreeOdd = (ConnectionNumberThreeOdd)Enum.Parse(typeof(ConnectionNumberThreeOdd), firstNode.Value);
                                    continue;
                                case "ConNomThreeEven":
                                    TestObject.ConNomThreeEven = (ConnectionNumberThreeEven)Enum.Parse(typeof(ConnectionNumberThreeEven), firstNode.Value);
                                    continue;
                                case "WindMaterial":
                                    TestObject.WindingMaterial = (WindingMaterial)Enum.Parse(typeof(WindingMaterial), firstNode.Value);
                                    continue;
                                case "TapChngerSide":
                                    // Accepts both naming schemes: HV is rewritten to S1 and LV to
                                    // S2 before parsing, and any other text is parsed as it
                                    // stands, so HV and S1 both load as S1.
                                    TestObject.TapChngerSide = (SideOfTransformer)Enum.Parse(typeof(SideOfTransformer), (firstNode.Value == "HV") ? "S1" : ((firstNode.Value == "LV") ? "S2" : firstNode.Value));
                                    continue;
                                case "TapChngerType":
                                    TestObject.TapChngerType = (TapChangerType)Enum.Parse(typeof(TapChangerType), firstNode.Value);
                                    continue;
                                case "Trans_EqualTap":
                                    // bool.Parse accepts True or False in any letter case with
                                    // surrounding white space; anything else, such as 1 or 0,
                                    // throws and ends the load.
                                    TestObject.EqualTap = bool.Parse(firstNode.Value);
                                    continue;
                                case "Trans_ThreeWinding":
                                    TestObject.ThreeWinding = bool.Parse(firstNode.Value);
                                    continue;
                                case "TapOperation":
                                    TestObject.TapOperation = (TapOperationType)Enum.Parse(typeof(TapOperationType), firstNode.Value);
                                    continue;
                                case "TapOperationAuto":
                                    TestObject.TapOperationAuto = (TapOperationAutomatic)Enum.Parse(typeof(TapOperationAutomatic), firstNode.Value);
                                    continue;
                                case "Trans_Tap_Inprogress_Binary":
                                    TestObject.Tap_Inprogress_Binary = (TransTestObject)Enum.Parse(typeof(TransTestObject), firstNode.Value);
                                    continue;
                                case "Trans_Tap_Inprogress_Reverse":
                                    TestObject.Tap_Inprogress_Reverse = (InprogressBinaryCondition)Enum.Parse(typeof(InprogressBinaryCondition), firstNode.Value);
                                    continue;
                                case "BinaryType":
                                    TestObject.BinaryType = (InprogressBinaryType)Enum.Parse(typeof(InprogressBinaryType), firstNode.Value);
                                    continue;
                                case "dt_Trans_Testobject":
                                    {
                                        // Existing tap rows are disposed and cleared first, so
                                        // loading replaces the table rather than appending to it.
                                        Utilities.DisposeClear(TestObject.dt_Trans_TestObject.Rows);
                                        var tapRows = firstNode.Elements(XName.Get("row")).ToList<XElement>();
                                        // Tap numbers come from row position, not from the XML:
                                        // the first row gets TapNo 1 and the third gets 3,
                                        // whatever the saved rows held.
                                        rowNumber = 1;
                                        foreach (XElement tapRow in tapRows)
                                        {
                                            // The first cell is read with as, so a non-element
                                            // first node leaves the row without cells; later
                                            // siblings use a hard cast and throw if they are not
                                            // elements.
                                            cell = (tapRow.FirstNode as XElement);
                                            // Each row is built with the outer test's XRio,
                                            // hardware and global setting instances.
                                            transformer_TestObject_VoltageValue = new Transformer_TestObject.Transformer_TestObject_VoltageValue(XRioData, HardwareData, GlobalSetting);
                                            transformer_TestObject_VoltageValue.TapNo.SText = rowNumber.ToString();
                                            rowNumber++;
                                            for (; cell != null; cell = (XElement)cell.NextNode)
                                            {
                                                // XName.ToString gives the expanded name, so a cell
                                                // in a namespace becomes {namespace}colValue and
                                                // does not match.
                                                cellName = cell.Name.ToString();
                                                if (cellName != null && cellName == "colValue")
                                                {
                                                    // Only colValue carries data; its first child
                                                    // element is handed to the Value content's own
                                                    // loader.
                                                    transformer_TestObject_VoltageValue.Value.LoadXml(cell.FirstNode as XElement);
                                                }
                                                else
                                                {
                                                    // The warning names the table element and its path,
                                                    // not the offending cell, so several unknown cells
                                                    // produce identical warnings.
                                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", testType, firstNode.Name.LocalName, Utilities.GetPath(firstNode, "/", false), ErrorWarningTypes.Warning));
                                                }
                                            }
                                            // The row is added even when no colValue cell was
                                            // found, keeping whatever Value the constructor set.
                                            TestObject.Trans_Tap_Add(transformer_TestObject_VoltageValue);
                                        }
                                        continue;
                                    }
                                case "TransWindingRc_ITest":
                                    WindingResistance.ITest.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransWindingStateTime":
                                    WindingResistance.StateTime.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransWindingRcAct":
                                    WindingResistance.Ract.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "SideOfTrans":
                                    // The reverse of the TapChngerSide mapping: S1 becomes HV and
                                    // S2 becomes LV, other text is parsed as it stands, so both
                                    // schemes load into WRTrans.
                                    WindingResistance.SideOfTrans = (WRTrans)Enum.Parse(typeof(WRTrans), (firstNode.Value == "S1") ? "HV" : ((firstNode.Value == "S2") ? "LV" : firstNode.Value));
                                    continue;
                                case "TransWindingRcAct_PerWinding":
                                    WindingResistance.Rdev.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransWindingRcAct_Correction":
                                    WindingResistance.Rcorr.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransWindingCurrentMeasurmentMode":
                                    // The boolean form maps true to AnalogInput and false to
                                    // ActualCurrent.
                                    WindingResistance.CurrentMeasurmentMode = (bool.Parse(firstNode.Value) ? TransWindingCurrentMeasurmentModes.AnalogInput : TransWindingCurrentMeasurmentModes.ActualCurrent);
                                    continue;
                                case "TransWindingCurrentMeasurmentMode_1":
                                    // The text form maps false to AnalogInput and true to
                                    // ActualCurrent, the opposite of the boolean case above; other
                                    // text is parsed as a member name. Only exact lowercase true
                                    // and false are translated, so True goes to Enum.Parse and
                                    // throws.
                                    WindingResistance.CurrentMeasurmentMode = (TransWindingCurrentMeasurmentModes)Enum.Parse(typeof(TransWindingCurrentMeasurmentModes), (firstNode.Value == "false") ? "AnalogInput" : ((firstNode.Value == "true") ? "ActualCurrent" : firstNode.Value));
                                    continue;
                                case "Deviation":
                                    // int.Parse throws on a decimal or empty value, which ends the
                                    // load.
                                    WindingResistance.Deviation.Value = int.Parse(firstNode.Value);
                                    continue;
                                case "Trans_dt_EqualTap_Winding":
                                    WindingResistance.Trans_dt_EqualTap_Winding = bool.Parse(firstNode.Value);
                                    continue;
                                case "dt_Trans_Winding":
                                    {
                                        // Winding rows are cleared and refilled; rowNumber starts
                                        // at 0 and is passed to Trans_Winding_Add as the row
                                        // position.
                                        Utilities.DisposeClear(WindingResistance.dt_Trans_Winding.Rows);
                                        var windingRows = firstNode.Elements(XName.Get("row")).ToList<XElement>();
                                        rowNumber = 0;
                                        foreach (XElement windingRow in windingRows)
                                        {
                                            cell = (windingRow.FirstNode as XElement);
                                            // Every row starts from the same constructor values,
                                            // tap text 1, PhaseA and an empty string; only TapNo
                                            // is overwritten below, so each loaded row keeps
                                            // PhaseA.
                                            Transformer_WindingResistance_Result transformer_WindingResistance_Result = new Transformer_WindingResistance_Result(XRioData, HardwareData, GlobalSetting, TestObject, "1", TransPhase.PhaseA, "");
                                            for (; cell != null; cell = (XElement)cell.NextNode)
                                            {
                                                new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false);
                                                cellName = cell.Name.ToString();
                                                if (cellName != null)
                                                {
                                                    // A continue inside this inner switch continues the
                                                    // cell loop, so matched cells skip the warning after
                                                    // the switch and only unmatched cell names reach it.
                                                    switch (cellName)
                                                    {
                                                        // Display-only columns are skipped without a warning
                                                        // and their content is not read.
                                                        case "colTapVoltagew":
                                                        case "colTestingw":
                                                        case "colRref":
                                                        case "colMeasuredRessistance":
                                                        case "colRperWinding":
                                                        case "colTempCorrention":
                                                            continue;
                                                        case "colTapNow":
                                                            // TapNo takes the raw cell text, so a row without a
                                                            // colTapNow cell keeps the constructor value 1.
                                                            transformer_WindingResistance_Result.TapNo = cell.Value;
                                                            continue;
                                                        case "Time":
                                                            // Each measurement column wraps a nested element
                                                            // that the matching Content loads itself.
                                                            transformer_WindingResistance_Result.Time.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "VDC":
                                                            transformer_WindingResistance_Result.VDC.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "IDC":
                                                            transformer_WindingResistance_Result.IDC.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "Ract":
                                                            transformer_WindingResistance_Result.Ract.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "Error":
                                                            transformer_WindingResistance_Result.Error.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "Rcorr":
                                                            transformer_WindingResistance_Result.Rcorr.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "Rdev":
                                                            transformer_WindingResistance_Result.Rdev.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                    }
                                                }
                                                // Same text and path as the other table warnings: it
                                                // identifies the dt_Trans_Winding element, not the
                                                // cell.
                                                ErrorWarnings.Add(new ErrorWarning("Unknown element", testType, firstNode.Name.LocalName, Utilities.GetPath(firstNode, "/", false), ErrorWarningTypes.Warning));
                                            }
                                            // Position increments after the add, so saved rows
                                            // land at 0, 1, 2 and so on in document order.
                                            WindingResistance.Trans_Winding_Add(transformer_WindingResistance_Result, rowNumber);
                                            rowNumber++;
                                        }
                                        continue;
                                    }
                                case "TransVGTR_Voltage":
                                    TTR.VTestLL.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransVGTR_Phase":
                                    TTR.Phase.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransVGTR_StateTime":
                                    TTR.StateTime.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransVGTR_TRact_1":
                                    TTR.RatioAct.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransVGTR_PHDisplacementNom_1":
                                    TTR.PhaseNom.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransVGTR_PHDisplacementAct_1":
                                    TTR.PhaseAct.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TTRVoltageCalc_1":
                                    TTR.VoltageCalc.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TransVGTR_TRnom_1":
                                    TTR.TRnom.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "TTRVoltageMeas_1":
                                    TTR.VoltageMeas.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_TTR_NoLoadCurrent_1":
                                    TTR.NoLoadCurrent.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_1st_Binary":
                                    TTR._1st_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), firstNode.Value);
                                    continue;
                                case "Trans_2nd_Binary":
                                    TTR._2nd_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), firstNode.Value);
                                    continue;
                                case "Trans_3rd_Binary":
                                    TTR._3rd_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), firstNode.Value);
                                    continue;
                                case "Trans_dt_EqualTap":
                                    TTR.EqualTap = bool.Parse(firstNode.Value);
                                    continue;
                                case "dt_Trans_TTR":
                                    {
                                        // The turn ratio table is cleared first and rebuilt, with
                                        // positions again starting at 0.
                                        Utilities.DisposeClear(TTR.dt_TTR.Rows);
                                        var turnRatioRows = firstNode.Elements(XName.Get("row")).ToList<XElement>();
                                        rowNumber = 0;
                                        foreach (XElement turnRatioRow in turnRatioRows)
                                        {
                                            cell = (turnRatioRow.FirstNode as XElement);
                                            // Defaults are an empty tap string, PriSec and PhaseA;
                                            // tap number, tap voltage and direction are replaced
                                            // by the raw text of their cells when present.
                                            Transformer_VectorGroup_TurnRatio_NoLoadTest_Result transformer_VectorGroup_TurnRatio_NoLoadTest_Result = new Transformer_VectorGroup_TurnRatio_NoLoadTest_Result(XRioData, HardwareData, GlobalSetting, TestObject, "", TTRDirection.PriSec, TransPhase.PhaseA);
                                            for (; cell != null; cell = (XElement)cell.NextNode)
                                            {
                                                cellName = cell.Name.ToString();
                                                if (cellName != null)
                                                {
                                                    switch (cellName)
                                                    {
                                                        case "colTesting":
                                                            continue;
                                                        case "colTapNo":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.TapNo = cell.Value;
                                                            continue;
                                                        case "colTapVoltage":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.TapVoltage = cell.Value;
                                                            continue;
                                                        case "colTTRDirection":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.Direction = cell.Value;
                                                            continue;
                                                        case "colVin":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.Vin.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colVcalc_1":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.Vcalc.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colTTRNom_1":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.RatioNom.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colMeaVoltage_1":
                                                            // Measured voltage, actual ratio, displacement and
                                                            // no-load values each arrive as three columns
                                                            // suffixed 1, 2 and 3, and are stored in the
                                                            // OldParameter slots A, B and C.
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.MeaVoltage_A.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colMeaVoltage_2":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.MeaVoltage_B.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colMeaVoltage_3":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.MeaVoltage_C.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colActValueTTR_1":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.RatioAct_A.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colActValueTTR_2":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.RatioAct_B.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colActValueTTR_3":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.RatioAct_C.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colDispalcement_1":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.PhaseAct_A.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colDispalcement_2":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.PhaseAct_B.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colDispalcement_3":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.PhaseAct_C.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colNoLoad_1":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.NoLoad_A.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colNoLoad_2":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.NoLoad_B.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                        case "colNoLoad_3":
                                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.NoLoad_C.LoadXml(cell.FirstNode as XElement);
                                                            continue;
                                                    }
                                                }
                                                ErrorWarnings.Add(new ErrorWarning("Unknown element", testType, firstNode.Name.LocalName, Utilities.GetPath(firstNode, "/", false), ErrorWarningTypes.Warning));
                                            }
                                            // Each saved row becomes three table rows. The four
                                            // per-row values are set from the A slots and the
                                            // object is added, then set from B and added, then
                                            // from C and added; the same result object is passed
                                            // all three times and nothing else on it changes in
                                            // between. Example: two saved rows give positions 0,
                                            // 1, 2 for the first row's A, B, C and 3, 4, 5 for the
                                            // second.
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.MeaVoltage = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.MeaVoltage_A.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.RatioAct = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.RatioAct_A.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.PhaseAct = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.PhaseAct_A.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.NoLoad = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.NoLoad_A.Clone();
                                            TTR.Trans_TTR_Add(transformer_VectorGroup_TurnRatio_NoLoadTest_Result, rowNumber);
                                            // Advanced after each of the three adds so the phases
                                            // take consecutive positions.
                                            rowNumber++;
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.MeaVoltage = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.MeaVoltage_B.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.RatioAct = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.RatioAct_B.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.PhaseAct = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.PhaseAct_B.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.NoLoad = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.NoLoad_B.Clone();
                                            TTR.Trans_TTR_Add(transformer_VectorGroup_TurnRatio_NoLoadTest_Result, rowNumber);
                                            rowNumber++;
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.MeaVoltage = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.MeaVoltage_C.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.RatioAct = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.RatioAct_C.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.PhaseAct = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.PhaseAct_C.Clone();
                                            transformer_VectorGroup_TurnRatio_NoLoadTest_Result.NoLoad = transformer_VectorGroup_TurnRatio_NoLoadTest_Result.OldParameter.NoLoad_C.Clone();
                                            TTR.Trans_TTR_Add(transformer_VectorGroup_TurnRatio_NoLoadTest_Result, rowNumber);
                                            rowNumber++;
                                        }
                                        continue;
                                    }
                                case "Trans_MB_SupplyDirection":
                                    // Magnetic balance scalars are written to the MagneticBalance
                                    // sub-test.
                                    MagneticBalance.SupplyDirection = (TransSupplyDirection)Enum.Parse(typeof(TransSupplyDirection), firstNode.Value);
                                    continue;
                                case "Trans_MB_TapPosition":
                                    // TapPosition is a plain double, so the parsed value is
                                    // assigned directly instead of through a Content's Value.
                                    MagneticBalance.TapPosition = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_MB_Vtest":
                                    MagneticBalance.Vtest.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_MB_StateTime":
                                    MagneticBalance.StateTime.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_MB_S1_A1":
                                    // Only the first three S1 current values have cases here;
                                    // child names for the other S1 properties declared on the
                                    // magnetic balance class reach the Unknown element warning.
                                    MagneticBalance.Trans_MB_S1_A1.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_MB_S1_A2":
                                    MagneticBalance.Trans_MB_S1_A2.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_MB_S1_A3":
                                    MagneticBalance.Trans_MB_S1_A3.Value = Utilities.ParseDouble(firstNode, testType, ErrorWarnings);
                                    continue;
                                case "Trans_MB_SelectionPhase":
                                    MagneticBalance.SelectionPhase = (TransMBSelectionPhase)Enum.Parse(typeof(TransMBSelectionPhase), firstNode.Value);
                                    continue;
                            }
                        }
                        // Reached only for names no case matched; the loop then goes on with the
                        // next sibling, so an unknown child is warned about and skipped.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", testType, firstNode.Name.LocalName, Utilities.GetPath(firstNode, "/", false), ErrorWarningTypes.Warning));
                    }
                    // Normal end: every child was visited without an exception, so no Invalid
                    // element warning is added.
                    return;
                }
            }
            catch
            {
                // Catches every exception from the loop; children handled before the failure stay
                // applied. The null checks cover a null argument, where the warning gets an empty
                // name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", testType, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                return;
            }
            // Reached only when the root name is not TransformerTest; nothing was read.
            ErrorWarnings.Add(new ErrorWarning("Invalid element", testType, (xElement == null) ? "" : xElement.Name.LocalName, (xElement == null) ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
        }

        /// <summary>
        /// Runs the TTR nominal calculation and, only when that returns true, the magnetic balance
        /// one; the return value is the TTR result, so false means the magnetic balance step did
        /// not run.
        /// </summary>
        public bool SetTTRVoltageCalc()
        {
            if (TTR.Calc_TTR_Nom())
            {
                MagneticBalance.Calc_TTR_Nom();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empties the row tables of four sub-tests. The test object's tap table and the
        /// Demagnetize, ContinuityTapChanger, Megger and VectorGroupCheck sub-tests are not touched
        /// here.
        /// </summary>
        public void RemoveAllDataTableRows()
        {
            WindingResistance.Trans_Winding_RemoveAll();
            TTR.Trans_TTR_RemoveAll();
            MagneticBalance.Trans_MB_RemoveAll();
            UKPercent.Trans_Uk_RemoveAll();
        }

        /// <summary>
        /// Clears this test's list and then each of the nine sub-objects' lists. Every sub-object
        /// must be non-null, so this throws NullReferenceException after Dispose, which sets them
        /// all to null.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            TestObject.ClearErrors();
            WindingResistance.ClearErrors();
            TTR.ClearErrors();
            MagneticBalance.ClearErrors();
            Demagnetize.ClearErrors();
            UKPercent.ClearErrors();
            ContinuityTapChanger.ClearErrors();
            Megger.ClearErrors();
            VectorGroupCheck.ClearErrors();
        }

        /// <summary>
        /// Builds a new list: a copy of this test's warnings followed by each sub-object's warnings
        /// in a fixed order, test object first and vector group check last. Changing the returned
        /// list does not change ErrorWarnings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);
            list.AddRange(TestObject.GetErrors());
            list.AddRange(WindingResistance.GetErrors());
            list.AddRange(TTR.GetErrors());
            list.AddRange(MagneticBalance.GetErrors());
            list.AddRange(Demagnetize.GetErrors());
            list.AddRange(UKPercent.GetErrors());
            list.AddRange(ContinuityTapChanger.GetErrors());
            list.AddRange(Megger.GetErrors());
            list.AddRange(VectorGroupCheck.GetErrors());
            return list;
        }

        /// <summary>
        /// Each sub-object is read into a local, disposed when non-null, then its property is set
        /// to null. A second call finds every reference already null and only reassigns nulls.
        /// </summary>
        public void Dispose()
        {
            try
            {
                List<ErrorWarning> errorWarnings = ErrorWarnings;
                if (errorWarnings != null)
                {
                    // The list itself is emptied before the reference is dropped, so any other
                    // holder of the same list instance also sees it empty.
                    errorWarnings.Clear();
                }
                ErrorWarnings = null;
                Transformer_TestObject testObject = TestObject;
                if (testObject != null)
                {
                    testObject.Dispose();
                }
                TestObject = null;

                Transformer_WindingResistance winding = WindingResistance;
                if (winding != null)
                {
                    winding.Dispose();
                }
                WindingResistance = null;

                Transformer_VectorGroup_TurnRatio_NoLoadTest ttr = TTR;
                if (ttr != null)
                {
                    ttr.Dispose();
                }
                TTR = null;

                Transformer_MagneticBalance magneticBalance = MagneticBalance;
                if (magneticBalance != null)
                {
                    magneticBalance.Dispose();
                }
                MagneticBalance = null;

                Transformer_Demagnetize demagnetize = Demagnetize;
                if (demagnetize != null)
                {
                    demagnetize.Dispose();
                }
                Demagnetize = null;

                Transformer_UK uk = UKPercent;
                if (uk != null)
                {
                    uk.Dispose();
                }
                UKPercent = null;

                Transformer_ContinuityTapChanger tapChanger = ContinuityTapChanger;
                if (tapChanger != null)
                {
                    tapChanger.Dispose();
                }
                ContinuityTapChanger = null;

                MeggerTest megger = Megger;
                if (megger != null)
                {
                    megger.Dispose();
                }
                Megger = null;

                Transformer_VectorGroupCheck vectorGroupCheck = VectorGroupCheck;
                if (vectorGroupCheck != null)
                {
                    vectorGroupCheck.Dispose();
                }
                VectorGroupCheck = null;

                // These shared references are only released, not disposed; the same instances are
                // passed into row objects built in LoadXml.
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
            }
            catch
            {
                // Any exception from a child Dispose is swallowed and ends the method, so children
                // later in the sequence are neither disposed nor set to null.
                return;
            }
        }

        public partial class Transformer_TestObject : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// This object's own warning list; the outer test reaches it only through
            /// TestObject.GetErrors and TestObject.ClearErrors.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }

            /// <summary>
            /// Separate from the outer test's XRio, hardware and global setting references; tap
            /// rows built in the outer LoadXml receive the outer instances.
            /// </summary>
            public XRioDataContainer XRioData { get; set; }

            public HardwareConfiguration HardwareData { get; set; }

            public GlobalSetting GlobalSetting { get; set; }

            /// <summary>
            /// The outer LoadXml writes several of these Content properties directly, SerialNo and
            /// Manufacturer through SText and the numeric ones through Value, so they must be
            /// non-null before it runs or the load ends in its catch.
            /// </summary>
            public Content SerialNo { get; set; }

            /// <summary>
            /// Country through VectorGroupLabel are not set by the outer LoadXml; among the text
            /// fields it fills only SerialNo and Manufacturer.
            /// </summary>
            public Content Country { get; set; }

            public Content Company { get; set; }

            public Content SystemCode { get; set; }

            public Content Station { get; set; }

            public Content Manufacturer { get; set; }

            public Content TransManufacturerYear { get; set; }

            public Content FeederBay { get; set; }

            public Content CoolingClass { get; set; }

            public Content TempRiseWinding { get; set; }

            public Content TestedBy { get; set; }

            public Content ApprovedBy { get; set; }

            public Content VectorGroup { get; set; }

            public Content VectorGroupLabel { get; set; }
            /// <summary>
            /// Filled by the outer LoadXml from TransUHV, TransULV and TransUTV through
            /// ParseDouble.
            /// </summary>
            public Content UHV { get; set; }
            public Content ULV { get; set; }
            public Content UTV { get; set; }
            /// <summary>
            /// Power and Uk come from TransPower and TransUk in the same way.
            /// </summary>
            public Content Power { get; set; }
            public Content Uk { get; set; }
            /// <summary>
            /// Neither tolerance is set by the outer LoadXml; its Trans_TTR_Tol_DevPlus and
            /// Trans_TTR_Tol_DevMinus children are skipped without being read.
            /// </summary>
            public Content TTR_Tol_Ratiodev { get; set; }
            public Content TTR_Tol_Phasedev { get; set; }
            /// <summary>
            /// Numeric value loaded from the outer WindingResistance child, distinct from the outer
            /// WindingResistance sub-test.
            /// </summary>
            public Content WindingResistance { get; set; }
            /// <summary>
            /// WindingTemp, WindingRefTemp and CorrectionFactorTemp are filled from outer children
            /// of the same names.
            /// </summary>
            public Content WindingTemp { get; set; }
            public Content WindingRefTemp { get; set; }
            public Content CorrectionFactorTemp { get; set; }
            /// <summary>
            /// Loaded from the NoOfTaps child as a double through the Content's Value.
            /// </summary>
            public Content NoOfTaps { get; set; }
            /// <summary>
            /// Not set by the outer LoadXml.
            /// </summary>
            public Content StartTapsNo { get; set; }

            private DateTime testDateTime;
        }
    }
}
