/*
 * The general-data branch of the report settings tree. It owns a Device_SettingsClass and adds one
 * flag of its own, Other_RIO_Functions. Serialization, loading, clearing errors, collecting errors
 * and disposal are all handled here and then passed on to Device_Settings. Device_Settings is
 * created in the constructor and is assumed to stay non-null until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.MeterReport
{
    public class Test_Object___General_DataClass : IDisposable
    {
        #region Constructors

        public Test_Object___General_DataClass()
        {
            ErrorWarnings = new List<ErrorWarning>();

            Device_Settings = new Device_SettingsClass();
        }

        /// <summary>
        /// Clones Device_Settings, so the two objects share no flag state, and copies the one flag
        /// of its own by value.
        /// </summary>
        public Test_Object___General_DataClass(Test_Object___General_DataClass other)
        {
            ErrorWarnings = Utilities.Clone( other.ErrorWarnings);

            Device_Settings = other.Device_Settings.Clone();
            Other_RIO_Functions = other.Other_RIO_Functions;
        }
        ~Test_Object___General_DataClass()
        {
        }
        #endregion

        #region Properties

        public string TagName
        {
            get
            {
                return "Test_Object___General_DataClass";
            }

        }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Device_SettingsClass Device_Settings { get; set; }
        public bool Other_RIO_Functions { get; set; }
        #endregion

        /// <summary>
        /// For example, if only Device_Settings.Nominal_Value is set, this returns true through the
        /// child, even though Other_RIO_Functions is false.
        /// </summary>
        public bool _checked
        {
            get
            {
                return (Device_Settings._checked || Other_RIO_Functions);
            }

        }

        public Test_Object___General_DataClass Clone()
        {
            return new Test_Object___General_DataClass(this);
        }

        /// <summary>
        /// Writes Device_Settings nested inside a &lt;Device_Settings&gt; wrapper, and writes
        /// Other_RIO_Functions as plain "true" or "false" text.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var retValue = new XElement(XName.Get(TagName));
            retValue.Add(new XElement(XName.Get("Device_Settings"), Device_Settings.GetXml(forReport)));
            retValue.Add(new XElement(XName.Get("Other_RIO_Functions"), Other_RIO_Functions));

            return retValue;


        }

        /// <summary>
        /// The root must be named &lt;Test_Object___General_DataClass&gt;. Unknown children each
        /// add a warning, and missing children leave their values unchanged.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (var xElementNode = (XElement)xElement.FirstNode;
                        xElementNode != null;
                        xElementNode = (XElement)xElementNode.NextNode)
                    {
                        switch (xElementNode.Name.LocalName)
                        {
                            case "Device_Settings":
                                // Device_Settings logs any problems with its subtree in its own
                                // list. They show up here only through GetErrors.
                                Device_Settings.LoadXml(xElementNode.FirstNode as XElement);
                                continue;
                            case "Other_RIO_Functions":
                                Other_RIO_Functions = bool.Parse(xElementNode.Value);
                                continue;
                        }

                        this.ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" :
                            Utilities.GetPath(xElementNode, "/", false), ErrorWarningTypes.Warning));

                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

                }

            }
            catch
            {
                // If parsing Other_RIO_Functions fails, loading stops and one warning is logged.
                // If Device_Settings came first in the XML, it has already been loaded.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
        }

        public void ClearErrors()
        {
            this.ErrorWarnings.Clear();
            Device_Settings.ClearErrors();
        }

        /// <summary>
        /// The result lists this object's own warnings first, followed by those collected from
        /// Device_Settings.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var retValue = new List<ErrorWarning>();
            retValue.AddRange(ErrorWarnings);
            retValue.AddRange(Device_Settings.GetErrors());
            return retValue;
        }

        /// <summary>
        /// After Device_Settings is disposed and set to null, _checked, GetXml and LoadXml can no
        /// longer be used on this object.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;
                this.Device_Settings?.Dispose();
                this.Device_Settings = null;
            }
            catch
            {

            }

        }

    }
}
