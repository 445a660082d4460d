using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace QuareLia.DataManager.SequencerReport {
	/// <summary>
	/// Two report items held as plain bools. _checked reports or sets them together, and the XML
	/// holds one child per flag under a fixed tag.
	/// </summary>
	public class IEC_61850Class : IDisposable {

		public IEC_61850Class() {
			ErrorWarnings = new List<ErrorWarning>();
		}
			
		/// <summary>
		/// Every field besides ErrorWarnings is a bool, so the flags are copied by value and share
		/// nothing with other.
		/// </summary>
		public IEC_61850Class(IEC_61850Class other) {
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Directory_Table = other.Directory_Table;
			Command = other.Command;
		}
		
		~IEC_61850Class() {			
		}
			
		public string TagName => "IEC_61850Class";

		public List<ErrorWarning> ErrorWarnings { get; set; }
		public bool Directory_Table { get; set; }
		public bool Command { get; set; }

		public bool _checked { 
			get { 
				return Directory_Table || Command; 
			}
			internal set {
				Directory_Table =  Command = value;
			}
		}
		/// <summary>
		///  Creates a deep copy of the current IEC_61850Class object.
		/// </summary>
		/// <returns>
		/// A IEC_61850Class object
		/// </returns>
		public IEC_61850Class Clone() {
			return new IEC_61850Class(this);
		}
		/// <summary>
		/// Converts object to an Xml elemement
		/// </summary>
		public XElement GetXml(bool forReport = false) {
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Directory_Table"), this.Directory_Table));
			xElement.Add(new XElement(XName.Get("Command"), this.Command));
			return xElement;
		}
		/// <summary>
		/// Converts an XElement to and IEC_61850Class object
		/// </summary>
		/// <param name="xElement">Xml Element</param>
		public void LoadXml(XElement xElement) {
			try {
				if (xElement?.Name == this.TagName) {
					for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode) {
						switch (x.Name.LocalName) {
							case "Directory_Table":
								// GetXml writes bools as "true" or "false", which bool.Parse reads
								// back. "1", "0" or an empty element throw; the catch records
								// Invalid element and the later children are skipped.
								Directory_Table = bool.Parse(x.Value);
								break;
							case "Command":
								Command = bool.Parse(x.Value);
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
