/*
 * Holds the test-settings section of a sequencer report: two nested groups, State_Group and
 * Type_Details, plus the Start_Test_Condition flag. GetXml wraps each group's own XML in an
 * element named after the property, and LoadXml unwraps it by handing that wrapper's first child
 * to the group. Each group keeps its own warnings. GetErrors gathers them after this level's, and
 * ClearErrors clears all three lists. Clone copies the groups through their own Clone, and Dispose
 * disposes and nulls them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
namespace QuareLia.DataManager.SequencerReport {
	public class Test_SettingsClass : IDisposable {

		public Test_SettingsClass() {
			ErrorWarnings = new List<ErrorWarning>();
			// Both groups are created here because _checked, GetXml, LoadXml, ClearErrors and
			// GetErrors use them without null checks.
			State_Group = new State_GroupClass();
			Type_Details = new Type_DetailsClass();
		}
			
		public Test_SettingsClass(Test_SettingsClass other) {
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			State_Group = other.State_Group.Clone();
			Type_Details = other.Type_Details.Clone();
			Start_Test_Condition = other.Start_Test_Condition;
		}
		
		~Test_SettingsClass() {			
		}
			
		public string TagName => "Test_SettingsClass";

		public List<ErrorWarning> ErrorWarnings { get; set; }
		public State_GroupClass State_Group { get; set; }
		public Type_DetailsClass Type_Details { get; set; }
		public bool Start_Test_Condition { get; set; }

		public bool _checked { 
			get { 
				return State_Group._checked || Type_Details._checked || Start_Test_Condition; 
			}
			internal set {
				// Assignment runs right to left: Start_Test_Condition is set first, then
				// Type_Details and then State_Group get the same value.
				State_Group._checked = Type_Details._checked = Start_Test_Condition = value;
			}
		}
		/// <summary>
		///  Creates a deep copy of the current Test_SettingsClass object.
		/// </summary>
		/// <returns>
		/// A Test_SettingsClass object
		/// </returns>
		public Test_SettingsClass Clone() {
			return new Test_SettingsClass(this);
		}
		/// <summary>
		/// Converts object to an Xml elemement
		/// </summary>
		public XElement GetXml(bool forReport = false) {
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("State_Group"), this.State_Group.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Type_Details"), this.Type_Details.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Start_Test_Condition"), this.Start_Test_Condition));
			return xElement;
		}
		/// <summary>
		/// Converts an XElement to and Test_SettingsClass object
		/// </summary>
		/// <param name="xElement">Xml Element</param>
		public void LoadXml(XElement xElement) {
			try {
				if (xElement?.Name == this.TagName) {
					for (XElement x = (XElement)xElement.FirstNode; x != null; x = (XElement)x.NextNode) {
						switch (x.Name.LocalName) {
							case "State_Group":
								// An empty wrapper or a non-element first child passes null to the
								// group's LoadXml. Problems the group records stay in its own
								// ErrorWarnings rather than in this one.
								State_Group.LoadXml(x.FirstNode as XElement);
								break;
							case "Type_Details":
								Type_Details.LoadXml(x.FirstNode as XElement);
								break;
							case "Start_Test_Condition":
								// Text other than true or false throws to the catch, so children
								// after this one are not read.
								Start_Test_Condition = bool.Parse(x.Value);
								break;
							default:
								// An unknown child is logged with its path and skipped.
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
							State_Group.ClearErrors();
							Type_Details.ClearErrors();
		}
		public List<ErrorWarning> GetErrors() {
			// The result lists this level's warnings first, then State_Group's, then
			// Type_Details'.
			List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
					errorWarnings.AddRange(State_Group.GetErrors());
					errorWarnings.AddRange(Type_Details.GetErrors());
						return errorWarnings;
		}
		public void Dispose() {
			try {
				ErrorWarnings?.Clear();
				ErrorWarnings = null;
				// Afterwards the groups are null, so reading _checked or calling GetErrors throws.
				State_Group?.Dispose();
				State_Group = null;
				Type_Details?.Dispose();
				Type_Details = null;
			}
			catch {
			}
		}
	}
}
