/*
 * Describes one curve plotted on a ZedGraph chart: its name, whether it and its line are shown,
 * line width, symbol, dash style, colour, symbol spacing and its list of x/y points. GetXml writes
 * these as child elements of a SaveAndLoadCurves element, with enums by name, the colour as a
 * signed ARGB integer and the points through Utilities.GetXml. LoadXml reads the same shape back
 * into the existing object. Load problems are recorded as warnings in ErrorWarnings rather than
 * thrown. AddPoint grows the point list between saves, and the copy constructor gives a copy its
 * own point list.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using QuareLia.Arithmetic;
using System.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class SaveAndLoadCurves : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region ..::: Public Values Section :::..

        #region ** Errors and Warnings **
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion
        public string CurveName { get; set; }
        public bool Visibility { get; set; }        
        public bool LineVisibility { get; set; }
        public double LineWidth { get; set; }
        public ZedGraph.SymbolType symbolType { get; set; }
        public System.Drawing.Drawing2D.DashStyle dashStyle { get; set; }
        public System.Drawing.Color color { get; set; }
        public int SpaceBetweenSymbol { get; set; }
        public ZedGraph.PointPairList Points { get; set; }

        #endregion

        #region ..::: Private Values Section :::..

        #endregion

        #region ..::: IXmlProvider Implementation :::..

        public XElement GetXml(bool forReport = false)
        {
            XElement myXML = new XElement(XName.Get("SaveAndLoadCurves"));
            myXML.Add(new XElement(XName.Get("CurveName"), CurveName));
            myXML.Add(new XElement(XName.Get("Visibility"), Visibility));
            myXML.Add(new XElement(XName.Get("LineVisibility"), LineVisibility));
            myXML.Add(new XElement(XName.Get("LineWidth"), LineWidth));
            myXML.Add(new XElement(XName.Get("symbolType"), symbolType));
            myXML.Add(new XElement(XName.Get("dashStyle"), dashStyle));
            // Color is stored via ToArgb; for example, fully opaque red (255, 255, 0, 0) becomes
            // -65536. A named or system colour, such as the default SystemColors.Control, is saved
            // as its current ARGB value, so after loading it is a plain colour without the name.
            myXML.Add(new XElement(XName.Get("color"), color.ToArgb()));
            myXML.Add(new XElement(XName.Get("SpaceBetweenSymbol"), SpaceBetweenSymbol));            
            // The points element is built by the shared helper under the name Points, which is the
            // name the Points case in LoadXml matches.
            myXML.Add(Utilities.GetXml(Points, "Points"));
            return myXML;
        }
        public void LoadXml(XElement xElement)
        {
            string className = "SaveAndLoadCurves";
            try
            {
                // A null root throws here, and a differently named one fails the test. Both end in
                // one Invalid element warning with no member changed.
                if (xElement.Name == className)
                {
                    // Children may come in any order, and a repeated scalar element overwrites
                    // what an earlier one set. A non-element node among them makes the cast throw
                    // and stops the loop through the catch.
                    for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "CurveName":
                                CurveName = child.Value;
                                break;
                            case "Visibility":
                                // Bools and doubles go through Utilities helpers that receive the
                                // class name and the warning list. The enum and colour cases below
                                // call framework parsers directly, which throw on bad text and end
                                // the load in the catch.
                                Visibility = Utilities.ParseBool(child, className, ErrorWarnings);
                                break;
                            case "LineVisibility":
                                LineVisibility = Utilities.ParseBool(child, className, ErrorWarnings);
                                break;
                            case "LineWidth":
                                LineWidth = Utilities.ParseDouble(child, className, ErrorWarnings);
                                break;
                            case "symbolType":
                                symbolType = (ZedGraph.SymbolType)Enum.Parse(typeof(ZedGraph.SymbolType), child.Value);
                                break;
                            case "dashStyle":
                                dashStyle = (System.Drawing.Drawing2D.DashStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.DashStyle), child.Value);
                                break;
                            case "color":
                                // int.Parse takes the signed value written by ToArgb; text with a
                                // decimal point or outside the int range throws.
                                color = System.Drawing.Color.FromArgb(int.Parse(child.Value));
                                break; 
                            case "SpaceBetweenSymbol":
                                // The value is parsed as a double and truncated toward zero by the
                                // cast, so 7.9 gives 7 and -2.5 gives -2.
                                SpaceBetweenSymbol = (int)Utilities.ParseDouble(child, className, ErrorWarnings);
                                break;                
                            case "Points":
                                // The parsed points go into the current Points instance; no new
                                // list is assigned here.
                                Utilities.LoadXml(Points, child, "Points");                                
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", className, child.Name.LocalName, Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }

                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", className, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", className, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers can change it freely without touching the stored
            // warnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        #endregion

        #region ..::: Constructors / Destructors :::..



        /// <summary>
        /// Default constructor
        /// </summary>
        public SaveAndLoadCurves()
        {
            ErrorWarnings = new List<ErrorWarning>();
            CurveName = "";
            Visibility = true;
            LineVisibility = true;
            LineWidth = 1;
            symbolType = ZedGraph.SymbolType.None;
            dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // The defaults are: shown, a solid line of width 1, no symbols, the Control system
            // colour, spacing 20 and no points.
            color = System.Drawing.SystemColors.Control;
            SpaceBetweenSymbol = 20;
            Points = new ZedGraph.PointPairList();            
        }
        /// <summary>
        /// Copy from another one
        /// </summary>
        /// <param name="other"></param>
        public SaveAndLoadCurves(SaveAndLoadCurves other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            CurveName = other.CurveName;
            Visibility = other.Visibility;
            LineVisibility = other.LineVisibility;
            LineWidth = other.LineWidth;
            symbolType = other.symbolType;
            dashStyle = other.dashStyle;
            color = other.color;
            SpaceBetweenSymbol = other.SpaceBetweenSymbol;
            // PointPairList.Clone gives the copy its own list, so AddPoint on either object leaves
            // the other's points alone. The other members are strings or value types and are
            // copied directly.
            Points = other.Points.Clone();            
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~SaveAndLoadCurves()
        {
        }
        #endregion

        #region ..::: Public functions Section :::..

        #region ** Clone, Copy **
        public object Clone()
        {
            return new SaveAndLoadCurves(this);
        }
        public void AddPoint(double x, double y)
        {
            // Points are appended in call order, with no sorting or duplicate check, and are saved
            // with the rest on the next GetXml.
            Points.Add(new ZedGraph.PointPair(x,y));
        }

        public void Dispose()
        {
            try
            {
                // Only the warning list is released and Points is kept. Because ErrorWarnings is
                // null afterwards, GetErrors, or a load that needs to add a warning, would throw.
                ErrorWarnings?.Clear(); ErrorWarnings = null;
            }
            catch
            {
                // ignored
            }
        }
        #endregion

        #endregion

        #region ..::: Private functions Section :::..
        #endregion
    }
}
