/*
 * Holds the settings of one binary input contact (target, contact type, threshold, inversion and
 * display options) and round-trips them through XML. GetXml writes each setting as a named child
 * element, and LoadXml reads them back by name, also accepting an older boolean "ShowActualBinary"
 * element. Instead of throwing, loading records problems in ErrorWarnings, which GetErrors copies
 * and ClearErrors empties. The copy constructor and Clone duplicate every setting, while Dispose
 * leaves ErrorWarnings null.
 */
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class BinaryInputContactData : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Filled by LoadXml with "Unknown element" and "Invalid element" warnings and by the
        /// Utilities parse helpers it calls.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Displayed name of this Binary Trip
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// Channel Number or Assigned Name
        /// </summary>
        public BinaryInputContactTargets Target { get; set; }
        /// <summary>
        /// Type of binary input
        /// </summary>
        public BinaryInputContactTypes Type { get; set; }
        /// <summary>
        /// Threshold of binary input
        /// </summary>
        public double Threshold { get; set; }
        /// <summary>
        /// Inverse logic of us binary input
        /// </summary>
        public bool IsReverse { get; set; }

        /// <summary>
        /// If True Show in graph 
        /// </summary>
        public bool ShowResult { get; set; }

        /// <summary>
        /// Saved and loaded as a plain double under its own name; the default constructor sets it
        /// to 0.
        /// </summary>
        public double ApplyVDC { get; set; }
        /// <summary>
        /// Show Time Of binary input in graph 
        /// </summary>
        public bool ShowActualBinary
        {
            get
            {
                // Any type other than None counts as shown, so this is derived and not saved
                // separately.
                if (ShowActualBinaryType == BinaryInputActualType.None)
                    return false;
                return true;
            }
        }
        /// <summary>
        /// Show Time Of binary input in graph with Type
        /// </summary>
        public BinaryInputActualType ShowActualBinaryType { get; set; }
        /// <summary>
        /// True if Channel mode =! 'Not used'
        /// </summary>
        public bool Active
        {
            get
            {
                // Only the Not_Used target makes the input inactive; Type and Threshold play no
                // part.
                if (Target == BinaryInputContactTargets.Not_Used)
                    return false;
                return true;

            }
        }
        /// <summary>
        /// property returns Values of properties as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Label, ShowResult and ApplyVDC are left out of this text.
            return string.Format("Name:{0},Type:{1},Threshold:{2},IsReverse{3},ShowActualBinary{4}", Target, Type, Threshold, IsReverse, ShowActualBinary);
        }

        public BinaryInputContactData()
        {
            // Threshold keeps its default of 0 here; LoadXml raises it to 0.2 for a used dry
            // input.
            ErrorWarnings = new List<ErrorWarning>();
            Target = BinaryInputContactTargets.Not_Used;
            Type = BinaryInputContactTypes.Dry;
            IsReverse = false;
            ShowResult = true;
            ApplyVDC = 0;
            ShowActualBinaryType = BinaryInputActualType.None;
            Label = BinaryInputContactTargets.Not_Used.GetDescription();
        }

        public BinaryInputContactData(BinaryInputContactData other)
        {
            // The warnings list goes through Utilities.Clone, while every other member is an enum,
            // number, bool or string assigned directly.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Label = other.Label;
            Target = other.Target;
            Type = other.Type;
            Threshold = other.Threshold;
            IsReverse = other.IsReverse;
            ShowResult = other.ShowResult;
            ApplyVDC = other.ApplyVDC;
            ShowActualBinaryType = other.ShowActualBinaryType;
        }

        ~BinaryInputContactData()
        {
        }

        /// <summary>
        /// Another method of Clone by copy constructor
        /// </summary>
        /// <returns></returns>
        public BinaryInputContactData Clone()
        {
            return new BinaryInputContactData(this);
        }
        /// <summary>
        /// Clear Warnings and Errors then set Null
        /// </summary>
        public void Dispose()
        {
            try
            {
                // After this ErrorWarnings is null, so ClearErrors, GetErrors and LoadXml must not
                // be called on the object again; a second Dispose throws inside the try and is
                // swallowed.
                ErrorWarnings.Clear();
                ErrorWarnings = null;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Get properties of this class as xml for save
        /// </summary>
        /// <returns></returns>
        public XElement GetXml(bool forReport = false)
        {
            // Target is written under the element name "Name" to match LoadXml. Enums are written
            // by their names so Enum.Parse can read them back, and element order does not matter
            // because LoadXml switches on names.
            XElement element = new XElement(XName.Get("BinaryInputContactData"));
            element.Add(new XElement(XName.Get("Label"), Label));
            element.Add(new XElement(XName.Get("Name"), Target));
            element.Add(new XElement(XName.Get("Threshold"), Threshold));
            element.Add(new XElement(XName.Get("IsReverse"), IsReverse));
            element.Add(new XElement(XName.Get("ShowResult"), ShowResult));
            element.Add(new XElement(XName.Get("ApplyVDC"), ApplyVDC));
            element.Add(new XElement(XName.Get("ShowActualBinaryType"), ShowActualBinaryType));
            element.Add(new XElement(XName.Get("Type"), Type));
            return element;
        }
        /// <summary>
        /// Set properties of this class from xml of old versions
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string nameOfElement = "BinaryInputContactData";
            try
            {
                // The string converts to an XName without a namespace, so only an unqualified name
                // matches; a null xElement throws here and ends in the catch warning with an empty
                // name and path.
                if (xElement.Name == nameOfElement)
                {
                    // Each child node is cast to XElement, so a comment or text node throws and
                    // the catch stops reading the remaining children.
                    for (var childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                    {
                        switch (childElement.Name.LocalName)
                        {
                            case "Label":
                                Label = childElement.Value;
                                break;
                            case "Name":
                                Target = (BinaryInputContactTargets)Enum.Parse(typeof(BinaryInputContactTargets), childElement.Value);
                                break;
                            case "Threshold":
                                Threshold = Utilities.ParseDouble(childElement, nameOfElement, ErrorWarnings);
                                break;
                            case "IsReverse":
                                IsReverse = Utilities.ParseBool(childElement, nameOfElement, ErrorWarnings);
                                break;
                            case "ShowResult":
                                ShowResult=Utilities. ParseBool(childElement, nameOfElement, ErrorWarnings);
                                break;
                            case "ApplyVDC":
                                ApplyVDC = Utilities.ParseDouble(childElement, nameOfElement, ErrorWarnings);
                                break;
                            case "ShowActualBinary":
                                // Older files store a boolean: true maps to
                                // Time_Arrived_Left_Bottom and false to None. If both this element
                                // and ShowActualBinaryType appear, whichever comes later wins.
                                ShowActualBinaryType = Utilities.ParseBool(childElement, nameOfElement, ErrorWarnings) ? BinaryInputActualType.Time_Arrived_Left_Bottom : BinaryInputActualType.None;
                                break;
                            case "ShowActualBinaryType":
                                ShowActualBinaryType = (BinaryInputActualType)Enum.Parse(typeof(BinaryInputActualType), childElement.Value);
                                break;
                            case "Type":
                                // The three wet names are mapped directly; any other text goes
                                // through Enum.Parse, where an unknown name throws and is caught
                                // below.
                                Type = (BinaryInputContactTypes)(childElement.Value == "Wet" ? BinaryInputContactTypes.Wet : childElement.Value == "Wet28v" ? BinaryInputContactTypes.Wet28v : childElement.Value == "Wet2v" ? BinaryInputContactTypes.Wet2v : Enum.Parse(typeof(BinaryInputContactTypes), childElement.Value));
                                break;
                            default:
                                // An unrecognised child is only recorded as a warning, and loading
                                // carries on with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", nameOfElement, childElement.Name.LocalName, Utilities.GetPath(childElement, "/", false), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", nameOfElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
                }

            }
            catch
            {

                // Any exception, such as bad enum text, ends loading; fields set before it keep
                // their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", nameOfElement, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));

            }
            // Runs even after a failed or rejected load. For example, a used Dry input whose file
            // has no Threshold element, or stores 0, gets 0.2, while a Wet input keeps 0.
            if (Target != BinaryInputContactTargets.Not_Used && Type == BinaryInputContactTypes.Dry && Threshold == 0)
                Threshold = .2;
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a new list, so callers can change it without altering the stored warnings.
            return new List<ErrorWarning>(ErrorWarnings);
        }

    }
}
