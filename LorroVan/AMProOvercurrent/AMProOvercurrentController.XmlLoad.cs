/*
 * Restores an overcurrent test controller from XML: the root name is checked, then each child
 * element is dispatched by name to the base controller, to two sub-objects, or to rebuilding the
 * shot table and the pickup/dropoff table. The base controller's element supplies a clone of
 * TestNear, which both table loaders hand to every test point they read; the clone is disposed
 * after UpdateLinks runs at the end. Each table loader clears its tables, reads test points nested
 * three levels below its element, styles each point from its state, and adds one row to the table
 * picked by the point's fault type. Exceptions inside the method are caught and become a single
 * warning; all warnings, including those of sub-objects and test points, gather in ErrorWarnings.
 */
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Util = QuareLia.Utilities;
using LorroVan.Medium;
using LorroVan.Properties;

namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : MediumController, IDisposable
    {
        /// <summary>
        /// Loads the XML content.
        /// </summary>
        /// <param name="xElement">The x element.</param>
        /// <param name="oldVersion">if set to <c>true</c> [old version].</param>
        public override void LoadXml(XElement xElement, bool oldVersion = false)
        {
            // Serves both as the expected root name and as the source name in every warning this
            // method adds.
            string tClassName = "AMProOvercurrentController";
            // An exception anywhere below ends the load in the catch at the end. Tables already
            // cleared and rows already added stay as they are; only the warning records the
            // failure.
            try
            {
                // Accepts the root name GetXml writes, the DorvaVio half's former name and the
                // older "AMTOvercurrent" root name. Any other root falls through to the "Invalid
                // element" warning below, and nothing is loaded.
                if (xElement.Name.LocalName == tClassName || xElement.Name == "DorvaVioOvercurrentController" || xElement.Name == "AMTOvercurrent")
                {
                    // Set by the MediumController case and passed to every test point read
                    // afterwards. The MediumController element is therefore expected before
                    // DTBLShot and DtblPD in the document.
                    _Test test = null;
                    #region Load Elements
                    // Walks the direct children in document order through NextNode and stops when
                    // it returns null after the last child. Every child node is cast to XElement,
                    // so a text or comment node between elements makes the cast throw, and the
                    // load ends in the catch.
                    for (var element = (XElement)xElement.FirstNode; !ReferenceEquals(element, null); element = (XElement)element.NextNode)
                    {
                        // Dispatch uses the local name only, so a namespace on a child element
                        // does not change which case it takes.
                        switch (element.Name.LocalName)
                        {
                            case "MediumController":
                                {
                                    // The base part is loaded first, so the clone taken next
                                    // reflects the loaded TestNear values.
                                    base.LoadXml(element, oldVersion);
                                    test = base.TestNear.Clone();

                                    break;
                                }
                            case "MagneticCursor":
                                {
                                    // The sub-object's content is the first element inside the
                                    // MagneticCursor wrapper. A wrapper with no element child
                                    // passes null.
                                    MagneticCursor.LoadXml(element.FirstNode as XElement);
                                    // Copies the sub-object's warnings into this controller's
                                    // list, so callers read every load problem from one place.
                                    ErrorWarnings.AddRange(MagneticCursor.ErrorWarnings);

                                    break;
                                }
                            case "PickUpDropOff":
                                {
                                    // Same wrapper layout as MagneticCursor: the content is the
                                    // wrapper's first element, and its warnings are copied up
                                    // afterwards.
                                    PickUpDropOff.LoadXml(element.FirstNode as XElement);
                                    ErrorWarnings.AddRange(PickUpDropOff.ErrorWarnings);
                                    break;
                                }
                            case "DTBLShot":
                                {
                                    // Clears every fault-type table, so the loaded rows replace
                                    // the old ones instead of being appended to them.
                                    foreach (var table in DtblShot)
                                    {
                                        table.Rows.Clear();
                                    }
                                    // The times below are read from the loaded characteristic,
                                    // so its active elements are taken first.
                                    RioData.Overcurrent.UpdateActiveElements();

                                    // Test points sit three levels down: the DTBLShot element
                                    // holds group nodes, each group holds fault-type nodes, and
                                    // each of those holds wrapper nodes whose first element is one
                                    // test point. The names of these nodes are never checked. The
                                    // target table comes from the FaultType the point loads, not
                                    // from where the point sits in the tree.
                                    var tParentNodes = element.Elements().ToList();
                                    for (var pIndexNode = 0; pIndexNode < tParentNodes.Count; pIndexNode++)
                                    {
                                        var faultTypeNodes = tParentNodes[pIndexNode].Elements().ToList();
                                        for (var tIndexNode = 0; tIndexNode < faultTypeNodes.Count; tIndexNode++)
                                        {
                                            var tChildNodes = faultTypeNodes[tIndexNode].Elements().ToList();
                                            for (var cIndexNode = 0; cIndexNode < tChildNodes.Count; cIndexNode++)
                                            {
                                                // Null when the wrapper has no element child.
                                                var child = tChildNodes[cIndexNode].FirstNode as XElement;
                                                // Each point gets the controller's own XRioData,
                                                // HardwareData and GlobalSetting.
                                                var tTestPointTest = new OvercurrentTestPointElement(XRioData, HardwareData, GlobalSetting);
                                                tTestPointTest.LoadXml(child);
                                                // Runs between loading the point and reading its
                                                // state, so the symbol and row built below see the
                                                // point as UpdateTest leaves it.
                                                UpdateTest(test, tTestPointTest, null);
                                                ErrorWarnings.AddRange(tTestPointTest.ErrorWarnings);

                                                // The row is created from DtblShot[FaultType], the
                                                // table it is added to further down.
                                                var iRow = DtblShot[tTestPointTest.FaultType].NewRow();

                                                #region Update types

                                                // Picks the row image and the graph symbol from the
                                                // state. Not_Tested gives a gray circle with border
                                                // 2 and size 10. Passed gives a green plus with
                                                // border 3 and size 10. The failure group gives a
                                                // red cross with border 3 and size 8. Out_Of_Range
                                                // gives a magenta circle with border 2 and size 10.
                                                switch (tTestPointTest.State)
                                                {
                                                    case TestState.Not_Tested:
                                                        {
                                                            iRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.notTested;
                                                            tTestPointTest.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                                                            tTestPointTest.LineItem.Color = System.Drawing.Color.Gray;
                                                            tTestPointTest.LineItem.Symbol.Border.Width = 2;
                                                            tTestPointTest.LineItem.Symbol.Size = 10;
                                                            break;
                                                        }
                                                    case TestState.Passed:
                                                        {
                                                            iRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.passed;
                                                            tTestPointTest.LineItem.Symbol.Type = ZedGraph.SymbolType.Plus;
                                                            tTestPointTest.LineItem.Color = System.Drawing.Color.Green;
                                                            tTestPointTest.LineItem.Symbol.Border.Width = 3;
                                                            tTestPointTest.LineItem.Symbol.Size = 10;
                                                            break;
                                                        }
                                                    // These six states share the failed image and the
                                                    // red cross.
                                                    case TestState.OutPickupLimit:
                                                    case TestState.OutDropoffLimit:
                                                    case TestState.NotTripWithoutIpickup:
                                                    case TestState.NotTrippingBlock:
                                                    case TestState.MultipleTrip:
                                                    case TestState.Failed:
                                                        {
                                                            iRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.failed;
                                                            tTestPointTest.LineItem.Symbol.Type = ZedGraph.SymbolType.XCross;
                                                            tTestPointTest.LineItem.Color = System.Drawing.Color.Red;
                                                            tTestPointTest.LineItem.Symbol.Border.Width = 3;
                                                            tTestPointTest.LineItem.Symbol.Size = 8;
                                                            break;
                                                        }
                                                    case TestState.Out_Of_Range:
                                                        {
                                                            iRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.outOfRange;
                                                            tTestPointTest.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                                                            tTestPointTest.LineItem.Color = System.Drawing.Color.Magenta;
                                                            tTestPointTest.LineItem.Symbol.Border.Width = 2;
                                                            tTestPointTest.LineItem.Symbol.Size = 10;
                                                            break;
                                                        }
                                                    // Unlisted states leave the image cell unset and the
                                                    // symbol as loaded. This includes VarDidNotPickup,
                                                    // which the pickup/dropoff switch below counts as
                                                    // failed.
                                                    default:
                                                        break;
                                                }

                                                #endregion

                                                // Called before the time columns are filled, so
                                                // those columns take whatever values it leaves on
                                                // the point.
                                                CalcTestPointTimes(tTestPointTest);

                                                // The assessment cell shows the state's description
                                                // text wrapped in Content.
                                                iRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tTestPointTest.State.GetDescription(), XRioData, true);
                                                iRow[OvercurrentShotTableColumns.colITest.ToString()] = tTestPointTest.ITest;
                                                iRow[OvercurrentShotTableColumns.colAngle.ToString()] = tTestPointTest.DirectionalAngle;
                                                // The relative flag is stored as the text "Yes" or
                                                // "No", not as a bool.
                                                iRow[OvercurrentShotTableColumns.colIsRelative.ToString()] = tTestPointTest.IPickUpRelative ? "Yes" : "No";
                                                iRow[OvercurrentShotTableColumns.colUnit.ToString()] = tTestPointTest.UnitName;
                                                iRow[OvercurrentShotTableColumns.colFactor.ToString()] = tTestPointTest.Factor;

                                                iRow[MutualShotTableColumns.colTNom.ToString()] = tTestPointTest.OutputNom;
                                                iRow[MutualShotTableColumns.colTAct.ToString()] = tTestPointTest.OutputAct;
                                                iRow[MutualShotTableColumns.colDev.ToString()] = tTestPointTest.Dev;
                                                iRow[MutualShotTableColumns.colDev_Sec.ToString()] = tTestPointTest.Dev_Sec;
                                                iRow[MutualShotTableColumns.colTMin.ToString()] = tTestPointTest.OutputMin;
                                                iRow[MutualShotTableColumns.colTMax.ToString()] = tTestPointTest.OutputMax;

                                                iRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tTestPointTest.UserComment;
                                                // The row keeps the test point object itself, so the
                                                // point can be reached from its row.
                                                iRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tTestPointTest;
                                                // Added only after every cell is set, into the same
                                                // fault-type table the row was created from.
                                                DtblShot[tTestPointTest.FaultType].Rows.Add(iRow);
                                            }
                                        }
                                    }

                                    break;
                                }
                            case "DtblPD":
                                {
                                    // Clears every pickup/dropoff table before loading, for the
                                    // same reason as the shot tables.
                                    foreach (var table in DtblPD)
                                    {
                                        table.Rows.Clear();
                                    }

                                    // Same three-level layout as DTBLShot: group nodes, then
                                    // fault-type nodes, then wrappers whose first element is one
                                    // point.
                                    var tParentNodes = element.Elements().ToList();

                                    for (var pIndexNode = 0; pIndexNode < tParentNodes.Count; pIndexNode++)
                                    {
                                        var fltTypeNodes = tParentNodes[pIndexNode].Elements().ToList();

                                        for (var tIndexNode = 0; tIndexNode < fltTypeNodes.Count; tIndexNode++)
                                        {
                                            var tChildNodes = fltTypeNodes[tIndexNode].Elements().ToList();

                                            for (var cIndexNode = 0; cIndexNode < tChildNodes.Count; cIndexNode++)
                                            {
                                                var child = tChildNodes[cIndexNode].FirstNode as XElement;
                                                var tTestPointTest = new OvercurrentPickupDropoff(XRioData, HardwareData, GlobalSetting);
                                                tTestPointTest.LoadXml(child);
                                                // The pickup/dropoff variant of the update takes
                                                // only the clone and the point.
                                                UpdatePDTest(test, tTestPointTest);
                                                ErrorWarnings.AddRange(tTestPointTest.ErrorWarnings);
                                                // Runs before the state switch, so the line colours
                                                // set there for Not_Tested and Out_Of_Range are
                                                // applied after it.
                                                tTestPointTest.CorrectLineItem();
                                                var iRow = DtblPD[tTestPointTest.FaultType].NewRow();

                                                #region Update types

                                                // Only the line colour changes here, and only for
                                                // Not_Tested and Out_Of_Range. Passed and failed
                                                // points keep the line colour they have after
                                                // CorrectLineItem. There is no default, so unlisted
                                                // states leave the image cell unset.
                                                switch (tTestPointTest.State)
                                                {
                                                    case TestState.Not_Tested:
                                                        {
                                                            iRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.notTested;
                                                            tTestPointTest.LineItem.Line.Color = System.Drawing.Color.Gray;
                                                            break;
                                                        }
                                                    case TestState.Passed:
                                                        {
                                                            iRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.passed;
                                                            break;
                                                        }
                                                    case TestState.OutPickupLimit:
                                                    case TestState.OutDropoffLimit:
                                                    case TestState.NotTripWithoutIpickup:
                                                    case TestState.NotTrippingBlock:
                                                    case TestState.MultipleTrip:
                                                    // These four pickup-related states count as failures
                                                    // here, but not in the shot table's switch.
                                                    case TestState.VarDidNotPickup:
                                                    case TestState.DidNotLeadThePickup:
                                                    case TestState.LowDtPickup:
                                                    case TestState.HighDtPickup:
                                                    case TestState.Failed:
                                                        {
                                                            iRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.failed;
                                                            break;
                                                        }
                                                    case TestState.Out_Of_Range:
                                                        {
                                                            iRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.outOfRange;
                                                            tTestPointTest.LineItem.Line.Color = System.Drawing.Color.Magenta;
                                                            break;
                                                        }
                                                }

                                                #endregion

                                                iRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tTestPointTest.State.GetDescription(), XRioData, true);

                                                // TargetType is both shown and used by the Format
                                                // region below to pick units.
                                                iRow[LorroVan.AMProOvercurrent.OvercurrentPDTableColumns.colTargetType.ToString()] = tTestPointTest.TargetType;
                                                // The test current of a pickup/dropoff point is its
                                                // IPD value, written into the ITest column.
                                                iRow[OvercurrentPDTableColumns.colITest.ToString()] = tTestPointTest.IPD;
                                                iRow[OvercurrentPDTableColumns.colAngle.ToString()] = tTestPointTest.DirectionalAngle;
                                                iRow[OvercurrentPDTableColumns.colDTPickup.ToString()] = tTestPointTest.DeltaTPickup;
                                                iRow[OvercurrentPDTableColumns.colDTDropoff.ToString()] = tTestPointTest.DeltaTDropOff;
                                                iRow[OvercurrentPDTableColumns.colDVar.ToString()] = tTestPointTest.DeltaVar;
                                                iRow[OvercurrentPDTableColumns.colStart.ToString()] = tTestPointTest.StartVar;
                                                iRow[OvercurrentPDTableColumns.colEndPickup.ToString()] = tTestPointTest.EndPickup;
                                                iRow[OvercurrentPDTableColumns.colEndDropoff.ToString()] = tTestPointTest.EndDropOff;

                                                iRow[MutualPDTableColumns.colPickUpAct.ToString()] = tTestPointTest.PickupAct;
                                                iRow[MutualPDTableColumns.colDropOffAct.ToString()] = tTestPointTest.DropoffAct;
                                                iRow[MutualPDTableColumns.colRatioPickUpDropOff.ToString()] = tTestPointTest.RatioPickupDropoff;
                                                iRow[MutualPDTableColumns.colResetRatio.ToString()] = tTestPointTest.ResetRatio;
                                                iRow[MutualPDTableColumns.colErrorPickUpAct.ToString()] = tTestPointTest.ErrorPickupAct;
                                                iRow[MutualPDTableColumns.colErrorDropOffAct.ToString()] = tTestPointTest.ErrorDropoffAct;

                                                #region Format

                                                // Only Passed and Failed qualify; OutPickupLimit and
                                                // the other failure states keep their formats as
                                                // loaded. For example, a Passed point with target
                                                // OFF shows its actual values as current and its
                                                // errors as percent. A point with any other target
                                                // shows all four values in milliseconds.
                                                if (tTestPointTest.State == TestState.Passed || tTestPointTest.State == TestState.Failed)
                                                {
                                                    if (tTestPointTest.TargetType == PDTargetTypes.OFF)
                                                    {
                                                        // These format changes come after the same objects
                                                        // have been placed in the row cells above.
                                                        tTestPointTest.PickupAct.FormatType = FormatTypes.Current;
                                                        tTestPointTest.DropoffAct.FormatType = FormatTypes.Current;
                                                        tTestPointTest.ErrorPickupAct.FormatType = FormatTypes.Percent;
                                                        tTestPointTest.ErrorDropoffAct.FormatType = FormatTypes.Percent;
                                                    }
                                                    else
                                                    {

                                                        tTestPointTest.PickupAct.FormatType = FormatTypes.Time_ms;
                                                        tTestPointTest.DropoffAct.FormatType = FormatTypes.Time_ms;
                                                        tTestPointTest.ErrorPickupAct.FormatType = FormatTypes.Time_ms;
                                                        tTestPointTest.ErrorDropoffAct.FormatType = FormatTypes.Time_ms;
                                                    }
                                                }

                                                #endregion

                                                iRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tTestPointTest.UserComment;
                                                // As in the shot table, the row holds the point
                                                // object, and the row is added only once every cell
                                                // is set.
                                                iRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tTestPointTest;
                                                DtblPD[tTestPointTest.FaultType].Rows.Add(iRow);
                                            }
                                        }
                                    }
                                    break;
                                }
                            default:
                                {
                                    // An unknown child is reported with its path and then skipped;
                                    // the loop carries on with the next sibling.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", tClassName, element.Name.LocalName,
                                        Util.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                    }
                    #endregion

                    // Runs once, after every child has been read, so it sees the base settings and
                    // both rebuilt table sets.
                    UpdateLinks();
                    // The clone is released here, after the last table loader has used it.
                    test.Dispose();
                }
                else
                {
                    // A root with none of the three accepted names loads nothing and leaves every
                    // table untouched.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", tClassName, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Util.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch 
            {
                // A null xElement throws at the name check above and ends up here, which is why
                // name and path fall back to empty strings. The exception itself is dropped; only
                // this generic warning remains.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", tClassName, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Util.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }

        }

    }
}
