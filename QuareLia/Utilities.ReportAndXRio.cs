/*
 * Static extension helpers that build inline-styled HTML fragments for reports, move images
 * between files, MemoryStreams and base64 text, format and parse numbers through Content objects,
 * and navigate LINQ-to-XML trees. GetReportItems walks a Block tree depth-first, and for each
 * block with parameters it joins GetParameterHtmlTableHeader, one GetHtml row per parameter and a
 * closing tag into a single table. RunFormula gathers the traced blocks into one Visual Basic
 * style script, evaluates it, and writes each answer back by position. The parameter enabled
 * flags, values, enumeration keys and warning list it changes all belong to the caller.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio;
using QuareLia.Rio.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using ZedGraph;

namespace QuareLia
{
    public static partial class Utilities
    {
        /// <summary>
        /// Returns the colour-specific background and text colour followed by the shared button
        /// style, for use in an inline style attribute; an enum value without a case gets an empty
        /// string and so no styling.
        /// </summary>
        public static string GetStyle(this ButtonColor buttonColor) {
            string style = "border: none; padding: 0px 5px; text-align: center; text-decoration: none; display: inline-block; font-size: 11px; margin: 2px; cursor: pointer;";
            switch (buttonColor) {
                case ButtonColor.Grren:
                    return "background-color: #4CAF50; color: white;" + style;
                case ButtonColor.Blue:
                    return "background-color: #008CBA; color: white;" + style;
                case ButtonColor.Red:
                    return "background-color: #f44336; color: white;" + style;
                case ButtonColor.Gray:
                    return "background-color: #e7e7e7; color: black;" + style;
                case ButtonColor.Black:
                    return "background-color: #555555; color: white;" + style;
                default:
                    return "";
            }
        }
        #region For Report
        /// <summary>
        /// Builds an img tag floated left or right with the given width. The bitmap is opened only
        /// to read its size and is disposed before returning.
        /// </summary>
        public static string ReportAddFloatImage(string imageSrc, int imageSizeWidth, bool floatToRight)
        {
            string retVal;
            if (File.Exists(imageSrc))
            {
                Bitmap bmp = new Bitmap(imageSrc);
                // Multiplying before dividing keeps the aspect ratio in integer maths: a 800×600
                // file shown 200 px wide gets 200*600/800 = 150 px height.
                int imageSizeHeight = imageSizeWidth * bmp.Height / bmp.Width;
                retVal = "<img src='" + imageSrc + "' style='float: " + (floatToRight ? "right" : "left") + "; width: " + imageSizeWidth.ToString() + "px; height: " + imageSizeHeight.ToString() + "px;'/>";
                bmp.Dispose();
            }
            else
            {
                // A missing file yields an empty string, so callers can concatenate the result
                // unconditionally.
                retVal = "";
            }
            return retVal;
        }

        /// <summary>
        /// Absolutely positioned text at (left, top) with no fixed width: black text on a
        /// transparent background, and a light gray border if haveborder is set.
        /// </summary>
        public static string ReportAddText(string text, int left, int top, int fontSize = 11, bool isBold = false, bool haveborder = false, int borderWeight = 1, int paddingTopBottom = 0, int paddingRightLeft = 0)
        {
            return ReportAddText(text, false, left, top, 0, fontSize, isBold, haveborder, borderWeight, paddingTopBottom, paddingRightLeft, System.Drawing.Color.Black, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(206, 206, 206));
        }

        /// <summary>
        /// Builds an absolutely positioned span; fixWidth adds display: block with the given width
        /// and centred text, and width is ignored otherwise. The text is inserted as-is, so it may
        /// carry its own markup.
        /// </summary>
        public static string ReportAddText(string text, bool fixWidth, int left, int top, int width, int fontSize, bool isBold, bool haveborder, int borderWeight, int paddingTopBottom, int paddingRightLeft, System.Drawing.Color fontColor, System.Drawing.Color backColor, System.Drawing.Color borderColor)
        {
            return "<span style=\"position: absolute; left: " + left.ToString() + "px;"
                                                         + "  top: " + top.ToString() + "px;"
                                                         + (fixWidth ? " display: block; width: " + width.ToString() + "px; text-align: center;" : "")
                                                         + @" font-family: 'arial'; font-size: " + fontSize.ToString() + "pt; "
                                                         + (isBold ? "font-weight: bold; " : "")
                                                         + (haveborder ? "border: " + borderWeight.ToString() + "px solid " + borderColor.Name.ToString() + "; " : "")
                                                         + "padding: " + paddingTopBottom.ToString() + "px " + paddingRightLeft.ToString() + "px;"
                                                         + "color: " + fontColor.Name.ToString() + "; "
                                                         + "background: " + backColor.Name.ToString() + ";"
                                                         + "\">" + text + @"</span>";
        }

        /// <summary>
        /// Inline text in the normal flow: black on white with a silver border colour.
        /// </summary>
        public static string ReportAddText(string text, int fontSize = 11, bool isBold = false, bool haveborder = false, int borderWeight = 1, int paddingTopBottom = 0, int paddingRightLeft = 0)
        {
            return ReportAddText(text, fontSize, isBold, haveborder, 1, 0, 0,
                                 System.Drawing.Color.Black, System.Drawing.Color.White, System.Drawing.Color.Silver);
        }

        /// <summary>
        /// Same styling as the positioned overload but without position, left, top or width, so the
        /// span flows with the surrounding content.
        /// </summary>
        public static string ReportAddText(string text, int fontSize, bool isBold, bool haveborder, int borderWeight, int paddingTopBottom, int paddingRightLeft, System.Drawing.Color fontColor, System.Drawing.Color backColor, System.Drawing.Color borderColor)
        {
            return "<span style=\"font-family: 'arial'; font-size: " + fontSize.ToString() + "pt; "
                                                         + (isBold ? "font-weight: bold; " : "")
                                                         + (haveborder ? "border: " + borderWeight.ToString() + "px solid " + borderColor.Name.ToString() + "; " : "")
                                                         + "padding: " + paddingTopBottom.ToString() + "px " + paddingRightLeft.ToString() + "px;"
                                                         + "color: " + fontColor.Name.ToString() + "; "
                                                         + "background: " + backColor.Name.ToString() + ";"
                                                         + "\">" + text + @"</span>";
        }


        #endregion
        #region Image To Memorystream

        /// <summary>
        /// A null stream writes nothing and raises no error.
        /// </summary>
        public static void StreamToImageFile(this MemoryStream stream, string FileName)
        {
            if (stream != null)
            {
                var img = System.Drawing.Image.FromStream(stream);
                img.Save(FileName);
            }

        }

        /// <summary>
        /// Copies the whole file into memory and closes the file before returning.
        /// </summary>
        public static MemoryStream ImageFileToStream(this string fileName)
        {
            var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            var ms = new MemoryStream();
            fs.CopyTo(ms);
            fs.Close();
            // The returned stream's Position is at its end after CopyTo; readers that use ToArray,
            // such as StreamToString, are unaffected, but stream readers must rewind it first.
            return ms;
        }


        /// <summary>
        /// Encodes the whole stream content as base64, ignoring its Position; a null stream gives
        /// an empty string.
        /// </summary>
        public static string StreamToString(this MemoryStream stream, string Imageformat = "")
        {
            if (stream != null)
            {
                var base64String = Convert.ToBase64String(stream.ToArray());
                if (!string.IsNullOrEmpty(Imageformat))
                {
                    // This tagged form is what StringToStream recognises and strips, for example
                    // "Extension: png; Value: QUJD".
                    return "Extension: " + Imageformat + "; Value: " + base64String;
                }
                else
                {
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// Reverses StreamToString: accepts plain base64 or the "Extension: …; Value:" form; null
        /// or empty input returns null instead of an empty stream.
        /// </summary>
        public static MemoryStream StringToStream(this string stringValue)
        {
            if (!string.IsNullOrEmpty(stringValue))
            {
                if (stringValue.StartsWith("Extension: "))
                {
                    // Removes everything up to and including "; Value:", so "Extension: png;
                    // Value: QUJD" leaves " QUJD" to decode.
                    stringValue = stringValue.Replace(stringValue.Substring(0, stringValue.IndexOf("; Value:") + "; Value:".Length), "");
                }
                return new MemoryStream(Convert.FromBase64String(stringValue));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A null image gives an empty stream rather than null; without a format the image is saved
        /// in its own raw format.
        /// </summary>
        public static MemoryStream ImageToStream(this System.Drawing.Image image, ImageFormat format = null)
        {
            var stream = new MemoryStream();
            if (image != null)
            {
                image.Save(stream, format ?? image.RawFormat);
            }
            return stream;
        }

        /// <summary>
        /// Fits the image inside maxWidth×maxHeight while keeping its aspect ratio, using the
        /// smaller of the two scale factors; it also enlarges images smaller than the box.
        /// </summary>
        public static System.Drawing.Image ScaleImage(this System.Drawing.Image image, int maxWidth, int maxHeight)
        {
            var ratioX = (double)maxWidth / image.Width;
            var ratioY = (double)maxHeight / image.Height;
            // Example: 800×600 into 400×400 gives ratioX 0.5 and ratioY 0.667, so ratio 0.5 and a
            // 400×300 result.
            var ratio = Math.Min(ratioX, ratioY);

            var newWidth = (int)(image.Width * ratio);
            var newHeight = (int)(image.Height * ratio);

            var newImage = new Bitmap(newWidth, newHeight);

            using (var graphics = Graphics.FromImage(newImage))
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);

            return newImage;
        }
        /// <summary>
        /// Decodes the stream into an image and scales it with the Image overload.
        /// </summary>
        public static System.Drawing.Image ScaleImage(this MemoryStream image, int maxWidth, int maxHeight)
        {
            return System.Drawing.Image.FromStream(image).ScaleImage(maxWidth, maxHeight);
        }
        #endregion
        #region For Report

        /// <summary>
        /// Collects report tables for the whole tree below the container's root XRio block.
        /// </summary>
        public static List<XRio_Block_Report> GetReportItems(this XRioDataContainer xRioData)
        {
            return xRioData.XRio.GetReportItems();
        }
        /// <summary>
        /// Produces one report item per block that has parameters, in depth-first order with a
        /// parent before its children; a null block or a tree without parameters yields an empty
        /// list.
        /// </summary>
        public static List<XRio_Block_Report> GetReportItems(this Block block)
        {
            List<XRio_Block_Report> reportItems = new List<XRio_Block_Report>();
            if (block != null)
            {
                if (block.ChildParameters.Count > 0)
                {
                    if (block.ChildParameters.Count > 0)
                    {
                        //Tabell fon Paramter

                        XRio_Block_Report rioData = new XRio_Block_Report();
                        // The title is the block's full name path joined with "/".
                        rioData.title = block.GetFullNamePath("/");
                        rioData.table = GetParameterHtmlTableHeader();
                        for (int jParam = 0; jParam < block.ChildParameters.Count; jParam++)
                        {
                            ParameterBlock rioParameter = block.ChildParameters[jParam];
                            rioData.table += GetHtml(rioParameter);
                        }
                        // The header helper leaves the table open, so it is closed here after the
                        // last row.
                        rioData.table += "</table>";
                        reportItems.Add(rioData);
                    }
                }

                // Child blocks of Parameter type are not descended into, so only structural blocks
                // contribute further tables.
                for (int iBlock = 0; iBlock < block.ChildBlocks.Count; iBlock++)
                {
                    if (block.ChildBlocks[iBlock].BlockType != BlockTypes.Parameter)
                    {
                        reportItems.AddRange(GetReportItems(block.ChildBlocks[iBlock]));
                    }
                }
            }

            return reportItems;
        }

        /// <summary>
        /// Returns the opening table tag and the four-column header (Enabled, Name, Description,
        /// Value) but not the closing table tag; callers append GetHtml rows and then
        /// "&lt;/table&gt;".
        /// </summary>
        private static string GetParameterHtmlTableHeader()
        {
            return "<Table " +
                    "style='border: 1px solid #ccc;" +
                            "border-collapse: collapse; " +
                            "border-spacing: 0; " +
                            "font-family:Arial;" +
                        "'>" + //Table Tag

                    "<thead>" + //Thead Tag
                    "<tr style='background-color:#f1f1f1; page-break-inside: avoid;'>" + //tr Tag
                        "<td style='border: 1px solid #ccc; padding: 1px 5px; font-size: 12px; font-weight: bold; text-align: Center;'>Enabled</td>" + //td Tag
                        "<td style='border: 1px solid #ccc; padding: 1px 5px; font-size: 12px; font-weight: bold; text-align: Center;'>Name</td>" + //td Tag
                        "<td style='border: 1px solid #ccc; padding: 1px 5px; font-size: 12px; font-weight: bold; text-align: Center;'>Description</td>" + //td Tag
                        "<td style='border: 1px solid #ccc; padding: 1px 5px; font-size: 12px; font-weight: bold; text-align: Center;'>Value</td>" + //td Tag
                    "</tr>" + // end tr Tag
                    "</thead>"; // end thead Tag


        }


        /// <summary>
        /// Builds one table row matching the header column order: enabled flag, name, description
        /// and value.
        /// </summary>
        public static string GetHtml(this ParameterBlock parameter)
        {
            string data = "<tr>" +
                          "<td style='border: 1px solid #ccc; padding:1px 5px; font-size: 12px'>" + parameter.Enabled.ToString() + "</td>" +
                          "<td style='border: 1px solid #ccc; padding:1px 5px; font-size: 12px'>" + parameter.Name + "</td>" +
                          "<td style='border: 1px solid #ccc; padding:1px 5px; font-size: 12px'>" + parameter.Description + "</td>";
            string dataValueString = parameter.Data.Value.ToString();
            // For enumerations the displayed value is EnumValue instead of the string form of
            // Data.Value.
            if (parameter.Data is _Enumeration)
            {
                dataValueString = ((_Enumeration)parameter.Data).EnumValue;
            }
            data += "<td style='border: 1px solid #ccc; padding: 1px 5px; font-size: 12px'>" + dataValueString + "</td>" +
                    "</tr>"; // end tr Tag
            return data;
        }

        #endregion


        #region ZedGraphControl Clas

        /// <summary>
        /// Returns a hidden ZedGraph arrow with a hidden blank title and a 2 px line; callers must
        /// position it and set IsVisible on the arrow and title before it shows.
        /// </summary>
        public static ArrowObj NewArrow(System.Drawing.Color color)
        {
            VectorViewArrowObj arrow = new VectorViewArrowObj(color, 10, 0, 0, 0, 0);
            arrow.Line.Width = 2;
            arrow.Title = new TextObj(" ", 0, 0);

            arrow.Title.FontSpec.Border.IsVisible = false;
            arrow.Title.FontSpec.Fill.IsVisible = false;
            // Fixed at 13 pt (ZedGraph 5.2.1 keeps one size, no min/max).
            arrow.Title.FontSpec.Size = 13;
            arrow.DoChangeSizeScale = false;

            arrow.IsVisible = false;
            arrow.Title.IsVisible = false;

            return arrow;
        }

        /// <summary>
        /// A cell of a fragment table as the Content it holds (null for any other cell).
        /// </summary>
        internal static Content AsContent(this object cell)
        {
            return cell as Content;
        }

        /// <summary>
        /// Appends every point of the list to the curve, in order.
        /// </summary>
        public static void AddPoint(this CurveItem curve, IPointList points)
        {
            for (int i = 0; i < points.Count; i++)
                curve.AddPoint(points[i]);
        }
        #endregion

        /// <summary>
        /// Classifies a row by the FormatType of the Content objects in its real and imaginary
        /// columns; both cells must hold Content, or the cast throws.
        /// </summary>
        public static TypeOfSignalForVector FindTypeOfSignal(this DataTable DTBLPowerData, int rowIndex)
        {
            // Current and Voltage need the same type in both columns, Power needs Power_P in the
            // real column and Power_Q in the imaginary one, and None in both means Impedance.
            if ((((Content)(DTBLPowerData.Rows[rowIndex][FragDTBLColumn.colReal.ToString()])).FormatType == FormatTypes.Current)
                &&
                (((Content)(DTBLPowerData.Rows[rowIndex][FragDTBLColumn.colImaginary.ToString()])).FormatType == FormatTypes.Current))
            {
                return TypeOfSignalForVector.Current;
            }
            else if ((((Content)(DTBLPowerData.Rows[rowIndex][FragDTBLColumn.colReal.ToString()])).FormatType == FormatTypes.Voltage)
                 &&
                 (((Content)(DTBLPowerData.Rows[rowIndex][FragDTBLColumn.colImaginary.ToString()])).FormatType == FormatTypes.Voltage))
            {
                return TypeOfSignalForVector.Voltage;
            }
            else if ((((Content)(DTBLPowerData.Rows[rowIndex][FragDTBLColumn.colReal.ToString()])).FormatType == FormatTypes.Power_P)
                 &&
                 (((Content)(DTBLPowerData.Rows[rowIndex][FragDTBLColumn.colImaginary.ToString()])).FormatType == FormatTypes.Power_Q))
            {
                return TypeOfSignalForVector.Power;
            }
            else if ((((Content)(DTBLPowerData.Rows[rowIndex][FragDTBLColumn.colReal.ToString()])).FormatType == FormatTypes.None)
                 &&
                 (((Content)(DTBLPowerData.Rows[rowIndex][FragDTBLColumn.colImaginary.ToString()])).FormatType == FormatTypes.None))
            {
                return TypeOfSignalForVector.Impedance;
            }
            // Any other pairing, such as Current with Voltage, falls through to None.
            return TypeOfSignalForVector.None;
        }

        /// <summary>
        /// Looks up the absolute unit for the row's signal type; None and unmatched types give an
        /// empty string.
        /// </summary>
        public static string GetUnitByTypeOfSignal(this DataTable DTBLPowerData, int rowIndex, GlobalSetting globalSetting)
        {
            switch (FindTypeOfSignal(DTBLPowerData, rowIndex))
            {
                case TypeOfSignalForVector.Voltage:
                    // The rows 5, 6, 21 and 0 are fixed positions in the decimal-places table, so
                    // that table's row order must stay the same for these units to be correct.
                    return globalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[5][DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()].ToString();
                case TypeOfSignalForVector.Current:
                    return globalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[6][DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()].ToString();
                case TypeOfSignalForVector.Power:
                    return globalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[21][DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()].ToString();
                case TypeOfSignalForVector.Impedance:
                    return globalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[0][DTBLNumberOfDecimalPlaces.colAbsoluteUnit.ToString()].ToString();
                case TypeOfSignalForVector.None:
                default:
                    return "";
            }
        }

        /// <summary>
        /// Normalises an identifier: upper-case, never starting with a digit, made of the regex
        /// matches joined by underscores. An empty id is replaced by a random one.
        /// </summary>
        internal static string GetValidID(string id)
        {
            if (id.Length > 0)
            {
                id = id.ToUpper();
                // A leading digit gets an underscore prefix, so "1AB" becomes "_1AB" before
                // matching.
                if (Char.IsDigit(id[0]))
                    id = "_" + id;
                MatchCollection match = Constants.RegPartialBlockID.Matches(id);
                List<string> matchList = new List<string>();
                for (int iM = 0; iM < match.Count; iM++)
                {
                    matchList.Add(match[iM].Value);
                }
                // Blank matches are dropped so that empty pieces do not produce doubled
                // underscores in the join below.
                matchList.RemoveAll(mm => string.IsNullOrWhiteSpace(mm));
                string id1 = "";
                for (int iMm = 0; iMm < (matchList.Count - 1); iMm++)
                {
                    id1 += matchList[iMm] + "_";
                }
                id1 += matchList[matchList.Count - 1];
                id = id1;
            }
            else
            {
                // Path.GetRandomFileName gives an 8.3 style name; with the dot removed this is an
                // 11-character upper-case id.
                id = Path.GetRandomFileName().Replace(".", "").ToUpper();
            }

            return id;
        }

        /// <summary>
        /// Returns false only when colSignal exactly matches, case-sensitively, the description of
        /// one of the twelve PowerTypes listed; every other signal, including unknown ones, is
        /// drawn with an arrow.
        /// </summary>
        public static bool HaveArrow(string colSignal)
        {
            bool arrow = true;
            if (colSignal == PowerTypes.Sa.GetDescription() ||
                colSignal == PowerTypes.Sc.GetDescription() ||
                colSignal == PowerTypes.PFa.GetDescription() ||
                colSignal == PowerTypes.PFc.GetDescription() ||
                colSignal == PowerTypes.PFv.GetDescription() ||
                colSignal == PowerTypes.AngleVI.GetDescription() ||
                colSignal == PowerTypes.ITest.GetDescription() ||
                colSignal == PowerTypes.PhiZ.GetDescription() ||
                colSignal == PowerTypes.SIR.GetDescription() ||
                colSignal == PowerTypes.VTest.GetDescription() ||
                colSignal == PowerTypes.ZFaultRX.GetDescription() ||
                colSignal == PowerTypes.ZPercent.GetDescription())
            {
                arrow = false;
            }
            return arrow;
        }

        /// <summary>
        /// Formats x through a short-lived Content using the global settings; negative infinity is
        /// shown as "na" and positive infinity as the given text. The Content is disposed once its
        /// string is taken.
        /// </summary>
        public static string ToContentString(this double x, FormatTypes FormatType, GlobalSetting globalSetting, string positiveInfinityValue = "+∞")
        {
            using (Content c =
                new Content(globalSetting,
                            FormatType, null,
                            TypeOfTextNumbers.NumberWithoutEmpty, x, Constants.DoubleMax, Constants.DoubleMin, false, positiveInfinityValue: positiveInfinityValue, negativeInfinityValue: "na"))
            {
                c.Tag = "ToContentString";
                return c.ToString();
            }
        }

        /// <summary>
        /// Formats x in absolute or relative form using a copy of the global settings with
        /// IsRelative set.
        /// </summary>
        public static string ToContentString(this double x, FormatTypes FormatType, GlobalSetting globalSetting, bool isRelative)
        {
            if (isRelative)
            {
                NumberOfDecimalPlacesData dataND = (NumberOfDecimalPlacesData)(globalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.colObject.ToString()]);
                // A relative request for a format whose row has no relative unit, accuracy or
                // engineering factor returns an empty string.
                if (dataND.RelativeUnit == "" && dataND.RelativeAccuracy == 0 && dataND.RelativeEngineeringFactor == 0)
                    return "";
            }
            // The row is picked by casting FormatType to int, so the table rows must follow the
            // enum order. On the copy both base values for that row are set to 1 before
            // formatting, and both infinities render as "na".
            using (GlobalSetting globalSettingTemp = new GlobalSetting(globalSetting) { IsRelative = isRelative, })
            {
                ((NumberOfDecimalPlacesData)(globalSettingTemp.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.colObject.ToString()])).PrimaryBaseValue = 1d;
                ((NumberOfDecimalPlacesData)(globalSettingTemp.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[(int)FormatType][DTBLNumberOfDecimalPlaces.colObject.ToString()])).RelativeBaseValue = 1d;
                using (Content c =
                    new Content(globalSettingTemp,
                                FormatType, null, TypeOfTextNumbers.NumberWithoutEmpty,
                                x, Constants.DoubleMax, Constants.DoubleMin, false, positiveInfinityValue: "na", negativeInfinityValue: "na"))
                {
                    c.Tag = "ToContentString";
                    return c.ToString();
                }
            }
        }

        /// <summary>
        /// Formats x with an explicit unit, engineering factor and accuracy instead of global
        /// settings; the default arguments are passed on unchanged to Content.
        /// </summary>
        public static string ToContentString(this double x, FormatTypes FormatType, string customrio_Unit = "XXXXXXXXXX", int customrio_EngineeringFactor = -1, int customrio_Accuracy = -1, string positiveInfinityValue = "+∞")
        {
            using (Content c =
                new Content(FormatType, customrio_Unit, customrio_EngineeringFactor, customrio_Accuracy,
                            TypeOfTextNumbers.NumberWithoutEmpty, x, Constants.DoubleMax, Constants.DoubleMin, false, positiveInfinityValue: positiveInfinityValue, negativeInfinityValue: "na"))
            {
                c.Tag = "ToContentString";
                return c.ToString();
            }
        }

        /// <summary>
        /// Parses text produced by ToContentString back to a number using the unit configured for
        /// formatType, absolute or relative.
        /// </summary>
        public static double ValueFromContentString(this string xText, FormatTypes formatType, GlobalSetting globalSetting, bool isRelative)
        {
            var numberOfDecimalPlacesData = (globalSetting.NumberOfDecimalPlaces.DtblNumberOfDecimalPlacesData.Rows[(int)formatType][DTBLNumberOfDecimalPlaces.colObject.ToString()] as NumberOfDecimalPlacesData);
            string tempUnit = isRelative ? numberOfDecimalPlacesData.RelativeUnit : numberOfDecimalPlacesData.AbsoluteUnit;
            // The placeholder units "XXXXX" and "XXX" count as no unit, so nothing is cut from the
            // end.
            tempUnit = tempUnit == "XXXXX" || tempUnit == "XXX" ? "" : tempUnit;
            var xTextLength = tempUnit.Length;
            // The unit is removed by length only and its characters are not checked; with unit
            // "V", "2.5 kV" becomes "2.5 k".
            var xTextWithoutUnitOutLength = xText.Substring(0, xText.Length - xTextLength);
            // The last character before the unit is treated as an engineering prefix, for example
            // "k" in "2.5 kV". If it is a digit, there is no prefix and the number is parsed
            // whole. Any other non-space character must be a key in
            // ConversionFactors, or the lookup throws.
            string xTextWithoutUnitOutUnitInFactor = xTextWithoutUnitOutLength.Substring(xTextWithoutUnitOutLength.Length - 1, 1);
            if (char.IsDigit(xTextWithoutUnitOutUnitInFactor[0]))
                xTextWithoutUnitOutUnitInFactor = "";
            double tempValue;
            // Trace of "2.5 kV": the prefix "k" is removed, "2.5" parses, and it is multiplied by
            // the factor stored for "k". With "2.5 V" the last character is a space: it is
            // removed, parsing succeeds, and the whitespace check skips scaling. Parsing uses the
            // current culture.
            if (double.TryParse((xTextWithoutUnitOutUnitInFactor == "" ? xTextWithoutUnitOutLength : xTextWithoutUnitOutLength.Replace(xTextWithoutUnitOutUnitInFactor, "")).Trim(), out tempValue))
            {
                if (!string.IsNullOrWhiteSpace(xTextWithoutUnitOutUnitInFactor))
                {
                    tempValue *= Constants.ConversionFactors[xTextWithoutUnitOutUnitInFactor];
                }
            }
            else
            {
                // Unparsable text returns the -1E+16 marker, the same value RunFormula rewrites to
                // -INF in scripts.
                tempValue = -1E+16;
            }
            return tempValue;
        }

        /// <summary>
        /// Reads value, min and max from columns 0, 1 and 2 of the row selected by newOldType.
        /// </summary>
        public static void SetValueMinMaxOfContentForCalibration(this Content c, double[,] value, CalibrationMode newOldType, bool isNeg)
        {
            c.Value = (isNeg ? -1 : 1) * value[(int)newOldType, 0];
            // When negated, min and max swap as well as change sign, so Min stays below Max: min
            // 2, max 5 gives Min -5, Max -2.
            c.Min = isNeg ? -value[(int)newOldType, 2] : value[(int)newOldType, 1];
            c.Max = isNeg ? -value[(int)newOldType, 1] : value[(int)newOldType, 2];
        }

        /// <summary>
        /// Splits Value at 10^DigitNumber into a high part and a remainder and gives each a
        /// tolerance band.
        /// </summary>
        public static void SetValueMinMaxOfContentMin1Max1Min2Max2ForCalibration(this Content c, double tolerance1, double tolerance2)
        {
            // The cast truncates toward zero: Value 1234.5 with DigitNumber 2 gives 12, so Min1 is
            // 12 - tolerance1 and Max1 is 12 + tolerance1.
            c.Min1 = ((int)(c.Value / Math.Pow(10, c.DigitNumber))) - tolerance1;
            c.Max1 = ((int)(c.Value / Math.Pow(10, c.DigitNumber))) + tolerance1;

            // For the same example, 1234.5 % 100 is 34.5, so the band is 34.5 ± tolerance2;
            // negative values keep a negative remainder.
            c.Min2 = (c.Value % Math.Pow(10, c.DigitNumber)) - tolerance2;
            c.Max2 = (c.Value % Math.Pow(10, c.DigitNumber)) + tolerance2;
        }

        /// <summary>
        /// Returns the next sibling that is an element, skipping text, comment and other nodes;
        /// null input or no later element gives null.
        /// </summary>
        public static XElement NextElement(this XElement element)
        {
            XElement temp = null;
            if (element != null)
            {
                XNode nextNode = element.NextNode;
                while (nextNode != null && nextNode.NodeType != XmlNodeType.Element)
                {
                    nextNode = nextNode.NextNode;
                }
                if (nextNode != null)
                {
                    temp = nextNode as XElement;
                }
            }
            return temp;
        }

        /// <summary>
        /// Returns the next attribute of the same element, or null after the last attribute or for
        /// null input.
        /// </summary>
        public static XAttribute NextAttribute(this XAttribute attribute)
        {
            XAttribute temp = null;
            if (attribute != null)
            {
                XAttribute nextNode = attribute.NextAttribute;
                while (nextNode != null && nextNode.NodeType != XmlNodeType.Attribute)
                {
                    nextNode = nextNode.NextAttribute;
                }
                if (nextNode != null)
                {
                    temp = nextNode;
                }
            }
            return temp;
        }

        /// <summary>
        /// Returns the first child node that is an element, skipping leading text or comments; null
        /// when there is none or the input is null.
        /// </summary>
        public static XElement FirstElement(this XElement element)
        {
            XElement result = null;

            if (element != null)
            {
                XNode node = element.FirstNode;
                while (node != null && node.NodeType != XmlNodeType.Element)
                {
                    node = node.NextNode;
                }

                if (node != null)
                    result = node as XElement;
            }

            return result;
        }

        /// <summary>
        /// Gives the 1-based position of the element among its parent's children of the same name;
        /// a root element is 1.
        /// </summary>
        public static int GetIndex(this XElement element)
        {
            int i = 1;

            if (element.Parent == null) return i;

            // Counting stops at the element itself, so the first same-named sibling is 1, the next
            // 2, and so on.
            foreach (XElement xe in element.Parent.Elements(element.Name.LocalName))
            {
                if (xe == element) break;
                i++;
            }

            return i;
        }
        /// <summary>
        ///  XRio.SupplyCondition.CustDefScn/ObjGrpInService.PF.SystemStndPF=1
        /// </summary>

        public static string GetPath(this XElement xElement, string seperator = "/", bool removeXRio = false)
        {
            // Builds the path from the element up to the root, prepending each name, so the root
            // comes first.
            string path = "";
            string name = "";
            int index = 1;
            while (xElement != null)
            {
                index = xElement.GetIndex();
                if (index == 1)
                    name = xElement.Name.LocalName;
                else
                    name = string.Format("{0}[{1}]", xElement.Name.LocalName, index);
                // An index above 1 is added in brackets, so the second B under XRio/A gives
                // "XRio/A/B[2]".
                path = name + (path == "" ? "" : seperator) + path;

                xElement = xElement.Parent;
            }
            // Removes the first five characters, which are the root name and one separator when
            // the root is XRio with a one-character separator.
            if (removeXRio)
            {
                path = path.Remove(0, "XRio.".Length);
            }

            return path;
        }

        /// <summary>
        /// Evaluates the formulas of the traced blocks in one script and writes the answers back.
        /// Entries before paramCount must be ParameterBlocks; the rest are blocks whose enabled
        /// state may come from a formula. An empty list returns true without evaluating.
        /// </summary>
        public static bool RunFormula(_XRio xRio, List<Block> blocksToTrace, int paramCount, List<ErrorWarning> errorWarnings)
        {
            bool sucsses = true;
            List<Block> retParam = new List<Block>();
            if (blocksToTrace.Count > 0)
            {
                StringBuilder mainScript = new StringBuilder("");
                StringBuilder mainReturn = new StringBuilder("");
                string bufferStr;
                for (int iBlocksToTrace = 0; iBlocksToTrace < blocksToTrace.Count; iBlocksToTrace++)
                {
                    // For Mathemetic
                    bufferStr = "Dim xxx" + iBlocksToTrace.ToString() + "=(" + Utilities.GenerateScipt(blocksToTrace[iBlocksToTrace], retParam, iBlocksToTrace >= paramCount) + ")\r\n";
                    // Each block becomes a variable xxxN. Infinity symbols and the ±1E+16 markers
                    // are rewritten to INF so the script evaluator reads them as infinities.
                    mainScript.Append(bufferStr.Replace("∞", "INF")
                                               .Replace("-1E+16", "-INF")
                                               .Replace("1E+16", "INF"));
                    // After entries 0, 20, 40 and so on, " _" and a newline are added, a Visual
                    // Basic line continuation that splits the long return list over several lines.
                    mainReturn.Append("xxx" + iBlocksToTrace.ToString() + ((iBlocksToTrace % 20 == 0) ? " _\n" : "") + ",");

                    // Parameters are added to retParam only after their own script is generated,
                    // so each GenerateScipt call sees just the parameters placed before it.
                    if (iBlocksToTrace < paramCount)
                    {
                        retParam.Add(blocksToTrace[iBlocksToTrace]);
                    }
                }
                // Drops the trailing comma left by the last entry.
                mainReturn = mainReturn.Remove(mainReturn.Length - 1, 1);
                // The script returns every variable as a string in a list, in the same order as
                // blocksToTrace.
                mainScript.Append("\r\nreturn New List(of String)(New String() {" + mainReturn.ToString() + "})");
                // NaN and Infinity are rewritten over the whole assembled script, including the
                // generated formula text.
                mainScript = mainScript.Replace("NaN", "Double.NaN");
                mainScript = mainScript.Replace("Infinity", "INF");
                List<string> enumAnsAllList = new List<string>();
                List<ParameterBlock> enumAnsAllBlock = new List<ParameterBlock>();
                // sucsses is set by the evaluator here and can later be cleared by range failures,
                // so the return value covers both.
                List<String> answers = Utilities.Evaluate(xRio, mainScript.ToString(), out sucsses);
                if (sucsses)
                {

                    // answers is indexed in parallel with blocksToTrace. The evaluator has to
                    // return one answer per traced block, in order, or the indexing goes out of
                    // step.
                    for (int blockIndex = 0; blockIndex < blocksToTrace.Count; blockIndex++)
                    {
                        // Non-parameter blocks only take a boolean answer into Enabled, and only
                        // when their EnabledType is Formula.
                        if (blockIndex >= paramCount)
                        {
                            Block bTemp = blocksToTrace[blockIndex];
                            if (bTemp.EnabledType == EnabledTypes.Formula)
                            {
                                bool retBool = Utilities.ParseBool(answers[blockIndex], bTemp.Name, "RunFormula", bTemp.GetFullPath("/"), errorWarnings);
                                bTemp.Enabled = retBool;
                            }
                            continue;
                        }
                        else
                        {
                            ParameterBlock pTemp = blocksToTrace[blockIndex] as ParameterBlock;
                            string Answer = answers[blockIndex];
                            // Only parameters with an active formula are written; a temporarily
                            // disabled formula leaves its value untouched.
                            if (pTemp.Data.HasFormula && !pTemp.Data.TemporaryDisableFormula)
                            {
                                // The flag is read before the write and put back after it, so it
                                // ends as it started whatever the write does to it.
                                bool tempDisableFormula = pTemp.Data.TemporaryDisableFormula;
                                switch (pTemp.Data.Type)
                                {
                                    case RioDataTypes.String:
                                        {
                                            pTemp.Data.ValueContent.SText = Answer;
                                            break;
                                        }
                                    case RioDataTypes.Enumeration:
                                        {
                                            if (((_Enumeration)(pTemp.Data)).KeyExist(Answer))
                                            {
                                                ((_Enumeration)(pTemp.Data)).EnumKey = Answer;
                                            }
                                            else
                                            {
                                                // An answer that is neither a key nor correctable is
                                                // kept for a second pass that runs after all other
                                                // answers have been written.
                                                if (!Utilities.TryCorectEnumAnswer(pTemp, ref Answer))
                                                {
                                                    enumAnsAllList.Add(Answer);
                                                    enumAnsAllBlock.Add(pTemp);
                                                }
                                            }

                                            break;
                                        }
                                    case RioDataTypes.Boolean:
                                        {
                                            pTemp.Data.ValueBool = Utilities.ParseBool(Answer, pTemp.Name, "RunFormula", pTemp.GetFullPath("/"), errorWarnings);
                                            break;
                                        }
                                    case RioDataTypes.Integer:
                                    case RioDataTypes.Real:
                                        {
                                            bool Accept = true;
                                            // Values whose unit is "cy" are multiplied by the
                                            // global load frequency, so an answer of 3 becomes
                                            // three times that frequency.
                                            var answerTemp = (((pTemp.Data.ValueContent.Unit.ToLower() == "cy") ?
                                                                        Constants.GlobalFrequencyForLoadXRio :
                                                                        1) *
                                                                        Utilities.ParseDouble(Answer, pTemp.Name, "RunFormula", pTemp.GetFullPath("/"), errorWarnings));
                                            // NaN skips the range check and is accepted as it is.
                                            if (!double.IsNaN(answerTemp))
                                                Accept = Mathematics.IsInRange(answerTemp, pTemp.Data.ValueContent.Min, pTemp.Data.ValueContent.Max, 3);

                                            if (Accept)
                                            {
                                                pTemp.Data.ValueContent.Value = answerTemp;
                                            }
                                            else
                                            {
                                                // An out-of-range answer leaves the old value, adds
                                                // a warning and marks the run unsuccessful, but the
                                                // loop goes on with the other blocks.
                                                errorWarnings.Add(new ErrorWarning("The value change of another parameter would have violated the value limits.", "RunFormula", pTemp.Name, pTemp.GetFullNamePath(seperator: "/"), ErrorWarningTypes.Warning));
                                                sucsses = false;
                                            }

                                            break;
                                        }
                                }
                                pTemp.Data.TemporaryDisableFormula = tempDisableFormula;
                            }
                        }
                    }
                    // Second pass over deferred enumeration answers; only now does an unresolved
                    // answer produce a "not declared" warning.
                    for (int iEnumAns = 0; iEnumAns < enumAnsAllList.Count; iEnumAns++)
                    {
                        ParameterBlock pTemp = enumAnsAllBlock[iEnumAns];
                        string Answer = enumAnsAllList[iEnumAns];
                        bool tempDisableFormula = pTemp.Data.TemporaryDisableFormula;

                        if (((_Enumeration)(pTemp.Data)).KeyExist(Answer))
                        {
                            ((_Enumeration)(pTemp.Data)).EnumKey = Answer;
                        }
                        else
                        {
                            if (!Utilities.TryCorectEnumAnswer(pTemp, ref Answer))
                            {
                                errorWarnings.Add(new ErrorWarning(Answer + " is not declared.", "RunFormula", pTemp.Name, pTemp.GetFullNamePath(seperator: "/"), ErrorWarningTypes.Warning));
                            }
                        }
                        pTemp.Data.TemporaryDisableFormula = tempDisableFormula;
                    }
                }
                else
                {
                    // When evaluation fails no answer is written back and an error entry is added.
                    errorWarnings.Add(new ErrorWarning("Formula execution faild.", "Formula", "", "", ErrorWarningTypes.Error));
                }

            }
            return sucsses;
        }

        /// <summary>
        /// Searches only the direct children of the element, not deeper descendants, and returns
        /// the first child that meets the condition, or null.
        /// </summary>
        public static XElement FindElement(this XElement element, Func<XElement, bool> condition)
        {
            if (element != null)
            {
                foreach (XElement childElements in element.Elements())
                {
                    if (condition(childElements))
                    {
                        return childElements;
                    }
                }
            }
            return null;
        }
    }
}
