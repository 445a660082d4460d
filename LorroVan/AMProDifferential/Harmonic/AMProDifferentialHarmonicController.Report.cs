/*
 * Builds the report content for a differential harmonic test. It covers the CT parameter table,
 * the protection-device setting tables, the characteristic image, the other test settings and the
 * shot-test section. Each table builder clears the shared RA_inputData list, fills it with rows of
 * strings, turns it into a table through a Utilities helper and hands the result to
 * Add_Data_To_Array. The shot-test section walks DtblShot, one data table per fault type whose
 * object column holds a DifferentialHarmonicTestPointElement per row. From it the section writes a
 * short table over all fault types, then a table, vector views, signal views and a characteristic
 * image for each fault type. The short-table step can clear the _userComment field, and the later
 * per-fault tables read that value, so the order of these steps decides which tables get a comment
 * column.
 */
using LorroVan.Medium;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.DifferentialHarmonicReport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace LorroVan.AMProDifferential.Harmonic
{
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController
    {
        /// <summary>
        /// Writes the CT table with one label column and one column per winding. A WindingCount of
        /// exactly 2 gives two winding columns; any other count takes the three-winding branch,
        /// which also reads Winding3.
        /// </summary>
        private void ___ReportForm_Test_Object___Differential_Harmonic_Parameters_CT()
        {
            // RA_inputData is reused by every table in this class, so it is cleared first;
            // otherwise the rows of the previous table would still be in the list when this one is
            // built.
            RA_inputData.Clear();

            if (RioData.Differential.WindingCount == 2)
            {
                RA_inputData.Add(new List<string>() { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName });
                RA_inputData.Add(new List<string>() { "CT Current Primary", RioData.Differential.Winding1.PHCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false), RioData.Differential.Winding2.PHCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string>() { "CT Current Secondary", RioData.Differential.Winding1.PHCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false), RioData.Differential.Winding2.PHCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) });
                // Grounding is shown as the description text of each winding's phase CT star-point
                // type, not as a formatted value.
                RA_inputData.Add(new List<string>() { "CT Grounding", RioData.Differential.Winding1.PHCTStarPointType.GetDescription(), RioData.Differential.Winding2.PHCTStarPointType.GetDescription() });
                // The three ground-CT rows are added only when UseGroundCT is set. Within them, a
                // winding's cell is "-" unless that winding has StarPointGrounding. For example,
                // if Winding1 is grounded and Winding2 is not, the primary row reads "Gnd CT
                // Primary Current", Winding1's formatted current, "-".
                if (RioData.Differential.UseGroundCT)
                {
                    RA_inputData.Add(new List<string>() { "Gnd CT Primary Current", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string>() { "Gnd CT Secondary Current", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string>() { "Gnd CT Grounding", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTStarPointType.GetDescription() : "-" });

                }
                // There is one width per cell: the label column is 200 and the winding columns
                // follow. Each row here has three cells, so three widths are passed.
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100 }));
            }
            else
            {
                // These are the same rows as the two-winding branch, extended by a Winding3 cell.
                // Every row therefore has four cells.
                RA_inputData.Add(new List<string>() { "Winding / Leg Name", RioData.Differential.Winding1.LegName, RioData.Differential.Winding2.LegName, RioData.Differential.Winding3.LegName });
                RA_inputData.Add(new List<string>() { "CT Current Primary", RioData.Differential.Winding1.PHCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false), RioData.Differential.Winding2.PHCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false), RioData.Differential.Winding3.PHCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string>() { "CT Current Secondary", RioData.Differential.Winding1.PHCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false), RioData.Differential.Winding2.PHCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false), RioData.Differential.Winding3.PHCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) });
                RA_inputData.Add(new List<string>() { "CT Grounding", RioData.Differential.Winding1.PHCTStarPointType.GetDescription(), RioData.Differential.Winding2.PHCTStarPointType.GetDescription(), RioData.Differential.Winding3.PHCTStarPointType.GetDescription() });
                // The same per-winding "-" rule as above applies, now across three windings.
                if (RioData.Differential.UseGroundCT)
                {
                    RA_inputData.Add(new List<string>() { "Gnd CT Primary Current", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding3.StarPointGrounding ? RioData.Differential.Winding3.NCTPrimaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string>() { "Gnd CT Secondary Current", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-", RioData.Differential.Winding3.StarPointGrounding ? RioData.Differential.Winding3.NCTSecondaryCurrent.ToContentString(FormatTypes.Current, GlobalSetting, false) : "-" });
                    RA_inputData.Add(new List<string>() { "Gnd CT Grounding", RioData.Differential.Winding1.StarPointGrounding ? RioData.Differential.Winding1.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding2.StarPointGrounding ? RioData.Differential.Winding2.NCTStarPointType.GetDescription() : "-", RioData.Differential.Winding3.StarPointGrounding ? RioData.Differential.Winding3.NCTStarPointType.GetDescription() : "-" });
                }
                // Four widths match the four cells of each row: the label and three windings.
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeaderColumnHeader1(RA_inputData, new int[] { 200, 200, 100, 100 }));
            }
        }

        /// <summary>
        /// Writes two borderless tables. The first holds reference and bias settings as label/value
        /// pairs; the second pairs each differential current threshold or tolerance with its time
        /// counterpart on one row.
        /// </summary>
        private void ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Protection_Device()
        {
            RA_inputData.Clear();
            // Each row starts with an empty string that fills the narrow first column of width 10.
            // The label and value follow, giving three cells to match the three widths passed
            // below.
            RA_inputData.Add(new List<string>() { "", "Reference Winding:", RioData.Differential.RefWinding.GetDescription() });
            RA_inputData.Add(new List<string>() { "", "Ibase Calculation:", RioData.Differential.DiffBias.Bias.IBiasFormula.GetDescription() });
            // The divider is formatted as a unitless double through the global settings, unlike
            // the currents and times below.
            RA_inputData.Add(new List<string>() { "", "k factore:", RioData.Differential.DiffBias.Bias.IBiasDivider.ToContentString(FormatTypes.NoUnit_Double, GlobalSetting, false) });
            RA_inputData.Add(new List<string>() { "", "Zero Sequence Elimination:", RioData.Differential.INullElimination.GetDescription() });
            RA_inputData.Add(new List<string>() { "", "Reference Current:", RioData.Differential.CurrentRef.GetDescription() });
            // The flag is written as "yes" or "no" rather than through a description lookup.
            RA_inputData.Add(new List<string>() { "", "Disable Combination Characteristic:", RioData.Differential.NoCombinedCharacteristic ? "yes" : "no" });


            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 250, 200 }));

            // The list is cleared again because the first table was already handed on. Each row of
            // this second table has five cells: spacer, current label, current value, time label,
            // time value.
            RA_inputData.Clear();
            RA_inputData.Add(new List<string>() { "", "Idiff>:", RioData.Differential.DiffBias.Diff.IDiffG.ToContentString(FormatTypes.Current_Differential, GlobalSetting, false), "tdiff>:", RioData.Differential.DiffBias.Diff.TDiffG.ToContentString(FormatTypes.Time, GlobalSetting, false) });
            RA_inputData.Add(new List<string>() { "", "Idiff>>:", RioData.Differential.DiffBias.Diff.IDiffGG.ToContentString(FormatTypes.Current_Differential, GlobalSetting, false), "tdiff>>:", RioData.Differential.DiffBias.Diff.TDiffGG.ToContentString(FormatTypes.Time, GlobalSetting, false) });
            // Both relative tolerances are formatted as percentages. The absolute pair below uses
            // the differential-current and time formats instead.
            RA_inputData.Add(new List<string>() { "", "ITol rel:", RioData.Differential.ITolRel.ToContentString(FormatTypes.Percent, GlobalSetting, false), "tTol rel:", RioData.Differential.TTolRel.ToContentString(FormatTypes.Percent, GlobalSetting, false) });
            RA_inputData.Add(new List<string>() { "", "ITol abs:", RioData.Differential.ITolAbs.ToContentString(FormatTypes.Current_Differential, GlobalSetting, false), "tTol abs:", RioData.Differential.TTolAbs.ToContentString(FormatTypes.Time, GlobalSetting, false) });

            // The five widths match the five cells per row built above.
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 120, 120, 120, 120 }));
        }

        /// <summary>
        /// Only references an image file; nothing is drawn here. The path is ImagePath, then Type
        /// as a string, then "_ImpedanceView_Zone.", then ImageType. For example, with ImageType
        /// "png" it ends in "_ImpedanceView_Zone.png".
        /// </summary>
        private void ___ReportForm_Test_Object___Differential_Harmonic_Parameters_Characteristic()
        {
            Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceView_Zone." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
        }

        public void ___ReportForm_Test_Settings_Other()
        {
            // Only the first frame's main fragment is read here; its phase-A positive-sequence
            // amplitude and phase fill the load-current row. This method needs at least one frame.
            _Frame f = TestNear.FrameList[0];
            RA_inputData.Clear();
            // Unlike the other tables, these values use plain ToString with no GlobalSetting
            // formatting, so no unit or precision setting is applied to them.
            RA_inputData.Add(new List<string>() { "", "Load current magnitude:",f.FragMain.Ia1_Amplitude.ToString(), "Load current angle:", f.FragMain.Ia1_Phase.ToString() });
            // The boolean flags print as "True" or "False". Two empty strings pad each of these
            // rows to the five cells that the five widths expect.
            RA_inputData.Add(new List<string>() { "", "Shot passed only act in zone:", ShotPassedOnlyActInZone.ToString(), "", "" });
            RA_inputData.Add(new List<string>() { "", "Search passed only act in zone:", TestPassedOnlyActInZones.ToString() , "", "" });
            Add_Data_To_Array(Utilities.ReportAddTable_NoBorder(ReportForm.ReportDocumentSettings.ShowBorder, RA_inputData, new int[] { 10, 150, 150, 150, 150 }));
        }

        /// <summary>
        /// Writes the shot-test section. It writes nothing at all, not even its heading, unless at
        /// least one fault type's DtblShot table has rows. After the H2 heading it optionally
        /// writes the short table over all fault types, then the per-fault-type tables and views
        /// that the report options select.
        /// </summary>
        public void __________ShotTable_SignalView_Impedance()
        {
            // l_bool is reused further down as the per-fault-type "has rows" flag.
            bool l_bool = false;
            // The loop stops at the first non-empty fault type. For example, with FaultTypeCount
            // 4, an empty DtblShot[0] and rows in DtblShot[1], it ends after index 1 with l_bool
            // true.
            for (int FaultCount = 0; FaultCount < FaultTypeCount && !l_bool; FaultCount++)
            {
                l_bool = DtblShot[FaultCount].Rows.Count > 0;
            }
            if (l_bool)
            {
                // This call runs only when a table will be written, and the column flags _idiff
                // through _tmax are read after it. Reports that request only views or images skip
                // it.
                if (ReportForm.Test_Results.Shot_Test.Short_Table || ReportForm.Test_Results.Shot_Test.Table)
                {
                    GetActiveColumnsOfDtblShot();
                }
                // The four counters are passed by reference to every heading call in this method,
                // so heading numbering depends on the order in which headings are emitted here.
                Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                if (ReportForm.Test_Results.Shot_Test.Short_Table)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    // _userComment is a field, and this block narrows it. When it is true on
                    // entry, it is reset and set back to true only if some row's comment text is
                    // not blank; the search stops at the first such row. When it is false on
                    // entry, it stays false. The new value persists and later gates the
                    // per-fault-type comment check.
                    if (_userComment)
                    {
                        _userComment = false;
                        for (int l_cnt = 0; l_cnt < FaultTypeCount && !_userComment; l_cnt++)
                        {
                            for (int l_cnt2 = 0; l_cnt2 < DtblShot[l_cnt].Rows.Count && !_userComment; l_cnt2++)
                            {
                                // The object column of every row must hold a
                                // DifferentialHarmonicTestPointElement, because the result of the
                                // as cast is dereferenced directly. This check treats
                                // whitespace-only text as no comment.
                                _userComment = _userComment || (!string.IsNullOrWhiteSpace((DtblShot[l_cnt].Rows[l_cnt2][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialHarmonicTestPointElement).UserComment.ToString()));
                            }
                        }
                    }
                    RA_inputData.Clear();
                    // The header is built in a fixed order: Row, Fault Type, each enabled optional
                    // column, Result, and User Comment if any. Data rows and widths below test the
                    // same flags in the same order, so the three stay aligned.
                    List<string> Record = new List<string>();
                    Record.Add("Row");
                    Record.Add("Fault Type");
                    if (_idiff)
                    {
                        Record.Add("Idiff");
                    }
                    if (_ixfIdiff)
                    {
                        Record.Add("Ixf/IDiff");
                    }
                    if (_ixfIdiffPercent)
                    {
                        Record.Add("%Ixf/IDiff");
                    }
                    if (_angleIxfIdiff)
                    {
                        Record.Add("%Ixf/IDiff Angle");
                    }

                    if (_tnom)
                    {
                        Record.Add("t nom.");
                    }
                    if (_tact)
                    {
                        Record.Add("t act.");
                    }
                    if (_dev)
                    {
                        Record.Add("Dev.%");
                    }
                    if (_dev_Sec)
                    {
                        Record.Add("Dev.s");
                    }
                    if (_tmin)
                    {
                        Record.Add("t min.");
                    }
                    if (_tmax)
                    {
                        Record.Add("t max.");
                    }
                    Record.Add("Result");
                    if (_userComment)
                    {
                        Record.Add("User Comment");
                    }

                    RA_inputData.Add(Record);

                    // l_row counts across all fault types. If fault type 0 has 2 rows and fault
                    // type 1 has 3, rows are numbered 1 to 5. The per-fault-type tables restart at
                    // 1.
                    int l_row = 0;

                    for (int FaultCount = 0; FaultCount < FaultTypeCount; FaultCount++)
                    {
                        for (int count1 = 0; count1 < DtblShot[FaultCount].Rows.Count; count1++)
                        {
                            DifferentialHarmonicTestPointElement l_tp;
                            l_row++;
                            Record = new List<string>();
                            l_tp = DtblShot[FaultCount].Rows[count1][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialHarmonicTestPointElement;

                            Record.Add(l_row.ToString());
                            // The loop index is cast to DifferentialHarmonicsFaultTypes, so
                            // DtblShot must be indexed in that enum's order for the Fault Type
                            // text to match its rows.
                            Record.Add(((DifferentialHarmonicsFaultTypes)FaultCount).GetDescription());
                            if (_idiff)
                            {
                                Record.Add(l_tp.Idiff.ToString(false, false, true));
                            }
                            if (_ixfIdiff)
                            {
                                Record.Add(l_tp.IxfIdiff.ToString(false, false, true));
                            }
                            if (_ixfIdiffPercent)
                            {
                                Record.Add(l_tp.IxfIdiffPercent.ToString(false, false, true));
                            }
                            if (_angleIxfIdiff)
                            {
                                Record.Add(l_tp.IxfIdiffAngle.ToString(false, false, true));
                            }

                            if (_tnom)
                            {
                                Record.Add(l_tp.OutputNom.ToString(false, false, true));
                            }
                            if (_tact)
                            {
                                Record.Add(l_tp.OutputAct.ToString(false, false, true));
                            }
                            if (_dev)
                            {
                                Record.Add(l_tp.Dev.ToString(false, false, true));
                            }
                            if (_dev_Sec)
                            {
                                Record.Add(l_tp.Dev_Sec.ToString(false, false, true));
                            }
                            if (_tmin)
                            {
                                Record.Add(l_tp.OutputMin.ToString(false, false, true));
                            }
                            if (_tmax)
                            {
                                Record.Add(l_tp.OutputMax.ToString(false, false, true));
                            }
                            // Result is always present, showing the description of the test
                            // point's state regardless of the column flags.
                            Record.Add(l_tp.State.GetDescription());
                            if (_userComment)
                            {
                                Record.Add(l_tp.UserComment.ToString(false, false, true));
                            }
                            RA_inputData.Add(Record);
                        }
                    }
                    // The widths are built in parallel with the header. For example, with only
                    // _idiff and _tact enabled and no comments, the header is Row, Fault Type,
                    // Idiff, t act., Result, and the widths are 20, 80, -80, -80, 80: five entries
                    // for five columns.
                    var column = new List<int>();
                    column.Add(20);
                    column.Add(80);
                    if (_idiff)
                    {
                        column.Add(-80);
                    }
                    if (_ixfIdiff)
                    {
                        column.Add(-80);
                    }
                    if (_ixfIdiffPercent)
                    {
                        column.Add(-80);
                    }
                    if (_angleIxfIdiff)
                    {
                        column.Add(-80);
                    }

                    if (_tnom)
                    {
                        column.Add(-80);
                    }
                    if (_tact)
                    {
                        column.Add(-80);
                    }
                    if (_dev)
                    {
                        column.Add(-80);
                    }
                    if (_dev_Sec)
                    {
                        column.Add(-80);
                    }
                    if (_tmin)
                    {
                        column.Add(-80);
                    }
                    if (_tmax)
                    {
                        column.Add(-80);
                    }
                    column.Add(80);
                    if (_userComment)
                    {
                        column.Add(100);
                    }

                    // RA_inputData's first row is the header built above, followed by one row per
                    // shot across all fault types.
                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, column.ToArray()));
                }

                // The per-fault-type part runs if any of its four outputs is requested,
                // independent of the short table. It then visits each fault type and skips those
                // with no rows.
                if (ReportForm.Test_Results.Shot_Test.Table || ReportForm.Test_Results.Shot_Test.Vector_view._checked || ReportForm.Test_Results.Shot_Test.Signal_view._checked || ReportForm.Test_Results.Shot_Test.Characteristic_Plane)
                {
                    for (int FaultCount = 0; FaultCount < FaultTypeCount; FaultCount++)
                    {
                        l_bool = DtblShot[FaultCount].Rows.Count > 0 ? true : false;

                        if (l_bool)
                        {
                            // Fault types without rows get no H3 heading, so only populated fault
                            // types appear in the numbering.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: Fault Type " + ((DifferentialHarmonicsFaultTypes)FaultCount).GetDescription(), LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            if (ReportForm.Test_Results.Shot_Test.Table)
                            {
                                // l_UserComment is decided per fault type. The loop runs only
                                // while _userComment is true, so after the short table has cleared
                                // that field no comment column appears here. One fault type's
                                // table can have the column while another's does not.
                                bool l_UserComment = false;
                                for (int l_cnt = 0; l_cnt < DtblShot[FaultCount].Rows.Count && !l_UserComment && _userComment; l_cnt++)
                                {
                                    // This test uses IsNullOrEmpty on SText, so a comment made
                                    // only of spaces counts as present here, whereas the
                                    // short-table test above treats it as blank.
                                    l_UserComment = !string.IsNullOrEmpty((DtblShot[FaultCount].Rows[l_cnt][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialHarmonicTestPointElement).UserComment.SText);
                                }
                                RA_inputData.Clear();
                                List<string> Record = new List<string>();
                                // There is no Fault Type column here, because each table covers a
                                // single fault type.
                                Record.Add("Row");
                                if (_idiff)
                                {
                                    Record.Add("Idiff");
                                }
                                if (_ixfIdiff)
                                {
                                    Record.Add("Ixf/IDiff");
                                }
                                if (_ixfIdiffPercent)
                                {
                                    Record.Add("%Ixf/IDiff");
                                }
                                if (_angleIxfIdiff)
                                {
                                    Record.Add("%Ixf/IDiff Angle");
                                }

                                if (_tnom)
                                {
                                    Record.Add("t nom.");
                                }
                                if (_tact)
                                {
                                    Record.Add("t act.");
                                }
                                if (_dev)
                                {
                                    Record.Add("Dev.%");
                                }
                                if (_dev_Sec)
                                {
                                    Record.Add("Dev.s");
                                }
                                if (_tmin)
                                {
                                    Record.Add("t min.");
                                }
                                if (_tmax)
                                {
                                    Record.Add("t max.");
                                }
                                Record.Add("Result");
                                if (l_UserComment)
                                {
                                    Record.Add("User Comment");
                                }
                                RA_inputData.Add(Record);


                                for (int count1 = 0; count1 < DtblShot[FaultCount].Rows.Count; count1++)
                                {
                                    Record = new List<string>();
                                    DifferentialHarmonicTestPointElement l_tp = DtblShot[FaultCount].Rows[count1][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialHarmonicTestPointElement;
                                    // Row numbers restart at 1 for each fault type and match the
                                    // "Vector view of Row" and "Signal view of Row" headings
                                    // written below.
                                    Record.Add((count1 + 1).ToString());
                                    if (_idiff)
                                    {
                                        Record.Add(l_tp.Idiff.ToString(false, false, true));
                                    }
                                    if (_ixfIdiff)
                                    {
                                        Record.Add(l_tp.IxfIdiff.ToString(false, false, true));
                                    }
                                    if (_ixfIdiffPercent)
                                    {
                                        Record.Add(l_tp.IxfIdiffPercent.ToString(false, false, true));
                                    }
                                    if (_angleIxfIdiff)
                                    {
                                        Record.Add(l_tp.IxfIdiffAngle.ToString(false, false, true));
                                    }

                                    if (_tnom)
                                    {
                                        Record.Add(l_tp.OutputNom.ToString(false, false, true));
                                    }
                                    if (_tact)
                                    {
                                        Record.Add(l_tp.OutputAct.ToString(false, false, true));
                                    }
                                    if (_dev)
                                    {
                                        Record.Add(l_tp.Dev.ToString(false, false, true));
                                    }
                                    if (_dev_Sec)
                                    {
                                        Record.Add(l_tp.Dev_Sec.ToString(false, false, true));
                                    }
                                    if (_tmin)
                                    {
                                        Record.Add(l_tp.OutputMin.ToString(false, false, true));
                                    }
                                    if (_tmax)
                                    {
                                        Record.Add(l_tp.OutputMax.ToString(false, false, true));
                                    }
                                    Record.Add(l_tp.State.GetDescription());
                                    if (l_UserComment)
                                    {
                                        Record.Add(l_tp.UserComment.ToString(false, false, true));
                                    }
                                    RA_inputData.Add(Record);
                                }
                                var l_column = new List<int>();
                                // The widths again run parallel to this table's header: Row first,
                                // then the enabled optional columns, Result at 80, and comment at
                                // 100 only when l_UserComment is set.
                                l_column.Add(-20);
                                if (_idiff)
                                {
                                    l_column.Add(-80);
                                }
                                if (_ixfIdiff)
                                {
                                    l_column.Add(-80);
                                }
                                if (_ixfIdiffPercent)
                                {
                                    l_column.Add(-80);
                                }
                                if (_angleIxfIdiff)
                                {
                                    l_column.Add(-80);
                                }
                                if (_tnom)
                                {
                                    l_column.Add(-80);
                                }
                                if (_tact)
                                {
                                    l_column.Add(-80);
                                }
                                if (_dev)
                                {
                                    l_column.Add(-80);
                                }
                                if (_dev_Sec)
                                {
                                    l_column.Add(-80);
                                }
                                if (_tmin)
                                {
                                    l_column.Add(-80);
                                }
                                if (_tmax)
                                {
                                    l_column.Add(-80);
                                }
                                l_column.Add(80);
                                if (l_UserComment)
                                {
                                    l_column.Add(100);
                                }

                                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, l_column.ToArray()));
                            }

                            if (ReportForm.Test_Results.Shot_Test.Vector_view._checked)
                            {
                                // Fault indices 0 to 3 are gated by the L1_E, L2_E, L3_E and
                                // L1L2L3 options respectively. Any fault index above 3 never gets
                                // vector views.
                                if ((ReportForm.Test_Results.Shot_Test.Vector_view.L1_E && FaultCount == 0) || (ReportForm.Test_Results.Shot_Test.Vector_view.L2_E && FaultCount == 1) || (ReportForm.Test_Results.Shot_Test.Vector_view.L3_E && FaultCount == 2) || (ReportForm.Test_Results.Shot_Test.Vector_view.L1L2L3 && FaultCount == 3))
                                {
                                    // One H4 heading is written per row even if no cached
                                    // vector-view entry matches that row's key.
                                    for (int l_shot = 0; l_shot < DtblShot[FaultCount].Rows.Count; l_shot++)
                                    {
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Vector view of Row: " + (l_shot + 1).ToString(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                        for (int l_cnt = 0; l_cnt < VectorViewTableForReport.Count; l_cnt++)
                                        {
                                            // Every cached vector-view entry whose text contains
                                            // the key is added. The key is "VectorviewShot" +
                                            // fault index + '_' + zero-based row, for example
                                            // "VectorviewShot1_0". A key followed by a further
                                            // digit belongs to another row and is not matched.
                                            if (Regex.IsMatch(VectorViewTableForReport[l_cnt], Regex.Escape("VectorviewShot" + FaultCount.ToString() + '_' + l_shot.ToString()) + @"(?!\d)"))
                                            {
                                                Add_Data_To_Array(VectorViewTableForReport[l_cnt]);
                                            }
                                        }
                                    }
                                }
                            }

                            if (ReportForm.Test_Results.Shot_Test.Signal_view._checked)
                            {
                                // The signal view uses the same index-to-option gating as the
                                // vector view, with its own four options.
                                if ((ReportForm.Test_Results.Shot_Test.Signal_view.L1_E && FaultCount == 0) || (ReportForm.Test_Results.Shot_Test.Signal_view.L2_E && FaultCount == 1) || (ReportForm.Test_Results.Shot_Test.Signal_view.L3_E && FaultCount == 2) || (ReportForm.Test_Results.Shot_Test.Signal_view.L1L2L3 && FaultCount == 3))
                                {
                                    for (int l_shot = 0; l_shot < DtblShot[FaultCount].Rows.Count; l_shot++)
                                    {
                                        Add_Data_To_Array(Utilities.ReportAddHeader("Signal view of Row: " + (l_shot + 1).ToString(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                        // The key is "Shot" plus the fault index, '_' and the
                                        // zero-based row; for example, fault 3, row 1 gives
                                        // "Shot3_1". The key is passed to the signal-view builder,
                                        // whereas the vector view matches keys against a cached
                                        // list.
                                        ___ReportForm_Test_Results_Final_Shots_Signal_View("Shot" + FaultCount.ToString() + '_' + l_shot.ToString());
                                    }
                                }
                            }

                            if (ReportForm.Test_Results.Shot_Test.Characteristic_Plane)
                            {
                                // One characteristic image is written per fault type, not per row.
                                // For example, fault index 2 uses ImagePath, Type,
                                // "_ImpedanceViewShot2.", then ImageType.
                                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceViewShot" + FaultCount.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
                            }
                        }
                    }
                }
            }
        }
    }
}
