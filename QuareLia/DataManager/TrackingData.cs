/*
 * Holds the base state for one row of tracking data: a row index, an active flag and three Content
 * values, two in time format and one integer step count. It also keeps references to the shared
 * XRio data, global settings and hardware configuration. It serialises to a TrackingData element
 * with one child per field and loads the same shape back, recording unexpected input in
 * ErrorWarnings rather than throwing. Derived types wrap this element in their own and call these
 * virtual methods, so the element names and the ErrorWarnings list are shared with them.
 */
using System;
using System.Collections.Generic;

using System.Xml.Linq;

using QuareLia;

using QuareLia.Arithmetic;

using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class TrackingData : ICloneable, IXmlProvider, IErrorWarningProvider, IDisposable
    {
        #region Constructor/Destructor

        public TrackingData()
        {
            // Every other constructor chains here, so ErrorWarnings exists until Dispose; on this
            // path the Content properties stay null.
            ErrorWarnings = new List<ErrorWarning>();
        }

        public TrackingData(XRioDataContainer xRioData, GlobalSetting globalSetting, HardwareConfiguration hardwareData)
            : this()
        {
            XRioData = xRioData;
            GlobalSetting = globalSetting;
            HardwareData = hardwareData;

            RowIndex = 0;
            // All three contents use the GlobalSetting and XRioData assigned just above, so those
            // must be set before this point.
            Tnom = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
            TnomTemp = new Content(GlobalSetting, FormatTypes.Time, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
            // NumberOfStep differs from the two time contents: it has an integer format, a text
            // mode that allows empty, and 200 and 0 where the time contents pass DoubleMax and
            // DoubleMin.
            NumberOfStep = new Content(GlobalSetting, FormatTypes.NoUnit_Integer, XRioData, TypeOfTextNumbers.NumberWithEmptyandNowIsEmpty, 0, 200, 0, true, "na", "na");

            ActiveRow = false;
        }

        public TrackingData(TrackingData other)
            : this()
        {
            XRioData = other.XRioData;
            GlobalSetting = other.GlobalSetting;
            // The list created by this() is replaced with a clone of the source's warnings.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);

            RowIndex = other.RowIndex;
            // Tnom and its siblings are still unset here, so these Dispose calls do nothing; each
            // property then gets its own Clone instead of sharing the source's Content.
            Tnom?.Dispose();
            Tnom = other.Tnom.Clone();
            TnomTemp?.Dispose();
            TnomTemp = other.TnomTemp.Clone();
            NumberOfStep?.Dispose();
            NumberOfStep = other.NumberOfStep.Clone();
            ActiveRow = other.ActiveRow;
        }

        ~TrackingData()
        { }

        #endregion

        #region Properties

        public int RowIndex { get; set; }

        public Content Tnom { get; set; }

        public Content TnomTemp { get; set; }

        public Content NumberOfStep { get; set; }

        public bool ActiveRow { get; set; }

        public XRioDataContainer XRioData { get; set; }

        public GlobalSetting GlobalSetting { get; set; }

        public HardwareConfiguration HardwareData { get; set; }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Virtual so that derived types return their own type through their copy constructors;
        /// this version copies only the base fields.
        /// </summary>
        public virtual object Clone()
        {
            return new TrackingData(this);
        }
        #endregion

        #region File/XML Methods

        public virtual XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("TrackingData"));
            // Plain values are written as element text, while each content nests its own XML one
            // level below its named element, which LoadXml unwraps with FirstNode.
            element.Add(new XElement(XName.Get("RowIndex"), RowIndex));
            element.Add(new XElement(XName.Get("Tnom"), Tnom.GetXml(false)));
            element.Add(new XElement(XName.Get("TnomTemp"), TnomTemp.GetXml(false)));
            element.Add(new XElement(XName.Get("NumberOfStep"), NumberOfStep.GetXml(false)));
            element.Add(new XElement(XName.Get("ActiveRow"), ActiveRow));
            return element;
        }

        public virtual void LoadXml(XElement xElement)
        {
            string tagName = "TrackingData";
            try
            {
                if (xElement.Name == tagName)
                {
                    // Children are read in document order, and each recognised name overwrites its
                    // field, so a repeated element keeps the last value; a non-element child makes
                    // the cast throw and ends loading through the catch.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "RowIndex":
                                // The value is parsed as a double and truncated by the cast, so
                                // 2.7 loads as 2 and -2.7 as -2; ErrorWarnings is handed to the
                                // parser.
                                RowIndex = (int)Utilities.ParseDouble(element, element.Name.LocalName, ErrorWarnings);
                                break;

                            case "Tnom":
                                Tnom.LoadXml(element.FirstNode as XElement);
                                break;

                            case "TnomTemp":
                                TnomTemp.LoadXml(element.FirstNode as XElement);
                                break;

                            case "NumberOfStep":
                                NumberOfStep.LoadXml(element.FirstNode as XElement);
                                break;

                            case "ActiveRow":
                                ActiveRow = Utilities.ParseBool(element, element.Name.LocalName, ErrorWarnings);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", tagName, element.Name.LocalName, Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }//switch (element.Name.LocalName)
                    }// for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", tagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Also covers a null xElement, whose Name access throws; the name and path are
                // then empty strings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", tagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region IErrorWarningProvider
        public virtual void ClearErrors()
        {
            // Null-conditional so that it also works on an instance from the parameterless
            // constructor, whose contents are null.
            Tnom?.ClearErrors();
            TnomTemp?.ClearErrors();
            NumberOfStep?.ClearErrors();
            ErrorWarnings.Clear();
        }

        public virtual List<ErrorWarning> GetErrors()
        {
            // The list is copied first, so callers can change the result without touching
            // ErrorWarnings; the contents below are not null-checked and must exist.
            List<ErrorWarning> errors = new List<ErrorWarning>(this.ErrorWarnings);
            errors.AddRange(Tnom.GetErrors());
            errors.AddRange(TnomTemp.GetErrors());
            errors.AddRange(NumberOfStep.GetErrors());

            return errors;
        }
        #endregion

        public virtual void Dispose()
        {
            try
            {
                // Releases the three contents and drops the shared references. ErrorWarnings
                // becomes null, so the error methods must not be called afterwards. If a content
                // is already null, the exception is swallowed and the remaining fields are left as
                // they are.
                Tnom.Dispose();
                Tnom = null;
                TnomTemp.Dispose();
                TnomTemp = null;
                NumberOfStep.Dispose();
                NumberOfStep = null;
                XRioData = null;
                GlobalSetting = null;
                HardwareData = null;
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
