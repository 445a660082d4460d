/*
 * Builds and maintains the turn-ratio result table dt_TTR for the nested turn-ratio/no-load test,
 * along with that test's error, clone, dispose and XML plumbing. Trans_TTR_Add asks InsertTapMode
 * which taps to add and where, creates three result rows per tap, inserts them with the row
 * overload, and then calls Calc_TTR_Nom to refill the nominal ratio and calculated voltage for
 * every row. Each row stores its result object in the colObject cell, and
 * SavePrimitivesOfDataTable and GetXml both read from it. The tap lookups assume
 * TestObject.TapNoList and TapVoltagList match entry for entry.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_VectorGroup_TurnRatio_NoLoadTest : System.IDisposable, System.ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region METHODS

            /// <summary>
            /// Returns the result of Calc_TTR_Nom, so it reports false when the table is empty or a
            /// calculated voltage is too high, even if rows were inserted.
            /// </summary>
            public bool Trans_TTR_Add()
            {
                int index = 0;
                // The selected row is clamped into the table's range before it is used below.
                if (SelectedRowIndexOfTable < 0) SelectedRowIndexOfTable = 0;
                // The Count > 0 guard keeps an empty table from setting the index to -1.
                if (SelectedRowIndexOfTable >= dt_TTR.Rows.Count && dt_TTR.Rows.Count > 0) SelectedRowIndexOfTable = dt_TTR.Rows.Count - 1;

                // GetListForAdd returns the taps to add and writes the starting insert row into
                // index through ref. Each Key indexes TapVoltagList and each Value is the tap
                // number text.
                var insertingList = InsertTapMode.GetListForAdd(dt_TTR.Rows.Count,
                                                                TestObject.dt_Trans_TestObject,
                                                                colTransTestObjectDataTable.colTapNo.ToString(),
                                                                SelectedRowIndexOfTable,
                                                                ref index);
                if (insertingList.Count > 0)
                {
                    // Snaps the insert row to a multiple of three so new rows never split an
                    // existing three-phase group. For example, index 4 becomes 6 when inserting
                    // below and 3 when inserting above. Other InsertPosition values leave it
                    // unchanged.
                    if (index % 3 != 0)
                    {
                        if (InsertTapMode.InsertPosition == InsertPosition.BelowSelected)
                        {
                            index += 3 - (index % 3);
                        }
                        else if (InsertTapMode.InsertPosition == InsertPosition.AboveSelected)
                        {
                            index -= index % 3;
                        }
                    }
                    if (SelectedRowIndexOfTable < 0)
                    {
                        SelectedRowIndexOfTable = 0;
                    }
                    else if (SelectedRowIndexOfTable >= dt_TTR.Rows.Count && dt_TTR.Rows.Count > 0)
                    {
                        SelectedRowIndexOfTable = dt_TTR.Rows.Count - 1;
                    }
                    int len = insertingList.Count;
                    // With the tap changer on S2 and the PriTert direction, only the first listed
                    // tap is used, which gives a single group of three rows.
                    if (TestObject.TapChngerSide == SideOfTransformer.S2 && Direction == TTRDirection.PriTert)
                    {
                        len = 1;
                    }

                    // Each created row is inserted at index, and then index advances, so the len*3
                    // rows end up contiguous in loop order.
                    for (int i = 0; i < len * 3; i++)
                    {
                        var newRes = new Transformer_VectorGroup_TurnRatio_NoLoadTest_Result(XRioData,
                                                                            HardwareData,
                                                                            GlobalSetting,
                                                            TestObject,
                                                            "", TTRDirection.PriSec, TransPhase.PhaseA);

                        // This default NextTap holds for the first and third phase blocks; the
                        // phase-B block reverses it further down.
                        newRes.NextTap = InsertTapMode.SortDirection == SortDirection.Up ? TransNextTap.Up : TransNextTap.Down;

                        // When sorting by phase, rows come in three blocks of len rows. The first
                        // phase takes the taps in list order, phase B takes them in reverse, and
                        // the last phase takes them in list order again. For len=2 with taps
                        // [t1,t2], i=0..5 gives t1, t2 on the first phase, then 2*2-(2+1)=1 gives
                        // t2 and 0 gives t1 on B, then t1, t2 on the last phase.
                        if (InsertTapMode.SortBy == SortBy.Phase)
                        {

                            if (i < len)
                            {

                                newRes.TapNo = insertingList[i].Value.ToString();
                                newRes.TapVoltage = TestObject.TapVoltagList[insertingList[i].Key];

                                // selectPhase starts the first block on phase C for an in-range
                                // downward insert, and on phase A otherwise. The third block then
                                // takes whichever of A and C is left.
                                newRes.Label.SText = newRes.Phase.SText = selectPhase().GetDescription();

                                newRes.Direction = Direction.GetDescription();
                                newRes.TestMethod.SText = TestMethod.GetDescription();
                                // CalcPhaseDisplacment refreshes the class-level PhaseNom, and
                                // that value is then copied into the new row.
                                CalcPhaseDisplacment();
                                newRes.PhaseNom.Value = PhaseNom.Value;
                            }
                            else if (i < 2 * len)
                            {

                                newRes.TapNo = insertingList[2 * len - (i + 1)].Value.ToString();
                                newRes.TapVoltage = TestObject.TapVoltagList[insertingList[2 * len - (i + 1)].Key];
                                newRes.Phase.SText = TransPhase.PhaseB.GetDescription();
                                newRes.Label.SText = TransPhase.PhaseB.GetDescription();

                                newRes.Direction = Direction.GetDescription();
                                newRes.TestMethod.SText = TestMethod.GetDescription();
                                CalcPhaseDisplacment();
                                newRes.PhaseNom.Value = PhaseNom.Value;
                                // Phase B walks the taps in reverse, so its NextTap runs against
                                // the sort direction.
                                newRes.NextTap = InsertTapMode.SortDirection == SortDirection.Up ? TransNextTap.Down : TransNextTap.Up;

                            }
                            else
                            {
                                newRes.TapNo = insertingList[i - 2 * len].Value.ToString();
                                newRes.TapVoltage = TestObject.TapVoltagList[insertingList[i - 2 * len].Key];
                                newRes.Label.SText = newRes.Phase.SText = (selectPhase() == TransPhase.PhaseC ? TransPhase.PhaseA : TransPhase.PhaseC).GetDescription();
                                newRes.Direction = Direction.GetDescription();
                                newRes.TestMethod.SText = TestMethod.GetDescription();
                                CalcPhaseDisplacment();
                                newRes.PhaseNom.Value = PhaseNom.Value;
                            }
                        }
                        else
                        {
                            // When sorting by tap, i/3 picks the tap and i%3 picks phase A, B or
                            // C. For example, i=4 gives the second tap on phase B.
                            newRes.TapNo = insertingList[i / 3].Value.ToString();
                            newRes.TapVoltage = TestObject.TapVoltagList[insertingList[i / 3].Key];
                            newRes.Label.SText = newRes.Phase.SText = i % 3 == 0 ? TransPhase.PhaseA.GetDescription() : (i % 3 == 1 ? TransPhase.PhaseB.GetDescription() : TransPhase.PhaseC.GetDescription());
                            newRes.Direction = Direction.GetDescription();
                            newRes.TestMethod.SText = TestMethod.GetDescription();
                            CalcPhaseDisplacment();
                            newRes.PhaseNom.Value = PhaseNom.Value;
                        }
                        Trans_TTR_Add(newRes, index);
                        index++;
                    }
                }
                // Runs even when nothing was inserted, so every call recomputes nominal values for
                // the whole table.
                return Calc_TTR_Nom();
                // A local function that reads InsertTapMode each time it is called.
                TransPhase selectPhase()
                {
                    if (InsertTapMode.InsertMode == InsertModes.InRange && InsertTapMode.SortDirection == SortDirection.Down)
                    {
                        return TransPhase.PhaseC;
                    }
                    return TransPhase.PhaseA;
                }
            }

            /// <summary>
            /// Copies the result's fields into a new row and stores the result object itself in
            /// colObject, where SavePrimitivesOfDataTable and GetXml read it back.
            /// DataRowCollection.InsertAt appends the row when pos is past the end.
            /// </summary>
            public void Trans_TTR_Add(Transformer_VectorGroup_TurnRatio_NoLoadTest_Result data, int pos)
            {
                DataRow newRow = dt_TTR.NewRow();
                newRow[colTransTTRDataTable.colTapNo.ToString()] = data.TapNo;
                newRow[colTransTTRDataTable.colTapVoltage.ToString()] = data.TapVoltage;
                newRow[colTransTTRDataTable.colTTRPhase.ToString()] = data.Phase;
                newRow[colTransTTRDataTable.colTTRLabel.ToString()] = data.Label;
                newRow[colTransTTRDataTable.colTTRDirection.ToString()] = data.Direction;
                newRow[colTransTTRDataTable.colTestMethod.ToString()] = data.TestMethod;
                newRow[colTransTTRDataTable.colAssessment.ToString()] = data.Assessment;
                newRow[colTransTTRDataTable.colVin.ToString()] = data.Vin;
                newRow[colTransTTRDataTable.colVcalc.ToString()] = data.Vcalc;
                newRow[colTransTTRDataTable.colRatioNom.ToString()] = data.RatioNom;
                newRow[colTransTTRDataTable.colPhaseNom.ToString()] = data.PhaseNom;
                newRow[colTransTTRDataTable.colMeaVoltage.ToString()] = data.MeaVoltage;
                newRow[colTransTTRDataTable.colRatioAct.ToString()] = data.RatioAct;
                newRow[colTransTTRDataTable.colRatioDev.ToString()] = data.RatioDev;
                newRow[colTransTTRDataTable.colPhaseAct.ToString()] = data.PhaseAct;
                newRow[colTransTTRDataTable.colPhaseDev.ToString()] = data.PhaseDev;
                newRow[colTransTTRDataTable.colNoLoad.ToString()] = data.NoLoad;
                newRow[colTransTTRDataTable.colNextTap.ToString()] = data.NextTap;
                newRow[colTransTTRDataTable.colObject.ToString()] = data;
                dt_TTR.Rows.InsertAt(newRow, pos);
            }

            /// <summary>
            /// Makes two passes over the rows. The first computes each row's nominal ratio with
            /// CalcTTR from the tap voltage and direction text, writes it to RatioNom right away,
            /// and derives the expected test voltage. The second writes Vcalc only if no row
            /// reached the limit. For a three-phase Y/Yn primary the line voltage is divided by √3.
            /// For example, VTestLL 400 and ratio 2 give 400/1.732/2 ≈ 115.5 V, which passes, while
            /// a delta primary gives 200 V and the method returns false. RatioNom values written
            /// before a failure stay in the table.
            /// </summary>
            public bool Calc_TTR_Nom()
            {
                if ((dt_TTR?.Rows.Count ?? 0) > 0)
                {
                    double dblTTR = 0;
                    List<double> CalcVoltage = new List<double>();
                    bool nominalNull = false;
                    int i = 0;
                    for (; i < dt_TTR?.Rows.Count; i++)
                    {
                        // The 1e16 placeholder keeps CalcVoltage aligned with row indices. Rows
                        // with no tap voltage keep it, and the second pass never writes it because
                        // it skips the same rows.
                        CalcVoltage.Add(1e16);
                        if (!string.IsNullOrEmpty(dt_TTR.Rows[i][colTransTTRDataTable.colTapVoltage.ToString()].ToString()))
                        {
                            dblTTR = CalcTTR(Convert.ToDouble(dt_TTR.Rows[i][colTransTTRDataTable.colTapVoltage.ToString()]),
                                           dt_TTR.Rows[i][colTransTTRDataTable.colTTRDirection.ToString()].ToString());
                            (dt_TTR.Rows[i][colTransTTRDataTable.colRatioNom.ToString()] as Content).Value = dblTTR;
                            if (TestObject.SinglePhase || !(TestObject.VecGS1 == VectorGroupS1.Y || TestObject.VecGS1 == VectorGroupS1.Yn))
                            {
                                CalcVoltage[i] = VTestLL.Value / (dblTTR);
                            }
                            else
                            {
                                if (dt_TTR.Rows.Count > i)
                                {
                                    CalcVoltage[i] = VTestLL.Value / Math.Sqrt(3) / (dblTTR);
                                }
                            }

                            if (CalcVoltage[i] >= 132) // 132 Volt value is defined as a maximum value because of Nominal Voltage 127 Volt
                            {
                                // The loop stops at the first offending row, so rows after it keep
                                // their previous RatioNom, and no Vcalc in the table is updated.
                                nominalNull = true;
                                break;
                            }
                        }
                    }
                    if (!nominalNull)
                    {
                        for (i = 0; i < dt_TTR?.Rows.Count; i++)
                        {
                            if (!string.IsNullOrEmpty(dt_TTR.Rows[i][colTransTTRDataTable.colTapVoltage.ToString()].ToString()))
                            {
                                (dt_TTR.Rows[i][colTransTTRDataTable.colVcalc.ToString()] as Content).Value = CalcVoltage[i];
                            }
                        }

                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Syncs an edited row back into its result object. Column 1 means the tap voltage
            /// changed, so the matching tap number is looked up; column 0 means the tap number
            /// changed, so the matching voltage is looked up. When no match is found, the other
            /// cell is left as it was.
            /// </summary>
            public void SavePrimitivesOfDataTable(int rowIndex, int columnIndex)
            {
                DataRow row = dt_TTR.Rows[rowIndex];
                if (columnIndex == 1)
                {

                    // The voltage is parsed and then printed again before the lookup, so "110.0"
                    // is searched as "110". It only matches if TapVoltagList stores the same text.
                    // The parse follows the current culture and throws on text that is not a
                    // number.
                    double volt = double.Parse(row[colTransTTRDataTable.colTapVoltage.ToString()].ToString());
                    int index = TestObject.TapVoltagList.IndexOf(volt.ToString());
                    if (index >= 0) row[colTransTTRDataTable.colTapNo.ToString()] = TestObject.TapNoList[index];

                }
                else if (columnIndex == 0)
                {
                    string tapNo = row[colTransTTRDataTable.colTapNo.ToString()].ToString();
                    int index = TestObject.TapNoList.IndexOf(tapNo);
                    if (index >= 0) row[colTransTTRDataTable.colTapVoltage.ToString()] = TestObject.TapVoltagList[index];
                }

                // The cast depends on every row having been created by the insert overload, which
                // stores a result object in colObject.
                var res = row[colTransTTRDataTable.colObject.ToString()]
                                        as Transformer_VectorGroup_TurnRatio_NoLoadTest_Result;

                res.TapNo = row[colTransTTRDataTable.colTapNo.ToString()].ToString();
                res.TapVoltage = row[colTransTTRDataTable.colTapVoltage.ToString()].ToString();
                res.Direction = row[colTransTTRDataTable.colTTRDirection.ToString()].ToString();
                res.Assessment = row[colTransTTRDataTable.colAssessment.ToString()].ToString();
                // Enum.Parse throws if the NextTap cell does not hold a TransNextTap name.
                res.NextTap = (TransNextTap)Enum.Parse(typeof(TransNextTap), row[colTransTTRDataTable.colNextTap.ToString()].ToString());
            }


            #endregion

            #region Cloning And Dispose And Xml

            /// <summary>
            /// Clears this test's own list and each parameter's errors. The null checks let it run
            /// after Dispose.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
                VTestLL?.ClearErrors();
                VTestLE?.ClearErrors();
                Phase?.ClearErrors();
                StateTime?.ClearErrors();
                VoltageCalc?.ClearErrors();
                TRnom?.ClearErrors();
                VoltageMeas?.ClearErrors();
                RatioAct?.ClearErrors();
                RatioDev?.ClearErrors();
                PhaseNom?.ClearErrors();
                PhaseAct?.ClearErrors();
                PhaseDev?.ClearErrors();
                NoLoadCurrent?.ClearErrors();
                InsertTapMode?.ClearErrors();
            }

            /// <summary>
            /// Copying is left to the copy constructor, which receives this instance.
            /// </summary>
            public object Clone()
            {
                return new Transformer_VectorGroup_TurnRatio_NoLoadTest(this);
            }

            /// <summary>
            /// Disposes each owned parameter and drops every reference, including the shared
            /// XRioData, HardwareData and GlobalSetting, which are only released, not disposed. Any
            /// exception is caught and ignored, so fields after the failing step can remain set.
            /// </summary>
            public void Dispose()
            {

                try
                {
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    VTestLL?.Dispose(); VTestLL = null;
                    VTestLE?.Dispose(); VTestLE = null;
                    Phase?.Dispose(); Phase = null;
                    StateTime?.Dispose(); StateTime = null;
                    VoltageCalc?.Dispose(); VoltageCalc = null;
                    TRnom?.Dispose(); TRnom = null;
                    VoltageMeas?.Dispose(); VoltageMeas = null;
                    RatioAct?.Dispose(); RatioAct = null;
                    RatioDev?.Dispose(); RatioDev = null;
                    PhaseNom?.Dispose(); PhaseNom = null;
                    PhaseAct?.Dispose(); PhaseAct = null;
                    PhaseDev?.Dispose(); PhaseDev = null;
                    NoLoadCurrent?.Dispose(); NoLoadCurrent = null;
                    InsertTapMode?.Dispose();InsertTapMode = null;
                    if (dt_TTR?.Rows != null) Utilities.DisposeClear(dt_TTR.Rows);
                    dt_TTR = null;
                }
                catch { }
            }
            /// <summary>
            /// Starts from a copy of this test's list and appends each parameter's errors in a
            /// fixed order. There are no null checks here, so every parameter and ErrorWarnings
            /// must still be set, which does not hold after Dispose.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> ret = new List<ErrorWarning>(ErrorWarnings);
                ret.AddRange(VTestLL.GetErrors());
                ret.AddRange(VTestLE.GetErrors());
                ret.AddRange(Phase.GetErrors());
                ret.AddRange(StateTime.GetErrors());
                ret.AddRange(VoltageCalc.GetErrors());
                ret.AddRange(TRnom.GetErrors());
                ret.AddRange(VoltageMeas.GetErrors());
                ret.AddRange(RatioAct.GetErrors());
                ret.AddRange(RatioDev.GetErrors());
                ret.AddRange(PhaseNom.GetErrors());
                ret.AddRange(PhaseAct.GetErrors());
                ret.AddRange(PhaseDev.GetErrors());
                ret.AddRange(NoLoadCurrent.GetErrors());
                ret.AddRange(InsertTapMode.GetErrors());

                return ret;
            }

            /// <summary>
            /// Writes the settings and flags as their text values, and nests each parameter through
            /// its own GetXml(forReport). InsertTapMode is always written with false, whatever
            /// forReport is.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement VectorGroup_TurnRatio_NoLoad = new XElement(XName.Get("VectorGroup_TurnRatio_NoLoad"));

                VectorGroup_TurnRatio_NoLoad.Add(
                new XElement(XName.Get("TestMethod"), TestMethod),
                new XElement(XName.Get("ReadInputVoltage"), ReadInputVoltage),
                new XElement(XName.Get("Direction"), Direction),
                new XElement(XName.Get("Report"), ReportType),
                new XElement(XName.Get("Side_3W"), Side_3W),
                new XElement(XName.Get("VTestLL"), VTestLL.GetXml(forReport)),
                new XElement(XName.Get("VTestLE"), VTestLE.GetXml(forReport)),
                new XElement(XName.Get("Phase"), Phase.GetXml(forReport)),
                new XElement(XName.Get("StateTime"), StateTime.GetXml(forReport)),
                new XElement(XName.Get("VoltageCalc"), VoltageCalc.GetXml(forReport)),
                new XElement(XName.Get("TRnom"), TRnom.GetXml(forReport)),
                new XElement(XName.Get("VoltageMeas"), VoltageMeas.GetXml(forReport)),
                new XElement(XName.Get("RatioAct"), RatioAct.GetXml(forReport)),
                new XElement(XName.Get("RatioDev"), RatioDev.GetXml(forReport)),
                new XElement(XName.Get("PhaseNom"), PhaseNom.GetXml(forReport)),
                new XElement(XName.Get("PhaseAct"), PhaseAct.GetXml(forReport)),
                new XElement(XName.Get("PhaseDev"), PhaseDev.GetXml(forReport)),
                new XElement(XName.Get("NoLoadCurrent"), NoLoadCurrent.GetXml(forReport)),
                new XElement(XName.Get("_1st_Binary"), _1st_Binary),
                new XElement(XName.Get("_2nd_Binary"), _2nd_Binary),
                new XElement(XName.Get("_3rd_Binary"), _3rd_Binary),
                new XElement(XName.Get("_4th_Binary"), _4th_Binary),
                new XElement(XName.Get("_5th_Binary"), _5th_Binary),
                new XElement(XName.Get("_6th_Binary"), _6th_Binary),
                new XElement(XName.Get("EqualTap"), EqualTap),
                new XElement(XName.Get("Chart_Ratio"), Chart_Ratio),
                new XElement(XName.Get("Chart_RatioDev"), Chart_RatioDev),
                new XElement(XName.Get("Chart_Vphase"), Chart_Vphase),
                new XElement(XName.Get("Chart_PhaseDev"), Chart_PhaseDev),
                new XElement(XName.Get("Chart_NoLoad"), Chart_NoLoad),
                new XElement(XName.Get("InsertTapMode"), InsertTapMode.GetXml(false)),
                    new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                // The table is saved only through each row's result object in table order, not
                // from its cells. Edits to the cells therefore reach the XML only after
                // SavePrimitivesOfDataTable has copied them back.
                VectorGroup_TurnRatio_NoLoad.Add(new XElement(XName.Get("dt_TTR"), dt_TTR.Rows.Cast<DataRow>().Select(r => (r[colTransTTRDataTable.colObject.ToString()] as Transformer_VectorGroup_TurnRatio_NoLoadTest_Result).GetXml(forReport))));

                return VectorGroup_TurnRatio_NoLoad;
            }
            #endregion
        }
    }
}
