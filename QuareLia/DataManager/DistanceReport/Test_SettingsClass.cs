/*
 * Holds seven boolean flags for test-settings items and maps them to and from one XML element with
 * a child per flag. GetXml always writes all seven in declaration order. LoadXml accepts them in
 * any order, even when only some are present, and records problems in ErrorWarnings rather than
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport
{
	public class Test_SettingsClass : IDisposable
	{
		public Test_SettingsClass()
		{
			ErrorWarnings = new List<ErrorWarning>();
		}

		/// <summary>
		/// Used by Clone; each flag is a bool copied by value, and other must not be null.
		/// </summary>
		public Test_SettingsClass(Test_SettingsClass other)
		{
			ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
			Test_model = other.Test_model;
			Fault_Inception = other.Fault_Inception;
			Times = other.Times;
			Other = other.Other;
			Search_Settings = other.Search_Settings;
			Auxiliary_Binary_Outputs = other.Auxiliary_Binary_Outputs;
			Trigger_Details = other.Trigger_Details;
		}

		~Test_SettingsClass()
		{
		}

		public string TagName
		{   // Used as the XML element name.
            get
			{
				return "Test_SettingsClass";
			}
		}

		public List<ErrorWarning> ErrorWarnings
		{
			get;
			set;
		}
		#region Public UTF members

		public bool Test_model
		{   // Gets or sets whether Test Model is available.
			get;
			set;
		}
		public bool Fault_Inception
		{   // Gets or sets whether Fault incpetion is present.
			get;
			set;
		}
		public bool Times
		{   // Gets or sets whether Times is available.
			get;
			set;
		}
		public bool Other
		{   // Gets or sets whether Other is available.
			get;
			set;
		}
		public bool Search_Settings
		{   // Gets or sets whether Searcg Setting available.
			get;
			set;
		}
		public bool Auxiliary_Binary_Outputs
		{   // Gets or sets whether Aux Outputs is available.
			get;
			set;
		}
		public bool Trigger_Details
		{   // Gets or sets whether Test Triggers is available.
			get;
			set;
		}

		public bool _checked
		{   // Whether there's any information.
            get
			{
				// Example: only Trigger_Details true gives true; a freshly constructed object
				// gives false.
				return Test_model || Fault_Inception || Times || Other || Search_Settings || Auxiliary_Binary_Outputs || Trigger_Details ;
			}
		}
		#endregion 

		public Test_SettingsClass Clone()
		{
			return new Test_SettingsClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			// The root name has to equal TagName for LoadXml to accept the element.
			XElement xElement = new XElement(XName.Get(TagName));

			xElement.Add(new XElement(XName.Get("Test_model"),Test_model));
			xElement.Add(new XElement(XName.Get("Fault_Inception"),Fault_Inception));
			xElement.Add(new XElement(XName.Get("Times"),Times));
			xElement.Add(new XElement(XName.Get("Other"),Other));
			xElement.Add(new XElement(XName.Get("Search_Settings"),Search_Settings));
			xElement.Add(new XElement(XName.Get("Auxiliary_Binary_Outputs"),Auxiliary_Binary_Outputs));
			xElement.Add(new XElement(XName.Get("Trigger_Details"),Trigger_Details));
			return xElement;
		}
		public void LoadXml(XElement xElement)
		{
			try
			{
				// Compares the full name, so an element with this local name but a namespace is
				// rejected, and so is a null argument.
				if (xElement?.Name == TagName)
				{
					// Flags whose elements are missing keep their current values; a repeated
					// element overwrites the earlier one.
					for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
					{
						switch (node.Name.LocalName)
						{
							case "Test_model":
								// Each bool.Parse here throws on text other than true or false,
								// which sends control to the catch and skips the remaining
								// children.
								Test_model = bool.Parse(node.Value);
								break;

							case "Fault_Inception":
								Fault_Inception = bool.Parse(node.Value);
								break;

							case "Times":
								Times = bool.Parse(node.Value);
								break;

							case "Other":
								Other = bool.Parse(node.Value);
								break;

							case "Search_Settings":
								Search_Settings = bool.Parse(node.Value);
								break;

							case "Auxiliary_Binary_Outputs":
								Auxiliary_Binary_Outputs = bool.Parse(node.Value);
								break;

							case "Trigger_Details":
								Trigger_Details = bool.Parse(node.Value);
								break;

							default:
								// The warning carries the parent's local name and the unknown
								// child's path; the loop then continues.
								ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName,
									xElement == null ? "" : Utilities.GetPath(node, "/"), ErrorWarningTypes.Warning));
								break;
						}
					}
				}
				else
				{
					ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName,
						xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName,
					xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
			}
		}
		public void ClearErrors()
		{	// Clears any errors.
			// Only this level's list is cleared; the class holds no child objects.
			ErrorWarnings.Clear();
		}
		public List<ErrorWarning> GetErrors()
		{   // Gets any errors.
			// Copies the list so changes by the caller do not alter ErrorWarnings.
			return new List<ErrorWarning>(ErrorWarnings);
		}
		/// <summary>
		/// After this, ErrorWarnings is null and ClearErrors or GetErrors would throw; calling
		/// Dispose again is harmless.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (ErrorWarnings != null)
				{
					ErrorWarnings.Clear();
					ErrorWarnings = null;
				}
			}
			catch { }

		}
	}
}
