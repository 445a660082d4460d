/*
 * Manages stability test points for normal differential protection. It also reshapes the chart
 * marker, gathers search results, releases chart objects and exports everything to XML. A new
 * stability point is calculated and added as a row to the stability table for its fault type. The
 * row keeps the point object itself, so a later edit to the assessment can be written back to that
 * same object. The cursor, the MagneticStability marker and the per-fault-type tables
 * (DtblStability, DtblSearch and others) are shared by these methods.
 */
using LorroVan.Medium;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using ZedGraph;

namespace LorroVan.AMProDifferential.Normal
{
   public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
   {
      public override void InsertStabilityTest(_Test test, BaseTestPointElement tpe, int faultType, int index)
      {
         // The point is placed at the element's position for the given fault type and marked as a
         // Stability test.
         var testPoint = new DifferentialNormalStability(XRioData, HardwareData, GlobalSetting, tpe.Position, faultType, TestTypes.Stability);
         // This must run before the row is filled, because every column below reads values that
         // this calculation sets on testPoint.
         CalcStabilityPointValues(test, testPoint);
         var dataRow = DtblStability[faultType].NewRow();
         // A new row shows the not-tested image only when the point is not tested yet. Any
         // other starting state shows the out-of-range image until the row is assessed.
         dataRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = testPoint.State == TestState.Not_Tested ? Properties.Resources.notTested : Properties.Resources.outOfRange;
         dataRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()] = testPoint.StateContent;
         dataRow[StabilityTableColumnNames.colITest.ToString()] = testPoint.ITest;
         dataRow[StabilityTableColumnNames.colTact.ToString()] = testPoint.OutputAct;
         dataRow[StabilityTableColumnNames.colIa1.ToString()] = testPoint.Ia1;
         dataRow[StabilityTableColumnNames.colIa2.ToString()] = testPoint.Ia2;
         dataRow[StabilityTableColumnNames.colIa3.ToString()] = testPoint.Ia3;
         dataRow[StabilityTableColumnNames.colIb1.ToString()] = testPoint.Ib1;
         dataRow[StabilityTableColumnNames.colIb2.ToString()] = testPoint.Ib2;
         dataRow[StabilityTableColumnNames.colIb3.ToString()] = testPoint.Ib3;
         dataRow[ShotTableColumnNames.colIdiff.ToString()] = testPoint.IdiffMeasur;
         dataRow[ShotTableColumnNames.colIbias.ToString()] = testPoint.IbiasMesure;
         dataRow[MutualShotCheckSearchPDStabilityTableColumns.colUserComment.ToString()] = testPoint.UserComment;
         // The point object itself goes into the row. SaveStabilityPrimitives reads it back from
         // here to change its State, and GetXml passes this same column name when exporting the
         // tables.
         dataRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] = testPoint;
         // The row goes into the table for this fault type at the given position, not at the end.
         DtblStability[faultType].Rows.InsertAt(dataRow, index);
      }

      public override void SetStabilityExtraData(BaseStability bds)
      {
         // The cast expects a DifferentialNormalStability. Its measured Idiff and Ibias are copied
         // to the cursor below.
         var result = bds as DifferentialNormalStability;
         MagneticStability.SetFrom(result);
         // The cursor takes the point's X (bias) position, with Y set to zero.
         MagneticCursor.Position = new PointPair(bds.Position.X, 0);
         MagneticCursor.OutputNom.ReadOnlyColor = result.OutputNom.ReadOnlyColor;
         MagneticCursor.Idiff.Value = result.IdiffMeasur.Value;
         MagneticCursor.Ibias.Value = result.IbiasMesure.Value;
      }

      protected override void SaveStabilityPrimitives(int colIndex)
      {
         // Only an edit to column 1, the assessment column, is written back. Edits to other
         // columns change nothing here.
         if (colIndex == 1)
         {
            // The row comes from the table of the current FaultType at the selected index, so the
            // selection must point at an existing row.
            var dataRow = DtblStability[FaultType].Rows[StabilitySelectedIndex];
            // The assessment text is turned back into a TestState. Text that is the description of a
            // TestState goes through GetValue, and any other text must parse as a TestState
            // name.
            var bds = dataRow[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalStability;

            // ReSharper disable once SimplifyConditionalTernaryExpression
            bds.State = dataRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()].ToString().IsTypeOf<TestState>()
                ? dataRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()].ToString().GetValue<TestState>()
                : (TestState)Enum.Parse(typeof(TestState), dataRow[MutualShotCheckSearchPDStabilityTableColumns.colAssessment.ToString()].ToString());

            // The image follows the state: Not_Tested shows not-tested, Passed shows passed,
            // Out_Of_Range shows out-of-range, and every other state shows failed.
            dataRow[MutualShotCheckSearchPDStabilityTableColumns.colImage.ToString()] = bds.State == TestState.Not_Tested ? Properties.Resources.notTested : bds.State == TestState.Passed ? Properties.Resources.passed : bds.State == TestState.Out_Of_Range ? Properties.Resources.outOfRange : Properties.Resources.failed;
         }
      }

      public override void RefreshStabilityDTBL()
      {
         // Delegates to RefreshDTBLStability.
         RefreshDTBLStability();
      }

      /// <summary>
      /// Gives the selected-row look: a size-16 circle with a 2-pixel blue border. It is used only
      /// while the cursor is on a Stability test, and other test types leave the marker unchanged.
      /// </summary>
      public override void CalculateMagneticStabilityShape_TableSelect()
      {
         if (MagneticCursor.TestType == TestTypes.Stability)
         {
            MagneticStability.LineItem.Symbol.Type = SymbolType.Circle;
            MagneticStability.LineItem.Symbol.Size = 16;
            MagneticStability.LineItem.Symbol.Border.Width = 2;
            MagneticStability.LineItem.Symbol.Border.Color = Color.Blue;
         }
      }

      public override void CalculateMagneticStabilityShape_Normal()
      {
         if (MagneticCursor.TestType == TestTypes.Stability)
         {
            // With no error in either TestNear or FinalTestInfo, the marker is a thin magenta plus
            // and the state is Not_Tested. If either has an error, the marker is a circle with a
            // 3-pixel border and the state is Out_Of_Range.
            if (!TestNear.HaveError && !FinalTestInfo.HaveError)
            {
               MagneticStability.LineItem.Symbol.Type = SymbolType.Plus;
               MagneticStability.LineItem.Symbol.Size = 12;
               MagneticStability.LineItem.Symbol.Border.Width = 1;
               MagneticStability.LineItem.Symbol.Border.Color = Color.Magenta;
               TestNear.State = TestState.Not_Tested;
            }
            else
            {
               MagneticStability.LineItem.Symbol.Type = SymbolType.Circle;
               MagneticStability.LineItem.Symbol.Size = 12;
               MagneticStability.LineItem.Symbol.Border.Width = 3;
               MagneticStability.LineItem.Symbol.Border.Color = Color.Magenta;
               TestNear.State = TestState.Out_Of_Range;
            }
         }
      }

      /// <summary>
      /// Rebuilds SearchResultPoints from scratch before the base class clears results. Only points
      /// drawn with a Star symbol are kept. For example, two search rows whose folks hold one star
      /// point each add two PointPairs.
      /// </summary>
      protected override bool RoomClearResults()
      {
         XRioData.XRio.Rio.Differential.SearchResultPoints.Clear();
         // The check guards against a missing or empty array of search tables. Fault-type tables
         // with no rows are skipped.
         if (DtblSearch != null && DtblSearch.Count() > 0)
         {
            for (int ft = 0; ft < DtblSearch.Count(); ft++)
            {
               if (DtblSearch[ft].Rows.Count > 0)
               {
                  for (int i = 0; i < DtblSearch[ft].Rows.Count; i++)
                  {
                     // Each search row's object column is expected to hold a BaseTestLineElement,
                     // whose folks are walked point by point.
                     var searchLine = DtblSearch[ft].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as BaseTestLineElement;
                     for (int tf = 0; tf < searchLine.TestFolks.Count; tf++)
                     {
                        for (int j = 0; j < searchLine.TestFolks[tf].TestPointElements.Count; j++)
                        {
                           var testPoint = searchLine.TestFolks[tf].TestPointElements[j];
                           if (testPoint.LineItem.Symbol.Type == SymbolType.Star)
                           {
                              // Only the first point of the star's LineItem is copied, as a new
                              // PointPair.
                              XRioData.XRio.Rio.Differential.SearchResultPoints.Add(new PointPair(testPoint.LineItem.Points[0].X, testPoint.LineItem.Points[0].Y));
                           }
                        }
                     }
                  }
               }
            }
         }

         return base.RoomClearResults();
      }

      /// <summary>
      /// Compares the last point of the folk with the folk's nominal position. Measured Idiff is
      /// checked against nominal Y into DevImaginary, and Ibias against nominal X into DevReal. The
      /// distance from the origin is checked against the nominal complex magnitude into
      /// DevMagnitude. For example, Ibias 3 and Idiff 4 give a measured magnitude of 5.
      /// </summary>
      protected override void CalcSearchFolkDev(TestFolkElement tfe)
      {
         // Any exception is swallowed. An empty folk (Last throws) or a last point of another type
         // ends the method early, and the deviations not yet calculated are left as they were.
         try
         {
            CalculateDev((tfe.TestPointElements.Last() as DifferentialNormalTestPointElement).Idiff.Value, tfe.NominalPosition.Y, tfe.DevImaginary);
            CalculateDev((tfe.TestPointElements.Last() as DifferentialNormalTestPointElement).Ibias.Value, tfe.NominalPosition.X, tfe.DevReal);
            CalculateDev(Math.Sqrt((tfe.TestPointElements.Last() as DifferentialNormalTestPointElement).Ibias.Value * (tfe.TestPointElements.Last() as DifferentialNormalTestPointElement).Ibias.Value + (tfe.TestPointElements.Last() as DifferentialNormalTestPointElement).Idiff.Value * (tfe.TestPointElements.Last() as DifferentialNormalTestPointElement).Idiff.Value), ((Complex)tfe.NominalPosition).Magnitude, tfe.DevMagnitude);
         }
         catch
         {
         }
      }

      /// <summary>
      /// Each chart object is disposed and then set to null, so a second call skips it.
      /// base.Dispose runs last. An exception part-way through silently skips the remaining steps,
      /// including the base call.
      /// </summary>
      public override void Dispose()
      {
         try
         {
            MagneticCursor?.Dispose();
            MagneticCursor = null;
            MagneticCheckLine?.Dispose();
            MagneticCheckLine = null;
            MagneticSearchLine?.Dispose();
            MagneticSearchLine = null;
            MagneticTempLine?.Dispose();
            MagneticTempLine = null;
            ITest?.Dispose();
            ITest = null;
            base.Dispose();
         }
         catch
         {
         }
      }

      /// <summary>
      /// Writes the base controller XML first, then the cursor, lines, ITest and stability marker.
      /// The shot, check, search and stability tables come last, each exported with the object
      /// column name passed in.
      /// </summary>
      public override XElement GetXml(bool forReport = false)
      {
         var xml = new XElement(XName.Get("DorvaVioDifferentialNormalController"));
         xml.Add(base.GetXml());
         xml.Add(new XElement(XName.Get("MagneticCursor"), MagneticCursor.GetXml()));
         xml.Add(new XElement(XName.Get("MagneticCheckLine"), MagneticCheckLine.GetXml()));
         xml.Add(new XElement(XName.Get("MagneticSearchLine"), MagneticSearchLine.GetXml()));
         xml.Add(new XElement(XName.Get("ITest"), ITest.GetXml()));
         xml.Add(new XElement(XName.Get("MagneticStability"), MagneticStability.GetXml()));
         xml.Add(Utilities.GetXml(DtblShot, "DTBLShot", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
         xml.Add(Utilities.GetXml(DtblCheck, "DTBLCheck", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
         xml.Add(Utilities.GetXml(DtblSearch, "DTBLSearch", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
         xml.Add(Utilities.GetXml(DtblStability, "DtblStability", MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()));
         return xml;
      }
   }
}
