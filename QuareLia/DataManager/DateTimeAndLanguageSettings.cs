/*
 * Holds four date and time display switches, all true by default, and saves or restores them as a
 * DateTimeSettings XML element. GetXml and LoadXml use the same child element names, so the output
 * of one feeds the other. LoadXml reports problems by appending to ErrorWarnings instead of
 * throwing. Callers read those problems through GetErrors and reset them with ClearErrors.
 */
using System.Collections.Generic;
using System.Xml.Linq;


namespace QuareLia.DataManager {
    public class DateTimeAndLanguageSettings : Interfaces.IXmlProvider,Interfaces.IErrorWarningProvider,System.IDisposable,System.ICloneable {
        public DateTimeAndLanguageSettings() {
            ErrorWarnings=new List<ErrorWarning>(); IsPersianTime=true; ShowMonthName=true; ShowDayOfWeek=true; ShowMiliSeconds=true;
        }
        /// <summary>
        /// Copies the four switches and passes the source's warning list through Utilities.Clone,
        /// so the copy starts with the same pending warnings.
        /// </summary>
        public DateTimeAndLanguageSettings(DateTimeAndLanguageSettings other) {
            ErrorWarnings=Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            ShowMonthName=other.ShowMonthName; ShowDayOfWeek=other.ShowDayOfWeek; ShowMiliSeconds=other.ShowMiliSeconds; IsPersianTime=other.IsPersianTime;
        }
        ~DateTimeAndLanguageSettings() { }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool ShowMonthName { get; set; }
        public bool ShowDayOfWeek { get; set; }
        public bool ShowMiliSeconds { get; set; }
        public bool IsPersianTime { get; set; }
        public object Clone() {
            return new DateTimeAndLanguageSettings(this);
        }
        public void ClearErrors() {
            ErrorWarnings.Clear();
        }
        /// <summary>
        /// Returns a new list, so a caller that adds or removes entries does not change the stored
        /// warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors() {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        public XElement GetXml(bool forReport = false) {
            XElement root = new XElement(XName.Get("DateTimeSettings"));
            // The element is named IsPersian although the property is IsPersianTime, and LoadXml
            // matches that same name. Booleans are written as lowercase true or false, which
            // bool.Parse reads back.
            root.Add(new XElement(XName.Get("IsPersian"), IsPersianTime));
            root.Add(new XElement(XName.Get("ShowMonthName"), ShowMonthName));
            root.Add(new XElement(XName.Get("ShowDayOfWeek"), ShowDayOfWeek));
            root.Add(new XElement(XName.Get("ShowMiliSeconds"), ShowMiliSeconds));
            return root;
        }
        public void LoadXml(XElement xElement) {
            string in_file = "DateTimeSettings";
            try {
                // A null argument throws here and lands in the catch, which then records an empty
                // name and path.
                if (xElement.Name == in_file) {
                    // Each child is cast to XElement. A comment or text child makes the cast
                    // throw, which ends the loop with an Invalid element warning, while switches
                    // already read keep their new values. Missing children leave the current
                    // values unchanged.
                    for (XElement root = (XElement)xElement.FirstNode; root != null; root = (XElement)root.NextNode) {
                        switch (root.Name.LocalName) {
                            case "IsPersian":
                            IsPersianTime = bool.Parse(root.Value); break;
                            case "ShowMonthName":
                            ShowMonthName = bool.Parse(root.Value); break;
                            case "ShowDayOfWeek":
                            ShowDayOfWeek = bool.Parse(root.Value); break;
                            case "ShowMiliSeconds":
                            ShowMiliSeconds = bool.Parse(root.Value); break;
                            default:
                            ErrorWarnings.Add(new ErrorWarning("Unknown element", in_file, root.Name.LocalName, Utilities.GetPath(root, "/", false), ErrorWarningTypes.Warning)); break;
                        }
                    }
                } else ErrorWarnings.Add(new ErrorWarning("Invalid element", in_file, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            } catch { ErrorWarnings.Add(new ErrorWarning("Invalid element", in_file, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning)); }
        }
        /// <summary>
        /// Afterwards ErrorWarnings is null, so ClearErrors, GetErrors or a warning raised by
        /// LoadXml would throw NullReferenceException.
        /// </summary>
        public void Dispose() {
            try {
                ErrorWarnings?.Clear();ErrorWarnings=null;
            } catch {
            }
        }
    }
}
