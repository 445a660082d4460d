/*
 * Holds tracking data for impedance tests by adding R and X contents in impedance format and a
 * test current, Itest, to TrackingData. Its XML element holds the nested base TrackingData element
 * alongside the three contents, and LoadXml routes that nested element back to the base loader.
 * Clearing, error collection and disposal handle the three own contents first and then defer to
 * the base. The base's ErrorWarnings list also receives unknown or malformed elements found here.
 */
using System.Collections.Generic;

using System.Xml.Linq;

using QuareLia;

using QuareLia.Arithmetic;

using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class Z_TrackingData : TrackingData
    {
        #region Constructor/Destructor

        private Z_TrackingData()
            : base()
        { }

        public Z_TrackingData(XRioDataContainer xRioData, GlobalSetting globalSetting, HardwareConfiguration hardwareData)
            : base(xRioData, globalSetting, hardwareData)
        {
            // R and X carry Tags and pass the false flag that the Diff contents use, while Itest,
            // like the base time contents, has no Tag and passes true.
            R = new Content(this.GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na") { Tag = "R" };
            X = new Content(this.GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, false, "na", "na") { Tag = "X" };
            Itest = new Content(this.GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na");
        }

        public Z_TrackingData(Z_TrackingData other)
            : base(other)
        {
            // The three contents are unset after base(other), so these Dispose calls do nothing;
            // each property then takes its own Clone.
            R?.Dispose();
            R = other.R.Clone();
            X?.Dispose();
            X = other.X.Clone();
            Itest?.Dispose();
            Itest = other.Itest.Clone();
        }

        ~Z_TrackingData()
        { }
        #endregion

        #region Properties

        public Content R { get; set; }

        public Content X { get; set; }

        public Content Itest { get; set; }

        #endregion

        public override object Clone()
        {
            // Returns a Z_TrackingData, so callers holding a TrackingData reference still get the
            // full impedance state.
            return new Z_TrackingData(this);
        }
        
        #region File/XML Methods

        public override XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get("Z_TrackingData"));
            // The base fields go first as a nested TrackingData element; forReport is not passed
            // on, and every part is written with false.
            element.Add(base.GetXml(false));
            element.Add(new XElement(XName.Get("R"), R.GetXml(false)));
            element.Add(new XElement(XName.Get("X"), X.GetXml(false)));
            element.Add(new XElement(XName.Get("Itest"), Itest.GetXml(false)));
            return element;
        }

        public override void LoadXml(XElement xElement)
        {
            string tagName = "Z_TrackingData";
            try
            {
                if (xElement.Name == tagName)
                {
                    // Each recognised child overwrites its value, so a duplicate keeps the last
                    // one; a non-element child throws on the cast and ends loading through the
                    // catch, keeping the values read so far.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "TrackingData":
                                base.LoadXml(element);
                                break;

                            case "R":
                                // R, X and Itest each wrap the Content XML one level down, so the
                                // first child node is what Content.LoadXml reads.
                                R.LoadXml(element.FirstNode as XElement);
                                break;

                            case "X":
                                X.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Itest":
                                Itest.LoadXml(element.FirstNode as XElement);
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
                // Also reached for a null xElement, whose Name access throws; the name and path
                // are then empty strings.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", tagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }
        #endregion

        #region IErrorWarningProvider
        public override void ClearErrors()
        {
            // These calls need all three contents to be set; the base then clears its own contents
            // and the shared list.
            R.ClearErrors();
            X.ClearErrors();
            Itest.ClearErrors();
            base.ClearErrors();
        }

        public override List<ErrorWarning> GetErrors()
        {
            // Results come in a fixed order: this object's ErrorWarnings, then R, X and Itest,
            // then the base's result.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(R.GetErrors());
            errors.AddRange(X.GetErrors());
            errors.AddRange(Itest.GetErrors());
            errors.AddRange(base.GetErrors());

            return errors;
        }
        #endregion

        public override void Dispose()
        {
            try
            {
                // The own contents are disposed before the base; an exception, such as from a
                // content already null after an earlier Dispose, is swallowed and stops the
                // remaining steps.
                R.Dispose();
                R = null;
                X.Dispose();
                X = null;
                Itest.Dispose();
                Itest = null;
                base.Dispose();
            }
            catch { }
        }
    }
}
