/*
 * Builds search test lines from existing line elements, assigns output times to test points by
 * zone, releases the harmonic-specific members on disposal and writes the controller state to XML.
 * AddSearchTest copies a line element's geometry and harmonic settings into a new Search element
 * and calculates it with CalcSearchLineValues. It then mirrors the element's values into a new row
 * of the search table for its fault type and adds its curve to the characteristic view. GetXml
 * calls members that Dispose sets to null, so it can only run before disposal.
 */
using System;
using System.Data;
using System.Xml.Linq;

using LorroVan.Medium;
using LorroVan.Properties;


using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;

using ZedGraph;

namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController
    {

        public override void AddSearchTest(_Test test, BaseTestLineElement tle, int faultType)
        {
            // The as-cast yields null for any other element type, and the next line reads dhtle
            // without a check, so callers must pass a DifferentialHarmonicTestLineElement.
            DifferentialHarmonicTestLineElement dhtle = tle as DifferentialHarmonicTestLineElement;

            // The new element takes the source's start point, angle, length and ignore flag, but
            // uses the caller's fault type and the Search test type.
            DifferentialHarmonicTestLineElement searchTle = new DifferentialHarmonicTestLineElement(XRioData, HardwareData, GlobalSetting, dhtle.LineElement.StartPoint, dhtle.LineElement.Angle, dhtle.LineElement.Length, dhtle.Ignore.Value, faultType, TestTypes.Search);

            // Whatever the constructor placed in these properties is disposed before it is
            // replaced by the clone of the source's value.
            searchTle.IxfIdiffAngle?.Dispose();
            searchTle.IxfIdiffAngle = dhtle.IxfIdiffAngle.Clone();

            searchTle.IxfIdiffPercent?.Dispose();
            searchTle.IxfIdiffPercent = dhtle.IxfIdiffPercent.Clone();

            // Search lines are drawn as gray size-2 circles whose size does not follow the graph
            // scale.
            searchTle.LineElement.LineItem.Color = System.Drawing.Color.Gray;
            searchTle.LineElement.LineItem.Symbol.Type = SymbolType.Circle;
            searchTle.LineElement.LineItem.Symbol.Size = 2f;
            searchTle.LineElement.LineItem.Symbol.DoChangeSizeScale = false;

            // The calculation must come before the row is filled, because the row reads State and
            // the computed values from the element.
            CalcSearchLineValues(test, searchTle);

            // faultType selects the search table, so the row goes to the table that matches the
            // element's fault type.
            DataRow dRow = DtblSearch[faultType].NewRow();

            // A line whose calculation ended in Out_Of_Range shows the out-of-range image; every
            // other state starts as not tested.
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = searchTle.State == TestState.Out_Of_Range ? Resources.outOfRange : Resources.notTested;
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = new QuareLia.Arithmetic.Content(searchTle.State.GetDescription(), XRioData, true);
            dRow[CheckSearchTableColumnNames.colIdiff.ToString()] = searchTle.Idiff;
            dRow[CheckSearchTableColumnNames.colIxfIdiff.ToString()] = searchTle.IxfIdiff;
            dRow[CheckSearchTableColumnNames.colIxfIdiffPercent.ToString()] = searchTle.IxfIdiffPercent;
            dRow[CheckSearchTableColumnNames.colIxfIdiffAngle.ToString()] = searchTle.IxfIdiffAngle;
            dRow[MutualCheckSearchTableColumns.colAngle.ToString()] = searchTle.Angle;
            dRow[MutualCheckSearchTableColumns.colLength.ToString()] = searchTle.Length;
            dRow[MutualCheckSearchTableColumns.colReach.ToString()] = searchTle.Reach;
            dRow[MutualCheckSearchTableColumns.colIgnore.ToString()] = searchTle.Ignore;
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = searchTle.UserComment;
            // The row holds the element itself; GetXml names this object column when it writes the
            // tables.
            dRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = searchTle;

            CharacteristicViewCurveListAddAndAntiAlias(searchTle.LineElement.LineItem);
            // The label is set only after the curve has been added to the view.
            searchTle.LineElement.LineItem.Label.Text = searchTle.ToString();

            DtblSearch[faultType].Rows.Add(dRow);
        }
        /// <summary>
        /// ZoneIndex 1 takes the GG minimum, maximum and nominal times, 0 takes the G times, and -1
        /// sets all three to 1E16. Any other index leaves the point's times unchanged.
        /// </summary>
        public override void SetPointTimesByZoneIndex(BaseTestPointElement tpe)
        {
            if (tpe.ZoneIndex == 1)
            {
                tpe.OutputMinDouble = RioData.Differential.TMinGG;
                tpe.OutputMaxDouble = RioData.Differential.TMaxGG;
                tpe.OutputNomDouble = RioData.Differential.DiffBias.Diff.TDiffGG;
            }
            else if (tpe.ZoneIndex == 0)
            {
                tpe.OutputMinDouble = RioData.Differential.TMinG;
                tpe.OutputMaxDouble = RioData.Differential.TMaxG;
                tpe.OutputNomDouble = RioData.Differential.DiffBias.Diff.TDiffG;
            }
            else if (tpe.ZoneIndex == -1)
            {
                tpe.OutputMinDouble = 1E16;
                tpe.OutputMaxDouble = 1E16;
                tpe.OutputNomDouble = 1E16;
            }
        }

        public override void Dispose()
        {
            // The empty catch swallows any exception, including one from base.Dispose, so Dispose
            // never throws.
            try
            {
                // Each member is set to null after release, so a second Dispose call skips it
                // through the null-conditional operator.
                HarmonicOrders?.Clear();
                HarmonicOrders = null;

                MagneticCursor?.Dispose();
                MagneticCursor = null;

                MagneticCheckLine?.Dispose();
                MagneticCheckLine = null;

                MagneticSearchLine?.Dispose();
                MagneticSearchLine = null;

                MagneticTempLine?.Dispose();
                MagneticTempLine = null;

                CoeficientForSinglePhaseFactor?.Dispose();
                CoeficientForSinglePhaseFactor = null;

                CoeficientForThirdPhaseFactor?.Dispose();
                CoeficientForThirdPhaseFactor = null;

                // The base controller is disposed only after the derived members are released.
                base.Dispose();
            }
            catch { }
        }

        public override XElement GetXml(bool forReport = false)
        {
            XElement xEl = new XElement(XName.Get("AMProDifferentialHarmonicController"));

            // The base controller's XML is nested as a child element. The magnetic lines, the
            // three tables and the two coefficients follow it in a fixed order.
            xEl.Add(base.GetXml());

            xEl.Add(new XElement(XName.Get("MagneticCursor"), MagneticCursor.GetXml()));
            xEl.Add(new XElement(XName.Get("MagneticCheckLine"), MagneticCheckLine.GetXml()));
            xEl.Add(new XElement(XName.Get("MagneticSearchLine"), MagneticSearchLine.GetXml()));

            // Each table is written under its own element name, with the colObject column passed
            // as the column that holds the row's element.
            xEl.Add(QuareLia.Utilities.GetXml(DtblShot, "DTBLShot", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            xEl.Add(QuareLia.Utilities.GetXml(DtblCheck, "DTBLCheck", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
            xEl.Add(QuareLia.Utilities.GetXml(DtblSearch, "DTBLSearch", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));

            xEl.Add(new XElement(XName.Get("CoeficientForSinglePhaseFactor"), CoeficientForSinglePhaseFactor.GetXml()));
            xEl.Add(new XElement(XName.Get("CoeficientForThirdPhaseFactor"), CoeficientForThirdPhaseFactor.GetXml()));

            return xEl;
        }
    }
}
