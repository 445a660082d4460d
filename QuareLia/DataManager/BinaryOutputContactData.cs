using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    /// <summary>Class contains data of not facade items of binary output</summary>
    public class BinaryOutputContactData : IDisposable, IXmlProvider, IErrorWarningProvider
    {
        #region properties

        /// <summary> List of error & warning binary output data. </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary> True if target is active, false otherwise. </summary>
        public bool Active
        {
            // Any target other than Not_Used counts as active.
            get { return Target != BinaryOutputContactTargets.Not_Used; }
        }

        /// <summary> Identifying contacts for example 'B#: Name'</summary>
        public string Label { get; set; }

        /// <summary> Target of the contact</summary>
        public BinaryOutputContactTargets Target { get; set; }

        #endregion

        #region constructors

        /// <summary> constructor </summary>
        public BinaryOutputContactData(string label, BinaryOutputContactTargets name)
        {
            // The label is stored as passed and is never derived from the target.
            ErrorWarnings = new List<ErrorWarning>();
            Label = label;
            Target = name;

        }

        /// <summary> constructor </summary>
        public BinaryOutputContactData(BinaryOutputContactData other)
        {
            // Warnings are cloned so the copy and the source keep separate lists.
            ErrorWarnings = other.ErrorWarnings.Clone();
            Label = other.Label;
            Target = other.Target;
        }

        /// <summary> destructor </summary>
        ~BinaryOutputContactData()
        {
        }

        #endregion

        #region public methods

        /// <summary> Textual description of class name and target.</summary>
        /// <returns> String describing class name and target</returns>
        public override string ToString()
        {
            // Only the target is shown; the label is left out.
            return "Name:" + Target;
        }

        /// <summary> Cloning </summary>
        public BinaryOutputContactData Clone()
        {
            return new BinaryOutputContactData(this);
        }

        #endregion

        #region XML and Errors/Warnings

        /// <summary> Dispose </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings = null;
            }
            catch { }
        }

        /// <summary> Serialize class into XML. </summary>
        /// <param name="forReport"> if true serialize for report</param>
        /// <returns>XML element</returns>
        public XElement GetXml(bool forReport = false)
        {
            var resultXml = new XElement("BinaryOutputContactData");
            resultXml.Add(new XElement("Label", Label));
            // Target is saved under "Name", and LoadXml reads it back from that same element.
            resultXml.Add(new XElement("Name", Target));
            return resultXml;
        }

        /// <summary> Deserialize XML text to object.</summary>
        /// <param name="xElement">XML text</param>
        public void LoadXml(XElement xElement)
        {
            const string elementName = "BinaryOutputContactData";
            try
            {
                if (xElement.Name == elementName)
                {
                    // Each child is cast to XElement, so a non-element child throws and is logged
                    // as an invalid element.
                    for (var element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                        switch (element.Name.LocalName)
                        {
                            case "Name":
                                // An unknown target name throws and is caught below; the elements
                                // after it are not read.
                                Target = (BinaryOutputContactTargets)Enum.Parse(typeof(BinaryOutputContactTargets), element.Value);
                                break;
                            case "Label":
                                Label = element.Value;
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", elementName, element.Name.LocalName,
                                    element.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
            catch
            {
                // A null xElement also arrives here, because reading Name throws before the null
                // check.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", elementName, xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clear error and warning list
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Get list of errors and warning
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        #endregion
    }
}
