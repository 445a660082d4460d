/*
 * Holds static helpers that build HTML report fragments as strings: numbered headings, line
 * breaks, several table layouts, images and buttons. It also maps ControllerRoomTypes values to
 * and from file extensions, and splits a packed analog value into an index and a time. Heading
 * numbering is kept in counters that the caller owns and passes by ref, so headings have to be
 * added in document order with the same counters. Every table takes rows as List<List<string>>
 * plus params column widths: the absolute value of a width is its pixel size and the sign chooses
 * the alignment. When rows and widths don't match, a table shows a message box and returns "". The
 * ReportAddTable_RowHeader1 overloads all lead to the full overload, which uses
 * GetCountColumnsOfRow, GetColSpanCount and GetRowSpanCount to account for "@colspan=n" and
 * "@rowspan=n" cell markers.
 */
using MySystem.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ZedGraph;

namespace QuareLia
{
    public static partial class Utilities
    {
        /// <summary>
        /// P/Invoke declaration of the Win32 SendMessage function with pointer-sized message
        /// arguments; CharSet.Auto lets the runtime bind the Unicode or ANSI entry point.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr w, IntPtr l);
        /// <summary>
        /// Splits the integer part of value into a 6-bit index in the top bits and a 26-bit signed
        /// time count in the low bits, then scales the count. Example: value 201327092 (3 * 2^26 +
        /// 500) gives mainIndex 3 and a raw count of 500; with numberOf100u 10 that becomes 500 *
        /// 10 * 0.0001 = 0.5.
        /// </summary>
        public static void GetTimeOfAnalogActualValueByIndex(double value, out int mainIndex, out double mainTime, int numberOf100u)
        {
            if (value > 0)
            {
                // Shifting left 6 and then right 6 on an int drops the top 6 bits and copies bit
                // 25 into them, so a count with bit 25 set comes out negative; the cast has
                // already dropped the fractional part.
                mainTime = (int)value << 6 >> 6;
                // The arithmetic right shift by 26 keeps only the bits above the time field.
                mainIndex = (int)(value) >> 26;
            }
            else
            {
                // Zero and negative values come here. Unary minus binds tighter than the shifts,
                // so the magnitude is negated first and the 26-bit field is taken from that
                // negated int, while mainIndex below is taken from the positive magnitude.
                mainTime = -(int)(-value) << 6 >> 6;
                mainIndex = (int)(-value) >> 26;
            }
            // The same scaling applies after both branches; a zero numberOf100u gives a time of
            // zero.
            mainTime *= numberOf100u * 0.0001;
        }



        /// <summary>
        /// Returns one heading as an HTML div whose font size and number depend on level. counter1
        /// to counter4 hold the H2 to H5 numbers between calls. Example: H2, H2, H3, H3 with
        /// includeNumber and no prefix give "1)", "2)", "2-1)", "2-2)".
        /// </summary>
        public static string ReportAddHeader(string input, LevelIncludeNumber level, bool includeNumber, string prefixHeadingNumber, ref int counter1, ref int counter2, ref int counter3, ref int counter4)
        {
            int sizeOfFont = 14;
            string includedNumberStr = "";
            // The prefix is kept only when numbering is on. H1 appends ")" and the other levels
            // append "-", so prefix "A" gives "A)" on an H1 and "A-1)" on the first H2.
            prefixHeadingNumber = !string.IsNullOrEmpty(prefixHeadingNumber) && includeNumber ? prefixHeadingNumber + (level == LevelIncludeNumber.H1 ? ")" : "-") : "";
            #region switch level
            switch (level)
            {

                case LevelIncludeNumber.H1:
                    sizeOfFont = 14;
                    // H1 shows only the prefix and leaves every counter unchanged.
                    includedNumberStr = prefixHeadingNumber;
                    break;
                case LevelIncludeNumber.H2:
                    // A new H2 starts a new section, so all deeper counters restart at zero before
                    // the H2 number is used.
                    counter1++; counter2 = 0; counter3 = 0; counter4 = 0;
                    if (counter1 != 0)
                        includedNumberStr = prefixHeadingNumber + (includeNumber ? counter1.ToString() + ")" : "");
                    sizeOfFont = 12;
                    break;
                case LevelIncludeNumber.H3:
                    // H3 to H5 need their parent levels numbered first; an H3 before any H2
                    // (counter1 still zero) throws NotImplementedException.
                    if ((counter1 == 0)) throw new NotImplementedException();
                    counter2++; counter3 = 0; counter4 = 0;
                    includedNumberStr = prefixHeadingNumber + (includeNumber ? counter1.ToString() + "-" + counter2.ToString() + ")" : "");
                    sizeOfFont = 11;
                    break;
                case LevelIncludeNumber.H4:
                    if ((counter1 == 0) || (counter2 == 0)) throw new NotImplementedException();
                    counter3++; counter4 = 0;
                    includedNumberStr = prefixHeadingNumber + (includeNumber ? counter1.ToString() + "-" + counter2.ToString() + "-" + counter3.ToString() + ")" : "");
                    sizeOfFont = 10;
                    break;
                case LevelIncludeNumber.H5:
                    if ((counter1 == 0) || (counter2 == 0) || (counter3 == 0)) throw new NotImplementedException();
                    counter4++;
                    includedNumberStr = prefixHeadingNumber + (includeNumber ? counter1.ToString() + "-" + counter2.ToString() + "-" + counter3.ToString() + "-" + counter4.ToString() + ")" : "");
                    sizeOfFont = 9;
                    break;
                case LevelIncludeNumber.H6:
                    // H6 checks the same parents as H5 but changes no counter and shows only "*"
                    // in place of a number.
                    if ((counter1 == 0) || (counter2 == 0) || (counter3 == 0)) throw new NotImplementedException();
                    includedNumberStr = includeNumber ? "*" : "";
                    sizeOfFont = 9;
                    break;
                // H7 to H10 skip the parent checks and show "*" when numbering is on.
                case LevelIncludeNumber.H7:
                case LevelIncludeNumber.H8:
                case LevelIncludeNumber.H9:
                case LevelIncludeNumber.H10:
                    includedNumberStr = includeNumber ? "*" : "";
                    sizeOfFont = 9;
                    break;

                // Any level outside H1 to H10 throws.
                default:
                    throw new NotImplementedException();
            }//end switch
            #endregion


            // An invisible div that some headings get ahead of their own div. It does not show
            // when rendered but stays in the HTML text. The checks below read the counters after
            // the switch has updated them.
            string hiddenMarker = "";
            //this condition is just in case of seeing "Operation: Fault Type" with <H4> tag
            if (level == LevelIncludeNumber.H4 && counter3 != 1)
            {
                // Runs only when this is not the first H4 under its H3 (counter3 not 1). Only the
                // first phrase is tested with "<b>" removed; the other two phrases are tested
                // against the raw input.
                if (input.Replace("<b>", "").Contains("Shot Test: Fault Type ") || input.Contains("Check Test: Fault Type ") || input.Contains("Search Test: Fault Type "))
                    hiddenMarker = "<div style='display:none'>abcdefgh</div>";
            }
            else if (level == LevelIncludeNumber.H3 && counter2 != 1)
            {
                // Only these exact inputs, trailing space included, and only when this is not the
                // first H3 under its H2. This marker starts with a space, unlike the other two.
                if (input == "Shot Test: " || input == "Check Test: " || input == "Search Test: " || input == "Stability Test: " || input == "Pickup-DropOff Test: " || input == "Final Shots: ")
                    hiddenMarker = " <div style='display:none'>abcdefgh</div>";
            }
            else if (level == LevelIncludeNumber.H2 && counter1 != 1)
            {
                // Every H2 except the one that set counter1 to 1 gets the marker, whatever its
                // text.
                hiddenMarker = "<div style='display:none'>abcdefgh</div>";
            }

            // Places the marker, then a 500px-wide bold div sized in points. The number sits
            // inside a custom IncludeNumber element, two spaces before input, and input is
            // inserted as given.
            return hiddenMarker + "<div style=\"width:500px; margin-top:10px; padding: 1px 2px; font-size:" + sizeOfFont.ToString() + "pt; font-family:Arial\"><strong><IncludeNumber>" + includedNumberStr + "</IncludeNumber>" + "  " + input + "</strong></div>";
        }

        /// <summary>
        /// Compares extention with five DataManager constants, ignoring case under the current
        /// culture. The checks are not chained with else, so if two constants were equal the later
        /// check would win. A null extention throws NullReferenceException when Equals is called on
        /// it.
        /// </summary>
        public static ControllerRoomTypes GetFileTypeFromFileExtention(string extention)
        {
            // -1 is returned when no constant matches, which includes every extension other than
            // these five.
            ControllerRoomTypes res = (ControllerRoomTypes)(-1);
            if (extention.Equals(DataManager.Constants.SequencerFileExtention, StringComparison.CurrentCultureIgnoreCase))
            {
                res = ControllerRoomTypes.Sequencer;
            }
            if (extention.Equals(DataManager.Constants.DistanceFileExtention, StringComparison.CurrentCultureIgnoreCase))
            {
                res = ControllerRoomTypes.Distance;
            }
            if (extention.Equals(DataManager.Constants.DifferentialNormalFileExtention, StringComparison.CurrentCultureIgnoreCase))
            {
                res = ControllerRoomTypes.DifferentialNormal;
            }
            if (extention.Equals(DataManager.Constants.DifferentialHarmonicFileExtention, StringComparison.CurrentCultureIgnoreCase))
            {
                res = ControllerRoomTypes.DifferentialHarmonic;
            }
            if (extention.Equals(DataManager.Constants.OvercurrentFileExtention, StringComparison.CurrentCultureIgnoreCase))
            {
                res = ControllerRoomTypes.Overcurrent;
            }
            return res;
        }
        /// <summary>
        /// for *.seqz file return *.seqz also for *.ct return proper extentions
        /// </summary>
        public static string GetExtentionFromFileType(ControllerRoomTypes type, SequencerTestTypes testType)
        {
            // Stays empty for any type without a case of its own, because default only breaks out
            // of the switch.
            string res = "";
            switch (type)
            {
                case ControllerRoomTypes.Sequencer:
                    // testType is read only for Sequencer; for the other types it is ignored.
                    switch (testType)
                    {
                        case SequencerTestTypes.CT:
                            return DataManager.Constants.CTFileExtention;
                        case SequencerTestTypes.CB:
                            return DataManager.Constants.CBFileExtention;
                        case SequencerTestTypes.CVT:
                            return DataManager.Constants.CVTFileExtention;
                        case SequencerTestTypes.TRANS:
                            return DataManager.Constants.TRANSFileExtention;
                        // RESISTANCE maps to the CABLE extension constant.
                        case SequencerTestTypes.RESISTANCE:
                            return DataManager.Constants.CABLEFileExtention;
                        case SequencerTestTypes.RTD:
                            return DataManager.Constants.RTDFileExtention;
                        case SequencerTestTypes.TEMPLATE:
                            return DataManager.Constants.TEMPLATEFileExtention;
                        case SequencerTestTypes.FUNCTION:
                            return DataManager.Constants.FUNCTIONFileExtention;
                        case SequencerTestTypes.O_Voltage:
                            return DataManager.Constants.O_VOltageFileExtention;
                        case SequencerTestTypes.OC_Quick:
                            return DataManager.Constants.OC_QuickFileExtention;
                        case SequencerTestTypes.UO_Voltage:
                            return DataManager.Constants.UO_VoltageFileExtention;
                        // Normal and any unlisted test type fall back to the plain sequencer
                        // extension, the one that GetFileTypeFromFileExtention maps back to
                        // Sequencer.
                        case SequencerTestTypes.Normal:
                        default:
                            return DataManager.Constants.SequencerFileExtention;
                    }

                case ControllerRoomTypes.Distance:
                    return DataManager.Constants.DistanceFileExtention;
                case ControllerRoomTypes.DifferentialNormal:
                    return DataManager.Constants.DifferentialNormalFileExtention;
                case ControllerRoomTypes.DifferentialHarmonic:
                    return DataManager.Constants.DifferentialHarmonicFileExtention;
                case ControllerRoomTypes.VIStarting:
                    return DataManager.Constants.VIStartingFileExtention;
                case ControllerRoomTypes.Overcurrent:
                    return DataManager.Constants.OvercurrentFileExtention;
                case ControllerRoomTypes.Meter:
                    return DataManager.Constants.MeterFileExtention;
                case ControllerRoomTypes.Transducer:
                    return DataManager.Constants.TransducerFileExtention;
                case ControllerRoomTypes.Synchronizer:
                    return DataManager.Constants.SynchronizerFileExtention;
                case ControllerRoomTypes.VCC:
                    return DataManager.Constants.VCCFileExtention;
                default:
                    break;
            }

            return res;
        }

        public static string ReportAddSpace()
        {
            return "<br/>";
        }

        #region Table Header
        /// <summary>
        /// Renders a table without header styling whose non-blank cells alternate between a 12px
        /// label font and an 11px value font. ShowBorder adds only a dashed outer border.
        /// </summary>
        public static string ReportAddTable_NoBorder(bool ShowBorder, List<List<string>> inputdata, params int[] ColumnWidth)
        {
            // Every row must have as many cells as row 0, and row 0 as many as ColumnWidth. On a
            // mismatch the user gets a message box and the caller gets "". An empty inputdata
            // throws ArgumentOutOfRangeException at inputdata[0] instead.
            bool sizesMatch = true;
            for (int i = 0; i < inputdata.Count; i++)
            {
                sizesMatch = sizesMatch && (inputdata[0].Count == inputdata[i].Count);
            }
            sizesMatch = sizesMatch && (inputdata[0].Count == ColumnWidth.Count());
            if (!sizesMatch)
            {
                MessageBox.Show("Size Of array and report are not equal. Please tell this problem to Elvotec Co. ");
                return "";
            }

            int sumOfColumnWidth = 0;
            for (int i = 0; i < ColumnWidth.Count(); i++)
            {
                sumOfColumnWidth = sumOfColumnWidth + Math.Abs(ColumnWidth[i]);
            }

            string response = "<table cellpadding=\"0\" cellspacing=\"0\" style=\"font-size:12px;" + (ShowBorder ? " border: 1px dashed black;" : "") + " max-width:600px;\">";
            int j = 0;
            foreach (var mainItem in inputdata)
            {
                j++;
                // page-break-inside: avoid keeps a row from being split across printed pages.
                response = response + "<tr style=\"page-break-inside: avoid\">";
                // Toggles only on non-blank cells, so blanks don't break the label/value pairing.
                // Example: ["Name", "", "Bob", "Age", "30"] gives Name 12px, blank 11px, Bob 11px,
                // Age 12px, 30 11px.
                bool isLabel = true;
                for (int i = 0; i < mainItem.Count; i++)
                {
                    int sizeOfFont = 11;
                    // Blank or whitespace cells are output as a single space in the 11px font.
                    string item = " ";
                    if (!String.IsNullOrWhiteSpace(mainItem[i]))
                    {
                        // Newlines become <br/> so multi-line text keeps its breaks in HTML; other
                        // markup in the cell passes through unchanged.
                        item = (mainItem[i] ?? " ").Replace("\n", "<br/>");
                        sizeOfFont = isLabel ? 12 : 11;
                        isLabel = !isLabel;
                    }
                    // The absolute width sizes the cell, and a negative width right-aligns it;
                    // otherwise it is left-aligned.
                    response = response
                        + "<td style=\"width:"
                            + Math.Abs(ColumnWidth[i]).ToString()
                            + "px; padding: 1px 2px; font-size: "
                            + sizeOfFont.ToString()
                            + "px; font-family: Arial; border-spacing: 0;"
                             + (j == 0 ? " text-align: center" : ColumnWidth[i] < 0 ? " text-align: right"
                            : " text-align: left") + "\">"
                        + item
                        + "</td>";
                }
                response = response + "</tr>";
            }
            response = response + "</table>";
            return response;
        }
        /// <summary>
        /// This chain of overloads fills defaults: no striping, padding 1px by 2px, one header row
        /// and a border. Overloads that take CountRowForHeader or showBorder pass the caller's
        /// values on.
        /// </summary>
        public static string ReportAddTable_RowHeader1(int FontsHeaders, int FontsBody, bool FitWidth, List<List<string>> inputdata, params int[] ColumnWidth)
        {
            // A StripedRowCount of zero turns off row banding in the full overload.
            return ReportAddTable_RowHeader1(FontsHeaders, FontsBody, FitWidth, 0, 1, 2, inputdata, ColumnWidth);
        }
        public static string ReportAddTable_RowHeader1(int FontsHeaders, int FontsBody, bool FitWidth, int StripedRowCount, List<List<string>> inputdata, params int[] ColumnWidth)
        {
            return ReportAddTable_RowHeader1(FontsHeaders, FontsBody, FitWidth, StripedRowCount, 1, 2, inputdata, ColumnWidth);
        }
        public static string ReportAddTable_RowHeader1(int FontsHeaders, int FontsBody, bool FitWidth, int StripedRowCount, int PaddingTopBottom, int PaddingLeftRight, List<List<string>> inputdata, params int[] ColumnWidth)
        {
            // Inserts CountRowForHeader = 1 ahead of StripedRowCount. These overloads differ only
            // in how many ints they take, so the order of the int arguments decides their meaning.
            return ReportAddTable_RowHeader1(FontsHeaders, FontsBody, FitWidth, 1, StripedRowCount, PaddingTopBottom, PaddingLeftRight, inputdata, ColumnWidth);
        }
        public static string ReportAddTable_RowHeader1(int FontsHeaders, int FontsBody, bool FitWidth, int CountRowForHeader, int StripedRowCount, int PaddingTopBottom, int PaddingLeftRight, List<List<string>> inputdata, params int[] ColumnWidth)
        {
            return ReportAddTable_RowHeader1(FontsHeaders, FontsBody, FitWidth, CountRowForHeader, StripedRowCount, PaddingTopBottom, PaddingLeftRight, true, inputdata, ColumnWidth);
        }
        public static string ReportAddTable_RowHeader1(int FontsHeaders, int FontsBody, bool FitWidth, int CountRowForHeader, int StripedRowCount, int PaddingTopBottom, int PaddingLeftRight, bool showBorder, List<List<string>> inputdata, params int[] ColumnWidth)
        {
            // columnWidthIsNegThenCenter defaults to false, so negative widths right-align body
            // cells.
            return ReportAddTable_RowHeader1(FontsHeaders, FontsBody, FitWidth, CountRowForHeader, StripedRowCount, PaddingTopBottom, PaddingLeftRight, showBorder, false, inputdata, ColumnWidth);
        }
        public static string ReportAddTable_RowHeader1(int FontsHeaders, int FontsBody, bool FitWidth, int CountRowForHeader, int StripedRowCount, int PaddingTopBottom, int PaddingLeftRight, bool showBorder, bool columnWidthIsNegThenCenter, List<List<string>> inputdata, params int[] ColumnWidth)
        {
            if (inputdata.Count > 0)
            {
                bool sizesMatch = true;
                List<int> rowSpan = new List<int>();
                // Row 0 sets the expected count. Example: row 0 ["A@rowspan=2", "B", "C"] counts 3
                // and leaves [2] in rowSpan; row 1 ["D", "E"] counts its 2 cells plus 1 pending
                // span, also 3, so three widths are accepted.
                int countOfColumn = GetCountColumnsOfRow(inputdata, 0, ref rowSpan);
                // The remaining rows are counted in order after row 0, with the same rowSpan
                // list, so row 0's rowspans are pending for the rows below it.
                for (int i = 1; i < inputdata.Count && sizesMatch; i++)
                {
                    // The loop condition stops at the first row that does not match.
                    sizesMatch = sizesMatch && countOfColumn == GetCountColumnsOfRow(inputdata, i, ref rowSpan);
                }
                sizesMatch = sizesMatch && countOfColumn == ColumnWidth.Count();

                if (sizesMatch)
                {
                    string Content = "";
                    string BorderedStyle = "";
                    string TextStyle = "";
                    string TrEvenOdd = "";
                    string DecoratedStyle = "";

                    // BorderedStyle first holds the table's own style and border attribute. It is
                    // cleared after the opening tag is built and then reused for each cell's
                    // border style.
                    BorderedStyle = " style='width: auto; border-collapse: collapse; border-spacing: 0;" + (showBorder ? " border: 1px solid #000;' border='1'" : "'");
                    // Without FitWidth the wrapper is as wide as the sum of the absolute column
                    // widths; with it the wrapper takes the full width.
                    if (!FitWidth)
                    {
                        int sumOfColumnWidth = 0;
                        for (int i = 0; i < ColumnWidth.Count(); i++)
                        {
                            sumOfColumnWidth = sumOfColumnWidth + Math.Abs(ColumnWidth[i]);
                        }
                        Content = "<div style='width: " + sumOfColumnWidth.ToString() + "px; '><table " + BorderedStyle + ">";
                    }
                    else
                        Content = "<div style='width: 100%; margin-bottom:5px'><table " + BorderedStyle + ">";
                    BorderedStyle = "";
                    // rowCount counts rows already emitted. The banding check runs before the
                    // increment, so it sees the zero-based index of the current row.
                    int rowCount = 0;
                    int j;
                    bool backColor = false;
                    foreach (var mainItem in inputdata)
                    {
                        // Banding toggles at the start of each group of StripedRowCount body rows.
                        // Example: 1 header row and StripedRowCount 2 leave rows 1 and 2 plain,
                        // shade rows 3 and 4 grey, and leave rows 5 and 6 plain. The
                        // StripedRowCount > 0 test comes first, so a zero never reaches the
                        // modulo.
                        if ((StripedRowCount > 0) && (rowCount > CountRowForHeader) && ((rowCount - CountRowForHeader) % StripedRowCount == 0))
                        {
                            if (backColor)
                            {
                                DecoratedStyle = "";
                                backColor = false;
                            }
                            else
                            {
                                DecoratedStyle = "background-color: #eceeed !important;";
                                backColor = true;
                            }
                        }
                        rowCount++;
                        // Each header row gets its own thead with a grey background; body rows get
                        // a plain tr.
                        Content = Content
                            + (rowCount <= CountRowForHeader ? "<thead><tr style=\"background-color:#C0C0C0; page-break-inside: avoid;\">" : "<tr>");

                        for (int i = 0; i < mainItem.Count; i++)
                        {
                            TextStyle = (rowCount <= CountRowForHeader) ? " font-weight: bold;" : "";

                            if (showBorder)
                            {
                                BorderedStyle = " border: 1px solid black; ";
                                // With borders on, a "@@@" cell gets white top and bottom borders,
                                // plus white left and right edges in the first and last column,
                                // and a white background, so the filler blends into the page. The
                                // null check keeps Contains from failing on null cells.
                                if (!string.IsNullOrWhiteSpace(mainItem[i]) && mainItem[i].Contains("@@@"))
                                {
                                    BorderedStyle = " border-top: 1px solid white !important; border-bottom: 1px solid white !important;"
                                        + (i == 0 ? "border-left : 1px solid white !important;" : "")
                                        + (i == mainItem.Count - 1 ? "border-right: 1px solid white !important;" : "")
                                        + "background-color: white !important;";
                                }
                            }
                            string str = "";
                            // If a cell carries both markers, both the colspan and the rowspan
                            // attributes are emitted.
                            j = GetColSpanCount(mainItem[i]);
                            // A span of 1, or a marker that fails to parse, emits no attribute;
                            // str then stays empty and the cell text below is used as is, marker
                            // included.
                            if (j > 1)
                                str = "colspan=\"" + j.ToString() + "\" ";
                            j = GetRowSpanCount(mainItem[i]);
                            if (j > 1)
                                str += "rowspan=\"" + j.ToString() + "\"";
                            // Header cells whose exact text is "t act." or "t nom." get white text
                            // on black, and body cells get the banding colour. A "@@@" cell under
                            // FitWidth gets max-width so the filler doesn't force the column wide.
                            // Header cells are centred. Body cells are centred for negative widths
                            // when columnWidthIsNegThenCenter is set; otherwise negative widths
                            // right-align and positive ones left-align.
                            Content = Content
                                + "<td "
                                + str
                                + "style=\""
                                + (rowCount <= CountRowForHeader ? (((mainItem[i] == "t act." || mainItem[i] == "t nom.") ? "background-color: black; color: white;" : "")) : DecoratedStyle)
                                + (FitWidth && (!string.IsNullOrWhiteSpace(mainItem[i]) && mainItem[i].Contains("@@@")) ? "max-" : "")
                                + "width: " + Math.Abs(ColumnWidth[i]).ToString() + "px; padding: "
                                + PaddingTopBottom.ToString() + "px " + PaddingLeftRight.ToString() + "px;font-size: "
                                + ((rowCount <= CountRowForHeader) ? FontsHeaders : FontsBody).ToString() + "px; "
                                + TextStyle + "font-family:Arial; border-spacing:0; text-align: "
                                                + (rowCount <= CountRowForHeader || (ColumnWidth[i] < 0 && columnWidthIsNegThenCenter) ? "center" : ColumnWidth[i] < 0 ? "right" : "left")
                                                + " !important;"
                                                + BorderedStyle
                                                + "\">";
                            // Markers are cut from the text only when an attribute was emitted.
                            // Remove drops everything from a marker to the end, so the visible
                            // text must come before the markers: "Total@colspan=3" shows "Total"
                            // with colspan="3".
                            if (!String.IsNullOrEmpty(str))
                            {
                                str = mainItem[i];
                                if (str.Contains("@colspan="))
                                    str = str.Remove(str.IndexOf("@colspan="));
                                if (str.Contains("@rowspan="))
                                    str = str.Remove(str.IndexOf("@rowspan="));
                            }
                            else
                            {
                                str = mainItem[i];
                            }


                            string cellText = str ?? "";
                            // A "@@@" cell shows a single space whatever else it holds.
                            cellText = !string.IsNullOrWhiteSpace(str) && str.Contains("@@@") ? " " : cellText;
                            // Null or empty cells become a non-breaking space so the cell keeps
                            // its height and borders.
                            if (cellText == "" || Content == " ")
                                cellText = "\u00A0";
                            Content += cellText.Replace("\n", "<br/>");
                            Content += "</td>";

                        }

                        // Each header row closes its own thead.
                        Content = Content + (rowCount <= CountRowForHeader ? "</tr></thead>" : "</tr>");
                    }
                    Content = Content + "</table></div>";
                    Content.Replace("\n", "<br/>");
                    return Content;
                }
            }
            MessageBox.Show("Size Of array and report are not equal. Please tell this problem to Elvotec Co. ");
            return "";
        }
        /// <summary>
        /// Returns how many columns a row covers: the colspans of its cells plus one for each
        /// rowspan from rows above that is still open. It also updates rowSpan, so it must be
        /// called once per row, in order, starting at row 0 with an empty list. An empty inputdata
        /// gives 0.
        /// </summary>
        private static int GetCountColumnsOfRow(List<List<string>> inputdata, int rowIndex, ref List<int> rowSpan)
        {
            int res = 0;
            int foundInLast = 0;
            if (inputdata.Count > 0)
            {
                if (rowSpan.Count > 0)
                {
                    // The loop runs backwards so that RemoveAt doesn't shift entries not yet
                    // visited. Each open span counts once and is lowered by 1, and it is removed
                    // when it reaches 1. Example: a rowspan of 3 is counted in the next two rows
                    // (3 to 2, then 2 to 1 and removed).
                    for (int i = rowSpan.Count - 1; i >= 0; i--)
                    {
                        if (rowSpan[i] > 1)
                        {
                            rowSpan[i]--;
                            foundInLast++;
                        }
                        if (rowSpan[i] <= 1)
                            rowSpan.RemoveAt(i);
                    }
                    // An open span adds one column even if the spanning cell also had a colspan.
                    res = res + foundInLast;
                }
                for (int i = 0; i < inputdata[rowIndex].Count; i++)
                {
                    // Cells without a marker count as 1.
                    res = res + GetColSpanCount(inputdata[rowIndex][i]);
                    foundInLast = GetRowSpanCount(inputdata[rowIndex][i]);
                    if (foundInLast > 1)
                        rowSpan.Add(foundInLast);
                }
            }
            return res;
        }
        public static int GetColSpanCount(string mainStr)
        {
            int res = 1;
            if (!string.IsNullOrWhiteSpace(mainStr) && mainStr.Contains("@colspan="))
            {
                mainStr = mainStr.Remove(0, mainStr.IndexOf("@colspan="));
                if (mainStr.Contains("@rowspan="))
                    mainStr = mainStr.Remove(mainStr.IndexOf("@rowspan="));
                // TryParse leaves 0 on failure, hence the reset to 1; a zero or negative number
                // that parses is returned as is.
                if (!Int32.TryParse(mainStr.Replace("@colspan=", "").Replace("'", "").Replace("\"", ""), out res))
                    res = 1;
            }
            return res;
        }
        public static int GetRowSpanCount(string mainStr)
        {
            int res = 1;
            if (!string.IsNullOrWhiteSpace(mainStr) && mainStr.Contains("@rowspan="))
            {
                mainStr = mainStr.Remove(0, mainStr.IndexOf("@rowspan="));
                if (!Int32.TryParse(mainStr.Replace("@rowspan=", "").Replace("\"", "").Replace("'", ""), out res))
                    res = 1;
            }
            return res;
        }
        /// <summary>
        /// Renders a bordered table with no header row, whose first column is a grey, bold, 12px
        /// label column and whose other cells are 11px. It uses the same size checks and message as
        /// ReportAddTable_NoBorder, and an empty inputdata throws in the same way. The whole table
        /// avoids page breaks inside it.
        /// </summary>
        public static string ReportAddTable_ColumnHeader1(List<List<string>> inputdata, params int[] ColumnWidth)
        {
            bool sizesMatch = true;
            for (int i = 0; i < inputdata.Count; i++)
            {
                sizesMatch = sizesMatch && (inputdata[0].Count == inputdata[i].Count);
            }
            sizesMatch = sizesMatch && (inputdata[0].Count == ColumnWidth.Count());
            if (!sizesMatch)
            {
                MessageBox.Show("Size Of array and report are not equal. Please tell this problem to Elvotec Co. ");
                return "";
            }

            int sumOfColumnWidth = 0;
            for (int i = 0; i < ColumnWidth.Count(); i++)
            {
                sumOfColumnWidth = sumOfColumnWidth + Math.Abs(ColumnWidth[i]);
            }

            string response = "<div style=\"width: " + sumOfColumnWidth.ToString() + "px; \"><table border=\"1\" style=\"border: 1px solid #000; border-collapse: collapse; border-spacing:0; page-break-inside: avoid;\">";
            int j = 0;
            foreach (var mainItem in inputdata)
            {
                j++;
                response = response + "<tr>";
                for (int i = 0; i < mainItem.Count; i++)
                {
                    if (i == 0)
                    {
                        // text-align appears twice in this style; in CSS the later declaration
                        // wins, so the label column also aligns by the sign of its width.
                        response = response + "<td style=\"width: " + Math.Abs(ColumnWidth[i]).ToString() + "px; padding: 1px 2px; border: 1px solid black; background-color:#C0C0C0; text-align:left; font-family:Arial; font-size: 12px; font-weight: bold;" + (ColumnWidth[i] < 0 ? " text-align:right" : " text-align:left") + "\">";
                    }
                    else
                    {
                        // The fixed text-align:right is overridden in the same way by the later
                        // sign-based declaration.
                        response = response + "<td style=\"width: " + Math.Abs(ColumnWidth[i]).ToString() + "px; padding: 1px 2px; border: 1px solid black; text-align:right; font-family:Arial; font-size: 11px;" + (ColumnWidth[i] < 0 ? " text-align:right" : " text-align:left") + "\">";
                    }

                    // An image tag in a cell gets a width attribute equal to the column width, so
                    // the image scales to fit the column. A null cell throws
                    // NullReferenceException here.
                    string temp = mainItem[i].Contains("<img src=") ? mainItem[i].Replace("<img src=", "<img width=\"" + Math.Abs(ColumnWidth[i]).ToString() + "\" src=") : mainItem[i];
                    response = response + (temp).Replace("\n", "<br/>");
                    response = response + "</td>";
                }
                response = response + "</tr>";
            }
            response = response + "</table></div>";
            response.Replace("\n", "<br/>");
            return response;
        }
        /// <summary>
        /// Renders a bordered table whose first row is a grey, bold, centred 12px header inside
        /// thead, and whose first column is a grey, bold label column in every row. The size checks
        /// are the same as in the other tables.
        /// </summary>
        public static string ReportAddTable_RowHeaderColumnHeader1(List<List<string>> inputdata, params int[] ColumnWidth)
        {
            bool sizesMatch = true;
            for (int i = 0; i < inputdata.Count; i++)
            {
                sizesMatch = sizesMatch && (inputdata[0].Count == inputdata[i].Count);
            }
            sizesMatch = sizesMatch && (inputdata[0].Count == ColumnWidth.Count());
            if (!sizesMatch)
            {
                MessageBox.Show("Size Of array and report are not equal. Please tell this problem to Elvotec Co. ");
                return "";
            }

            int sumOfColumnWidth = 0;
            for (int i = 0; i < ColumnWidth.Count(); i++)
            {
                sumOfColumnWidth = sumOfColumnWidth + Math.Abs(ColumnWidth[i]);
            }

            string response = "<div style=\"width: " + sumOfColumnWidth.ToString() + "px;\"><table border=\"1\" style=\"border-collapse: collapse; border-spacing:0; border-color:#000000\">";
            int j = 0;
            foreach (var mainItem in inputdata)
            {
                j++;
                int sizeOfFont = 11;
                if (j == 1)
                {
                    sizeOfFont = 12;
                    response = response + "<thead><tr style=\"background-color:#C0C0C0; page-break-inside: avoid; font-weight: bold;\">";
                }
                else
                {
                    response = response + "<tr style=\"page-break-inside: avoid\">";
                }
                int counter = 0;
                for (int i = 0; i < mainItem.Count; i++)
                {
                    counter++;

                    // counter is always i + 1, so this branch styles the first column.
                    if (counter == 1)
                    {
                        response = response + "<td style=\"width: " + Math.Abs(ColumnWidth[i]).ToString() + "px; padding: 1px 2px; border: 1px solid black; background-color:#C0C0C0; font-weight: bold; font-size:12px; font-family:Arial;" + (j == 1 ? " text-align:center" : ColumnWidth[i] < 0 ? " text-align:right" : " text-align:left") + "\">";
                    }
                    else
                    {
                        // Body cells are 11px and normal weight, aligned by the sign of the width;
                        // header-row cells are bold and centred.
                        response = response + "<td style=\"width: " + Math.Abs(ColumnWidth[i]).ToString() + "px; padding: 1px 2px; border: 1px solid black; font-weight: normal; font-size:" + sizeOfFont.ToString() + "px;  font-family:Arial;" + (j == 1 ? " font-weight: bold; text-align:center" : ColumnWidth[i] < 0 ? " text-align:right" : " text-align:left") + "\">";
                    }
                    // Null or empty cells become a non-breaking space.
                    string str = mainItem[i] ?? "";
                    if (str == "")
                        str = "\u00A0";
                    response += str.Replace("\n", "<br/>");
                    response += "</td>";
                }
                response = response + (j == 1 ? "</tr></thead>" : "</tr>");
            }
            response = response + "</table></div>";
            response.Replace("\n", "<br/>");
            return response;
        }
        /// <summary>
        /// Works like ReportAddTable_RowHeaderColumnHeader1, but the caller picks the header row
        /// colour, the first-column colour and a highlight colour for the first Part1Count data
        /// rows.
        /// </summary>
        public static string ReportAddTable_RowHeaderColumnHeaderGridStyle(List<List<string>> inputdata, System.Drawing.Color RowHeaderColor, System.Drawing.Color ColumnHeaderColor, System.Drawing.Color Part1Color, int Part1Count, params int[] ColumnWidth)
        {
            bool sizesMatch = true;
            for (int i = 0; i < inputdata.Count; i++)
            {
                sizesMatch = sizesMatch && (inputdata[0].Count == inputdata[i].Count);
            }
            sizesMatch = sizesMatch && (inputdata[0].Count == ColumnWidth.Count());
            if (!sizesMatch)
            {
                MessageBox.Show("Size Of array and report are not equal. Please tell this problem to Elvotec Co. ");
                return "";
            }

            int sumOfColumnWidth = 0;
            for (int i = 0; i < ColumnWidth.Count(); i++)
            {
                sumOfColumnWidth = sumOfColumnWidth + Math.Abs(ColumnWidth[i]);
            }

            string response = "<div style=\"width: " + sumOfColumnWidth.ToString() + "px;\"><table border=\"1\" style=\"border-collapse: collapse; border-spacing:0; border-color:#000000\">";

            // Converts each colour to RRGGBB hex and ignores alpha; for example 192,192,192 gives
            // "C0C0C0".
            string RowHeader = RowHeaderColor.R.ToString("X2") + RowHeaderColor.G.ToString("X2") + RowHeaderColor.B.ToString("X2");
            string ColumnHeader = ColumnHeaderColor.R.ToString("X2") + ColumnHeaderColor.G.ToString("X2") + ColumnHeaderColor.B.ToString("X2");
            string part1Color = Part1Color.R.ToString("X2") + Part1Color.G.ToString("X2") + Part1Color.B.ToString("X2");
            int j = 0;
            foreach (var mainItem in inputdata)
            {
                j++;
                if (j == 1)
                {
                    response = response + "<thead><tr style=\"background-color:#" + RowHeader + "; page-break-inside: avoid; font-weight: bold;\">";
                }
                else
                {
                    response = response + "<tr>";
                }
                for (int i = 0; i < mainItem.Count; i++)
                {
                    // First-column cells are bold, 12px and left-aligned; other header-row cells
                    // are bold, 12px and centred; body cells are 11px and aligned by the sign of
                    // their width. Header cells take their colour from the tr. First-column body
                    // cells get ColumnHeader, and other cells in rows 2 to Part1Count + 1 get
                    // part1Color. Example: Part1Count 2 highlights the first two data rows; 0
                    // highlights none.
                    string TD_Style = "width: " + Math.Abs(ColumnWidth[i]).ToString() + "px; padding: 1px 2px; border: 1px solid black; font-family: Arial; "
                        + (i == 0 ? " font-weight: bold; font-size:12px; text-align:left; " : j == 1 ? " font-weight: bold; font-size:12px; text-align:center; " : "font-weight: normal; font-size: 11px; text-align:" + (ColumnWidth[i] < 0 ? "right;" : "left;"))
                        + (j == 1 ? "" : i == 0 ? " background-color:#" + ColumnHeader + ";" : j <= Part1Count + 1 ? " background-color:#" + part1Color + ";" : "");

                    string str = (mainItem[i] ?? "");
                    if (str == "")
                        str = "\u00A0";

                    response = response + "<td style=\""+ TD_Style + "\">" + str.Replace("\n", "<br/>") + "</td>";
                }
                response = response + (j == 1 ? "</tr></thead>" : "</tr>");
            }
            response = response + "</table></div>";
            response.Replace("\n", "<br/>");
            return response;
        }

        /// <summary>
        /// Same as the overload above, except that every cell gets an Id from columnName, so the
        /// same Id repeats on each row of a column. The wrapper uses max-width and inline-block so
        /// the table can shrink to its content.
        /// </summary>
        public static string ReportAddTable_RowHeaderColumnHeaderGridStyle(
            List<List<string>> inputdata,
            List<string> columnName,
            System.Drawing.Color RowHeaderColor,
            System.Drawing.Color ColumnHeaderColor,
            System.Drawing.Color Part1Color,
            int Part1Count,
            params int[] ColumnWidth)
        {
            bool sizesMatch = true;
            for (int i = 0; i < inputdata.Count; i++)
            {
                sizesMatch = sizesMatch && (inputdata[0].Count == inputdata[i].Count);
            }
            // columnName must also have one entry per column.
            sizesMatch = sizesMatch && (inputdata[0].Count == ColumnWidth.Count() && inputdata[0].Count == columnName.Count);
            if (!sizesMatch)
            {
                MessageBox.Show("Size Of array and report are not equal. Please tell this problem to Elvotec Co. ");
                return "";
            }

            int sumOfColumnWidth = 0;
            for (int i = 0; i < ColumnWidth.Count(); i++)
            {
                sumOfColumnWidth = sumOfColumnWidth + Math.Abs(ColumnWidth[i]);
            }

            string response = "<div style=\"max-width: " + sumOfColumnWidth.ToString() + "px; display: inline-block;\"><table border=\"1\" style=\"border-collapse: collapse; border-spacing:0; border-color:#000000\">";

            string RowHeader = RowHeaderColor.R.ToString("X2") + RowHeaderColor.G.ToString("X2") + RowHeaderColor.B.ToString("X2");
            string ColumnHeader = ColumnHeaderColor.R.ToString("X2") + ColumnHeaderColor.G.ToString("X2") + ColumnHeaderColor.B.ToString("X2");
            string part1Color = Part1Color.R.ToString("X2") + Part1Color.G.ToString("X2") + Part1Color.B.ToString("X2");
            int j = 0;
            foreach (var mainItem in inputdata)
            {
                j++;
                if (j == 1)
                {
                    response = response + "<thead><tr style=\"background-color:#" + RowHeader + "; page-break-inside: avoid; font-weight: bold;\">";
                }
                else
                {
                    response = response + "<tr>";
                }
                for (int i = 0; i < mainItem.Count; i++)
                {
                    string TD_Style = "width: " + Math.Abs(ColumnWidth[i]).ToString() + "px; padding: 1px 2px; border: 1px solid black; font-family: Arial; "
                        + (i == 0 ? " font-weight: bold; font-size:12px; text-align:left; " : j == 1 ? " font-weight: bold; font-size:12px; text-align:center; " : "font-weight: normal; font-size: 11px; text-align:" + (ColumnWidth[i] < 0 ? "right;" : "left;"))
                        + (j == 1 ? "" : i == 0 ? " background-color:#" + ColumnHeader + ";" : j <= Part1Count + 1 ? " background-color:#" + part1Color + ";" : "");

                    string str = (mainItem[i] ?? "");
                    if (str == "")
                        str = "\u00A0";

                    // The column name is inserted into the Id attribute as given.
                    response = response + "<td Id=\"" + columnName[i] + "\" style=\"" + TD_Style + "\">" + str.Replace("\n", "<br/>") + "</td>";
                }
                response = response + (j == 1 ? "</tr></thead>" : "</tr>");
            }
            response = response + "</table></div>";
            response.Replace("\n", "<br/>");
            return response;
        }

        #endregion

        /// <summary>
        /// Returns an img tag of the given width, with a height that keeps the image's aspect
        /// ratio. The file is loaded as a Bitmap only to read its size. When checking is on and the
        /// file is missing, it returns "". With checkExistFile false, a missing or unreadable file
        /// makes the Bitmap constructor throw.
        /// </summary>
        public static string ReportAddImage(string imageSrc, int imageSizeWidth, bool checkExistFile = true)
        {
            if (!checkExistFile || System.IO.File.Exists(imageSrc))
            {
                System.Drawing.Bitmap img = new System.Drawing.Bitmap(imageSrc);
                // Integer arithmetic, multiplying before dividing and truncating. Example: width
                // 400 on a 1000 x 750 image gives 400 * 750 / 1000 = 300.
                int imageSizeHeight = imageSizeWidth * img.Height / img.Width;
                // The path is placed in src as given.
                imageSrc = "<div><img src=\"" + imageSrc + "\" width=\"" + imageSizeWidth.ToString() + "\" height=\"" + imageSizeHeight.ToString() + "\"/></div>";
                // Disposing releases the bitmap and its hold on the image file.
                img.Dispose();
                return imageSrc;
            }
            return "";
        }

        /// <summary>
        /// Returns a plain button whose inline style comes from GetStyle for buttonColor; id and
        /// text are inserted as given into the markup.
        /// </summary>
        public static string ReportAddButton(string text, string id, ButtonColor buttonColor = ButtonColor.None)
        {
            return "<button type='button' id='" + id + "' style='" + GetStyle(buttonColor) + "'>" + text + "</button>";
        }
    }
}
