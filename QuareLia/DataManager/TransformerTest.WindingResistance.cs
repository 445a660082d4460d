/*
 * Holds the settings and measured rows of one transformer winding-resistance test, and builds,
 * corrects, compares, copies, clears and serializes them. Each row of dt_Trans_Winding wraps one
 * Transformer_WindingResistance_Result, and the row's other cells point at that result's own
 * members. Trans_Winding_Add() takes the taps chosen by InsertTapMode and inserts three rows per
 * tap, one per phase, in phase-major or tap-major order. CalcResistanceByTempereture and its _W2
 * twin fill Rcorr from Ract. CalculateRdevWindingResistance then reads those Rcorr values, so it
 * gives current deviations only when it runs after them. The copy constructor shares XRioData,
 * HardwareData and GlobalSetting, and Dispose only drops its references to those three.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static QuareLia.DataManager.TransformerTest;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest
    {
        public partial class Transformer_WindingResistance : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// لیست خطا ها و پیغام های سطح برنامه
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            /// <summary>
            /// تنظیمات مربوط به اطلاعات اصلی این دستگاه
            /// </summary>
            public XRioDataContainer XRioData
            {
                get;
                set;
            }
            /// <summary>
            /// تنظیمات مربوط اجزا این دستگاه
            /// </summary>
            public HardwareConfiguration HardwareData
            {
                get;
                set;
            }
            /// <summary>
            /// تنظیمات مربوط به تمام برگه های این دستگاه
            /// </summary>
            public GlobalSetting GlobalSetting
            {
                get;
                set;
            }
            /// <summary>
            /// تنظیمات مربوط به تجهیز نگهدارنده این دستگاه
            /// </summary>
            public Transformer_TestObject TestObject
            {
                get;
                set;
            }
            /// <summary>
            /// Ract, Rdev, Rcorr, IDC, VDC, Error and Time are the seven Contents built with a zero
            /// first number and a true last flag, and ResetValues zeroes exactly these. Rcorr is
            /// also overwritten by the temperature-correction methods, and Deviation's value is
            /// copied into each new row's ErrorNom.
            /// </summary>
            public Arithmetic.Content ITest { get; set; }
            public Arithmetic.Content StateTime { get; set; }
            public Arithmetic.Content Ract { get; set; }
            public Arithmetic.Content Rdev { get;  set; }
            public Arithmetic.Content Rcorr { get;  set; }
            public Arithmetic.Content IDC { get;  set; }
            public Arithmetic.Content VDC { get;  set; }
            public Arithmetic.Content Error { get;  set; }
            public Arithmetic.Content Time { get;  set; }
            public Arithmetic.Content Deviation { get; set; }
            public Arithmetic.Content DeviationTime { get; set; }
            public Arithmetic.Content StableTime { get; set; }
            /// <summary>
            /// طرف تست
            /// </summary>
            public WRTrans SideOfTrans { get; set; }
            /// <summary>
            /// نحوه گزارش گیری
            /// </summary>
            public Trans_Report Report { get; set; }
            /// <summary>
            /// محل برگه در دیتاتیبل
            /// </summary>
            public int SelectedRowIndexOfTable { get; set; }
            /// <summary>
            /// These two flags are only set, copied and written to XML in this file.
            /// </summary>
            public bool ChartRact { get; set; }
            public bool ChartPhaseComparision { get; set; }
            /// <summary>
            /// The constructor starts these at ActualCurrent and Bin1_4V, and the copy constructor
            /// carries them over.
            /// </summary>
            public TransWindingCurrentMeasurmentModes CurrentMeasurmentMode { get; set; }
            public TransWindingVMM VoltageMeasurmentMode { get; set; }
            /// <summary>
            /// There is one row per generated measurement, and its colObject cell holds the
            /// Transformer_WindingResistance_Result that owns the other cells' objects.
            /// </summary>
            public DataTable dt_Trans_Winding { get; set; }
            public bool Trans_dt_EqualTap_Winding { get; set; }
            /// <summary>
            /// Trans_Winding_Add() uses this to get the list of taps, the insert position and the
            /// sort options.
            /// </summary>
            public InsertModel InsertTapMode { get; set; }
            public bool DontChangeHardwareSettings { get; set; }
            /// <summary>
            /// The constructor sets up a fresh test on HV with Result reporting. When
            /// initialDataTable is false, dt_Trans_Winding stays null until something assigns it,
            /// and every table method here depends on it.
            /// </summary>
            public Transformer_WindingResistance(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Transformer_TestObject testObject, bool initialDataTable = true)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                TestObject = testObject;

                SideOfTrans = WRTrans.HV;
                Report = Trans_Report.Result;
                // Each Content gets GlobalSetting, a format type, XRioData and three numbers. The
                // input settings get nonzero first numbers and a false flag, while the result
                // Contents below start at 0 with a true flag.
                ITest = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 5.0, 10.0, 0.0, false);
                StateTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 50.0, 999.0, 1.0, false);
                Ract = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true);
                Rdev = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true);
                Rcorr = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true);
                IDC = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true);
                VDC = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true);
                Error = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true);
                Time = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true);
                Deviation = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 1.0, Constants.DoubleMax, Constants.DoubleMin, false);
                DeviationTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 10.0, Constants.DoubleMax, 1.0, false);
                StableTime = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 7.0, Constants.DoubleMax, 1.0, false);

                SelectedRowIndexOfTable = 0;
                ChartRact = true;
                ChartPhaseComparision = true;
                Trans_dt_EqualTap_Winding = false;
                CurrentMeasurmentMode = TransWindingCurrentMeasurmentModes.ActualCurrent;
                VoltageMeasurmentMode = TransWindingVMM.Bin1_4V;

                // The InsertModel is built from the same three shared objects that are given to
                // this instance.
                InsertTapMode = new InsertModel(xRioData, hardwareData, GlobalSetting);

                if (initialDataTable)
                {
                    InitialTrans_Winding_DataTable();
                }

                DontChangeHardwareSettings = false;
            }
            /// <summary>
            /// Zeroes the seven result Contents that summarize the last measurement.
            /// Trans_Winding_RemoveAll calls this so an empty table shows no stale values.
            /// </summary>
            void ResetValues()
            {
                Time.Value = 0;
                VDC.Value = 0;
                IDC.Value = 0;
                Ract.Value = 0;
                Error.Value = 0;
                Rcorr.Value = 0;
                Rdev.Value = 0;

            }
            /// <summary>
            /// Copy constructor. XRioData, HardwareData and GlobalSetting are shared by reference
            /// with the source. The test object, the Content values, the insert mode and the table
            /// rows are cloned, so edits to them do not reach the source.
            /// </summary>
            public Transformer_WindingResistance(Transformer_WindingResistance other)
            {
                // The warning list is cloned, so warnings added to the copy stay out of the
                // source.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;

                // The source must have a TestObject, since Clone is called on it without a null
                // check.
                TestObject = (Transformer_TestObject)other.TestObject.Clone();

                // Each of the twelve Contents becomes a clone of the source's. A source whose
                // Contents were nulled by Dispose would throw here.
                ITest?.Dispose(); ITest = other.ITest.Clone();
                StateTime?.Dispose(); StateTime = other.StateTime.Clone();
                Ract?.Dispose(); Ract = other.Ract.Clone();
                Rdev?.Dispose(); Rdev = other.Rdev.Clone();
                Rcorr?.Dispose(); Rcorr = other.Rcorr.Clone();
                IDC?.Dispose(); IDC = other.IDC.Clone();
                VDC?.Dispose(); VDC = other.VDC.Clone();
                Error?.Dispose(); Error = other.Error.Clone();
                Time?.Dispose(); Time = other.Time.Clone();
                Deviation?.Dispose(); Deviation = other.Deviation.Clone();
                DeviationTime?.Dispose(); DeviationTime = other.DeviationTime.Clone();
                StableTime?.Dispose(); StableTime = other.StableTime.Clone();

                SideOfTrans = other.SideOfTrans;
                Report = other.Report;
                CurrentMeasurmentMode = other.CurrentMeasurmentMode;
                VoltageMeasurmentMode = other.VoltageMeasurmentMode;

                SelectedRowIndexOfTable = other.SelectedRowIndexOfTable;
                ChartRact = other.ChartRact;
                ChartPhaseComparision = other.ChartPhaseComparision;

                Trans_dt_EqualTap_Winding = other.Trans_dt_EqualTap_Winding;

                // The insert settings are cloned, so changing tap-insert options on the copy
                // leaves the source unchanged.
                InsertTapMode = (InsertModel)other.InsertTapMode.Clone();

                DontChangeHardwareSettings = other.DontChangeHardwareSettings;

                // The rows are rebuilt from clones of the source's result objects, so the copy
                // keeps the measured rows without sharing them.
                InitialTrans_Winding_DataTable();
                for (int i = 0; i < other.dt_Trans_Winding.Rows.Count; i++)
                {
                    // Inserting clone i at position i appends each row in turn, so the copy keeps
                    // the source's row order. Only the source's colObject results are read, and
                    // their clones provide the new cells.
                    Trans_Winding_Add((Transformer_WindingResistance_Result)((Transformer_WindingResistance_Result)other.dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colObject]).Clone(), i);
                }
            }
            /// <summary>
            /// Builds an empty table with one object-typed column per colTransWindingDataTable
            /// member, named after it. Other methods index cells by the member's integer value and
            /// GetXml reads by name, so this add order must match the enum's values.
            /// </summary>
            private void InitialTrans_Winding_DataTable()
            {
                dt_Trans_Winding = new DataTable();
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colTapNo.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colPhase.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colLabel.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colSide.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colTime.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colVDC.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colIDC.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colRact.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colErrorNom.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colError.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colRcorr.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colRdev.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colNextTap.ToString(), typeof(object));
                dt_Trans_Winding.Columns.Add(colTransWindingDataTable.colObject.ToString(), typeof(object));
            }
            /// <summary>
            /// Removes all rows and then zeroes the summary Contents through ResetValues.
            /// </summary>
            public void Trans_Winding_RemoveAll()
            {
                // Removing from the last index down keeps every index still to be visited valid.
                for (int i = dt_Trans_Winding.Rows.Count - 1; i >= 0; i--)
                {
                    Trans_Winding_RemoveAt(i);
                }
                ResetValues();
            }
            /// <summary>
            /// An index at or past the row count is ignored.
            /// </summary>
            public void Trans_Winding_RemoveAt(int index)
            {
                if (dt_Trans_Winding.Rows.Count > index)
                {
                    // The objects held in the row's cells are disposed before the row is dropped,
                    // so nothing else should keep using them.
                    Utilities.DisposeClear(dt_Trans_Winding.Rows[index]);
                    dt_Trans_Winding.Rows.RemoveAt(index);
                }
            }
            /// <summary>
            /// Generates new measurement rows for the taps that InsertTapMode offers. Nothing is
            /// added when its list is empty.
            /// </summary>
            public void Trans_Winding_Add()
            {
                // برای بدیه که جای اضافه شدن تپ عوض کنه
                // مثلا بین تپ 1 و تپ 2 تپ 3 بذاره
                int dividend = 0;
                // Clamps the selection into the table's range before it is used below.
                if (SelectedRowIndexOfTable < 0) { SelectedRowIndexOfTable = 0; }
                if (SelectedRowIndexOfTable >= dt_Trans_Winding.Rows.Count && dt_Trans_Winding.Rows.Count > 0) { SelectedRowIndexOfTable = dt_Trans_Winding.Rows.Count - 1; }
                // GetListForAdd returns the taps to add as key/value pairs and sets dividend,
                // through ref, to the row index where insertion starts.
                List<KeyValuePair<int, string>> list = InsertTapMode.GetListForAdd(dt_Trans_Winding.Rows.Count, TestObject.dt_Trans_TestObject, colTransTestObjectDataTable.colTapNo.ToString(), SelectedRowIndexOfTable, ref dividend);

                if (list.Count > 0)
                {
                    // Every tap adds a group of three rows, so the start index is snapped to a
                    // group boundary. This keeps new rows from splitting an existing group.
                    if (dividend % 3 != 0)
                    {
                        switch (InsertTapMode.InsertPosition)
                        {
                            case InsertPosition.BelowSelected:
                                // This rounds up to the next boundary, so a dividend of 4 becomes
                                // 4 + (3 - 1) = 6.
                                dividend += (3 - (dividend % 3));
                                break;

                            case InsertPosition.AboveSelected:
                                // This rounds down to the group start, so a dividend of 4 becomes
                                // 4 - 1 = 3.
                                dividend -= (dividend % 3);
                                break;
                        }
                    }

                    if (SelectedRowIndexOfTable < 0) { SelectedRowIndexOfTable = 0; }
                    if (SelectedRowIndexOfTable >= dt_Trans_Winding.Rows.Count && dt_Trans_Winding.Rows.Count > 0) { SelectedRowIndexOfTable = dt_Trans_Winding.Rows.Count - 1; }

                    // NoOfChecked is the number of taps that get rows. For example, a list of 4
                    // taps gives 12 rows.
                    int NoOfChecked = list.Count;

                    // When the side under test is not the tap-changer side (tap changer on S1 with
                    // LV tested, or on S2 with HV tested), or when TV is tested, only the first
                    // tap in the list is used. That yields a single group of three rows.
                    if ((TestObject.TapChngerSide == SideOfTransformer.S1 && SideOfTrans == WRTrans.LV) ||
                        (TestObject.TapChngerSide == SideOfTransformer.S2 && SideOfTrans == WRTrans.HV) ||
                        SideOfTrans == WRTrans.TV)
                    {
                        NoOfChecked = 1;
                    }
                    // The loop runs three rows per used tap, and each pass builds one result.
                    for (int i = 0; i < NoOfChecked * 3; i++)
                    {
                        // The result starts as tap "1", phase A. Its voltage text is
                        // Taps_FirstVoltage, unless the test object has exactly one tap, in which
                        // case it is UHV.
                        Transformer_WindingResistance_Result resis = new Transformer_WindingResistance_Result(XRioData, HardwareData, GlobalSetting, TestObject, "1", TransPhase.PhaseA, TestObject.NoOfTaps.Value != 1 ? TestObject.Taps_FirstVoltage.ToString() : TestObject.UHV.ToString());
                        // NextTap follows the sort direction by default. Only the phase-B block in
                        // phase order flips it.
                        resis.NextTap = InsertTapMode.SortDirection == SortDirection.Down ? TransNextTap.Down : TransNextTap.Up;
                        // Phase order gives three blocks of NoOfChecked rows. With taps t0, t1, t2
                        // the rows are t0 t1 t2 for the first phase, then t2 t1 t0 for B, then t0
                        // t1 t2 for the last phase.
                        if (InsertTapMode.SortBy == SortBy.Phase)
                        {
                            // This is the first block, which walks the list forward. It is phase
                            // A, except that DoNotSort with a Down direction makes it phase C.
                            if (i < NoOfChecked)
                            {
                                resis.TapNo = list[i].Value.ToString();
                                resis.Phase.SText = InsertTapMode.InsertMode == InsertModes.DoNotSort && InsertTapMode.SortDirection == SortDirection.Down ? TransPhase.PhaseC.GetDescription() : TransPhase.PhaseA.GetDescription();
                                resis.ErrorNom.Value = Deviation.Value;
                                // With DoNotSort and Down, the first and third blocks swap phases
                                // C and A, and their labels become CA and AB.
                                if (InsertTapMode.InsertMode == InsertModes.DoNotSort && InsertTapMode.SortDirection == SortDirection.Down)
                                {
                                    // Line-to-line labels (AB, BC, CA) are used when HV is tested
                                    // with VecGS1 D or Y, or LV with VecGS2 D, Y or Z. Otherwise
                                    // the label is the phase's description.
                                    if ((SideOfTrans == WRTrans.HV && (TestObject.VecGS1 == VectorGroupS1.D || TestObject.VecGS1 == VectorGroupS1.Y)) ||
                                        (SideOfTrans == WRTrans.LV && (TestObject.VecGS2 == VectorGroupS2.D || TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.Z)))
                                    {
                                        resis.Label.SText = "CA";
                                    }
                                    else
                                    {
                                        resis.Label.SText = TransPhase.PhaseC.GetDescription();
                                    }
                                }
                                else
                                {
                                    if ((SideOfTrans == WRTrans.HV && (TestObject.VecGS1 == VectorGroupS1.D || TestObject.VecGS1 == VectorGroupS1.Y)) ||
                                        (SideOfTrans == WRTrans.LV && (TestObject.VecGS2 == VectorGroupS2.D || TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.Z)))
                                    {
                                        resis.Label.SText = "AB";
                                    }
                                    else
                                    {
                                        resis.Label.SText = TransPhase.PhaseA.GetDescription();
                                    }
                                }
                            }
                            else if (i < 2 * NoOfChecked)
                            {
                                // The second block walks the list backwards. With NoOfChecked 3, i
                                // = 3, 4, 5 pick list[2], list[1], list[0].
                                resis.TapNo = list[2 * NoOfChecked - (i + 1)].Value.ToString();
                                resis.Phase.SText = TransPhase.PhaseB.GetDescription();
                                resis.ErrorNom.Value = Deviation.Value;
                                if ((SideOfTrans == WRTrans.HV && (TestObject.VecGS1 == VectorGroupS1.D || TestObject.VecGS1 == VectorGroupS1.Y)) ||
                                (SideOfTrans == WRTrans.LV && (TestObject.VecGS2 == VectorGroupS2.D || TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.Z)))
                                {
                                    resis.Label.SText = "BC";
                                }
                                else
                                {
                                    resis.Label.SText = TransPhase.PhaseB.GetDescription();
                                }
                                // Because this block runs the taps in reverse, its NextTap is the
                                // opposite of the default direction.
                                resis.NextTap = InsertTapMode.SortDirection == SortDirection.Down ? TransNextTap.Up : TransNextTap.Down;
                            }
                            else
                            {
                                // The third block walks the list forward again, with i - 2 *
                                // NoOfChecked mapping i = 6, 7, 8 to list[0], list[1], list[2].
                                resis.TapNo = list[i - 2 * NoOfChecked].Value.ToString();
                                resis.Phase.SText = InsertTapMode.InsertMode == InsertModes.DoNotSort && InsertTapMode.SortDirection == SortDirection.Down ? TransPhase.PhaseA.GetDescription() : TransPhase.PhaseC.GetDescription();
                                resis.ErrorNom.Value = Deviation.Value;
                                if (InsertTapMode.InsertMode == InsertModes.DoNotSort && InsertTapMode.SortDirection == SortDirection.Down)
                                {
                                    if ((SideOfTrans == WRTrans.HV && (TestObject.VecGS1 == VectorGroupS1.D || TestObject.VecGS1 == VectorGroupS1.Y)) ||
                                        (SideOfTrans == WRTrans.LV && (TestObject.VecGS2 == VectorGroupS2.D || TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.Z)))
                                    {
                                        resis.Label.SText = "AB";
                                    }
                                    else
                                    {
                                        resis.Label.SText = TransPhase.PhaseA.GetDescription();
                                    }
                                }
                                else
                                {
                                    if ((SideOfTrans == WRTrans.HV && (TestObject.VecGS1 == VectorGroupS1.D || TestObject.VecGS1 == VectorGroupS1.Y)) ||
                                        (SideOfTrans == WRTrans.LV && (TestObject.VecGS2 == VectorGroupS2.D || TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.Z)))
                                    {
                                        resis.Label.SText = "CA";
                                    }
                                    else
                                    {
                                        resis.Label.SText = TransPhase.PhaseC.GetDescription();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Tap order keeps the three phases of each tap together. i / 3 selects
                            // the tap and i % 3 selects phase A, B or C, so with two taps the rows
                            // are t0A t0B t0C t1A t1B t1C.
                            resis.TapNo = list[i / 3].Value.ToString();
                            resis.Phase.SText = i % 3 == 0 ? TransPhase.PhaseA.GetDescription() : i % 3 == 1 ? TransPhase.PhaseB.GetDescription() : TransPhase.PhaseC.GetDescription();
                            resis.ErrorNom.Value = Deviation.Value;
                            if ((SideOfTrans == WRTrans.HV && (TestObject.VecGS1 == VectorGroupS1.Y || TestObject.VecGS1 == VectorGroupS1.D)) ||
                                (SideOfTrans == WRTrans.LV && (TestObject.VecGS2 == VectorGroupS2.Y || TestObject.VecGS2 == VectorGroupS2.D || TestObject.VecGS2 == VectorGroupS2.Z)))
                            {
                                // The label rule is the same as in phase order, picked here by i %
                                // 3.
                                resis.Label.SText = i % 3 == 0 ? "AB" : i % 3 == 1 ? "BC" : "CA";
                            }
                            else
                            {
                                resis.Label.SText = i % 3 == 0 ? TransPhase.PhaseA.GetDescription() : i % 3 == 1 ? TransPhase.PhaseB.GetDescription() : TransPhase.PhaseC.GetDescription();
                            }
                        }
                        // Every generated row is stamped with the side currently selected for the
                        // test.
                        resis.Side = SideOfTrans;
                        Trans_Winding_Add(resis, dividend);
                        // Advancing the insert index keeps the new rows in generation order,
                        // starting at the snapped position.
                        dividend++;
                    }
                }
            }
            /// <summary>
            /// Builds a row whose cells reference the result's own members rather than copies.
            /// Edits made through the Content-type cells therefore reach the result directly.
            /// </summary>
            public void Trans_Winding_Add(Transformer_WindingResistance_Result data, int pos)
            {
                DataRow row = dt_Trans_Winding.NewRow();
                row[(int)colTransWindingDataTable.colTapNo] = data.TapNo;
                // TapNo, Side and NextTap go in as values, while Phase, Label and the Content
                // members go in as shared objects. That is why SavePrimitivesOfDataTable copies
                // back only the first three.
                row[(int)colTransWindingDataTable.colPhase] = data.Phase;
                row[(int)colTransWindingDataTable.colLabel] = data.Label;
                row[(int)colTransWindingDataTable.colSide] = data.Side;
                row[(int)colTransWindingDataTable.colTime] = data.Time;
                row[(int)colTransWindingDataTable.colVDC] = data.VDC;
                row[(int)colTransWindingDataTable.colIDC] = data.IDC;
                row[(int)colTransWindingDataTable.colRact] = data.Ract;
                row[(int)colTransWindingDataTable.colErrorNom] = data.ErrorNom;
                row[(int)colTransWindingDataTable.colError] = data.Error;
                row[(int)colTransWindingDataTable.colRcorr] = data.Rcorr;
                row[(int)colTransWindingDataTable.colRdev] = data.Rdev;
                row[(int)colTransWindingDataTable.colNextTap] = data.NextTap;
                // The colObject cell holds the result itself. The copy constructor, the
                // calculations and GetXml all recover it from here.
                row[(int)colTransWindingDataTable.colObject] = data;


                // DataRowCollection.InsertAt appends the row when pos is past the last index, so
                // an oversized position does not fail.
                dt_Trans_Winding.Rows.InsertAt(row, pos);

            }
            /// <summary>
            /// Fills the temperature-corrected resistance of HV rows as Ract times
            /// TestObject.CorrectionFactorTemp. For example, a Ract of 0.5 with a factor of 1.1
            /// gives an Rcorr of 0.55.
            /// </summary>
            public void CalcResistanceByTempereture()
            {
                for (int i = 0; i < dt_Trans_Winding.Rows.Count; i++)
                {
                    // The side is matched by its enum name, so LV and TV rows are skipped here.
                    if (((Transformer_WindingResistance_Result)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colObject]).Side.ToString() == "HV")
                    {
                        // A row with Ract 0 keeps its existing Rcorr.
                        if (((Content)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colRact]).Value != 0)
                        {
                            // The chained assignment also sets this object's Rcorr, so after the
                            // loop it holds the value of the last HV row that was corrected.
                            Rcorr.Value = ((Content)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colRcorr]).Value =
                                ((Content)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colRact]).Value * TestObject.CorrectionFactorTemp.Value;
                        }
                    }
                }

            }
            /// <summary>
            /// Does the same for LV rows, using CorrectionFactorTemp_W2. This object's Rcorr again
            /// ends with the last corrected LV value.
            /// </summary>
            public void CalcResistanceByTempereture_W2()
            {
                for (int i = 0; i < dt_Trans_Winding.Rows.Count; i++)
                {
                    if (((Transformer_WindingResistance_Result)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colObject]).Side.ToString() == "LV")
                    {
                        if (((Content)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colRact]).Value != 0)
                        {
                            Rcorr.Value = ((Content)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colRcorr]).Value =
                                ((Content)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colRact]).Value * TestObject.CorrectionFactorTemp_W2.Value;
                        }
                    }
                }

            }
            /// <summary>
            /// Sets each measured row's Rdev to its percent deviation from the other extreme of its
            /// tap-and-side group, measured against the group's mid-range. It reads Rcorr as it
            /// stands, so the temperature-correction methods should run first.
            /// </summary>
            public void CalculateRdevWindingResistance()
            {
                List<TapSideSum> tapSideSum = new List<TapSideSum>();
                // ایجاد جدول خلاصه
                for (int i = 0; i < dt_Trans_Winding.Rows.Count; i++)
                {
                    Transformer_WindingResistance_Result windingResistance = (Transformer_WindingResistance_Result)dt_Trans_Winding.Rows[i][(int)colTransWindingDataTable.colObject];
                    // A group is only started at a row whose Ract is nonzero. That row's Rcorr
                    // seeds both Min and Max.
                    if (windingResistance.Ract.Value != 0)
                    {
                        // Groups are keyed by the TapNo string together with Side, so equal tap
                        // numbers on different sides stay separate.
                        var findTapSideSum = tapSideSum.FirstOrDefault(r => r.TapNo == windingResistance.TapNo && r.Side == windingResistance.Side);
                        if (findTapSideSum == null)
                        {
                            findTapSideSum = new TapSideSum()
                            {
                                TapNo = windingResistance.TapNo,
                                Side = windingResistance.Side,
                                Min = windingResistance.Rcorr.Value,
                                Max = windingResistance.Rcorr.Value
                            };
                            tapSideSum.Add(findTapSideSum);
                            // A new group scans only the rows after its first one, because earlier
                            // rows with the same key would already have created it.
                            for (int j = i + 1; j < dt_Trans_Winding.Rows.Count; j++)
                            {
                                Transformer_WindingResistance_Result windingResistance2 = (Transformer_WindingResistance_Result)dt_Trans_Winding.Rows[j][(int)colTransWindingDataTable.colObject];
                                // Later rows join Min and Max only when their Rcorr is nonzero.
                                if (windingResistance.TapNo == windingResistance2.TapNo && windingResistance.Side == windingResistance2.Side && windingResistance2.Rcorr.Value != 0)
                                {
                                    findTapSideSum.Min = Math.Min(findTapSideSum.Min, windingResistance2.Rcorr.Value);
                                    findTapSideSum.Max = Math.Max(findTapSideSum.Max, windingResistance2.Rcorr.Value);
                                }
                            }
                        }
                    }
                }
                // Rows with Ract 0 are not matched here, so their Rdev stays unchanged.
                for (int i = 0; i < tapSideSum.Count; i++)
                {
                    for (int j = 0; j < dt_Trans_Winding.Rows.Count; j++)
                    {
                        Transformer_WindingResistance_Result windingResistance2 = (Transformer_WindingResistance_Result)dt_Trans_Winding.Rows[j][(int)colTransWindingDataTable.colObject];
                        if (windingResistance2.Ract.Value != 0 && tapSideSum[i].TapNo == windingResistance2.TapNo && tapSideSum[i].Side == windingResistance2.Side)
                        {
                            // Each row is compared with the extreme farther from it. With Rcorr
                            // values 1.00, 1.02 and 1.04 the mid-range is 1.02: the 1.04 row gets
                            // (1.04 - 1.00) / 1.02 * 100 = 3.92%, and the 1.00 row gets -3.92%.
                            if (Math.Abs(tapSideSum[i].Min - windingResistance2.Rcorr.Value) > Math.Abs(tapSideSum[i].Max - windingResistance2.Rcorr.Value))
                            {
                                windingResistance2.Rdev.Value = (windingResistance2.Rcorr.Value - tapSideSum[i].Min) / ((tapSideSum[i].Max + tapSideSum[i].Min) / 2) * 100;
                            }
                            else
                            {
                                // On a tie the Max branch is taken, so the 1.02 row above gets
                                // (1.02 - 1.04) / 1.02 * 100 = -1.96%.
                                windingResistance2.Rdev.Value = (windingResistance2.Rcorr.Value - tapSideSum[i].Max) / ((tapSideSum[i].Max + tapSideSum[i].Min) / 2) * 100;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// اگر محتوا یا جدول تغییر کند این تابع برای ذخیره تغییرات در رشته ها و دیتاتیبل اجرا می شه
            /// </summary>
            /// <param name="rowIndex">اندیس ردیفی که تغییر در آن به وجود آمده است</param>
            /// <param name="columnIndex">اندیس ستونی که تغییر در آن به وجود آمده است</param>
            public void SavePrimitivesOfDataTable(int rowIndex, int columnIndex)
            {
                // Reads the edited row and writes its value-type cells back into the row's result
                // object.
                DataRow row = dt_Trans_Winding.Rows[rowIndex];
                Transformer_WindingResistance_Result windingResistance = ((Transformer_WindingResistance_Result)row[(int)colTransWindingDataTable.colObject]);
                // TapNo is stored as a string, so it is copied back as the cell's text.
                windingResistance.TapNo = row[(int)colTransWindingDataTable.colTapNo].ToString();
                // Enum.Parse needs the cell text to be a member name (or number) of WRTrans, and
                // likewise TransNextTap below, or it throws.
                windingResistance.Side = (WRTrans)Enum.Parse(typeof(WRTrans), row[(int)colTransWindingDataTable.colSide].ToString());
                windingResistance.NextTap = (TransNextTap)Enum.Parse(typeof(TransNextTap), row[(int)colTransWindingDataTable.colNextTap].ToString());

            }
            /// <summary>
            /// پاک کردن تمام ارور ها
            /// </summary>
            public void ClearErrors()
            {
                // Every call uses ?., so clearing does nothing for members already nulled by
                // Dispose.
                ErrorWarnings?.Clear();
                ITest?.ClearErrors();
                StateTime?.ClearErrors();
                Ract?.ClearErrors();
                Rdev?.ClearErrors();
                Rcorr?.ClearErrors();
                IDC?.ClearErrors();
                VDC?.ClearErrors();
                Error?.ClearErrors();
                Time?.ClearErrors();
                Deviation?.ClearErrors();
                DeviationTime?.ClearErrors();
                StableTime?.ClearErrors();
                InsertTapMode?.ClearErrors();
            }
            /// <summary>
            /// Returns a deep-enough copy through the copy constructor, whose summary lists what
            /// stays shared.
            /// </summary>
            public object Clone()
            {
                return new Transformer_WindingResistance(this);
            }
            /// <summary>
            /// Releases what this instance owns. Any exception raised along the way is caught and
            /// ignored.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    // These three are shared with copies made by the copy constructor, so they are
                    // only dereferenced here, not disposed.
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;

                    ErrorWarnings?.Clear(); ErrorWarnings = null;
                    // Each Content and the insert model is disposed and then nulled, which is why
                    // the null-conditional calls elsewhere find nothing to do afterwards.
                    ITest?.Dispose(); ITest = null;
                    StateTime?.Dispose(); StateTime = null;
                    Ract?.Dispose(); Ract = null;
                    Rdev?.Dispose(); Rdev = null;
                    Rcorr?.Dispose(); Rcorr = null;
                    IDC?.Dispose(); IDC = null;
                    VDC?.Dispose(); VDC = null;
                    Error?.Dispose(); Error = null;
                    Time?.Dispose(); Time = null;
                    Deviation?.Dispose(); Deviation = null;
                    DeviationTime?.Dispose(); DeviationTime = null;
                    StableTime?.Dispose(); StableTime = null;
                    InsertTapMode?.Dispose(); InsertTapMode = null;
                    // The objects inside the remaining rows are disposed before the table
                    // reference is dropped.
                    if (dt_Trans_Winding?.Rows != null) { Utilities.DisposeClear(dt_Trans_Winding.Rows); }
                    dt_Trans_Winding = null;

                }
                catch (Exception)
                {

                }

            }
            /// <summary>
            /// Gathers this object's warnings followed by those of every Content and of
            /// InsertTapMode. Members are used without null checks here, so this needs an
            /// undisposed instance.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                // A new list is built, so adding the Content errors does not grow ErrorWarnings
                // itself.
                var vs = new List<ErrorWarning>(ErrorWarnings);
                vs.AddRange(ITest.GetErrors());
                vs.AddRange(StateTime.GetErrors());
                vs.AddRange(Ract.GetErrors());
                vs.AddRange(Rdev.GetErrors());
                vs.AddRange(Rcorr.GetErrors());
                vs.AddRange(IDC.GetErrors());
                vs.AddRange(VDC.GetErrors());
                vs.AddRange(Error.GetErrors());
                vs.AddRange(Time.GetErrors());
                vs.AddRange(Deviation.GetErrors());
                vs.AddRange(DeviationTime.GetErrors());
                vs.AddRange(StableTime.GetErrors());
                vs.AddRange(InsertTapMode.GetErrors());
                return vs;

            }
            /// <summary>
            /// Writes the test settings, chart and mode flags, and the rows of dt_Trans_Winding as
            /// a dt_Trans_Winding element with one Result per row, the layout LoadXml reads.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // Each Content is written under its property name and receives forReport.
                // InsertTapMode.GetXml is called without it.
                XElement winding = new XElement(XName.Get("WindingResistance"));
                winding.Add(new XElement(XName.Get("ITest"), ITest.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("Ract"), Ract.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("Rdev"), Rdev.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("Rcorr"), Rcorr.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("IDC"), IDC.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("VDC"), VDC.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("Error"), Error.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("Time"), Time.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("Deviation"), Deviation.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("DeviationTime"), DeviationTime.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("StableTime"), StableTime.GetXml(forReport)));
                winding.Add(new XElement(XName.Get("SelectedRowIndexOfTable"), SelectedRowIndexOfTable));
                winding.Add(new XElement(XName.Get("ChartPhaseComparision"), ChartPhaseComparision));
                winding.Add(new XElement(XName.Get("ChartRact"), ChartRact));
                winding.Add(new XElement(XName.Get("SideOfTrans"), SideOfTrans));
                winding.Add(new XElement(XName.Get("Report"), Report));
                winding.Add(new XElement(XName.Get("CurrentMeasurmentMode"), CurrentMeasurmentMode));
                winding.Add(new XElement(XName.Get("VoltageMeasurmentMode"), VoltageMeasurmentMode));
                winding.Add(new XElement(XName.Get("Trans_dt_EqualTap_Winding"), Trans_dt_EqualTap_Winding));
                winding.Add(new XElement(XName.Get("InsertTapMode"), InsertTapMode.GetXml()));
                winding.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                // Each row contributes its colObject result's XML, in table order. The
                // Content-type cells are not written separately, since they belong to those
                // results.
                winding.Add(new XElement(XName.Get("dt_Trans_Winding"), dt_Trans_Winding.Rows.Cast<DataRow>().Select(r => (r[colTransWindingDataTable.colObject.ToString()] as Transformer_WindingResistance_Result).GetXml(forReport))));
                return winding;
            }
        }
    }
}
