/*
 * Describes one analog output channel: a label, a target held as a general Enum (the shown code
 * uses AnalogOutputV and AnalogOutputI values), a ShowActual flag and its own warning list. Active
 * is derived from the name of the target. GetXml writes the label, target name and flag. LoadXml
 * reads them back, accepts two older element names, and maps a legacy Name element onto current
 * enum members. Parsing depends on Target already holding a value of the right enum type, so an
 * owner must set it before loading.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Analog channels in current circuit
    /// </summary>
    public class AnalogOutputChannel : IDisposable
    {
        #region "Constructor"

        /// <summary>
        /// Create object
        /// </summary>
        public AnalogOutputChannel()
        {
            // Target is left null here. Active and the Target and Not_Used parsing in LoadXml need
            // a value, so owners assign one after construction.
            ErrorWarnings = new List<ErrorWarning>();

            Label = "";
            ShowActual = false;
        }

        /// <summary>
        /// Create copy object
        /// </summary>
        /// <param name="other">Source object</param>
        public AnalogOutputChannel(AnalogOutputChannel other)
        {
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);

            // Enum values and strings cannot be changed in place, so sharing them leaves the copy
            // independent of the source.
            Target = other.Target;
            ShowActual = other.ShowActual;
            Label = other.Label;
        }

        /// <summary>
        /// Dispose object
        /// </summary>
        ~AnalogOutputChannel()
        {
        }
        #endregion

        #region "Properties"

        /// <summary>
        /// Error warning list
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Channel Name
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Target
        /// </summary>
        public Enum Target { get; set; }

        /// <summary>
        /// Active
        /// </summary>
        public bool Active
        {
            // The test compares names, so it works for any enum type with a Not_Used member. It
            // throws while Target is null.
            get { return Target.ToString() != "Not_Used"; }
        }

        /// <summary>
        /// Show Actual
        /// </summary>
        public bool ShowActual { get; set; }

        #endregion

        #region "Methods"

        /// <summary>
        ///Create a object copy
        /// </summary>
        /// <returns></returns>
        public AnalogOutputChannel Clone()
        {
            return new AnalogOutputChannel(this);
        }

        /// <summary>
        /// Disposing Object
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings.Clear();
                ErrorWarnings = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the XML.
        /// </summary>
        /// <param name="forReport">if set to <c>true</c> [for report].</param>
        /// <returns>XML Element</returns>
        public XElement GetXml(bool forReport = false)
        {
            XElement root = new XElement(XName.Get("AnalogOutputChannel"));
            root.Add(new XElement(XName.Get("Label"), Label));
            // The target is written by its member name, which the Target case in LoadXml parses
            // back with the same enum type.
            root.Add(new XElement(XName.Get("Target"), Target));
            root.Add(new XElement(XName.Get("ShowActualBinary"), ShowActual));

            return root;
        }

        /// <summary>
        /// Update to object
        /// </summary>
        /// <param name="xElement">Element to update to</param>
        public void LoadXml(XElement xElement)
        {
            const string thisName = "AnalogOutputChannel";

            try
            {
                // Elements saved under the older names AnalogCurrentOutputChannel and
                // AnalogVoltageOutputChannel are read the same way as AnalogOutputChannel.
                if (xElement.Name == thisName || xElement.Name == "AnalogCurrentOutputChannel" || xElement.Name == "AnalogVoltageOutputChannel")
                {
                    for (XElement node = (XElement) xElement.FirstNode; node != null; node = (XElement) node.NextNode)
                    {
                        switch (node.Name.LocalName)
                        {
                            // Accurate is accepted and ignored, so it adds no unknown-element
                            // warning.
                            case "Accurate":
                                break;

                            case "Label":
                                Label = node.Value;
                                break;

                            case "Name":
                                // Legacy names are mapped to current members. A value that matches
                                // no case leaves Target unchanged and adds no warning.
                                switch (node.Value)
                                {
                                    case "Not_Used":
                                        // Not_Used takes the first value that Enum.GetValues
                                        // returns for the type Target already has, so voltage and
                                        // current channels each keep their own enum type.
                                        Target = (Enum)Enum.GetValues(Target.GetType()).GetValue(0);
                                        break;

                                    case "VL1E":
                                    case "V1LE":
                                        Target = AnalogOutputV.VL1E;
                                        break;

                                    case "VL2E":
                                    case "V2LE":
                                        Target = AnalogOutputV.VL2E;
                                        break;

                                    case "VL3E":
                                    case "V3LE":
                                        Target = AnalogOutputV.VL3E;
                                        break;

                                    // Both spellings of the fourth voltage name map to VL1E_1.
                                    case "VL4E":
                                    case "V4LE":
                                        Target = AnalogOutputV.VL1E_1;
                                        break;

                                    case "IL1":
                                        Target = AnalogOutputI.IL1;
                                        break;

                                    case "IL2":
                                        Target = AnalogOutputI.IL2;
                                        break;

                                    case "IL3":
                                        Target = AnalogOutputI.IL3;
                                        break;

                                    // The a and b variants of each current phase map to the same
                                    // _1 member.
                                    case "IL1a":
                                    case "IL1b":
                                        Target = AnalogOutputI.IL1_1;
                                        break;

                                    case "IL2a":
                                    case "IL2b":
                                        Target = AnalogOutputI.IL2_1;
                                        break;

                                    case "IL3a":
                                    case "IL3b":
                                        Target = AnalogOutputI.IL3_1;
                                        break;
                                }
                                break;

                            case "Target":
                                // Parsing uses the current Target's type. A name from another enum
                                // throws, and the catch ends the load with the fields already read
                                // kept.
                                Target = (Enum) Enum.Parse(Target.GetType(), node.Value);
                                break;

                            case "ShowActualBinary":
                                // bool.Parse accepts True or False in any letter case, which
                                // covers what GetXml writes; anything else throws into the catch.
                                ShowActual = bool.Parse(node.Value);
                                break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", thisName, node.Name.LocalName,
                                                                   node.GetPath("/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", thisName, xElement == null ? "" : xElement.Name.LocalName,
                                                               xElement == null ? "" : xElement.GetPath("/"), ErrorWarningTypes.Warning));
                }
            }
            catch 
            {
                // One warning covers any failure, including a null xElement or a bad cast of a
                // non-element child node.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", thisName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath("/"),
                                                   ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clear current errors
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Get error list
        /// </summary>
        /// <returns></returns>
        public List<ErrorWarning> GetErrors()
        {
            // Returns a copy, so callers that merge it into a larger list do not change this
            // channel's warnings.
            var result = new List<ErrorWarning>(ErrorWarnings);

            return result;
        }
        #endregion
    }
}
