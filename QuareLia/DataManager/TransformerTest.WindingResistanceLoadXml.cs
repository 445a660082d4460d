/*
 * Reads a "WindingResistance" element back into the winding resistance test: each child is matched
 * by name and loaded into its field, older names and text values are mapped to current ones, and a
 * group of retired names is skipped. The winding result rows are rebuilt from the
 * "dt_Trans_Winding" child, one result object per "Result" element. Once every child is read, the
 * winding resistance deviations are calculated again. Problems go into ErrorWarnings as warnings,
 * and no exception leaves the method.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_WindingResistance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Child order does not matter except that the deviation calculation runs only after
            /// the whole loop completes without an exception.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string groupName = "WindingResistance";
                try
                {
                    // A null xElement throws at this comparison and is reported by the catch,
                    // which guards each use of xElement against null.
                    if (xElement.Name == groupName)
                    {
                        for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                        {
                            switch (node.Name.LocalName)
                            {
                                // Retired element names are accepted and skipped without a
                                // warning.
                                case "PhaseSelection":
                                case "RcAct_PerWinding":
                                case "EffectCoorectionaFactor":
                                case "RcAct_Correction":
                                case "RcAct":
                                    break;
                                case "ITest":
                                    // LoadXmlParse is given the child element itself, unlike the
                                    // Content reads in the result rows, which pass the child's
                                    // first node.
                                    ITest.LoadXmlParse(node);
                                    break;
                                case "StateTime":
                                    StateTime.LoadXmlParse(node);
                                    break;
                                case "Ract":
                                    Ract.LoadXmlParse(node);
                                    break;
                                case "Rdev":
                                    Rdev.LoadXmlParse(node);
                                    break;
                                case "Rcorr":
                                    Rcorr.LoadXmlParse(node);
                                    break;
                                case "IDC":
                                    IDC.LoadXmlParse(node);
                                    break;
                                case "VDC":
                                    VDC.LoadXmlParse(node);
                                    break;
                                case "Error":
                                    Error.LoadXmlParse(node);
                                    break;
                                case "Time":
                                    Time.LoadXmlParse(node);
                                    break;

                                case "Deviation":
                                    this.Deviation.LoadXmlParse(node);
                                    break;
                                case "DeviationTime":
                                    this.DeviationTime.LoadXmlParse(node);
                                    break;
                                case "StableTime":
                                    this.StableTime.LoadXmlParse(node);
                                    break;

                                case "selectedRowTable":
                                case "SelectedRowIndexOfTable":
                                    // Both the older and the current name set the selected row; a
                                    // double result such as 2.9 becomes 2 through the cast.
                                    SelectedRowIndexOfTable = (Int32)Utilities.ParseDouble(node, groupName, ErrorWarnings);
                                    break;

                                case "ChartPhaseComparision":
                                    // bool.Parse throws on any text other than true or false,
                                    // which ends loading through the catch.
                                    this.ChartPhaseComparision = bool.Parse(node.Value);
                                    break;
                                case "ChartRact":
                                    this.ChartRact = bool.Parse(node.Value);
                                    break;

                                case "SideOfTrans":
                                    // Older values "S1" and "S2" become "HV" and "LV"; any other
                                    // text is parsed as it stands, so an unknown value throws.
                                    this.SideOfTrans = (WRTrans)Enum.Parse(typeof(WRTrans), node.Value == "S1" ? "HV" : node.Value == "S2" ? "LV" : node.Value);
                                    break;

                                case "Report":
                                    this.Report = (Trans_Report)Enum.Parse(typeof(Trans_Report), node.Value);
                                    break;
                                case "CurrentMeasurmentMode":
                                    // Older boolean text maps onto the mode names: "false" becomes
                                    // AnalogInput and "true" becomes ActualCurrent.
                                    CurrentMeasurmentMode = (TransWindingCurrentMeasurmentModes)Enum.Parse(typeof(TransWindingCurrentMeasurmentModes), node.Value == "false" ? "AnalogInput" : node.Value == "true" ? "ActualCurrent" : node.Value);
                                    break;
                                case "VoltageMeasurmentMode":
                                    TransWindingVMM vmm = TransWindingVMM.Bin1_4V;
                                    // TryParse is used here, so unparsable text does not throw and
                                    // does not stop the loop as the other enum fields would.
                                    Enum.TryParse(node.Value, out vmm);
                                    this.VoltageMeasurmentMode = vmm;
                                    break;
                                case "Trans_dt_EqualTap_Winding":
                                    this.Trans_dt_EqualTap_Winding = bool.Parse(node.Value);
                                    break;
                                case "InsertTapMode":
                                    InsertTapMode.LoadXml((XElement)node.FirstNode);
                                    break;
                                case "dt_Trans_Winding":
                                    // Existing rows are disposed and cleared first, so loading
                                    // replaces the table rather than appending to it.
                                    Utilities.DisposeClear(dt_Trans_Winding.Rows);
                                    // Only direct children named "Result" become rows; any other
                                    // child of this element is ignored without a warning.
                                    var lresult = node.Elements(XName.Get("Result")).ToList();
                                    for (int i = 0; i < lresult.Count; i++)
                                    {
                                        // Each row starts with placeholder defaults (tap "1",
                                        // phase A) that its own LoadXml then overwrites.
                                        Transformer_WindingResistance_Result windRslt = new Transformer_WindingResistance_Result(XRioData, HardwareData,
                                            GlobalSetting, TestObject, "1", TransPhase.PhaseA, "");
                                        windRslt.LoadXml(lresult[i]);
                                        // The loop index is passed along with the row, so rows are
                                        // added in document order.
                                        Trans_Winding_Add(windRslt, i);                                        
                                    }
                                    break;
                                case "DontChangeHardwareSettings":
                                    this.DontChangeHardwareSettings= Utilities.ParseBool(node, groupName, ErrorWarnings);
                                    break;
                                default:
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", groupName, node.Name.LocalName, Utilities.GetPath(node, "/", false), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                        // Runs only after a successful read, so deviations reflect the loaded
                        // values rather than whatever stood before.
                        CalculateRdevWindingResistance();
                    }
                    else
                    {
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", groupName, xElement == null ? "" : xElement.Name.LocalName,
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", groupName, xElement == null ? "" : xElement.Name.LocalName,
                            xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }

            /// <summary>
            /// Groups a tap number and transformer side with a Min and Max pair of doubles.
            /// </summary>
            private class TapSideSum
            {
                public String TapNo { get; set; }
                public WRTrans Side { get; set; }
                public Double Min { get; set; }
                public Double Max { get; set; }
            }

        }
    }
}
