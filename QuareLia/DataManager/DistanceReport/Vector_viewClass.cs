/*
 * Holds seven boolean flags and converts them to and from one XML element with a child per flag.
 * Shot_TestClass creates, clones, serialises and disposes one of these as its Vector_view, so the
 * parent's _checked and GetErrors include this object's results.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport
{
	public class Vector_viewClass : IDisposable
	{
		public Vector_viewClass()
		{
			ErrorWarnings = new List<ErrorWarning>();
		}

		/// <summary>
		/// Called through Clone, which Shot_TestClass uses when copying; every flag is a bool
		/// copied by value.
		/// </summary>
		public Vector_viewClass(Vector_viewClass other)
		{
			ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
			L1_E = other.L1_E;
			L2_E = other.L2_E;
			L3_E = other.L3_E;
			L1L2 = other.L1L2;
			L2L3 = other.L2L3;
			L3L1 = other.L3L1;
			L1L2L3 = other.L1L2L3;
		}

		~Vector_viewClass()
		{
		}

		public string TagName
		{   // Used as the XML element name.
            get
			{
				return "Vector_viewClass";
			}
		}

		public List<ErrorWarning> ErrorWarnings
		{
			get;
			set;
		}
		#region Public UTF members

		public bool L1_E
		{   // Gets or sets whether L1-E.
			get;
			set;
		}
		public bool L2_E
		{   // Gets or sets whether L2-E.
			get;
			set;
		}
		public bool L3_E
		{   // Gets or sets whether L3-E.
			get;
			set;
		}
		public bool L1L2
		{   // Gets or sets whether L1-L2.
			get;
			set;
		}
		public bool L2L3
		{   // Gets or sets whether L2-L3.
			get;
			set;
		}
		public bool L3L1
		{   // Gets or sets whether L3-L1.
			get;
			set;
		}
		public bool L1L2L3
		{   // Gets or sets whether L1-L2-L3.
			get;
			set;
		}

		public bool _checked
		{   // Whether there's any information.
            get
			{
				// Example: only L1L2L3 true gives true, which also makes the parent's _checked
				// true.
				return L1_E || L2_E || L3_E || L1L2 || L2L3 || L3L1 || L1L2L3 ;
			}
		}
		#endregion 

		public Vector_viewClass Clone()
		{
			return new Vector_viewClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			// Shot_TestClass wraps this element in a Vector_view element and later passes the
			// inner element back to LoadXml, so the root name must stay equal to TagName.
			XElement xElement = new XElement(XName.Get(TagName));

			xElement.Add(new XElement(XName.Get("L1_E"),L1_E));
			xElement.Add(new XElement(XName.Get("L2_E"),L2_E));
			xElement.Add(new XElement(XName.Get("L3_E"),L3_E));
			xElement.Add(new XElement(XName.Get("L1L2"),L1L2));
			xElement.Add(new XElement(XName.Get("L2L3"),L2L3));
			xElement.Add(new XElement(XName.Get("L3L1"),L3L1));
			xElement.Add(new XElement(XName.Get("L1L2L3"),L1L2L3));
			return xElement;
		}
		public void LoadXml(XElement xElement)
		{
			try
			{
				// Null reaches here when the parent's wrapper is empty; it fails the test and is
				// logged with an empty name and path.
				if (xElement?.Name == TagName)
				{
					// A child that is not an element makes the cast throw and is reported by the
					// catch.
					for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
					{
						switch (node.Name.LocalName)
						{
							case "L1_E":
								// Text other than true or false throws, so one warning is logged
								// and the later flags are left as they were.
								L1_E = bool.Parse(node.Value);
								break;

							case "L2_E":
								L2_E = bool.Parse(node.Value);
								break;

							case "L3_E":
								L3_E = bool.Parse(node.Value);
								break;

							case "L1L2":
								L1L2 = bool.Parse(node.Value);
								break;

							case "L2L3":
								L2L3 = bool.Parse(node.Value);
								break;

							case "L3L1":
								L3L1 = bool.Parse(node.Value);
								break;

							case "L1L2L3":
								L1L2L3 = bool.Parse(node.Value);
								break;

							default:
								// Unknown names are logged and skipped without stopping the loop.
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
			// The parent's GetErrors appends this copy after its own warnings.
			return new List<ErrorWarning>(ErrorWarnings);
		}
		/// <summary>
		/// Called by the parent's Dispose; a second call finds the list null and does nothing.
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
