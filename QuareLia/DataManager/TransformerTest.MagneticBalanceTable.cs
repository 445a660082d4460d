/*
 * Creates the empty table that holds magnetic balance values and defines its column layout,
 * without adding any data. The single method makes a new System.Data table, stores it in the
 * dt_Trans_MB field, and adds 113 columns named after colTransMBDataTable members. The columns
 * come in fixed blocks: three for tap data, 27 for S1, 27 for S2, 27 for S1 relative values, 27
 * for S1 abs values, then a next-tap column and an object column. No rows are added, so other code
 * has to fill the table after this runs. The alias makes every DataTable here mean the System.Data
 * type, whatever else is imported.
 */
using DataTable = System.Data.DataTable;
using QuareLia.Interfaces;
using System;
using System.Data;
using ZedGraph;

namespace QuareLia.DataManager
{
  public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
  {
    public partial class Transformer_MagneticBalance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
      /// <summary>
      /// Takes no input and returns nothing; its only effect is on dt_Trans_MB. It assigns a fresh
      /// instance, so rows in the table the field held before are not carried over. Any code still
      /// holding the old reference keeps working with that old table, not the new one.
      /// </summary>
      private void InitialTransformer_MB_DataTable()
      {
        // Adding a column whose name a table already has throws DuplicateNameException. Starting
        // from a new table is what lets this Add sequence run more than once: run again on the
        // same instance, it would fail on the first column.
        this.dt_Trans_MB = new DataTable();
        // Every column is typed object, so a cell takes any value without conversion and readers
        // must cast what they get back. Each name is the enum member's identifier as returned by
        // ToString, here "colTapNo". The order of the Add calls fixes the ordinals: this column is
        // 0, tap voltage is 1 and colVcalc1 is 2.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTapNo.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTapVoltage.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colVcalc1.ToString(), typeof (object));
        // Starts the S1 block, which runs A1 to A9, B1 to B9, then C1 to C9 and fills ordinals 3
        // through 29. For example, S1_B1 is the tenth column of the block, so its ordinal is 3 + 9
        // = 12.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A1.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A2.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A3.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A4.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A5.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A6.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A7.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A8.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A9.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B1.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B2.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B3.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B4.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B5.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B6.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B7.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B8.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B9.ToString(), typeof (object));
        // The C group of S1 starts at ordinal 3 + 18 = 21 and ends with S1_C9 at 29.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C1.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C2.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C3.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C4.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C5.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C6.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C7.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C8.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C9.ToString(), typeof (object));
        // The S2 block repeats the S1 pattern of A, B and C groups of nine each, at ordinals 30
        // through 56. S2_A1 sits at 30, exactly 27 past S1_A1 at 3, so every S2 column is its S1
        // column plus 27.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A1.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A2.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A3.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A4.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A5.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A6.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A7.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A8.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_A9.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B1.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B2.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B3.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B4.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B5.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B6.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B7.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B8.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_B9.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C1.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C2.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C3.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C4.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C5.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C6.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C7.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C8.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S2_C9.ToString(), typeof (object));
        // This block carries S1 names only: 27 columns at ordinals 57 through 83, each 54 past its
        // S1 column. For example, S1_A1 at ordinal 3 pairs with S1_A1_Relative at 57.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A1_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A2_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A3_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A4_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A5_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A6_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A7_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A8_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A9_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B1_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B2_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B3_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B4_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B5_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B6_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B7_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B8_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B9_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C1_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C2_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C3_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C4_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C5_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C6_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C7_Relative.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C8_Relative.ToString(), typeof (object));
        // Closes the relative block at ordinal 83, which is S1_C9 at 29 plus 54.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C9_Relative.ToString(), typeof (object));
        // The abs block again uses S1 names, at ordinals 84 through 110, each 81 past its S1
        // column. Traced for one cell, S1_C9 at 29 has its relative column at 83 and its abs
        // column at 110.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A1_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A2_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A3_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A4_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A5_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A6_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A7_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A8_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_A9_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B1_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B2_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B3_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B4_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B5_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B6_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B7_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B8_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_B9_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C1_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C2_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C3_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C4_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C5_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C6_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C7_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C8_abs.ToString(), typeof (object));
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colTrans_MB_S1_C9_abs.ToString(), typeof (object));
        // The two trailing columns sit at ordinals 111 and 112. A row filled through ItemArray
        // must list its values in exactly this order. Setting an array longer than the 113 columns
        // throws ArgumentException.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colNextTap.ToString(), typeof (object));
        // Last column, at ordinal 112. Because every name here is distinct, a lookup by name such
        // as row[colTransMBDataTable.colObject.ToString()] reaches this column whatever its
        // position. Code that reads by ordinal instead depends on the Add order above and breaks
        // if a column is inserted or moved.
        this.dt_Trans_MB.Columns.Add(colTransMBDataTable.colObject.ToString(), typeof (object));
      }
    }
  }
}
