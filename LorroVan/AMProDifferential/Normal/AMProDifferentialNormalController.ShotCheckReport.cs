/*
 * Builds the Shot Test and Check Test sections of a differential normal report by appending
 * headings, tables and image references through Add_Data_To_Array, so the order of calls below is
 * the order of the document. Each method first checks whether any of the first FaultTypeCount
 * per-fault-type data tables (DtblShot or DtblCheck) has rows, and writes nothing when all are
 * empty. Both then emit an optional short table spanning all fault types, followed by a section
 * for each non-empty fault type whose content is chosen by the ReportForm.Test_Results switches.
 * They share the RA_inputData row buffer, the four heading counters passed by reference, the
 * _userComment field and the column flags such as _idiff and _tnom.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using LorroVan.Medium;
using QuareLia;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.DataManager.DifferentialNormalReport;

// ReSharper disable InconsistentNaming
#pragma warning disable 659

namespace LorroVan.AMProDifferential.Normal
{
    /// <inheritdoc />
    /// <summary>
    /// App Controller for Differential Normal
    /// </summary>
    public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
    {
        #region AMProReport

        /// <summary>
        /// Writes the Shot Test section. It adds an H2 heading, an optional short table of every
        /// shot with a running row number, and then an H3 section for each fault type with rows.
        /// That section holds a per-fault table, per-row vector, signal and network views, and a
        /// characteristic-plane image. Each row's colObject cell is read as a
        /// DifferentialNormalTestPointElement, whose values fill the table cells.
        /// </summary>
        public void __________ShotTable_SignalView_Impedance()
        {
            // Stops at the first fault type with at least one row; when none has rows the method
            // adds nothing, not even the heading.
            bool thereIsData = false;
            for (int i = 0; i < FaultTypeCount && !thereIsData; i++)
                thereIsData = DtblShot[i].Rows.Count != 0;

            if (thereIsData)
            {
                // Runs before any column flag such as _idiff is read, and only when a table will
                // be built; the vector, signal, network and plane outputs below do not read those
                // flags.
                if (ReportForm.Test_Results.Shot_Test.Short_Table || ReportForm.Test_Results.Shot_Test.Table)
                {
                    GetActiveColumnsOfDtblShot();
                }

                // The header calls pass RA_counter1 to RA_counter4 by reference, so heading
                // numbering is state that can carry from one heading to the next across this
                // class, and the order of these calls matters.
                Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: ", LevelIncludeNumber.H2,
                    ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                    ref RA_counter2, ref RA_counter3, ref RA_counter4));

                if (ReportForm.Test_Results.Shot_Test.Short_Table)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H3,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                        ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    // The comment column is decided once for the whole short table. The scan runs
                    // only when _userComment is already true, and it leaves it true only if some
                    // row's comment is not null, empty or whitespace, stopping at the first hit.
                    // When it is false here, both the scan and the column are skipped.
                    if (_userComment)
                    {
                        _userComment = false;
                        for (int faultType_Loop = 0; faultType_Loop < FaultTypeCount && !_userComment; faultType_Loop++)
                        {
                            for (int Row_Loop = 0; Row_Loop < DtblShot[faultType_Loop].Rows.Count && !_userComment; Row_Loop++)
                            {
                                _userComment = _userComment || !string.IsNullOrWhiteSpace((DtblShot[faultType_Loop].Rows[Row_Loop][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestPointElement).UserComment.ToString());
                            }
                        }
                    }

                    // RA_inputData is a buffer shared by every table in this class, so it is
                    // cleared before the header row and handed to ReportAddTable_RowHeader1 before
                    // the next table clears it again.
                    RA_inputData.Clear();
                    // The header row, each data row and lstWidth must list the same columns in the
                    // same order, since all three are built from the same flags; adding a column
                    // means changing all three places.
                    List<string> headers = new List<string>();
                    headers.Add("Row"); headers.Add("Fault Type");
                    if (_idiff) headers.Add("Idiff");
                    if (_ibias) headers.Add("IBias");
                    if (_tnom) headers.Add("t nom.");
                    if (_tact) headers.Add("t act.");
                    if (_dev) headers.Add("Dev.%");
                    if (_dev_Sec) headers.Add("Dev.s");
                    if (_tmin) headers.Add("t min.");
                    if (_tmax) headers.Add("t max.");
                    headers.Add("Result");
                    if (_userComment) headers.Add("User Comment");
                    RA_inputData.Add(headers);
                    // rowNumber runs on across fault types instead of restarting: two shots in
                    // fault type 0 and three in fault type 1 are numbered 1 to 5.
                    int rowNumber = 0;
                    for (int faultType_Loop = 0; faultType_Loop < FaultTypeCount; faultType_Loop++)
                    {
                        for (int shot_Loop = 0; shot_Loop < DtblShot[faultType_Loop].Rows.Count; shot_Loop++)
                        {
                            rowNumber++;
                            headers = new List<string>();
                            DifferentialNormalTestPointElement _tpe = DtblShot[faultType_Loop].Rows[shot_Loop][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestPointElement;
                            headers.Add(rowNumber.ToString());
                            // The loop index is cast to DifferentialFaultTypes for the name here,
                            // while the per-fault sections below cast the same index to
                            // FaultTypesx, so the index order of DtblShot has to line up with both
                            // enums.
                            headers.Add(((DifferentialFaultTypes)faultType_Loop).GetDescription());

                            if (_idiff) headers.Add(_tpe.Idiff.ToString(false, false, true));
                            if (_ibias) headers.Add(_tpe.Ibias.ToString(false, false, true));
                            if (_tnom) headers.Add(_tpe.OutputNom.ToString(false, false, true));
                            if (_tact) headers.Add(_tpe.OutputAct.ToString(false, false, true));
                            if (_dev) headers.Add(_tpe.Dev.ToString(false, false, true));
                            if (_dev_Sec) headers.Add(_tpe.Dev_Sec.ToString(false, false, true));
                            if (_tmin) headers.Add(_tpe.OutputMin.ToString(false, false, true));
                            if (_tmax) headers.Add(_tpe.OutputMax.ToString(false, false, true));

                            // Row, Fault Type and Result are always present; only the value
                            // columns and the comment depend on flags.
                            headers.Add(_tpe.State.GetDescription());
                            if (_userComment) headers.Add(_tpe.UserComment.ToString(false, false, true));

                            RA_inputData.Add(headers);
                        }
                    }
                    // There is one width per column in header order: -20 for Row, 80 for Fault
                    // Type, -80 for each value column and for Result, and 100 for User Comment.
                    // Example: with only _idiff and _tact set and no comments, the widths are -20,
                    // 80, -80, -80, -80 for five columns.
                    List<int> lstWidth = new List<int>();
                    lstWidth.Add(-20); lstWidth.Add(80);
                    if (_idiff) lstWidth.Add(-80);
                    if (_ibias) lstWidth.Add(-80);
                    if (_tnom) lstWidth.Add(-80);
                    if (_tact) lstWidth.Add(-80);
                    if (_dev) lstWidth.Add(-80);
                    if (_dev_Sec) lstWidth.Add(-80);
                    if (_tmin) lstWidth.Add(-80);
                    if (_tmax) lstWidth.Add(-80);
                    lstWidth.Add(-80);
                    if (_userComment) lstWidth.Add(100);

                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, lstWidth.ToArray()));
                }

                // True when any per-row view (vector, signal or network) is requested. This
                // switches the per-fault table from one combined table to a small table per row,
                // placed just before that row's views.
                bool sigOrVec_Check = ReportForm.Test_Results.Shot_Test.Vector_view._checked || ReportForm.Test_Results.Shot_Test.Signal_view._checked || ReportForm.Test_Results.Shot_Test.Network;
                // A fault type section is written when any of its outputs is wanted, but only for
                // fault types that have rows, so empty ones get no heading.
                if (ReportForm.Test_Results.Shot_Test.Table || ReportForm.Test_Results.Shot_Test.Characteristic_Plane || sigOrVec_Check)
                {

                    bool hasUC = false;
                    for (int fType = 0; fType < FaultTypeCount; fType++)
                    {
                        if (DtblShot[fType].Rows.Count != 0)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Shot Test: Fault Type " + ((FaultTypesx)fType).GetDescription(), LevelIncludeNumber.H3,
                                ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            // hasUC decides the comment column for each fault type and is reset
                            // for each one. With per-row views it stays false, so those one-row
                            // tables never carry a User Comment column. Otherwise this pre-scan
                            // sets it before the header row is built, stopping at the first
                            // comment whose SText is not null or empty; a whitespace-only comment
                            // therefore counts here, unlike in the short table.
                            hasUC = false;
                            if (!sigOrVec_Check)
                                for (int rowLoop = 0; rowLoop < DtblShot[fType].Rows.Count && !hasUC; rowLoop++)
                                    hasUC = !string.IsNullOrEmpty((DtblShot[fType].Rows[rowLoop][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestPointElement).UserComment.SText);
                            List<string> headers;
                            for (int rowLoop = 0; rowLoop < DtblShot[fType].Rows.Count; rowLoop++)
                            {
                                if (ReportForm.Test_Results.Shot_Test.Table)
                                {
                                    // Because hasUC was already settled by the pre-scan, or is
                                    // held false with per-row views, this update cannot add the
                                    // column after the header row was written.
                                    hasUC = (!sigOrVec_Check && !string.IsNullOrEmpty((DtblShot[fType].Rows[rowLoop][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestPointElement).UserComment.SText)) || hasUC;
                                    // Trace with three rows and no per-row views: row 0 clears the
                                    // buffer and adds the header, rows 1 and 2 only append, and
                                    // the four-line table is written after the loop. With per-row
                                    // views, every row clears the buffer and gets its own header,
                                    // giving a header-plus-one-row table written at once.
                                    if (sigOrVec_Check || rowLoop == 0)
                                    {
                                        RA_inputData.Clear();
                                        headers = new List<string>();
                                        headers.Add("Row");
                                        if (_idiff) headers.Add("Idiff");
                                        if (_ibias) headers.Add("IBias");
                                        if (_tnom) headers.Add("t nom.");
                                        if (_tact) headers.Add("t act.");
                                        if (_dev) headers.Add("Dev.%");
                                        if (_dev_Sec) headers.Add("Dev.s");
                                        if (_tmin) headers.Add("t min.");
                                        if (_tmax) headers.Add("t max.");
                                        headers.Add("Result");
                                        if (hasUC) headers.Add("User Comment");
                                        RA_inputData.Add(headers);
                                    }

                                    headers = new List<string>();

                                    DifferentialNormalTestPointElement _tpe = DtblShot[fType].Rows[rowLoop][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestPointElement;

                                    // Row numbers here restart at 1 for each fault type; each is
                                    // the zero-based rowLoop plus one, matching the view headings
                                    // below.
                                    headers.Add((rowLoop + 1).ToString());
                                    if (_idiff) headers.Add(_tpe.Idiff.ToString(false, false, true));
                                    if (_ibias) headers.Add(_tpe.Ibias.ToString(false, false, true));
                                    if (_tnom) headers.Add(_tpe.OutputNom.ToString(false, false, true));
                                    if (_tact) headers.Add(_tpe.OutputAct.ToString(false, false, true));
                                    if (_dev) headers.Add(_tpe.Dev.ToString(false, false, true));
                                    if (_dev_Sec) headers.Add(_tpe.Dev_Sec.ToString(false, false, true));
                                    if (_tmin) headers.Add(_tpe.OutputMin.ToString(false, false, true));
                                    if (_tmax) headers.Add(_tpe.OutputMax.ToString(false, false, true));
                                    headers.Add(_tpe.State.GetDescription());
                                    if (hasUC) headers.Add(_tpe.UserComment.ToString(false, false, true));

                                    RA_inputData.Add(headers);

                                    // With per-row views, the one-row table is written now so it
                                    // precedes that row's vector, signal and network output.
                                    if (sigOrVec_Check)
                                    {
                                        List<int> colW = new List<int>();
                                        colW.Add(-20);
                                        if (_idiff) colW.Add(-80);
                                        if (_ibias) colW.Add(-80);
                                        if (_tnom) colW.Add(-80);
                                        if (_tact) colW.Add(-80);
                                        if (_dev) colW.Add(-80);
                                        if (_dev_Sec) colW.Add(-80);
                                        if (_tmin) colW.Add(-80);
                                        if (_tmax) colW.Add(-80);
                                        colW.Add(-80);
                                        if (hasUC) colW.Add(100);

                                        Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, colW.ToArray()));
                                    }
                                }
                                // A vector view is written only when the view is enabled and the
                                // checkbox for this fault type is set; each of the seven listed
                                // fault types is paired with its own flag, and any other index
                                // gets no vector view.
                                if (ReportForm.Test_Results.Shot_Test.Vector_view._checked
                                    && ((ReportForm.Test_Results.Shot_Test.Vector_view.L1_E && fType == (int)FaultTypesx.L1E) || (ReportForm.Test_Results.Shot_Test.Vector_view.L2_E && fType == (int)FaultTypesx.L2E) || (ReportForm.Test_Results.Shot_Test.Vector_view.L3_E && fType == (int)FaultTypesx.L3E)
                                     || (ReportForm.Test_Results.Shot_Test.Vector_view.L1L2 && fType == (int)FaultTypesx.L1L2) || (ReportForm.Test_Results.Shot_Test.Vector_view.L2L3 && fType == (int)FaultTypesx.L2L3) || (ReportForm.Test_Results.Shot_Test.Vector_view.L3L1 && fType == (int)FaultTypesx.L3L1) || (ReportForm.Test_Results.Shot_Test.Vector_view.L1L2L3 && fType == (int)FaultTypesx.L1L2L3)))
                                {
                                    _ = DtblShot[fType].Rows[rowLoop];

                                    Add_Data_To_Array(Utilities.ReportAddHeader("Vector view of Row: " + (rowLoop + 1), LevelIncludeNumber.H4,
                                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                        ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    // Every entry of VectorViewTableForReport is checked in list
                                    // order and every match is appended, so more than one item can
                                    // follow one heading. The key uses the zero-based rowLoop: the
                                    // heading "Row: 2" of fault type 2 searches for
                                    // VectorviewShot2_1.
                                    for (int loop = 0; loop < VectorViewTableForReport.Count; loop++)
                                    {
                                        // Any entry containing the key is added, unless a further
                                        // digit follows it (row 1 does not match row 10).
                                        if (Regex.IsMatch(VectorViewTableForReport[loop], "VectorviewShot" + fType.ToString() + "_" + rowLoop.ToString() + @"(?!\d)"))
                                        {
                                            Add_Data_To_Array(VectorViewTableForReport[loop]);
                                        }
                                    }
                                }
                                if (ReportForm.Test_Results.Shot_Test.Signal_view._checked
                                 && ((ReportForm.Test_Results.Shot_Test.Signal_view.L1_E && fType == (int)FaultTypesx.L1E) || (ReportForm.Test_Results.Shot_Test.Signal_view.L2_E && fType == (int)FaultTypesx.L2E) || (ReportForm.Test_Results.Shot_Test.Signal_view.L3_E && fType == (int)FaultTypesx.L3E)
                                  || (ReportForm.Test_Results.Shot_Test.Signal_view.L1L2 && fType == (int)FaultTypesx.L1L2) || (ReportForm.Test_Results.Shot_Test.Signal_view.L2L3 && fType == (int)FaultTypesx.L2L3) || (ReportForm.Test_Results.Shot_Test.Signal_view.L3L1 && fType == (int)FaultTypesx.L3L1) || (ReportForm.Test_Results.Shot_Test.Signal_view.L1L2L3 && fType == (int)FaultTypesx.L1L2L3)))
                                {
                                    _ = DtblShot[fType].Rows[rowLoop];

                                    Add_Data_To_Array(Utilities.ReportAddHeader("Signal view of Row: " + (rowLoop + 1), LevelIncludeNumber.H4,
                                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                        ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                    // The signal view is delegated with a key built the same way
                                    // but without the Vectorview prefix, for example Shot3_0 for
                                    // the first row of fault type 3.
                                    ___ReportForm_Test_Results_Final_Shots_Signal_View("Shot" + fType.ToString() + "_" + rowLoop.ToString());
                                }

                                // Unlike the vector and signal views, the network image has no
                                // per-fault-type checkbox, so it is added for every row of every
                                // fault type that has rows.
                                if (ReportForm.Test_Results.Shot_Test.Network)
                                {
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Network of Row: " + (rowLoop + 1), LevelIncludeNumber.H4,
                                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                        ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    // The file name is ImagePath and Type followed by
                                    // _Network_Shot, the fault index, an underscore, the
                                    // zero-based row and the configured ImageType. For fault index
                                    // 1, row 0 and ImageType png, it ends in _Network_Shot1_0.png.
                                    Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_Network_Shot" + fType.ToString() + "_" + rowLoop.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.DetailViewImageWidth, true));
                                }
                            }
                            // Without per-row views the accumulated table for this fault type is
                            // written once here, after all rows have been added, when Table is on.
                            if (!sigOrVec_Check && ReportForm.Test_Results.Shot_Test.Table)
                            {
                                // The widths follow the header row built at row 0, including
                                // hasUC, which cannot have changed since then.
                                List<int> colW = new List<int>();
                                colW.Add(-20);
                                if (_idiff) colW.Add(-80);
                                if (_ibias) colW.Add(-80);
                                if (_tnom) colW.Add(-80);
                                if (_tact) colW.Add(-80);
                                if (_dev) colW.Add(-80);
                                if (_dev_Sec) colW.Add(-80);
                                if (_tmin) colW.Add(-80);
                                if (_tmax) colW.Add(-80);
                                colW.Add(-80);
                                if (hasUC) colW.Add(100);

                                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, colW.ToArray()));
                            }
                            // One characteristic-plane image is added per fault type, placed after
                            // all of that type's rows and its table; its file name uses only the
                            // fault index, for example _ImpedanceViewShot2 for index 2.
                            if (ReportForm.Test_Results.Shot_Test.Characteristic_Plane)
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Characteristic Plane: Fault Type" + ((FaultTypesx)fType).GetDescription(), LevelIncludeNumber.H4,
                                              ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                              ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceViewShot" + fType.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Check Test section from DtblCheck, whose colObject cells are read as
        /// DifferentialNormalTestLineElement. It adds an H2 heading and an optional short table of
        /// every line. Then, for each fault type, it adds an H3 section with an H4 heading per
        /// line, optional line data and point tables, and a characteristic-plane image.
        /// </summary>
        public void __________CheckTable_Impedance()
        {
            // Same empty check as the shot section: any fault type with rows lets the section
            // through; otherwise nothing is added.
            bool _continue = false;
            for (int i = 0; i < FaultTypeCount && !_continue; i++)
                _continue = DtblCheck[i].Rows.Count != 0;

            if (_continue)
            {
                // Called when Short_Table or Tables is set, though only the short table reads the
                // column flags; the per-line tables below always list fixed columns.
                if (ReportForm.Test_Results.Check_Test.Short_Table || ReportForm.Test_Results.Check_Test.Tables._checked)
                {
                    GetActiveColumnsOfDtblCheck();
                }

                Add_Data_To_Array(Utilities.ReportAddHeader("Check Test: ", LevelIncludeNumber.H2,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                        ref RA_counter2, ref RA_counter3, ref RA_counter4));

                if (ReportForm.Test_Results.Check_Test.Short_Table)
                {
                    Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ", LevelIncludeNumber.H3,
                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                        ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    // Same rule as in the shot short table, using the same _userComment field. The
                    // scan runs only when the field is true here, and it keeps it true only if
                    // some line has a comment that is not null, empty or whitespace.
                    if (_userComment)
                    {
                        _userComment = false;
                        for (int faultType_Loop = 0; faultType_Loop < FaultTypeCount && !_userComment; faultType_Loop++)
                        {
                            for (int lineLoop = 0; lineLoop < DtblCheck[faultType_Loop].Rows.Count && !_userComment; lineLoop++)
                            {
                                _userComment = _userComment || !string.IsNullOrWhiteSpace((DtblCheck[faultType_Loop].Rows[lineLoop][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestLineElement).UserComment.ToString());
                            }
                        }
                    }

                    // Columns are Row and Fault Type, then Idiff, IBias, Angle and Length as their
                    // flags allow, then Result and an optional User Comment. The header, each row
                    // and lstWidth must stay in this order.
                    RA_inputData.Clear();
                    List<string> headers = new List<string>();
                    headers.Add("Row"); headers.Add("Fault Type");
                    if (_idiff) headers.Add("Idiff");
                    if (_ibias) headers.Add("IBias");
                    if (_angle) headers.Add("Angle");
                    if (_length) headers.Add("Length");
                    headers.Add("Result");
                    if (_userComment) headers.Add("User Comment");
                    RA_inputData.Add(headers);
                    // Numbering runs on across fault types, as in the shot short table.
                    int rowNumber = 0;
                    for (int faultType_Loop = 0; faultType_Loop < FaultTypeCount; faultType_Loop++)
                    {
                        for (int lineLoop = 0; lineLoop < DtblCheck[faultType_Loop].Rows.Count; lineLoop++)
                        {
                            rowNumber++;
                            headers = new List<string>();
                            DifferentialNormalTestLineElement _tpe = DtblCheck[faultType_Loop].Rows[lineLoop][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestLineElement;
                            headers.Add(rowNumber.ToString());
                            headers.Add(((DifferentialFaultTypes)faultType_Loop).GetDescription());

                            if (_idiff) headers.Add(_tpe.Idiff.ToString(false, false, true));
                            if (_ibias) headers.Add(_tpe.Ibias.ToString(false, false, true));
                            if (_angle) headers.Add(_tpe.Angle.ToString(false, false, true));
                            if (_length) headers.Add(_tpe.Length.ToString(false, false, true));

                            headers.Add(_tpe.State.GetDescription());
                            if (_userComment) headers.Add(_tpe.UserComment.ToString(false, false, true));

                            RA_inputData.Add(headers);
                        }
                    }
                    // Example: with all four value flags and a comment, the widths are -20, 80,
                    // -80, -80, -80, -80, -80, 100, one per header.
                    List<int> lstWidth = new List<int>();
                    lstWidth.Add(-20); lstWidth.Add(80);
                    if (_idiff) lstWidth.Add(-80);
                    if (_ibias) lstWidth.Add(-80);
                    if (_angle) lstWidth.Add(-80);
                    if (_length) lstWidth.Add(-80);
                    lstWidth.Add(-80);
                    if (_userComment) lstWidth.Add(100);

                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, lstWidth.ToArray()));
                }

                // Unlike the shot section, there are no per-row views here, so this block runs
                // only for the line tables or the plane image.
                if (ReportForm.Test_Results.Check_Test.Tables._checked || ReportForm.Test_Results.Check_Test.Characteristic_Plane)
                {

                    for (int fType = 0; fType < FaultTypeCount; fType++)
                    {
                        if (DtblCheck[fType].Rows.Count != 0)
                        {
                            Add_Data_To_Array(Utilities.ReportAddHeader("Check Test: Fault Type " + ((FaultTypesx)fType).GetDescription(), LevelIncludeNumber.H3,
                                ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            for (int lineLoop = 0; lineLoop < DtblCheck[fType].Rows.Count; lineLoop++)
                            {
                                // This H4 heading is added for every line even when neither
                                // Check_Lines nor Check_Shots is set, for example when only
                                // Characteristic_Plane is chosen.
                                Add_Data_To_Array(Utilities.ReportAddHeader("Line Number " + (lineLoop + 1) + " of Fault Type " + ((FaultTypesx)fType).GetDescription(), LevelIncludeNumber.H4,
                                    ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                    ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                DataRow tempData = DtblCheck[fType].Rows[lineLoop];

                                if (ReportForm.Test_Results.Check_Test.Tables.Check_Lines)
                                {
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Data of Line Number " + (lineLoop + 1) + " of Fault Type " + ((FaultTypesx)fType).GetDescription(), LevelIncludeNumber.H5,
                                        ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                        ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    RA_inputData.Clear();
                                    // Builds a single-row table for the line with all six columns,
                                    // regardless of the column flags or whether a comment exists.
                                    DifferentialNormalTestLineElement tpe = DtblCheck[fType].Rows[lineLoop][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestLineElement;

                                    RA_inputData.Add(new List<string>() { "Idiff", "Ibias", "Angle", "Length", "Result", "User Comment" });
                                    // Result here uses State.ToString() rather than the
                                    // GetDescription() used by the other tables.
                                    RA_inputData.Add(new List<string>() { tpe.Idiff.ToString(false, false, true), tpe.Ibias.ToString(false, false, true), tpe.Angle.ToString(false, false, true), tpe.Length.ToString(false, false, true), tpe.State.ToString(), tpe.UserComment.ToString(false, false, true) });

                                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, 160 }));
                                }
                                if (ReportForm.Test_Results.Check_Test.Tables.Check_Shots)
                                {
                                    Add_Data_To_Array(Utilities.ReportAddHeader("Points of Line Number " + (lineLoop + 1) + " of Fault Type " + ((FaultTypesx)fType).GetDescription(), LevelIncludeNumber.H5,
                                           ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1,
                                           ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    // tle is read from the same DataRow as tpe above, so both
                                    // refer to the line being reported.
                                    DifferentialNormalTestLineElement tle = tempData[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalTestLineElement;
                                    RA_inputData.Clear();
                                    RA_inputData.Add(new List<string>() { "Idiff", "IBias", "t nom.", "t act.", "Dev.% ", "Dev.s", "Result" });
                                    // Only the first entry of TestFolks is listed. Each of its
                                    // TestPointElements becomes one row, so a line with four
                                    // points gives a five-line table including the header.
                                    for (int TPEi = 0; TPEi < tle.TestFolks[0].TestPointElements.Count; TPEi++)
                                    {
                                        DifferentialNormalTestPointElement tpe = tle.TestFolks[0].TestPointElements[TPEi] as DifferentialNormalTestPointElement;
                                        RA_inputData.Add(new List<string>() { tpe.Idiff.ToString(false, false, true), tpe.Ibias.ToString(false, false, true), tpe.OutputNom.ToString(false, false, true), tpe.OutputAct.ToString(false, false, true), tpe.Dev.ToString(false, false, true), tpe.Dev_Sec.ToString(false, false, true), tpe.State.GetDescription() });
                                    }

                                    // Seven widths for the seven fixed columns, with Result last.
                                    Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, new int[] { -80, -80, -80, -80, -80, -80, 80 }));
                                }
                            }

                            // The plane image follows all lines of the fault type and, unlike in
                            // the shot section, gets no heading of its own; its name ends in
                            // _ImpedanceViewCheck plus the fault index.
                            if (ReportForm.Test_Results.Check_Test.Characteristic_Plane)
                            {
                                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceViewCheck" + fType.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
