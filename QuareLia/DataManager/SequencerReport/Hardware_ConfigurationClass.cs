/*
 * Holds six independent hardware-configuration flags for a sequencer report and round-trips them
 * through XML. GetXml writes each flag as a child element named after its property, and LoadXml
 * reads the same names back, so the two lists must change together. Load problems never throw.
 * They are collected in ErrorWarnings, read through GetErrors and emptied by ClearErrors. Clone
 * copies both the flags and the warnings, and Dispose leaves ErrorWarnings null, so calling
 * ClearErrors afterwards throws.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace QuareLia.DataManager.SequencerReport {
	public class Hardware_ConfigurationClass : IDisposable {

		public Hardware_ConfigurationClass() {
			ErrorWarnings = new List<ErrorWarning>();
		}
			
		public Hardware_ConfigurationClass(Hardware_ConfigurationClass other) {
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Test_Equipment = other.Test_Equipment;
			Hardware_Check = other.Hardware_Check;
			Analog_Outputs = other.Analog_Outputs;
			Binary_Analog_Inputs = other.Binary_Analog_Inputs;
			Binary_Outputs = other.Binary_Outputs;
			Analog_DC_Input = other.Analog_DC_Input;
		}
		
		~Hardware_ConfigurationClass() {			
		}
			
		public string TagName => "Hardware_ConfigurationClass";

		public List<ErrorWarning> ErrorWarnings { get; set; }
		public bool Test_Equipment { get; set; }
		public bool Hardware_Check { get; set; }
		public bool Analog_Outputs { get; set; }
		public bool Binary_Analog_Inputs { get; set; }
		public bool Binary_Outputs { get; set; }
		public bool Analog_DC_Input { get; set; }

		public bool _checked { 
			get { 
				return Test_Equipment || Hardware_Check || Analog_Outputs || Binary_Analog_Inputs || Binary_Outputs || Analog_DC_Input; 
			}
			// Sets or clears all six flags at once. Setting false makes the getter return false,
			// and setting true makes it return true.
			internal set {
				Test_Equipment = Hardware_Check = Analog_Outputs = Binary_Analog_Inputs = Binary_Outputs = Analog_DC_Input = value;
			}
		}
		/// <summary>
		///  Creates a deep copy of the current Hardware_ConfigurationClass object.
		/// </summary>
		/// <returns>
		/// A Hardware_ConfigurationClass object
		/// </returns>
		public Hardware_ConfigurationClass Clone() {
			return new Hardware_ConfigurationClass(this);
		}
		/// <summary>
		/// Converts object to an Xml elemement
		/// </summary>
		public XElement GetXml(bool forReport = false) {
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Test_Equipment"), this.Test_Equipment));
			xElement.Add(new XElement(XName.Get("Hardware_Check"), this.Hardware_Check));
			xElement.Add(new XElement(XName.Get("Analog_Outputs"), this.Analog_Outputs));
			xElement.Add(new XElement(XName.Get("Binary_Analog_Inputs"), this.Binary_Analog_Inputs));
			xElement.Add(new XElement(XName.Get("Binary_Outputs"), this.Binary_Outputs));
			xElement.Add(new XElement(XName.Get("Analog_DC_Input"), this.Analog_DC_Input));
			return xElement;
		}
		/// <summary>
		/// Converts an XElement to and Hardware_ConfigurationClass object
		/// </summary>
		/// <param name="xElement">Xml Element</param>
		public void LoadXml(XElement xElement) {
			try {
				// The string TagName converts to an XName with no namespace, so an element of the
				// right local name in a namespace fails this test and goes to the else branch.
				if (xElement?.Name == this.TagName) {
					// The XElement cast throws on a text or comment child, which ends the loop in
					// the catch. Flags read before that point keep their new values.
					for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode) {
						switch (x.Name.LocalName) {
							case "Test_Equipment":
								// bool.Parse accepts true or false in any letter case. Any other
								// text, even an empty element, throws to the catch and leaves the
								// remaining flags unread.
								Test_Equipment = bool.Parse(x.Value);
								break;
							case "Hardware_Check":
								Hardware_Check = bool.Parse(x.Value);
								break;
							case "Analog_Outputs":
								Analog_Outputs = bool.Parse(x.Value);
								break;
							case "Binary_Analog_Inputs":
								Binary_Analog_Inputs = bool.Parse(x.Value);
								break;
							case "Binary_Outputs":
								Binary_Outputs = bool.Parse(x.Value);
								break;
							case "Analog_DC_Input":
								Analog_DC_Input = bool.Parse(x.Value);
								break;
							default:
								// An unknown child is logged with its path and skipped, and
								// reading goes on with the next sibling.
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
				// One warning covers the whole element, whatever step failed.
				ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
			}
		}

		public void ClearErrors() {
			ErrorWarnings.Clear();
		}
		public List<ErrorWarning> GetErrors() {
			// Returns a new list, so callers can change it without touching the stored warnings.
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
