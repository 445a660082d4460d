/*
 * Restores a harmonic differential controller from a saved XML element, rebuilding its shot, check
 * and search tables and the plot markers of every test point. The root's first child goes to the
 * base controller. TestNear is cloned right after that, and the clone is handed to UpdateTest for
 * every point loaded later. Each following sibling is dispatched by local name, either to a child
 * object's own LoadXml or to one of three table builders. Warnings from all children are gathered
 * into ErrorWarnings, and UpdateLinks runs once at the end. Any exception ends the load with a
 * single "Invalid element" warning, and rows already added are kept.
 */
using System.Xml.Linq;

using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using LorroVan.Medium;
using QuareLia.Arithmetic;
using System.Linq;
using System;

namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController, IDisposable
    {
        #region IControllerComponent members overridden
        /// <summary>
        /// oldVersion is only forwarded to base.LoadXml, and none of the children loaded here
        /// receive it. Problems are reported through ErrorWarnings instead of being thrown, so a
        /// caller has to inspect that list after the call to learn whether the load went through.
        /// </summary>
        public override void LoadXml(XElement xElement, bool oldVersion = false)
        {
            // groupName serves both as the expected root name and as the source label on every
            // warning this method adds.
            string groupName = "AMProDifferentialHarmonicController";
            // The try covers the whole load. A null xElement throws on its Name access, and a
            // missing first child or bad number also throws. The catch below turns any of these
            // into one warning instead of letting it propagate.
            try
            {
                // The current group name, the name files were once written under and the legacy
                // "AMTDifferential" name are accepted.
                // Any other root is recorded as an "Invalid element" warning, and the tables are
                // left untouched.
                if (xElement.Name == groupName || xElement.Name == "DorvaVioDifferentialHarmonicController" || xElement.Name == "AMTDifferential")
                {
                    #region Clear data tables to avoid additional test lines/point creation after load
                    // The tables are emptied before anything is read, so rows from an earlier load
                    // stay out of the result. Each collection holds one table per fault type, and
                    // later steps index them by the fault type of each loaded element.
                    foreach (var row in DtblShot)
                        row.Rows.Clear();
                    foreach (var row in DtblCheck)
                        row.Rows.Clear();
                    foreach (var row in DtblSearch)
                        row.Rows.Clear();
                    #endregion

                    // The first child must be the base controller's element. FirstNode as XElement
                    // gives null when the first node is a comment or text, and reading NextNode
                    // from it a few statements down then throws into the catch.
                    var xControllerBase = xElement.FirstNode as XElement;

                    // Because the base loads first, the TestNear clone taken next reflects
                    // whatever the base element set.
                    base.LoadXml(xControllerBase, oldVersion);

                    // A single clone is shared by every UpdateTest call in all three tables. It is
                    // disposed only after the sibling loop finishes.
                    var testNearControllerBase = this.TestNear.Clone();

                    // Siblings are walked with NextNode as XElement. A comment or text node
                    // between elements therefore yields null, which ends the loop early and leaves
                    // the remaining elements unread.
                    xControllerBase = xControllerBase.NextNode as XElement;
                    while (xControllerBase != null)
                    {
                        // Matching here uses LocalName, so a namespace on a child is ignored. The
                        // root check above instead compares the full name with an unqualified
                        // string, so a namespaced root would not match.
                        string name = xControllerBase.Name.LocalName;
                        switch (name)
                        {
                            // HarmonicCorrection is accepted and skipped, so it neither loads
                            // anything nor triggers the unknown-element warning.
                            case "HarmonicCorrection":
                                break;

                            case "HarmonicIndex":
                                // int.Parse throws on empty or non-numeric text. The catch then
                                // records the root as invalid, and no later sibling is read;
                                // UpdateLinks is not called either.
                                HarmonicIndex = int.Parse(xControllerBase.Value);
                                break;

                            case "MagneticCursor":
                                // Each of these children stores its real element as the first
                                // child of a wrapper. After the child loads, its warnings are
                                // copied into the controller's list.
                                MagneticCursor.LoadXml(xControllerBase.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCursor.ErrorWarnings);
                                break;

                            case "MagneticCheckLine":
                                MagneticCheckLine.LoadXml(xControllerBase.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCheckLine.ErrorWarnings);
                                break;

                            case "MagneticSearchLine":
                                MagneticSearchLine.LoadXml(xControllerBase.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticSearchLine.ErrorWarnings);
                                break;

                            case "DTBLShot":
                                // Shot data is nested three levels deep: outer group, type and
                                // fault. Each fault element's first child is one saved test point.
                                var xways = xControllerBase.Elements().ToList();
                                for (int i = 0; i < xways.Count(); i++)
                                {
                                    var xtypes = xways[i].Elements().ToList();
                                    for (int k = 0; k < xtypes.Count; k++)
                                    {
                                        var xfaults = xtypes[k].Elements().ToList();
                                        for (int j = 0; j < xfaults.Count(); j++)
                                        {
                                            var xtestPoint = xfaults[j].FirstNode as XElement;

                                            // Every point is built fresh with the controller's
                                            // XRioData, HardwareData and GlobalSetting, and only
                                            // then reads its own saved values.
                                            var testPointElement = new DifferentialHarmonicTestPointElement(XRioData, HardwareData, GlobalSetting);
                                            testPointElement.LoadXml(xtestPoint);

                                            // UpdateTest runs right after the point loads, before
                                            // its plot item and row are built, and uses the shared
                                            // TestNear clone.
                                            UpdateTest(testNearControllerBase, testPointElement);

                                            ErrorWarnings.AddRange(testPointElement.ErrorWarnings);
                                            // The marker starts as a gray circle of size 10 at the
                                            // point's position. The state switch below restyles
                                            // it.
                                            testPointElement.LineItem = new ZedGraph.LineItem("", new double[] { testPointElement.Position.X }, new double[] { testPointElement.Position.Y }, System.Drawing.Color.Gray,
                                                ZedGraph.SymbolType.Circle, 10);
                                            testPointElement.LineItem.Label.Text = ToString();
                                            // The table is chosen by the outer element's position,
                                            // not by anything stored in the point. Outer indexes 0
                                            // to 3 map straight through, and any later one folds
                                            // into 3, e.g. index 5 gives fault type 3. This keeps
                                            // DtblShot indexed only from 0 to 3.
                                            testPointElement.FaultType = i > 3 ? 3 : i;

                                            // The row is created from the table it will join, so
                                            // it carries that table's column schema.
                                            var row = DtblShot[testPointElement.FaultType].NewRow();

                                            // Each state maps to a table image and a marker.
                                            // Untested points get a gray circle and passed points
                                            // a green plus. Every failure kind gets a red cross,
                                            // and out of range gets a magenta circle. A state with
                                            // no case keeps the gray default marker and leaves the
                                            // image cell unset.
                                            switch (testPointElement.State)
                                            {
                                                case TestState.Not_Tested:
                                                    row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.notTested;
                                                    testPointElement.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                                                    testPointElement.LineItem.Color = System.Drawing.Color.Gray;
                                                    testPointElement.LineItem.Symbol.Border.Width = 2;
                                                    testPointElement.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Passed:
                                                    row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.passed;
                                                    testPointElement.LineItem.Symbol.Type = ZedGraph.SymbolType.Plus;
                                                    testPointElement.LineItem.Color = System.Drawing.Color.Green;
                                                    testPointElement.LineItem.Symbol.Border.Width = 3;
                                                    testPointElement.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Failed:
                                                case TestState.SecondaryFailed:
                                                case TestState.BelowZoneFailed:
                                                case TestState.Timeout:
                                                case TestState.OvertripFailed:
                                                case TestState.OvershootFailed:
                                                    row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.failed;
                                                    testPointElement.LineItem.Symbol.Type = ZedGraph.SymbolType.XCross;
                                                    testPointElement.LineItem.Color = System.Drawing.Color.Red;
                                                    testPointElement.LineItem.Symbol.Border.Width = 3;
                                                    testPointElement.LineItem.Symbol.Size = 8;
                                                    break;
                                                case TestState.Out_Of_Range:
                                                    row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.outOfRange;
                                                    testPointElement.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                                                    testPointElement.LineItem.Color = System.Drawing.Color.Magenta;
                                                    testPointElement.LineItem.Symbol.Border.Width = 2;
                                                    testPointElement.LineItem.Symbol.Size = 10;
                                                    break;
                                            }
                                            testPointElement.LineItem.Symbol = testPointElement.LineItem.Symbol;

                                            // This is called after styling and before the row is
                                            // filled, so any values it sets on the point are the
                                            // ones the columns below record.
                                            base.CalcTestPointTimes(testPointElement);

                                            // The assessment cell wraps the state's description in
                                            // a Content bound to XRioData, not a plain string.
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] =
                                                new Content(testPointElement.State.GetDescription(), XRioData, true);
                                            row[ShotTableColumnNames.colIdiff.ToString()] = testPointElement.Idiff;
                                            row[ShotTableColumnNames.colIxfIdiffPercent.ToString()] = testPointElement.IxfIdiffPercent;
                                            row[ShotTableColumnNames.colIxfIdiff.ToString()] = testPointElement.IxfIdiff;
                                            row[ShotTableColumnNames.colIxfIdiffAngle.ToString()] = testPointElement.IxfIdiffAngle;
                                            row[MutualShotTableColumns.colTNom.ToString()] = testPointElement.OutputNom;
                                            row[MutualShotTableColumns.colTAct.ToString()] = testPointElement.OutputAct;
                                            row[MutualShotTableColumns.colDev.ToString()] = testPointElement.Dev;
                                            row[MutualShotTableColumns.colDev_Sec.ToString()] = testPointElement.Dev_Sec;
                                            row[MutualShotTableColumns.colTMin.ToString()] = testPointElement.OutputMin;
                                            row[MutualShotTableColumns.colTMax.ToString()] = testPointElement.OutputMax;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = testPointElement.UserComment;
                                            // colObject keeps the point itself, so the row links
                                            // back to the object whose values it shows.
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = testPointElement;

                                            // The row is added only after every cell is set.
                                            DtblShot[testPointElement.FaultType].Rows.Add(row);
                                        }
                                    }
                                }
                                break;

                            case "DTBLCheck":
                                // Check data uses the same three-level nesting, but each fault
                                // element's first child is a whole test line. The line's fault
                                // type comes from its loaded data and is not clamped, so it must
                                // already be a valid DtblCheck index.
                                var xgroups = xControllerBase.Elements().ToList();
                                for (int i = 0; i < xgroups.Count(); i++)
                                {
                                    var xtypes = xgroups[i].Elements().ToList();
                                    for (int k = 0; k < xtypes.Count; k++)
                                    {
                                        var xfaults = xtypes[k].Elements().ToList();
                                        for (int j = 0; j < xfaults.Count(); j++)
                                        {
                                            var xline = xfaults[j].FirstNode as XElement;

                                            var testLineElement = new DifferentialHarmonicTestLineElement(XRioData, HardwareData, GlobalSetting);
                                            testLineElement.LoadXml(xline);

                                            ErrorWarnings.AddRange(testLineElement.ErrorWarnings);

                                            // The line's own plot item is made visible regardless
                                            // of how it was saved.
                                            testLineElement.LineElement.LineItem.IsVisible = true;
                                            // Every point of every folk gets UpdateTest and a new
                                            // marker before the line's single row is built.
                                            foreach (var testPlot in testLineElement.TestFolks)
                                                foreach (var testPointBase in testPlot.TestPointElements)
                                                {
                                                    // The cast assumes every point is a
                                                    // DifferentialHarmonicTestPointElement. Any other
                                                    // type gives null, and the LineItem assignment on it
                                                    // a few statements down then throws into the catch.
                                                    var testPoint = testPointBase as DifferentialHarmonicTestPointElement;

                                                    UpdateTest(testNearControllerBase, testPoint);

                                                    testPointBase.LineItem = ZedGraphHelpers.NewLineItem("", new double[] { testPointBase.Position.X }, new double[] { testPointBase.Position.Y }, System.Drawing.Color.Gray,
                                                        ZedGraph.SymbolType.Circle, 10);
                                                    // testPoint and testPointBase refer to the same
                                                    // object. This second item therefore replaces the
                                                    // one just assigned, and it is the one the switch
                                                    // restyles.
                                                    testPoint.LineItem = ZedGraphHelpers.NewLineItem("", new double[] { testPoint.Position.X }, new double[] { testPoint.Position.Y }, System.Drawing.Color.Gray,
                                                        ZedGraph.SymbolType.Circle, 10);

                                                    // Markers are styled as for shot points, but no
                                                    // image is set per point. The line's row gets one
                                                    // image that covers the whole line.
                                                    switch (testPointBase.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            testPointBase.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                                                            testPointBase.LineItem.Color = System.Drawing.Color.Gray;
                                                            testPointBase.LineItem.Symbol.Border.Width = 2;
                                                            testPointBase.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            testPointBase.LineItem.Symbol.Type = ZedGraph.SymbolType.Plus;
                                                            testPointBase.LineItem.Color = System.Drawing.Color.Green;
                                                            testPointBase.LineItem.Symbol.Border.Width = 3;
                                                            testPointBase.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Failed:
                                                        case TestState.SecondaryFailed:
                                                        case TestState.BelowZoneFailed:
                                                        case TestState.Timeout:
                                                        case TestState.OvertripFailed:
                                                        case TestState.OvershootFailed:
                                                            testPointBase.LineItem.Symbol.Type = ZedGraph.SymbolType.XCross;
                                                            testPointBase.LineItem.Color = System.Drawing.Color.Red;
                                                            testPointBase.LineItem.Symbol.Border.Width = 3;
                                                            testPointBase.LineItem.Symbol.Size = 8;
                                                            break;
                                                        case TestState.Out_Of_Range:
                                                            testPointBase.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                                                            testPointBase.LineItem.Color = System.Drawing.Color.Magenta;
                                                            testPointBase.LineItem.Symbol.Border.Width = 2;
                                                            testPointBase.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }

                                            var row = DtblCheck[testLineElement.FaultType].NewRow();
                                            // The image is chosen by a chain of checks. Passed,
                                            // Not_Tested and Out_Of_Range each get their own icon,
                                            // and every other state shows as failed. That includes
                                            // states that have no marker case above.
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = testLineElement.State == TestState.Passed
                                                ? Properties.Resources.passed : testLineElement.State == TestState.Not_Tested
                                                ? Properties.Resources.notTested : testLineElement.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.failed;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] =
                                                new Content(testLineElement.State.GetDescription(), XRioData, true);
                                            row[CheckSearchTableColumnNames.colIdiff.ToString()] = testLineElement.Idiff;
                                            row[CheckSearchTableColumnNames.colIxfIdiff.ToString()] = testLineElement.IxfIdiff;
                                            row[CheckSearchTableColumnNames.colIxfIdiffPercent.ToString()] = testLineElement.IxfIdiffPercent;
                                            row[CheckSearchTableColumnNames.colIxfIdiffAngle.ToString()] = testLineElement.IxfIdiffAngle;
                                            row[MutualCheckSearchTableColumns.colAngle.ToString()] = testLineElement.Angle;
                                            row[MutualCheckSearchTableColumns.colLength.ToString()] = testLineElement.Length;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = testLineElement.UserComment;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = testLineElement;
                                            // The line's plot label is its own ToString, set once
                                            // the row is filled.
                                            testLineElement.LineElement.LineItem.Label.Text = testLineElement.ToString();

                                            DtblCheck[testLineElement.FaultType].Rows.Add(row);
                                        }
                                    }
                                }
                                break;

                            case "DTBLSearch":
                                // xgroups was declared in the DTBLCheck section, and all switch
                                // sections share one scope, so here it is only reassigned.
                                xgroups = xControllerBase.Elements().ToList();
                                for (int i = 0; i < xgroups.Count(); i++)
                                {
                                    var xtypes = xgroups[i].Elements().ToList();
                                    for (int k = 0; k < xtypes.Count; k++)
                                    {
                                        var xfaults = xtypes[k].Elements().ToList();
                                        for (int j = 0; j < xfaults.Count(); j++)
                                        {
                                            var xline = xfaults[j].FirstNode as XElement;

                                            var testLineElement = new DifferentialHarmonicTestLineElement(XRioData, HardwareData, GlobalSetting);
                                            testLineElement.LoadXml(xline);

                                            ErrorWarnings.AddRange(testLineElement.ErrorWarnings);

                                            testLineElement.LineElement.LineItem.IsVisible = true;
                                            // Points are handled as in the check table, including
                                            // the cast rule and the doubled marker assignment, but
                                            // the loops index into the lists instead of
                                            // enumerating them.
                                            for (int iFolk = 0; iFolk < testLineElement.TestFolks.Count; iFolk++)
                                            {
                                                for (int iPoint = 0; iPoint < testLineElement.TestFolks[iFolk].TestPointElements.Count; iPoint++)
                                                {
                                                    var testPointBase = testLineElement.TestFolks[iFolk].TestPointElements[iPoint];
                                                    var testPoint = testPointBase as DifferentialHarmonicTestPointElement;

                                                    UpdateTest(testNearControllerBase, testPoint);

                                                    testPointBase.LineItem = ZedGraphHelpers.NewLineItem("", new double[] { testPointBase.Position.X }, new double[] { testPointBase.Position.Y }, System.Drawing.Color.Gray,
                                                        ZedGraph.SymbolType.Circle, 10);
                                                    testPoint.LineItem = ZedGraphHelpers.NewLineItem("", new double[] { testPoint.Position.X }, new double[] { testPoint.Position.Y }, System.Drawing.Color.Gray,
                                                        ZedGraph.SymbolType.Circle, 10);

                                                    switch (testPointBase.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            testPointBase.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                                                            testPointBase.LineItem.Color = System.Drawing.Color.Gray;
                                                            testPointBase.LineItem.Symbol.Border.Width = 2;
                                                            testPointBase.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            testPointBase.LineItem.Symbol.Type = ZedGraph.SymbolType.Plus;
                                                            testPointBase.LineItem.Color = System.Drawing.Color.Green;
                                                            testPointBase.LineItem.Symbol.Border.Width = 3;
                                                            testPointBase.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Failed:
                                                        case TestState.SecondaryFailed:
                                                        case TestState.BelowZoneFailed:
                                                        case TestState.Timeout:
                                                        case TestState.OvertripFailed:
                                                        case TestState.OvershootFailed:
                                                            testPointBase.LineItem.Symbol.Type = ZedGraph.SymbolType.XCross;
                                                            testPointBase.LineItem.Color = System.Drawing.Color.Red;
                                                            testPointBase.LineItem.Symbol.Border.Width = 3;
                                                            testPointBase.LineItem.Symbol.Size = 8;
                                                            break;
                                                        case TestState.Out_Of_Range:
                                                            testPointBase.LineItem.Symbol.Type = ZedGraph.SymbolType.Circle;
                                                            testPointBase.LineItem.Color = System.Drawing.Color.Magenta;
                                                            testPointBase.LineItem.Symbol.Border.Width = 2;
                                                            testPointBase.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }
                                            }

                                            // Unlike check lines, search lines have their fault
                                            // type clamped before indexing, e.g. a saved 6 lands
                                            // in DtblSearch[3]. The clamped value is written back
                                            // to the line.
                                            testLineElement.FaultType = testLineElement.FaultType > 3 ? 3 : testLineElement.FaultType;

                                            var row = DtblSearch[testLineElement.FaultType].NewRow();
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = testLineElement.State == TestState.Passed
                                                ? Properties.Resources.passed : testLineElement.State == TestState.Not_Tested
                                                ? Properties.Resources.notTested : testLineElement.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.failed;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] =
                                                new Content(testLineElement.State.GetDescription(), XRioData, true);
                                            row[CheckSearchTableColumnNames.colIdiff.ToString()] = testLineElement.Idiff;
                                            row[CheckSearchTableColumnNames.colIxfIdiff.ToString()] = testLineElement.IxfIdiff;
                                            row[CheckSearchTableColumnNames.colIxfIdiffPercent.ToString()] = testLineElement.IxfIdiffPercent;
                                            row[CheckSearchTableColumnNames.colIxfIdiffAngle.ToString()] = testLineElement.IxfIdiffAngle;
                                            row[MutualCheckSearchTableColumns.colAngle.ToString()] = testLineElement.Angle;
                                            row[MutualCheckSearchTableColumns.colLength.ToString()] = testLineElement.Length;
                                            // A reach text is derived only for tested lines whose
                                            // reach is still empty. A reach that was saved with
                                            // text is kept exactly as loaded.
                                            if (testLineElement.State != TestState.Not_Tested &&
                                                string.IsNullOrEmpty(testLineElement.Reach.SText))
                                            {
                                                string sval = "";
                                                // Only folks whose search passed contribute, each
                                                // through the last point in its list. For example,
                                                // two passed folks whose last points carry Idiff 0.5
                                                // and IxfIdiffPercent 15, then Idiff 1 and
                                                // IxfIdiffPercent 20, give "(Id: 0.5, Ih: 15), (Id:
                                                // 1, Ih: 20)".
                                                for (int iFolk = 0; iFolk < testLineElement.TestFolks.Count; iFolk++)
                                                {
                                                    if (testLineElement.TestFolks[iFolk].SearchState == TestState.Passed)
                                                    {
                                                        // A passed folk with an empty point list makes Count
                                                        // - 1 equal -1, and the index throws into the catch.
                                                        var tpoint = testLineElement.TestFolks[iFolk].TestPointElements[testLineElement.TestFolks[iFolk].TestPointElements.Count - 1] as DifferentialHarmonicTestPointElement;
                                                        // The separator is added only once sval already
                                                        // holds text, so the first entry has no leading
                                                        // comma.
                                                        sval = (string.IsNullOrEmpty(sval) ? "" : sval + ", ") + "(Id: " + tpoint.Idiff + ", Ih: " + tpoint.IxfIdiffPercent + ")";
                                                    }
                                                }
                                                // If no folk passed, the reach becomes an empty
                                                // string. It is marked read-only either way, so the
                                                // derived text is flagged as not editable.
                                                testLineElement.Reach.SText = sval;
                                                testLineElement.Reach.ReadOnly = true;
                                            }
                                            // The Reach object itself goes into the cell, not just
                                            // its text.
                                            row[MutualCheckSearchTableColumns.colReach.ToString()] = testLineElement.Reach;
                                            row[MutualCheckSearchTableColumns.colIgnore.ToString()] = testLineElement.Ignore;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = testLineElement.UserComment;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = testLineElement;
                                            testLineElement.LineElement.LineItem.Label.Text = testLineElement.ToString();

                                            DtblSearch[testLineElement.FaultType].Rows.Add(row);
                                        }
                                    }
                                }
                                break;

                            case "CoeficientForSinglePhaseFactor":
                                // The two coefficient children load like the magnetic ones: the
                                // inner element is read first, and its warnings are copied
                                // afterwards.
                                CoeficientForSinglePhaseFactor.LoadXml(xControllerBase.FirstNode as XElement);
                                ErrorWarnings.AddRange(CoeficientForSinglePhaseFactor.ErrorWarnings);
                                break;

                            case "CoeficientForThirdPhaseFactor":
                                CoeficientForThirdPhaseFactor.LoadXml(xControllerBase.FirstNode as XElement);
                                ErrorWarnings.AddRange(CoeficientForThirdPhaseFactor.ErrorWarnings);
                                break;

                            default:
                                // An unknown child is reported with its path but doesn't stop the
                                // load, and the loop moves on to the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", groupName, xControllerBase.Name.LocalName,
                                    Utilities.GetPath(xControllerBase, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                        xControllerBase = xControllerBase.NextNode as XElement;
                    }

                    // UpdateLinks runs once, after all tables and children are loaded, and only
                    // when the loop ends without an exception.
                    UpdateLinks();

                    // The clone is released here, after its last use by UpdateTest.
                    testNearControllerBase.Dispose();
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", groupName, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Any exception from parsing or table building lands here. Rows added before the
                // failure stay in the tables, because they were cleared up front and nothing is
                // rolled back.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", groupName, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        #endregion
    }
}
