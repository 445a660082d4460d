/*
 * Restores this controller from XML. The root must carry one of four accepted names. Its first
 * child goes to the base controller, and each following sibling is dispatched by local name either
 * to a sub-object loader or to one of three table groups: shot points, check lines and search
 * lines. Each table section clears the old rows, builds elements from XML, restyles every test
 * point's ZedGraph marker by its TestState, and adds one DataRow per element to the table picked
 * by FaultType. Warnings from child loaders collect in ErrorWarnings, and any exception ends the
 * load as one invalid-element error. Two small helpers hand test-point line items to the
 * characteristic view.
 */
using QuareLia;
using QuareLia.DataManager;
using LorroVan.Medium;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;

namespace LorroVan.AMProVIStarting
{
    #region VIStartingController
    public partial class AMProVIStartingController : MediumController, IDisposable
    {
        #region Load
        /// <summary>
        /// Sections after the first child may come in any order, and any of them may be missing;
        /// only the first child is fixed, because it always goes to the base controller. Problems
        /// are reported through ErrorWarnings instead of escaping to the caller, so callers must
        /// inspect that list after loading. oldVersion is only forwarded to base.LoadXml.
        /// </summary>
        public override void LoadXml(System.Xml.Linq.XElement xElement, bool oldVersion = false)
        {
            var stackTrace = "AMProVIStartingController";
            try
            {
                // The tag this controller writes, the name files were once written under and two
                // alternative root names are all accepted.
                // The same string also tags every error raised in this method, so renaming it
                // changes both the accepted root and the error source.
                if (xElement.Name == stackTrace ||
                    xElement.Name == "DorvaVioVIStartingController" ||
                    xElement.Name == "AMTVIStarting" ||
                    xElement.Name == "AMTDifferential")
                {
                    // The root must have at least one child node and it must be an element. If
                    // there is no child, the later NextNode access on null throws. If the first
                    // node is not an element, the cast throws. Either way the catch reports the
                    // whole root as invalid.
                    var childElement = (System.Xml.Linq.XElement)xElement.FirstNode;
                    base.LoadXml(childElement, oldVersion);

                    // The snapshot is taken after the base load and before any section below is
                    // read. Every UpdateTest call in this method therefore receives the same copy,
                    // whatever order the sections come in. It is disposed only after the loop
                    // ends.
                    var oldTest = TestNear.Clone();

                    // This is an explicit cast, so every sibling must be an element. A comment or
                    // text node between sections throws InvalidCastException and ends the load
                    // through the catch.
                    childElement = (System.Xml.Linq.XElement)childElement.NextNode;
                    while (childElement != null)
                    {
                        // Sections are matched on LocalName, so they are accepted in any
                        // namespace. The root test above compares the full XName against plain
                        // strings, so a root in a namespace is rejected.
                        switch (childElement.Name.LocalName)
                        {
                            case "MagneticCursor":
                                // Each of these four sections is a wrapper element, and the loader
                                // receives the wrapper's first node. The loader's warnings are
                                // copied into this controller's list right after it loads.
                                MagneticCursor.LoadXml(childElement.FirstNode as System.Xml.Linq.XElement);
                                ErrorWarnings.AddRange(MagneticCursor.ErrorWarnings);
                                break;
                            case "MagneticCheckLine":
                                MagneticCheckLine.LoadXml(childElement.FirstNode as System.Xml.Linq.XElement);
                                ErrorWarnings.AddRange(MagneticCheckLine.ErrorWarnings);
                                break;
                            case "MagneticSearchLine":
                                MagneticSearchLine.LoadXml(childElement.FirstNode as System.Xml.Linq.XElement);
                                ErrorWarnings.AddRange(MagneticSearchLine.ErrorWarnings);
                                break;
                            case "ITest":
                                ITest.LoadXml(childElement.FirstNode as System.Xml.Linq.XElement);
                                ErrorWarnings.AddRange(ITest.ErrorWarnings);
                                break;
                            case "DTBLShot":
                                // Every fault-type table is emptied before reading, so loading the
                                // same file twice does not duplicate rows. A file without a
                                // DTBLShot section leaves the existing rows untouched.
                                for (var i = 0; i < DtblShot.Count; i++)
                                {
                                    DtblShot[i].Rows.Clear();
                                }
                                // Rows sit three element levels below DTBLShot, and only position
                                // matters: element names at each level are never checked. For
                                // example, DTBLShot/a/b/c loads c's first child as one test point,
                                // and a second c under the same b adds another row.
                                var xElementsShot = childElement.Elements().ToList();
                                for (var tfSahot = 0; tfSahot < xElementsShot.Count(); tfSahot++)
                                {
                                    var tffSahot = xElementsShot[tfSahot].Elements().ToList();
                                    for (var tffiSahot = 0; tffiSahot < tffSahot.Count; tffiSahot++)
                                    {
                                        var tppListShot = tffSahot[tffiSahot].Elements().ToList();
                                        for (var tppiShot = 0; tppiShot < tppListShot.Count; tppiShot++)
                                        {
                                            // The innermost element is itself a wrapper. Its first
                                            // child element holds the point's own XML, and it
                                            // becomes null if that first node is not an element.
                                            var xElementTppShot = tppListShot[tppiShot].FirstNode as System.Xml.Linq.XElement;
                                            // A new element is built for every row and shares this
                                            // controller's XRioData, HardwareData and
                                            // GlobalSetting.
                                            var tppShot = new VIStartingTestPointElement(XRioData, HardwareData, GlobalSetting);
                                            tppShot.LoadXml(xElementTppShot);
                                            // The point is compared against the snapshot
                                            // immediately after loading, before its marker is
                                            // styled or any table cell is written from it.
                                            UpdateTest(oldTest, tppShot);
                                            ErrorWarnings.AddRange(tppShot.ErrorWarnings);
                                            // Every point first gets a single-point gray circle of
                                            // size 10 at its stored position. The switch below
                                            // overrides this by state. Any state not listed keeps
                                            // this default and leaves the image cell unset.
                                            tppShot.LineItem = ZedGraphHelpers.NewLineItem("",
                                                new double[] { tppShot.Position.X },
                                                new double[] { tppShot.Position.Y },
                                                System.Drawing.Color.Gray, SymbolType.Circle, 10, false);

                                            tppShot.LineItem.Label.Text = ToString();

                                            // The row is created from the table chosen by
                                            // FaultType, the same table it is added to.
                                            var drShot = DtblShot[tppShot.FaultType].NewRow();

                                            // State decides both the row icon and the marker. For
                                            // example, Passed gives the passed icon and a green
                                            // triangle with border 3 and size 10. Any of the six
                                            // failure states gives the failed icon and a red cross
                                            // with border 3 and size 8. Out_Of_Range gives magenta
                                            // and Not_Tested gives gray, both circles with border
                                            // 2 and size 10.
                                            switch (tppShot.State)
                                            {
                                                case TestState.Not_Tested:
                                                    drShot[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.notTested;
                                                    tppShot.LineItem.Symbol.Type = SymbolType.Circle;
                                                    tppShot.LineItem.Color = System.Drawing.Color.Gray;
                                                    tppShot.LineItem.Symbol.Border.Width = 2;
                                                    tppShot.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Passed:
                                                    drShot[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.passed;
                                                    tppShot.LineItem.Symbol.Type = SymbolType.Triangle;
                                                    tppShot.LineItem.Color = System.Drawing.Color.Green;
                                                    tppShot.LineItem.Symbol.Border.Width = 3;
                                                    tppShot.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Failed:
                                                case TestState.IncorrectDirection:
                                                case TestState.ThirdZone:
                                                case TestState.DownstreamAndUpstream:
                                                case TestState.DownstreamReach:
                                                case TestState.UpstreamReach:
                                                    drShot[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.failed;
                                                    tppShot.LineItem.Symbol.Type = SymbolType.XCross;
                                                    tppShot.LineItem.Color = System.Drawing.Color.Red;
                                                    tppShot.LineItem.Symbol.Border.Width = 3;
                                                    tppShot.LineItem.Symbol.Size = 8;
                                                    break;
                                                case TestState.Out_Of_Range:
                                                    drShot[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.outOfRange;
                                                    tppShot.LineItem.Symbol.Type = SymbolType.Circle;
                                                    tppShot.LineItem.Color = System.Drawing.Color.Magenta;
                                                    tppShot.LineItem.Symbol.Border.Width = 2;
                                                    tppShot.LineItem.Symbol.Size = 10;
                                                    break;
                                            }
                                            CalcTestPointTimes(tppShot);

                                            // The assessment cell holds a Content built from the
                                            // state's description text, not the raw enum value.
                                            drShot[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tppShot.State.GetDescription(), XRioData);
                                            drShot[MutualShotCheckSearchTableColumnNames.colVoltage.ToString()] = tppShot.Voltage;
                                            drShot[MutualShotCheckSearchTableColumnNames.colCurrent.ToString()] = tppShot.Current;
                                            drShot[MutualShotCheckSearchTableColumnNames.colPhi.ToString()] = tppShot.Phi;
                                            drShot[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tppShot.UserComment;
                                            // The row keeps a reference to the loaded element
                                            // itself. Code reading the object column later works
                                            // on the same instance whose marker was styled above.
                                            drShot[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tppShot;

                                            // FaultType must be a valid index into DtblShot, or
                                            // creating the row throws and the load is aborted.
                                            DtblShot[tppShot.FaultType].Rows.Add(drShot);
                                        }
                                    }


                                }
                                break;
                            case "DTBLCheck":
                                // As with shots, all check tables are cleared first, so an absent
                                // DTBLCheck section keeps the previous rows.
                                for (var i = 0; i < DtblCheck.Count; i++)
                                {
                                    DtblCheck[i].Rows.Clear();
                                }
                                // The layout is the same three anonymous levels as DTBLShot. Here
                                // the innermost wrapper's first child is a whole test line, and
                                // each line holds several folks of test points.
                                var xElementsCheck = childElement.Elements().ToList();
                                for (var tfSrCheck = 0; tfSrCheck < xElementsCheck.Count(); tfSrCheck++)
                                {
                                    var tfrCheck = xElementsCheck[tfSrCheck].Elements().ToList();
                                    for (var tfriCheck = 0; tfriCheck < tfrCheck.Count; tfriCheck++)
                                    {
                                        var tplListCheck = tfrCheck[tfriCheck].Elements().ToList();
                                        for (var tpliCheck = 0; tpliCheck < tplListCheck.Count; tpliCheck++)
                                        {
                                            var xElementTplCheck = tplListCheck[tpliCheck].FirstNode as System.Xml.Linq.XElement;
                                            var tplCheck = new VIStartingTestLineElement(XRioData, HardwareData, GlobalSetting);
                                            tplCheck.LoadXml(xElementTplCheck);
                                            ErrorWarnings.AddRange(tplCheck.ErrorWarnings);

                                            // Points inside a check line get no rows of their own.
                                            // They are only compared with the snapshot and
                                            // restyled, using the same state mapping as shot
                                            // points. The line as a whole gets a single row below.
                                            foreach (var tf in tplCheck.TestFolks)
                                            {
                                                foreach (var tpp in tf.TestPointElements)
                                                {
                                                    var vistpp = tpp as VIStartingTestPointElement;
                                                    UpdateTest(oldTest, vistpp);
                                                    // Assigning a fresh line item replaces whatever
                                                    // marker the line's LoadXml left on the point.
                                                    // Earlier styling of that point is therefore lost.
                                                    tpp.LineItem = ZedGraphHelpers.NewLineItem("", new[] { tpp.Position.X }, new[] { tpp.Position.Y }, System.Drawing.Color.Gray, SymbolType.Circle, 10, false);
                                                    switch (tpp.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            tpp.LineItem.Symbol.Type = SymbolType.Circle;
                                                            tpp.LineItem.Color = System.Drawing.Color.Gray;
                                                            tpp.LineItem.Symbol.Border.Width = 2;
                                                            tpp.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            tpp.LineItem.Symbol.Type = SymbolType.Triangle;
                                                            tpp.LineItem.Color = System.Drawing.Color.Green;
                                                            tpp.LineItem.Symbol.Border.Width = 3;
                                                            tpp.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Failed:
                                                        case TestState.IncorrectDirection:
                                                        case TestState.ThirdZone:
                                                        case TestState.DownstreamAndUpstream:
                                                        case TestState.DownstreamReach:
                                                        case TestState.UpstreamReach:
                                                            tpp.LineItem.Symbol.Type = SymbolType.XCross;
                                                            tpp.LineItem.Color = System.Drawing.Color.Red;
                                                            tpp.LineItem.Symbol.Border.Width = 3;
                                                            tpp.LineItem.Symbol.Size = 8;
                                                            break;
                                                        case TestState.Out_Of_Range:
                                                            tpp.LineItem.Symbol.Type = SymbolType.Circle;
                                                            tpp.LineItem.Color = System.Drawing.Color.Magenta;
                                                            tpp.LineItem.Symbol.Border.Width = 2;
                                                            tpp.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }
                                            }

                                            // One row per test line goes into the table indexed by
                                            // the line's FaultType. The line's FaultType must be a
                                            // valid index, just as it must be for shots.
                                            var drCheck = DtblCheck[tplCheck.FaultType].NewRow();

                                            // The row icon distinguishes only Out_Of_Range. Every
                                            // other line state, including Passed and Failed, gets
                                            // the not-tested image here.
                                            drCheck[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = tplCheck.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested;
                                            drCheck[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tplCheck.State.GetDescription(), null);
                                            drCheck[MutualShotCheckSearchTableColumnNames.colVoltage.ToString()] = tplCheck.Voltage;
                                            drCheck[MutualShotCheckSearchTableColumnNames.colCurrent.ToString()] = tplCheck.Current;
                                            drCheck[MutualShotCheckSearchTableColumnNames.colPhi.ToString()] = tplCheck.Phi;
                                            drCheck[MutualCheckSearchTableColumns.colAngle.ToString()] = tplCheck.Angle;
                                            drCheck[MutualCheckSearchTableColumns.colLength.ToString()] = tplCheck.Length;
                                            drCheck[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tplCheck.UserComment;
                                            drCheck[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tplCheck;

                                            // Requires LoadXml to have produced a LineElement with
                                            // a LineItem. If either is null, this line throws and
                                            // the catch marks the whole load invalid, leaving the
                                            // rows added so far in place.
                                            tplCheck.LineElement.LineItem.Label.Text = tplCheck.ToString();

                                            DtblCheck[tplCheck.FaultType].Rows.Add(drCheck);
                                        }
                                    }
                                }
                                break;
                            case "DTBLSearch":
                                // All search tables are cleared in the same way before the section
                                // is read.
                                for (var i = 0; i < DtblSearch.Count; i++)
                                {
                                    DtblSearch[i].Rows.Clear();
                                }
                                var xElementsTemp = childElement.Elements().ToList();
                                for (var tfSrTemp = 0; tfSrTemp < xElementsTemp.Count(); tfSrTemp++)
                                {
                                    var tfrTemp = xElementsTemp[tfSrTemp].Elements().ToList();
                                    for (var tfriTemp = 0; tfriTemp < tfrTemp.Count; tfriTemp++)
                                    {
                                        var tplListTemp = tfrTemp[tfriTemp].Elements().ToList();
                                        for (var tpliTemp = 0; tpliTemp < tplListTemp.Count; tpliTemp++)
                                        {
                                            var xElementTplTemp = tplListTemp[tpliTemp].FirstNode as System.Xml.Linq.XElement;
                                            var tplTemp = new VIStartingTestLineElement(XRioData, HardwareData, GlobalSetting);
                                            tplTemp.LoadXml(xElementTplTemp);
                                            ErrorWarnings.AddRange(tplTemp.ErrorWarnings);
                                            // The points of each search line are processed by
                                            // index but styled exactly as the check-line points
                                            // are. The loop variables are local to this loop, so
                                            // the later tf loop is independent of them.
                                            for (var tf = 0; tf < tplTemp.TestFolks.Count; tf++)
                                                for (var tpp = 0; tpp < tplTemp.TestFolks[tf].TestPointElements.Count; tpp++)
                                                {
                                                    var tppTemp = tplTemp.TestFolks[tf].TestPointElements[tpp];
                                                    var viTppTemp = tppTemp as VIStartingTestPointElement;
                                                    UpdateTest(oldTest, viTppTemp);
                                                    tppTemp.LineItem = ZedGraphHelpers.NewLineItem("", new[] { tppTemp.Position.X }, new[] { tppTemp.Position.Y }, System.Drawing.Color.Gray, SymbolType.Circle, 10, false);
                                                    switch (tppTemp.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            tppTemp.LineItem.Symbol.Type = SymbolType.Circle;
                                                            tppTemp.LineItem.Color = System.Drawing.Color.Gray;
                                                            tppTemp.LineItem.Symbol.Border.Width = 2;
                                                            tppTemp.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            tppTemp.LineItem.Symbol.Type = SymbolType.Triangle;
                                                            tppTemp.LineItem.Color = System.Drawing.Color.Green;
                                                            tppTemp.LineItem.Symbol.Border.Width = 3;
                                                            tppTemp.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Failed:
                                                        case TestState.IncorrectDirection:
                                                        case TestState.ThirdZone:
                                                        case TestState.DownstreamAndUpstream:
                                                        case TestState.DownstreamReach:
                                                        case TestState.UpstreamReach:
                                                            tppTemp.LineItem.Symbol.Type = SymbolType.XCross;
                                                            tppTemp.LineItem.Color = System.Drawing.Color.Red;
                                                            tppTemp.LineItem.Symbol.Border.Width = 3;
                                                            tppTemp.LineItem.Symbol.Size = 8;
                                                            break;
                                                        case TestState.Out_Of_Range:
                                                            tppTemp.LineItem.Symbol.Type = SymbolType.Circle;
                                                            tppTemp.LineItem.Color = System.Drawing.Color.Magenta;
                                                            tppTemp.LineItem.Symbol.Border.Width = 2;
                                                            tppTemp.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }

                                            // Search rows carry the check-line columns plus
                                            // pickup, deviation, drop-off, reset ratio and the
                                            // ignore flag.
                                            var drTemp = DtblSearch[tplTemp.FaultType].NewRow();

                                            drTemp[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = tplTemp.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.notTested;
                                            drTemp[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(tplTemp.State.GetDescription(), null);
                                            drTemp[MutualShotCheckSearchTableColumnNames.colVoltage.ToString()] = tplTemp.Voltage;
                                            drTemp[MutualShotCheckSearchTableColumnNames.colCurrent.ToString()] = tplTemp.Current;
                                            drTemp[MutualShotCheckSearchTableColumnNames.colPhi.ToString()] = tplTemp.Phi;
                                            drTemp[MutualCheckSearchTableColumns.colAngle.ToString()] = tplTemp.Angle;
                                            drTemp[MutualCheckSearchTableColumns.colLength.ToString()] = tplTemp.Length;
                                            drTemp[SearchTableColumnNames.colPickup.ToString()] = tplTemp.Pickup;
                                            drTemp[SearchTableColumnNames.colDeviation.ToString()] = tplTemp.Deviation;
                                            drTemp[SearchTableColumnNames.colDropOff.ToString()] = tplTemp.DropOff;
                                            drTemp[SearchTableColumnNames.colResetRatio.ToString()] = tplTemp.ResetRatio;
                                            drTemp[MutualCheckSearchTableColumns.colIgnore.ToString()] = tplTemp.Ignore;

                                            // A reach summary is generated only for a line that
                                            // has been tested and has no reach text yet. Text
                                            // already loaded from the file is kept as it is.
                                            if (tplTemp.State != TestState.Not_Tested && string.IsNullOrEmpty(tplTemp.Reach.SText))
                                            {
                                                var s = "";
                                                for (var tf = 0; tf < tplTemp.TestFolks.Count; tf++)
                                                {
                                                    if (tplTemp.TestFolks[tf].SearchState == TestState.Passed)
                                                    {
                                                        // For each folk whose search passed, its last test
                                                        // point is taken as the result. A passed folk with
                                                        // no points makes the index -1 and throws.
                                                        var pt = tplTemp.TestFolks[tf].TestPointElements[tplTemp.TestFolks[tf].TestPointElements.Count - 1] as VIStartingTestPointElement;
                                                        // Results are joined with ", ". For example, two
                                                        // passed folks ending at voltage 1.2 and current
                                                        // 0.5, and at voltage 2 and current 0.8, give "(Id:
                                                        // 1.2, Ib: 0.5), (Id: 2, Ib: 0.8)".
                                                        s = $"{(string.IsNullOrEmpty(s) ? "" : $"{s}, ")}(Id: {pt.Voltage}, Ib: {pt.Current})";
                                                    }
                                                }
                                                tplTemp.Reach.SText = s;
                                                // The generated text is locked against edits. If no
                                                // folk passed, the reach becomes an empty read-only
                                                // text.
                                                tplTemp.Reach.ReadOnly = true;
                                            }

                                            drTemp[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tplTemp.UserComment;
                                            drTemp[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tplTemp;

                                            tplTemp.LineElement.LineItem.Label.Text = tplTemp.ToString();

                                            DtblSearch[tplTemp.FaultType].Rows.Add(drTemp);
                                        }
                                    }
                                }
                                break;
                            default:
                                // An unknown section adds an error naming its element path, and
                                // loading carries on with the next sibling rather than stopping.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", stackTrace, childElement.Name.LocalName, Utilities.GetPath(childElement, "/", false), ErrorWarningTypes.Error));
                                break;
                        }

                        // The loop ends when NextNode is null, that is, after the root's last
                        // child.
                        childElement = (System.Xml.Linq.XElement)childElement.NextNode;
                    }

                    // Runs once, after every section has been read. It is skipped if any step
                    // above threw.
                    UpdateLinks();

                    // The snapshot is no longer used once all points have been compared.
                    oldTest.Dispose();
                }
                else
                {
                    // For a root with an unaccepted name, nothing is loaded, the base loader is
                    // not called and existing tables keep their rows.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", stackTrace, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Error));
                }
            }
            catch
            {
                // Every exception is collapsed into one error on the root element. Rows, warnings
                // and sub-objects filled before the failure stay as they were; nothing is rolled
                // back.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", stackTrace, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Error));
            }
        }
        #endregion

        /// <summary>
        /// Passes every test point's line item of the folk, in list order, to
        /// CharacteristicViewCurveListAddAndAntiAlias.
        /// </summary>
        private void UpdateTfe(TestFolkElement tfe)
        {
            tfe.TestPointElements.ForEach(tpe => { CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem); });
        }

        /// <summary>
        /// Single-point form of UpdateTfe: passes just this point's line item to the same helper.
        /// </summary>
        private void UpdateTpe(BaseTestPointElement tpe)
        {
            CharacteristicViewCurveListAddAndAntiAlias(tpe.LineItem);
        }
    }
    #endregion
}
