/*
 * Writes the shot-test section of the overcurrent report by appending headings, tables and image
 * references through Add_Data_To_Array. The entry method returns at once unless some fault type in
 * DtblShot holds shots. It can write one combined short table across all fault types, then walks
 * each non-empty fault type and writes either a plain shot table or, when vector, signal or
 * characteristic views are requested, hands that fault type to a second method that groups its
 * rows by directional angle. Both methods share RA_inputData as the table buffer and the
 * RA_counter values that number headings, so the order of calls fixes the numbering.
 * getDevShownValue recomputes a percentage deviation from the displayed nominal and actual times.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using QuareLia;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using LorroVan.Medium;

namespace LorroVan.AMProOvercurrent
{
    public partial class AMProOvercurrentController : Medium.MediumController
    {
        #region ReportShotTest
        /// <summary>
        /// Entry point for the shot-test section. Nothing is written, not even the "Shot Test"
        /// heading, when every fault-type table is empty. DtblShot is indexed 0 to FaultTypeCount -
        /// 1, and that index is cast to FaultTypesx for display names, so the table order must
        /// follow the enum order.
        /// </summary>
        private void __________ShotTable_VectorView_SignalView_Impedance_Directional()
        {
            bool hasShots = false;
            // The loop stops at the first fault type that has at least one row.
            for (int faultType = 0; faultType < FaultTypeCount && !hasShots; faultType++)
            {
                hasShots = DtblShot[faultType].Rows.Count != 0;
            }
            if (!hasShots)
                return;

            // Runs only when a short or full table is requested, and always before any table
            // header is built from the column flags.
            if (ReportForm.Test_Results.Shot_Test.Short_Table || ReportForm.Test_Results.Shot_Test.Table)
            {
                GetActiveColumnsOfDtblShot();
            }

            ReportDefenitionData reportDefinition = ReportForm;
            var settings = reportDefinition.ReportDocumentSettings;
            var shotTest = ReportForm.Test_Results.Shot_Test;
            // Name of the DataTable column that holds each row's test point object. Every row
            // lookup below reads the point through it.
            string colObject = MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString();

            // The four counters are passed by ref so the heading routine can update them. Headings
            // must therefore be added in document order, or the numbering shifts.
            Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: ", LevelIncludeNumber.H2, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

            if (shotTest.Short_Table)
            {
                Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H3, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                // RA_inputData is one shared buffer reused for every table in this file. It is
                // cleared before each table is built, and the header row is always its first
                // entry.
                RA_inputData.Clear();

                // Scans every fault type until it finds a row with a non-empty user comment. A
                // single commented shot anywhere is enough to add the comment column to the whole
                // short table.
                bool hasUserComment = false;
                for (int faultType = 0; faultType < FaultTypeCount && !hasUserComment; faultType++)
                {
                    for (int row = 0; row < DtblShot[faultType].Rows.Count && !hasUserComment; row++)
                    {
                        BaseTestPointElement commentPoint = DtblShot[faultType].Rows[row][colObject] as OvercurrentTestPointElement;
                        hasUserComment = !string.IsNullOrEmpty(commentPoint.UserComment.SText);
                    }
                }
                // The comment column appears only when the _userComment option is on and at least
                // one comment exists. With the option on but no comments, the column is dropped.
                bool showUserComment = _userComment & hasUserComment;

                // The header, each data line and the widths list are all built by the same
                // sequence of flag checks. Their entries stay aligned one to one, so a column
                // added to one list must be added to the other two at the same position.
                List<string> header = new List<string> { "Row", "Fault Type" };
                if (_iTest) header.Add("ITest");
                if (_iPickUpRelative) header.Add("ITest Relative");
                if (_factor) header.Add("Factor");
                if (_unit) header.Add("Relative to");
                if (_angle) header.Add("Angle");
                if (_tnom) header.Add("t nom.");
                if (_tact) header.Add("t act.");
                if (_dev) header.Add("Dev.%");
                if (_dev_Sec) header.Add("Dev.s");
                if (_tmin) header.Add("tmin");
                if (_tmax) header.Add("tmax");
                header.Add("Result");
                if (showUserComment) header.Add("User Comment");
                RA_inputData.Add(header);

                // Row numbers run on across fault types in this table. For example, two shots in
                // fault type 0 and one in fault type 1 are numbered 1, 2, 3.
                int rowNumber = 0;
                for (int faultType = 0; faultType < FaultTypeCount; faultType++)
                {
                    for (int row = 0; row < DtblShot[faultType].Rows.Count; row++)
                    {
                        rowNumber++;
                        OvercurrentTestPointElement point = DtblShot[faultType].Rows[row][colObject] as OvercurrentTestPointElement;
                        BaseTestPointElement basePoint = point;

                        List<string> line = new List<string>();
                        line.Add(rowNumber.ToString());
                        // Only this combined table has a Fault Type column, because its rows mix
                        // all fault types.
                        line.Add(EnumExtentions.GetDescription((FaultTypesx)faultType, 0));
                        if (_iTest) line.Add(point.ITest.ToString(false, false, true));
                        if (_iPickUpRelative) line.Add(point.IPickUpRelative.ToString());
                        if (_factor) line.Add(point.Factor.ToString(false, false, true));
                        if (_unit) line.Add(point.UnitName.ToString());
                        if (_angle) line.Add(point.DirectionalAngle.ToString(false, false, true));
                        if (_tnom) line.Add(basePoint.OutputNom.ToString(false, false, true));
                        if (_tact) line.Add(basePoint.OutputAct.ToString(false, false, true));
                        // Uses either a deviation recomputed from the displayed nominal and actual
                        // times or the stored Dev value, depending on the report setting.
                        if (_dev) line.Add(reportDefinition.CalculateDeviationByShownValue ? getDevShownValue(point) : basePoint.Dev.ToString(false, false, true));
                        if (_dev_Sec) line.Add(basePoint.Dev_Sec.ToString(false, false, true));
                        if (_tmin) line.Add(basePoint.OutputMin.ToString(false, false, true));
                        if (_tmax) line.Add(basePoint.OutputMax.ToString(false, false, true));
                        // The Result column is always present, showing the description of the
                        // point's State.
                        line.Add(EnumExtentions.GetDescription(basePoint.State, 0));
                        if (showUserComment) line.Add(basePoint.UserComment.ToString(false, false, true));
                        RA_inputData.Add(line);
                    }
                }

                // One width for each header entry, in the same order. The Row and Fault Type
                // columns come first, and the Result width is always added, just as "Result"
                // always is in the header.
                List<int> widths = new List<int> { -20, 80 };
                if (_iTest) widths.Add(-80);
                if (_iPickUpRelative) widths.Add(-80);
                if (_factor) widths.Add(-80);
                if (_unit) widths.Add(-80);
                if (_angle) widths.Add(-80);
                if (_tnom) widths.Add(-80);
                if (_tact) widths.Add(-80);
                if (_dev) widths.Add(-80);
                if (_dev_Sec) widths.Add(-80);
                if (_tmin) widths.Add(-80);
                if (_tmax) widths.Add(-80);
                widths.Add(-80);
                if (showUserComment) widths.Add(-100);

                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(settings.FontsHeaders, settings.FontsBody, true, RA_inputData, widths.ToArray()));
            }

            // When no per-fault-type output is selected, the section ends after the optional short
            // table.
            if (!(shotTest.Table || shotTest.Vector_view._checked || shotTest.Signal_view._checked || shotTest.Characteristic_Plane || shotTest.Directional_Plane))
                return;

            for (int faultType = 0; faultType < FaultTypeCount; faultType++)
            {
                // Fault types without shots get no heading and no content.
                if (DtblShot[faultType].Rows.Count == 0)
                    continue;

                string faultTypeName = EnumExtentions.GetDescription((FaultTypesx)faultType, 0);
                Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: <b>Fault Type " + faultTypeName + "</b>", LevelIncludeNumber.H3, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                // A plain table is written only when Table is the sole view among the table,
                // vector, signal and characteristic options. If any of those three views is also
                // checked, the angle-grouped method writes the table instead. Directional_Plane is
                // not part of this test, so it can accompany either branch.
                if (shotTest.Table && !shotTest.Vector_view._checked && !shotTest.Signal_view._checked && !shotTest.Characteristic_Plane)
                {
                    // The comment check covers only this fault type's rows, so each per-fault
                    // table decides on its own whether to show the comment column.
                    bool hasUserComment = false;
                    for (int row = 0; row < DtblShot[faultType].Rows.Count && !hasUserComment; row++)
                    {
                        BaseTestPointElement commentPoint = DtblShot[faultType].Rows[row][colObject] as OvercurrentTestPointElement;
                        hasUserComment = !string.IsNullOrEmpty(commentPoint.UserComment.SText);
                    }
                    bool showUserComment = _userComment & hasUserComment;

                    RA_inputData.Clear();
                    List<string> header = new List<string> { "Row" };
                    if (_iTest) header.Add("ITest");
                    if (_iPickUpRelative) header.Add("ITest Relative");
                    if (_factor) header.Add("Factor");
                    if (_unit) header.Add("Relative to");
                    if (_angle) header.Add("Angle");
                    if (_tnom) header.Add("t nom.");
                    if (_tact) header.Add("t act.");
                    if (_dev) header.Add("Dev.%");
                    if (_dev_Sec) header.Add("Dev.s");
                    if (_tmin) header.Add("tmin");
                    if (_tmax) header.Add("tmax");
                    header.Add("Result");
                    if (showUserComment) header.Add("User Comment");
                    RA_inputData.Add(header);

                    Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: Shot table in <b>Fault Type " + faultTypeName + "</b>", LevelIncludeNumber.H4, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    for (int row = 0; row < DtblShot[faultType].Rows.Count; row++)
                    {
                        OvercurrentTestPointElement point = DtblShot[faultType].Rows[row][colObject] as OvercurrentTestPointElement;
                        BaseTestPointElement basePoint = point;

                        List<string> line = new List<string>();
                        // Row numbers restart at 1 for each fault type and equal the row's
                        // position in DtblShot plus one.
                        line.Add((row + 1).ToString());
                        if (_iTest) line.Add(point.ITest.ToString(false, false, true));
                        if (_iPickUpRelative) line.Add(point.IPickUpRelative.ToString());
                        if (_factor) line.Add(point.Factor.ToString(false, false, true));
                        if (_unit) line.Add(point.UnitName.ToString());
                        if (_angle) line.Add(point.DirectionalAngle.ToString(false, false, true));
                        if (_tnom) line.Add(basePoint.OutputNom.ToString(false, false, true));
                        if (_tact) line.Add(basePoint.OutputAct.ToString(false, false, true));
                        if (_dev) line.Add(reportDefinition.CalculateDeviationByShownValue ? getDevShownValue(point) : basePoint.Dev.ToString(false, false, true));
                        if (_dev_Sec) line.Add(basePoint.Dev_Sec.ToString(false, false, true));
                        if (_tmin) line.Add(basePoint.OutputMin.ToString(false, false, true));
                        if (_tmax) line.Add(basePoint.OutputMax.ToString(false, false, true));
                        line.Add(EnumExtentions.GetDescription(basePoint.State, 0));
                        if (showUserComment) line.Add(basePoint.UserComment.ToString(false, false, true));
                        RA_inputData.Add(line);
                    }

                    List<int> widths = new List<int> { -20 };
                    if (_iTest) widths.Add(-80);
                    if (_iPickUpRelative) widths.Add(-80);
                    if (_factor) widths.Add(-80);
                    if (_unit) widths.Add(-80);
                    if (_angle) widths.Add(-80);
                    if (_tnom) widths.Add(-80);
                    if (_tact) widths.Add(-80);
                    if (_dev) widths.Add(-80);
                    if (_dev_Sec) widths.Add(-80);
                    if (_tmin) widths.Add(-80);
                    if (_tmax) widths.Add(-80);
                    widths.Add(-80);
                    if (showUserComment) widths.Add(-100);

                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(settings.FontsHeaders, settings.FontsBody, true, RA_inputData, widths.ToArray()));
                }
                else if (shotTest.Vector_view._checked || shotTest.Signal_view._checked || shotTest.Characteristic_Plane)
                {
                    __________ShotTable_VectorView_SignalView_ImpedanceByAngle(faultType);
                }

                // The directional-plane image needs both the report option and a directional
                // general setting. It is added after the table or angle groups of the same fault
                // type.
                if (shotTest.Directional_Plane && RioData.Overcurrent.General.IsDirectional)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: Directional Plane in <b>Fault Type " + faultTypeName + "</b>", LevelIncludeNumber.H4, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    // The file name ends in the fault-type index. For example, fault type 3 gives
                    // ImagePath + "Overcurrent_DetailViewDirectional_Plane_Shot3." + ImageType.
                    string imageFile = ImagePath + "Overcurrent_DetailViewDirectional_Plane_Shot" + faultType.ToString() + "." + settings.ImageType;
                    Add_Data_To_Array(Utilities.ReportAddImage(imageFile, settings.DetailViewImageWidth, true));
                }
            }
        }

        /// <summary>
        /// Recomputes the percentage deviation from the nominal and actual times as text. Only the
        /// shown values are used, so the result matches the figures printed in the table rather
        /// than the unrounded ones.
        /// </summary>
        private string getDevShownValue(OvercurrentTestPointElement dtpe)
        {
            BaseTestPointElement point = dtpe;
            // The result is assigned to a clone of Dev, not to point.Dev itself, and the clone is
            // what gets formatted.
            Content deviation = point.Dev.Clone();
            // double.Parse reads the shown text with the current culture and throws a
            // FormatException if that text is not a number.
            double nominal = double.Parse(point.OutputNom.GetShownValue());
            double actual = double.Parse(point.OutputAct.GetShownValue());
            double value;
            // A shown actual value equal to 1e16 yields NaN instead of a deviation.
            if (actual == 1e16)
                value = double.NaN;
            else if (nominal == 0d)
                value = actual - nominal;
            else
                value = (actual - nominal) / nominal * 100d;
            deviation.Value = value;
            return deviation.ToString();
        }

        /// <summary>
        /// Writes one fault type's shots in groups, one per distinct directional angle. Each group
        /// holds an optional table, vector views, signal views and a characteristic-plane image.
        /// The caller supplies FaultTypeIndex only for non-empty tables.
        /// </summary>
        private void __________ShotTable_VectorView_SignalView_ImpedanceByAngle(int FaultTypeIndex)
        {
            ReportDefenitionData reportDefinition = ReportForm;
            var settings = reportDefinition.ReportDocumentSettings;
            var shotTest = ReportForm.Test_Results.Shot_Test;
            string colObject = MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString();
            string faultTypeName = EnumExtentions.GetDescription((FaultTypesx)FaultTypeIndex, 0);
            int rowCount = DtblShot[FaultTypeIndex].Rows.Count;

            // angles are grouped in thousandths of a degree
            List<int> angles = new List<int>();
            for (int row = 0; row < rowCount; row++)
            {
                OvercurrentTestPointElement anglePoint = (OvercurrentTestPointElement)DtblShot[FaultTypeIndex].Rows[row][colObject];
                // The cast truncates toward zero, so the key is not rounded. For example, 45.0006
                // degrees gives 45000 and -30.5 degrees gives -30500, while 45.0004 and 45.0009
                // share key 45000.
                int angleKey = (int)(anglePoint.DirectionalAngle.Value * 1000d);
                // Keys keep the order in which they first appear, not sorted order. Rows at 45, 0
                // and 45 degrees give the groups 45000 then 0.
                if (!angles.Contains(angleKey))
                    angles.Add(angleKey);
            }

            var vectorView = shotTest.Vector_view;
            var signalView = shotTest.Signal_view;

            foreach (int angleKey in angles)
            {
                // Turns the key back into degrees for the heading, for example 45000 becomes 45.
                string angleText = Utilities.ToContentString(angleKey / 1000d, FormatTypes.Angle, GlobalSetting, "+∞");
                Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: <b>Fault Type " + faultTypeName + "</b> and <b> Angle " + angleText + "</b>", LevelIncludeNumber.H4, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                if (shotTest.Table)
                {
                    // The comment scan covers every row of this fault type, not only the current
                    // angle. A group can therefore show a comment column in which all of its own
                    // cells are empty.
                    bool hasUserComment = false;
                    for (int row = 0; row < rowCount && !hasUserComment; row++)
                    {
                        BaseTestPointElement commentPoint = DtblShot[FaultTypeIndex].Rows[row][colObject] as OvercurrentTestPointElement;
                        hasUserComment = !string.IsNullOrEmpty(commentPoint.UserComment.SText);
                    }
                    bool showUserComment = _userComment & hasUserComment;

                    Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: Shot table in <b>Fault Type " + faultTypeName + "</b>", LevelIncludeNumber.H4, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                    // Clears the shared buffer so this angle's table does not carry rows from the
                    // previous angle or from an earlier table.
                    RA_inputData.Clear();

                    List<string> header = new List<string> { "Row" };
                    if (_iTest) header.Add("ITest");
                    if (_iPickUpRelative) header.Add("ITest Relative");
                    if (_factor) header.Add("Factor");
                    if (_unit) header.Add("Relative to");
                    if (_angle) header.Add("Angle");
                    if (_tnom) header.Add("t nom.");
                    if (_tact) header.Add("t act.");
                    if (_dev) header.Add("Dev.%");
                    if (_dev_Sec) header.Add("Dev.s");
                    if (_tmin) header.Add("t min.");
                    if (_tmax) header.Add("t max.");
                    header.Add("Result");
                    if (showUserComment) header.Add("User Comment");
                    RA_inputData.Add(header);

                    for (int row = 0; row < rowCount; row++)
                    {
                        OvercurrentTestPointElement point = DtblShot[FaultTypeIndex].Rows[row][colObject] as OvercurrentTestPointElement;
                        // Skips rows outside the current angle group using the same truncated key.
                        // Row numbers keep the row's original index, so a group can show rows 1
                        // and 3 but not 2.
                        if ((int)(point.DirectionalAngle.Value * 1000d) != angleKey)
                            continue;
                        BaseTestPointElement basePoint = point;

                        List<string> line = new List<string>();
                        line.Add((row + 1).ToString());
                        if (_iTest) line.Add(point.ITest.ToString(false, false, true));
                        if (_iPickUpRelative) line.Add(point.IPickUpRelative.ToString());
                        if (_factor) line.Add(point.Factor.ToString(false, false, true));
                        if (_unit) line.Add(point.UnitName.ToString());
                        if (_angle) line.Add(point.DirectionalAngle.ToString(false, false, true));
                        if (_tnom) line.Add(basePoint.OutputNom.ToString(false, false, true));
                        if (_tact) line.Add(basePoint.OutputAct.ToString(false, false, true));
                        // This table always shows the stored Dev value and never calls
                        // getDevShownValue.
                        if (_dev) line.Add(basePoint.Dev.ToString(false, false, true));
                        if (_dev_Sec) line.Add(basePoint.Dev_Sec.ToString(false, false, true));
                        if (_tmin) line.Add(basePoint.OutputMin.ToString(false, false, true));
                        if (_tmax) line.Add(basePoint.OutputMax.ToString(false, false, true));
                        line.Add(EnumExtentions.GetDescription(basePoint.State, 0));
                        if (showUserComment) line.Add(basePoint.UserComment.ToString(false, false, true));
                        RA_inputData.Add(line);
                    }

                    List<int> widths = new List<int> { -20 };
                    if (_iTest) widths.Add(-80);
                    if (_iPickUpRelative) widths.Add(-80);
                    if (_factor) widths.Add(-80);
                    if (_unit) widths.Add(-80);
                    if (_angle) widths.Add(-80);
                    if (_tnom) widths.Add(-80);
                    if (_tact) widths.Add(-80);
                    if (_dev) widths.Add(-80);
                    if (_dev_Sec) widths.Add(-80);
                    if (_tmin) widths.Add(-80);
                    if (_tmax) widths.Add(-80);
                    widths.Add(-80);
                    if (showUserComment) widths.Add(-100);

                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(settings.FontsHeaders, settings.FontsBody, true, RA_inputData, widths.ToArray()));
                }

                if (vectorView._checked)
                {
                    // Index 0 to 11 is matched against the view's own checkbox for that fault
                    // type. If the box for this index is off, or the index is above 11, no vector
                    // views are written.
                    bool vectorViewSelected =
                        (vectorView.L1_E && FaultTypeIndex == 0) ||
                        (vectorView.L2_E && FaultTypeIndex == 1) ||
                        (vectorView.L3_E && FaultTypeIndex == 2) ||
                        (vectorView.L1_L2 && FaultTypeIndex == 3) ||
                        (vectorView.L2_L3 && FaultTypeIndex == 4) ||
                        (vectorView.L3_L1 && FaultTypeIndex == 5) ||
                        (vectorView.L1_L2_L3 && FaultTypeIndex == 6) ||
                        (vectorView.L1 && FaultTypeIndex == 7) ||
                        (vectorView.L2 && FaultTypeIndex == 8) ||
                        (vectorView.L3 && FaultTypeIndex == 9) ||
                        (vectorView.I2 && FaultTypeIndex == 10) ||
                        (vectorView._I30 && FaultTypeIndex == 11);

                    // The selection flag is part of the loop condition, so the loop body never
                    // runs when this fault type is not selected.
                    for (int row = 0; row < rowCount && vectorViewSelected; row++)
                    {
                        OvercurrentTestPointElement point = DtblShot[FaultTypeIndex].Rows[row][colObject] as OvercurrentTestPointElement;
                        if ((int)(point.DirectionalAngle.Value * 1000d) != angleKey)
                            continue;

                        Add_Data_To_Array(Utilities.ReportAddHeader("Vector view of Row: " + (row + 1).ToString(), LevelIncludeNumber.H5, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // Uses the zero-based row index, while the heading shows row + 1. For
                        // example, fault type 3, row 4 is titled "Row: 5" and looked up as
                        // "VectorviewShot3_4".
                        string vectorViewKey = "VectorviewShot" + FaultTypeIndex.ToString() + "_" + row.ToString();
                        for (int index = 0; index < VectorViewTableForReport.Count; index++)
                        {
                            // The negative lookahead keeps "VectorviewShot3_4" from also matching
                            // entries for "VectorviewShot3_45". Every stored entry that matches is
                            // added, in stored order.
                            if (Regex.IsMatch(VectorViewTableForReport[index], Regex.Escape(vectorViewKey) + @"(?!\d)"))
                                Add_Data_To_Array(VectorViewTableForReport[index]);
                        }
                    }
                }

                if (signalView._checked)
                {
                    // Same index-to-checkbox rule as for the vector view, checked against the
                    // signal view's own flags.
                    bool signalViewSelected =
                        (signalView.L1_E && FaultTypeIndex == 0) ||
                        (signalView.L2_E && FaultTypeIndex == 1) ||
                        (signalView.L3_E && FaultTypeIndex == 2) ||
                        (signalView.L1_L2 && FaultTypeIndex == 3) ||
                        (signalView.L2_L3 && FaultTypeIndex == 4) ||
                        (signalView.L3_L1 && FaultTypeIndex == 5) ||
                        (signalView.L1_L2_L3 && FaultTypeIndex == 6) ||
                        (signalView.L1 && FaultTypeIndex == 7) ||
                        (signalView.L2 && FaultTypeIndex == 8) ||
                        (signalView.L3 && FaultTypeIndex == 9) ||
                        (signalView.I2 && FaultTypeIndex == 10) ||
                        (signalView._I30 && FaultTypeIndex == 11);

                    for (int row = 0; row < rowCount && signalViewSelected; row++)
                    {
                        OvercurrentTestPointElement point = DtblShot[FaultTypeIndex].Rows[row][colObject] as OvercurrentTestPointElement;
                        if ((int)(point.DirectionalAngle.Value * 1000d) != angleKey)
                            continue;

                        Add_Data_To_Array(Utilities.ReportAddHeader("Signal view of Row: " + (row + 1).ToString(), LevelIncludeNumber.H5, settings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                        // The key follows the same zero-based pattern as the vector view, for
                        // example "Shot3_4" for fault type 3, row 4.
                        ___ReportForm_Test_Results_Final_Shots_Signal_View("Shot" + FaultTypeIndex.ToString() + "_" + row.ToString());
                    }
                }

                if (shotTest.Characteristic_Plane)
                {
                    // One image per fault type and angle group, named with the integer key. Fault
                    // type 2 at -30 degrees gives "Overcurrent_ImpedanceViewShot2_-30000." +
                    // ImageType.
                    string imageFile = ImagePath + "Overcurrent_ImpedanceViewShot" + FaultTypeIndex.ToString() + "_" + angleKey.ToString() + "." + settings.ImageType;
                    Add_Data_To_Array(Utilities.ReportAddImage(imageFile, settings.CharacteristicImageWidth, true));
                }
            }
        }
        #endregion
    }
}
