/*
 * Restores a distance test controller from XML. The root element is checked by name, then each
 * child element is sent by its local name to the base settings, a flag, a sub-test object or one
 * of three groups of result tables (shot, check and search). Table children rebuild their rows
 * from scratch: each saved point or line is recreated, updated against a snapshot of TestNear
 * taken when the base settings were read, styled as a graph symbol by its test state and added as
 * a row to the table chosen by its fault type. Warnings from every sub-object are gathered into
 * ErrorWarnings, and any exception stops the load and is recorded as a single warning instead of
 * being thrown. The base-settings child must be present and must come before the table children,
 * because the snapshot it creates is used by every table and disposed at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using AMProAppLuncherController;
using LorroVan.Medium;
using LorroVan.Properties;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using ZedGraph;
using PointPairBase = ZedGraph.PointPairBase;

namespace LorroVan.AMProDistance
{
    public partial class AMProDistanceController : MediumController, IDisposable
    {
        /// <summary>
        /// Accepts either of two root names; oldVersion is passed only to the base loader. Children
        /// are read in document order, so a later child can overwrite what an earlier one set, and
        /// a child name that appears twice is loaded twice.
        /// </summary>
        public override void LoadXml(XElement xElement, bool oldVersion = false)
        {
            // tPath is the class name. It serves both as the expected root name and as the source
            // reported with every warning.
            var tPath = nameof(AMProDistanceController);
            try
            {
                // Both names lead to the same parsing. Any other name goes to the else branch,
                // where only a warning is recorded and nothing is loaded.
                if (xElement.Name == tPath ||
                    xElement.Name == "AMTDistance")
                {
                    // Snapshot of TestNear, set only in the MediumController case. Until that
                    // child has been read it is null, so table children placed before it pass null
                    // to UpdateTest. If that child never appears, test.Dispose() at the end throws
                    // and the catch turns this into an Invalid element warning.
                    _Test test = null;
                    // Walks sibling nodes by casting each one to XElement. A child node that is
                    // not an element, such as text or an XML comment, makes the cast throw, and
                    // the load ends in the catch with the remaining siblings unread.
                    for (var element = (XElement) xElement.FirstNode; element != null; element = (XElement) element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            // Base settings. This case is also what makes the snapshot in test
                            // available to the table cases that follow.
                            case nameof(MediumController):
                                base.LoadXml(element, oldVersion);
                                // The chained assignment is evaluated right to left: frames 0 and
                                // 2 both take the voltage limit read for frame 1, whatever the
                                // file held for them. FrameList needs at least three frames here.
                                TestNear.FrameList[0].FragMain.VLimitFrag.Value = TestNear.FrameList[2].FragMain.VLimitFrag.Value = TestNear.FrameList[1].FragMain.VLimitFrag.Value;
                                // The clone is taken after the frame values are aligned, so the
                                // snapshot already holds the shared limit.
                                test = TestNear.Clone();
                                XRioData.XRio.Rio.Distance.UpdateOfList();
                                break;
                            case nameof(IsExtendedZonesActive):
                                // Boolean.Parse accepts only true or false (case-insensitive,
                                // surrounding whitespace allowed). Any other text throws and ends
                                // the whole load in the catch.
                                IsExtendedZonesActive = Boolean.Parse(element.Value);
                                break;
                            case nameof(MagneticCursor):
                                // Each sub-object loads from the single element wrapped by this
                                // child. Its own warnings are then appended, so the caller sees
                                // them all in one list.
                                MagneticCursor.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCursor.ErrorWarnings);
                                break;
                            case nameof(MagneticCheckLine):
                                MagneticCheckLine.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCheckLine.ErrorWarnings);
                                break;
                            case nameof(MagneticSearchLine):
                                MagneticSearchLine.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticSearchLine.ErrorWarnings);
                                break;
                            // The name ITest is read into ITestLE exactly as ITestLE is.
                            case "ITest":
                            case nameof(ITestLE):
                                ITestLE.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(ITestLE.ErrorWarnings);
                                break;
                            case nameof(ITestLL):
                                ITestLL.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(ITestLL.ErrorWarnings);
                                break;
                            case nameof(LL_Same_as_LE):
                                // Parsed the same way as IsExtendedZonesActive. Only the flag is
                                // stored here; nothing is copied between ITestLE and ITestLL at
                                // this point.
                                LL_Same_as_LE = Boolean.Parse(element.Value);
                                break;
                            case "VTest":
                                // Matched by a literal name rather than by nameof, unlike the
                                // other sub-objects.
                                VTest.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(VTest.ErrorWarnings);
                                break;
                            case nameof(ZTForSaveLoadData):
                                ZTForSaveLoadData.LoadXml(element.FirstNode as XElement);
                                ErrorWarnings.AddRange(ZTForSaveLoadData.ErrorWarnings);
                                break;
                            case "DTBLShot":
                                // Existing rows are removed first, so loading twice does not add
                                // the new rows to the old ones.
                                foreach (var table in DtblShot) //Must be
                                    table.Rows.Clear();
                                // The times below are read from the loaded zones' shapes, so
                                // the zones are drawn first.
                                RioData.Distance.GenerateGraphic(isPrimary);
                                // Expected layout: DTBLShot, then one child per table, then one
                                // child per point. Each point child wraps one element, which in
                                // turn wraps the point element itself.
                                var dtBLShot = element.Elements().ToList();
                                for (var j = 0; j < dtBLShot.Count(); j++)
                                {
                                    // The point entries of one table child.
                                    var faultLocator = dtBLShot[j].Elements().ToList();
                                    for (var k = 0; k < faultLocator.Count; k++)
                                    {
                                        // Two FirstNode steps go down through the wrappers. If
                                        // either first node is not an element, the as cast yields
                                        // null and the following access throws into the catch.
                                        var zElement = (faultLocator[k].FirstNode as XElement).FirstNode as XElement;
                                        // A fresh point is created for every saved entry and given
                                        // the controller's shared data objects.
                                        var _ = new DistanceTestPointElement(XRioData, HardwareData, GlobalSetting);
                                        _.LoadXml(zElement);
                                        // Runs right after loading and before styling, times and
                                        // row values are read, so all of those use the updated
                                        // point.
                                        UpdateTest(test, _);
                                        ErrorWarnings.AddRange(_.ErrorWarnings);

                                        // A one-point curve at the point's position. It starts as
                                        // a grey circle of size 10, and the state switch below
                                        // restyles it for the states it lists.
                                        _.LineItem = new LineItem("", new[] {_.Position.X}, new[] {_.Position.Y}, Color.Gray, SymbolType.Circle, 10);
                                        _.LineItem.Label.Text = ToString();
                                        // The row is created from the table for the point's fault
                                        // type, so it has that table's columns.
                                        var row = DtblShot[_.FaultType].NewRow();
                                        // The state sets both the status icon in the row and the
                                        // symbol on the graph. A state that matches no case keeps
                                        // the grey circle and leaves the image column unassigned.
                                        switch (_.State)
                                        {
                                            case TestState.Not_Tested:
                                                row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.notTested;
                                                _.LineItem.Symbol.Type = SymbolType.Circle;
                                                _.LineItem.Color = Color.Gray;
                                                _.LineItem.Symbol.Border.Width = 2;
                                                _.LineItem.Symbol.Size = 10;
                                                break;
                                            case TestState.Passed:

                                                row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.passed;
                                                _.LineItem.Symbol.Type = SymbolType.Plus;
                                                _.LineItem.Color = Color.Green;
                                                _.LineItem.Symbol.Border.Width = 3;
                                                _.LineItem.Symbol.Size = 10;
                                                break;
                                            case TestState.FailedTrip:
                                            case TestState.Failed:
                                            case TestState.SelectedFailure:
                                            case TestState.FailedNoTrip:
                                            case TestState.FailedTime:
                                            case TestState.Failed
#pragma warning disable 618
                                                | TestState.ForcedToTest
#pragma warning restore 618
                                                | TestState.Failed
                                                | TestState.Failed | TestState.Failed:

                                                row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.failed;
                                                _.LineItem.Symbol.Type = SymbolType.XCross;
                                                _.LineItem.Color = Color.Red;
                                                _.LineItem.Symbol.Border.Width = 3;
                                                // Failures are drawn as a smaller cross of size 8
                                                // with a wider border than the not-tested circle.
                                                _.LineItem.Symbol.Size = 8;
                                                break;
                                            case TestState.Out_Of_Range:
                                                row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Resources.outOfRange;
                                                _.LineItem.Symbol.Type = SymbolType.Circle;
                                                _.LineItem.Color = Color.Magenta;
                                                _.LineItem.Symbol.Border.Width = 2;
                                                _.LineItem.Symbol.Size = 10;
                                                break;
                                        }

                                        // Runs after the zones were drawn above and before the
                                        // time columns below are filled, so those columns take the
                                        // values present once it has run.
                                        CalcTestPointTimes(_);
                                        // The assessment text is the state's description, wrapped
                                        // in Content together with XRioData.
                                        row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(_.State.GetDescription(), XRioData);
                                        row[DistanceShotTableColumns.colZ.ToString()] = _.Z;
                                        row[DistanceShotTableColumns.colPhi.ToString()] = _.Phi;
                                        row[DistanceShotTableColumns.colR.ToString()] = _.R;
                                        row[DistanceShotTableColumns.colX.ToString()] = _.X;
                                        row[DistanceShotTableColumns.colIsRelative.ToString()] = _.ZRelative;
                                        row[DistanceShotTableColumns.colPercent.ToString()] = _.Percent;
                                        row[DistanceShotTableColumns.colPercentOf.ToString()] = _.Of;
                                        row[MutualShotTableColumns.colTNom.ToString()] = _.OutputNom;
                                        row[MutualShotTableColumns.colTAct.ToString()] = _.OutputAct;
                                        row[MutualShotTableColumns.colDev.ToString()] = _.Dev;
                                        row[MutualShotTableColumns.colDev_Sec.ToString()] = _.Dev_Sec;
                                        row[MutualShotTableColumns.colTMin.ToString()] = _.OutputMin;
                                        row[MutualShotTableColumns.colTMax.ToString()] = _.OutputMax;
                                        row[DistanceShotTableColumns.colITest.ToString()] = _.ITest;
                                        row[DistanceShotTableColumns.colVTest.ToString()] = _.VTest;
                                        row[DistanceShotTableColumns.colTestType.ToString()] = _.SelectedShotTestType;
                                        row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = _.UserComment;
                                        // The point object itself is stored in the row, so the row
                                        // and its graph symbol refer to the same instance.
                                        row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = _;
                                        // The target table is picked by the point's own fault
                                        // type, the table the row was created from.
                                        DtblShot[_.FaultType].Rows.Add(row);
                                    }
                                }

                                break;
                            case "DTBLCheck":
                                // Cleared the same way as the shot tables. Check rows sit one
                                // level deeper in the XML than shot rows.
                                foreach (var table in DtblCheck) //Must be
                                    table.Rows.Clear();
                                // Expected layout: DTBLCheck, then one child per table, then
                                // groups, then one child per line whose first node is the line
                                // element.
                                var dtBLCheck = element.Elements().ToList();
                                for (var j = 0; j < dtBLCheck.Count(); j++)
                                {
                                    var faultLocators = dtBLCheck[j].Elements().ToList();
                                    for (var i = 0; i < faultLocators.Count; i++)
                                    {
                                        var faultLocatorsCollection = faultLocators[i].Elements().ToList();
                                        for (var k = 0; k < faultLocatorsCollection.Count; k++)
                                        {
                                            var lineElement = faultLocatorsCollection[k].FirstNode as XElement;
                                            var _Line = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting);
                                            _Line.LoadXml(lineElement);
                                            // Loaded lines are made visible on the graph, whatever
                                            // visibility they were stored with.
                                            _Line.LineElement.LineItem.IsVisible = true;
                                            // The line has already loaded its own sequences and
                                            // points. These loops only update each point against
                                            // the snapshot and style its symbol.
                                            foreach (var testFolk in _Line.TestFolks)
                                            {
                                                foreach (var point in testFolk.TestPointElements)
                                                {
                                                    // The as cast gives null for a point of another
                                                    // type, and UpdateTest then receives null.
                                                    var shotPoint = point as DistanceTestPointElement;

                                                    UpdateTest(test, shotPoint);
                                                    // Points inside a line get only a graph symbol and
                                                    // no table row of their own. Their styling follows
                                                    // the same state rules as shot points.
                                                    point.LineItem = new LineItem("", new[] {point.Position.X}, new[] {point.Position.Y}, Color.Gray, SymbolType.Circle, 10);
                                                    switch (point.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            point.LineItem.Symbol.Type = SymbolType.Circle;
                                                            point.LineItem.Color = Color.Gray;
                                                            point.LineItem.Symbol.Border.Width = 2;
                                                            point.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            point.LineItem.Symbol.Type = SymbolType.Plus;
                                                            point.LineItem.Color = Color.Green;
                                                            point.LineItem.Symbol.Border.Width = 3;
                                                            point.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.FailedTrip:
                                                        case TestState.Failed:
                                                        case TestState.SelectedFailure:
                                                        case TestState.FailedNoTrip:
                                                        case TestState.FailedTime:
                                                        case TestState.Failed
#pragma warning disable 618
                                                            | TestState.ForcedToTest
#pragma warning restore 618
                                                            | TestState.Failed
                                                            | TestState.Failed | TestState.Failed:
                                                            point.LineItem.Symbol.Type = SymbolType.XCross;
                                                            point.LineItem.Color = Color.Red;
                                                            point.LineItem.Symbol.Border.Width = 3;
                                                            point.LineItem.Symbol.Size = 8;
                                                            break;
                                                        case TestState.Out_Of_Range:

                                                            point.LineItem.Symbol.Type = SymbolType.Circle;
                                                            point.LineItem.Color = Color.Magenta;
                                                            point.LineItem.Symbol.Border.Width = 2;
                                                            point.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }
                                            }

                                            // One row per line, taken from the table for the
                                            // line's fault type.
                                            var row = DtblCheck[_Line.FaultType].NewRow();
                                            // Nested choice: Passed gives passed, Not_Tested gives
                                            // notTested, Out_Of_Range gives outOfRange, and every
                                            // other state gives failed. For example, FailedTime
                                            // shows the failed icon, so a check row always gets an
                                            // icon, unlike a shot row whose state matches no case.
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = _Line.State != TestState.Passed
                                                ? (_Line.State == TestState.Not_Tested
                                                    ? Resources.notTested
                                                    : (_Line.State == TestState.Out_Of_Range
                                                        ? Resources.outOfRange
                                                        : Resources.failed))
                                                : Resources.passed;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(_Line.State.GetDescription(), XRioData);
                                            row[DistanceCheckSearchTableColumns.colZ.ToString()] = _Line.Z;
                                            row[DistanceCheckSearchTableColumns.colPhi.ToString()] = _Line.Phi;
                                            row[DistanceCheckSearchTableColumns.colR.ToString()] = _Line.R;
                                            row[DistanceCheckSearchTableColumns.colX.ToString()] = _Line.X;
                                            row[MutualCheckSearchTableColumns.colAngle.ToString()] = _Line.Angle;
                                            row[MutualCheckSearchTableColumns.colLength.ToString()] = _Line.Length;

                                            row[DistanceCheckSearchTableColumns.colIsRelative.ToString()] = _Line.LengthRelative;
                                            row[DistanceCheckSearchTableColumns.colPercent.ToString()] = _Line.Percent;
                                            row[DistanceCheckSearchTableColumns.colPercentOf.ToString()] = _Line.Of;

                                            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = _Line.UserComment;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = _Line;
                                            // The graph label is set from the line's own text
                                            // after the row values are filled.
                                            _Line.LineElement.LineItem.Label.Text = _Line.ToString();
                                            DtblCheck[_Line.FaultType].Rows.Add(row);
                                        }
                                    }
                                }

                                break;
                            case "DTBLSearch":
                                // Search rows are removed through Utilities.DisposeClear rather
                                // than Rows.Clear.
                                foreach (var table in DtblSearch) //Must be
                                    Utilities.DisposeClear(table.Rows); //Must be
                                // Uses the same three-level layout as the check tables.
                                var dtBLSearch = element.Elements().ToList();
                                for (var j = 0; j < dtBLSearch.Count(); j++)
                                {
                                    var faultLocators = dtBLSearch[j].Elements().ToList();
                                    for (var i = 0; i < faultLocators.Count; i++)
                                    {
                                        var faultLocatorsCollection = faultLocators[i].Elements().ToList();
                                        for (var k = 0; k < faultLocatorsCollection.Count; k++)
                                        {
                                            var lineElement = faultLocatorsCollection[k].FirstNode as XElement;
                                            var _Line = new DistanceTestLineElement(XRioData, HardwareData, GlobalSetting);

                                            _Line.LoadXml(lineElement);
                                            _Line.LineElement.LineItem.IsVisible = true;
                                            // Collects comma-separated zone:impedance pairs, one
                                            // per search sequence that passed, and becomes the
                                            // line's reach text.
                                            var nominalZone = "";
                                            // Index loops handle each sequence's points and that
                                            // sequence's search result in the same pass.
                                            for (var pN = 0; pN < _Line.TestFolks.Count; pN++)
                                            {
                                                for (var pP = 0; pP < _Line.TestFolks[pN].TestPointElements.Count; pP++)
                                                {
                                                    var point = _Line.TestFolks[pN].TestPointElements[pP];
                                                    var shotPoint = point as DistanceTestPointElement;
                                                    // As in the check tables, each point is updated
                                                    // against the snapshot before it is styled.
                                                    UpdateTest(test, shotPoint);
                                                    point.LineItem = new LineItem("", new[] {point.Position.X}, new[] {point.Position.Y}, Color.Gray, SymbolType.Circle, 10);
                                                    switch (point.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            point.LineItem.Symbol.Type = SymbolType.Circle;
                                                            point.LineItem.Color = Color.Gray;
                                                            point.LineItem.Symbol.Border.Width = 2;
                                                            point.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            point.LineItem.Symbol.Type = SymbolType.Plus;
                                                            point.LineItem.Color = Color.Green;
                                                            point.LineItem.Symbol.Border.Width = 3;
                                                            point.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.FailedTrip:
                                                        case TestState.Failed:
                                                        case TestState.SelectedFailure:
                                                        case TestState.FailedNoTrip:
                                                        case TestState.FailedTime:
                                                        case TestState.Failed
#pragma warning disable 618
                                                            | TestState.ForcedToTest
#pragma warning restore 618
                                                            | TestState.Failed
                                                            | TestState.Failed | TestState.Failed:
                                                            point.LineItem.Symbol.Type = SymbolType.XCross;
                                                            point.LineItem.Color = Color.Red;
                                                            point.LineItem.Symbol.Border.Width = 3;
                                                            point.LineItem.Symbol.Size = 8;
                                                            break;
                                                        case TestState.Out_Of_Range:

                                                            point.LineItem.Symbol.Type = SymbolType.Circle;
                                                            point.LineItem.Color = Color.Magenta;
                                                            point.LineItem.Symbol.Border.Width = 2;
                                                            point.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }

                                                // Only sequences whose search passed contribute to
                                                // the reach; failed or untested ones are left out.
                                                if (_Line.TestFolks[pN].SearchState == TestState.Passed)
                                                {
                                                    // The last point of the sequence is taken as its
                                                    // result. A sequence with no points gives index -1,
                                                    // which throws into the catch.
                                                    var shotPoint = _Line.TestFolks[pN].TestPointElements[_Line.TestFolks[pN].TestPointElements.Count - 1] as DistanceTestPointElement;
                                                    // Example: take two passed sequences. The first has
                                                    // NominalZone 0, the first enabled zone is labelled
                                                    // Z1 and its last point's Z prints as 1.2. The
                                                    // second has NominalZone -1 and a Z of 3.4. Together
                                                    // they give Z1:1.2, NoTrip:3.4. With no enabled
                                                    // zones the label part is empty, as in :1.2.
                                                    // NominalZone counts only enabled zones.
                                                    nominalZone += (String.IsNullOrEmpty(nominalZone) ? "" : ", ") +
                                                                   (_Line.TestFolks[pN].NominalZone == -1
                                                                       ? "NoTrip"
                                                                       : RioData.Distance.ProtectionDevice.Zones.Count(CollectionIndexerOption.OnlyEnabledItems) > 0
                                                                           ? RioData.Distance.ProtectionDevice.Zones[_Line.TestFolks[pN].NominalZone, CollectionIndexerOption.OnlyEnabledItems].Label.SText
                                                                           : "") +
                                                                   ":" + shotPoint.Z;
                                                }
                                            }

                                            // Set before the row is filled, so the colReach cell
                                            // holds the finished text.
                                            _Line.Reach.SText = nominalZone;
                                            var row = DtblSearch[_Line.FaultType].NewRow();
                                            // Same icon rule as the check rows.
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = _Line.State != TestState.Passed
                                                ? (_Line.State == TestState.Not_Tested
                                                    ? Resources.notTested
                                                    : (_Line.State == TestState.Out_Of_Range
                                                        ? Resources.outOfRange
                                                        : Resources.failed))
                                                : Resources.passed;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new Content(_Line.State.GetDescription(), XRioData);
                                            row[DistanceCheckSearchTableColumns.colZ.ToString()] = _Line.Z;
                                            row[DistanceCheckSearchTableColumns.colPhi.ToString()] = _Line.Phi;
                                            row[DistanceCheckSearchTableColumns.colR.ToString()] = _Line.R;
                                            row[DistanceCheckSearchTableColumns.colX.ToString()] = _Line.X;
                                            row[MutualCheckSearchTableColumns.colAngle.ToString()] = _Line.Angle;
                                            row[MutualCheckSearchTableColumns.colLength.ToString()] = _Line.Length;
                                            row[DistanceCheckSearchTableColumns.colIsRelative.ToString()] = _Line.LengthRelative;
                                            row[DistanceCheckSearchTableColumns.colPercent.ToString()] = _Line.Percent;
                                            row[DistanceCheckSearchTableColumns.colPercentOf.ToString()] = _Line.Of;
                                            // Search rows add the reach and the ignore flag to the
                                            // columns a check row has.
                                            row[MutualCheckSearchTableColumns.colReach.ToString()] = _Line.Reach;
                                            row[MutualCheckSearchTableColumns.colIgnore.ToString()] = _Line.Ignore;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = _Line.UserComment;
                                            row[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = _Line;
                                            DtblSearch[_Line.FaultType].Rows.Add(row);
                                        }
                                    }
                                }

                                break;
                            default:
                                // An unknown child is only reported, and the loop goes on to the
                                // next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", tPath, element.Name.LocalName, element.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }

                    // Reached only when every child loaded without an exception.
                    UpdateLinks();
                    // Releases the snapshot once all tables have been built with it.
                    test.Dispose();
                }
                else
                {
                    // A wrong root name records a warning and leaves the controller unchanged,
                    // since no child is read.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", tPath, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(),
                        ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Every exception ends up here, from a null xElement to a bad value in a child.
                // One warning is added, nothing is rethrown, and whatever was loaded or cleared
                // before the failure stays as it is. A null xElement fails at the Name check,
                // which is why the name and path fall back to empty text.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", tPath, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(),
                    ErrorWarningTypes.Warning));
            }
        }
    }
}
