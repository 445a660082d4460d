using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace QuareLia.DataManager.SequencerReport {
	/// <summary>
	/// Four state-group report items held as plain bools, serialized as one child each under a
	/// fixed tag.
	/// </summary>
	public class State_GroupClass : IDisposable {

		public State_GroupClass() {
			ErrorWarnings = new List<ErrorWarning>();
		}
			
		public State_GroupClass(State_GroupClass other) {
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Analog_Outputs = other.Analog_Outputs;
			Fault_Calculator = other.Fault_Calculator;
			Binary_Outputs = other.Binary_Outputs;
			Trigger_Details = other.Trigger_Details;
		}
		
		~State_GroupClass() {			
		}
			
		public string TagName => "State_GroupClass";

		public List<ErrorWarning> ErrorWarnings { get; set; }
		public bool Analog_Outputs { get; set; }
		public bool Fault_Calculator { get; set; }
		public bool Binary_Outputs { get; set; }
		public bool Trigger_Details { get; set; }

		public bool _checked { 
			get { 
				// True when any of the four is selected. The setter gives all four the same value,
				// so any partial selection is lost when it is used.
				return Analog_Outputs || Fault_Calculator || Binary_Outputs || Trigger_Details; 
			}
			internal set {
				Analog_Outputs = Fault_Calculator = Binary_Outputs = Trigger_Details = value;
			}
		}
		/// <summary>
		///  Creates a deep copy of the current State_GroupClass object.
		/// </summary>
		/// <returns>
		/// A State_GroupClass object
		/// </returns>
		public State_GroupClass Clone() {
			return new State_GroupClass(this);
		}
		/// <summary>
		/// Converts object to an Xml elemement
		/// </summary>
		public XElement GetXml(bool forReport = false) {
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Analog_Outputs"), this.Analog_Outputs));
			xElement.Add(new XElement(XName.Get("Fault_Calculator"), this.Fault_Calculator));
			xElement.Add(new XElement(XName.Get("Binary_Outputs"), this.Binary_Outputs));
			xElement.Add(new XElement(XName.Get("Trigger_Details"), this.Trigger_Details));
			return xElement;
		}
		/// <summary>
		/// Converts an XElement to and State_GroupClass object
		/// </summary>
		/// <param name="xElement">Xml Element</param>
		public void LoadXml(XElement xElement) {
			try {
				if (xElement?.Name == this.TagName) {
					// A child missing from the file leaves its flag at the current value, so
					// loading into an existing object merges rather than resets.
					for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode) {
						switch (x.Name.LocalName) {
							case "Analog_Outputs":
								// "1", "0" or an empty element make bool.Parse throw. The catch
								// records Invalid element and the children after it are not read.
								Analog_Outputs = bool.Parse(x.Value);
								break;
							case "Fault_Calculator":
								Fault_Calculator = bool.Parse(x.Value);
								break;
							case "Binary_Outputs":
								Binary_Outputs = bool.Parse(x.Value);
								break;
							case "Trigger_Details":
								Trigger_Details = bool.Parse(x.Value);
								break;
							default:
								ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName, xElement == null ? "" : Utilities.GetPath(x), ErrorWarningTypes.Warning));
								break;
						}
					}
				}
				else {
					ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
				}
			}
			catch {
				// Reached for a non-element child or an unparsable flag. Flags set before the
				// failure are kept, and the rest are not read.
				ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
			}
		}

		public void ClearErrors() {
			ErrorWarnings.Clear();
		}
		public List<ErrorWarning> GetErrors() {
			return new List<ErrorWarning>(ErrorWarnings);
		}
		public void Dispose() {
			try {
				ErrorWarnings?.Clear();
				ErrorWarnings = null;
			}
			catch {
			}
		}
	}
}
