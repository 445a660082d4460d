/*
 * Fills calibration grids of Content cells with default presets, for a binary-input grid and an
 * analog-input grid. Both grids are flat lists read as row-major tables, so a cell sits at
 * rowIndex * columnCount + column. Each row's default is picked from Constants by row index,
 * ADVersion and NewOldTypeForCalibration, then applied through the Utilities calibration helpers.
 * InitialCalibrationAnalogInput builds the analog list, fills its defaults and only then wraps the
 * same Content objects in DtblCalibrationAnalogInput. Because the table holds those objects, a
 * later per-row reset changes the shown cells without rebuilding the table.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LorroVan.Master;
using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        #region Calibration In Setting

        /// <summary>
        /// Resets one row of CalibrationBinaryInputList to its defaults, for rows 0 to 10; any
        /// other index falls through every branch and changes nothing. In each row every column
        /// except the last gets the same kind of preset and is marked read-only. The last column
        /// gets a separate preset and is left without a ReadOnly assignment here.
        /// </summary>
        public void SetDefaultCalibrationBinaryInputValuesByRowIndex(int rowIndex)
        {
            // Declared once and reused for each cell the chosen branch touches.
            Content co = null;
            // The rows come in pairs that share presets and differ only in the final boolean
            // passed to the helper: 0/1, 2/3, 5/6 and 8/9. Rows 4, 7 and 10 are the AC rows.
            if (rowIndex == 0)
            {
                // Runs to columnCount - 1, so the last column is left for the separate assignment
                // after the loop.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    // Row-major index: with a column count of 4, row 0 covers indices 0 to 3 and
                    // row 1 starts at 4.
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    // ADVersion 1 selects the _Old preset; any other value, including 0, selects
                    // the _New one.
                    if (ADVersion == 1)
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_DryY1_Spi_Old, NewOldTypeForCalibration, false);
                    else
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_DryY1_Spi_New, NewOldTypeForCalibration, false);
                    // Setting ReadOnly after the helper call leaves these cells fixed once their
                    // defaults are in place.
                    co.ReadOnly = true;
                }

                // Last column of the row, at rowIndex * columnCount + columnCount - 1; with a
                // column count of 4 and row 0 this is index 3.
                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                // Row 0's last cell gets the shared Calibration_Zero preset and not a row-specific
                // value.
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.Calibration_Zero, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 1)
            {
                // Same as row 0, but the helper gets true as its final flag.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    // For ADVersion 1 this row reuses row 0's DryY1 _Old preset; other versions
                    // use the DryY2 _New preset.
                    if (ADVersion == 1)
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_DryY1_Spi_Old, NewOldTypeForCalibration, true);
                    else
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_DryY2_Spi_New, NewOldTypeForCalibration, true);
                    co.ReadOnly = true;
                }

                // Unlike row 0, the last cell of row 1 gets a specific DryY2 DC preset rather than
                // zero.
                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_DryY2_DCValue, NewOldTypeForCalibration, true);
            }
            else if (rowIndex == 2)
            {
                // Row 2 shares its Wet188 presets with row 3, passing false where row 3 passes
                // true.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    if (ADVersion == 1)
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet188_Spi_Old, NewOldTypeForCalibration, false);
                    else
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet188_Spi_New, NewOldTypeForCalibration, false);
                    co.ReadOnly = true;
                }

                // The Wet188 DC preset for the last cell does not depend on ADVersion.
                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet188_DCValue, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 3)
            {
                // Mirror of row 2 with the final helper flag set to true.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    if (ADVersion == 1)
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet188_Spi_Old, NewOldTypeForCalibration, true);
                    else
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet188_Spi_New, NewOldTypeForCalibration, true);
                    co.ReadOnly = true;
                }

                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet188_DCValue, NewOldTypeForCalibration, true);
            }
            else if (rowIndex == 4)
            {
                // AC row for Wet188. Instead of one preset per ADVersion, each column i takes its
                // own entry from the Wet188_Spi array, so that array needs at least columnCount -
                // 1 entries.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    // The AC flag is true only in WetCalibration mode. It is set before the helper
                    // calls, so they receive a cell that already carries it.
                    co.IsACBinaryInputCalibration = NewOldTypeForCalibration == CalibrationMode.WetCalibration ? true : false;
                    // Four digits are set for the AC cells only; the DC rows leave DigitNumber as
                    // it was.
                    co.DigitNumber = 4;
                    // The preset is indexed by column, so column 0 takes Wet188_Spi[0], column 1
                    // takes Wet188_Spi[1], and so on.
                    Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet188_Spi[i], NewOldTypeForCalibration, false);
                    // A second helper call applies the AC tolerance preset together with
                    // ToleranceForPhase to the same cell.
                    Utilities.SetValueMinMaxOfContentMin1Max1Min2Max2ForCalibration(co, Constants.CalibrationBinaryInput_Wet188_ACValue_Spi_Tol, Constants.ToleranceForPhase);
                    co.ReadOnly = true;
                }

                // The AC last cell takes a single Wet188 AC value preset, whatever the ADVersion.
                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet188_ACValue, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 5)
            {
                // Row 5 has the same shape as row 2 but uses Wet30 presets.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    if (ADVersion == 1)
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet30_Spi_Old, NewOldTypeForCalibration, false);
                    else
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet30_Spi_New, NewOldTypeForCalibration, false);
                    co.ReadOnly = true;
                }

                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet30_DCValue, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 6)
            {
                // Mirror of row 5 with the final helper flag set to true.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    if (ADVersion == 1)
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet30_Spi_Old, NewOldTypeForCalibration, true);
                    else
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet30_Spi_New, NewOldTypeForCalibration, true);
                    co.ReadOnly = true;
                }

                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet30_DCValue, NewOldTypeForCalibration, true);
            }
            else if (rowIndex == 7)
            {
                // Wet30 AC row, built like row 4: per-column Wet30_Spi entries plus the Wet30 AC
                // tolerance.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    co.IsACBinaryInputCalibration = NewOldTypeForCalibration == CalibrationMode.WetCalibration ? true : false;
                    co.DigitNumber = 4;
                    Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet30_Spi[i], NewOldTypeForCalibration, false);
                    Utilities.SetValueMinMaxOfContentMin1Max1Min2Max2ForCalibration(co, Constants.CalibrationBinaryInput_Wet30_ACValue_Spi_Tol, Constants.ToleranceForPhase);
                    co.ReadOnly = true;
                }

                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet30_ACValue, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 8)
            {
                // Wet45 DC row. Unlike the Wet188 and Wet30 rows, its last cell also depends on
                // ADVersion.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    if (ADVersion == 1)
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_Spi_Old, NewOldTypeForCalibration, false);
                    else
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_Spi_New, NewOldTypeForCalibration, false);
                    co.ReadOnly = true;
                }

                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                // ADVersion 1 selects the _Old DC preset for the last cell; any other value
                // selects _New.
                if (ADVersion == 1)
                    Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_DCValue_Old, NewOldTypeForCalibration, false);
                else
                    Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_DCValue_New, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 9)
            {
                // Mirror of row 8 with the final helper flag set to true in both the loop and the
                // last cell.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];

                    if (ADVersion == 1)
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_Spi_Old, NewOldTypeForCalibration, true);
                    else
                        Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_Spi_New, NewOldTypeForCalibration, true);
                    co.ReadOnly = true;
                }

                // Same ADVersion switch as row 8's last cell, passing true.
                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                if (ADVersion == 1)
                    Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_DCValue_Old, NewOldTypeForCalibration, true);
                else
                    Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_DCValue_New, NewOldTypeForCalibration, true);
            }
            else if (rowIndex == 10)
            {
                // Wet45 AC row, built like rows 4 and 7 with the Wet45 per-column presets and
                // tolerance.
                for (int i = 0; i < Constants.CountCalibrationBinaryInputColumns - 1; i++)
                {
                    co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + i];
                    co.IsACBinaryInputCalibration = NewOldTypeForCalibration == CalibrationMode.WetCalibration ? true : false;
                    co.DigitNumber = 4;
                    Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_Spi[i], NewOldTypeForCalibration, false);
                    Utilities.SetValueMinMaxOfContentMin1Max1Min2Max2ForCalibration(co, Constants.CalibrationBinaryInput_Wet45_ACValue_Spi_Tol, Constants.ToleranceForPhase);
                    co.ReadOnly = true;
                }

                // The AC last cell takes the single Wet45 AC value preset.
                co = CalibrationBinaryInputList[rowIndex * Constants.CountCalibrationBinaryInputColumns + Constants.CountCalibrationBinaryInputColumns - 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationBinaryInput_Wet45_ACValue, NewOldTypeForCalibration, false);
            }
        }

        /// <summary>
        /// Builds CalibrationAnalogInputList and DtblCalibrationAnalogInput from scratch. The list
        /// must be filled and given defaults before the table is built, because the table rows take
        /// their cells from it by position.
        /// </summary>
        private void InitialCalibrationAnalogInput()
        {
            // A fresh list replaces any earlier one, so a table built before this call keeps
            // pointing at the old Content objects.
            CalibrationAnalogInputList = new List<Content>();
            for (int i = 0; i < Constants.CountCalibrationAnalogInputColumns * Constants.CountCalibrationAnalogInputRows; i++)
            {
                // The format depends on the flat index: even indices are SPI, and odd ones are
                // Current below columnCount * CountCalibrationAnalogInputRowsOnlyCurrent and
                // VoltageForCal from there on. With a column count of 2 and 3 current-only rows,
                // index 5 (row 2, column 1) is Current and index 7 (row 3, column 1) is
                // VoltageForCal. The even/odd test lines up with columns only when the column
                // count is even.
                CalibrationAnalogInputList.Add(new Content(GlobalSetting, (i % 2 == 0 ? FormatTypes.SPI : (i < Constants.CountCalibrationAnalogInputColumns * Constants.CountCalibrationAnalogInputRowsOnlyCurrent ? FormatTypes.Current : FormatTypes.VoltageForCal)), XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na", "", false));
            }

            // Applies every row's default to the new cells before they are placed in the table.
            SetDefaultCalibrationAnalogInputValues();

            // The table has one more column than the list, to hold the row label in column 0.
            DtblCalibrationAnalogInput = new DataTable();
            for (int i = 0; i < Constants.CountCalibrationAnalogInputColumns + 1; i++)
            {
                // Column names come from casting the index to the enum. An index with no enum
                // member turns into its number as a string, and a duplicate name makes Columns.Add
                // throw.
                DtblCalibrationAnalogInput.Columns.Add(((DtblCalibrationVoltageCurrentColumnNames)i).ToString(), typeof(Content));
            }
            // One table row per calibration row, in list order.
            for (int i = 0; i < Constants.CountCalibrationAnalogInputRows; i++)
            {
                // Each row is a label Content made from the row-name enum's description, followed
                // by that row's slice of the list taken with GetRange. The resulting Content[]
                // binds to Rows.Add's params object[], so each element becomes its own cell. The
                // cells are the same objects as in the list, so later default resets show up in
                // the table.
                DtblCalibrationAnalogInput.Rows.Add(new List<Content> { new Content(((DtblCalibrationAnalogInputRowNames)i).GetDescription(), XRioData, true) }.Concat<Content>(CalibrationAnalogInputList.GetRange(i * Constants.CountCalibrationAnalogInputColumns, Constants.CountCalibrationAnalogInputColumns)).ToArray<Content>());
            }
        }

        /// <summary>
        /// Resets every analog row in order by delegating to the per-row method, so both routes
        /// apply the same defaults.
        /// </summary>
        public void SetDefaultCalibrationAnalogInputValues()
        {
            for (int j = 0; j < Constants.CountCalibrationAnalogInputRows; j++)
            {
                SetDefaultCalibrationAnalogInputValuesByRowIndex(j);
            }
        }

        /// <summary>
        /// Resets columns 0 and 1 of one analog row; any other columns are left alone. Rows 0 to 2
        /// and 24 to 26 get specific Bin9 and Bin10 presets, and every other row, including an
        /// index past the end, goes to the zero branch. An index outside the list makes the List
        /// indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public void SetDefaultCalibrationAnalogInputValuesByRowIndex(int rowIndex)
        {
            if (rowIndex == 0)
            {
                // Column 0 is the SPI cell of the row; the 0 * columnCount term keeps the same
                // row-major form used elsewhere.
                Content co = CalibrationAnalogInputList[0 * Constants.CountCalibrationAnalogInputColumns + 0];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin9PlusG1_Spi, NewOldTypeForCalibration, false);
                // Only the column 0 cell is marked read-only; column 1 gets no ReadOnly assignment
                // here.
                co.ReadOnly = true;

                // Column 1 holds the value for the row; here it is the Bin9 plus value preset.
                co = CalibrationAnalogInputList[0 * Constants.CountCalibrationAnalogInputColumns + 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin9PlusG1_Value, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 1)
            {
                Content co = CalibrationAnalogInputList[1 * Constants.CountCalibrationAnalogInputColumns + 0];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin9MinusG1_Spi, NewOldTypeForCalibration, false);
                co.ReadOnly = true;

                co = CalibrationAnalogInputList[1 * Constants.CountCalibrationAnalogInputColumns + 1];
                // The Bin9 minus row uses Calibration_Zero for its value instead of a dedicated
                // preset.
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.Calibration_Zero, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 2)
            {
                // Bin9 AC row: like the AC binary rows, it sets the wet-mode AC flag and four
                // digits before the preset and tolerance helpers run.
                Content co = CalibrationAnalogInputList[2 * Constants.CountCalibrationAnalogInputColumns + 0];
                co.IsACBinaryInputCalibration = NewOldTypeForCalibration == CalibrationMode.WetCalibration ? true : false;
                co.DigitNumber = 4;
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin9ACG1_Spi, NewOldTypeForCalibration, false);
                // The tolerance comes from the binary-input Bin9 AC constant, paired with
                // ToleranceForPhase.
                Utilities.SetValueMinMaxOfContentMin1Max1Min2Max2ForCalibration(co, Constants.CalibrationBinaryInput_Bin9_ACValue_Tolerance, Constants.ToleranceForPhase);
                co.ReadOnly = true;

                co = CalibrationAnalogInputList[2 * Constants.CountCalibrationAnalogInputColumns + 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin9ACG1_Value, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 24)
            {
                // Row 24 starts the Bin10 group, which mirrors rows 0 to 2 with Bin10 constants.
                Content co = CalibrationAnalogInputList[24 * Constants.CountCalibrationAnalogInputColumns + 0];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin10PlusG1_Spi, NewOldTypeForCalibration, false);
                co.ReadOnly = true;

                co = CalibrationAnalogInputList[24 * Constants.CountCalibrationAnalogInputColumns + 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin10PlusG1_Value, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 25)
            {
                // Bin10 minus row, which also uses zero for its value, like row 1.
                Content co = CalibrationAnalogInputList[25 * Constants.CountCalibrationAnalogInputColumns + 0];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin10MinusG1_Spi, NewOldTypeForCalibration, false);
                co.ReadOnly = true;

                co = CalibrationAnalogInputList[25 * Constants.CountCalibrationAnalogInputColumns + 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.Calibration_Zero, NewOldTypeForCalibration, false);
            }
            else if (rowIndex == 26)
            {
                // Bin10 AC row, built like row 2 with the Bin10 SPI, tolerance and value
                // constants.
                Content co = CalibrationAnalogInputList[26 * Constants.CountCalibrationAnalogInputColumns + 0];
                co.IsACBinaryInputCalibration = NewOldTypeForCalibration == CalibrationMode.WetCalibration ? true : false;
                co.DigitNumber = 4;
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin10ACG1_Spi, NewOldTypeForCalibration, false);
                Utilities.SetValueMinMaxOfContentMin1Max1Min2Max2ForCalibration(co, Constants.CalibrationBinaryInput_Bin10_ACValue_Tolerance, Constants.ToleranceForPhase);
                co.ReadOnly = true;

                co = CalibrationAnalogInputList[26 * Constants.CountCalibrationAnalogInputColumns + 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.CalibrationAnalogInput_Bin10ACG1_Value, NewOldTypeForCalibration, false);
            }
            else
            {
                // Fallback for every other row: both cells get Calibration_Zero, and column 0 is
                // still made read-only.
                Content co = CalibrationAnalogInputList[rowIndex * Constants.CountCalibrationAnalogInputColumns + 0];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.Calibration_Zero, NewOldTypeForCalibration, false);
                co.ReadOnly = true;

                // The fallback value cell is zeroed but not made read-only, the same as the value
                // cells of the named rows.
                co = CalibrationAnalogInputList[rowIndex * Constants.CountCalibrationAnalogInputColumns + 1];
                Utilities.SetValueMinMaxOfContentForCalibration(co, Constants.Calibration_Zero, NewOldTypeForCalibration, false);
            }
        }

        #endregion
    }
}
