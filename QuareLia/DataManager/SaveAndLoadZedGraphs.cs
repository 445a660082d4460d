/*
 * Stores the settings of one ZedGraph chart: name, title, visibility, Y range, scale and Y
 * optimisation flag, together with a list of SaveAndLoadCurves for the curves it shows. GetXml
 * writes everything except the title into a SaveAndLoadZedGraphs element, nesting each curve's own
 * XML under CurveList. LoadXml reads that back, rebuilding the curve list from scratch and padding
 * it when ZgcName names SignalViewDiagrams.ZgcDigitalAll. Load problems land in two places, this
 * object's warning list and each curve's, and GetErrors gathers both. The copy constructor gives
 * the copy its own list built from cloned curves.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class SaveAndLoadZedGraphs : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        #region ..::: Public Values Section :::..

        #region ** Errors and Warnings **
        public List<ErrorWarning> ErrorWarnings { get; set; }
        #endregion
        
        public String ZgcName { get; set; }
        public String ZgcTitle { get; set; }
        public bool Visibility { get; set; }

        public double Ymin { get; set; }
        public double Ymax { get; set; }
        public double Scale { get; set; }

        public List<SaveAndLoadCurves> CurveList { get; set; }

        public bool OptimizeY { get; set; }

        #endregion

        #region ..::: Private Values Section :::..

        #endregion

        #region ..::: IXmlProvider Implementation :::..

        /// <summary>
        /// Retrieves XML component
        /// </summary>
        /// <returns></returns>
        public XElement GetXml(bool forReport = false)
        {
            XElement myXML = new XElement(XName.Get("SaveAndLoadZedGraphs"));
            

            // ZgcTitle is not written, so after LoadXml it keeps whatever the object held before.
            // ZgcName is written ahead of CurveList, which matters because the CurveList case in
            // LoadXml checks ZgcName.
            myXML.Add(new XElement(XName.Get("ZgcName"), ZgcName));
            myXML.Add(new XElement(XName.Get("Visibility"), Visibility));
            myXML.Add(new XElement(XName.Get("Ymin"), Ymin));
            myXML.Add(new XElement(XName.Get("Ymax"), Ymax));
            myXML.Add(new XElement(XName.Get("Scale"), Scale));
            // Curves are written in list order and always with forReport false, whatever value was
            // passed in; LoadXml restores them in the same order.
            myXML.Add(new XElement(XName.Get("CurveList"), CurveList.Select(curve => curve.GetXml(false))));
            myXML.Add(new XElement(XName.Get("OptimizeY"), OptimizeY));
            return myXML;
        }
        /// <summary>
        /// Loads the data from xml
        /// </summary>
        /// <param name="xElement"></param>
        public void LoadXml(XElement xElement)
        {
            string className = "SaveAndLoadZedGraphs";
            try
            {
                if (xElement.Name == className)
                {
                    // Children are read in document order. A non-element node makes the cast
                    // throw, which stops the loop in the catch below with the earlier members
                    // already set.
                    for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
                    {
                        switch (child.Name.LocalName)
                        {
                            case "ZgcName":
                                ZgcName = child.Value;
                                break;
                            case "Visibility":
                                Visibility = Utilities.ParseBool(child, className, ErrorWarnings);
                                break;
                            case "Ymin":
                                Ymin = Utilities.ParseDouble(child, className, ErrorWarnings);
                                break;
                            case "Ymax":
                                Ymax = Utilities.ParseDouble(child, className, ErrorWarnings);
                                break;
                            case "Scale":
                                Scale = Utilities.ParseDouble(child, className, ErrorWarnings);
                                break;
                            case "CurveList":
                                // Existing curves are removed, not disposed, before the saved ones
                                // are read, so loading replaces the list rather than adding to it.
                                CurveList.Clear();
                                foreach (XElement child1 in child.Elements())
                                {
                                    // Each child starts as a new curve with default settings
                                    // before its XML is applied. A child with the wrong name still
                                    // yields a default curve, carrying an Invalid element warning
                                    // in that curve's own list.
                                    SaveAndLoadCurves scLine = new SaveAndLoadCurves();
                                    ((IXmlProvider)scLine).LoadXml(child1);
                                    CurveList.Add(scLine);
                                }
                                // This check sees ZgcName as loaded so far. With ZgcName ahead of
                                // CurveList, as GetXml writes it, the check sees the saved name;
                                // if CurveList came first, it would see the value the object held
                                // before loading.
                                if (ZgcName == Enum.GetName(typeof(SignalViewDiagrams), SignalViewDiagrams.ZgcDigitalAll))
                                {
                                    // The chart is padded with default curves in the binary colour
                                    // up to 100 entries. For example, 37 loaded curves get 63
                                    // more, while a list already at or above 100 is left as it is.
                                    while (CurveList.Count < 100)
                                    {
                                        CurveList.Add(new SaveAndLoadCurves() { color = Constants.BinaryColor });
                                    }
                                }
                                break;
                            case "OptimizeY":
                                OptimizeY = Utilities.ParseBool(child, className, ErrorWarnings);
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
            // Starts from a copy of this object's warnings and appends each curve's warnings, so
            // the caller sees load problems from both levels in one list.
            List<ErrorWarning> ew = new List<ErrorWarning>(ErrorWarnings);
            for (int cnt = 0; cnt < CurveList.Count; cnt++)
            {
                ew.AddRange(CurveList[cnt].GetErrors());
            }
            return ew;
        }
        public void ClearErrors()
        {
            // Only this object's list is emptied; curve warnings stay and still show up in the
            // next GetErrors.
            ErrorWarnings.Clear();
        }
        #endregion

        #region ..::: Constructors / Destructors :::..
        /// <summary>
        /// Default constructor
        /// </summary>
        public SaveAndLoadZedGraphs()
        {
            ErrorWarnings = new List<ErrorWarning>();
            ZgcName = "";
            ZgcTitle = "";
            Visibility = false;
            // The defaults are: hidden, a Y range from -110 to 110, scale 2, no curves and Y
            // optimisation off.
            Ymin = -110;
            Ymax = 110;
            Scale = 2;
            CurveList = new List<SaveAndLoadCurves>();
            OptimizeY = false;
        }
        /// <summary>
        /// Copy from another one
        /// </summary>
        /// <param name="other"></param>
        public SaveAndLoadZedGraphs(SaveAndLoadZedGraphs other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            ZgcName = other.ZgcName;
            ZgcTitle = other.ZgcTitle;
            Visibility = other.Visibility;
            Ymin = other.Ymin;
            Ymax = other.Ymax;
            Scale = other.Scale;
            if (CurveList != null)
            {
                CurveList.Clear();
            }
            else
            {
                CurveList = new List<SaveAndLoadCurves>();
            }
            // The copy's list is filled from Utilities.Clone of the source's curves, so adding or
            // removing curves on one object does not change the other's list.
            CurveList.AddRange(Utilities.Clone(other.CurveList));
            OptimizeY = other.OptimizeY;
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~SaveAndLoadZedGraphs()
        {
        }
        #endregion

        #region ..::: Public functions Section :::..

        #region ** Clone, Copy **
        public object Clone()
        {
            return new SaveAndLoadZedGraphs(this);
        }
        #endregion

        #region ** Dispose **
        public void Dispose()
        {
            try
            {
                // The warning list is emptied but left non-null, and the curve list is handed to
                // Utilities.DisposeClear; any exception in either step is swallowed.
                ErrorWarnings?.Clear();
                if (CurveList != null)
                {
                    Utilities.DisposeClear(CurveList);
                }
            }
            catch
            {
                // ignored
            }
        }
        #endregion
        #endregion
    }
}
