/*
 * Groups the test object's general data items: one nested section, Device_Settings, and one flag,
 * Other_RIO_Functions. Its parent wraps GetXml output in a <Test_Object___General_Data> element
 * and passes that wrapper's first child to LoadXml. LoadXml reads the children by name and logs
 * problems as warnings. Warning collection, clearing and disposal reach Device_Settings as well.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    public class Test_Object___General_DataClass : IDisposable
    {
        /// <summary>
        /// Device_Settings exists from construction on; the flag starts false.
        /// </summary>
        public Test_Object___General_DataClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Device_Settings = new Device_SettingsClass();
        }
        /// <summary>
        /// Device_Settings is cloned and the flag copied, so the copy is independent of other.
        /// </summary>
        public Test_Object___General_DataClass(Test_Object___General_DataClass other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            this.Device_Settings = other.Device_Settings.Clone();
            this.Other_RIO_Functions = other.Other_RIO_Functions;
        }
        ~Test_Object___General_DataClass()
        {
        }
        public string TagName { get { return "Test_Object___General_DataClass"; } }


        // Data
        public List<ErrorWarning> ErrorWarnings { get; set; }
        // Data
        public Device_SettingsClass Device_Settings { get; set; }
        // Data
        public bool Other_RIO_Functions { get; set; }

        /// <summary>
        /// True if the flag is set or anything in Device_Settings is selected.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Device_Settings._checked || Other_RIO_Functions;
            }
        }
        public Test_Object___General_DataClass Clone()
        {
            return new Test_Object___General_DataClass(this);
        }
        /// <summary>
        /// Device_Settings' own element goes inside a &lt;Device_Settings&gt; wrapper, and
        /// forReport is passed down to it; the flag is written as "true" or "false".
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get("Device_Settings"), Device_Settings.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Other_RIO_Functions"), Other_RIO_Functions));

            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // Null or misnamed input leaves everything unchanged and adds one warning.
                if (xElement?.Name == TagName)
                {
                    // Children are matched by name in any order; a missing one keeps its current
                    // value.
                    XElement xNode = (XElement)xElement.FirstNode;

                    while (xNode != null)
                    {
                        switch (xNode.Name.LocalName)
                        {
                            case "Device_Settings":
                                // The wrapper's first child is passed on; if the wrapper is empty,
                                // null is passed and Device_Settings deals with it.
                                Device_Settings.LoadXml(xNode.FirstNode as XElement);
                                break;
                            case "Other_RIO_Functions":
                                // Accepts "true" or "false" in any case; other text throws to the
                                // catch.
                                Other_RIO_Functions = bool.Parse(xNode.Value);
                                break;
                            default:
                                // An unknown child is recorded with its path and skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                                  xElement == null ? "" : Utilities.GetPath(xNode, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }

                        xNode = (XElement)xNode.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                      xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception ends the walk with one warning; anything already loaded stays.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, 
                                  xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
            }
        }
        /// <summary>
        /// Clears this list and Device_Settings' list; LoadXml only appends, so call this before
        /// reloading.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();

            Device_Settings.ClearErrors();
        }
        /// <summary>
        /// Builds a new list: own warnings first, then Device_Settings'.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> list = new List<ErrorWarning>(ErrorWarnings);

            list.AddRange(Device_Settings.GetErrors());
            return list;
        }
        /// <summary>
        /// Sets Device_Settings to null, so _checked and GetXml throw afterwards; repeat calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (ErrorWarnings != null) { ErrorWarnings.Clear(); ErrorWarnings = null; }

                if (Device_Settings != null) { Device_Settings.Dispose(); Device_Settings = null; }
            }
            catch { }
        }

    }
}
