/*
 * Holds the abstract section of the synchronizer report: five plain selection flags with no nested
 * sections. They are saved as child elements of an AbstractClass element and read back by name
 * into the existing instance. Loading problems are recorded as ErrorWarning entries rather than
 * thrown, and _checked is read-only here.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SynchronizerReport
{
    public class AbstractClass : IDisposable
    {
        public AbstractClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Every field other than the warning list is a bool, so apart from that list the copy is a
        /// plain value copy.
        /// </summary>
        public AbstractClass(AbstractClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Date_and_Time = other.Date_and_Time;
            Location = other.Location;
            Test_Module = other.Test_Module;
            Comment = other.Comment;
            Tested_By = other.Tested_By;
        }

        ~AbstractClass()
        {
        }

        /// <summary>
        /// Same element name as the sequencer report's AbstractClass, so the root name check alone
        /// does not tell the two apart, although their Date_and_Time children differ in shape.
        /// </summary>
        public string TagName => nameof(AbstractClass);

        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Date_and_Time { get; set; }
        public bool Location { get; set; }
        public bool Test_Module { get; set; }
        public bool Comment { get; set; }
        public bool Tested_By { get; set; }

        /// <summary>
        /// True when any of the five flags is set. There is no setter, so selection is changed
        /// through the individual flags.
        /// </summary>
        public bool _checked
        {
            get
            {
                return Date_and_Time || Location || Test_Module || Comment || Tested_By;
            }
        }

        public AbstractClass Clone()
        {
            return new AbstractClass(this);
        }

        public XElement GetXml(bool forReport = false)
        {
            var xElement = new XElement(XName.Get(TagName));

            xElement.Add(new XElement(XName.Get(nameof(Date_and_Time)), Date_and_Time));

            xElement.Add(new XElement(XName.Get(nameof(Location)), Location));

            xElement.Add(new XElement(XName.Get(nameof(Test_Module)), Test_Module));

            xElement.Add(new XElement(XName.Get(nameof(Comment)), Comment));

            xElement.Add(new XElement(XName.Get(nameof(Tested_By)), Tested_By));

            return xElement;
        }

        /// <summary>
        /// Unknown children add a warning and reading continues. An unparsable flag such as 1
        /// throws, which ends the loop in the catch and leaves later flags at their previous
        /// values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (var node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            case nameof(Date_and_Time):
                                Date_and_Time = bool.Parse(node.Value);
                                continue;
                            case nameof(Location):
                                Location = bool.Parse(node.Value);
                                continue;
                            case nameof(Test_Module):
                                Test_Module = bool.Parse(node.Value);
                                continue;
                            case nameof(Comment):
                                Comment = bool.Parse(node.Value);
                                continue;
                            case nameof(Tested_By):
                                Tested_By = bool.Parse(node.Value);
                                continue;
                        }
                        // The warning names the unknown child itself and gives its path.
                        ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, node.Name.LocalName, Utilities.GetPath(node, "/"), ErrorWarningTypes.Warning));
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a copy, so changes to the result do not alter ErrorWarnings; there are no nested
        /// sections to merge.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Only the warning list is released, since the flags need no cleanup. A second call finds
        /// it null and does nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
