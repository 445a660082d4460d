/*
 * Holds two boolean flags, Table and Graphic, and converts them to and from one XML element; load
 * problems collect in ErrorWarnings until ClearErrors empties it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport
{
	public class Zone_SettingsClass : IDisposable
	{
		public Zone_SettingsClass()
		{
			ErrorWarnings = new List<ErrorWarning>();
		}

		/// <summary>
		/// Copies both flags by value; other must not be null.
		/// </summary>
		public Zone_SettingsClass(Zone_SettingsClass other)
		{
			ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
			Table = other.Table;
			Graphic = other.Graphic;
		}

		~Zone_SettingsClass()
		{
		}

		public string TagName
		{   // Used as the XML element name.
            get
			{
				return "Zone_SettingsClass";
			}
		}

		public List<ErrorWarning> ErrorWarnings
		{
			get;
			set;
		}
		#region Public UTF members

		public bool Table
		{   // Gets or sets whether Table is available.
			get;
			set;
		}
		public bool Graphic
		{   // Gets or sets whether Graphic is available.
            get;
			set;
		}

		public bool _checked
		{   // Whether there's any information.
            get
			{
				// Example: Table false and Graphic true gives true; both false gives false.
				return Table || Graphic ;
			}
		}
		#endregion 

		public Zone_SettingsClass Clone()
		{
			return new Zone_SettingsClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));

			// Values are written as true or false, the form that bool.Parse in LoadXml accepts.
			xElement.Add(new XElement(XName.Get("Table"),Table));
			xElement.Add(new XElement(XName.Get("Graphic"),Graphic));
			return xElement;
		}
		public void LoadXml(XElement xElement)
		{
			try
			{
				// A null argument or a different root name is logged as Invalid element, and
				// nothing is loaded.
				if (xElement?.Name == TagName)
				{
					for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
					{
						switch (node.Name.LocalName)
						{
							case "Table":
								// A value that bool.Parse rejects, such as yes, ends in the catch
								// with one warning, and a Graphic element after it is not read.
								Table = bool.Parse(node.Value);
								break;

							case "Graphic":
								Graphic = bool.Parse(node.Value);
								break;

							default:
								// Any other child name is logged and skipped.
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
			// Returns a copy, so the caller's changes leave ErrorWarnings untouched.
			return new List<ErrorWarning>(ErrorWarnings);
		}
		/// <summary>
		/// Sets ErrorWarnings to null; later ClearErrors or GetErrors calls would then throw.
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
