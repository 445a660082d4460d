/*
 * Combines three boolean flags with a Vector_viewClass and a Signal_viewClass into one unit that
 * can be written to and read from XML. GetXml places each view's own element inside a wrapper
 * named after the property, and LoadXml strips that wrapper with FirstNode before handing the
 * element to the view. Each object keeps its own warning list, so ClearErrors and GetErrors reach
 * into both views.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport
{
	public class Shot_TestClass : IDisposable
	{
		/// <summary>
		/// Both views are created here because _checked, GetXml, LoadXml, ClearErrors and GetErrors
		/// use them without null checks.
		/// </summary>
		public Shot_TestClass()
		{
			ErrorWarnings = new List<ErrorWarning>();
			Vector_view = new Vector_viewClass();
			Signal_view = new Signal_viewClass();
		}

		/// <summary>
		/// Flags are copied by value and the views through their Clone methods;
		/// Vector_viewClass.Clone builds a new object, so the copy's vector view is independent of
		/// the original's.
		/// </summary>
		public Shot_TestClass(Shot_TestClass other)
		{
			ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
			Short_Table = other.Short_Table;
			Table = other.Table;
			Vector_view = other.Vector_view.Clone();
			Signal_view = other.Signal_view.Clone();
			Impedance_Plane = other.Impedance_Plane;
		}

		~Shot_TestClass()
		{
		}

		public string TagName
		{   // Used as the XML element name.
            get
			{
				return "Shot_TestClass";
			}
		}

		public List<ErrorWarning> ErrorWarnings
		{
			get;
			set;
		}
		#region Public UTF members

		public bool Short_Table
		{   // Gets or sets whether Short Table is available.
			get;
			set;
		}
		public bool Table
		{   // Gets or sets whether Table is available.
			get;
			set;
		}
		public Vector_viewClass Vector_view
		{   // Gets or sets the Vector view settings.
			get;
			set;
		}
		public Signal_viewClass Signal_view
		{   // Gets or sets the Signal view settings.
			get;
			set;
		}
		public bool Impedance_Plane
		{   // Gets or sets whether graph is available.
			get;
			set;
		}

		public bool _checked
		{   // Whether there's any information.
            get
			{
				// Example: all three flags false but Vector_view.L2_E true still gives true.
				return Short_Table || Table || Vector_view._checked || Signal_view._checked || Impedance_Plane ;
			}
		}
		#endregion 

		public Shot_TestClass Clone()
		{
			return new Shot_TestClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));

			xElement.Add(new XElement(XName.Get("Short_Table"),Short_Table));
			xElement.Add(new XElement(XName.Get("Table"),Table));
			// This yields two levels, a Vector_view element holding a Vector_viewClass element;
			// the LoadXml case for Vector_view relies on that nesting.
			xElement.Add(new XElement(XName.Get("Vector_view"),Vector_view.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Signal_view"),Signal_view.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Impedance_Plane"), Impedance_Plane));
			return xElement;
		}
		public void LoadXml(XElement xElement)
		{
			try
			{
				if (xElement?.Name == TagName)
				{
					for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
					{
						switch (node.Name.LocalName)
						{
							case "Short_Table":
								Short_Table = bool.Parse(node.Value);
								break;

							case "Table":
								Table = bool.Parse(node.Value);
								break;

							case "Vector_view":
								// An empty wrapper gives null here; the view then logs Invalid
								// element in its own list, which is seen only through GetErrors.
								Vector_view.LoadXml(node.FirstNode as XElement);
								break;

							case "Signal_view":
								Signal_view.LoadXml(node.FirstNode as XElement);
								break;

							case "Impedance_Plane":
								// Text other than true or false throws; the catch logs one warning
								// and stops reading later siblings.
								Impedance_Plane = bool.Parse(node.Value);
								break;

							default:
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
			Vector_view.ClearErrors();
			Signal_view.ClearErrors();
		}
		public List<ErrorWarning> GetErrors()
		{   // Gets any errors.
			// Result order: this level's warnings, then Vector_view's, then Signal_view's.
			List<ErrorWarning> errors =new List<ErrorWarning>(ErrorWarnings);
			errors.AddRange(Vector_view.GetErrors());
			errors.AddRange(Signal_view.GetErrors());
			return errors;
		}
		public void Dispose()
		{	// Called by Test_ResultsClass to unload memory
			try
			{
				if (ErrorWarnings != null)
				{
					ErrorWarnings.Clear();
					ErrorWarnings = null;
				}
				// The ?. checks let a second Dispose pass; after disposal, _checked, GetXml and
				// the error methods throw on the null views.
				Vector_view?.Dispose();
				Vector_view = null;
				Signal_view?.Dispose();
				Signal_view = null;
			}
			catch { }
		}
	}
}
