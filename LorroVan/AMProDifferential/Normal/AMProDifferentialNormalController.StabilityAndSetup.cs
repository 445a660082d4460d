/*
 * Builds the stability-test part of a differential report and reads per-table column visibility
 * from XML files, alongside the controller's constructor, directory and file-extension overrides,
 * typed magnetic-element properties and global-setting setup. Report output is produced by
 * appending headings, tables and images through Add_Data_To_Array, with the heading counters
 * RA_counter1 to RA_counter4 passed by reference so numbering carries across the whole report. The
 * boolean column flags are state shared between the GetActiveColumnsOf readers and the stability
 * builder, so a reader must run before the flags are used to build a table. RA_inputData is a
 * shared row buffer that each table fills from a cleared state before it is emitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

using LorroVan;
using LorroVan.Medium;
using QuareLia;
using QuareLia.DataManager;
using QuareLia.DataManager.DifferentialNormalReport;
using QuareLia.ComponentModel;
using QuareLia.Extra;


namespace LorroVan.AMProDifferential.Normal
{
    public partial class AMProDifferentialNormalController : AMProDifferentialController, IDisposable
    {


        //Excel Report Settings
        #region Excel Report Options
        bool _idiff = true, _ibias = true, _tnom = true, _tact = true, _dev = true, _dev_Sec = true, _tmin = true, _tmax = true, _iTest = true, _ia1 = true, _ia2 = true, _ia3 = true, _ib1 = true, _ib2 = true, _ib3 = true, _userComment = true, _angle = true, _length = true, _reach = true, _ignore = true;
        #endregion

        //Private Method
        #region Private Method
        private void __________StabilityTable_SignalView_Impedance_Network()
        {
            // Scan the stability tables of all fault types and stop at the first one that holds
            // any rows.
            bool hasStabilityRows = false;
            for (int faultTypeIndex = 0; faultTypeIndex < FaultTypeCount && !hasStabilityRows; faultTypeIndex++)
                hasStabilityRows = DtblStability[faultTypeIndex].Rows.Count != 0;

            // With no stability rows anywhere, the method adds nothing to the report, not even the
            // section heading.
            if (!hasStabilityRows) return;

            //Add Header: Stability Test
            #region Stability Test
            Add_Data_To_Array(Utilities.ReportAddHeader("Stability Test: ",
                               LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                               ContinuousHeadingNumber,
                               ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

            // Column flags are only needed when a table is built, so the visibility file is read
            // only for the short or per-fault table; signal views, network images and graphs do
            // not depend on the flags.
            if (ReportForm.Test_Results.Stability_Test.Short_Table || ReportForm.Test_Results.Stability_Test.Table)
                GetActiveColumnsOfDtblStability();
            #endregion

            //Stability Test ==> Short Table 
            #region Stability Test ==> Short Table

            if (ReportForm.Test_Results.Stability_Test.Short_Table)
            {

                // The short table gets its own H3 heading under the H2 stability heading; the
                // counters passed by reference keep heading numbers in sequence.
                Add_Data_To_Array(Utilities.ReportAddHeader("Short Table: ",
                                   LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                   ContinuousHeadingNumber,
                                   ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));


                // RA_inputData may still hold rows from an earlier table, so it is cleared before
                // the header row is added; the first list added becomes the header row of the
                // table.
                RA_inputData.Clear();
                var currentTitleRow = new List<string>();
                currentTitleRow.Add("Row");
                currentTitleRow.Add("Fault Type");


                // Optional measurement columns are added in a fixed order; the data rows and the
                // width list below test the same flags in the same order, so every row and the
                // width list have the same number of entries as the header.
                if (_iTest)
                    currentTitleRow.Add("ITest");
                if (_tact)
                    currentTitleRow.Add("t act.");
                if (_ia1)
                    currentTitleRow.Add("Ia1");
                if (_ia2)
                    currentTitleRow.Add("Ia2");
                if (_ia3)
                    currentTitleRow.Add("Ia3");
                if (_ib1)
                    currentTitleRow.Add("Ib1");
                if (_ib2)
                    currentTitleRow.Add("Ib2");
                if (_ib3)
                    currentTitleRow.Add("Ib3");
                if (_idiff)
                    currentTitleRow.Add("Idiff");
                if (_ibias)
                    currentTitleRow.Add("IBias");


                // Result is always present, whatever the flags say.
                currentTitleRow.Add("Result");
                // In the short table the comment column follows the _userComment flag from the
                // visibility file, not whether any row actually has a comment.
                if (_userComment)
                    currentTitleRow.Add("User Comment");

                RA_inputData.Add(currentTitleRow);

                //For ShortTable
                int totalRowCount = 0;
                // Filled after all rows are built, with one width per column.
                List<int> CellWidths;
                
                // Rows of all fault types go into one short table, in fault-type index order.
                for (int faultTypeIndex = 0; faultTypeIndex < FaultTypeCount; faultTypeIndex++)
                {

                    for (int rowIndex = 0; rowIndex < DtblStability[faultTypeIndex].Rows.Count; rowIndex++)
                    {
                        // The row number runs on across fault types: if fault type 0 has two rows
                        // and fault type 1 has three, they are numbered 1 and 2, then 3, 4 and 5.
                        totalRowCount++;


                        currentTitleRow = new List<string>();
                        // Each data row keeps its stability object in the colObject column; the as
                        // cast yields null for any other type, and reading a property of that null
                        // would throw.
                        DifferentialNormalStability values = DtblStability[faultTypeIndex].Rows[rowIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalStability;
                        //add cursor number
                        currentTitleRow.Add(totalRowCount.ToString());
                        //add Fault Type Name
                        currentTitleRow.Add(((DifferentialFaultTypes)faultTypeIndex).GetDescription());

                        // Values are written in exactly the header order above, one cell per
                        // enabled flag.
                        if (_iTest)
                            currentTitleRow.Add(values.ITest.ToString(false, false, true));
                        if (_tact)
                            currentTitleRow.Add(values.OutputAct.ToString(false, false, true));
                        if (_ia1)
                            currentTitleRow.Add(values.Ia1.ToString(false, false, true));
                        if (_ia2)
                            currentTitleRow.Add(values.Ia2.ToString(false, false, true));
                        if (_ia3)
                            currentTitleRow.Add(values.Ia3.ToString(false, false, true));
                        if (_ib1)
                            currentTitleRow.Add(values.Ib1.ToString(false, false, true));
                        if (_ib2)
                            currentTitleRow.Add(values.Ib2.ToString(false, false, true));
                        if (_ib3)
                            currentTitleRow.Add(values.Ib3.ToString(false, false, true));
                        if (_idiff)
                            currentTitleRow.Add(values.IdiffMeasur.ToString(false, false, true));
                        if (_ibias)
                            currentTitleRow.Add(values.IbiasMesure.ToString(false, false, true));


                        // The state description fills the Result column, which is always present.
                        currentTitleRow.Add(values.State.GetDescription());
                        if (_userComment)
                            currentTitleRow.Add(values.UserComment.ToString(false, false, true));

                        RA_inputData.Add(currentTitleRow);
                    }
                }

                // Widths line up with the columns: -20 for Row, 80 for Fault Type, -80 for each
                // enabled measurement, 80 for Result and 100 for User Comment. With every flag on
                // that is 14 widths; with only ITest and Idiff on it is 6.
                CellWidths = new List<int>();
                CellWidths.Add(-20);
                CellWidths.Add(80);

                if (_iTest)
                    CellWidths.Add(-80);
                if (_tact)
                    CellWidths.Add(-80);
                if (_ia1)
                    CellWidths.Add(-80);
                if (_ia2)
                    CellWidths.Add(-80);
                if (_ia3)
                    CellWidths.Add(-80);
                if (_ib1)
                    CellWidths.Add(-80);
                if (_ib2)
                    CellWidths.Add(-80);
                if (_ib3)
                    CellWidths.Add(-80);
                if (_idiff)
                    CellWidths.Add(-80);
                if (_ibias)
                    CellWidths.Add(-80);

                CellWidths.Add(80);
                if (_userComment)
                    CellWidths.Add(100);


                // The whole short table, header plus every row, is emitted as one table entry.
                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody,
                    true, RA_inputData, CellWidths.ToArray()));
            }
            #endregion


            //Stability Setting:
            //For Stability Test a table and signal view can be inserted for each fault type, for each row of stability table that stability occurs.
            #region Stability Test ==> Table
            if (ReportForm.Test_Results.Stability_Test.Table || ReportForm.Test_Results.Stability_Test.Signal_view || 
                ReportForm.Test_Results.Stability_Test.Stability_Graph || ReportForm.Test_Results.Stability_Test.Network)
            {
                // Choosing signal views or network images switches the per-fault table into
                // per-row mode: each row becomes its own small table, followed by that row's
                // signal view and network image.
                bool needToDrawSignalView = ReportForm.Test_Results.Stability_Test.Signal_view || 
                                            ReportForm.Test_Results.Stability_Test.Network;
                // Decides per fault type, or per row in per-row mode, whether the User Comment
                // column is included.
                bool hasUserComment = false;
                List<string> currentTitleRow = new List<string>();
                for (int faultTypeIndex = 0; faultTypeIndex < FaultTypeCount; faultTypeIndex++)
                {
                    // Fault types without rows get no heading and no output at all.
                    if (DtblStability[faultTypeIndex].Rows.Count > 0)
                    {
                        // The heading names the fault type through the FaultTypesx enum, whereas
                        // the short table uses DifferentialFaultTypes for the same index.
                        Add_Data_To_Array(Utilities.ReportAddHeader("Stability Test: Fault Type " + ((FaultTypesx)faultTypeIndex).GetDescription(),
                                           LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                           ContinuousHeadingNumber,
                                           ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                        // Reset for each fault type so a comment found in an earlier fault type
                        // does not add the column here.
                        hasUserComment = false;
                        // In combined mode one table holds all rows, so the comment column is
                        // included if any row of this fault type has non-empty comment text.
                        if (!needToDrawSignalView)
                            for (int i = 0; i < DtblStability[faultTypeIndex].Rows.Count && !hasUserComment; i++)
                                hasUserComment = !string.IsNullOrEmpty((DtblStability[faultTypeIndex].Rows[i][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalStability).UserComment.SText);


                        // Each stability row of this fault type is visited even when no table is
                        // wanted, because signal views and network images are also produced per
                        // row.
                        for (int rowIndex = 0; rowIndex < DtblStability[faultTypeIndex].Rows.Count; rowIndex++)
                        {
                            //***To Remove empty Column in case of needToDrawSignalView == false***
                            if (ReportForm.Test_Results.Stability_Test.Table)
                            {
                                // In per-row mode each row is its own table, so the comment column
                                // depends only on this row's comment text.
                                if (needToDrawSignalView) /*even user comment can be exists.*/
                                    hasUserComment = !string.IsNullOrEmpty((DtblStability[faultTypeIndex].Rows[rowIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalStability).UserComment.SText);

                                // A header row is started for every row in per-row mode, but only
                                // once, at the first row, in combined mode, so all rows then share
                                // one table.
                                if (needToDrawSignalView || rowIndex == 0)
                                {
                                    // Clearing here drops the previous row's table in per-row mode
                                    // and any earlier table's rows in combined mode.
                                    RA_inputData.Clear();
                                    currentTitleRow = new List<string>();
                                    currentTitleRow.Add("Row");
                                    //Stability Measurement
                                    #region Stability Measurement

                                    if (_iTest)
                                        currentTitleRow.Add("ITest");
                                    if (_tact)
                                        currentTitleRow.Add("t act.");
                                    if (_ia1)
                                        currentTitleRow.Add("Ia1");
                                    if (_ia2)
                                        currentTitleRow.Add("Ia2");
                                    if (_ia3)
                                        currentTitleRow.Add("Ia3");
                                    if (_ib1)
                                        currentTitleRow.Add("Ib1");
                                    if (_ib2)
                                        currentTitleRow.Add("Ib2");
                                    if (_ib3)
                                        currentTitleRow.Add("Ib3");
                                    if (_idiff)
                                        currentTitleRow.Add("Idiff");
                                    if (_ibias)
                                        currentTitleRow.Add("IBias");
                                    #endregion


                                    // Result is always present; unlike the short table, the
                                    // comment column here depends on actual comment text rather
                                    // than on the _userComment flag.
                                    currentTitleRow.Add("Result");
                                    // The same hasUserComment value governs the header, the data
                                    // cell and the width, so the three stay the same length.
                                    if (hasUserComment) /*Do Not Remove Empty Column*/
                                        currentTitleRow.Add("User Comment");

                                    RA_inputData.Add(currentTitleRow);
                                }

                                // A new list is needed because the header list was already added
                                // to RA_inputData by reference.
                                currentTitleRow = new List<string>();
                                DifferentialNormalStability values = DtblStability[faultTypeIndex].Rows[rowIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialNormalStability;
                                // Row numbers restart at 1 for each fault type, unlike the running
                                // count in the short table.
                                currentTitleRow.Add((rowIndex + 1).ToString());

                                //Stability Value
                                #region Stability Value
                                if (_iTest)
                                    currentTitleRow.Add(values.ITest.ToString(false, false, true));
                                if (_tact)
                                    currentTitleRow.Add(values.OutputAct.ToString(false, false, true));
                                if (_ia1)
                                    currentTitleRow.Add(values.Ia1.ToString(false, false, true));
                                if (_ia2)
                                    currentTitleRow.Add(values.Ia2.ToString(false, false, true));
                                if (_ia3)
                                    currentTitleRow.Add(values.Ia3.ToString(false, false, true));
                                if (_ib1)
                                    currentTitleRow.Add(values.Ib1.ToString(false, false, true));
                                if (_ib2)
                                    currentTitleRow.Add(values.Ib2.ToString(false, false, true));
                                if (_ib3)
                                    currentTitleRow.Add(values.Ib3.ToString(false, false, true));
                                if (_idiff)
                                    currentTitleRow.Add(values.IdiffMeasur.ToString(false, false, true));
                                if (_ibias)
                                    currentTitleRow.Add(values.IbiasMesure.ToString(false, false, true));
                                #endregion


                                // The state description goes into the Result column.
                                currentTitleRow.Add(values.State.GetDescription());
                                // Adds the comment cell only when the header above has the column.
                                if (hasUserComment)/*Do Not Remove Empty Column*/
                                    currentTitleRow.Add(values.UserComment.ToString(false, false, true));



                                // In per-row mode RA_inputData now holds a header and this one
                                // row; in combined mode rows keep accumulating until the table is
                                // emitted after the loop.
                                RA_inputData.Add(currentTitleRow);
                            }

                            //Signal View
                            if (ReportForm.Test_Results.Stability_Test.Table && needToDrawSignalView)
                            {

                                // The widths follow the per-fault column layout: -20 for Row, -80
                                // per enabled measurement, 80 for Result and 100 for a comment;
                                // there is no Fault Type column here.
                                List<int> Width = new List<int>();
                                Width.Add(-20);

                                if (_iTest)
                                    Width.Add(-80);
                                if (_tact)
                                    Width.Add(-80);
                                if (_ia1)
                                    Width.Add(-80);
                                if (_ia2)
                                    Width.Add(-80);
                                if (_ia3)
                                    Width.Add(-80);
                                if (_ib1)
                                    Width.Add(-80);
                                if (_ib2)
                                    Width.Add(-80);
                                if (_ib3)
                                    Width.Add(-80);
                                if (_idiff)
                                    Width.Add(-80);
                                if (_ibias)
                                    Width.Add(-80);

                                // Width for the Result column, which is always present.
                                Width.Add(80);
                                // Must match the decision used for this row's header and data
                                // cells.
                                if (hasUserComment)
                                    Width.Add(100);



                                //if ReportShowSignalView = true, Stability table after each table can be imported...
                                Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody,
                                    true, RA_inputData, Width.ToArray()));
                            }

                            // The signal view follows its row's table, or stands alone when Table
                            // is off.
                            if (ReportForm.Test_Results.Stability_Test.Signal_view)
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Signal view of Row: " + (rowIndex + 1).ToString(),
                                               LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                               ContinuousHeadingNumber,
                                               ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                // The view is looked up by a key made from fault index and row
                                // index; fault type 3, row 0 gives "Stability3_0".
                                ___ReportForm_Test_Results_Final_Shots_Signal_View("Stability" + faultTypeIndex.ToString() + "_" + rowIndex.ToString());
                            }


                            // The network image is placed right after the row's signal view when
                            // both are selected.
                            if (ReportForm.Test_Results.Stability_Test.Network)
                            {
                                Add_Data_To_Array(Utilities.ReportAddHeader("Network of Row: " + (rowIndex + 1).ToString(),
                                               LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                               ContinuousHeadingNumber,
                                               ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                // The image file name is made from the controller type, fault
                                // index, row index and configured image type; fault type 2, row 0
                                // gives the controller type followed by "_Network_Stability2_0."
                                // and the image type, under ImagePath.
                                Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_Network_Stability" + faultTypeIndex.ToString() + "_" + rowIndex.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType,
                                    ReportForm.ReportDocumentSettings.DetailViewImageWidth,
                                    true));

                            }
                        }

                        // In combined mode the single table collected over all rows is emitted
                        // once, after the row loop and before the graph.
                        if (needToDrawSignalView == false && ReportForm.Test_Results.Stability_Test.Table)
                        {

                            // Same layout as the per-row widths, but the comment decision reflects
                            // all rows of the fault type.
                            List<int> Width = new List<int>();
                            Width.Add(-20);
                            if (_iTest)
                                Width.Add(-80);
                            if (_tact)
                                Width.Add(-80);
                            if (_ia1)
                                Width.Add(-80);
                            if (_ia2)
                                Width.Add(-80);
                            if (_ia3)
                                Width.Add(-80);
                            if (_ib1)
                                Width.Add(-80);
                            if (_ib2)
                                Width.Add(-80);
                            if (_ib3)
                                Width.Add(-80);
                            if (_idiff)
                                Width.Add(-80);
                            if (_ibias)
                                Width.Add(-80);
                            
                            Width.Add(80);
                            if (hasUserComment)
                                Width.Add(100);



                            // Emits the combined table holding the header and every row of this
                            // fault type.
                            Add_Data_To_Array(Utilities.ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody,
                                true, RA_inputData, Width.ToArray()));

                        }


                        //Impedance Characteristic Curve with CrossHair (magnetic available)
                        if (ReportForm.Test_Results.Stability_Test.Stability_Graph )
                        {

                            // The graph heading appends the fault type description directly after
                            // "Fault Type" with no separating space.
                            Add_Data_To_Array(Utilities.ReportAddHeader("Characteristic Plane: Fault Type" + ((FaultTypesx)faultTypeIndex).GetDescription(),
                                               LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                               ContinuousHeadingNumber,
                                               ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                            // One characteristic image is placed per fault type, named by fault
                            // index only, so it is not repeated for each row.
                            Add_Data_To_Array(Utilities.ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceViewStability" + faultTypeIndex.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType,
                                ReportForm.ReportDocumentSettings.CharacteristicImageWidth,
                                true));

                        }
                    }

                }
            }
            #endregion
        }


        #region Read Hide Show Table in Report Settings for Tables
       

        /// <summary>
        /// Detect Hide Show Table in Report Settings for Shot
        /// </summary>
        void GetActiveColumnsOfDtblShot()
        {
            #region Shot
            // The visibility file for shot tables is named by the controller type, the word "Shot"
            // and the shared extension, and sits in AutoSaveFolder.
            string FilePath = AutoSaveFolder +
                             Type.ToString() +
                             "Shot" +
                             QuareLia.DataManager.Constants.ShowHideTableInReportFileExtention;
            // If the file does not exist, no flag is changed; flags not named in the file also
            // keep the values left by earlier reader calls, since this reader sets no defaults
            // first.
            if (System.IO.File.Exists(FilePath))
            {
                // A file that is not well-formed XML makes Load throw, and the exception leaves
                // this method.
                XDocument table = XDocument.Load(FilePath);

                // The file is used only when its root element is named controller type plus
                // "Shot"; any other root leaves all flags untouched. If the first node is not an
                // element, the as cast gives null and reading Name throws.
                if ((table.FirstNode as XElement).Name.ToString() == Type.ToString() + "Shot")
                {
                    // The loop casts sibling nodes directly to XElement, so the root is expected
                    // to hold only element children; a comment or text node there makes the cast
                    // throw.
                    XElement element = (XElement)(table.FirstNode as XElement).FirstNode;

                    while (element != null)
                    {
                        // Element names are matched case-sensitively, and names not listed are
                        // skipped without effect.
                        switch (element.Name.LocalName)
                        {
                            case "Idiff":
                                {
                                    // bool.Parse accepts "true" or "false" in any letter case with
                                    // surrounding whitespace; any other value throws
                                    // FormatException and stops reading, leaving earlier elements
                                    // applied.
                                    _idiff = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ibias":
                                {
                                    _ibias = bool.Parse(element.Value);
                                    break;
                                }

                            case "tnom":
                                {
                                    _tnom = bool.Parse(element.Value);
                                    break;
                                }

                            case "tact":
                                {
                                    _tact = bool.Parse(element.Value);
                                    break;
                                }

                            case "Dev":
                                {
                                    _dev = bool.Parse(element.Value);
                                    break;
                                }

                            case "Dev_Sec":
                                {
                                    _dev_Sec = bool.Parse(element.Value);
                                    break;
                                }

                            case "tmin":
                                {
                                    _tmin = bool.Parse(element.Value);
                                    break;
                                }

                            case "tmax":
                                {
                                    _tmax = bool.Parse(element.Value);
                                    break;
                                }

                            case "UserComment":
                                {
                                    _userComment = bool.Parse(element.Value);
                                    break;
                                }
                        }
                        // NextNode returns null after the last child, which ends the loop.
                        element = (XElement)element.NextNode;
                    }
                }
            }
            #endregion
        }


        /// <summary>
        /// Detect Hide Show Table in Report Settings for Check
        /// </summary>
        void GetActiveColumnsOfDtblCheck()
        {
            #region Check
            // All flags this reader handles start as true, so columns the file does not mention
            // stay visible.
            _idiff = _ibias = _angle = _length = _userComment = true;


            // Same path scheme as the shot file, with "Check" in place of "Shot".
            string FilePath = AutoSaveFolder +
                             Type.ToString() +
                             "Check" +
                             QuareLia.DataManager.Constants.ShowHideTableInReportFileExtention;
            if (System.IO.File.Exists(FilePath))
            {
                XDocument table = XDocument.Load(FilePath);

                // The root must be named controller type plus "Check"; otherwise the defaults set
                // above remain.
                if ((table.FirstNode as XElement).Name.ToString() == Type.ToString() + "Check")
                {
                    XElement element = (XElement)(table.FirstNode as XElement).FirstNode;

                    while (element != null)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Idiff":
                                {
                                    _idiff = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ibias":
                                {
                                    _ibias = bool.Parse(element.Value);
                                    break;
                                }

                            case "Angle":
                                {
                                    _angle = bool.Parse(element.Value);
                                    break;
                                }

                            case "Length":
                                {
                                    _length = bool.Parse(element.Value);
                                    break;
                                }

                            case "UserComment":
                                {
                                    _userComment = bool.Parse(element.Value);
                                    break;
                                }
                        }
                        element = (XElement)element.NextNode;
                    }
                }
            }
            #endregion
        }


        /// <summary>
        /// Detect Hide Show Table in Report Settings for Search
        /// </summary>
        void GetActiveColumnsOfDtblSearch()
        {
            #region Search

            // Defaults for every flag this reader handles, so missing elements leave their columns
            // shown.
            _idiff = _ibias = _angle = _length = _reach = _ignore = _userComment = true;


            // Same path scheme with "Search"; parsing, root check and failure behaviour match the
            // other readers.
            string FilePath = AutoSaveFolder +
                             Type.ToString() +
                             "Search" +
                             QuareLia.DataManager.Constants.ShowHideTableInReportFileExtention;
            if (System.IO.File.Exists(FilePath))
            {
                XDocument table = XDocument.Load(FilePath);

                if ((table.FirstNode as XElement).Name.ToString() == Type.ToString() + "Search")
                {
                    XElement element = (XElement)(table.FirstNode as XElement).FirstNode;

                    while (element != null)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Idiff":
                                {
                                    _idiff = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ibias":
                                {
                                    _ibias = bool.Parse(element.Value);
                                    break;
                                }

                            case "Angle":
                                {
                                    _angle = bool.Parse(element.Value);
                                    break;
                                }

                            case "Length":
                                {
                                    _length = bool.Parse(element.Value);
                                    break;
                                }

                            case "Reach":
                                {
                                    _reach = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ignore":
                                {
                                    _ignore = bool.Parse(element.Value);
                                    break;
                                }

                            case "UserComment":
                                {
                                    _userComment = bool.Parse(element.Value);
                                    break;
                                }
                        }
                        element = (XElement)element.NextNode;
                    }
                }
            }
            #endregion


        }

        /// <summary>
        /// Detect Hide Show Table in Report Settings for Stability
        /// </summary>
        void GetActiveColumnsOfDtblStability()
        {
            #region Stability
            // Resets every flag the stability builder uses, plus the shot timing flags, to true
            // before the file is applied.
            _idiff = _ibias =_tnom= _tact= _dev= _dev_Sec= _tmin= _tmax =_iTest = _ia1 = _ia2 = _ia3 = _ib1 = _ib2 = _ib3 = _userComment = true;
            // Same path scheme with "Stability"; the root must be named controller type plus
            // "Stability".
            string FilePath = AutoSaveFolder +
                             Type.ToString() +
                             "Stability" +
                             QuareLia.DataManager.Constants.ShowHideTableInReportFileExtention;
            if (System.IO.File.Exists(FilePath))
            {
                XDocument table = XDocument.Load(FilePath);

                if ((table.FirstNode as XElement).Name.ToString() == Type.ToString() + "Stability")
                {
                    XElement element = (XElement)(table.FirstNode as XElement).FirstNode;

                    while (element != null)
                    {
                        switch (element.Name.LocalName)
                        {
                            // Element names here are ITest, Tact, Ia1 to Ia3, Ib1 to Ib3, Idiff,
                            // Ibias and UserComment; the shot reader expects "tact" in lower case,
                            // so the two files are not interchangeable.
                            case "ITest":
                                {
                                    _iTest = bool.Parse(element.Value);
                                    break;
                                }

                            case "Tact":
                                {
                                    _tact = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ia1":
                                {
                                    _ia1 = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ia2":
                                {
                                    _ia2 = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ia3":
                                {
                                    _ia3 = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ib1":
                                {
                                    _ib1 = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ib2":
                                {
                                    _ib2 = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ib3":
                                {
                                    _ib3 = bool.Parse(element.Value);
                                    break;
                                }

                            case "Idiff":
                                {
                                    _idiff = bool.Parse(element.Value);
                                    break;
                                }

                            case "Ibias":
                                {
                                    _ibias = bool.Parse(element.Value);
                                    break;
                                }

                            case "UserComment":
                                {
                                    _userComment = bool.Parse(element.Value);
                                    break;
                                }
                        }
                        // Same sibling walk as the other readers, so the same rules on
                        // element-only children apply.
                        element = (XElement)element.NextNode;
                    }
                }
            }
            #endregion
        }
        #endregion
        #endregion

        //Public Method
        #region Public Method
        public AMProDifferentialNormalController
            (QuareLia.Extra.VccArgumentSwitch vccSwitch = null, QuareLia.Extra.NewArgumentParameters newArgument = null,
            InitialControllerTypes initialControllerType = InitialControllerTypes.Normal)
            : base(vccSwitch, initialControllerType)
        {
            // Runs after the base constructor has taken the switch and controller type; New
            // receives the argument as given, including a null when none is passed.
            this.New(newArgument, false);
        }
        
        /// <summary>
        /// An empty finalizer still makes every instance finalizable, so the runtime queues each
        /// one for finalization before its memory can be reclaimed unless finalization is
        /// suppressed.
        /// </summary>
        ~AMProDifferentialNormalController()
        {
        }

        #region Address Management
        /// <summary>
        /// Room files of this controller are saved and loaded from the differential-normal
        /// directory entry in the global settings.
        /// </summary>
        public override TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            get
            {
                return QuareLia.Global.SWS.Settings.GeneralDirectoryData.DifferentialNormalDirectory;
            }
        }
        /// <summary>
        /// Report settings use their own differential-normal directory entry, separate from room
        /// files and report files.
        /// </summary>
        public override TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            get
            {
                return QuareLia.Global.SWS.Settings.GeneralDirectoryData.DifferentialNormalReportSettingsDirectory;
            }
        }
        public override TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get
            {
                return QuareLia.Global.SWS.Settings.GeneralDirectoryData.DifferentialNormalReportFilesDirectory;
            }
        }
        /// <summary>
        /// Extension used for this controller's saved room files.
        /// </summary>
        public override string FileExtention
        {
            get
            {
                return QuareLia.DataManager.Constants.DifferentialNormalFileExtention;
            }
        }
        #endregion

        /// <summary>
        /// Hides the base property with a more specific type; code holding a base-typed reference
        /// still reaches the base property and sees the base type.
        /// </summary>
        new public DifferentialNormalTestPointElement MagneticCursor
        {
            get
            {
                // The as cast returns null when the stored object is of another type, instead of
                // throwing.
                return base.MagneticCursor as DifferentialNormalTestPointElement;
            }
            set
            {
                // Stores the value in the base property, so both views share one field.
                base.MagneticCursor = value;
            }
        }
        /// <summary>
        /// Same hiding pattern for the check line, typed as the differential-normal line element.
        /// </summary>
        new public DifferentialNormalTestLineElement MagneticCheckLine
        {
            get
            {
                return base.MagneticCheckLine as DifferentialNormalTestLineElement;
            }
            set
            {
                base.MagneticCheckLine = value;
            }
        }
        /// <summary>
        /// Same pattern for the search line.
        /// </summary>
        new public DifferentialNormalTestLineElement MagneticSearchLine
        {
            get
            {
                return base.MagneticSearchLine as DifferentialNormalTestLineElement;
            }
            set
            {
                base.MagneticSearchLine = value;
            }
        }
        /// <summary>
        /// Same pattern for the temporary line.
        /// </summary>
        new public DifferentialNormalTestLineElement MagneticTempLine
        {
            get
            {
                return base.MagneticTempLine as DifferentialNormalTestLineElement;
            }
            set
            {
                base.MagneticTempLine = value;
            }
        }
        /// <summary>
        /// Same pattern for the stability element, which the report code above reads as
        /// DifferentialNormalStability.
        /// </summary>
        new public DifferentialNormalStability MagneticStability
        {
            get
            {
                return base.MagneticStability as DifferentialNormalStability;
            }
            set
            {
                base.MagneticStability = value;
            }
        }

        /// <summary>
        /// Every fault-type loop in this file runs from 0 to this value minus one, so DtblStability
        /// must hold at least this many tables and each index must cast to a valid fault-type enum
        /// value.
        /// </summary>
        public override int FaultTypeCount { get { return 7; } }
        /// <summary>
        /// Throws NullReferenceException when newArgument is null, since its GlobalSetting is read
        /// before the base call.
        /// </summary>
        public override void InitialData(QuareLia.Extra.NewArgumentParameters newArgument)
        {
            // Type is set first because it feeds the visibility file paths, the report image names
            // and the root-name checks used later.
            Type = ControllerRoomTypes.DifferentialNormal;
            // The global setting is prepared before the base initialisation runs.
            UpdateGlobalSetting(newArgument.GlobalSetting);
            base.InitialData(newArgument);
        }
        /// <summary>
        /// With no setting yet, a template clone or a new default is created; an existing setting
        /// is overwritten from the template only when byTemplate is true and is otherwise left
        /// unchanged.
        /// </summary>
        protected override void UpdateGlobalSetting(bool byTemplate)
        {
            // Cloning gives this controller its own object, so the template itself is not changed
            // by later edits.
            if (GlobalSetting == null)
                GlobalSetting = (byTemplate) ? QuareLia.Global.SWS.Settings.GlobalSettingsPackage.DifferentialNormalGlobalSettings.Clone() as GlobalSetting :
                                               new GlobalSetting(ReportAndSettingTypes.DifferentialNormal);
            else if (byTemplate)
                GlobalSetting.Copy(QuareLia.Global.SWS.Settings.GlobalSettingsPackage.DifferentialNormalGlobalSettings);
        }
        #endregion
    }
}
