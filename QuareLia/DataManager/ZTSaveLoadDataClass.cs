/*
 * Holds the display settings of a ZT view: a zoom mode, four show flags and four colors. GetXml
 * writes them as children of a ZTSaveLoadDataClass element, and LoadXml reads them back by child
 * name, so order does not matter and missing children keep their current values. Loading problems
 * are gathered in ErrorWarnings instead of being thrown. The constructor sets the defaults, the
 * copy constructor and Clone copy every setting, and Dispose drops the warning list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary> Daten die im program gespeicher werden sollen </summary>
    public class ZTSaveLoadDataClass : IDisposable
    {
        /// <summary>
        /// Each setting becomes one child element. Colors are stored as signed ARGB integers, so
        /// Color.White is stored as -1, and bools are written as lowercase true or false.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            const string elementName = "ZTSaveLoadDataClass";
            var ret = new XElement(XName.Get(elementName));

            ret.Add(new XElement(XName.Get(nameof(ZTZoomMode)), ZTZoomMode));
            ret.Add(new XElement(XName.Get(nameof(ZTShow_Curve_Tolerance)), ZTShow_Curve_Tolerance));
            ret.Add(new XElement(XName.Get(nameof(ZTShow_Result_Reaches)), ZTShow_Result_Reaches));
            ret.Add(new XElement(XName.Get(nameof(ZTShow_Result_Shots)), ZTShow_Result_Shots));
            ret.Add(new XElement(XName.Get(nameof(ZTShow_Grid_CartesianGrid)), ZTShow_Grid_CartesianGrid));

            ret.Add(new XElement(XName.Get(nameof(ZTColor_BackGround)), ZTColor_BackGround.ToArgb()));
            ret.Add(new XElement(XName.Get(nameof(ZTColor_Grid)), ZTColor_Grid.ToArgb()));
            ret.Add(new XElement(XName.Get(nameof(ZTColor_Tolerance)), ZTColor_Tolerance.ToArgb()));
            ret.Add(new XElement(XName.Get(nameof(ZTColor_Characteristic)), ZTColor_Characteristic.ToArgb()));

            return ret;
        }

        /// <summary>
        /// Recognised children overwrite one property each, and unknown ones add a warning. Any
        /// exception, such as null input, a non-element child or a color that int.Parse rejects, is
        /// caught as one "Invalid element" warning and stops further reading. ErrorWarnings must
        /// not be null here, which it is after Dispose.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            const string elementName = "ZTSaveLoadDataClass";
            try
            {
                // Matches only this exact name without a namespace; no second spelling is accepted
                // here.
                if (xElement.Name == elementName)
                {
                    for (var subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                    {
                        switch (subElement.Name.LocalName)
                        {
                            case "ZTZoomMode":
                                ZTZoomMode = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "ZTShow_Curve_Tolerance":
                                ZTShow_Curve_Tolerance = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "ZTShow_Result_Reaches":
                                ZTShow_Result_Reaches = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "ZTShow_Result_Shots":
                                ZTShow_Result_Shots = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "ZTShow_Grid_CartesianGrid":
                                ZTShow_Grid_CartesianGrid = subElement.ParseBool(elementName, ErrorWarnings);
                                break;

                            case "ZTColor_BackGround":
                                // A loaded color has the saved ARGB value but no name, so it is
                                // not equal to Color.White even when the value is the same.
                                ZTColor_BackGround = Color.FromArgb(int.Parse(subElement.Value));
                                break;

                            case "ZTColor_Grid":
                                ZTColor_Grid = Color.FromArgb(int.Parse(subElement.Value));
                                break;

                            case "ZTColor_Tolerance":
                                ZTColor_Tolerance = Color.FromArgb(int.Parse(subElement.Value));
                                break;

                            case "ZTColor_Characteristic":
                                ZTColor_Characteristic = Color.FromArgb(int.Parse(subElement.Value));
                                break;

                            default:
                                // Unknown names are reported with their path and skipped, and
                                // reading continues with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, subElement.Name.LocalName, subElement.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement?.Name.LocalName ?? "", xElement?.GetPath() ?? "", ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement?.Name.LocalName ?? "", xElement?.GetPath() ?? "", ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Zoom mode starts off and all four show flags start on; the background is white, and the
        /// other colors come from shared Constants.
        /// </summary>
        public ZTSaveLoadDataClass()
        {
            ErrorWarnings = new List<ErrorWarning>();

            ZTZoomMode = false;
            ZTShow_Curve_Tolerance = true;
            ZTShow_Result_Reaches = true;
            ZTShow_Result_Shots = true;
            ZTShow_Grid_CartesianGrid = true;

            ZTColor_BackGround = Color.White;
            ZTColor_Grid = Constants.GridColor;
            ZTColor_Tolerance = Constants.ToleranceColor;
            ZTColor_Characteristic = Constants.ZTCharacteristicColor;
        }

        /// <summary>
        /// Copies every setting and passes the warnings through Utilities.Clone. other must not be
        /// null.
        /// </summary>
        public ZTSaveLoadDataClass(ZTSaveLoadDataClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            ZTZoomMode = other.ZTZoomMode;
            ZTShow_Curve_Tolerance = other.ZTShow_Curve_Tolerance;
            ZTShow_Result_Reaches = other.ZTShow_Result_Reaches;
            ZTShow_Result_Shots = other.ZTShow_Result_Shots;
            ZTShow_Grid_CartesianGrid = other.ZTShow_Grid_CartesianGrid;

            ZTColor_BackGround = other.ZTColor_BackGround;
            ZTColor_Grid = other.ZTColor_Grid;
            ZTColor_Tolerance = other.ZTColor_Tolerance;
            ZTColor_Characteristic = other.ZTColor_Characteristic;
        }

        ~ZTSaveLoadDataClass()
        {
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public bool ZTZoomMode { get; set; }

        public bool ZTShow_Curve_Tolerance { get; set; }

        public bool ZTShow_Result_Reaches { get; set; }

        public bool ZTShow_Result_Shots { get; set; }

        public bool ZTShow_Grid_CartesianGrid { get; set; }

        // Background Farbe
        public Color ZTColor_BackGround { get; set; }

        public Color ZTColor_Grid { get; set; }

        public Color ZTColor_Tolerance { get; set; }

        public Color ZTColor_Characteristic { get; set; }

        /// <summary>
        /// Returns the concrete type, since this class does not implement ICloneable.
        /// </summary>
        public ZTSaveLoadDataClass Clone()
        {
            return new ZTSaveLoadDataClass(this);
        }

        /// <summary>
        /// Clears and then nulls ErrorWarnings, so a disposed object must not be loaded again.
        /// Calling Dispose twice is harmless, because the null-conditional Clear skips a list that
        /// is already null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }
    }
}
