/*
 * Keeps one Transformer_UK test: shared XRio, hardware and global settings, a set of Content
 * values, and a DataTable whose rows each carry a Transformer_UK_Result in the colObject column.
 * The constructor builds the Contents and an empty table. The copy constructor clones the
 * Contents, the test object, the insert mode and each row's result, and re-adds the results in
 * their original order. Trans_Uk_Add asks InsertTapMode which taps to add and where, aligns the
 * position to a group of three rows, and inserts three rows per tap, one per phase. Removal works
 * on single rows when TestObject.SinglePhase is set and on groups of three rows otherwise, so the
 * table layout and these index rules must stay in step.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_UK : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region //Constructors
            /// <summary>
            /// Builds a test with fresh Contents and an empty table. The XRio, hardware and global
            /// setting objects are kept by reference, and the test object is stored as given.
            /// </summary>
            public Transformer_UK(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Transformer_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                TestObject = testObject;

                // Vtest and StateTime pass their own numeric arguments (1 and 150, and 1 and
                // Constants.DoubleMax), while the Contents from Iact to Ukdev all pass 0,
                // Constants.DoubleMax and Constants.DoubleMin with a trailing true.
                Vtest = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, 150, Constants.DoubleMin);
                StateTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1, Constants.DoubleMax, 0.001);
                Iact = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Vmeas = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Vphase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Rk = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Xk = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Zk = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                UkcalcPh = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Ukcalc = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Ukdev = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                // Ukcalcref is a plain double on the test, while each result row carries its own
                // Ukcalcref Content.
                Ukcalcref = 0;

                // Only InsertMode is set here; new tests start in InsertModes.Specific.
                InsertTapMode = new InsertModel(XRioData, HardwareData, GlobalSetting)
                {
                    InsertMode = InsertModes.Specific
                };

                SelectedRowIndexOfTable = 0;

                Temperature = false;
                // The table must exist before any Trans_Uk_Add or Trans_Uk_Remove call, since all
                // of them dereference dt_Trans_UK.
                InitialTrans_UK_DataTable();

                // PriSec is the starting direction; Trans_Uk_Add cuts the tap list to one entry
                // only when this is PriTert and the tap changer is on S2.
                Direction = TTRDirection.PriSec;

                DontChangeHardwareSettings = false;
            }

            /// <summary>
            /// Copy constructor. The test object, the Contents and the insert mode are cloned, and
            /// the XRio, hardware and global settings are shared. The rows of dt_Trans_UK are
            /// cloned too.
            /// </summary>
            public Transformer_UK(Transformer_UK other)
            {
                // The warning list goes through Utilities.Clone rather than being shared with the
                // source.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                // These three settings objects are shared by reference between the source and the
                // copy, just as each cloned result row shares them.
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                TestObject = (Transformer_TestObject)other.TestObject.Clone();
                StateTime?.Dispose();
                StateTime = StateTime = other.StateTime.Clone();
                Vtest?.Dispose();
                Vtest = Vtest = other.Vtest.Clone();
                Iact?.Dispose();
                Iact = Iact = other.Iact.Clone();
                Vmeas?.Dispose();
                Vmeas = Vmeas = other.Vmeas.Clone();
                Vphase?.Dispose();
                Vphase = Vphase = other.Vphase.Clone();
                Rk?.Dispose();
                Rk = Rk = other.Rk.Clone();
                Xk?.Dispose();
                Xk = Xk = other.Xk.Clone();
                Zk?.Dispose();
                Zk = Zk = other.Zk.Clone();
                UkcalcPh?.Dispose();
                UkcalcPh = UkcalcPh = other.UkcalcPh.Clone();
                Ukcalc?.Dispose();
                Ukcalc = Ukcalc = other.Ukcalc.Clone();
                Ukdev?.Dispose();
                Ukdev = Ukdev = other.Ukdev.Clone();
                Ukcalcref = other.Ukcalcref;
                Temperature = other.Temperature;
                Direction = other.Direction;
                SelectedRowIndexOfTable = other.SelectedRowIndexOfTable;
                InsertTapMode = (InsertModel) other.InsertTapMode.Clone();
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
                // A fresh, empty table is built first. The loop then reads only the colObject cell
                // of each source row, clones that result and hands it to the two-argument
                // Trans_Uk_Add at the same index i, so the copy keeps the source's row order.
                InitialTrans_UK_DataTable();
                for (int i = 0; i < other.dt_Trans_UK.Rows.Count; i++)
                {
                    Trans_Uk_Add((Transformer_UK_Result)((Transformer_UK_Result)other.dt_Trans_UK.Rows[i][colTransUKDataTable.colObject.ToString()]).Clone(), i);
                }
            }
            #endregion //Constructors

            #region //Properties
            /// <summary>
            /// Warnings of the test itself, separate from those held by each Content and result
            /// row.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }

            public XRioDataContainer XRioData { get; set; } = null;

            public HardwareConfiguration HardwareData { get; set; } = null;

            public GlobalSetting GlobalSetting { get; set; } = null;

            public Transformer_TestObject TestObject { get; set; }

            public Content StateTime { get; set; }

            public Content Vtest { get; set; }

            public Content Iact { get; set; }

            public Content Vmeas { get; set; }

            public Content Vphase { get; set; }

            public Content Rk { get; set; }

            public Content Xk { get; set; }

            public Content Zk { get; set; }

            public Content UkcalcPh { get; set; }

            public Content Ukcalc { get; set; }

            public Content Ukdev { get; set; }

            public double Ukcalcref { get; set; }

            /// <summary>
            /// Read by Trans_Uk_Add, where PriTert together with a tap changer on S2 limits the
            /// insert to a single tap.
            /// </summary>
            public TTRDirection Direction { get; set; }

            public bool Temperature { get; set; }

            /// <summary>
            /// Row used as the anchor for inserting. Trans_Uk_Add clamps it to 0..Rows.Count-1 when
            /// the table has rows; on an empty table only a negative value is corrected, to 0.
            /// </summary>
            public int SelectedRowIndexOfTable { get; set; }

            /// <summary>
            /// Result table with 18 object-typed columns named after colTransUKDataTable members.
            /// The colObject cell holds the Transformer_UK_Result itself, and the copy constructor
            /// casts it back. In three-phase use rows come in groups of three, which
            /// Trans_Uk_RemoveAt relies on.
            /// </summary>
            public DataTable dt_Trans_UK { get; set; }
            /// <summary>
            /// Decides which taps Trans_Uk_Add inserts, at which position, in which direction and
            /// whether rows are grouped by phase or by tap.
            /// </summary>
            public InsertModel InsertTapMode { get; set; }

            public bool DontChangeHardwareSettings { get; set; }

            #endregion //Properties

            #region //dt_DataTable

            /// <summary>
            /// Replaces dt_Trans_UK with a new empty table. Column names are the enum member names
            /// produced by ToString, so every lookup into a row must use that same ToString form.
            /// </summary>
            private void InitialTrans_UK_DataTable()
            {
                dt_Trans_UK = new DataTable();
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colTapNo.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colPhase.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colFrequency.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colUkNom.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colBasePower.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colBaseVoltage.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colIact.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colVmeas.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colVPhase.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colRk.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colXk.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colZk.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colUkcalcPh.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colUkcalc.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colUkcalcref.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colUkdev.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colNextTap.ToString(), typeof(object));
                dt_Trans_UK.Columns.Add(colTransUKDataTable.colObject.ToString(), typeof(object));
            }

            /// <summary>
            /// Walks down from the last index so earlier indexes stay valid. In three-phase mode i
            /// counts groups, and out-of-range groups are skipped by the guard in
            /// Trans_Uk_RemoveAt. With 6 rows, i = 5 down to 2 give 15, 12, 9 and 6, which are all
            /// skipped; i = 1 removes rows 3 to 5 and i = 0 removes rows 0 to 2.
            /// </summary>
            public void Trans_Uk_RemoveAll()
            {
                for (int i = dt_Trans_UK.Rows.Count - 1; i >= 0; i--)
                {
                    Trans_Uk_RemoveAt(i);
                }
            }

            /// <summary>
            /// Removes one physical row, handing it to Utilities.DisposeClear before it leaves the
            /// table. An index at or beyond Rows.Count is ignored.
            /// </summary>
            public void Trans_Uk_Remove(int index)
            {
                if (dt_Trans_UK.Rows.Count > index)
                {
                    Utilities.DisposeClear(dt_Trans_UK.Rows[index]);
                    dt_Trans_UK.Rows.RemoveAt(index);
                }
            }

            /// <summary>
            /// In single-phase mode index is a row index; otherwise it counts groups of three rows.
            /// </summary>
            public void Trans_Uk_RemoveAt(int index)
            {
                if (TestObject.SinglePhase)
                {
                    Trans_Uk_Remove(index);
                }
                else
                {
                    // The same index is removed three times because each removal shifts the
                    // following rows up: group 2 starts at row 6, and rows 6, 7 and 8 go in turn.
                    // Only the first row is checked here. Each Trans_Uk_Remove checks its own
                    // bound, so a short last group loses only the rows it has.
                    index = index * 3;
                    if (dt_Trans_UK.Rows.Count > index)
                    {
                        Trans_Uk_Remove(index);
                        Trans_Uk_Remove(index);
                        Trans_Uk_Remove(index);
                    }

                }
            }

            /// <summary>
            /// Inserts new result rows for the taps that InsertTapMode picks. The pairs it returns
            /// hold a key that indexes TestObject.TapVoltagList and a value that becomes the row's
            /// TapNo. An empty list adds nothing.
            /// </summary>
            public void Trans_Uk_Add()
            {
                int index_insert = 0;
                // The selected row is clamped into the table's range before it is used below.
                if (SelectedRowIndexOfTable < 0) SelectedRowIndexOfTable = 0;
                if (SelectedRowIndexOfTable >= dt_Trans_UK.Rows.Count && dt_Trans_UK.Rows.Count > 0) SelectedRowIndexOfTable = dt_Trans_UK.Rows.Count - 1;
                // GetListForAdd gets the row count, the test object's tap table and its colTapNo
                // column name, and the clamped selection, and sets index_insert through ref to the
                // table position of the first new row.
                List<KeyValuePair<int, string>> indexs = InsertTapMode.GetListForAdd(dt_Trans_UK.Rows.Count, TestObject.dt_Trans_TestObject, colTransTestObjectDataTable.colTapNo.ToString(), SelectedRowIndexOfTable, ref index_insert);

                if (indexs.Count > 0)
                {
                    // Aligns the insert position to a boundary of three rows so that a new group
                    // never splits an existing one. BelowSelected rounds up, turning 7 into 7 + 3
                    // - 1 = 9. AboveSelected rounds down, turning 7 into 6. Any other position is
                    // used unchanged.
                    if (index_insert % 3 != 0)
                    {
                        switch (InsertTapMode.InsertPosition)
                        {
                            case InsertPosition.BelowSelected:
                                index_insert += 3 - index_insert % 3;
                                break;

                            case InsertPosition.AboveSelected:
                                index_insert -= index_insert % 3;
                                break;
                        }
                    }

                    if (SelectedRowIndexOfTable < 0)
                    {
                        SelectedRowIndexOfTable = 0;
                    }
                    if (SelectedRowIndexOfTable >= dt_Trans_UK.Rows.Count)
                    {
                        if (dt_Trans_UK.Rows.Count > 0)
                        {
                            SelectedRowIndexOfTable = dt_Trans_UK.Rows.Count - 1;
                        }
                    }

                    // With the tap changer on S2 and Direction PriTert, only the first entry of
                    // indexs is used, which gives three rows in total.
                    int tapCount = indexs.Count;
                    if (TestObject.TapChngerSide == SideOfTransformer.S2 && Direction == TTRDirection.PriTert)
                    {
                        tapCount = 1;
                    }
                    // Each tap gets three rows. Every row takes the same frequency from the
                    // device's FNom, the same UkNom from TestObject.Uk and the same base power
                    // from TestObject.Power.
                    for (int j = 0; j < (tapCount * 3); j++)
                    {
                        Transformer_UK_Result uk = new Transformer_UK_Result(XRioData, HardwareData, GlobalSetting, TestObject);
                        // Up for SortDirection.Up; any other direction gives Down.
                        uk.NextTap = InsertTapMode.SortDirection == SortDirection.Up ? TransNextTap.Up : TransNextTap.Down;

                        // Sorting by phase adds rows in phase groups. The first tapCount rows take the
                        // taps in order, the middle group takes them in reverse order, and the
                        // last group takes them in order again. With tapCount = 2 the taps are t0 t1,
                        // t1 t0, t0 t1.
                        if (InsertTapMode.SortBy == SortBy.Phase)
                        {
                            // First group: taps in list order, in Phase A, or in Phase C when a
                            // Specific insert sorts Down, so the groups then run C, B, A.
                            if (j < tapCount)
                            {
                                uk.TapNo = indexs[j].Value.ToString();
                                // double.Parse uses the current culture and throws a
                                // FormatException if the tap voltage text is not a number, which
                                // stops the loop after the rows already added.
                                uk.BaseVoltage.Value = double.Parse(TestObject.TapVoltagList[indexs[j].Key]);
                                uk.Phase.SText = (InsertTapMode.InsertMode == InsertModes.Specific && InsertTapMode.SortDirection == SortDirection.Down) ? TransPhase.PhaseC.GetDescription() : TransPhase.PhaseA.GetDescription();
                                uk.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                                uk.UkNom.Value = TestObject.Uk.Value;
                                uk.BasePower.Value = TestObject.Power.Value;
                            }
                            else if (j < tapCount * 2)
                            {
                                // The middle group reads the list backwards: with tapCount = 3, j
                                // = 3, 4 and 5 read indexs[2], indexs[1] and indexs[0].
                                uk.TapNo = indexs[(2 * tapCount) - (j + 1)].Value.ToString();
                                uk.BaseVoltage.Value = double.Parse(TestObject.TapVoltagList[indexs[(2 * tapCount) - (j + 1)].Key]);
                                uk.Phase.SText = TransPhase.PhaseB.GetDescription();
                                uk.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                                uk.UkNom.Value = TestObject.Uk.Value;
                                uk.BasePower.Value = TestObject.Power.Value;
                            }
                            else
                            {
                                // j - 2 * tapCount restarts at 0, so with tapCount = 3, j = 6, 7
                                // and 8 read indexs[0], indexs[1] and indexs[2].
                                uk.TapNo = indexs[j - (2 * tapCount)].Value.ToString();
                                uk.BaseVoltage.Value = double.Parse(TestObject.TapVoltagList[indexs[j - (2 * tapCount)].Key]);
                                uk.Phase.SText = (InsertTapMode.InsertMode == InsertModes.Specific && InsertTapMode.SortDirection == SortDirection.Down) ? TransPhase.PhaseA.GetDescription() : TransPhase.PhaseC.GetDescription();
                                uk.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                                uk.UkNom.Value = TestObject.Uk.Value;
                                uk.BasePower.Value = TestObject.Power.Value;
                            }

                        }
                        else
                        {
                            // Sorted by tap, each tap takes three consecutive rows with phases A,
                            // B and C; for example j = 4 is tap indexs[1] in Phase B.
                            uk.TapNo = indexs[j / 3].Value.ToString();
                            uk.BaseVoltage.Value = double.Parse(TestObject.TapVoltagList[indexs[j / 3].Key]);
                            uk.Phase.SText = (j % 3 == 0) ? TransPhase.PhaseA.GetDescription() : (j % 3 == 1) ? TransPhase.PhaseB.GetDescription() : TransPhase.PhaseC.GetDescription();
                            uk.Frequency.Value = XRioData.XRio.Rio.Device.NominalValues.FNom;
                            uk.UkNom.Value = TestObject.Uk.Value;
                            uk.BasePower.Value = TestObject.Power.Value;
                        }

                        // index_insert moves on after each row, so the new rows land next to each
                        // other in loop order, starting at the aligned position.
                        Trans_Uk_Add(uk, index_insert);
                        index_insert++;
                    }
                }
            }
            #endregion //dt_DataTable

        }
    }
}
