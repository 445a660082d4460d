using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace QuareLia.DataManager.SequencerReport {
	public class Type_DetailsClass : IDisposable {

		public Type_DetailsClass() {
			ErrorWarnings = new List<ErrorWarning>();
			Ramp_Details = new Ramp_DetailsClass();
			Transient_Details = new Transient_DetailsClass();
			Harmonics_Details = new Harmonics_DetailsClass();
		}
			
		/// <summary>
		/// Nested details are copied through their own Clone, while Quick_Details is a bool and is
		/// copied by value.
		/// </summary>
		public Type_DetailsClass(Type_DetailsClass other) {
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Ramp_Details = other.Ramp_Details.Clone();
			Transient_Details = other.Transient_Details.Clone();
			Harmonics_Details = other.Harmonics_Details.Clone();
			Quick_Details = other.Quick_Details;
		}
		
		~Type_DetailsClass() {			
		}
			
		public string TagName => "Type_DetailsClass";

		public List<ErrorWarning> ErrorWarnings { get; set; }
		public Ramp_DetailsClass Ramp_Details { get; set; }
		public Transient_DetailsClass Transient_Details { get; set; }
		public Harmonics_DetailsClass Harmonics_Details { get; set; }
		public bool Quick_Details { get; set; }

		/// <summary>
		/// True if any nested selection or Quick_Details is set. Setting it cascades through each
		/// nested _checked setter.
		/// </summary>
		public bool _checked { 
			get { 
				return Ramp_Details._checked || Transient_Details._checked || Harmonics_Details._checked || Quick_Details; 
			}
			internal set {
				Ramp_Details._checked = Transient_Details._checked = Harmonics_Details._checked = Quick_Details = value;
			}
		}
		/// <summary>
		///  Creates a deep copy of the current Type_DetailsClass object.
		/// </summary>
		/// <returns>
		/// A Type_DetailsClass object
		/// </returns>
		public Type_DetailsClass Clone() {
			return new Type_DetailsClass(this);
		}
		/// <summary>
		/// Converts object to an Xml elemement
		/// </summary>
		public XElement GetXml(bool forReport = false) {
			XElement xElement = new XElement(XName.Get(this.TagName));
			// Each nested object is wrapped in an element named after its property. LoadXml
			// unwraps it through FirstNode, so the two sides must stay paired.
			xElement.Add(new XElement(XName.Get("Ramp_Details"), this.Ramp_Details.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Transient_Details"), this.Transient_Details.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Harmonics_Details"), this.Harmonics_Details.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Quick_Details"), this.Quick_Details));
			return xElement;
		}
		/// <summary>
		/// Converts an XElement to and Type_DetailsClass object
		/// </summary>
		/// <param name="xElement">Xml Element</param>
		public void LoadXml(XElement xElement) {
			try {
				// A null or differently named element adds one Invalid element warning and changes
				// nothing.
				if (xElement?.Name == this.TagName) {
					for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode) {
						switch (x.Name.LocalName) {
							case "Ramp_Details":
								// Only the wrapper's first node is passed on. A non-element first
								// node becomes null, which Transient_DetailsClass.LoadXml reports
								// as Invalid element in its own list, not in this one.
								Ramp_Details.LoadXml(x.FirstNode as XElement);
								break;
							case "Transient_Details":
								Transient_Details.LoadXml(x.FirstNode as XElement);
								break;
							case "Harmonics_Details":
								Harmonics_Details.LoadXml(x.FirstNode as XElement);
								break;
							case "Quick_Details":
								Quick_Details = bool.Parse(x.Value);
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
				ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
			}
		}

		public void ClearErrors() {
			ErrorWarnings.Clear();
							Ramp_Details.ClearErrors();
							Transient_Details.ClearErrors();
							Harmonics_Details.ClearErrors();
		}
		/// <summary>
		/// Returns this level's warnings first, then those of Ramp, Transient and Harmonics in that
		/// order.
		/// </summary>
		public List<ErrorWarning> GetErrors() {
			List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
					errorWarnings.AddRange(Ramp_Details.GetErrors());
					errorWarnings.AddRange(Transient_Details.GetErrors());
					errorWarnings.AddRange(Harmonics_Details.GetErrors());
						return errorWarnings;
		}
		/// <summary>
		/// The nested objects end up null, so _checked, GetXml, ClearErrors and GetErrors throw
		/// after this.
		/// </summary>
		public void Dispose() {
			try {
				ErrorWarnings?.Clear();
				ErrorWarnings = null;
				Ramp_Details?.Dispose();
				Ramp_Details = null;
				Transient_Details?.Dispose();
				Transient_Details = null;
				Harmonics_Details?.Dispose();
				Harmonics_Details = null;
			}
			catch {
			}
		}
	}
}
