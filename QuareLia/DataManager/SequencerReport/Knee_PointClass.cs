/*
 * Holds two checkbox states for the knee point options and converts them to and from a flat XML
 * element with one child per box. GetXml writes both values every time. LoadXml reads back only
 * the children it recognises and adds a warning to ErrorWarnings for anything it cannot use.
 * _checked folds both boxes into one flag and can set both at once.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
    /// <summary>
    ///  Global Knee Point Path:
    ///    Extra_Test_Result/Knee_Point
    ///                Final_Knee_point
    ///                Table_of_value
    /// </summary>
    public class Knee_PointClass : IDisposable
    {
        public string TagName { get { return "Knee_PointClass"; } }
        /// <summary>
        /// Loads the state of the checkboxes for this setting
        /// </summary>
        public bool Final_Knee_point { get; set; }
        /// <summary>
        /// Loads the state of the checkboxes for this setting
        /// </summary>
        public bool Table_of_value { get; set; }

        /// <summary>
        /// Collects warnings from LoadXml. Only ClearErrors empties it, and it is null after
        /// Dispose.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings {get;set;}

        /// <summary>
        ///  This is for checking if one or more has been selected for writing the data to XML.
        ///  XML write is skipped if this is false because it wouldn't contain anything.
        /// </summary>
        public bool _checked
        {
            get
            {
                // For example, Final_Knee_point true and Table_of_value false gives true. Only
                // both false gives false.
                return Final_Knee_point || Table_of_value;
            }
            internal set
            {
                Final_Knee_point = Table_of_value = value;
            }
        }

        public Knee_PointClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        public Knee_PointClass(Knee_PointClass other)
        {
            // Copies both flags and the warning list. other must not be null.
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.Final_Knee_point = other.Final_Knee_point;
            this.Table_of_value = other.Table_of_value;
        }
        ~Knee_PointClass()
        {
        }
        public Knee_PointClass Clone()
        {
            return new Knee_PointClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));
            // XElement writes a bool as lowercase text, giving
            // <Final_Knee_point>true</Final_Knee_point>. bool.Parse in LoadXml accepts this
            // because it ignores case.
            xElement.Add(new XElement(XName.Get("Final_Knee_point"), this.Final_Knee_point));
            xElement.Add(new XElement(XName.Get("Table_of_value"), this.Table_of_value));
            
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null element, or one with any other name, is not read at all. It only adds an
                // Invalid element warning and leaves both flags as they were.
                if (xElement?.Name == XName.Get(this.TagName))
                {
                    // A non-element child makes this cast throw. The catch then records one
                    // warning, and the children after it are skipped.
                    for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                    {
                        switch (item.Name.LocalName)
                        {
                            case "Final_Knee_point":
                                // Text other than true or false makes bool.Parse throw, and the
                                // catch turns this into an Invalid element warning. A missing
                                // child keeps the flag's current value.
                                this.Final_Knee_point = bool.Parse(item.Value);
                                break;
                            case "Table_of_value":
                                this.Table_of_value = bool.Parse(item.Value);
                                break;
                            default:
                                // For example,
                                // <Knee_PointClass><Final_Knee_point>true</Final_Knee_point><Other/></Knee_PointClass>
                                // sets Final_Knee_point and records one Unknown element warning
                                // pointing at Other.
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(item, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so a caller can append to it, as
            // Extra_Test_ResultClass.GetErrors does, without changing the stored warnings.
            return new List<ErrorWarning>(this.ErrorWarnings);
        }
        public void Dispose()
        {
            try
            {
                // After this the list is null, so ClearErrors and GetErrors must not be called.
                // The ?. lets Dispose run twice.
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
            }
            catch
            {
            }
        }

    }
}
