/*
 * Forms the top of a tree of selection objects: four child sections (Shot_Test, Check_Test,
 * Search_Test, Final_Shots) plus a DC_Power_Graph flag. Every operation is passed down the tree.
 * GetXml nests each child's element inside a wrapper, and LoadXml unwraps it and delegates by
 * element name. GetErrors and ClearErrors collect or reset each child's list, and Dispose releases
 * the children and sets them to null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DistanceReport
{
	public class Test_ResultsClass : IDisposable
	{
		/// <summary>
		/// The children are built up front because the rest of the class calls into them without
		/// null checks.
		/// </summary>
		public Test_ResultsClass()
		{
            ErrorWarnings = new List<ErrorWarning>();
            Shot_Test = new Shot_TestClass();
            Check_Test = new Check_TestClass();
            Search_Test = new Search_TestClass();
            Final_Shots = new Final_ShotsClass();
        }

		/// <summary>
		/// Needs other and all four of its children to be non-null, so a disposed object cannot be
		/// copied; each child comes from its own Clone.
		/// </summary>
		public Test_ResultsClass(Test_ResultsClass other)
		{
			ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
			Shot_Test = other.Shot_Test.Clone();
			Check_Test = other.Check_Test.Clone();
			Search_Test = other.Search_Test.Clone();
			Final_Shots = other.Final_Shots.Clone();
			DC_Power_Graph = other.DC_Power_Graph;
		}

		~Test_ResultsClass()
		{
		}

		public string TagName
		{   // Used as the XML element name.
            get
			{
				return "Test_ResultsClass";
			}
		}

		public List<ErrorWarning> ErrorWarnings
		{
			get;
			set;
		}
		#region Public UTF members

		public Shot_TestClass Shot_Test
		{   // Gets or sets the Shot Test settings.
			get;
			set;
		}
		public Check_TestClass Check_Test
		{   // Gets or sets the Check Test settings.
			get;
			set;
		}
		public Search_TestClass Search_Test
		{   // Gets or sets the Search Test settings.
			get;
			set;
		}
		public Final_ShotsClass Final_Shots
		{   // Gets or sets the Final Shots settings.
			get;
			set;
		}
		public bool DC_Power_Graph
		{   // Gets or sets whether there is a DC graph.
			get;
			set;
		}

		public bool _checked
		{   // Whether there's any information.
			get
			{
				// Example: DC_Power_Graph false and only Final_Shots reporting _checked still
				// gives true.
				return Shot_Test._checked || Check_Test._checked || Search_Test._checked || Final_Shots._checked || DC_Power_Graph ;
			}
		}
		#endregion 

		public Test_ResultsClass Clone()
		{
			return new Test_ResultsClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));

			// forReport is passed on unchanged to every child's GetXml.
			xElement.Add(new XElement(XName.Get("Shot_Test"),Shot_Test.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Check_Test"),Check_Test.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Search_Test"),Search_Test.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Final_Shots"),Final_Shots.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("DC_Power_Graph"),DC_Power_Graph));
			return xElement;
		}
		public void LoadXml(XElement xElement)
		{
			try
			{
				if (xElement?.Name == TagName)
				{
					// Children are read in any order; a non-element child makes the cast throw and
					// ends the loop in the catch.
					for (XElement node = (XElement)xElement.FirstNode; node != null; node = (XElement)node.NextNode)
					{
						switch (node.Name.LocalName)
						{
							case "Shot_Test":
								// The wrapper's first node is the child's own element; if the
								// wrapper is empty, the child receives null and logs the warning
								// in its own list.
								Shot_Test.LoadXml(node.FirstNode as XElement);
								break;

							case "Check_Test":
								Check_Test.LoadXml(node.FirstNode as XElement);
								break;

							case "Search_Test":
								Search_Test.LoadXml(node.FirstNode as XElement);
								break;

							case "Final_Shots":
								Final_Shots.LoadXml(node.FirstNode as XElement);
								break;

							case "DC_Power_Graph":
								// Example: a value of 1 makes bool.Parse throw, so one Invalid
								// element warning is added and any sections after this element are
								// not loaded.
								DC_Power_Graph = bool.Parse(node.Value);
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
			// LoadXml never empties these lists, so call this before loading again to drop old
			// warnings.
			ErrorWarnings.Clear();
			Shot_Test.ClearErrors();
			Check_Test.ClearErrors();
			Search_Test.ClearErrors();
			Final_Shots.ClearErrors();
		}
		public List<ErrorWarning> GetErrors()
		{   // Gets any errors.
			// Order of the result: own warnings, then those of Shot_Test, Check_Test, Search_Test
			// and Final_Shots.
			List<ErrorWarning> errors =new List<ErrorWarning>(ErrorWarnings);
			errors.AddRange(Shot_Test.GetErrors());
			errors.AddRange(Check_Test.GetErrors());
			errors.AddRange(Search_Test.GetErrors());
			errors.AddRange(Final_Shots.GetErrors());
			return errors;
		}
		public void Dispose()
		{
			try
			{
				if (ErrorWarnings != null)
				{
					ErrorWarnings.Clear();
					ErrorWarnings = null;
				}
				Shot_Test?.Dispose();
				Shot_Test = null;
				Check_Test?.Dispose();
				Check_Test = null;
				Search_Test?.Dispose();
				Search_Test = null;
				Final_Shots?.Dispose();
				Final_Shots = null;
			}
			catch { }
		}
	}
}
