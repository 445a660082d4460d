using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace QuareLia.DataManager.SequencerReport {
	/// <summary>
	/// Seven ramp report items held as plain bools. _checked is true if any of them is set, and its
	/// setter sets or clears all seven together.
	/// </summary>
	public class Ramp_DetailsClass : IDisposable {

		public Ramp_DetailsClass() {
			ErrorWarnings = new List<ErrorWarning>();
		}
			
		/// <summary>
		/// The flags are bools and are copied by value. Only the warnings go through
		/// Utilities.Clone.
		/// </summary>
		public Ramp_DetailsClass(Ramp_DetailsClass other) {
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Time_Setting = other.Time_Setting;
			Start_Values = other.Start_Values;
			Step_Values = other.Step_Values;
			Final_Values = other.Final_Values;
			Reset_Values = other.Reset_Values;
			Offset_Values = other.Offset_Values;
			Current_Values = other.Current_Values;
		}
		
		~Ramp_DetailsClass() {			
		}
			
		public string TagName => "Ramp_DetailsClass";

		public List<ErrorWarning> ErrorWarnings { get; set; }
		public bool Time_Setting { get; set; }
		public bool Start_Values { get; set; }
		public bool Step_Values { get; set; }
		public bool Final_Values { get; set; }
		public bool Reset_Values { get; set; }
		public bool Offset_Values { get; set; }
		public bool Current_Values { get; set; }

		public bool _checked { 
			get { 
				return Time_Setting || Start_Values || Step_Values || Final_Values || Reset_Values || Offset_Values || Current_Values; 
			}
			internal set {
				Time_Setting = Start_Values = Step_Values = Final_Values = Reset_Values = Offset_Values = Current_Values = value;
			}
		}
		/// <summary>
		///  Creates a deep copy of the current Ramp_DetailsClass object.
		/// </summary>
		/// <returns>
		/// A Ramp_DetailsClass object
		/// </returns>
		public Ramp_DetailsClass Clone() {
			return new Ramp_DetailsClass(this);
		}
		/// <summary>
		/// Converts object to an Xml elemement
		/// </summary>
		public XElement GetXml(bool forReport = false) {
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Time_Setting"), this.Time_Setting));
			xElement.Add(new XElement(XName.Get("Start_Values"), this.Start_Values));
			xElement.Add(new XElement(XName.Get("Step_Values"), this.Step_Values));
			xElement.Add(new XElement(XName.Get("Final_Values"), this.Final_Values));
			xElement.Add(new XElement(XName.Get("Reset_Values"), this.Reset_Values));
			xElement.Add(new XElement(XName.Get("Offset_Values"), this.Offset_Values));
			xElement.Add(new XElement(XName.Get("Current_Values"), this.Current_Values));
			return xElement;
		}
		/// <summary>
		/// Converts an XElement to and Ramp_DetailsClass object
		/// </summary>
		/// <param name="xElement">Xml Element</param>
		public void LoadXml(XElement xElement) {
			try {
				if (xElement?.Name == this.TagName) {
					// The casts throw on a comment or text child. The catch then records Invalid
					// element, and flags read before that point keep their new values.
					for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode) {
						switch (x.Name.LocalName) {
							case "Time_Setting":
								// Only "true" or "false", compared without regard to case, parse;
								// GetXml writes exactly these. "1", "0" or an empty element throw
								// and end the loop through the catch.
								Time_Setting = bool.Parse(x.Value);
								break;
							case "Start_Values":
								Start_Values = bool.Parse(x.Value);
								break;
							case "Step_Values":
								Step_Values = bool.Parse(x.Value);
								break;
							case "Final_Values":
								Final_Values = bool.Parse(x.Value);
								break;
							case "Reset_Values":
								Reset_Values = bool.Parse(x.Value);
								break;
							case "Offset_Values":
								Offset_Values = bool.Parse(x.Value);
								break;
							case "Current_Values":
								Current_Values = bool.Parse(x.Value);
								break;
							default:
								// An unknown child is reported with its own path and skipped, and
								// the loop goes on with the next sibling.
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
