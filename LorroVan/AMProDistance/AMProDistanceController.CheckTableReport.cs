/*
 * Builds the check-test section of a distance report by appending headings, tables and images
 * through Add_Data_To_Array. Nothing is written unless at least one per-fault-type check table in
 * DtblCheck holds a row. When one does, the method writes an optional short table covering every
 * fault type, then optional per-fault-type sections containing line data, shot points and an
 * impedance-plane image, each gated by a flag under ReportForm.Test_Results.Check_Test. Heading
 * numbers live in RA_counter1 to RA_counter4, which are passed by reference to every
 * ReportAddHeader call, so the order of the calls decides the numbering. Table rows are staged in
 * the shared RA_inputData list.
 */
namespace LorroVan.AMProDistance
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using LorroVan.Medium;

    using QuareLia;
    using QuareLia.ComponentModel;
    using QuareLia.DataManager;
    using QuareLia.DataManager.DistanceReport;

    public partial class AMProDistanceController : MediumController, IDisposable
    {
        #region CheckTable

        // Create Function for Check Table Impedance
        public void __________CheckTable_Impedance()
        {
            // Becomes true when any fault type's check table has at least one row. If it stays
            // false, the method adds nothing to the report, not even the section heading.
            bool IsAnyTableCheck = false;

            // The loop does not stop at the first non-empty table. Only whether some count is
            // above zero matters, so checking the remaining tables changes nothing.
            for (int faultTypeIndex = 0; faultTypeIndex < this.FaultTypeCount; faultTypeIndex++)
            {
                if (this.DtblCheck[faultTypeIndex].Rows.Count > 0)
                {
                    IsAnyTableCheck = true;
                }
            }

            /* Check Table */
            if (IsAnyTableCheck)
            {
                // add activeColumns in DtblCheck for ReportTable
                if (this.ReportForm.Test_Results.Check_Test.Short_Table
                    || this.ReportForm.Test_Results.Check_Test.Tables._checked)
                {
                    // Runs only when the short table or the per-line tables are requested.
                    // Selecting Impedance_Plane on its own does not trigger this call.
                    this.GetActiveColumnsOfDtblCheck();
                }

                // The H2 heading for the whole section. The four counters are passed by reference,
                // so each heading call can advance the shared numbering, and the H3 to H5 headings
                // below number themselves under this one in call order.
                this.Add_Data_To_Array(
                    Utilities.ReportAddHeader(
                        "Check Test: ",
                        LevelIncludeNumber.H2,
                        this.ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref this.RA_counter1,
                        ref this.RA_counter2,
                        ref this.RA_counter3,
                        ref this.RA_counter4));

                /* Short Table Check */
                if (this.ReportForm.Test_Results.Check_Test.Short_Table)
                {
                    // The H3 heading for the summary table. It is emitted before the rows are
                    // built, so it precedes the table in the report.
                    this.Add_Data_To_Array(
                        Utilities.ReportAddHeader(
                        "Short Table: ",
                        LevelIncludeNumber.H3,
                        this.ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                        this.ContinuousHeadingNumber,
                        ref this.RA_counter1,
                        ref this.RA_counter2,
                        ref this.RA_counter3,
                        ref this.RA_counter4));

                    // UserComment
                    if (this._userComment)
                    {
                        // The flag is cleared and then rebuilt from the rows. If it was on, it
                        // ends up true only when at least one row of any fault type has a comment
                        // that is not null, empty or whitespace. If it was off, the scan is
                        // skipped and it stays off. Because it is a field, the reduced value
                        // persists after this method returns.
                        this._userComment = false;
                        // Both loop conditions test !this._userComment, so the scan stops at the
                        // first commented row instead of visiting every table.
                        for (int faultTypeIndex = 0; faultTypeIndex < this.FaultTypeCount && !this._userComment; faultTypeIndex++)
                        {
                            for (int rowIndex = 0; rowIndex < this.DtblCheck[faultTypeIndex].Rows.Count && !this._userComment; rowIndex++)
                            {
                                // The colObject cell is cast with as and dereferenced at once, so
                                // every row must hold a DistanceTestLineElement. Because the loops
                                // exit as soon as the flag turns true, the |= effectively records
                                // the first comment found.
                                this._userComment |= !string.IsNullOrWhiteSpace(
                                    (this.DtblCheck[faultTypeIndex].Rows[rowIndex][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement)
                                        .UserComment.ToString());
                            }
                        }
                    }

                    // Add Data to Array
                    this.RA_inputData.Clear();

                    // Add Headers
                    List<string> onestring = new List<string>();
                    // Row and Fault Type always come first and Result always follows the optional
                    // columns. The order of these Adds must match the data cells and the widths
                    // list column for column.
                    onestring.Add("Row");
                    onestring.Add("Fault Type");
                    // Each optional column depends on a controller flag. The same flag is tested
                    // in the same order three times: for the header, for every data row and for
                    // the widths. All three lists therefore always have the same length.
                    if (this._z)
                    {
                        onestring.Add("|Z|");
                    }

                    if (this._phi)
                    {
                        onestring.Add("Phi");
                    }

                    if (this._r)
                    {
                        onestring.Add("R");
                    }

                    if (this._x)
                    {
                        onestring.Add("X");
                    }

                    if (this._angle)
                    {
                        onestring.Add("Angle");
                    }

                    if (this._length)
                    {
                        onestring.Add("Lenght");
                    }

                    if (this._lengthRelative)
                    {
                        onestring.Add("Lenght Relative");
                    }

                    if (this._percent)
                    {
                        onestring.Add("%");
                    }

                    if (this._percentOf)
                    {
                        onestring.Add("%of");
                    }

                    // The Result column is added unconditionally. The User Comment column appears
                    // only if the scan above found a comment.
                    onestring.Add("Result");
                    if (this._userComment)
                    {
                        onestring.Add("User Comment");
                    }

                    // The header row is the first entry in RA_inputData, and the data rows are
                    // appended after it.
                    this.RA_inputData.Add(onestring);

                    // Add Data
                    int row = 0;
                    // The row counter runs across all fault types without restarting. For example,
                    // two rows under the first fault type and three under the second are numbered
                    // 1 to 5.
                    for (int ii = 0; ii < this.FaultTypeCount; ii++)
                    {
                        for (int jj = 0; jj < this.DtblCheck[ii].Rows.Count; jj++)
                        {
                            onestring = new List<string>();
                            // The row object is cast with as and used without a null check. Each
                            // colObject cell must therefore hold a DistanceTestLineElement.
                            var tmpLineElement = this.DtblCheck[ii].Rows[jj][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement;

                            row++;
                            onestring.Add(row.ToString());

                            // The table index is cast to DistanceFaultTypes for the label. The
                            // order of the tables in DtblCheck must follow that enum for the
                            // labels to match.
                            onestring.Add(((DistanceFaultTypes)ii).GetDescription());

                            if (this._z)
                            {
                                onestring.Add(tmpLineElement.Z.ToString(false, false, true));
                            }

                            if (this._phi)
                            {
                                onestring.Add(tmpLineElement.Phi.ToString(false, false, true));
                            }

                            if (this._r)
                            {
                                onestring.Add(tmpLineElement.R.ToString(false, false, true));
                            }

                            if (this._x)
                            {
                                onestring.Add(tmpLineElement.X.ToString(false, false, true));
                            }

                            if (this._angle)
                            {
                                onestring.Add(tmpLineElement.Angle.ToString(false, false, true));
                            }

                            if (this._length)
                            {
                                onestring.Add(tmpLineElement.Length.ToString(false, false, true));
                            }

                            if (this._lengthRelative)
                            {
                                // LengthRelative uses its plain ToString instead of the
                                // three-argument form used for the measured values.
                                onestring.Add(tmpLineElement.LengthRelative.ToString());
                            }

                            if (this._percent)
                            {
                                onestring.Add(tmpLineElement.Percent.ToString(false, false, true));
                            }

                            if (this._percentOf)
                            {
                                // Of also uses plain ToString, as LengthRelative does.
                                onestring.Add(tmpLineElement.Of.ToString());
                            }

                            // The Result cell shows State's description text. The per-line table
                            // below writes State.ToString() instead.
                            onestring.Add(tmpLineElement.State.GetDescription());
                            if (this._userComment)
                            {
                                // The comment is formatted with the same three-argument ToString
                                // as the measured values. A row without a comment still gets a
                                // cell here, which keeps the column count even.
                                onestring.Add(tmpLineElement.UserComment.ToString(false, false, true));
                            }

                            this.RA_inputData.Add(onestring);
                        }
                    }

                    // Holds one width per header column in the same order. For example, with only
                    // _z and _r on and no comments, the headers are Row, Fault Type, |Z|, R,
                    // Result and the widths are -20, 80, -80, -80, -80.
                    List<int> RA_inputData_widths = new List<int>();
                    // Row gets -20 and Fault Type gets 80. Each optional column adds -80, Result
                    // adds -80, and User Comment adds 100.
                    RA_inputData_widths.Add(-20);
                    RA_inputData_widths.Add(80);

                    if (this._z)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    if (this._phi)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    if (this._r)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    if (this._x)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    if (this._angle)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    if (this._length)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    if (this._lengthRelative)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    if (this._percent)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    if (this._percentOf)
                    {
                        RA_inputData_widths.Add(-80);
                    }

                    // This is the Result column's width, added unconditionally to match its
                    // unconditional header.
                    RA_inputData_widths.Add(-80);
                    if (this._userComment)
                    {
                        RA_inputData_widths.Add(100);
                    }

                    // Passes the header row, the data rows and the widths together to the table
                    // builder. Its output is appended to the report after the Short Table heading.
                    this.Add_Data_To_Array(
                        Utilities.ReportAddTable_RowHeader1(
                            this.ReportForm.ReportDocumentSettings.FontsHeaders,
                            this.ReportForm.ReportDocumentSettings.FontsBody,
                            true,
                            this.RA_inputData,
                            RA_inputData_widths.ToArray()));
                }

                /* "Impedance Plane" or "Check Shots" or "Check Lines" */
                if (this.ReportForm.Test_Results.Check_Test.Tables._checked
                    || this.ReportForm.Test_Results.Check_Test.Impedance_Plane)
                {
                    // This loop covers a fixed seven tables rather than FaultTypeCount. Its labels
                    // come from FaultTypesx, while the short table's labels come from
                    // DistanceFaultTypes.
                    for (int ii = 0; ii < 7; ii++)
                    {
                        // A fault type with no rows gets no heading, no line sections and no
                        // impedance image.
                        if (this.DtblCheck[ii].Rows.Count > 0)
                        {
                            this.Add_Data_To_Array(
                                Utilities.ReportAddHeader(
                                    "Check Test: Fault Type " + ((FaultTypesx)ii).GetDescription(),
                                    LevelIncludeNumber.H3,
                                    this.ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                    this.ContinuousHeadingNumber,
                                    ref this.RA_counter1,
                                    ref this.RA_counter2,
                                    ref this.RA_counter3,
                                    ref this.RA_counter4));

                            // Each row of this fault type becomes one numbered line subsection.
                            // The numbers start at 1 within each fault type, unlike the continuous
                            // count in the short table.
                            for (int jj = 0; jj < this.DtblCheck[ii].Rows.Count; jj++)
                            {
                                // An H4 heading is written for every row whenever this block runs.
                                // That includes the case where only Impedance_Plane is selected
                                // and neither Check_Lines nor Check_Shots adds content under it.
                                this.Add_Data_To_Array(
                                    Utilities.ReportAddHeader(
                                        "Line Number " + (jj + 1) + " of Fault Type " + ((FaultTypesx)ii).GetDescription(),
                                        LevelIncludeNumber.H4,
                                        this.ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                        this.ContinuousHeadingNumber,
                                        ref this.RA_counter1,
                                        ref this.RA_counter2,
                                        ref this.RA_counter3,
                                        ref this.RA_counter4));
                                // The Check Shots branch reads the line element from this row. The
                                // Check Lines branch reaches the same row again through the table
                                // indexer.
                                var dr = this.DtblCheck[ii].Rows[jj];

                                /* Check Lines */
                                if (this.ReportForm.Test_Results.Check_Test.Tables.Check_Lines)
                                {
                                    this.Add_Data_To_Array(
                                        Utilities.ReportAddHeader(
                                            "Data of Line Number " + (jj + 1) + " of Fault Type " + ((FaultTypesx)ii).GetDescription(),
                                            LevelIncludeNumber.H5,
                                            this.ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                            this.ContinuousHeadingNumber,
                                            ref this.RA_counter1,
                                            ref this.RA_counter2,
                                            ref this.RA_counter3,
                                            ref this.RA_counter4));

                                    // The shared list is cleared before each per-line table.
                                    // Without this, earlier rows would be appended to the new
                                    // table.
                                    this.RA_inputData.Clear();

                                    // Add Headers
                                    var tmpLineElement =
                                        this.DtblCheck[ii].Rows[jj][MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement;
                                    // Seven fixed columns, in the same order as the data cells
                                    // built below: Z, Phi, Angle, Percent, Of, Length, State.
                                    var onestring = new List<string>
                                                        {
                                                            "|Z|",
                                                            "Phi",
                                                            "Angle",
                                                            "%",
                                                            "%of",
                                                            "Length",
                                                            "Result"
                                                        };
                                    // The comment column is added only when the comment is not
                                    // null or empty. This uses IsNullOrEmpty, so a whitespace-only
                                    // comment still gets a column here, unlike the short-table
                                    // scan. The same test is repeated for the header, the data and
                                    // the widths so all three stay aligned.
                                    if (!string.IsNullOrEmpty(tmpLineElement.UserComment.ToString()))
                                    {
                                        onestring.Add("User Comment");
                                    }

                                    this.RA_inputData.Add(onestring);

                                    // Add Data
                                    onestring = new List<string>
                                                    {
                                                        tmpLineElement.Z.ToString(false, false, true),
                                                        tmpLineElement.Phi.ToString(false, false, true),
                                                        tmpLineElement.Angle.ToString(false, false, true),
                                                        tmpLineElement.Percent.ToString(false, false, true),
                                                        tmpLineElement.Of.ToString(),
                                                        tmpLineElement.Length.ToString(false, false, true),
                                                        tmpLineElement.State.ToString()
                                                    };
                                    // Matches the header test above, so a data cell exists exactly
                                    // when its header does.
                                    if (!string.IsNullOrEmpty(tmpLineElement.UserComment.ToString()))
                                    {
                                        onestring.Add(tmpLineElement.UserComment.ToString());
                                    }

                                    this.RA_inputData.Add(onestring);

                                    // Seven widths for the seven fixed columns. Length, the sixth,
                                    // is given -120.
                                    var RA_inputData_widths = new List<int> { -80, -80, -80, -80, -80, -120, -80 };
                                    // A comment column gets width 160, which keeps the widths
                                    // count equal to the header count.
                                    if (!string.IsNullOrEmpty(tmpLineElement.UserComment.ToString()))
                                    {
                                        RA_inputData_widths.Add(160);
                                    }

                                    // Each line produces a table of exactly two rows: the header
                                    // row and that line's values.
                                    this.Add_Data_To_Array(
                                        Utilities.ReportAddTable_RowHeader1(
                                            this.ReportForm.ReportDocumentSettings.FontsHeaders,
                                            this.ReportForm.ReportDocumentSettings.FontsBody,
                                            true,
                                            this.RA_inputData,
                                            RA_inputData_widths.ToArray()));
                                }

                                /* Check Shots */
                                if (this.ReportForm.Test_Results.Check_Test.Tables.Check_Shots)
                                {
                                    // Reads the line element from the row saved in dr. As in the
                                    // other branches, it must be a DistanceTestLineElement.
                                    var tmpLineElement = dr[MutualShotCheckSearchPDStabilityTableColumns.colObject.ToString()] as DistanceTestLineElement;

                                    // Only the first entry of TestFolks is read, so the list must
                                    // have at least one element. When that entry has no points,
                                    // both the points heading and the table are skipped.
                                    if (tmpLineElement.TestFolks[0].TestPointElements.Count > 0)
                                    {
                                        // The staging list is cleared before the H5 heading and
                                        // the rows. Clearing before the heading does not affect
                                        // the heading itself.
                                        this.RA_inputData.Clear();
                                        this.Add_Data_To_Array(
                                            Utilities.ReportAddHeader(
                                                "Points of Line Number " + (jj + 1) + " of Fault Type " + ((FaultTypesx)ii).GetDescription(),
                                                LevelIncludeNumber.H5,
                                                this.ReportForm.ReportDocumentSettings.ReportIncludeNumber,
                                                this.ContinuousHeadingNumber,
                                                ref this.RA_counter1,
                                                ref this.RA_counter2,
                                                ref this.RA_counter3,
                                                ref this.RA_counter4));

                                        // Add Headers
                                        var onestring = new List<string>
                                                            {
                                                                "|Z|",
                                                                "Phi",
                                                                "t nom.",
                                                                "t act.",
                                                                "Dev.% ",
                                                                "Dev.s ",
                                                                "ITest",
                                                                "VTest",
                                                                "Result"
                                                            };
                                        // The nine-column header row. It must stay aligned with
                                        // the nine values per point and the nine widths passed
                                        // below.
                                        this.RA_inputData.Add(onestring);

                                        // Add Data
                                        for (int pointIndex = 0;
                                             pointIndex < tmpLineElement.TestFolks[0].TestPointElements.Count;
                                             ++pointIndex)
                                        {
                                            // Each point is cast with as and dereferenced at once,
                                            // so every element in TestPointElements must be a
                                            // DistanceTestPointElement.
                                            var testPoint =
                                                tmpLineElement.TestFolks[0].TestPointElements[pointIndex] as
                                                    DistanceTestPointElement;
                                            // Values appear in header order: impedance, angle,
                                            // nominal and actual time, deviation as a percentage
                                            // and in seconds, test current, test voltage, and
                                            // State as plain text.
                                            onestring = new List<string>
                                                            {
                                                                testPoint.Z.ToString(false, false, true),
                                                                testPoint.Phi.ToString(false, false, true),
                                                                testPoint.OutputNom.ToString(false, false, true),
                                                                testPoint.OutputAct.ToString(false, false, true),
                                                                testPoint.Dev.ToString(false, false, true),
                                                                testPoint.Dev_Sec.ToString(false, false, true),
                                                                testPoint.ITest.ToString(false, false, true),
                                                                testPoint.VTest.ToString(false, false, true),
                                                                testPoint.State.ToString()
                                                            };
                                            this.RA_inputData.Add(onestring);
                                        }

                                        // Every one of the nine columns gets width -80.
                                        this.Add_Data_To_Array(
                                            Utilities.ReportAddTable_RowHeader1(
                                                this.ReportForm.ReportDocumentSettings.FontsHeaders,
                                                this.ReportForm.ReportDocumentSettings.FontsBody,
                                                true,
                                                this.RA_inputData,
                                                new[] { -80, -80, -80, -80, -80, -80, -80, -80, -80 }));
                                    }
                                }
                            }

                            // This check sits inside the non-empty-table branch and after all line
                            // sections, so each fault type with rows gets at most one image,
                            // placed after its lines.
                            if (this.ReportForm.Test_Results.Check_Test.Impedance_Plane)
                            {
                                // The file name is built by plain concatenation. With ii 3 and
                                // ImageType "png", it resolves to ImagePath followed by
                                // Distance_ImpedanceViewCheck3.png, so ImagePath must already end
                                // with its separator. The image width comes from
                                // CharacteristicImageWidth.
                                this.Add_Data_To_Array(
                                    Utilities.ReportAddImage(
                                        this.ImagePath + "Distance_ImpedanceViewCheck" + ii + "." + this.ReportForm.ReportDocumentSettings.ImageType,
                                        this.ReportForm.ReportDocumentSettings.CharacteristicImageWidth,
                                        true));
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
