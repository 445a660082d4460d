/*
 * Turns the search results held in DtblSearch, one table per fault type, into report content and
 * loads which table columns to show from small XML files. The entry method first checks that some
 * fault type has rows. It may then load the search-column flags and adds, through
 * Add_Data_To_Array, a heading and a short summary table. After that come per-fault-type sections
 * with line data, shot tables, final-point tables and a characteristic-plane image. All tables
 * share the RA_inputData buffer and the RA_counter heading counters, so each table clears the
 * buffer before filling it. The column flags are fields shared by the three XML loaders, so
 * whichever loader ran last decides what the next table shows. The rest of the file holds the
 * constructor, the directory and extension overrides, and typed views of the magnetic cursor and
 * check line.
 */
namespace LorroVan.AMProDifferential.Harmonic
{
    using QuareLia.DataManager;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Xml.Linq;
    using QuareLia;
    using QuareLia.Extra;
    using QuareLia.DataManager.DifferentialHarmonicReport;
    using QuareLia.ComponentModel;
    using QuareLia.Global;
    using LorroVan.Medium;
    using static QuareLia.ComponentModel.EnumExtentions;
    using static QuareLia.Utilities;

    /// <summary>
    /// AMPro Harmonic applications controller
    /// </summary>
    public partial class AMProDifferentialHarmonicController : AMProDifferentialController, IDisposable
    {
        /// <summary>
        /// Search table data addition
        /// </summary>
        public void __________SearchTable_Impedance()
        {
            // Set to true once any fault type has at least one search row; nothing is added to the
            // report when every table is empty or FaultTypeCount is zero.
            bool _shouldResulteAdded = false;
            // The loop body is empty and the test happens in the iterator: the flag is read from
            // DtblSearch[i] before i is increased, and the loop stops at the first non-empty
            // table. Example with three tables holding 0, 2 and 0 rows: i=0 gives false and i
            // becomes 1, then i=1 gives true and i becomes 2, and the condition fails.
            for (int i = 0; i < this.FaultTypeCount && !_shouldResulteAdded; _shouldResulteAdded = DtblSearch[i].Rows.Count != 0, i++) ;

            // Search tables
            if (_shouldResulteAdded)
            {
                // The search column flags are reloaded only when the short table is requested;
                // otherwise they keep whatever values an earlier loader or the field defaults
                // left.
                if (ReportForm.Test_Results.Search_Test.Short_Table)
                    GetActiveColumnsOfDtblSearch();

                // adding title 
                Add_Data_To_Array(ReportAddHeader("Search Test: ", LevelIncludeNumber.H2, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                #region Table
                if (ReportForm.Test_Results.Search_Test.Short_Table)
                {
                    // addig title
                    Add_Data_To_Array(ReportAddHeader("Short Table: ", LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                    // check if any user comments were written
                    if (_userComment)
                    {
                        // Narrows the shared field so the comment column appears only if it is
                        // enabled and at least one row in any fault type has a non-whitespace
                        // comment. The field keeps the narrowed value until a loader resets it to
                        // true.
                        _userComment = false;
                        // Both loops stop as soon as one comment is found, because the flag is
                        // part of each loop condition.
                        for (int i = 0; i < this.FaultTypeCount && !_userComment; i++)
                            for (int j = 0; j < DtblSearch[i].Rows.Count && !_userComment; j++)
                                _userComment |= !string.IsNullOrWhiteSpace(
                                    ((
                                    DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()]
                                    as DifferentialHarmonicTestLineElement
                                    ).UserComment.ToString()));
                    }

                    // The buffer is shared by every table in the report, so rows from a previously
                    // rendered table must be removed first.
                    base.RA_inputData.Clear();
                    // Add Header
                    var _headerList = new List<string>();
                    _headerList.Add("Row");
                    _headerList.Add("Fault Type");
                    if (_idiff) _headerList.Add("Idiff");
                    if (_ixfIdiff) _headerList.Add("Ixf/IDiff");
                    if (_ixfIdiffPercent) _headerList.Add("%Ixf/IDiff");
                    if (_angle) _headerList.Add("Angle");
                    if (_angleIxfIdiff) _headerList.Add("%Ixf/IDiff Angle");
                    if (_length) _headerList.Add("Length");
                    if (_reach) _headerList.Add("Reach");
                    if (_ignore) _headerList.Add("Ignore");
                    // Result is always present, so the table has at least the Row, Fault Type and
                    // Result columns.
                    _headerList.Add("Result");
                    if (_userComment) _headerList.Add("User Comment");
                    RA_inputData.Add(_headerList);

                    // Row numbers run on across fault types. For example, 2 rows of the first type
                    // and 3 of the second are numbered 1 to 5, not 1–2 and 1–3.
                    int _count = 0;
                    // fill table
                    for (int i = 0; i < this.FaultTypeCount; i++)
                        for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
                        {
                            _count++;
                            var _subList = new List<string>();
                            // Each search row keeps its line element in the colObject column; the
                            // table values are read from that object, not from other columns of
                            // the DataRow.
                            var row = DtblSearch[i].Rows[j][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialHarmonicTestLineElement;
                            _subList.Add(_count.ToString());
                            // The table index i is cast to DifferentialHarmonicsFaultTypes, so the
                            // order of DtblSearch must follow the enum values for the right fault
                            // type name to appear.
                            _subList.Add(((DifferentialHarmonicsFaultTypes)i).GetDescription());
                            if (_idiff ) _subList.Add(row.Idiff.ToString(false, false, true));
                            if (_ixfIdiff ) _subList.Add(row.IxfIdiff.ToString(false, false, true));
                            if (_ixfIdiffPercent ) _subList.Add(row.IxfIdiffPercent.ToString(false, false, true));
                            if (_angle ) _subList.Add(row.Angle.ToString(false, false, true));
                            if (_angleIxfIdiff ) _subList.Add(row.IxfIdiffAngle.ToString(false, false, true));
                            if (_length ) _subList.Add(row.Length.ToString(false, false, true));
                            if (_reach ) _subList.Add(row.Reach.ToString(false, false, true));
                            if (_ignore ) _subList.Add(row.Ignore.ToString(false, false, true));
                            _subList.Add(row.State.GetDescription());
                            // Added only when _userComment survived the scan above, matching the
                            // optional header added last.
                            if (_userComment) _subList.Add(row.UserComment.ToString(false, false, true));

                            RA_inputData.Add(_subList);
                        }

                    // One width value per column, in header order. With every flag on and a
                    // comment present: 2 fixed + 8 optional + Result + comment = 12 entries for 12
                    // headers.
                    var _indexes = new List<int>();
                    _indexes.Add(-20);
                    _indexes.Add(80);
                    // preparing indexes for rendering
                    if (_idiff ) _indexes.Add(-80);
                    if (_ixfIdiff ) _indexes.Add(-80);
                    if (_ixfIdiffPercent ) _indexes.Add(-80);
                    if (_angle ) _indexes.Add(-80);
                    if (_angleIxfIdiff ) _indexes.Add(-80);
                    if (_length ) _indexes.Add(-80);
                    if (_reach ) _indexes.Add(-80);
                    if (_ignore ) _indexes.Add(-80);
                    _indexes.Add(80);
                    // This entry exists only when the comment header was added, keeping the width
                    // count equal to the column count.
                    if (_userComment) _indexes.Add(100);

                    // rendering
                    Add_Data_To_Array(ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, base.RA_inputData, _indexes.ToArray()));
                }
                #endregion

                #region Search test rendering         
                // The per-fault-type detail section is built when at least one of the four detail
                // options is on; the short table above does not depend on these options.
                if (
                    ReportForm.Test_Results.Search_Test.Search_Lines ||
                    ReportForm.Test_Results.Search_Test.Search_Shots._checked ||
                    ReportForm.Test_Results.Search_Test.Nominal_and_Act_Values ||
                     ReportForm.Test_Results.Search_Test.Characteristic_Plane
                    )
                {
                    for (int i = 0; i < this.FaultTypeCount; i++)
                    {
                        // Fault types without search rows get no heading and no image.
                        if (DtblSearch[i].Rows.Count != 0)
                        {
                            #region Headers

                            // Adding title for established fault type
                            Add_Data_To_Array(ReportAddHeader("Search Test: Fault Type " + ((DifferentialHarmonicsFaultTypes)i).GetDescription(), LevelIncludeNumber.H3, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                            #endregion
                            #region Search Line
                            // all search lines (magnetic arrows)
                            for (int j = 0; j < DtblSearch[i].Rows.Count; j++)
                            {
                                // Lines are numbered from 1 within each fault type, so numbering
                                // starts again for every fault type.
                                Add_Data_To_Array(ReportAddHeader("Line Number " + (j + 1).ToString() + " of Fault Type " + ((DifferentialHarmonicsFaultTypes)i).GetDescription(), LevelIncludeNumber.H4, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                DataRow dr_SL = DtblSearch[i].Rows[j];

                                var row_SL = dr_SL[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialHarmonicTestLineElement;

                                #region Headers

                                // The single-line data table depends only on the Search_Lines
                                // option; the shot and final-point parts below run whether or not
                                // it is on.
                                if (ReportForm.Test_Results.Search_Test.Search_Lines)
                                {
                                    Add_Data_To_Array(ReportAddHeader("Data of Line Number " + (j + 1).ToString() + " of Fault Type " + ((DifferentialHarmonicsFaultTypes)i).GetDescription(), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                    RA_inputData.Clear();

                                    // Two table shapes: the comment column and its width are
                                    // included only when this line has a non-whitespace comment.
                                    // That gives 5 columns with 5 widths, or 6 with 6.
                                    if (string.IsNullOrWhiteSpace(row_SL.UserComment.ToString(false, false, true)))
                                    {
                                        RA_inputData.Add(new List<string> { "Idiff", "Angle", "%Ixf/IDiff", "Length", "Result" });
                                        // Unlike the short table, the result cell here uses
                                        // State.ToString() rather than its description.
                                        RA_inputData.Add(new List<string> { row_SL.Idiff.ToString(false, false, true), row_SL.Angle.ToString(false, false, true), row_SL.IxfIdiffPercent.ToString(false, false, true), row_SL.Length.ToString(false, false, true), row_SL.State.ToString() });
                                        #region Rendering
                                        Add_Data_To_Array(ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, -80, -80, -80, -80, -80));
                                        #endregion
                                    }
                                    else
                                    {
                                        RA_inputData.Add(new List<string> { "Idiff", "Angle", "%Ixf/IDiff", "Length", "Result", "User Comment" });
                                        RA_inputData.Add(new List<string> { row_SL.Idiff.ToString(false, false, true), row_SL.Angle.ToString(false, false, true), row_SL.IxfIdiffPercent.ToString(false, false, true), row_SL.Length.ToString(false, false, true), row_SL.State.ToString(), row_SL.UserComment.ToString(false, false, true) });
                                        #region Rendering
                                        Add_Data_To_Array(ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, -80, -80, -80, -80, -80, 160));
                                        #endregion
                                    }
                                }
                                #endregion
                                // Reads the same colObject cell with the same cast as row_SL
                                // above, so both names refer to one line element.
                                DifferentialHarmonicTestLineElement searchLine = dr_SL[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DifferentialHarmonicTestLineElement;
                                #region shots

                                // Each TestFolks entry is one set of shots for this line; sets are
                                // numbered k+1 in the headings.
                                for (int k = 0; k < searchLine.TestFolks.Count; k++)
                                {
                                    #region  shots test details and vectors and signals 
                                    // The shot block runs when shots are globally enabled, or when
                                    // this particular line is flagged ShowInReport.
                                    if (ReportForm.Test_Results.Search_Test.Search_Shots._checked || searchLine.ShowInReport)
                                    {
                                        // add header for each shots all shots
                                        RA_inputData.Clear();
                                        // The header row is always put in the buffer, but the
                                        // table is rendered only when Details is enabled.
                                        RA_inputData.Add(new List<string> { "#", "Idiff", "Ixf/IDiff", "%Ixf/IDiff", "%Ixf/IDiff Angle", "t nom.", "t act.", "Dev.% ", "Dev.s", "Result" });
                                        var _editedUserCommentForDesierdLine = "";
                                        // Every test point of the set is visited even when Details
                                        // is off, because vector and signal views are produced per
                                        // shot inside this loop.
                                        for (int ShotNumber = 0; ShotNumber < searchLine.TestFolks[k].TestPointElements.Count; ShotNumber++)
                                        {
                                            // The shot rows use the same column order as the
                                            // header above: number, five measured values, two
                                            // deviations and result.
                                            if ( ReportForm.Test_Results.Search_Test.Search_Shots.Details)
                                            {
                                                var row_SS = (searchLine.TestFolks[k].TestPointElements[ShotNumber]) as DifferentialHarmonicTestPointElement;
                                                // The shot number is formatted with two digits, so
                                                // the first shot shows as 01.
                                                RA_inputData.Add(new List<string> { (ShotNumber + 1).ToString("00"), row_SS.Idiff.ToString(false, false, true), row_SS.IxfIdiff.ToString(false, false, true), row_SS.IxfIdiffPercent.ToString(false, false, true), row_SS.IxfIdiffAngle.ToString(false, false, true), row_SS.OutputNom.ToString(false, false, true), row_SS.OutputAct.ToString(false, false, true), row_SS.Dev.ToString(false, false, true), row_SS.Dev_Sec.ToString(false, false, true), row_SS.State.GetDescription() });
                                            }
                                            // Vector and signal views need both their own option
                                            // and the line's ShowInReport flag. The indices i, j,
                                            // k and ShotNumber let the helper find the exact shot.
                                            if (ReportForm.Test_Results.Search_Test.Search_Shots.Vector_view && searchLine.ShowInReport)
                                                ___ReportForm_TestResults_SearchTest_SearchShots_Vectorview(i, j, k, ShotNumber);

                                            if (ReportForm.Test_Results.Search_Test.Search_Shots.Signal_view && searchLine.ShowInReport)
                                                ___ReportForm_TestResults_SearchTest_SearchShots_Signalview(i, j, k, ShotNumber);
                                        }

                                        #region Details
                                        // This heading is added after the shot loop, so any vector
                                        // or signal views added inside the loop come before it in
                                        // the report.
                                        Add_Data_To_Array(ReportAddHeader("Set number:" + (k + 1), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));
                                        // Ten widths for the ten header columns.
                                        if (ReportForm.Test_Results.Search_Test.Search_Shots.Details)
                                            Add_Data_To_Array(ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, 50, -80, -80, -80, -80, -80, -80, 80, -80, -80));

                                        // Added after the set's table, inside the same shot block.
                                        Add_Data_To_Array(_editedUserCommentForDesierdLine);
                                        #endregion
                                    }
                                    #endregion
                                    #region Result: Final Point for Shot Number
                                    // The final-point table for each set depends only on this
                                    // option, not on the shot options above.
                                    if (ReportForm.Test_Results.Search_Test.Nominal_and_Act_Values)
                                    {

                                        RA_inputData.Clear();
                                        Add_Data_To_Array(ReportAddHeader("Result: Final Point for Set Number:" + (k + 1).ToString(), LevelIncludeNumber.H5, ReportForm.ReportDocumentSettings.ReportIncludeNumber, ContinuousHeadingNumber, ref RA_counter1, ref RA_counter2, ref RA_counter3, ref RA_counter4));

                                        // Clears the buffer again right before the nine-column
                                        // header so only this set's final point is rendered.
                                        RA_inputData.Clear();
                                        RA_inputData.Add(new List<string> { "From Area", "To Area", "Idiff Act.", "Ixf/Idiff% Act.", "Nom. Idiff", "Nom. Ixf/Idiff%", "Idiff Dev.", "Ixf/Idiff% Dev.", "Result" });

                                        // The first two test points supply the From and To areas,
                                        // so each set needs at least two test points. With exactly
                                        // two, finalPoint is the same element as toPoint.
                                        var fromPoint = (searchLine.TestFolks[k].TestPointElements[0]) as DifferentialHarmonicTestPointElement;
                                        var toPoint = (searchLine.TestFolks[k].TestPointElements[1]) as DifferentialHarmonicTestPointElement;
                                        // The last test point is taken as the final searched point
                                        // whose actual values are reported.
                                        var finalPoint = (searchLine.TestFolks[k].TestPointElements[searchLine.TestFolks[k].TestPointElements.Count - 1]) as DifferentialHarmonicTestPointElement;
                                        // A new point is built only to turn the set's nominal
                                        // position into Idiff and Ixf/Idiff% values. A missing
                                        // NominalPosition falls back to the origin (0,0).
                                        var nominalPoint = new DifferentialHarmonicTestPointElement(this.XRioData, this.HardwareData, this.GlobalSetting);
                                        nominalPoint.Position = searchLine.TestFolks[k].NominalPosition ?? new ZedGraph.PointPair(0, 0);
                                        // Only passed searches report actual values and
                                        // deviations; every other state leaves those cells empty
                                        // but keeps the nine-cell row.
                                        if (searchLine.TestFolks[k].SearchState == TestState.Passed)
                                        {
                                            // These assignments change the FormatType of the set's
                                            // own deviation objects, so the format chosen here
                                            // stays on them after the report is built.
                                            if (searchLine.TestFolks[k].DevReal.FormatType == FormatTypes.Percent_Dev)
                                                searchLine.TestFolks[k].DevReal.FormatType = FormatTypes.Current_Differential;
                                            if (searchLine.TestFolks[k].DevImaginary.FormatType == FormatTypes.Percent_Dev)
                                                searchLine.TestFolks[k].DevImaginary.FormatType = FormatTypes.Current_Differential;
                                            if (searchLine.TestFolks[k].DevMagnitude.FormatType == FormatTypes.Percent_Dev)
                                                searchLine.TestFolks[k].DevMagnitude.FormatType = FormatTypes.Current_Differential;

                                            // A non-zero nominal magnitude gives percentage
                                            // deviations. A zero nominal gives deviations in the
                                            // Current_Differential format, since a percentage of
                                            // zero would be undefined.
                                            if (((QuareLia.Arithmetic.Complex)searchLine.TestFolks[k].NominalPosition).Magnitude != 0)
                                            {
                                                searchLine.TestFolks[k].DevReal.FormatType = FormatTypes.Percent_Dev;
                                                searchLine.TestFolks[k].DevImaginary.FormatType = FormatTypes.Percent_Dev;
                                                searchLine.TestFolks[k].DevMagnitude.FormatType = FormatTypes.Percent_Dev;
                                            }
                                            else
                                            {
                                                searchLine.TestFolks[k].DevReal.FormatType = FormatTypes.Current_Differential;
                                                searchLine.TestFolks[k].DevImaginary.FormatType = FormatTypes.Current_Differential;
                                                searchLine.TestFolks[k].DevMagnitude.FormatType = FormatTypes.Current_Differential;
                                            }
                                            // Zone mapping: -1 is the no-trip area, 0 is trip area
                                            // G and any other index is trip area GG. The Idiff
                                            // deviation cell is filled from DevImaginary and the
                                            // Ixf/Idiff% deviation cell from DevReal.
                                            RA_inputData.Add(new List<string> { (fromPoint.ZoneIndex == -1) ? "NoTrip Area" : (fromPoint.ZoneIndex == 0) ? "Trip Area (G)" : "Trip Area (GG)",
                                                                                           (toPoint.ZoneIndex == -1) ? "NoTrip Area" : (toPoint.ZoneIndex == 0) ? "Trip Area (G)" : "Trip Area (GG)",
                                                                                           finalPoint.Idiff.ToString(false, false, true), finalPoint.IxfIdiffPercent.ToString(false, false, true), nominalPoint.Idiff.ToString(false, false, true), nominalPoint.IxfIdiffPercent.ToString(false, false, true), searchLine.TestFolks[k].DevImaginary.ToString(false, false, true), searchLine.TestFolks[k].DevReal.ToString(false, false, true), searchLine.TestFolks[k].SearchState.GetDescription()});
                                        }
                                        else
                                        {
                                            // The same zone mapping and nominal columns as the
                                            // passed case, with empty strings for actual values
                                            // and deviations.
                                            RA_inputData.Add(new List<string> { (fromPoint.ZoneIndex == -1) ? "NoTrip Area" : (fromPoint.ZoneIndex == 0) ? "Trip Area (G)" : "Trip Area (GG)",
                                                                                           (toPoint.ZoneIndex == -1) ? "NoTrip Area" : (toPoint.ZoneIndex == 0) ? "Trip Area (G)" : "Trip Area (GG)",
                                                                                           "", "", nominalPoint.Idiff.ToString(false, false, true), nominalPoint.IxfIdiffPercent.ToString(false, false, true),"" ,"" , searchLine.TestFolks[k].SearchState.GetDescription()});
                                        }

                                        // Nine widths for the nine final-point columns.
                                        Add_Data_To_Array(ReportAddTable_RowHeader1(ReportForm.ReportDocumentSettings.FontsHeaders, ReportForm.ReportDocumentSettings.FontsBody, true, RA_inputData, -80, -80, -80, -80, -80, -80, -80, -80, -80));
                                    }
                                    #endregion
                                }
                                #endregion
                            }
                            #endregion
                            #region Impedance of all the lines

                            // all lines are added
                            if (ReportForm.Test_Results.Search_Test.Characteristic_Plane)
                                Add_Data_To_Array(ReportAddImage(ImagePath + Type.ToString() + "_ImpedanceViewSearch" + i.ToString() + "." + ReportForm.ReportDocumentSettings.ImageType, ReportForm.ReportDocumentSettings.CharacteristicImageWidth, true));
                            #endregion
                        }
                    }
                }

                #endregion
            }
        }

        #region ShowInReportXml

        /// <summary>
        /// Sets the shot-table column flags from a per-Type XML file: all of them true first, then
        /// each matching child element of the root overrides one flag. A missing file or a root
        /// with the wrong name leaves every one of them shown. Element names not listed in the
        /// switch are ignored. bool.Parse rejects text other than true or false in any casing, with
        /// surrounding whitespace allowed.
        /// </summary>
        private void GetActiveColumnsOfDtblShot()
        {
            // Only the shot-related flags are reset; _angle, _length, _reach and _ignore keep
            // their previous values.
            _idiff = _ixfIdiff = _ixfIdiffPercent = _angleIxfIdiff = _tnom = _tact = _dev = _dev_Sec = _tmin = _tmax = _userComment = true;
            // The file name is built from AutoSaveFolder, the controller Type, the suffix Shot and
            // the shared extension constant, so each Type has its own file.
            string file = AutoSaveFolder + Type.ToString() + "Shot" + Constants.ShowHideTableInReportFileExtention;
            if (File.Exists(file))
            {
                XDocument xDoc = XDocument.Load(file);
                // The root element name must equal Type followed by Shot; a file saved for another
                // table or Type is not read.
                if (((XElement)xDoc.FirstNode).Name == Type.ToString() + "Shot")
                {
                    // Each sibling node is cast to XElement, so the root's children are expected
                    // to be elements only, read in document order; a later duplicate element
                    // overwrites an earlier one.
                    for (XElement innerNode = (XElement)((XElement)xDoc.FirstNode).FirstNode; innerNode != null; innerNode = (XElement)innerNode.NextNode)
                    {
                        switch (innerNode.Name.LocalName)
                        {
                            case "Idiff":
                                _idiff = bool.Parse(innerNode.Value);
                                break;
                            case "IxfIdiff":
                                _ixfIdiff = bool.Parse(innerNode.Value);
                                break;
                            case "IxfIdiffPercent":
                                _ixfIdiffPercent = bool.Parse(innerNode.Value);
                                break;
                            // The shot file names this flag AngleIxfIdif, while the check and
                            // search files use IxfIdiffAngle for the same field.
                            case "AngleIxfIdif":
                                _angleIxfIdiff = bool.Parse(innerNode.Value);
                                break;
                            case "tnom":
                                _tnom = bool.Parse(innerNode.Value);
                                break;
                            case "tact":
                                _tact = bool.Parse(innerNode.Value);
                                break;
                            case "Dev":
                                _dev = bool.Parse(innerNode.Value);
                                break;
                            case "Dev_Sec":
                                _dev_Sec = bool.Parse(innerNode.Value);
                                break;
                            case "tmin":
                                _tmin = bool.Parse(innerNode.Value);
                                break;
                            case "tmax":
                                _tmax = bool.Parse(innerNode.Value);
                                break;
                            case "UserComment":
                                _userComment = bool.Parse(innerNode.Value);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same loading scheme as the shot loader, for the check table, using the Check suffix for
        /// both the file name and the expected root name.
        /// </summary>
        private void GetActiveColumnsOfDtblCheck()
        {
            // Resets only the seven check-table flags; the shot-only and search-only flags are
            // left unchanged.
            _idiff = _ixfIdiff = _ixfIdiffPercent = _angle = _angleIxfIdiff = _length = _userComment = true;
            string file = AutoSaveFolder + Type.ToString() + "Check" + Constants.ShowHideTableInReportFileExtention;
            if (File.Exists(file))
            {
                XDocument xDoc = XDocument.Load(file);
                if (((XElement)xDoc.FirstNode).Name == Type.ToString() + "Check")
                {
                    for (XElement innerNode = (XElement)((XElement)xDoc.FirstNode).FirstNode; innerNode != null; innerNode = (XElement)innerNode.NextNode)
                    {
                        switch (innerNode.Name.LocalName)
                        {
                            case "Idiff":
                                _idiff = bool.Parse(innerNode.Value);
                                break;
                            case "IxfIdiff":
                                _ixfIdiff = bool.Parse(innerNode.Value);
                                break;
                            case "IxfIdiffPercent":
                                _ixfIdiffPercent = bool.Parse(innerNode.Value);
                                break;
                            case "Angle":
                                _angle = bool.Parse(innerNode.Value);
                                break;
                            case "IxfIdiffAngle":
                                _angleIxfIdiff = bool.Parse(innerNode.Value);
                                break;
                            case "Length":
                                _length = bool.Parse(innerNode.Value);
                                break;
                            case "UserComment":
                                _userComment = bool.Parse(innerNode.Value);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same loading scheme for the search table, with the Search suffix.
        /// __________SearchTable_Impedance calls it before building the short table.
        /// </summary>
        private void GetActiveColumnsOfDtblSearch()
        {
            // Resets the nine flags the search short table reads, so a missing file shows every
            // optional search column.
            _idiff = _ixfIdiff = _ixfIdiffPercent = _angle = _angleIxfIdiff = _length = _reach = _ignore = _userComment = true;
            string file = AutoSaveFolder + Type.ToString() + "Search" + Constants.ShowHideTableInReportFileExtention;
            if (File.Exists(file))
            {
                XDocument xDoc = XDocument.Load(file);
                if (((XElement)xDoc.FirstNode).Name == Type.ToString() + "Search")
                {
                    for (XElement innerNode = (XElement)((XElement)xDoc.FirstNode).FirstNode; innerNode != null; innerNode = (XElement)innerNode.NextNode)
                    {
                        switch (innerNode.Name.LocalName)
                        {
                            case "Idiff":
                                _idiff = bool.Parse(innerNode.Value);
                                break;
                            case "IxfIdiff":
                                _ixfIdiff = bool.Parse(innerNode.Value);
                                break;
                            case "IxfIdiffPercent":
                                _ixfIdiffPercent = bool.Parse(innerNode.Value);
                                break;
                            case "Angle":
                                _angle = bool.Parse(innerNode.Value);
                                break;
                            case "IxfIdiffAngle":
                                _angleIxfIdiff = bool.Parse(innerNode.Value);
                                break;
                            case "Length":
                                _length = bool.Parse(innerNode.Value);
                                break;
                            case "Reach":
                                _reach = bool.Parse(innerNode.Value);
                                break;
                            case "Ignore":
                                _ignore = bool.Parse(innerNode.Value);
                                break;
                            case "UserComment":
                                _userComment = bool.Parse(innerNode.Value);
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Column visibility flags shared by the three loaders and the table builders. They start
        /// true, so columns show until a file or the comment scan turns them off.
        /// </summary>
        bool _idiff = true;
        bool _ixfIdiff = true;
        bool _ixfIdiffPercent = true;
        bool _angleIxfIdiff = true;
        bool _tnom = true;
        bool _tact = true;
        bool _dev = true;
        bool _dev_Sec = true;
        bool _tmin = true;
        bool _tmax = true;
        bool _userComment = true;
        bool _angle = true;
        bool _length = true;
        bool _reach = true;
        bool _ignore = true;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor which used by lunchers
        /// </summary>
        public AMProDifferentialHarmonicController(VccArgumentSwitch vccSwitch = null, NewArgumentParameters newArgument = null,
            InitialControllerTypes initialControllerType = InitialControllerTypes.Normal) : base(vccSwitch, initialControllerType)
        {
            // Base construction uses the switch and initial type; the new-argument data is then
            // handed to New along with false.
            this.New(newArgument, false);
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~AMProDifferentialHarmonicController()
        {
        }
        #endregion

        #region General Things
        /// <summary>
        /// Room DirectoryData setting for saving Room, which is set in .config file and might change in setting form
        /// Note1: This property is sura varry between various AMProApp(s)
        /// </summary>
        public override QuareLia.DataManager.TargetDirectoryData RoomSaveAndLoadDirectoryData
        {
            // The folder used to save and load rooms comes from the global directory settings at
            // each read, not from a value stored in the controller.
            get { return QuareLia.Global.SWS.Settings.GeneralDirectoryData.DifferentialHarmonicDirectory; }
        }
        /// <summary>
        /// Report directory data, which is set in .config file and mightbe changed in setting form
        /// Note1: This property is sura varry between various AMProApp(s)
        /// </summary>
        public override QuareLia.DataManager.TargetDirectoryData ReportSettingsSaveAndLoadDirectoryData
        {
            // Read from the global settings at each access, so a change in the settings takes
            // effect on the next read.
            get { return QuareLia.Global.SWS.Settings.GeneralDirectoryData.DifferentialHarmonicReportSettingsDirectory; }
        }
        /// <summary>
        /// Report directory data, which is set in .config file and mightbe changed in setting form
        /// Note1: This property is sura varry between various AMProApp(s)
        /// </summary>
        public override QuareLia.DataManager.TargetDirectoryData ReportFilesSaveAndLoadDirectoryData
        {
            get
            {
                // Returns the harmonic report files directory from the global settings each time
                // it is read.
                return QuareLia.Global.SWS.Settings.GeneralDirectoryData.DifferentialHarmonicReportFilesDirectory;
            }
        }
        /// <summary>
        /// Gets rooms File extention
        /// </summary>
        public override string FileExtention
        {
            get
            {
                // Returns the harmonic room file extension constant.
                return (Constants.DifferentialHarmonicFileExtention);
            }
        }

        /// <summary>
        /// Magnetic moving cursor
        /// </summary>
        public new DifferentialHarmonicTestPointElement MagneticCursor
        {
            get
            {
                // The property hides the base member with new; the as cast returns null when the
                // base cursor holds some other element type.
                return (base.MagneticCursor as DifferentialHarmonicTestPointElement);
            }
            set
            {
                // The value is stored in the base property, so code reading the cursor through the
                // base type sees the same object.
                base.MagneticCursor = value;
            }
        }
        /// <summary>
        /// Magnetic line changing line
        /// </summary>
        public new DifferentialHarmonicTestLineElement MagneticCheckLine
        {
            get
            {
                // Returns null when the base check line is not a
                // DifferentialHarmonicTestLineElement.
                return (base.MagneticCheckLine as DifferentialHarmonicTestLineElement);
            }
            set
            {
                // The value is stored in the base property, so both views share one line.
                base.MagneticCheckLine = value;
            }
        }
        #endregion
    }
}
