/*
 * Fills the magnetic balance result table and the shared MagneticBalance properties with either
 * the absolute or the relative variant of 27 values (A1–A9, B1–B9, C1–C9). For each row of
 * dt_Trans_MB, the result object stored in that row's object column supplies the values. Each
 * value is written in one chained assignment, first to the row's own Content cell and then to the
 * matching MagneticBalance property. Because those properties are single values shared by all
 * rows, after the loop they hold the last row's numbers. Nothing is computed here: the method only
 * reads fields that the result objects already hold, and the DisplayValue set beforehand decides
 * which variant it copies.
 */
using LorroVan.Master;
using QuareLia.DataManager;

namespace LorroVan.AMProSequencer
{
    public partial class AMProSequencerController : MasterController
    {
        /// <summary>
        /// Chooses the variant once, before the loop, so every row in one call gets the same kind
        /// of value. Each branch then runs the same loop, differing only in the suffix of the
        /// fields it reads (_abs or _Relative).
        /// </summary>
        public void MB_ClacAfterEndTest()
        {

            // Only Absolute takes this branch. Any other DisplayValue, including one added to the
            // enum later, falls to the else branch and shows the relative fields.
            if (TestTemplate.TransTest.MagneticBalance.DisplayValue == QuareLia.TransMBDisplayValue.Absolute)
            {
                // With zero rows the loop body never runs, so both the cells and the
                // MagneticBalance properties keep whatever they held before the call.
                for (int i = 0; i < TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows.Count; i++)
                {
                    // The cell is found by the enum member's ToString() name, so the table's
                    // column must be named exactly like the member. Otherwise the DataRow indexer
                    // throws ArgumentException. If the cell holds anything other than a
                    // Transformer_MB_Result, such as DBNull, the as cast gives null and the first
                    // TMR access below throws NullReferenceException.
                    QuareLia.DataManager.TransformerTest.Transformer_MB_Result TMR = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colObject.ToString()] as QuareLia.DataManager.TransformerTest.Transformer_MB_Result);

                    // The assignment runs right to left: TMR.Trans_MB_S1_A1_abs is read, stored
                    // into the Content object already in the row's cell, and that same value is
                    // then stored into MagneticBalance.Trans_MB_S1_A1. The cell keeps its Content
                    // object, and only its Value changes. With two rows, row 0's cell shows row
                    // 0's value and row 1's cell shows row 1's value, but the property ends with
                    // row 1's value because it is overwritten on each pass.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A1.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A1.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A1_abs;
                    // Every following line repeats the pattern for one suffix. The column name,
                    // the MagneticBalance property and the _abs field must share that suffix, or
                    // values land in the wrong cell.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A2.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A2.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A2_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A3.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A3.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A3_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A4.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A4.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A4_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A5.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A5.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A5_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A6.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A6.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A6_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A7.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A7.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A7_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A8.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A8.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A8_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A9.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A9.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A9_abs;
                    // The B group starts here with the same mapping, B1 through B9, each column
                    // paired with the _abs field of the same suffix.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B1.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B1.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B1_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B2.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B2.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B2_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B3.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B3.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B3_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B4.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B4.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B4_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B5.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B5.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B5_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B6.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B6.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B6_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B7.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B7.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B7_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B8.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B8.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B8_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B9.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B9.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B9_abs;
                    // The C group, C1 through C9, finishes the 27 values copied per row in this
                    // branch.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C1.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C1.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C1_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C2.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C2.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C2_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C3.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C3.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C3_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C4.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C4.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C4_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C5.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C5.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C5_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C6.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C6.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C6_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C7.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C7.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C7_abs;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C8.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C8.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C8_abs;
                    // This is the last value written for a row. If a column is added to the table,
                    // it needs a line here and a matching line in the relative branch, or the two
                    // display modes will fill different sets of cells.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C9.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C9.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C9_abs;
                }
            }
            else
            {
                // This loop mirrors the absolute loop line for line. Only the source fields
                // differ, so the empty-table case and the per-row order are the same as above.
                for (int i = 0; i < TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows.Count; i++)
                {
                    // Same lookup as in the absolute branch, with the same rules. The column name
                    // must match the enum member, and a cell without a Transformer_MB_Result leads
                    // to a NullReferenceException on the next line.
                    QuareLia.DataManager.TransformerTest.Transformer_MB_Result TMR = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colObject.ToString()] as QuareLia.DataManager.TransformerTest.Transformer_MB_Result);

                    // The relative value goes into the same cells and properties that the absolute
                    // branch writes. The table therefore holds only one variant at a time, and
                    // after DisplayValue changes, the cells show the old variant until this method
                    // runs again.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A1.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A1.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A1_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A2.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A2.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A2_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A3.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A3.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A3_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A4.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A4.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A4_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A5.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A5.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A5_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A6.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A6.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A6_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A7.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A7.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A7_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A8.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A8.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A8_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_A9.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_A9.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_A9_Relative;
                    // The B group of relative values, B1 through B9, uses the same chain: result
                    // field to the row cell's Content, then to the shared property.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B1.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B1.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B1_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B2.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B2.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B2_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B3.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B3.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B3_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B4.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B4.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B4_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B5.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B5.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B5_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B6.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B6.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B6_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B7.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B7.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B7_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B8.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B8.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B8_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_B9.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_B9.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_B9_Relative;
                    // The C group of relative values follows. As in the absolute branch, each
                    // property keeps only the value written for the most recent row.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C1.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C1.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C1_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C2.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C2.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C2_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C3.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C3.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C3_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C4.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C4.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C4_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C5.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C5.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C5_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C6.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C6.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C6_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C7.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C7.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C7_Relative;
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C8.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C8.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C8_Relative;
                    // This is the last relative value for a row. After the final row, all 27
                    // MagneticBalance properties hold that row's relative numbers, while each
                    // row's cells hold its own numbers.
                    TestTemplate.TransTest.MagneticBalance.Trans_MB_S1_C9.Value = (TestTemplate.TransTest.MagneticBalance.dt_Trans_MB.Rows[i][QuareLia.colTransMBDataTable.colTrans_MB_S1_C9.ToString()] as QuareLia.Arithmetic.Content).Value = TMR.Trans_MB_S1_C9_Relative;
                }
            }
        }
    }
}
