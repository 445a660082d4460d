/*
 * Loads a turn-ratio, vector-group and no-load test from XML, rebuilds its table of result rows,
 * grades each row against tolerances, and works out nominal ratios from tap voltages. LoadXml
 * reads the child elements of one "VectorGroup_TurnRatio_NoLoad" element in document order and
 * hands each to a field, an enum parse or a nested LoadXml, reporting problems through
 * ErrorWarnings rather than throwing. Result rows go into dt_TTR through Trans_TTR_Add. If certain
 * numbered elements were present, Calc_Assessment_Dev_TTR then regrades every row. Grading writes
 * Passed/Failed and deviations into each row and also into the test-level SelectedRowIndexOfTable,
 * RatioDev and PhaseDev. CalcTTR uses only TestObject's rated voltages, tap-changer side and
 * vector groups.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using ZedGraph;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_VectorGroup_TurnRatio_NoLoadTest : IXmlProvider, IErrorWarningProvider, ICloneable, IDisposable
        {
            /// <summary>
            /// Loading never throws to the caller: a wrong root name or any exception while reading
            /// ends up as one "Invalid element" warning. Fields already assigned before a failure
            /// keep their new values.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                // This name is both the required root name and the source name written into every
                // warning this method adds.
                string xmlNodeName = "VectorGroup_TurnRatio_NoLoad";
                try
                {
                    // XName compared with a string matches only an element with no namespace, so a
                    // namespaced root is treated as invalid. A null xElement throws here and is
                    // reported by the catch.
                    if (xElement.Name == xmlNodeName)
                    {
                        // The cast throws if the first child node is text or a comment, which
                        // sends the load to the catch. An element with no children gives null and
                        // skips the loop.
                        XElement xNode_child = (XElement)xElement.FirstNode;
                        // Set when any listed numbered parameter element appears, so grading runs
                        // only after a load that brought such values.
                        bool has_TransParameterValue = false;

                        while (xNode_child != null)
                        {
                            // Only these numbered names set the flag. Alias names handled in the
                            // switch, such as "RatioAct" or "TTRVoltageCalc", load the same fields
                            // but do not trigger regrading.
                            if (xNode_child.Name.LocalName == "TTRVoltageCalc_1" || xNode_child.Name.LocalName == "TransVGTR_TRnom_1" || xNode_child.Name.LocalName == "TTRVoltageMeas_1" || xNode_child.Name.LocalName == "TTRVoltageMeas_2"
                                || xNode_child.Name.LocalName == "TTRVoltageMeas_3" || xNode_child.Name.LocalName == "TransVGTR_TRact_1" || xNode_child.Name.LocalName == "TransVGTR_TRact_2" || xNode_child.Name.LocalName == "TransVGTR_TRact_3"
                                || xNode_child.Name.LocalName == "TransVGTR_DevAct_1" || xNode_child.Name.LocalName == "TransVGTR_DevAct_2" || xNode_child.Name.LocalName == "TransVGTR_DevAct_3"
                                || xNode_child.Name.LocalName == "TransVGTR_PHDisplacementNom_1" || xNode_child.Name.LocalName == "TransVGTR_PHDisplacementNom_2" || xNode_child.Name.LocalName == "TransVGTR_PHDisplacementNom_3"
                                || xNode_child.Name.LocalName == "TransVGTR_PHDisplacementAct_1" || xNode_child.Name.LocalName == "TransVGTR_PHDisplacementAct_2" || xNode_child.Name.LocalName == "TransVGTR_PHDisplacementAct_3"
                                || xNode_child.Name.LocalName == "Trans_TTR_NoLoadCurrent_1" || xNode_child.Name.LocalName == "Trans_TTR_NoLoadCurrent_2" || xNode_child.Name.LocalName == "Trans_TTR_NoLoadCurrent_3")
                            {
                                has_TransParameterValue = true;
                            }
                            // Several labels share one case so that differently named elements for
                            // the same value all load into a single field.
                            switch (xNode_child.Name.LocalName)
                            {
                                case "TransTestMethod":
                                case "TestMethod":
                                    // The element's content is not read; TestMethod is always set
                                    // to SinglePhase.
                                    TestMethod = Trans_TestMethod.SinglePhase;
                                    break;
                                case "TransReadInputVoltage":
                                case "ReadInputVoltage":
                                    // Enum.Parse throws on a name that is not in the enum, which
                                    // abandons the rest of the load through the catch.
                                    ReadInputVoltage = (ReadInputVolage)Enum.Parse(typeof(ReadInputVolage), xNode_child.Value);
                                    break;
                                case "TransReport":
                                case "ReportType":
                                case "Report":
                                    ReportType = (Trans_Report)Enum.Parse(typeof(Trans_Report), xNode_child.Value);
                                    break;
                                case "TransVGRT_Side_3W":
                                case "Side_3W":
                                    // "HV" is mapped to "S1" and "LV" to "S2" before parsing, and
                                    // any other text is parsed unchanged. For example, "HV" yields
                                    // SideOfTransformer3W.S1.
                                    Side_3W = (SideOfTransformer3W)Enum.Parse(typeof(SideOfTransformer3W), xNode_child.Value == "HV" ? "S1" : xNode_child.Value == "LV" ? "S2" : xNode_child.Value);
                                    break;
                                // Recognised but ignored, so the element does not reach the
                                // default branch and raise an "Unknown element" warning.
                                case "TransVGRT_Side":
                                    break;
                                case "TransVGTR_Voltage":
                                case "TransVGTR_VTestLL":
                                case "VTestLL":
                                    // The parameter object parses its own element, so value format
                                    // and errors are handled inside LoadXmlParse.
                                    VTestLL.LoadXmlParse(xNode_child);
                                    break;
                                case "TransVGTR_VTestLE":
                                case "VTestLE":
                                    VTestLE.LoadXmlParse(xNode_child);
                                    break;
                                case "TransVGTR_Phase":
                                case "Phase":
                                    Phase.LoadXmlParse(xNode_child);
                                    break;
                                case "TransVGTR_StateTime":
                                case "StateTime":
                                    StateTime.LoadXmlParse(xNode_child);
                                    break;
                                case "TTRVoltageCalc_1":
                                case "TTRVoltageCalc":
                                case "VoltageCalc":
                                    VoltageCalc.LoadXmlParse(xNode_child);
                                    break;
                                // The "_2" form is accepted but discarded; only the first
                                // calculated voltage is kept.
                                case "TTRVoltageCalc_2":
                                    break;
                                case "TransVGTR_TRnom_1":
                                case "TransVGTR_TRnom":
                                case "TRnom":
                                    TRnom.LoadXmlParse(xNode_child);
                                    break;
                                // Same as above: recognised and skipped so that it adds no
                                // warning.
                                case "TransVGTR_TRnom_2":
                                    break;
                                case "TTRVoltageMeas_1":
                                case "TTRVoltageMeas_A":
                                case "VoltageMeas":
                                    VoltageMeas.LoadXmlParse(xNode_child);
                                    break;
                                // Numbered forms 4 to 6 are swallowed without loading anything.
                                // The same pattern repeats for the ratio, deviation, phase and
                                // no-load groups below.
                                case "TTRVoltageMeas_4":
                                case "TTRVoltageMeas_5":
                                case "TTRVoltageMeas_6":
                                    break;
                                case "TransVGTR_TRact_1":
                                case "TransVGTR_RatioAct_A":
                                case "RatioAct":
                                    RatioAct.LoadXmlParse(xNode_child);
                                    break;
                                case "TransVGTR_TRact_4":
                                case "TransVGTR_TRact_5":
                                case "TransVGTR_TRact_6":
                                    break;
                                case "TransVGTR_DevAct_1":
                                case "TransVGTR_RatioDev_A":
                                case "RatioDev":
                                    RatioDev.LoadXmlParse(xNode_child);
                                    break;
                                case "TransVGTR_DevAct_4":
                                case "TransVGTR_DevAct_5":
                                case "TransVGTR_DevAct_6":
                                    break;
                                case "TransVGTR_PHDisplacementNom_1":
                                case "TransVGTR_PhaseNom_A":
                                case "PhaseNom":
                                    PhaseNom.LoadXmlParse(xNode_child);
                                    break;
                                case "TransVGTR_PHDisplacementNom_4":
                                case "TransVGTR_PHDisplacementNom_5":
                                case "TransVGTR_PHDisplacementNom_6":
                                    break;
                                case "TransVGTR_PHDisplacementAct_1":
                                case "TransVGTR_PhaseAct_A":
                                case "PhaseAct":
                                    PhaseAct.LoadXmlParse(xNode_child);
                                    break;
                                case "TransVGTR_PHDisplacementAct_4":
                                case "TransVGTR_PHDisplacementAct_5":
                                case "TransVGTR_PHDisplacementAct_6":
                                    break;
                                case "TransVGTR_PhaseDev_A":
                                case "PhaseDev":
                                    PhaseDev.LoadXmlParse(xNode_child);
                                    break;
                                case "Trans_TTR_NoLoadCurrent_1":
                                case "Trans_TTR_NoLoadCurrent_A":
                                case "NoLoadCurrent":
                                    NoLoadCurrent.LoadXmlParse(xNode_child);
                                    break;
                                case "Trans_TTR_NoLoadCurrent_4":
                                case "Trans_TTR_NoLoadCurrent_5":
                                case "Trans_TTR_NoLoadCurrent_6":
                                    break;
                                case "Trans_1st_Binary":
                                case "_1st_Binary":
                                    // Each binary slot is parsed independently; an invalid name in
                                    // any one of them ends the whole load.
                                    _1st_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), xNode_child.Value);
                                    break;
                                case "Trans_2nd_Binary":
                                case "_2nd_Binary":
                                    _2nd_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), xNode_child.Value);
                                    break;
                                case "Trans_3rd_Binary":
                                case "_3rd_Binary":
                                    _3rd_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), xNode_child.Value);
                                    break;
                                case "Trans_4th_Binary":
                                case "_4th_Binary":
                                    _4th_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), xNode_child.Value);
                                    break;
                                case "Trans_5th_Binary":
                                case "_5th_Binary":
                                    _5th_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), xNode_child.Value);
                                    break;
                                case "Trans_6th_Binary":
                                case "_6th_Binary":
                                    _6th_Binary = (TransActiveBinary)Enum.Parse(typeof(TransActiveBinary), xNode_child.Value);
                                    break;
                                case "Trans_dt_EqualTap":
                                case "EqualTap":
                                    // bool.Parse accepts "True"/"False" in any case; any other
                                    // text throws and ends the load through the catch.
                                    EqualTap = bool.Parse(xNode_child.Value);
                                    break;
                                case "Chart_Ratio":
                                    Chart_Ratio = bool.Parse(xNode_child.Value);
                                    break;
                                case "Chart_RatioDev":
                                    Chart_RatioDev = bool.Parse(xNode_child.Value);
                                    break;
                                case "Chart_Vphase":
                                    Chart_Vphase = bool.Parse(xNode_child.Value);
                                    break;
                                case "Chart_PhaseDev":
                                    Chart_PhaseDev = bool.Parse(xNode_child.Value);
                                    break;
                                case "Chart_NoLoad":
                                    Chart_NoLoad = bool.Parse(xNode_child.Value);
                                    break;
                                case "InsertTapMode":
                                    // InsertTapMode is given the first child of this element, not
                                    // the element itself, and the cast throws if that child is not
                                    // an element.
                                    InsertTapMode.LoadXml((XElement)xNode_child.FirstNode);
                                    break;
                                case "Direction":
                                    Direction = (TTRDirection)Enum.Parse(typeof(TTRDirection), xNode_child.Value);
                                    break;
                                case "dt_Trans_TTR":
                                case "dt_TTR":
                                    // Existing rows are disposed and cleared first, so loading
                                    // replaces the table instead of appending to it.
                                    Utilities.DisposeClear(dt_TTR.Rows);
                                    // Only direct children named "Result" are read; any other
                                    // children of this element are ignored silently.
                                    List<XElement> listXml_Result = xNode_child.Elements("Result").ToList();
                                    // Running insert position for Trans_TTR_Add. It can run ahead
                                    // of i because one legacy element becomes three rows.
                                    int tempVar = 0;
                                    for (int i = 0; i < listXml_Result.Count; i++)
                                    {
                                        // Each row object is built with the test's shared context
                                        // objects, then filled from its element.
                                        Transformer_VectorGroup_TurnRatio_NoLoadTest_Result tempTTR = new Transformer_VectorGroup_TurnRatio_NoLoadTest_Result(XRioData, HardwareData, GlobalSetting, TestObject, "", TTRDirection.PriSec, TransPhase.PhaseA);
                                        tempTTR.LoadXml(listXml_Result[i]);
                                        // A legacy element carries values for phases A, B and C at
                                        // once; they are split into three rows. Example: the first
                                        // legacy element is inserted at positions 0, 1 and 2, and
                                        // tempVar ends at 3 after the shared increment below.
                                        if (tempTTR.OldMode)
                                        {
                                            tempTTR.MeaVoltage = tempTTR.OldParameter.MeaVoltage_A.Clone();
                                            tempTTR.RatioAct = tempTTR.OldParameter.RatioAct_A.Clone();
                                            tempTTR.PhaseAct = tempTTR.OldParameter.PhaseAct_A.Clone();
                                            tempTTR.NoLoad = tempTTR.OldParameter.NoLoad_A.Clone();
                                            // A clone is added so that refilling tempTTR for the
                                            // next phase does not change the row just inserted.
                                            Trans_TTR_Add((Transformer_VectorGroup_TurnRatio_NoLoadTest_Result)tempTTR.Clone(), tempVar);
                                            tempVar += 1;
                                            tempTTR.MeaVoltage = tempTTR.OldParameter.MeaVoltage_B.Clone();
                                            tempTTR.RatioAct = tempTTR.OldParameter.RatioAct_B.Clone();
                                            tempTTR.PhaseAct = tempTTR.OldParameter.PhaseAct_B.Clone();
                                            tempTTR.NoLoad = tempTTR.OldParameter.NoLoad_B.Clone();
                                            Trans_TTR_Add((Transformer_VectorGroup_TurnRatio_NoLoadTest_Result)tempTTR.Clone(), tempVar);
                                            tempVar += 1;
                                            tempTTR.MeaVoltage = tempTTR.OldParameter.MeaVoltage_C.Clone();
                                            tempTTR.RatioAct = tempTTR.OldParameter.RatioAct_C.Clone();
                                            tempTTR.PhaseAct = tempTTR.OldParameter.PhaseAct_C.Clone();
                                            tempTTR.NoLoad = tempTTR.OldParameter.NoLoad_C.Clone();
                                            // No increment follows the third insert here because
                                            // the increment after the if/else covers it.
                                            Trans_TTR_Add((Transformer_VectorGroup_TurnRatio_NoLoadTest_Result)tempTTR.Clone(), tempVar);
                                        }
                                        else
                                        {
                                            // A current-format element is inserted as the object
                                            // itself, with no clone.
                                            Trans_TTR_Add(tempTTR, tempVar);
                                        }
                                        tempVar += 1;
                                    }
                                    break;
                                case "DontChangeHardwareSettings":
                                    // ParseBool receives the warning list, so a bad value is
                                    // recorded there under this node name.
                                    DontChangeHardwareSettings = Utilities.ParseBool(xNode_child, xmlNodeName, ErrorWarnings);
                                    break;
                                default:
                                    // An unrecognised element only adds a warning with its path;
                                    // reading continues with the next sibling.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", xmlNodeName, xNode_child.Name.LocalName, Utilities.GetPath(xNode_child, "/"), ErrorWarningTypes.Warning));
                                    break;
                            }
                            // A non-element sibling such as a comment makes this cast throw,
                            // ending the load. After the last child it yields null and the loop
                            // stops.
                            xNode_child = (XElement)xNode_child.NextNode;
                        }

                        // Regrades every row, which also overwrites the test-level RatioDev and
                        // PhaseDev with the last graded row's values.
                        if (has_TransParameterValue) Calc_Assessment_Dev_TTR();
                    }
                    else
                    {
                        // Root name mismatch: nothing is read, and only this warning is recorded.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", xmlNodeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // Uses the same text as a root mismatch, so callers cannot tell a parse
                    // failure from a wrong element by the warning alone.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", xmlNodeName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }

            }

            /// <summary>
            /// Grades rows in table order. Afterwards SelectedRowIndexOfTable points at the last
            /// row, and RatioDev/PhaseDev hold the deviations of the last row that had a tap
            /// voltage. An empty table changes nothing.
            /// </summary>
            public void Calc_Assessment_Dev_TTR()
            {
                for (int i = 0; i < dt_TTR.Rows.Count; i++)
                {
                    Calc_Assessment_Dev_TTR(i);
                }
            }

            /// <summary>
            /// Grades one row. The index is stored in SelectedRowIndexOfTable as a side effect, and
            /// an index outside the table throws from the Rows indexer.
            /// </summary>
            public void Calc_Assessment_Dev_TTR(int rowIndex)
            {
                SelectedRowIndexOfTable = rowIndex;
                // Rows with an empty tap voltage cell, including DBNull which converts to an empty
                // string, are skipped, and their assessment and deviations are left as they were.
                if (!string.IsNullOrEmpty(dt_TTR.Rows[SelectedRowIndexOfTable][colTransTTRDataTable.colTapVoltage.ToString()].ToString()))
                {
                    double Ratio_Max;
                    double Ratio_Min;
                    double Phase_Max;
                    double Phase_Min;
                    // The "as" cast yields null when the cell holds something else, and the next
                    // line then throws a NullReferenceException.
                    Transformer_VectorGroup_TurnRatio_NoLoadTest_Result vc_ttr = dt_TTR.Rows[SelectedRowIndexOfTable][colTransTTRDataTable.colObject.ToString()] as Transformer_VectorGroup_TurnRatio_NoLoadTest_Result;
                    // The ratio tolerance is a percentage of nominal. Example: RatioNom 10 and
                    // tolerance 0.5 give limits from 9.95 to 10.05.
                    Ratio_Max = vc_ttr.RatioNom.Value + (TestObject.TTR_Tol_Ratiodev.Value / 100) * vc_ttr.RatioNom.Value;
                    Ratio_Min = vc_ttr.RatioNom.Value - (TestObject.TTR_Tol_Ratiodev.Value / 100) * vc_ttr.RatioNom.Value;
                    // The phase tolerance is added as an absolute amount. Example: PhaseNom 150
                    // and tolerance 1 give a band from 149 to 151.
                    Phase_Max = vc_ttr.PhaseNom.Value + TestObject.TTR_Tol_Phasedev.Value;
                    Phase_Min = vc_ttr.PhaseNom.Value - TestObject.TTR_Tol_Phasedev.Value;
                    // Both bounds are inclusive, and ratio and phase must both be in range for
                    // Passed.
                    if (vc_ttr.RatioAct.Value <= Ratio_Max && vc_ttr.RatioAct.Value >= Ratio_Min && vc_ttr.PhaseAct.Value <= Phase_Max && vc_ttr.PhaseAct.Value >= Phase_Min)
                    {
                        vc_ttr.Assessment = TestState.Passed.GetDescription();
                    }
                    else
                    {
                        vc_ttr.Assessment = TestState.Failed.GetDescription();
                    }

                    // An exact nominal of 180 is checked again using the magnitude of the actual
                    // phase, and that result replaces the first one. Example: PhaseAct -179.5 with
                    // tolerance 1 fails the first test but passes here, because 179.5 lies between
                    // 179 and 181.
                    if (vc_ttr.PhaseNom.Value == 180)
                    {
                        if (vc_ttr.RatioAct.Value <= Ratio_Max && vc_ttr.RatioAct.Value >= Ratio_Min && Math.Abs(vc_ttr.PhaseAct.Value) <= Phase_Max && Math.Abs(vc_ttr.PhaseAct.Value) >= Phase_Min)
                        {
                            vc_ttr.Assessment = TestState.Passed.GetDescription();
                        }
                        else vc_ttr.Assessment = TestState.Failed.GetDescription();
                    }

                    // Copies the verdict into the table's assessment cell so that the displayed
                    // row matches the result object.
                    if (vc_ttr.Assessment == TestState.Passed.GetDescription())
                    {
                        vc_ttr.Assessment = TestState.Passed.GetDescription();
                        dt_TTR.Rows[SelectedRowIndexOfTable][colTransTTRDataTable.colAssessment.ToString()] = TestState.Passed.GetDescription();
                    }
                    else
                    {
                        vc_ttr.Assessment = TestState.Failed.GetDescription();
                        dt_TTR.Rows[SelectedRowIndexOfTable][colTransTTRDataTable.colAssessment.ToString()] = TestState.Failed.GetDescription();
                    }

                    // Deviation as a percentage. Example: RatioAct 10.02 and RatioNom 10 give 0.2.
                    // A RatioNom of 0 gives infinity or NaN rather than an exception.
                    vc_ttr.RatioDev.Value = RatioDev.Value = (vc_ttr.RatioAct.Value / vc_ttr.RatioNom.Value - 1) * 100;
                    // Signed difference from nominal. Example: PhaseAct 151 and PhaseNom 150 give
                    // 1.
                    vc_ttr.PhaseDev.Value = PhaseDev.Value = vc_ttr.PhaseAct.Value - vc_ttr.PhaseNom.Value;
                    if (vc_ttr.PhaseNom.Value == 180)
                    {
                        // With a nominal of 180 the magnitude is used, so PhaseAct -179.5 gives
                        // -0.5 instead of -359.5.
                        vc_ttr.PhaseDev.Value = PhaseDev.Value = Math.Abs(vc_ttr.PhaseAct.Value) - vc_ttr.PhaseNom.Value;
                    }
                }
            }

            /// <summary>
            /// Returns the nominal turn ratio for a tap voltage. For a two-winding object Direction
            /// is ignored. For a three-winding object only "Prim-Sec", an empty string or
            /// "Prim-Tert" select a formula; any other text returns 0.
            /// </summary>
            public double CalcTTR(double tapVoltage, string Direction)
            {
                // Stays 0 when no branch below matches.
                double Ratio = 0;
                if (!TestObject.ThreeWinding)
                {
                    // Not used further: both branches below assign voltageFactor again before it
                    // is read.
                    double voltageFactor = TestObject.ULV.Value;
                    // With the tap changer on S1, or only one tap, the tap voltage is the
                    // numerator: ratio = tap / LV. Otherwise it is the denominator: ratio = HV /
                    // tap.
                    if (TestObject.TapChngerSide == SideOfTransformer.S1 || TestObject.NoOfTaps.Value == 1)
                    {
                        if (TestObject.ULVFactor)
                        {
                            // A set ULVFactor turns the rated value into a phase value. Example:
                            // 400 becomes about 230.94.
                            voltageFactor = TestObject.ULV.Value / Math.Sqrt(3);
                        }
                        else
                        {
                            voltageFactor = TestObject.ULV.Value;
                        }
                        // Example: a tap voltage of 110000 against ULV 20000 without the factor
                        // gives 5.5.
                        Ratio = tapVoltage / voltageFactor;
                    }
                    else
                    {
                        double voltage = TestObject.UHV.Value;
                        if (TestObject.UHVFactor)
                        {
                            voltage = TestObject.UHV.Value / Math.Sqrt(3);
                        }
                        else
                        {
                            voltage = TestObject.UHV.Value;
                        }
                        // Example: UHV 110000 against a tap voltage of 21000 gives about 5.238.
                        Ratio = voltage / tapVoltage;
                    }
                    // Three-phase only: star to delta divides by √3, and delta to star or zigzag
                    // multiplies by √3. Example: Dyn with 5.5 gives about 9.526. Other pairings
                    // are left unchanged.
                    if (TestObject.SinglePhase == false)
                    {
                        if (TestObject.VecGS1 == VectorGroupS1.Y || TestObject.VecGS1 == VectorGroupS1.Yn)
                        {
                            if (TestObject.VecGS2 == VectorGroupS2.D)
                            {
                                Ratio = Ratio / Math.Sqrt(3); 
                            }
                        }
                        else if (TestObject.VecGS1 == VectorGroupS1.D)
                        {
                            if (TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.Yn || TestObject.VecGS2 == VectorGroupS2.Z || TestObject.VecGS2 == VectorGroupS2.Zn)
                            {
                                Ratio = Ratio * Math.Sqrt(3);
                            }
                        }
                    }

                }
                else if (Direction == "Prim-Sec" || Direction == "")
                {
                    // Three-winding primary-to-secondary, also taken when Direction is empty. It
                    // uses the same formula as the two-winding case, but a delta primary is
                    // adjusted only for Y or Yn on S2, not for Z or Zn.
                    double voltageFactor = TestObject.ULV.Value;
                    if (TestObject.TapChngerSide == SideOfTransformer.S1 || TestObject.NoOfTaps.Value == 1)
                    {
                        if (TestObject.ULVFactor)
                        {
                            voltageFactor = TestObject.ULV.Value / Math.Sqrt(3);
                        }
                        else
                        {
                            voltageFactor = TestObject.ULV.Value;
                        }
                        Ratio = tapVoltage / voltageFactor;
                    }
                    else
                    {
                        double voltage = TestObject.UHV.Value;
                        if (TestObject.UHVFactor)
                        {
                            voltage = TestObject.UHV.Value / Math.Sqrt(3);
                        }
                        else
                        {
                            voltage = TestObject.UHV.Value;
                        }
                        Ratio = voltage / tapVoltage;
                    }
                    if (TestObject.SinglePhase == false)
                    {
                        if (TestObject.VecGS1 == VectorGroupS1.Y || TestObject.VecGS1 == VectorGroupS1.Yn)
                        {
                            if (TestObject.VecGS2 == VectorGroupS2.D)
                            {
                                Ratio = Ratio / Math.Sqrt(3);
                            }
                        }
                        else if (TestObject.VecGS1 == VectorGroupS1.D)
                        {
                            if (TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.Yn)
                            {
                                Ratio = Ratio * Math.Sqrt(3);
                            }
                        }
                    }
                }
                else if (Direction == "Prim-Tert")
                {
                    // Three-winding primary-to-tertiary uses UTV in place of ULV, with UTVFactor
                    // controlling the √3 conversion.
                    if (TestObject.TapChngerSide == SideOfTransformer.S1 || TestObject.NoOfTaps.Value == 1)
                    {
                        double voltage = TestObject.UTV.Value;
                        if (TestObject.UTVFactor)
                        {
                            voltage = TestObject.UTV.Value / Math.Sqrt(3);
                        }
                        else
                        {
                            voltage = TestObject.UTV.Value;
                        }
                        Ratio = tapVoltage / voltage;
                    }
                    else
                    {
                        double voltage = TestObject.UHV.Value;
                        if (TestObject.UHVFactor)
                        {
                            voltage = TestObject.UHV.Value / Math.Sqrt(3);
                        }
                        else
                        {
                            voltage = TestObject.UHV.Value;
                        }
                        // UHV is divided by the tertiary's rated voltage here, after the √3
                        // conversion chosen above.
                        Ratio = voltage / TestObject.UTV.Value;
                    }
                    // The vector-group adjustment compares S1 with S3, the tertiary, instead of
                    // S2.
                    if (TestObject.SinglePhase == false)
                    {
                        if (TestObject.VecGS1 == VectorGroupS1.Y || TestObject.VecGS1 == VectorGroupS1.Yn)
                        {
                            if (TestObject.VecGS3 == VectorGroupS3.D)
                            {
                                Ratio = Ratio / Math.Sqrt(3);
                            }
                        }
                        else if (TestObject.VecGS1 == VectorGroupS1.D)
                        {
                            if (TestObject.VecGS3 == VectorGroupS3.Y || TestObject.VecGS3 == VectorGroupS3.Yn)
                            {
                                Ratio = Ratio * Math.Sqrt(3);
                            }
                        }
                    }
                }

                // The ratio is returned without rounding, so near-equal results can differ in
                // their last digits depending on the branch taken.
                return Ratio;
            }

        }
    }
}
