/*
 * Keeps a table of per-tap magnetic balance results in step with the Transformer_MB_Result objects
 * behind its rows, and manages the state of the test's measured quantities. Trans_MB_Add turns one
 * result into a table row and stores the result object in that row. SavePrimitivesOfDataTable runs
 * after a cell edit: it fixes up the matching tap number or tap voltage and writes the cell values
 * back into the stored object. Calc_TTR_Nom fills each row's calculated voltage from the test
 * voltage and the nominal ratio. ClearErrors, Clone and Copy reset or copy the error state and the
 * quantities one member at a time.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using System;
using System.Data;
using System.Linq;

using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public partial class TransformerTest
    {
        public partial class Transformer_MagneticBalance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Builds one row from data and inserts it at pos, so the table's row order is set by
            /// the caller. Each cell is addressed by the enum member's ToString, so every column
            /// name must match its enum member name exactly. The row is filled completely before it
            /// is inserted. Other code in this class reads these cells back by the same names.
            /// </summary>
            public void Trans_MB_Add(Transformer_MB_Result data, int pos)
            {
                // NewRow gives a row with the table's columns, but the row is not yet in the
                // table. It only becomes visible to readers of dt_Trans_MB at the InsertAt call at
                // the end.
                DataRow row = dt_Trans_MB.NewRow();
                // TapNo and TapVoltage are the pair that SavePrimitivesOfDataTable keeps
                // consistent through the tap lists on TestObject.
                row[colTransMBDataTable.colTapNo.ToString()] = data.TapNo;
                row[colTransMBDataTable.colTapVoltage.ToString()] = data.TapVoltage;
                // Calc_TTR_Nom later reads this cell with an "as Content" cast and sets its Value.
                // Whatever is stored here from data.Vcal is the object that method writes into.
                row[colTransMBDataTable.colVcalc1.ToString()] = data.Vcal;
                // SavePrimitivesOfDataTable parses this cell's text back with Enum.Parse into
                // TransNextTap. The cell's ToString must therefore give a member name or number of
                // that enum.
                row[colTransMBDataTable.colNextTap.ToString()] = data.NextTap;
                // Side 1 takes 27 cells: groups A, B and C, each numbered 1 to 9. Side 2 follows
                // with the same 27-cell layout.
                row[colTransMBDataTable.colTrans_MB_S1_A1.ToString()] = data.Trans_MB_S1_A1;
                row[colTransMBDataTable.colTrans_MB_S1_A2.ToString()] = data.Trans_MB_S1_A2;
                row[colTransMBDataTable.colTrans_MB_S1_A3.ToString()] = data.Trans_MB_S1_A3;
                row[colTransMBDataTable.colTrans_MB_S1_A4.ToString()] = data.Trans_MB_S1_A4;
                row[colTransMBDataTable.colTrans_MB_S1_A5.ToString()] = data.Trans_MB_S1_A5;
                row[colTransMBDataTable.colTrans_MB_S1_A6.ToString()] = data.Trans_MB_S1_A6;
                row[colTransMBDataTable.colTrans_MB_S1_A7.ToString()] = data.Trans_MB_S1_A7;
                row[colTransMBDataTable.colTrans_MB_S1_A8.ToString()] = data.Trans_MB_S1_A8;
                row[colTransMBDataTable.colTrans_MB_S1_A9.ToString()] = data.Trans_MB_S1_A9;
                row[colTransMBDataTable.colTrans_MB_S1_B1.ToString()] = data.Trans_MB_S1_B1;
                row[colTransMBDataTable.colTrans_MB_S1_B2.ToString()] = data.Trans_MB_S1_B2;
                row[colTransMBDataTable.colTrans_MB_S1_B3.ToString()] = data.Trans_MB_S1_B3;
                row[colTransMBDataTable.colTrans_MB_S1_B4.ToString()] = data.Trans_MB_S1_B4;
                row[colTransMBDataTable.colTrans_MB_S1_B5.ToString()] = data.Trans_MB_S1_B5;
                row[colTransMBDataTable.colTrans_MB_S1_B6.ToString()] = data.Trans_MB_S1_B6;
                row[colTransMBDataTable.colTrans_MB_S1_B7.ToString()] = data.Trans_MB_S1_B7;
                row[colTransMBDataTable.colTrans_MB_S1_B8.ToString()] = data.Trans_MB_S1_B8;
                row[colTransMBDataTable.colTrans_MB_S1_B9.ToString()] = data.Trans_MB_S1_B9;
                row[colTransMBDataTable.colTrans_MB_S1_C1.ToString()] = data.Trans_MB_S1_C1;
                row[colTransMBDataTable.colTrans_MB_S1_C2.ToString()] = data.Trans_MB_S1_C2;
                row[colTransMBDataTable.colTrans_MB_S1_C3.ToString()] = data.Trans_MB_S1_C3;
                row[colTransMBDataTable.colTrans_MB_S1_C4.ToString()] = data.Trans_MB_S1_C4;
                row[colTransMBDataTable.colTrans_MB_S1_C5.ToString()] = data.Trans_MB_S1_C5;
                row[colTransMBDataTable.colTrans_MB_S1_C6.ToString()] = data.Trans_MB_S1_C6;
                row[colTransMBDataTable.colTrans_MB_S1_C7.ToString()] = data.Trans_MB_S1_C7;
                row[colTransMBDataTable.colTrans_MB_S1_C8.ToString()] = data.Trans_MB_S1_C8;
                row[colTransMBDataTable.colTrans_MB_S1_C9.ToString()] = data.Trans_MB_S1_C9;
                // Side 2 cells, in the same A1 to C9 order as side 1.
                row[colTransMBDataTable.colTrans_MB_S2_A1.ToString()] = data.Trans_MB_S2_A1;
                row[colTransMBDataTable.colTrans_MB_S2_A2.ToString()] = data.Trans_MB_S2_A2;
                row[colTransMBDataTable.colTrans_MB_S2_A3.ToString()] = data.Trans_MB_S2_A3;
                row[colTransMBDataTable.colTrans_MB_S2_A4.ToString()] = data.Trans_MB_S2_A4;
                row[colTransMBDataTable.colTrans_MB_S2_A5.ToString()] = data.Trans_MB_S2_A5;
                row[colTransMBDataTable.colTrans_MB_S2_A6.ToString()] = data.Trans_MB_S2_A6;
                row[colTransMBDataTable.colTrans_MB_S2_A7.ToString()] = data.Trans_MB_S2_A7;
                row[colTransMBDataTable.colTrans_MB_S2_A8.ToString()] = data.Trans_MB_S2_A8;
                row[colTransMBDataTable.colTrans_MB_S2_A9.ToString()] = data.Trans_MB_S2_A9;
                row[colTransMBDataTable.colTrans_MB_S2_B1.ToString()] = data.Trans_MB_S2_B1;
                row[colTransMBDataTable.colTrans_MB_S2_B2.ToString()] = data.Trans_MB_S2_B2;
                row[colTransMBDataTable.colTrans_MB_S2_B3.ToString()] = data.Trans_MB_S2_B3;
                row[colTransMBDataTable.colTrans_MB_S2_B4.ToString()] = data.Trans_MB_S2_B4;
                row[colTransMBDataTable.colTrans_MB_S2_B5.ToString()] = data.Trans_MB_S2_B5;
                row[colTransMBDataTable.colTrans_MB_S2_B6.ToString()] = data.Trans_MB_S2_B6;
                row[colTransMBDataTable.colTrans_MB_S2_B7.ToString()] = data.Trans_MB_S2_B7;
                row[colTransMBDataTable.colTrans_MB_S2_B8.ToString()] = data.Trans_MB_S2_B8;
                row[colTransMBDataTable.colTrans_MB_S2_B9.ToString()] = data.Trans_MB_S2_B9;
                row[colTransMBDataTable.colTrans_MB_S2_C1.ToString()] = data.Trans_MB_S2_C1;
                row[colTransMBDataTable.colTrans_MB_S2_C2.ToString()] = data.Trans_MB_S2_C2;
                row[colTransMBDataTable.colTrans_MB_S2_C3.ToString()] = data.Trans_MB_S2_C3;
                row[colTransMBDataTable.colTrans_MB_S2_C4.ToString()] = data.Trans_MB_S2_C4;
                row[colTransMBDataTable.colTrans_MB_S2_C5.ToString()] = data.Trans_MB_S2_C5;
                row[colTransMBDataTable.colTrans_MB_S2_C6.ToString()] = data.Trans_MB_S2_C6;
                row[colTransMBDataTable.colTrans_MB_S2_C7.ToString()] = data.Trans_MB_S2_C7;
                row[colTransMBDataTable.colTrans_MB_S2_C8.ToString()] = data.Trans_MB_S2_C8;
                row[colTransMBDataTable.colTrans_MB_S2_C9.ToString()] = data.Trans_MB_S2_C9;
                // The relative values exist only for side 1. They use the same A1 to C9 order.
                row[colTransMBDataTable.colTrans_MB_S1_A1_Relative.ToString()] = data.Trans_MB_S1_A1_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_A2_Relative.ToString()] = data.Trans_MB_S1_A2_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_A3_Relative.ToString()] = data.Trans_MB_S1_A3_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_A4_Relative.ToString()] = data.Trans_MB_S1_A4_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_A5_Relative.ToString()] = data.Trans_MB_S1_A5_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_A6_Relative.ToString()] = data.Trans_MB_S1_A6_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_A7_Relative.ToString()] = data.Trans_MB_S1_A7_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_A8_Relative.ToString()] = data.Trans_MB_S1_A8_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_A9_Relative.ToString()] = data.Trans_MB_S1_A9_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B1_Relative.ToString()] = data.Trans_MB_S1_B1_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B2_Relative.ToString()] = data.Trans_MB_S1_B2_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B3_Relative.ToString()] = data.Trans_MB_S1_B3_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B4_Relative.ToString()] = data.Trans_MB_S1_B4_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B5_Relative.ToString()] = data.Trans_MB_S1_B5_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B6_Relative.ToString()] = data.Trans_MB_S1_B6_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B7_Relative.ToString()] = data.Trans_MB_S1_B7_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B8_Relative.ToString()] = data.Trans_MB_S1_B8_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_B9_Relative.ToString()] = data.Trans_MB_S1_B9_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C1_Relative.ToString()] = data.Trans_MB_S1_C1_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C2_Relative.ToString()] = data.Trans_MB_S1_C2_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C3_Relative.ToString()] = data.Trans_MB_S1_C3_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C4_Relative.ToString()] = data.Trans_MB_S1_C4_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C5_Relative.ToString()] = data.Trans_MB_S1_C5_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C6_Relative.ToString()] = data.Trans_MB_S1_C6_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C7_Relative.ToString()] = data.Trans_MB_S1_C7_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C8_Relative.ToString()] = data.Trans_MB_S1_C8_Relative;
                row[colTransMBDataTable.colTrans_MB_S1_C9_Relative.ToString()] = data.Trans_MB_S1_C9_Relative;
                // The abs values also exist only for side 1, again in A1 to C9 order.
                row[colTransMBDataTable.colTrans_MB_S1_A1_abs.ToString()] = data.Trans_MB_S1_A1_abs;
                row[colTransMBDataTable.colTrans_MB_S1_A2_abs.ToString()] = data.Trans_MB_S1_A2_abs;
                row[colTransMBDataTable.colTrans_MB_S1_A3_abs.ToString()] = data.Trans_MB_S1_A3_abs;
                row[colTransMBDataTable.colTrans_MB_S1_A4_abs.ToString()] = data.Trans_MB_S1_A4_abs;
                row[colTransMBDataTable.colTrans_MB_S1_A5_abs.ToString()] = data.Trans_MB_S1_A5_abs;
                row[colTransMBDataTable.colTrans_MB_S1_A6_abs.ToString()] = data.Trans_MB_S1_A6_abs;
                row[colTransMBDataTable.colTrans_MB_S1_A7_abs.ToString()] = data.Trans_MB_S1_A7_abs;
                row[colTransMBDataTable.colTrans_MB_S1_A8_abs.ToString()] = data.Trans_MB_S1_A8_abs;
                row[colTransMBDataTable.colTrans_MB_S1_A9_abs.ToString()] = data.Trans_MB_S1_A9_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B1_abs.ToString()] = data.Trans_MB_S1_B1_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B2_abs.ToString()] = data.Trans_MB_S1_B2_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B3_abs.ToString()] = data.Trans_MB_S1_B3_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B4_abs.ToString()] = data.Trans_MB_S1_B4_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B5_abs.ToString()] = data.Trans_MB_S1_B5_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B6_abs.ToString()] = data.Trans_MB_S1_B6_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B7_abs.ToString()] = data.Trans_MB_S1_B7_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B8_abs.ToString()] = data.Trans_MB_S1_B8_abs;
                row[colTransMBDataTable.colTrans_MB_S1_B9_abs.ToString()] = data.Trans_MB_S1_B9_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C1_abs.ToString()] = data.Trans_MB_S1_C1_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C2_abs.ToString()] = data.Trans_MB_S1_C2_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C3_abs.ToString()] = data.Trans_MB_S1_C3_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C4_abs.ToString()] = data.Trans_MB_S1_C4_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C5_abs.ToString()] = data.Trans_MB_S1_C5_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C6_abs.ToString()] = data.Trans_MB_S1_C6_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C7_abs.ToString()] = data.Trans_MB_S1_C7_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C8_abs.ToString()] = data.Trans_MB_S1_C8_abs;
                row[colTransMBDataTable.colTrans_MB_S1_C9_abs.ToString()] = data.Trans_MB_S1_C9_abs;
                // Stores the result object itself in the row. This lets SavePrimitivesOfDataTable
                // find the object again later and update it after an edit.
                row[colTransMBDataTable.colObject.ToString()] = data;
                // DataRowCollection.InsertAt appends the row at the end when pos is greater than
                // the row count. A row inserted this way shifts later rows down by one.
                dt_Trans_MB.Rows.InsertAt(row, pos);
            }
            /// <summary>
            /// Called after the cell at rowIndex and columnIndex has been edited. Column 0 is the
            /// tap number and column 1 is the tap voltage. When one of them changes, the other is
            /// looked up at the same index in the other list, so TapNoList and TapVoltagList must
            /// be parallel. For example, with TapNoList {"1","2","3"} and TapVoltagList
            /// {"100","105","110"}, setting the voltage to 105 gives index 1 and tap "2". Any other
            /// column skips the lookup but still runs the write-back.
            /// </summary>
            public void SavePrimitivesOfDataTable(int rowIndex, int columnIndex)
            {
                DataRow gRow = dt_Trans_MB.Rows[rowIndex];
                if (columnIndex == 1)
                {
                    // Parsing and then reformatting normalises the text before the lookup. For
                    // example, "105.0" becomes 105 and then "105", which can match a list entry
                    // "105". Double.Parse uses the current culture, so the decimal separator
                    // depends on it. A voltage not found in the list gives index -1, and -1 is not
                    // a valid position for the next line.
                    double tapvolt = Double.Parse(gRow[colTransMBDataTable.colTapVoltage.ToString()].ToString());
                    int index = TestObject.TapVoltagList.IndexOf(tapvolt.ToString());
                    gRow[colTransMBDataTable.colTapNo.ToString()] = TestObject.TapNoList[index];
                }
                if (columnIndex == 0)
                {
                    // Tap numbers are compared as raw text, with no parsing. For example, "02"
                    // does not match "2".
                    string tapno = gRow[colTransMBDataTable.colTapNo.ToString()].ToString();
                    int index = TestObject.TapNoList.IndexOf(tapno);
                    gRow[colTransMBDataTable.colTapVoltage.ToString()] = TestObject.TapVoltagList[index];
                }

                // The result object stored in the row is updated in place so it matches the edited
                // cells. If the cell holds no Transformer_MB_Result, result is null and the next
                // line throws.
                Transformer_MB_Result result = gRow[colTransMBDataTable.colObject.ToString()] as Transformer_MB_Result;
                // The result object's TapNo and TapVoltage are kept as strings, taken from the
                // cells after the lookup above.
                result.TapNo = gRow[colTransMBDataTable.colTapNo.ToString()].ToString();
                result.TapVoltage = gRow[colTransMBDataTable.colTapVoltage.ToString()].ToString();
                // Enum.Parse throws ArgumentException for text that is neither a member name nor a
                // number. An edited NextTap cell must therefore hold valid TransNextTap text.
                result.NextTap = (TransNextTap)Enum.Parse(typeof(TransNextTap), gRow[colTransMBDataTable.colNextTap.ToString()].ToString());
            }
            /// <summary>
            /// For each row with a tap voltage, the nominal ratio is taken from TransTTR.CalcTTR,
            /// and Vtest.Value divided by that ratio is written into the row's Vcalc1 Content. For
            /// example, Vtest 100 and ratio 10 give 10. When side 1 is NONE and side 2 is Y or Yn,
            /// the ratio is divided by 3 first, which gives 30 instead. Rows with an empty tap
            /// voltage keep their previous value.
            /// </summary>
            public void Calc_TTR_Nom()
            {
                double TTR_Nom_Nat = 0.0;
                // With dt_Trans_MB null, the ?. makes the count a null int?. The lifted comparison
                // i < null is false, so the loop does not run.
                for (int i = 0; (i < dt_Trans_MB?.Rows.Count); i++)
                {
                    // A DBNull cell's ToString is an empty string, so rows whose tap voltage was
                    // never set are skipped here as well as blank ones.
                    if (!String.IsNullOrEmpty(dt_Trans_MB.Rows[i][colTransMBDataTable.colTapVoltage.ToString()].ToString()))
                    {
                        TTR_Nom_Nat = TransTTR.CalcTTR(Convert.ToDouble(dt_Trans_MB.Rows[i][colTransMBDataTable.colTapVoltage.ToString()]), "");
                        // Only the vector groups decide the branch: side 1 Y or Yn with no side 2
                        // in this branch, side 2 Y or Yn with no side 1 in the next one.
                        if ((TestObject.VecGS1 == VectorGroupS1.Y || TestObject.VecGS1 == VectorGroupS1.Yn) && (TestObject.VecGS2 == VectorGroupS2.NONE))
                        {
                            // The cell itself is not reassigned. The Content object it holds gets
                            // a new Value, so a null or non-Content cell makes this line throw.
                            if (dt_Trans_MB.Rows.Count > i)
                                (dt_Trans_MB.Rows[i][colTransMBDataTable.colVcalc1.ToString()] as Content).Value = (Vtest.Value / TTR_Nom_Nat);
                        }
                        else if ((TestObject.VecGS1 == VectorGroupS1.NONE) && (TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.Yn))
                        {
                            // Dividing the ratio by 3 makes the result three times larger. For
                            // example, Vtest 100 and ratio 30 give 100 / 10 = 10, where the first
                            // branch would give 3.33.
                            if (dt_Trans_MB.Rows.Count > i)
                                (dt_Trans_MB.Rows[i][colTransMBDataTable.colVcalc1.ToString()] as Content).Value = (Vtest.Value / (TTR_Nom_Nat / 3));
                        }
                        else
                        {
                            // Every other combination, including Y on both sides or NONE on both,
                            // uses the same formula as the first branch.
                            if (dt_Trans_MB.Rows.Count > i)
                                (dt_Trans_MB.Rows[i][colTransMBDataTable.colVcalc1.ToString()] as Content).Value = (Vtest.Value / TTR_Nom_Nat);
                        }
                    }
                }
            }
            /// <summary>
            /// Clears this object's own error list and then asks each quantity to clear its own
            /// errors. The ?. skips any quantity that is null. The nine deviation quantities, A1 to
            /// C3, are included.
            /// </summary>
            public void ClearErrors()
            {
                // The null-conditional call also covers an ErrorWarnings list that was never
                // created.
                this.ErrorWarnings?.Clear();
                this.Vtest?.ClearErrors();
                this.StateTime?.ClearErrors();
                this.Trans_MB_S1_A1?.ClearErrors();
                this.Trans_MB_S1_A2?.ClearErrors();
                this.Trans_MB_S1_A3?.ClearErrors();
                this.Trans_MB_S1_A4?.ClearErrors();
                this.Trans_MB_S1_A5?.ClearErrors();
                this.Trans_MB_S1_A6?.ClearErrors();
                this.Trans_MB_S1_A7?.ClearErrors();
                this.Trans_MB_S1_A8?.ClearErrors();
                this.Trans_MB_S1_A9?.ClearErrors();
                this.Trans_MB_S1_B1?.ClearErrors();
                this.Trans_MB_S1_B2?.ClearErrors();
                this.Trans_MB_S1_B3?.ClearErrors();
                this.Trans_MB_S1_B4?.ClearErrors();
                this.Trans_MB_S1_B5?.ClearErrors();
                this.Trans_MB_S1_B6?.ClearErrors();
                this.Trans_MB_S1_B7?.ClearErrors();
                this.Trans_MB_S1_B8?.ClearErrors();
                this.Trans_MB_S1_B9?.ClearErrors();
                this.Trans_MB_S1_C1?.ClearErrors();
                this.Trans_MB_S1_C2?.ClearErrors();
                this.Trans_MB_S1_C3?.ClearErrors();
                this.Trans_MB_S1_C4?.ClearErrors();
                this.Trans_MB_S1_C5?.ClearErrors();
                this.Trans_MB_S1_C6?.ClearErrors();
                this.Trans_MB_S1_C7?.ClearErrors();
                this.Trans_MB_S1_C8?.ClearErrors();
                this.Trans_MB_S1_C9?.ClearErrors();
                this.Trans_MB_S2_A1?.ClearErrors();
                this.Trans_MB_S2_A2?.ClearErrors();
                this.Trans_MB_S2_A3?.ClearErrors();
                this.Trans_MB_S2_A4?.ClearErrors();
                this.Trans_MB_S2_A5?.ClearErrors();
                this.Trans_MB_S2_A6?.ClearErrors();
                this.Trans_MB_S2_A7?.ClearErrors();
                this.Trans_MB_S2_A8?.ClearErrors();
                this.Trans_MB_S2_A9?.ClearErrors();
                this.Trans_MB_S2_B1?.ClearErrors();
                this.Trans_MB_S2_B2?.ClearErrors();
                this.Trans_MB_S2_B3?.ClearErrors();
                this.Trans_MB_S2_B4?.ClearErrors();
                this.Trans_MB_S2_B5?.ClearErrors();
                this.Trans_MB_S2_B6?.ClearErrors();
                this.Trans_MB_S2_B7?.ClearErrors();
                this.Trans_MB_S2_B8?.ClearErrors();
                this.Trans_MB_S2_B9?.ClearErrors();
                this.Trans_MB_S2_C1?.ClearErrors();
                this.Trans_MB_S2_C2?.ClearErrors();
                this.Trans_MB_S2_C3?.ClearErrors();
                this.Trans_MB_S2_C4?.ClearErrors();
                this.Trans_MB_S2_C5?.ClearErrors();
                this.Trans_MB_S2_C6?.ClearErrors();
                this.Trans_MB_S2_C7?.ClearErrors();
                this.Trans_MB_S2_C8?.ClearErrors();
                this.Trans_MB_S2_C9?.ClearErrors();
                // The deviation quantities come in three groups of three (A, B, C times 1 to 3),
                // unlike the 27-cell side blocks.
                this.Trans_MB_Dev_A1?.ClearErrors();
                this.Trans_MB_Dev_A2?.ClearErrors();
                this.Trans_MB_Dev_A3?.ClearErrors();
                this.Trans_MB_Dev_B1?.ClearErrors();
                this.Trans_MB_Dev_B2?.ClearErrors();
                this.Trans_MB_Dev_B3?.ClearErrors();
                this.Trans_MB_Dev_C1?.ClearErrors();
                this.Trans_MB_Dev_C2?.ClearErrors();
                this.Trans_MB_Dev_C3?.ClearErrors();
                // This call has no ?. guard, so InsertTapMode must be non-null when ClearErrors
                // runs.
                this.InsertTapMode.ClearErrors();
            }
            /// <summary>
            /// Delegates to the constructor that takes an existing instance. Callers receive an
            /// object and must cast it back to Transformer_MagneticBalance.
            /// </summary>
            public object Clone()
            {
                return new Transformer_MagneticBalance(this);
            }
            /// <summary>
            /// Mixes two kinds of copying. ErrorWarnings, XRioData, HardwareData, GlobalSetting and
            /// the two tables are assigned directly, so for reference types both instances then
            /// hold the same object. TestObject, Vtest, StateTime and every quantity copy into this
            /// instance's existing objects through their own Copy, so those members must be
            /// non-null on both sides. InsertTapMode is replaced by a clone.
            /// </summary>
            public void Copy(Transformer_MagneticBalance other)
            {
                // If ErrorWarnings is a reference type, calling ClearErrors on either instance
                // after this assignment also empties the other instance's list.
                this.ErrorWarnings = other.ErrorWarnings;
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;
                // Copies into the existing TestObject rather than replacing it. Any code holding a
                // reference to this TestObject sees the new values.
                this.TestObject.Copy(other.TestObject);
                // SupplyDirection and TapPosition are plain assignments.
                this.SupplyDirection = other.SupplyDirection;
                this.TapPosition = other.TapPosition;
                // Vtest is what Calc_TTR_Nom divides by the ratio, so after this copy both
                // instances compute the same Vcalc1 values for the same taps.
                this.Vtest.Copy(other.Vtest);
                this.StateTime.Copy(other.StateTime);
                // Side 1 quantities, in A1 to C9 order, each copied into the existing object.
                this.Trans_MB_S1_A1.Copy(other.Trans_MB_S1_A1);
                this.Trans_MB_S1_A2.Copy(other.Trans_MB_S1_A2);
                this.Trans_MB_S1_A3.Copy(other.Trans_MB_S1_A3);
                this.Trans_MB_S1_A4.Copy(other.Trans_MB_S1_A4);
                this.Trans_MB_S1_A5.Copy(other.Trans_MB_S1_A5);
                this.Trans_MB_S1_A6.Copy(other.Trans_MB_S1_A6);
                this.Trans_MB_S1_A7.Copy(other.Trans_MB_S1_A7);
                this.Trans_MB_S1_A8.Copy(other.Trans_MB_S1_A8);
                this.Trans_MB_S1_A9.Copy(other.Trans_MB_S1_A9);
                this.Trans_MB_S1_B1.Copy(other.Trans_MB_S1_B1);
                this.Trans_MB_S1_B2.Copy(other.Trans_MB_S1_B2);
                this.Trans_MB_S1_B3.Copy(other.Trans_MB_S1_B3);
                this.Trans_MB_S1_B4.Copy(other.Trans_MB_S1_B4);
                this.Trans_MB_S1_B5.Copy(other.Trans_MB_S1_B5);
                this.Trans_MB_S1_B6.Copy(other.Trans_MB_S1_B6);
                this.Trans_MB_S1_B7.Copy(other.Trans_MB_S1_B7);
                this.Trans_MB_S1_B8.Copy(other.Trans_MB_S1_B8);
                this.Trans_MB_S1_B9.Copy(other.Trans_MB_S1_B9);
                this.Trans_MB_S1_C1.Copy(other.Trans_MB_S1_C1);
                this.Trans_MB_S1_C2.Copy(other.Trans_MB_S1_C2);
                this.Trans_MB_S1_C3.Copy(other.Trans_MB_S1_C3);
                this.Trans_MB_S1_C4.Copy(other.Trans_MB_S1_C4);
                this.Trans_MB_S1_C5.Copy(other.Trans_MB_S1_C5);
                this.Trans_MB_S1_C6.Copy(other.Trans_MB_S1_C6);
                this.Trans_MB_S1_C7.Copy(other.Trans_MB_S1_C7);
                this.Trans_MB_S1_C8.Copy(other.Trans_MB_S1_C8);
                this.Trans_MB_S1_C9.Copy(other.Trans_MB_S1_C9);
                // Side 2 quantities, in the same A1 to C9 order.
                this.Trans_MB_S2_A1.Copy(other.Trans_MB_S2_A1);
                this.Trans_MB_S2_A2.Copy(other.Trans_MB_S2_A2);
                this.Trans_MB_S2_A3.Copy(other.Trans_MB_S2_A3);
                this.Trans_MB_S2_A4.Copy(other.Trans_MB_S2_A4);
                this.Trans_MB_S2_A5.Copy(other.Trans_MB_S2_A5);
                this.Trans_MB_S2_A6.Copy(other.Trans_MB_S2_A6);
                this.Trans_MB_S2_A7.Copy(other.Trans_MB_S2_A7);
                this.Trans_MB_S2_A8.Copy(other.Trans_MB_S2_A8);
                this.Trans_MB_S2_A9.Copy(other.Trans_MB_S2_A9);
                this.Trans_MB_S2_B1.Copy(other.Trans_MB_S2_B1);
                this.Trans_MB_S2_B2.Copy(other.Trans_MB_S2_B2);
                this.Trans_MB_S2_B3.Copy(other.Trans_MB_S2_B3);
                this.Trans_MB_S2_B4.Copy(other.Trans_MB_S2_B4);
                this.Trans_MB_S2_B5.Copy(other.Trans_MB_S2_B5);
                this.Trans_MB_S2_B6.Copy(other.Trans_MB_S2_B6);
                this.Trans_MB_S2_B7.Copy(other.Trans_MB_S2_B7);
                this.Trans_MB_S2_B8.Copy(other.Trans_MB_S2_B8);
                this.Trans_MB_S2_B9.Copy(other.Trans_MB_S2_B9);
                this.Trans_MB_S2_C1.Copy(other.Trans_MB_S2_C1);
                this.Trans_MB_S2_C2.Copy(other.Trans_MB_S2_C2);
                this.Trans_MB_S2_C3.Copy(other.Trans_MB_S2_C3);
                this.Trans_MB_S2_C4.Copy(other.Trans_MB_S2_C4);
                this.Trans_MB_S2_C5.Copy(other.Trans_MB_S2_C5);
                this.Trans_MB_S2_C6.Copy(other.Trans_MB_S2_C6);
                this.Trans_MB_S2_C7.Copy(other.Trans_MB_S2_C7);
                this.Trans_MB_S2_C8.Copy(other.Trans_MB_S2_C8);
                this.Trans_MB_S2_C9.Copy(other.Trans_MB_S2_C9);
                // The nine deviation quantities, copied in the same way as the side quantities.
                this.Trans_MB_Dev_A1.Copy(other.Trans_MB_Dev_A1);
                this.Trans_MB_Dev_A2.Copy(other.Trans_MB_Dev_A2);
                this.Trans_MB_Dev_A3.Copy(other.Trans_MB_Dev_A3);
                this.Trans_MB_Dev_B1.Copy(other.Trans_MB_Dev_B1);
                this.Trans_MB_Dev_B2.Copy(other.Trans_MB_Dev_B2);
                this.Trans_MB_Dev_B3.Copy(other.Trans_MB_Dev_B3);
                this.Trans_MB_Dev_C1.Copy(other.Trans_MB_Dev_C1);
                this.Trans_MB_Dev_C2.Copy(other.Trans_MB_Dev_C2);
                this.Trans_MB_Dev_C3.Copy(other.Trans_MB_Dev_C3);
                // Both tables are assigned directly, so rows added or edited through one instance
                // appear in the other if the tables are reference types.
                this.Trans_dt_EqualTap_MB = other.Trans_dt_EqualTap_MB;
                this.Trans_dt_WithoutAngle = other.Trans_dt_WithoutAngle;
                // Clone gives this instance its own InsertModel, so later changes to one
                // instance's insert mode do not reach the other. other.InsertTapMode must be
                // non-null here.
                this.InsertTapMode = (InsertModel)other.InsertTapMode.Clone();
            }
        }
    }
}
