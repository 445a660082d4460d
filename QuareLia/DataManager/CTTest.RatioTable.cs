/*
 * Builds and maintains the ratio-table test of a current-transformer core. Its main store is a
 * DataTable in which every burden level gets four rows, flagged as ratio, phase, composite or FS.
 * Four DataViews filter the table by those flags. The constructor creates the columns, generates
 * the rows from the test object's burden and builds the views. SetMinMaxOfRatioTableCells then
 * copies limits from fixed accuracy matrices into the cells, chosen by core type and class. The
 * table and the hardware settings round-trip through GetXml and LoadXml, and LoadXml recomputes
 * the limits after reading.
 */
using QuareLia.Arithmetic;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class CTTest
    {
        public partial class CT_RatioTable : IDisposable, ICloneable, Interfaces.IXmlProvider, Interfaces.IErrorWarningProvider
        {
            /// <summary>
            /// Stores the shared containers and the test object, sets the default settings, fills
            /// the three limit matrices and generates the table. TestObject must already be
            /// assigned when Initial_DataTableRows runs, because that method reads its burden and
            /// CosPhi.
            /// </summary>
            public CT_RatioTable(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CT_TestObject testObject)
            {
                ErrorWarnings = new List<ErrorWarning>();

                XRioData = xRioData;

                HardwareData = hardwareData;

                GlobalSetting = globalSetting;

                TestObject = testObject;

                //تنظیمات تست پیش فرض
                Vtest = 20;
                // Default test settings, together with Vtest = 20 just above. LoadXml overwrites
                // any of them that appear in a saved document.
                StateTime = 20;
                Bin1 = false;
                Bin10 = false;
                Bin9 = false;
                SecondaryVoltage = RatioTableSecondaryVoltage.Actual;
                PrimaryVoltage = RatioTablePrimaryVoltage.Wet4_5v;
                SecondaryCurrent = RatioTablSecondaryCurrent.Actual;
                DontChangeHardwareSettings = false;
                //ماتریس های حدود دقت
                Matrix_Measuring_Ratio = new MatrixCT(8, 7);

                // Ratio limits for measuring cores, 8 rows by 7 columns. The row is the
                // TestSettingClass value. Columns 0 to 6 feed the 1%, 5%, 10%, 20%, 50%, 100% and
                // 120% cells, in that order, as symmetric limits: an entry of 0.75 becomes Max
                // 0.75 and Min -0.75.
                Matrix_Measuring_Ratio[0, 0] = 1000;
                Matrix_Measuring_Ratio[0, 1] = 0.4;
                Matrix_Measuring_Ratio[0, 2] = 1000;
                Matrix_Measuring_Ratio[0, 3] = 0.2;
                Matrix_Measuring_Ratio[0, 4] = 1000;
                Matrix_Measuring_Ratio[0, 5] = 0.1;
                Matrix_Measuring_Ratio[0, 6] = 0.1;

                Matrix_Measuring_Ratio[1, 0] = 1000;
                Matrix_Measuring_Ratio[1, 1] = 0.75;
                Matrix_Measuring_Ratio[1, 2] = 1000;
                Matrix_Measuring_Ratio[1, 3] = 0.35;
                Matrix_Measuring_Ratio[1, 4] = 1000;
                Matrix_Measuring_Ratio[1, 5] = 0.2;
                Matrix_Measuring_Ratio[1, 6] = 0.2;

                Matrix_Measuring_Ratio[2, 0] = 0.75;
                Matrix_Measuring_Ratio[2, 1] = 0.35;
                Matrix_Measuring_Ratio[2, 2] = 1000;
                Matrix_Measuring_Ratio[2, 3] = 0.2;
                Matrix_Measuring_Ratio[2, 4] = 1000;
                Matrix_Measuring_Ratio[2, 5] = 0.2;
                Matrix_Measuring_Ratio[2, 6] = 0.2;

                Matrix_Measuring_Ratio[3, 0] = 1000;
                Matrix_Measuring_Ratio[3, 1] = 1.5;
                Matrix_Measuring_Ratio[3, 2] = 1000;
                Matrix_Measuring_Ratio[3, 3] = 0.75;
                Matrix_Measuring_Ratio[3, 4] = 1000;
                Matrix_Measuring_Ratio[3, 5] = 0.5;
                Matrix_Measuring_Ratio[3, 6] = 0.5;

                Matrix_Measuring_Ratio[4, 0] = 1.5;
                Matrix_Measuring_Ratio[4, 1] = 0.75;
                Matrix_Measuring_Ratio[4, 2] = 1000;
                Matrix_Measuring_Ratio[4, 3] = 0.5;
                Matrix_Measuring_Ratio[4, 4] = 1000;
                Matrix_Measuring_Ratio[4, 5] = 0.5;
                Matrix_Measuring_Ratio[4, 6] = 0.5;

                Matrix_Measuring_Ratio[5, 0] = 1000;
                Matrix_Measuring_Ratio[5, 1] = 3;
                Matrix_Measuring_Ratio[5, 2] = 1000;
                Matrix_Measuring_Ratio[5, 3] = 1.5;
                Matrix_Measuring_Ratio[5, 4] = 1000;
                Matrix_Measuring_Ratio[5, 5] = 1;
                Matrix_Measuring_Ratio[5, 6] = 1;

                Matrix_Measuring_Ratio[6, 0] = 1000;
                Matrix_Measuring_Ratio[6, 1] = 1000;
                Matrix_Measuring_Ratio[6, 2] = 1000;
                Matrix_Measuring_Ratio[6, 3] = 1000;
                Matrix_Measuring_Ratio[6, 4] = 3;
                Matrix_Measuring_Ratio[6, 5] = 1000;
                Matrix_Measuring_Ratio[6, 6] = 3;

                Matrix_Measuring_Ratio[7, 0] = 1000;
                Matrix_Measuring_Ratio[7, 1] = 1000;
                Matrix_Measuring_Ratio[7, 2] = 1000;
                Matrix_Measuring_Ratio[7, 3] = 1000;
                Matrix_Measuring_Ratio[7, 4] = 5;
                Matrix_Measuring_Ratio[7, 5] = 1000;
                Matrix_Measuring_Ratio[7, 6] = 5;

                // Phase limits for measuring cores, with the same shape, row index and column
                // mapping as Matrix_Measuring_Ratio. They are applied to the phase rows instead of
                // the ratio rows.
                Matrix_Measuring_Phase = new MatrixCT(8, 7);

                Matrix_Measuring_Phase[0, 0] = 1000;
                Matrix_Measuring_Phase[0, 1] = 15;
                Matrix_Measuring_Phase[0, 2] = 1000;
                Matrix_Measuring_Phase[0, 3] = 8;
                Matrix_Measuring_Phase[0, 4] = 1000;
                Matrix_Measuring_Phase[0, 5] = 5;
                Matrix_Measuring_Phase[0, 6] = 5;

                Matrix_Measuring_Phase[1, 0] = 1000;
                Matrix_Measuring_Phase[1, 1] = 30;
                Matrix_Measuring_Phase[1, 2] = 1000;
                Matrix_Measuring_Phase[1, 3] = 15;
                Matrix_Measuring_Phase[1, 4] = 1000;
                Matrix_Measuring_Phase[1, 5] = 10;
                Matrix_Measuring_Phase[1, 6] = 10;

                Matrix_Measuring_Phase[2, 0] = 30;
                Matrix_Measuring_Phase[2, 1] = 15;
                Matrix_Measuring_Phase[2, 2] = 1000;
                Matrix_Measuring_Phase[2, 3] = 10;
                Matrix_Measuring_Phase[2, 4] = 1000;
                Matrix_Measuring_Phase[2, 5] = 10;
                Matrix_Measuring_Phase[2, 6] = 10;

                Matrix_Measuring_Phase[3, 0] = 1000;
                Matrix_Measuring_Phase[3, 1] = 90;
                Matrix_Measuring_Phase[3, 2] = 1000;
                Matrix_Measuring_Phase[3, 3] = 45;
                Matrix_Measuring_Phase[3, 4] = 1000;
                Matrix_Measuring_Phase[3, 5] = 30;
                Matrix_Measuring_Phase[3, 6] = 30;

                Matrix_Measuring_Phase[4, 0] = 90;
                Matrix_Measuring_Phase[4, 1] = 45;
                Matrix_Measuring_Phase[4, 2] = 1000;
                Matrix_Measuring_Phase[4, 3] = 30;
                Matrix_Measuring_Phase[4, 4] = 1000;
                Matrix_Measuring_Phase[4, 5] = 30;
                Matrix_Measuring_Phase[4, 6] = 30;

                Matrix_Measuring_Phase[5, 0] = 1000;
                Matrix_Measuring_Phase[5, 1] = 180;
                Matrix_Measuring_Phase[5, 2] = 1000;
                Matrix_Measuring_Phase[5, 3] = 90;
                Matrix_Measuring_Phase[5, 4] = 1000;
                Matrix_Measuring_Phase[5, 5] = 60;
                Matrix_Measuring_Phase[5, 6] = 60;

                Matrix_Measuring_Phase[6, 0] = 1000;
                Matrix_Measuring_Phase[6, 1] = 1000;
                Matrix_Measuring_Phase[6, 2] = 1000;
                Matrix_Measuring_Phase[6, 3] = 1000;
                Matrix_Measuring_Phase[6, 4] = 1000;
                Matrix_Measuring_Phase[6, 5] = 1000;
                Matrix_Measuring_Phase[6, 6] = 1000;

                Matrix_Measuring_Phase[7, 0] = 1000;
                Matrix_Measuring_Phase[7, 1] = 1000;
                Matrix_Measuring_Phase[7, 2] = 1000;
                Matrix_Measuring_Phase[7, 3] = 1000;
                Matrix_Measuring_Phase[7, 4] = 1000;
                Matrix_Measuring_Phase[7, 5] = 1000;
                Matrix_Measuring_Phase[7, 6] = 1000;

                // Limits for protection cores, 7 rows by 2 columns. The row is the
                // TestSettingClass value minus 8. Column 0 is the ratio limit and column 1 the
                // phase limit, and both are applied only to the 100% cell.
                Matrix_Protective_RatioPhase = new MatrixCT(7, 2);

                Matrix_Protective_RatioPhase[0, 0] = 1;
                Matrix_Protective_RatioPhase[0, 1] = 60;

                Matrix_Protective_RatioPhase[1, 0] = 3;
                Matrix_Protective_RatioPhase[1, 1] = 1000;

                Matrix_Protective_RatioPhase[2, 0] = 0.25;
                Matrix_Protective_RatioPhase[2, 1] = 1000;

                Matrix_Protective_RatioPhase[3, 0] = 1;
                Matrix_Protective_RatioPhase[3, 1] = 1000;

                Matrix_Protective_RatioPhase[4, 0] = 0.5;
                Matrix_Protective_RatioPhase[4, 1] = 30;

                Matrix_Protective_RatioPhase[5, 0] = 1;
                Matrix_Protective_RatioPhase[5, 1] = 60;

                Matrix_Protective_RatioPhase[6, 0] = 1;
                Matrix_Protective_RatioPhase[6, 1] = 180;

                // The columns must exist before rows are added, so this order is required.
                // Initial_DataTableRows also builds the views.
                Initialize_DataTable();

                Initial_DataTableRows();
            }

            /// <summary>
            /// Copies only the settings and references. This constructor never builds a table,
            /// views or matrices, so Clone supplies them afterwards.
            /// </summary>
            public CT_RatioTable(CT_RatioTable other)
            {
                // ErrorWarnings is still null on the new instance, so the null-conditional makes
                // this clear do nothing. The list is then replaced by a clone of the source's
                // list.
                ErrorWarnings?.Clear();
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

                // The data containers and the test object are shared with the source, not
                // duplicated.
                XRioData = other.XRioData;

                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                TestObject = other.TestObject;
                StateTime = other.StateTime;
                Vtest = other.Vtest;
                Bin1 = other.Bin1;
                Bin10 = other.Bin10;
                Bin9 = other.Bin9;
                SecondaryVoltage = other.SecondaryVoltage;
                PrimaryVoltage = other.PrimaryVoltage;
                SecondaryCurrent = other.SecondaryCurrent;
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }

            #region Functions

            /// <summary>
            /// Creates 16 columns, all typed object, so cells can hold the result's value objects
            /// as well as plain booleans. The names come from the enum's ToString, and every lookup
            /// elsewhere uses the same ToString to find them.
            /// </summary>
            private void Initialize_DataTable()
            {
                dt_MainTable = new DataTable();

                dt_MainTable.Columns.Add(colCTRatioTable.colBurden.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.colPF.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.col1Percent.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.col5Percent.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.col10Percent.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.col20Percent.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.col50Percent.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.col100Percent.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.col120Percent.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.col200Percent.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.colDescription.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.colIsRatioDev.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.colIsPhaseDev.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.colIsCompositeDev.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.colIsFSDev.ToString(), typeof(object));

                dt_MainTable.Columns.Add(colCTRatioTable.colObject.ToString(), typeof(object));
            }

            /// <summary>
            /// مقادیر سطر بندی جدول را مقدار دهی می کند
            /// </summary>
            public void Initial_DataTableRows()
            {
                // Regenerates all rows from TestObject. The nominal burden is halved down to 1,
                // and a final group uses the actual burden. Each burden becomes four rows through
                // AddMultipleRowInDataTable.
                CT_RatioTable_Result rowdata;

                // ابتدا بار 100 % حسابی را در نظر می گیریم   مرحله1
                double burden = TestObject.Burden;
                double cosphi = TestObject.CosPhi;
                double rct = TestObject.MaxRct;
                double Isec = TestObject.SecondaryCurrent;
                double Isn = TestObject.PrimaryCurrent / TestObject.SecondaryCurrent;

                // بار بر حسب درصد
                double burden_PerCent = 100;

                // Earlier rows are disposed and removed first, so calling this again replaces the
                // table instead of appending to it.
                Utilities.DisposeClear(dt_MainTable.Rows);
                // A do-while, so at least one group is always added, even when the burden starts
                // below 1. Example with a burden of 15: the burdens are 15 (100%), 7.5 (50%), 3.75
                // (25%) and 1.875 (12.5%). Next, 0.9375 is snapped to 1 (6.25%). Then 0.5 fails
                // the loop test, leaving five groups.
                do
                {
                    rowdata = new CT_RatioTable_Result(XRioData, HardwareData, GlobalSetting, TestObject);

                    rowdata.Burden.Value = burden;
                    // Only burdens of 5 or more use the test object's CosPhi. In the example
                    // above, 15 and 7.5 get CosPhi, while 3.75, 1.875 and 1 get a power factor of
                    // 1.
                    rowdata.PowerFactor.Value = burden >= 5 ? TestObject.CosPhi : 1;
                    // The snapped 1 VA level gets a fixed text. Any other level shows its running
                    // percentage, such as "25% Nom. Burden".
                    rowdata.Description.SText = burden == 1 ? " Nom. Burden 1 VA" : burden_PerCent.ToString() + "% Nom. Burden";
                    AddMultipleRowInDataTable(rowdata);

                    //کاهش بار
                    if (burden / 2 > 0.5 && burden / 2 < 1.0)
                    {
                        // A half-burden between 0.5 and 1 is raised to exactly 1, so the smallest
                        // generated level is 1 and not a fraction. A half of exactly 0.5 or less
                        // is not raised, so the loop ends.
                        burden = 1;
                    }
                    else
                    {
                        burden /= 2;
                    }

                    burden_PerCent /= 2;
                }
                while (burden >= 1);
                //برای بار دوم که درصد اتکیوال است   مرحله2
                rowdata = new CT_RatioTable_Result(XRioData, HardwareData, GlobalSetting, TestObject);
                // A last group for the actual burden is always appended after the nominal series,
                // using CosPhi whatever its size.
                rowdata.Description.SText = "100% Actual. Burden";
                rowdata.Burden.Value = TestObject.ActualBurden;
                rowdata.PowerFactor.Value = TestObject.CosPhi;
                AddMultipleRowInDataTable(rowdata);
                // The views are rebuilt over the new rows.
                CreateDataViews();
            }

            /// <summary>
            /// Adds four clones of one result, in the order ratio, phase, composite, FS, with
            /// exactly one flag set in each. Every view therefore gets one row per burden group,
            /// and the row at index i in each view refers to the same burden. The passed object
            /// itself is never stored, and it is left with only the FS flag set.
            /// </summary>
            private void AddMultipleRowInDataTable(CT_RatioTable_Result data)
            {
                data.IsRatioDev = true; data.IsPhaseDev = false; data.IsCompositeDev = false; data.IsFSDev = false;

                // Each row needs its own clone, because the flags on data are overwritten for the
                // next row.
                AddNewRowInDataTable((CT_RatioTable_Result)(data.Clone()));

                data.IsRatioDev = false; data.IsPhaseDev = true; data.IsCompositeDev = false; data.IsFSDev = false;

                AddNewRowInDataTable((CT_RatioTable_Result)(data.Clone()));

                data.IsRatioDev = false; data.IsPhaseDev = false; data.IsCompositeDev = true; data.IsFSDev = false;

                AddNewRowInDataTable((CT_RatioTable_Result)(data.Clone()));

                data.IsRatioDev = false; data.IsPhaseDev = false; data.IsCompositeDev = false; data.IsFSDev = true;

                AddNewRowInDataTable((CT_RatioTable_Result)(data.Clone()));
            }

            /// <summary>
            /// اضافه کردن یک سطر مقدار ماس به جدول
            /// </summary>
            public void AddNewRowInDataTable(CT_RatioTable_Result data)
            {
                // Copies the result's value objects into the cells by reference. Later edits
                // through the cells, such as setting Max, Min or Value, therefore change the
                // result object stored in colObject.
                DataRow row = dt_MainTable.NewRow();

                row[colCTRatioTable.colBurden.ToString()] = data.Burden;

                row[colCTRatioTable.colPF.ToString()] = data.PowerFactor;

                row[colCTRatioTable.col1Percent.ToString()] = data._1Per;

                row[colCTRatioTable.col5Percent.ToString()] = data._5Per;

                row[colCTRatioTable.col10Percent.ToString()] = data._10Per;

                row[colCTRatioTable.col20Percent.ToString()] = data._20Per;

                row[colCTRatioTable.col50Percent.ToString()] = data._50Per;

                row[colCTRatioTable.col100Percent.ToString()] = data._100Per;

                row[colCTRatioTable.col120Percent.ToString()] = data._120Per;

                row[colCTRatioTable.col200Percent.ToString()] = data._200Per;

                row[colCTRatioTable.colDescription.ToString()] = data.Description;

                row[colCTRatioTable.colIsRatioDev.ToString()] = data.IsRatioDev;

                row[colCTRatioTable.colIsPhaseDev.ToString()] = data.IsPhaseDev;

                row[colCTRatioTable.colIsCompositeDev.ToString()] = data.IsCompositeDev;

                row[colCTRatioTable.colIsFSDev.ToString()] = data.IsFSDev;

                // Stores the whole result so that other methods can recover it from a row or view
                // row.
                row[colCTRatioTable.colObject.ToString()] = data;

                dt_MainTable.Rows.Add(row);
            }

            public void ClearTestResult()
            {
                // Sets the measured value of every percentage cell to zero in all rows. The Max
                // and Min limits, the burden, the power factor and the description are left
                // unchanged.
                for (int i = 0; i < dt_MainTable.Rows.Count; i++)
                {
                    var rowdata = dt_MainTable.Rows[i][colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result;

                    rowdata._1Per.Value = 0;

                    rowdata._5Per.Value = 0;

                    rowdata._10Per.Value = 0;

                    rowdata._20Per.Value = 0;

                    rowdata._50Per.Value = 0;

                    rowdata._100Per.Value = 0;

                    rowdata._120Per.Value = 0;

                    rowdata._200Per.Value = 0;
                }
            }

            private void CreateDataViews()
            {
                // Each filter expression is just the name of a flag column, so a view shows the
                // rows whose flag is true. The views track later changes to dt_MainTable.
                DV_Ratio = new DataView(dt_MainTable);
                DV_Ratio.RowFilter = colCTRatioTable.colIsRatioDev.ToString();

                DV_Phase = new DataView(dt_MainTable);
                DV_Phase.RowFilter = colCTRatioTable.colIsPhaseDev.ToString();

                DV_Composite = new DataView(dt_MainTable);
                DV_Composite.RowFilter = colCTRatioTable.colIsCompositeDev.ToString();

                DV_FS = new DataView(dt_MainTable);
                DV_FS.RowFilter = colCTRatioTable.colIsFSDev.ToString();
            }

            /// <summary>
            /// محدوده ماکزیمم و مینیمم سلول های جدول را تعیین می کند
            /// </summary>
            public void SetMinMaxOfRatioTableCells()
            {
                // Limits are set only when the table, the ratio view and the phase view all
                // contain rows. Otherwise nothing changes.
                if (dt_MainTable.Rows.Count > 0)
                {
                    if (DV_Ratio.Count > 0)
                    {
                        if (DV_Phase.Count > 0)
                        {
                            // The class's enum value picks the matrix row. For protection cores 8
                            // is subtracted to index the 7-row protective matrix.
                            int index = (int)TestObject.TestSettingClass;
                            if (TestObject.CoreType == CoreTypes.Protection)
                            {
                                index -= 8;
                            }

                            // Walks the ratio and phase views in step by index. This relies on
                            // both views having one row per burden group.
                            for (int i = 0, count = DV_Ratio.Count; i < count; i++)
                            {
                                if (TestObject.CoreType == CoreTypes.Measurement)
                                {
                                    //ماکزیمم و مینیمم ردیف های جدول ، طبق ترتیب کلاس دقت
                                    if (i == 0 || (i == 1 && TestObject.TestSettingClass != TestSettingClasss._02s && TestObject.TestSettingClass != TestSettingClasss._05s) ||
                                        (i == 2 && TestObject.TestSettingClass != TestSettingClasss._3 && TestObject.TestSettingClass != TestSettingClasss._05))
                                    {
                                        // For measuring cores, limits go to the first burden group
                                        // in every class. The second group is skipped for classes
                                        // _02s and _05s, and the third for _3 and _05. Later
                                        // groups and the 200% cell never get limits here.
                                        var ratioRow = DV_Ratio[i][colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result;
                                        var phaseRow = DV_Phase[i][colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result;
                                        ratioRow._1Per.Max = Matrix_Measuring_Ratio[index, 0];
                                        ratioRow._1Per.Min = -Matrix_Measuring_Ratio[index, 0];
                                        ratioRow._5Per.Max = Matrix_Measuring_Ratio[index, 1];
                                        ratioRow._5Per.Min = -Matrix_Measuring_Ratio[index, 1];
                                        ratioRow._10Per.Max = Matrix_Measuring_Ratio[index, 2];
                                        ratioRow._10Per.Min = -Matrix_Measuring_Ratio[index, 2];
                                        ratioRow._20Per.Max = Matrix_Measuring_Ratio[index, 3];
                                        ratioRow._20Per.Min = -Matrix_Measuring_Ratio[index, 3];
                                        ratioRow._50Per.Max = Matrix_Measuring_Ratio[index, 4];
                                        ratioRow._50Per.Min = -Matrix_Measuring_Ratio[index, 4];
                                        ratioRow._100Per.Max = Matrix_Measuring_Ratio[index, 5];
                                        ratioRow._100Per.Min = -Matrix_Measuring_Ratio[index, 5];
                                        ratioRow._120Per.Max = Matrix_Measuring_Ratio[index, 6];
                                        ratioRow._120Per.Min = -Matrix_Measuring_Ratio[index, 6];

                                        phaseRow._1Per.Max = Matrix_Measuring_Phase[index, 0];
                                        phaseRow._1Per.Min = -Matrix_Measuring_Phase[index, 0];
                                        phaseRow._5Per.Max = Matrix_Measuring_Phase[index, 1];
                                        phaseRow._5Per.Min = -Matrix_Measuring_Phase[index, 1];
                                        phaseRow._10Per.Max = Matrix_Measuring_Phase[index, 2];
                                        phaseRow._10Per.Min = -Matrix_Measuring_Phase[index, 2];
                                        phaseRow._20Per.Max = Matrix_Measuring_Phase[index, 3];
                                        phaseRow._20Per.Min = -Matrix_Measuring_Phase[index, 3];
                                        phaseRow._50Per.Max = Matrix_Measuring_Phase[index, 4];
                                        phaseRow._50Per.Min = -Matrix_Measuring_Phase[index, 4];
                                        phaseRow._100Per.Max = Matrix_Measuring_Phase[index, 5];
                                        phaseRow._100Per.Min = -Matrix_Measuring_Phase[index, 5];
                                        phaseRow._120Per.Max = Matrix_Measuring_Phase[index, 6];
                                        phaseRow._120Per.Min = -Matrix_Measuring_Phase[index, 6];
                                    }
                                }

                                if (TestObject.CoreType == CoreTypes.Protection)
                                {
                                    //ماکزیمم و مینیمم ردیف های جدول ، طبق ترتیب کلاس دقت
                                    var ratioRow = DV_Ratio[i][colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result;
                                    // For protection cores, every burden group gets limits, but
                                    // only in its 100% ratio and phase cells.
                                    var phaseRow = DV_Phase[i][colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result;
                                    ratioRow._100Per.Max = Matrix_Protective_RatioPhase[index, 0];
                                    ratioRow._100Per.Min = -Matrix_Protective_RatioPhase[index, 0];
                                    phaseRow._100Per.Max = Matrix_Protective_RatioPhase[index, 1];
                                    phaseRow._100Per.Min = -Matrix_Protective_RatioPhase[index, 1];
                                }

                            }//end of loop

                            // For the listed classes, the 100% cell of the first FS row receives
                            // the test object's ALF. It becomes an upper limit on measuring cores
                            // and a lower limit on protection cores. Any other class leaves that
                            // cell unchanged.
                            switch (TestObject.TestSettingClass)
                            {
                                case TestSettingClasss._02s:
                                case TestSettingClasss._05s:
                                case TestSettingClasss._3:
                                case TestSettingClasss._05:
                                case TestSettingClasss._1:
                                case TestSettingClasss._5P10:
                                case TestSettingClasss._5P15:
                                case TestSettingClasss._5P20:
                                case TestSettingClasss._10P10:
                                case TestSettingClasss._10P15:
                                    {
                                        // The cell holds the Content object put there by
                                        // AddNewRowInDataTable, so setting Max or Min changes that
                                        // result directly.
                                        if (TestObject.CoreType == CoreTypes.Measurement)
                                        {
                                            (DV_FS[0][colCTRatioTable.col100Percent.ToString()] as Content).Max = TestObject.ALF;
                                        }
                                        else
                                        {
                                            (DV_FS[0][colCTRatioTable.col100Percent.ToString()] as Content).Min = TestObject.ALF;
                                        }
                                        break;
                                    }
                            }

                        }//end of if
                    }//end of if
                }//end of if
            }

            #endregion

            #region IDisposable
            /// <summary>
            /// Releases the shared references and the error list. Any exception inside is
            /// swallowed, so Dispose never throws. After this call, GetErrors and LoadXml would
            /// meet a null ErrorWarnings.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                }
                catch { }
            }
            #endregion

            /// <summary>
            /// Empties the list but keeps the instance, unlike Dispose, which sets it to null.
            /// </summary>
            public void ClearErrors()
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                }
            }

            public object Clone()
            {
                // The copy constructor leaves the matrices and the table unset, so they are added
                // here. The copy shares the three matrix instances with this object, but every row
                // holds a newly cloned result.
                var copy = new CT_RatioTable(this);
                copy.Matrix_Measuring_Ratio = Matrix_Measuring_Ratio;
                copy.Matrix_Measuring_Phase = Matrix_Measuring_Phase;
                copy.Matrix_Protective_RatioPhase = Matrix_Protective_RatioPhase;
                // The columns must be created before the copied rows are added, and the views must
                // be built after them.
                copy.Initialize_DataTable();
                foreach (DataRow row in dt_MainTable.Rows)
                {
                    var rowdata = row[colCTRatioTable.colObject.ToString()] as CT_RatioTable_Result;
                    copy.AddNewRowInDataTable((CT_RatioTable_Result)(rowdata.Clone()));
                }
                copy.CreateDataViews();
                return copy;
            }

            public List<ErrorWarning> GetErrors()
            {
                // Returns a new list, so callers can change it without affecting the stored
                // warnings.
                return new List<ErrorWarning>(ErrorWarnings);
            }

            public XElement GetXml(bool forReport = false)
            {
                // Writes the table, then the settings. The three enum settings go under the names
                // InputVoltage, OutputVoltage and InputCurrent, which LoadXml also accepts, along
                // with the property names.
                XElement test = new XElement(XName.Get("RatioTable"));
                test.Add(new XElement(Utilities.GetXml(dt_MainTable, "dt_MainTable", colCTRatioTable.colObject.ToString())));
                test.Add(new XElement(XName.Get("Vtest"), Vtest));
                test.Add(new XElement(XName.Get("StateTime"), StateTime));
                test.Add(new XElement(XName.Get("Bin1"), Bin1));
                test.Add(new XElement(XName.Get("Bin9"), Bin9));
                test.Add(new XElement(XName.Get("Bin10"), Bin10));
                test.Add(new XElement(XName.Get("InputVoltage"), SecondaryVoltage));
                test.Add(new XElement(XName.Get("OutputVoltage"), PrimaryVoltage));
                test.Add(new XElement(XName.Get("InputCurrent"), SecondaryCurrent));
                test.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                return test;
            }

            public void LoadXml(XElement xElement)
            {
                // Reads the child elements of a "RatioTable" element in document order, so a
                // setting's last occurrence wins. A root with any other name only adds a warning.
                string location = "RatioTable";
                try
                {
                    List<XElement> elements;
                    if (xElement.Name == location)
                    {
                        // Child nodes are cast to XElement one by one. Any exception during
                        // reading, such as from bool.Parse or Enum.Parse on unexpected text, ends
                        // the loop and falls to the catch. Values already read stay applied, and
                        // no limits are recomputed.
                        XElement element = (XElement)xElement.FirstNode;
                        while (element != null)
                        {
                            switch (element.Name.LocalName)
                            {
                                case "Vtest":
                                    Vtest = Utilities.ParseDouble(element, location, ErrorWarnings);
                                    break;
                                case "StateTime":
                                    StateTime = Utilities.ParseDouble(element, location, ErrorWarnings);
                                    break;
                                case "Bin1":
                                    Bin1 = bool.Parse(element.Value);
                                    break;
                                case "Bin9":
                                    Bin9 = bool.Parse(element.Value);
                                    break;
                                case "Bin10":
                                    Bin10 = bool.Parse(element.Value);
                                    break;
                                case "SecondaryVoltage":
                                case "InputVoltage":
                                    SecondaryVoltage = (RatioTableSecondaryVoltage)Enum.Parse(typeof(RatioTableSecondaryVoltage), element.Value);
                                    break;
                                case "PrimaryVoltage":
                                case "OutputVoltage":
                                    PrimaryVoltage = (RatioTablePrimaryVoltage)Enum.Parse(typeof(RatioTablePrimaryVoltage), element.Value);
                                    break;
                                case "SecondaryCurrent":
                                case "InputCurrent":
                                    SecondaryCurrent = (RatioTablSecondaryCurrent)Enum.Parse(typeof(RatioTablSecondaryCurrent), element.Value);
                                    break;
                                // Both element names load the table. Existing rows are disposed
                                // and replaced by one row per child element, each built with the
                                // current containers and test object.
                                case "dt_CT_RatioTable":
                                case "dt_MainTable":
                                    Utilities.DisposeClear(dt_MainTable.Rows);
                                    elements = element.Elements().ToList();
                                    for (int count = 0; count < elements.Count; count++)
                                    {
                                        CT_RatioTable_Result dataRow
                                            = new CT_RatioTable_Result(XRioData, HardwareData, GlobalSetting, TestObject);
                                        // A child named "Result" is read directly. Any other child
                                        // is unwrapped twice, by taking the first element of its
                                        // first element, before reading.
                                        if (elements[count].Name.LocalName == "Result")
                                        {
                                            dataRow.LoadXml(elements[count]);
                                        }
                                        else
                                        {
                                            dataRow.LoadXml((elements[count].FirstNode as XElement).FirstNode as XElement);
                                        }
                                        AddNewRowInDataTable(dataRow);
                                    }
                                    // The views are rebuilt so that they cover the loaded rows and
                                    // not the ones just removed.
                                    CreateDataViews();
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings = Utilities.ParseBool(element, location, ErrorWarnings);
                                    break;
                                default:
                                    // Unknown elements are recorded as warnings and skipped, and
                                    // reading continues with the next sibling.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", location, element.Name.LocalName,
                                        Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                    break;
                            }
                            element = (XElement)element.NextNode;
                        }
                        // Runs only after a successful read of a RatioTable element. It reapplies
                        // the accuracy limits, because loaded rows start without the limits this
                        // class sets.
                        SetMinMaxOfRatioTableCells();
                    }
                    else
                    {
                        // Reports the wrong root with its name and path, or empty strings when the
                        // element is null.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", location, (xElement == null ? "" : xElement.Name.LocalName),
                            (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // The same warning as for a wrong root, added when any exception stops
                    // reading.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", location, (xElement == null ? "" : xElement.Name.LocalName),
                        (xElement == null ? "" : Utilities.GetPath(xElement)), ErrorWarningTypes.Warning));
                }
            }
        }
    }
}
