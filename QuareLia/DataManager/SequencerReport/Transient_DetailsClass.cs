using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace QuareLia.DataManager.SequencerReport {
	public class Transient_DetailsClass : IDisposable {

		public Transient_DetailsClass() {
			ErrorWarnings = new List<ErrorWarning>();
		}
			
		public Transient_DetailsClass(Transient_DetailsClass other) {
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Table = other.Table;
			Impedance_View = other.Impedance_View;
			Signal_View = other.Signal_View;
		}
		
		~Transient_DetailsClass() {			
		}
			
		public string TagName => "Transient_DetailsClass";

		public List<ErrorWarning> ErrorWarnings { get; set; }
		public bool Table { get; set; }
		public bool Impedance_View { get; set; }
		public bool Signal_View { get; set; }

		/// <summary>
		/// True when any of the three views is selected. Setting it selects or clears all three
		/// together.
		/// </summary>
		public bool _checked { 
			get { 
				return Table || Impedance_View || Signal_View; 
			}
			internal set {
				Table = Impedance_View = Signal_View = value;
			}
		}
		/// <summary>
		///  Creates a deep copy of the current Transient_DetailsClass object.
		/// </summary>
		/// <returns>
		/// A Transient_DetailsClass object
		/// </returns>
		public Transient_DetailsClass Clone() {
			return new Transient_DetailsClass(this);
		}
		/// <summary>
		/// Converts object to an Xml elemement
		/// </summary>
		public XElement GetXml(bool forReport = false) {
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Table"), this.Table));
			xElement.Add(new XElement(XName.Get("Impedance_View"), this.Impedance_View));
			xElement.Add(new XElement(XName.Get("Signal_View"), this.Signal_View));
			return xElement;
		}
		/// <summary>
		/// Converts an XElement to and Transient_DetailsClass object
		/// </summary>
		/// <param name="xElement">Xml Element</param>
		public void LoadXml(XElement xElement) {
			try {
				if (xElement?.Name == this.TagName) {
					// Each child node is cast to XElement, so a text or comment child throws. The
					// catch then records one Invalid element warning, and any flags parsed before
					// that point keep their new values.
					for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode) {
						switch (x.Name.LocalName) {
							case "Table":
								// Flags missing from the XML keep their current values. bool.Parse
								// ignores case, and any other text throws into the catch.
								Table = bool.Parse(x.Value);
								break;
							case "Impedance_View":
								Impedance_View = bool.Parse(x.Value);
								break;
							case "Signal_View":
								Signal_View = bool.Parse(x.Value);
								break;
							default:
								// Records this element's name together with the unknown child's
								// path, then goes on with the next child.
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
				ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
			}
		}

		public void ClearErrors() {
			ErrorWarnings.Clear();
		}
		/// <summary>
		/// Returns a new list, so callers can change it without touching ErrorWarnings.
		/// </summary>
		public List<ErrorWarning> GetErrors() {
			return new List<ErrorWarning>(ErrorWarnings);
		}
		/// <summary>
		/// Leaves ErrorWarnings null, so ClearErrors, GetErrors and LoadXml throw if called
		/// afterwards.
		/// </summary>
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
