/*
 * Holds six boolean flags for hardware-configuration items and converts them to and from one XML
 * element that has a child per flag, named like the property. LoadXml accepts the children in any
 * order and records problems in ErrorWarnings instead of throwing. That same list is used by
 * ClearErrors, GetErrors and Dispose, so loading again without ClearErrors keeps the earlier
 * warnings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport
{
	public class Hardware_ConfigurationClass : IDisposable
	{
		public Hardware_ConfigurationClass()
		{
			ErrorWarnings = new List<ErrorWarning>();
		}

		/// <summary>
		/// Clone relies on this constructor; other must not be null, and a flag added to the class
		/// must also be copied here or clones lose it.
		/// </summary>
		public Hardware_ConfigurationClass(Hardware_ConfigurationClass other)
		{
			ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
			Test_Equipment = other.Test_Equipment;
			Hardware_Check = other.Hardware_Check;
			Analog_Outputs = other.Analog_Outputs;
			Binary_Analog_Inputs = other.Binary_Analog_Inputs;
			Binary_Outputs = other.Binary_Outputs;
			Analog_DC_Input = other.Analog_DC_Input;
		}

		~Hardware_ConfigurationClass()
		{
		}

		public string TagName
		{   // Used as the XML element name.
            get
			{
				return "Hardware_ConfigurationClass";
			}
		}

		public List<ErrorWarning> ErrorWarnings
		{
			get;
			set;
		}
		#region Public UTF members

		public bool Test_Equipment
		{   // Gets or sets whether Test Equipment is available.
			get;
			set;
		}
		public bool Hardware_Check
		{   // Gets or sets whether Hardware Check is available.
			get;
			set;
		}
		public bool Analog_Outputs
		{   // Gets or sets whether Analog Output is available.
			get;
			set;
		}
		public bool Binary_Analog_Inputs
		{   // Gets or sets whether Binary Analog Inputs are available.
			get;
			set;
		}
		public bool Binary_Outputs
		{   // Gets or sets whether Binary Outputs are available.
			get;
			set;
		}
		public bool Analog_DC_Input
		{   // Gets or sets whether DC input is available.
			get;
			set;
		}

		public bool _checked
		{   // Whether there's any information.
            get
			{
				// Example: all six false gives false; only Binary_Outputs true gives true.
				return Test_Equipment || Hardware_Check || Analog_Outputs || Binary_Analog_Inputs || Binary_Outputs || Analog_DC_Input ;
			}
		}
		#endregion 

		public Hardware_ConfigurationClass Clone()
		{
			return new Hardware_ConfigurationClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));

			// LINQ to XML writes a bool as true or false in lower case, which bool.Parse in
			// LoadXml reads back.
			xElement.Add(new XElement(XName.Get("Test_Equipment"),Test_Equipment));
			xElement.Add(new XElement(XName.Get("Hardware_Check"),Hardware_Check));
			xElement.Add(new XElement(XName.Get("Analog_Outputs"),Analog_Outputs));
			xElement.Add(new XElement(XName.Get("Binary_Analog_Inputs"),Binary_Analog_Inputs));
			xElement.Add(new XElement(XName.Get("Binary_Outputs"),Binary_Outputs));
			xElement.Add(new XElement(XName.Get("Analog_DC_Input"),Analog_DC_Input));
			return xElement;
		}
		public void LoadXml(XElement xElement)
		{
			try
			{
				// A null argument, another name, or the right name inside an XML namespace all go
				// to the else branch.
				if (xElement?.Name == TagName)
				{
					// Every child must be an element: a text or comment child makes the cast
					// throw, which ends in the catch.
					for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
					{
						switch (node.Name.LocalName)
						{
							case "Test_Equipment":
								// bool.Parse takes true or false in any case; other text such as 1
								// throws, the catch logs one warning, and the remaining siblings
								// are not read.
								Test_Equipment = bool.Parse(node.Value);
								break;

							case "Hardware_Check":
								Hardware_Check = bool.Parse(node.Value);
								break;

							case "Analog_Outputs":
								Analog_Outputs = bool.Parse(node.Value);
								break;

							case "Binary_Analog_Inputs":
								Binary_Analog_Inputs = bool.Parse(node.Value);
								break;

							case "Binary_Outputs":
								Binary_Outputs = bool.Parse(node.Value);
								break;

							case "Analog_DC_Input":
								Analog_DC_Input = bool.Parse(node.Value);
								break;

							default:
								// An unknown child is logged with GetPath of the child itself, and
								// the loop goes on to the next sibling.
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
			ErrorWarnings.Clear();
		}
		public List<ErrorWarning> GetErrors()
		{   // Gets any errors.
			// A new list is returned, so the caller can change it without touching ErrorWarnings;
			// the entries themselves are shared.
			return new List<ErrorWarning>(ErrorWarnings);
		}
		/// <summary>
		/// The null check makes a second call harmless, but afterwards ClearErrors and GetErrors
		/// throw on the null list.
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
