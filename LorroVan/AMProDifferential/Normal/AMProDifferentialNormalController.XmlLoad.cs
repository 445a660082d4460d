/*
 * Restores the controller from XML. The root must carry one of three accepted names: its first
 * child goes to the base class, and each following sibling is handled according to its local name.
 * Five sub-objects load from the first child of their own section. Four table sections rebuild
 * lists of DataTables of shot points, check lines, search lines and stability elements, where an
 * element's FaultType picks its table. Each loaded element gets a ZedGraph marker styled by its
 * test state, passes through UpdateTest with a clone of TestNear, and is stored in the object
 * column of its row. Failures are recorded in ErrorWarnings rather than thrown, and UpdateLinks
 * runs after all sections are read.
 */
using System;
using System.Linq;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using System.Xml.Serialization;

using ZedGraph;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using LorroVan;
using LorroVan.Medium;

namespace LorroVan.AMProDifferential.Normal
{
    public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
    {
        #region Method

        #region LoadXml
        /// <summary>
        /// Expected layout: the root, then the base-class child, then one sibling per section. Each
        /// table section nests groups, then rows, then items, and an item's first child holds the
        /// serialized element. oldVersion is forwarded only to base.LoadXml; the sections ignore
        /// it. Only the tables whose section appears in the XML are cleared, so the tables of a
        /// missing section keep their old rows.
        /// </summary>
        public override void LoadXml(XElement xElement, bool oldVersion = false)
        {
            // Used as the source name in every warning this method adds; the root name check also
            // accepts it alongside the two AMT names.
            string typeName = "DorvaVioDifferentialNormalController";
            // Any exception below is caught at the end and recorded as one Invalid element
            // warning, for example a null xElement at the name check or a null node. Rows and
            // settings loaded before the throw stay in place.
            try
            {
                if (xElement.Name == typeName || xElement.Name == "AMTDifferentialNormal" || xElement.Name == "AMTDifferential")
                {
                    // The first child must be the base-class block. If it is not an element (a
                    // comment, for instance), node is null, and reading NextNode throws into the
                    // catch, if nothing earlier has.
                    XElement node = xElement.FirstNode as XElement;
                    base.LoadXml(node, oldVersion);
                    // This copy of TestNear is handed to UpdateTest for every point and stability
                    // element loaded below, and it is disposed once all sections have been read.
                    _Test test = TestNear.Clone();
                    node = node.NextNode as XElement;

                    // Sections are walked as siblings. Because NextNode is cast with as, a
                    // non-element sibling such as a comment yields null and ends the loop, so
                    // sections after it are not read.
                    while (node != null)
                    {
                        // Dispatch uses LocalName, so a namespace on the section element does not
                        // change which case runs; the match is case-sensitive.
                        string name = node.Name.LocalName;
                        switch (name)
                        {
                            // Each settings section wraps the object's own XML as its first child.
                            // After the object loads, its warnings are appended to the
                            // controller's list.
                            case "MagneticCursor":
                                MagneticCursor.LoadXml(node.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCursor.ErrorWarnings);
                                break;
                            case "MagneticCheckLine":
                                MagneticCheckLine.LoadXml(node.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticCheckLine.ErrorWarnings);
                                break;
                            case "MagneticSearchLine":
                                MagneticSearchLine.LoadXml(node.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticSearchLine.ErrorWarnings);
                                break;
                            case "MagneticStability":
                                MagneticStability.LoadXml(node.FirstNode as XElement);
                                ErrorWarnings.AddRange(MagneticStability.ErrorWarnings);
                                break;
                            case "ITest":
                                ITest.LoadXml(node.FirstNode as XElement);
                                ErrorWarnings.AddRange(ITest.ErrorWarnings);
                                break;
                            // Shot section: each item is a single test point that gets its own
                            // row.
                            case "DTBLShot":
                                for (int i = 0; i < DtblShot.Count; i++)
                                {
                                    // Every table is emptied before reading, so a table that
                                    // receives no rows from the XML ends up empty rather than
                                    // keeping old data.
                                    DtblShot[i].Rows.Clear();
                                }
                                // Groups and rows are only containers. The table a point lands in
                                // comes from its FaultType, not from the position of its group.
                                List<XElement> shotGroups = node.Elements().ToList();
                                for (int i = 0; i < shotGroups.Count(); i++)
                                {
                                    List<XElement> rowElements = shotGroups[i].Elements().ToList();
                                    for (int j = 0; j < rowElements.Count; j++)
                                    {
                                        List<XElement> itemElements = rowElements[j].Elements().ToList();
                                        for (int k = 0; k < itemElements.Count; k++)
                                        {
                                            // The item element is a wrapper; its first child holds
                                            // the data of the point.
                                            XElement itemElement = itemElements[k].FirstNode as XElement;
                                            // Each point is built with the controller's shared
                                            // XRioData, HardwareData and GlobalSetting before it
                                            // reads its own values.
                                            DifferentialNormalTestPointElement tpe = new DifferentialNormalTestPointElement(XRioData, HardwareData, GlobalSetting);
                                            tpe.LoadXml(itemElement);
                                            UpdateTest(test, tpe);
                                            ErrorWarnings.AddRange(tpe.ErrorWarnings);
                                            // Each point becomes a one-point ZedGraph curve at its
                                            // Position. The gray diamond of size 10 given here
                                            // stays the style for any state that the switch below
                                            // does not list.
                                            tpe.LineItem = new LineItem("", new double[] { tpe.Position.X }, new double[] { tpe.Position.Y }, Color.Gray, SymbolType.Diamond, 10);
                                            tpe.LineItem.Label.Text = ToString();
                                            // The row is created from table FaultType, the table
                                            // it is added to.
                                            DataRow dr = DtblShot[tpe.FaultType].NewRow();
                                            // The state sets both the row icon and the marker. Not
                                            // tested gives a gray diamond, passed a green downward
                                            // triangle, every failure and invalid-fault state a
                                            // red triangle of size 8, and out of range a magenta
                                            // diamond. A state missing from the list leaves the
                                            // image cell at its default.
                                            switch (tpe.State)
                                            {
                                                case TestState.Not_Tested:
                                                    dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.notTested;
                                                    tpe.LineItem.Symbol.Type = SymbolType.Diamond;
                                                    tpe.LineItem.Color = System.Drawing.Color.Gray;
                                                    tpe.LineItem.Symbol.Border.Width = 2;
                                                    tpe.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Passed:
                                                    dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.passed;
                                                    tpe.LineItem.Symbol.Type = SymbolType.TriangleDown;
                                                    tpe.LineItem.Color = System.Drawing.Color.Green;
                                                    tpe.LineItem.Symbol.Border.Width = 3;
                                                    tpe.LineItem.Symbol.Size = 10;
                                                    break;
                                                case TestState.Failed:
                                                case TestState.PositiveFaultDetected:
                                                case TestState.NegativeFaultDetected:
                                                case TestState.AInvalidFault:
                                                case TestState.BInvalidFault:
                                                case TestState.ABInvalidFault:
                                                case TestState.NoneInvalidFault:
                                                    dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.failed;
                                                    tpe.LineItem.Symbol.Type = SymbolType.Triangle;
                                                    tpe.LineItem.Color = System.Drawing.Color.Red;
                                                    tpe.LineItem.Symbol.Border.Width = 3;
                                                    tpe.LineItem.Symbol.Size = 8;
                                                    break;

                                                case TestState.Out_Of_Range:
                                                    dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.outOfRange;
                                                    tpe.LineItem.Symbol.Type = SymbolType.Diamond;
                                                    tpe.LineItem.Color = System.Drawing.Color.Magenta;
                                                    tpe.LineItem.Symbol.Border.Width = 2;
                                                    tpe.LineItem.Symbol.Size = 10;
                                                    break;
                                            }

                                            // Runs after the point is loaded and styled and before
                                            // any cell is filled from tpe, so the values copied
                                            // below are read only after it has run.
                                            CalcTestPointTimes(tpe);

                                            // The assessment cell holds a Content built from the
                                            // description of the state, not the enum value itself.
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new QuareLia.Arithmetic.Content(tpe.State.GetDescription(0), XRioData
                                                , true);
                                            // Idiff and Ibias use the shot table's own column
                                            // names; the other columns come from enums shared with
                                            // other tables.
                                            dr[ShotTableColumnNames.colIdiff.ToString()] = tpe.Idiff;
                                            dr[ShotTableColumnNames.colIbias.ToString()] = tpe.Ibias;
                                            dr[Medium.MutualShotTableColumns.colTNom.ToString()] = tpe.OutputNom;
                                            dr[Medium.MutualShotTableColumns.colTAct.ToString()] = tpe.OutputAct;
                                            dr[Medium.MutualShotTableColumns.colDev.ToString()] = tpe.Dev;
                                            dr[Medium.MutualShotTableColumns.colDev_Sec.ToString()] = tpe.Dev_Sec;
                                            dr[Medium.MutualShotTableColumns.colTMin.ToString()] = tpe.OutputMin;
                                            dr[Medium.MutualShotTableColumns.colTMax.ToString()] = tpe.OutputMax;

                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tpe.UserComment;
                                            // The row keeps a reference to the point itself in its
                                            // object column, next to the copied display values.
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tpe;

                                            // The row is added only after every cell is set.
                                            DtblShot[tpe.FaultType].Rows.Add(dr);
                                        }
                                    }
                                }
                                break;
                            // Check section: the tables are cleared as for shots, but each item is
                            // a whole test line whose TestFolks hold the individual points.
                            case "DTBLCheck":
                                for (int i = 0; i < DtblCheck.Count; i++)
                                {
                                    DtblCheck[i].Rows.Clear();
                                }
                                List<XElement> checkGroups = node.Elements().ToList();
                                for (int i = 0; i < checkGroups.Count(); i++)
                                {
                                    List<XElement> rowElements = checkGroups[i].Elements().ToList();
                                    for (int j = 0; j < rowElements.Count; j++)
                                    {
                                        List<XElement> itemElements = rowElements[j].Elements().ToList();
                                        for (int k = 0; k < itemElements.Count; k++)
                                        {
                                            XElement itemElement = itemElements[k].FirstNode as XElement;
                                            DifferentialNormalTestLineElement tle = new DifferentialNormalTestLineElement(XRioData, HardwareData, GlobalSetting);
                                            tle.LoadXml(itemElement);
                                            ErrorWarnings.AddRange(tle.ErrorWarnings);
                                            // Every point on every folk of the line is updated and
                                            // styled with the same state mapping as shots. The
                                            // points get no rows of their own; only the line gets
                                            // one.
                                            foreach (TestFolkElement folk in tle.TestFolks)
                                            {
                                                foreach (BaseTestPointElement element in folk.TestPointElements)
                                                {
                                                    DifferentialNormalTestPointElement normal = element as DifferentialNormalTestPointElement;

                                                    UpdateTest(test, normal);
                                                    element.LineItem = new LineItem("", new double[] { element.Position.X }, new double[] { element.Position.Y }, Color.Gray, SymbolType.Diamond, 10);
                                                    switch (element.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            element.LineItem.Symbol.Type = SymbolType.Diamond;
                                                            element.LineItem.Color = System.Drawing.Color.Gray;
                                                            element.LineItem.Symbol.Border.Width = 2;
                                                            element.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            element.LineItem.Symbol.Type = SymbolType.TriangleDown;
                                                            element.LineItem.Color = System.Drawing.Color.Green;
                                                            element.LineItem.Symbol.Border.Width = 3;
                                                            element.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Failed:
                                                        case TestState.PositiveFaultDetected:
                                                        case TestState.NegativeFaultDetected:
                                                        case TestState.AInvalidFault:
                                                        case TestState.BInvalidFault:
                                                        case TestState.ABInvalidFault:
                                                        case TestState.NoneInvalidFault:
                                                            element.LineItem.Symbol.Type = SymbolType.Triangle;
                                                            element.LineItem.Color = System.Drawing.Color.Red;
                                                            element.LineItem.Symbol.Border.Width = 3;
                                                            element.LineItem.Symbol.Size = 8;
                                                            break;

                                                        case TestState.Out_Of_Range:
                                                            element.LineItem.Symbol.Type = SymbolType.Diamond;
                                                            element.LineItem.Color = System.Drawing.Color.Magenta;
                                                            element.LineItem.Symbol.Border.Width = 2;
                                                            element.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }
                                            }

                                            // One row per line, placed in the table chosen by the
                                            // line's FaultType.
                                            DataRow dr = DtblCheck[tle.FaultType].NewRow();
                                            // The line icon comes from a chain of tests. Passed,
                                            // Not_Tested and Out_Of_Range have their own icons,
                                            // and every other state shows the failed icon,
                                            // including states that the point switch does not
                                            // list.
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = tle.State == TestState.Passed ? Properties.Resources.passed :
                                                tle.State == TestState.Not_Tested ? Properties.Resources.notTested :
                                                tle.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.failed;

                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new QuareLia.Arithmetic.Content(tle.State.GetDescription(0), XRioData
                                                , true);
                                            // These cells are read from the line object, not from
                                            // any of its points.
                                            dr[CheckSearchStabilityTableColumnNames.colIdiff.ToString()] = tle.Idiff;
                                            dr[CheckSearchStabilityTableColumnNames.colIbias.ToString()] = tle.Ibias;
                                            dr[Medium.MutualCheckSearchTableColumns.colAngle.ToString()] = tle.Angle;
                                            dr[Medium.MutualCheckSearchTableColumns.colLength.ToString()] = tle.Length;
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tle.UserComment;
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tle;

                                            // The label of the line's own curve is set from
                                            // tle.ToString(), while the point curves keep the
                                            // empty label they were created with.
                                            tle.LineElement.LineItem.Label.Text = tle.ToString();
                                            DtblCheck[tle.FaultType].Rows.Add(dr);
                                        }
                                    }
                                }
                                break;
                            // Search section: it has the same layout and point handling as the
                            // check section, written with index loops, and adds a reach summary
                            // and an ignore flag to each row.
                            case "DTBLSearch":
                                for (int i = 0; i < DtblSearch.Count; i++)
                                {
                                    DtblSearch[i].Rows.Clear();
                                }
                                List<XElement> searchGroups = node.Elements().ToList();
                                for (int i = 0; i < searchGroups.Count(); i++)
                                {
                                    List<XElement> rowElements = searchGroups[i].Elements().ToList();
                                    for (int j = 0; j < rowElements.Count; j++)
                                    {
                                        List<XElement> itemElements = rowElements[j].Elements().ToList();
                                        for (int k = 0; k < itemElements.Count; k++)
                                        {
                                            XElement itemElement = itemElements[k].FirstNode as XElement;
                                            DifferentialNormalTestLineElement tle = new DifferentialNormalTestLineElement(XRioData, HardwareData, GlobalSetting);
                                            tle.LoadXml(itemElement);
                                            ErrorWarnings.AddRange(tle.ErrorWarnings);
                                            for (int l = 0; l < tle.TestFolks.Count; l++)
                                            {
                                                for (int m = 0; m < tle.TestFolks[l].TestPointElements.Count; m++)
                                                {
                                                    BaseTestPointElement element = tle.TestFolks[l].TestPointElements[m];
                                                    DifferentialNormalTestPointElement normal = element as DifferentialNormalTestPointElement;

                                                    UpdateTest(test, normal);
                                                    element.LineItem = new LineItem("", new double[] { element.Position.X }, new double[] { element.Position.Y }, Color.Gray, SymbolType.Diamond, 10);
                                                    switch (element.State)
                                                    {
                                                        case TestState.Not_Tested:
                                                            element.LineItem.Symbol.Type = SymbolType.Diamond;
                                                            element.LineItem.Color = System.Drawing.Color.Gray;
                                                            element.LineItem.Symbol.Border.Width = 2;
                                                            element.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Passed:
                                                            element.LineItem.Symbol.Type = SymbolType.TriangleDown;
                                                            element.LineItem.Color = System.Drawing.Color.Green;
                                                            element.LineItem.Symbol.Border.Width = 3;
                                                            element.LineItem.Symbol.Size = 10;
                                                            break;
                                                        case TestState.Failed:
                                                        case TestState.PositiveFaultDetected:
                                                        case TestState.NegativeFaultDetected:
                                                        case TestState.AInvalidFault:
                                                        case TestState.BInvalidFault:
                                                        case TestState.ABInvalidFault:
                                                        case TestState.NoneInvalidFault:
                                                            element.LineItem.Symbol.Type = SymbolType.Triangle;
                                                            element.LineItem.Color = System.Drawing.Color.Red;
                                                            element.LineItem.Symbol.Border.Width = 3;
                                                            element.LineItem.Symbol.Size = 8;
                                                            break;

                                                        case TestState.Out_Of_Range:
                                                            element.LineItem.Symbol.Type = SymbolType.Diamond;
                                                            element.LineItem.Color = System.Drawing.Color.Magenta;
                                                            element.LineItem.Symbol.Border.Width = 2;
                                                            element.LineItem.Symbol.Size = 10;
                                                            break;
                                                    }
                                                }
                                            }

                                            DataRow dr = DtblSearch[tle.FaultType].NewRow();
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = tle.State == TestState.Passed ? Properties.Resources.passed :
                                                tle.State == TestState.Not_Tested ? Properties.Resources.notTested :
                                                tle.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.failed;

                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new QuareLia.Arithmetic.Content(tle.State.GetDescription(0), XRioData
                                                , true);
                                            dr[CheckSearchStabilityTableColumnNames.colIdiff.ToString()] = tle.Idiff;
                                            dr[CheckSearchStabilityTableColumnNames.colIbias.ToString()] = tle.Ibias;
                                            dr[Medium.MutualCheckSearchTableColumns.colAngle.ToString()] = tle.Angle;
                                            dr[Medium.MutualCheckSearchTableColumns.colLength.ToString()] = tle.Length;
                                            // A reach summary is built only for lines that are not
                                            // Not_Tested and have no reach text yet. Text that is
                                            // already present is kept, and its read-only flag is
                                            // left as it was loaded.
                                            if (tle.State != TestState.Not_Tested && string.IsNullOrEmpty(tle.Reach.SText))
                                            {
                                                string text = "";
                                                // Each folk whose search passed adds its last point
                                                // as "(Id: x, Ib: y)", and the entries are joined by
                                                // ", ". For example, two passed folks ending at
                                                // Idiff 0.5, Ibias 1 and Idiff 0.8, Ibias 2 give
                                                // "(Id: 0.5, Ib: 1), (Id: 0.8, Ib: 2)". A passed
                                                // folk with no points throws at the Count - 1 index
                                                // and ends the load in the catch.
                                                for (int l = 0; l < tle.TestFolks.Count; l++)
                                                {
                                                    if (tle.TestFolks[l].SearchState == TestState.Passed)
                                                    {
                                                        var element = tle.TestFolks[l].TestPointElements[tle.TestFolks[l].TestPointElements.Count - 1] as DifferentialNormalTestPointElement;
                                                        text += (string.IsNullOrEmpty(text) ? "" : ", ") + $"(Id: {element.Idiff}, Ib: {element.Ibias})";
                                                    }
                                                }
                                                // If no folk passed, the text stays empty, but the
                                                // reach is still marked read-only.
                                                tle.Reach.SText = text;
                                                tle.Reach.ReadOnly = true;
                                            }
                                            dr[Medium.MutualCheckSearchTableColumns.colReach.ToString()] = tle.Reach;
                                            // In this method only the search rows carry the ignore
                                            // flag.
                                            dr[Medium.MutualCheckSearchTableColumns.colIgnore.ToString()] = tle.Ignore;
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tle.UserComment;
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tle;

                                            // As with check lines, the line curve is labelled only
                                            // after its row is complete.
                                            tle.LineElement.LineItem.Label.Text = tle.ToString();
                                            DtblSearch[tle.FaultType].Rows.Add(dr);
                                        }
                                    }
                                }
                                break;
                            // Stability section: the element name must be exactly DtblStability,
                            // cased differently from the other table sections. Items load as
                            // stability elements rather than as points or lines.
                            case "DtblStability":
                                for (int i = 0; i < DtblStability.Count; i++)
                                {
                                    DtblStability[i].Rows.Clear();
                                }
                                List<XElement> stabilityGroups = node.Elements().ToList();
                                for (int i = 0; i < stabilityGroups.Count(); i++)
                                {
                                    List<XElement> rowElements = stabilityGroups[i].Elements().ToList();
                                    for (int j = 0; j < rowElements.Count; j++)
                                    {
                                        List<XElement> itemElements = rowElements[j].Elements().ToList();
                                        for (int k = 0; k < itemElements.Count; k++)
                                        {
                                            XElement itemElement = itemElements[k].FirstNode as XElement;
                                            DifferentialNormalStability tpe = new DifferentialNormalStability(XRioData, HardwareData, GlobalSetting);
                                            tpe.LoadXml(itemElement);
                                            UpdateTest(test, tpe);
                                            ErrorWarnings.AddRange(tpe.ErrorWarnings);
                                            // A default gray diamond is created here, and
                                            // CorrectLineItem then adjusts it on the element
                                            // itself; no inline style switch is used for these
                                            // markers.
                                            tpe.LineItem = new LineItem("", new double[] { tpe.Position.X }, new double[] { tpe.Position.Y }, Color.Gray, SymbolType.Diamond, 10);
                                            tpe.CorrectLineItem();
                                            // As with shots, the row comes from and is added to
                                            // the FaultType table.
                                            DataRow dr = DtblStability[tpe.FaultType].NewRow();
                                            // This switch sets only the row icon. Compared with
                                            // shots, it also maps the per-phase and IEn
                                            // differential failures to the failed icon. A state
                                            // missing from the list leaves the icon cell at its
                                            // default.
                                            switch (tpe.State)
                                            {
                                                case TestState.Not_Tested:
                                                    dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.notTested;
                                                    break;
                                                case TestState.Passed:
                                                    dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.passed;
                                                    break;
                                                case TestState.Failed:
                                                case TestState.PositiveFaultDetected:
                                                case TestState.NegativeFaultDetected:
                                                case TestState.AInvalidFault:
                                                case TestState.BInvalidFault:
                                                case TestState.ABInvalidFault:
                                                case TestState.NoneInvalidFault:
                                                case TestState.DifferentialAPharsesFailed:
                                                case TestState.DifferentialBPharsesFailed:
                                                case TestState.DifferentialCPharsesFailed:
                                                case TestState.DifferentialIEnFailed:
                                                    dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.failed;
                                                    break;

                                                case TestState.Out_Of_Range:
                                                    dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = Properties.Resources.outOfRange;
                                                    break;
                                            }
                                            tpe.CorrectLineItem();
                                            // Unlike shots and lines, the assessment cell gets
                                            // plain text from the element's StateContent instead
                                            // of a new Content object.
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = tpe.StateContent.SText;
                                            // Each stability row holds the test current, the
                                            // actual time and the Ia1 to Ia3 and Ib1 to Ib3 values
                                            // of the element.
                                            dr[StabilityTableColumnNames.colITest.ToString()] = tpe.ITest;
                                            dr[StabilityTableColumnNames.colTact.ToString()] = tpe.OutputAct;
                                            dr[StabilityTableColumnNames.colIa1.ToString()] = tpe.Ia1;
                                            dr[StabilityTableColumnNames.colIa2.ToString()] = tpe.Ia2;
                                            dr[StabilityTableColumnNames.colIa3.ToString()] = tpe.Ia3;
                                            dr[StabilityTableColumnNames.colIb1.ToString()] = tpe.Ib1;
                                            dr[StabilityTableColumnNames.colIb2.ToString()] = tpe.Ib2;
                                            dr[StabilityTableColumnNames.colIb3.ToString()] = tpe.Ib3;
                                            // Here the Idiff and Ibias cells take the element's
                                            // IdiffMeasur and IbiasMesure properties, read through
                                            // the column names shared with check and search
                                            // tables.
                                            dr[CheckSearchStabilityTableColumnNames.colIdiff.ToString()] = tpe.IdiffMeasur;
                                            dr[CheckSearchStabilityTableColumnNames.colIbias.ToString()] = tpe.IbiasMesure;

                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = tpe.UserComment;
                                            dr[Medium.MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = tpe;

                                            DtblStability[tpe.FaultType].Rows.Add(dr);
                                        }
                                    }
                                }
                                break;
                            // An unknown section is reported with its path and skipped, and the
                            // loop carries on with the next sibling, so one unknown section does
                            // not stop the rest from loading.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", typeName, node.Name.LocalName, node.GetPath(), ErrorWarningTypes.Error));
                                break;
                        }

                        node = node.NextNode as XElement;
                    }
                    // Runs once, after every section has been read, so it works on the final rows
                    // and settings. It does not run when an exception has jumped to the catch.
                    UpdateLinks();
                    // The clone is needed only while elements are updated, so it is released here.
                    test.Dispose();
                }
                else
                {
                    // A root with any other name loads nothing and leaves all tables and settings
                    // as they were.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", typeName, xElement?.Name.LocalName ?? "", xElement?.GetPath() ?? "", ErrorWarningTypes.Error));
                }
            }
            catch
            {
                // The exception is swallowed. The warning names the root element, not the section
                // or item that failed, and the null-conditional access keeps this line from
                // throwing again when xElement is null.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", typeName, xElement?.Name.LocalName ?? "", xElement?.GetPath() ?? "", ErrorWarningTypes.Error));
            }
        }
        #endregion
        #endregion
    }
}
