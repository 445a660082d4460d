/*
 * Holds tracking data for differential tests by adding two differential-current contents, Idiff
 * and Ibias, to TrackingData. In its XML form the base element sits inside a Diff_TrackingData
 * element, and LoadXml hands that nested element back to the base loader, so GetXml and LoadXml
 * must use the same child names. Clearing, error collection and disposal each handle the two own
 * contents and then defer to the base. The base owns the ErrorWarnings list that receives unknown
 * or malformed elements found here.
 */
using System.Collections.Generic;

using System.Xml.Linq;

using QuareLia;

using QuareLia.Arithmetic;

using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class Diff_TrackingData : TrackingData
    {
        #region Constructor/Destructor

        /// <summary>
        /// This path creates only the base's ErrorWarnings list; Idiff, Ibias and the base contents
        /// stay null.
        /// </summary>
        private Diff_TrackingData()
            : base()
        { }

        public Diff_TrackingData(XRioDataContainer xRioData, GlobalSetting globalSetting, HardwareConfiguration hardwareData)
            : base(xRioData, globalSetting, hardwareData)
        {
            // Both contents use the GlobalSetting and XRioData that the base constructor assigns
            // before this body runs.
            Idiff = new Content(this.GlobalSetting, FormatTypes.Current_Differential, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na") { Tag = "Idiff" };
            Ibias = new Content(this.GlobalSetting, FormatTypes.Current_Differential, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na") { Tag = "Ibias" };
        }

        public Diff_TrackingData(Diff_TrackingData other)
            : base(other)
        {
            // Idiff and Ibias are still unassigned after base(other), so these null-conditional
            // Dispose calls do nothing; each property then gets its own Clone instead of sharing
            // the source's Content.
            Idiff?.Dispose();
            Idiff = other.Idiff.Clone();
            Ibias?.Dispose();
            Ibias = other.Ibias.Clone();
        }

        ~Diff_TrackingData()
        { }
        #endregion

        #region Properties

        public Content Idiff { get; set; }

        public Content Ibias { get; set; }

        #endregion

        public override object Clone()
        {
            // Goes through the copy constructor, so the clone has the base fields plus its own
            // copies of Idiff and Ibias.
            return new Diff_TrackingData(this);
        }

        #region File/XML Methods

        public override XElement GetXml(bool forReport = false)
        {
            // The forReport flag is not passed on; every part is written with false.
            XElement element = new XElement(XName.Get("Diff_TrackingData"));
            // The base XML becomes a child named TrackingData, and LoadXml relies on that name to
            // route it back to base.LoadXml.
            element.Add(base.GetXml(false));
            element.Add(new XElement(XName.Get("Idiff"), Idiff.GetXml(false)));
            element.Add(new XElement(XName.Get("Ibias"), Ibias.GetXml(false)));
            return element;
        }

        public override void LoadXml(XElement xElement)
        {
            string tagName = "Diff_TrackingData";
            try
            {
                if (xElement.Name == tagName)
                {
                    // The cast assumes every child node is an element; a text or comment child
                    // makes it throw, the catch records one Invalid element warning, and fields
                    // loaded before that point keep their new values.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "TrackingData":
                                base.LoadXml(element);
                                break;

                            case "Idiff":
                                // Idiff and Ibias each wrap the Content XML one level down, so the
                                // first child node is what Content.LoadXml reads.
                                Idiff.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Ibias":
                                Ibias.LoadXml(element.FirstNode as XElement);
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
                // Also reached when xElement is null, because the Name comparison throws; the
                // ternaries then supply empty strings for the name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", tagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }
        #endregion


        #region IErrorWarningProvider
        public override void ClearErrors()
        {
            // The own contents are cleared before the base clears its contents and the shared
            // ErrorWarnings list; these calls are not null-conditional, so Idiff and Ibias must be
            // set.
            Idiff.ClearErrors();
            Ibias.ClearErrors();
            base.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // Results come in a fixed order: this object's ErrorWarnings, then Idiff, then Ibias,
            // then whatever the base returns.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Idiff.GetErrors());
            errors.AddRange(Ibias.GetErrors());
            errors.AddRange(base.GetErrors());

            return errors;
        }
        #endregion


        public override void Dispose()
        {
            try
            {
                // The own contents are disposed before the base; any exception, for example from a
                // content that is already null, is swallowed and ends the sequence at that point.
                Idiff.Dispose();
                Idiff = null;
                Ibias.Dispose();
                Ibias = null;
                base.Dispose();
            }
            catch { }
        }
    }
}
