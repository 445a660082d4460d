/*
 * Holds one labeled folder setting with its display color, file extension filter and
 * remember-last-location flag, along with the default path and flag given at construction. The
 * Path getter falls back to the default whenever the stored folder is blank or doesn't exist and
 * stores that fallback, so reading Path can change it. GetXml writes the current values, and
 * LoadXml reads them back through the same property setters, recording problems in ErrorWarnings
 * instead of throwing. Clone goes through the copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using QuareLia;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public class TargetDirectoryData : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        /// <summary>
        /// Backing field for Path; CreateDirectoryIfNotExist, RestoreDefaults and the copy
        /// constructor use it directly, bypassing the getter's fallback.
        /// </summary>
        private string path;

        public TargetDirectoryData(string lable, string extentionsFilter, string path, bool rememberLastLocation, Color color)
        {
            ErrorWarnings = new List<ErrorWarning>();
            Label = lable;
            // The default folders are written with '\\'; they follow this system's separator.
            DefaultPath = Path = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
            DefaultRemmeberLastLocation = RememberLastLocation = rememberLastLocation;
            ExtentionsFilter = extentionsFilter;
            Color = color;
        }

        /// <summary>
        /// The copy constructor copies Path and RememberLastLocation along with the defaults.
        /// </summary>
        public TargetDirectoryData(TargetDirectoryData other)
        {
            this.ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Label = other.Label;
            // Copies the raw field, so no existence check or fallback runs during cloning.
            path = other.path;
            RememberLastLocation = other.RememberLastLocation;
            DefaultPath = other.DefaultPath;
            DefaultRemmeberLastLocation = other.DefaultRemmeberLastLocation;
            ExtentionsFilter = other.ExtentionsFilter;
            Color = other.Color;
        }

        ~TargetDirectoryData()
        {
        }

        public Color Color
        { get; set; }

        public string Label
        {
            get;
            set;
        }

        public string ExtentionsFilter
        {
            get;
            set;
        }

        public string Path
        {
            get
            {
                // For example, if a stored folder has been deleted, this getter returns
                // DefaultPath and keeps it, so the earlier value is lost even if the folder is
                // created again.
                if (Directory.Exists(path) == false || string.IsNullOrWhiteSpace(path))
                {
                    path = DefaultPath;
                }

                return path;
            }

            set
            {
                // A blank value falls back to the default at once; a nonexistent folder is
                // accepted here and replaced only on the next read.
                path = value;
                if (string.IsNullOrWhiteSpace(value))
                {
                    path = DefaultPath;
                }
            }
        }

        private string DefaultPath
        {
            get;
            set;
        }

        private bool DefaultRemmeberLastLocation
        {
            get;
            set;
        }

        public bool RememberLastLocation
        {
            get;
            set;
        }

        public List<ErrorWarning> ErrorWarnings
        {
            get;
            set;
        }

        public object Clone()
        {
            return new TargetDirectoryData(this);
        }

        public void RestoreDefaults()
        {
            path = DefaultPath;
            RememberLastLocation = DefaultRemmeberLastLocation;
        }

        public void CreateDirectoryIfNotExist()
        {
            // Creates the stored folder, which may be one that the Path getter would replace with
            // the default.
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Path is read through its getter, so a missing folder is saved as the default path; Color
        /// and the default values aren't written.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement ret = new XElement(XName.Get("TargetDirectoryData"));
            ret.Add(new XElement(XName.Get("Label"), Label));
            ret.Add(new XElement(XName.Get("Path"), Path));
            ret.Add(new XElement(XName.Get("RememberLastLocation"), RememberLastLocation));
            ret.Add(new XElement(XName.Get("ExtentionsFilter"), ExtentionsFilter));
            return ret;
        }

        public void LoadXml(XElement xElement)
        {
            string elementName = "TargetDirectoryData";
            try
            {
                if (xElement.Name == elementName)
                {
                    // Children are applied in document order, so a repeated element overwrites an
                    // earlier one. A child that isn't an element, such as a comment or text, fails
                    // the cast and jumps to the catch, leaving values already read in place.
                    for (XElement e = (XElement)xElement.FirstNode; e != null; e = (XElement)e.NextNode)
                    {
                        switch (e.Name.LocalName)
                        {
                            case "Label":
                                this.Label = e.Value;
                                break;
                            case "Path":
                                this.Path = e.Value;
                                break;
                            case "RememberLastLocation":
                                RememberLastLocation = Utilities.ParseBool(e, elementName, ErrorWarnings);
                                break;
                            case "ExtentionsFilter":
                                this.ExtentionsFilter = e.Value;
                                break;
                            // Unknown elements only add a warning, and reading continues with the
                            // next sibling.
                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, e.Name.LocalName, Utilities.GetPath(e), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A null xElement also ends up here, because reading its Name throws; the null
                // checks keep the warning itself from throwing.
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers can add or remove entries without changing
            // ErrorWarnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose()
        {
        }
    }
}
