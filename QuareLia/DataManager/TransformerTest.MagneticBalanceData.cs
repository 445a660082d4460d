/*
 * Holds the magnetic balance part of a transformer test: a grid of editable values and a table of
 * per-tap result rows, each row carrying its own result object. InitData builds every value object
 * and ResetValue only zeroes them, so InitData has to run before ResetValue, MB_Dev or any other
 * access to these fields. Trans_MB_Add asks InsertTapMode which taps of the test object to add,
 * builds one result object per tap and hands each to an overload that places it in the table. Rows
 * are removed singly or all at once, with their contents disposed first. MB_Dev reads one row's
 * result object, or a freshly built one when the table is empty, and writes nine percentage
 * deviations into this class's own deviation fields.
 */
using System;
using System.Windows.Forms;
using System.Linq;

using QuareLia.Arithmetic;

using ZedGraph;
using QuareLia.Interfaces;


namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_MagneticBalance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Builds a new Content object for every value field: 27 voltage fields in the S1 set,
            /// 27 in the S2 set and 9 percentage deviation fields. Calling it again replaces each
            /// field with a new instance, so any reference to an earlier Content held elsewhere
            /// keeps pointing at the old object and no longer sees values written here.
            /// </summary>
            private void InitData()
            {
                // Every field in the S1 set gets the same arguments: voltage format, number text
                // type NumberWithoutEmpty and the trailing values 0.0, Constants.DoubleMax and
                // Constants.DoubleMin. Only the field it is stored in tells the objects apart.
                Trans_MB_S1_A1 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_A2 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_A3 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_A4 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_A5 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_A6 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_A7 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_A8 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_A9 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                // The B group repeats the A pattern with the same arguments. MB_Dev reads
                // same-named fields of a row's result object, not these fields of this class.
                Trans_MB_S1_B1 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_B2 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_B3 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_B4 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_B5 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_B6 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_B7 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_B8 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_B9 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                // The C group completes the S1 set of 27 fields, nine each for A, B and C.
                Trans_MB_S1_C1 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_C2 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_C3 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_C4 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_C5 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_C6 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_C7 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_C8 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S1_C9 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);


                // The S2 set is built exactly like S1. MB_Dev reads only the S1 fields of a row's
                // result, so nothing in this file uses S2 values in a calculation.
                Trans_MB_S2_A1 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_A2 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_A3 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_A4 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_A5 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_A6 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_A7 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_A8 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_A9 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B1 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B2 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B3 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B4 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B5 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B6 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B7 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B8 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_B9 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C1 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C2 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C3 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C4 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C5 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C6 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C7 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C8 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_S2_C9 = new Content(GlobalSetting, FormatTypes.Voltage, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);

                // The nine deviation fields use the Percent_Dev format instead of Voltage. MB_Dev
                // writes them, one per group of three S1 readings: A1 to A3, B1 to B3 and C1 to
                // C3.
                Trans_MB_Dev_A1 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_Dev_A2 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_Dev_A3 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_Dev_B1 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_Dev_B2 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_Dev_B3 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_Dev_C1 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_Dev_C2 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);
                Trans_MB_Dev_C3 = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData,
                                                TypeOfTextNumbers.NumberWithoutEmpty,
                                                0.0, Constants.DoubleMax, Constants.DoubleMin);

                // The selected row starts at the first row, which is the index Trans_MB_Add clamps
                // and passes on when choosing where new taps go.
                SelectedRowIndexOfTable = 0;
            }
            /// <summary>
            /// Sets the Value of all 63 existing Content objects back to 0.0 in place rather than
            /// creating new ones, so references already handed out stay valid. It depends on
            /// InitData having run first: any field still null here throws a
            /// NullReferenceException.
            /// </summary>
            private void ResetValue()
            {
                Trans_MB_S1_A1.Value = 0.0;
                Trans_MB_S1_A2.Value = 0.0;
                Trans_MB_S1_A3.Value = 0.0;
                Trans_MB_S1_A4.Value = 0.0;
                Trans_MB_S1_A5.Value = 0.0;
                Trans_MB_S1_A6.Value = 0.0;
                Trans_MB_S1_A7.Value = 0.0;
                Trans_MB_S1_A8.Value = 0.0;
                Trans_MB_S1_A9.Value = 0.0;
                Trans_MB_S1_B1.Value = 0.0;
                Trans_MB_S1_B2.Value = 0.0;
                Trans_MB_S1_B3.Value = 0.0;
                Trans_MB_S1_B4.Value = 0.0;
                Trans_MB_S1_B5.Value = 0.0;
                Trans_MB_S1_B6.Value = 0.0;
                Trans_MB_S1_B7.Value = 0.0;
                Trans_MB_S1_B8.Value = 0.0;
                Trans_MB_S1_B9.Value = 0.0;
                Trans_MB_S1_C1.Value = 0.0;
                Trans_MB_S1_C2.Value = 0.0;
                Trans_MB_S1_C3.Value = 0.0;
                Trans_MB_S1_C4.Value = 0.0;
                Trans_MB_S1_C5.Value = 0.0;
                Trans_MB_S1_C6.Value = 0.0;
                Trans_MB_S1_C7.Value = 0.0;
                Trans_MB_S1_C8.Value = 0.0;
                Trans_MB_S1_C9.Value = 0.0;

                // The S2 set is zeroed exactly like S1, so no value from an earlier table survives
                // a reset.
                Trans_MB_S2_A1.Value = 0.0;
                Trans_MB_S2_A2.Value = 0.0;
                Trans_MB_S2_A3.Value = 0.0;
                Trans_MB_S2_A4.Value = 0.0;
                Trans_MB_S2_A5.Value = 0.0;
                Trans_MB_S2_A6.Value = 0.0;
                Trans_MB_S2_A7.Value = 0.0;
                Trans_MB_S2_A8.Value = 0.0;
                Trans_MB_S2_A9.Value = 0.0;
                Trans_MB_S2_B1.Value = 0.0;
                Trans_MB_S2_B2.Value = 0.0;
                Trans_MB_S2_B3.Value = 0.0;
                Trans_MB_S2_B4.Value = 0.0;
                Trans_MB_S2_B5.Value = 0.0;
                Trans_MB_S2_B6.Value = 0.0;
                Trans_MB_S2_B7.Value = 0.0;
                Trans_MB_S2_B8.Value = 0.0;
                Trans_MB_S2_B9.Value = 0.0;
                Trans_MB_S2_C1.Value = 0.0;
                Trans_MB_S2_C2.Value = 0.0;
                Trans_MB_S2_C3.Value = 0.0;
                Trans_MB_S2_C4.Value = 0.0;
                Trans_MB_S2_C5.Value = 0.0;
                Trans_MB_S2_C6.Value = 0.0;
                Trans_MB_S2_C7.Value = 0.0;
                Trans_MB_S2_C8.Value = 0.0;
                Trans_MB_S2_C9.Value = 0.0;

                // Clearing the deviations also removes any percentages MB_Dev computed for a row
                // that may no longer exist.
                Trans_MB_Dev_A1.Value = 0.0;
                Trans_MB_Dev_A2.Value = 0.0;
                Trans_MB_Dev_A3.Value = 0.0;
                Trans_MB_Dev_B1.Value = 0.0;
                Trans_MB_Dev_B2.Value = 0.0;
                Trans_MB_Dev_B3.Value = 0.0;
                Trans_MB_Dev_C1.Value = 0.0;
                Trans_MB_Dev_C2.Value = 0.0;
                Trans_MB_Dev_C3.Value = 0.0;

                // Selection returns to the first row, matching InitData, so a Trans_MB_Add after a
                // reset chooses its taps from row 0.
                SelectedRowIndexOfTable = 0;
            }
            /// <summary>
            /// Empties the result table and then resets all values. Each row goes through
            /// Trans_MB_RemoveAt, so every row's contents are disposed the same way as a single
            /// removal.
            /// </summary>
            public void Trans_MB_RemoveAll()
            {
                // Walks from the last row to the first because removing a row shifts every later
                // row down by one. With 3 rows it removes index 2, then 1, then 0, and each index
                // still refers to an existing row when its turn comes.
                for (int idx = dt_Trans_MB.Rows.Count - 1; idx >= 0; idx--)
                {
                    Trans_MB_RemoveAt(idx);
                }
                // Runs after the loop, so the value fields and the selected row are cleared only
                // once the table is already empty.
                ResetValue();
            }
            /// <summary>
            /// Removes one result row after disposing its contents. An index equal to or greater
            /// than the row count is ignored without error, so a call with a stale index on a
            /// smaller table does nothing.
            /// </summary>
            public void Trans_MB_RemoveAt(int index)
            {
                if (dt_Trans_MB.Rows.Count > index)
                {
                    // The row's contents go to Utilities.DisposeClear while the row is still
                    // reachable at this index. The row is removed from the table only afterwards.
                    Utilities.DisposeClear(dt_Trans_MB.Rows[index]);
                    dt_Trans_MB.Rows.RemoveAt(index);
                }
            }
            /// <summary>
            /// Computes nine deviation percentages from the S1 readings of one result row and
            /// stores them in this class's Trans_MB_Dev fields. Each deviation is (1 - (sum of two
            /// readings) / third reading) * 100. Which reading is the reference differs by group:
            /// the first of each triple for A, the middle one for B and the last one for C.
            /// </summary>
            public void MB_Dev(int RowIndex)
            {
                Transformer_MB_Result trans_MB_Result;
                // With no rows, a newly constructed result object stands in so the formulas below
                // still have an object to read. Its readings are whatever the
                // Transformer_MB_Result constructor gives them.
                if (dt_Trans_MB.Rows.Count == 0)
                {
                    trans_MB_Result = new Transformer_MB_Result(
                        xRioData: XRioData,
                        hardwareData: HardwareData,
                        globalSetting: GlobalSetting,
                        testObject: TestObject
                        );
                }
                else
                {
                    // Takes the object stored in the colObject column of row RowIndex. When the
                    // table has rows, RowIndex has to lie between 0 and the row count minus one,
                    // because it is used without a check.
                    trans_MB_Result = dt_Trans_MB.Rows[RowIndex][colTransMBDataTable.colObject.ToString()] as Transformer_MB_Result;
                }
                // A group: the reference is the first reading of each triple, A1, A4 and A7. For
                // example, A1 = 100, A2 = 60 and A3 = 38 give (1 - 98 / 100) * 100 = 2, meaning
                // the two readings fall 2 % short of the reference. A negative result means they
                // exceed it.
                Trans_MB_Dev_A1.Value = (1 - ((trans_MB_Result.Trans_MB_S1_A2.Value + trans_MB_Result.Trans_MB_S1_A3.Value) / trans_MB_Result.Trans_MB_S1_A1.Value)) * 100;
                Trans_MB_Dev_A2.Value = (1 - ((trans_MB_Result.Trans_MB_S1_A5.Value + trans_MB_Result.Trans_MB_S1_A6.Value) / trans_MB_Result.Trans_MB_S1_A4.Value)) * 100;
                Trans_MB_Dev_A3.Value = (1 - ((trans_MB_Result.Trans_MB_S1_A8.Value + trans_MB_Result.Trans_MB_S1_A9.Value) / trans_MB_Result.Trans_MB_S1_A7.Value)) * 100;
                // B group: the reference is the middle reading, B2, B5 and B8, and the outer two
                // are summed. For example, B1 = 40, B2 = 100 and B3 = 65 give (1 - 105 / 100) *
                // 100 = -5.
                Trans_MB_Dev_B1.Value = (1 - ((trans_MB_Result.Trans_MB_S1_B1.Value + trans_MB_Result.Trans_MB_S1_B3.Value) / trans_MB_Result.Trans_MB_S1_B2.Value)) * 100;
                Trans_MB_Dev_B2.Value = (1 - ((trans_MB_Result.Trans_MB_S1_B4.Value + trans_MB_Result.Trans_MB_S1_B6.Value) / trans_MB_Result.Trans_MB_S1_B5.Value)) * 100;
                Trans_MB_Dev_B3.Value = (1 - ((trans_MB_Result.Trans_MB_S1_B7.Value + trans_MB_Result.Trans_MB_S1_B9.Value) / trans_MB_Result.Trans_MB_S1_B8.Value)) * 100;
                // C group: the reference is the last reading, C3, C6 and C9, and the first two are
                // summed.
                Trans_MB_Dev_C1.Value = (1 - ((trans_MB_Result.Trans_MB_S1_C1.Value + trans_MB_Result.Trans_MB_S1_C2.Value) / trans_MB_Result.Trans_MB_S1_C3.Value)) * 100;
                Trans_MB_Dev_C2.Value = (1 - ((trans_MB_Result.Trans_MB_S1_C4.Value + trans_MB_Result.Trans_MB_S1_C5.Value) / trans_MB_Result.Trans_MB_S1_C6.Value)) * 100;
                Trans_MB_Dev_C3.Value = (1 - ((trans_MB_Result.Trans_MB_S1_C7.Value + trans_MB_Result.Trans_MB_S1_C8.Value) / trans_MB_Result.Trans_MB_S1_C9.Value)) * 100;

                // The divisions above have already run even when a reference reading is 0, which
                // leaves an infinite or NaN quotient in that deviation. This second pass replaces
                // each such result with 0. For example, A1 = 0 with A2 = A3 = 5 first produces a
                // division by zero, and A1 deviation then becomes 0.
                Trans_MB_Dev_A1.Value = trans_MB_Result.Trans_MB_S1_A1.Value == 0 ? 0 : Trans_MB_Dev_A1.Value;
                Trans_MB_Dev_A2.Value = trans_MB_Result.Trans_MB_S1_A4.Value == 0 ? 0 : Trans_MB_Dev_A2.Value;
                Trans_MB_Dev_A3.Value = trans_MB_Result.Trans_MB_S1_A7.Value == 0 ? 0 : Trans_MB_Dev_A3.Value;
                Trans_MB_Dev_B1.Value = trans_MB_Result.Trans_MB_S1_B2.Value == 0 ? 0 : Trans_MB_Dev_B1.Value;
                Trans_MB_Dev_B2.Value = trans_MB_Result.Trans_MB_S1_B5.Value == 0 ? 0 : Trans_MB_Dev_B2.Value;
                Trans_MB_Dev_B3.Value = trans_MB_Result.Trans_MB_S1_B8.Value == 0 ? 0 : Trans_MB_Dev_B3.Value;
                Trans_MB_Dev_C1.Value = trans_MB_Result.Trans_MB_S1_C3.Value == 0 ? 0 : Trans_MB_Dev_C1.Value;
                Trans_MB_Dev_C2.Value = trans_MB_Result.Trans_MB_S1_C6.Value == 0 ? 0 : Trans_MB_Dev_C2.Value;
                Trans_MB_Dev_C3.Value = trans_MB_Result.Trans_MB_S1_C9.Value == 0 ? 0 : Trans_MB_Dev_C3.Value;
            }
            /// <summary>
            /// Adds result rows for the taps that InsertTapMode selects from the test object's tap
            /// table, then recalculates through Calc_TTR_Nom. The selected row and the current row
            /// count steer which taps are chosen and where they go.
            /// </summary>
            public void Trans_MB_Add()
            {
                // GetListForAdd fills this through ref with the insert position for the first new
                // row. The loop then increments it once for each row added.
                int newTapIdxNo = 0;
                // The selected row is clamped into the table's range before it is used below.
                if (SelectedRowIndexOfTable < 0) SelectedRowIndexOfTable = 0;
                // The upper clamp applies only when the table has rows. With 4 rows and a
                // selection of 7, the index becomes 3. With an empty table a selection of 7 is
                // left unchanged and passed on as it is.
                if (SelectedRowIndexOfTable >= dt_Trans_MB.Rows.Count && dt_Trans_MB.Rows.Count > 0) SelectedRowIndexOfTable = dt_Trans_MB.Rows.Count - 1;
                //1. Xác định các Tap cần thêm vào
                var sl_AddInsertMode = InsertTapMode.GetListForAdd(dt_Trans_MB.Rows.Count,
                                                                    TestObject.dt_Trans_TestObject, colTransTestObjectDataTable.colTapNo.ToString(),
                                                                    SelectedRowIndexOfTable, ref newTapIdxNo);
                // When GetListForAdd returns no entries, no row is built, but Calc_TTR_Nom below
                // still runs.
                if (sl_AddInsertMode.Count > 0)
                {
                    // The same two clamps run again here, before any row is inserted.
                    if (SelectedRowIndexOfTable < 0) SelectedRowIndexOfTable = 0;
                    if (SelectedRowIndexOfTable >= dt_Trans_MB.Rows.Count && dt_Trans_MB.Rows.Count > 0) SelectedRowIndexOfTable = dt_Trans_MB.Rows.Count - 1;

                    // Entries are handled in list order, and each one becomes its own result
                    // object and table row.
                    for (int i = 0; i < sl_AddInsertMode.Count; i++)
                    {
                        // Each row gets a new result object built from the same shared XRioData,
                        // HardwareData, GlobalSetting and TestObject as this class.
                        Transformer_MB_Result trans_MB_Result = new Transformer_MB_Result(
                                                                                        xRioData: XRioData,
                                                                                        hardwareData: HardwareData,
                                                                                        globalSetting: GlobalSetting,
                                                                                        testObject: TestObject);
                        // Each entry's Value becomes the tap number as text. Its Key is used to
                        // index TestObject.TapVoltagList, so every Key has to be valid for that
                        // list, or the lookup fails.
                        trans_MB_Result.TapNo = sl_AddInsertMode[i].Value.ToString();
                        trans_MB_Result.TapVoltage = TestObject.TapVoltagList[sl_AddInsertMode[i].Key];
                        // Only SortDirection.Up gives TransNextTap.Up. Every other direction gives
                        // Down.
                        trans_MB_Result.NextTap = (InsertTapMode.SortDirection == SortDirection.Up) ? TransNextTap.Up : TransNextTap.Down;
                        //Ghi giá trị vào Giao diện
                        Trans_MB_Add(trans_MB_Result, newTapIdxNo);
                        // Consecutive entries go into consecutive positions. If GetListForAdd set
                        // the start to 2 and returned three taps, they are inserted at 2, 3 and 4,
                        // in the list's order.
                        newTapIdxNo++;
                    }
                }

                // Runs after every call, whether or not any row was added.
                Calc_TTR_Nom();
            }
        }
    }
}
