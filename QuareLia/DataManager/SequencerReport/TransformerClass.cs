/*
 * Holds boolean option flags grouped by test section and moves them to and from XML.
 * TransformerClass creates one object per section in its constructor and forwards cloning, XML
 * writing and reading, warning collection and disposal to the sections, always in the same section
 * order. The four section classes declared here each keep five flags plus their own list of
 * ErrorWarning entries. LoadXml records problems as warnings instead of throwing.
 * TransformerClass.GetErrors gathers its own list followed by the sections' lists. The sections
 * must exist before any other member is used, and once Dispose sets them to null the object cannot
 * be used again.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.SequencerReport
{
	/// <summary>
	/// Its XML nests each section's own root inside a wrapper named after the property, e.g.
	/// &lt;TransformerClass&gt;&lt;Magnetic_Balance&gt;&lt;Magnetic_BalanceClass&gt;...&lt;/Magnetic_BalanceClass&gt;&lt;/Magnetic_Balance&gt;...&lt;/TransformerClass&gt;.
	/// </summary>
	public class TransformerClass : IDisposable
	{
		#region Con- and Destructors

		public TransformerClass()
		{
			// The sections are created here because the other members use them without a null
			// check. Within this class only LoadXml adds entries to ErrorWarnings.
			ErrorWarnings = new List<ErrorWarning>();
			{
				Turns_Ratio_and_Vector_Group_Test = new Turns_Ratio_and_Vector_Group_TestClass();
				Magnetic_Balance = new Magnetic_BalanceClass();
				Winding_Resistance_Test = new Winding_Resistance_TestClass();
				Continuity_TapChanger = new Continuity_TapChangerClass();
				Leakage_Reactance = new Leakage_ReactanceClass();
				Demagnetize = new DemagnetizeClass();
				Vector_Group_Check = new Vector_Group_CheckClass();
			}
		}


		public TransformerClass(TransformerClass other)
		{
			// Throws NullReferenceException if other is null, or if any of its sections is null,
			// as happens after other.Dispose().
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			// Calls Clone on each section instead of copying the reference, so the copy does not
			// share section objects through these properties.
			Turns_Ratio_and_Vector_Group_Test = other.Turns_Ratio_and_Vector_Group_Test.Clone();
			Magnetic_Balance = other.Magnetic_Balance.Clone();
			Winding_Resistance_Test = other.Winding_Resistance_Test.Clone();
			Continuity_TapChanger = other.Continuity_TapChanger.Clone();
			Leakage_Reactance = other.Leakage_Reactance.Clone();
			Demagnetize = other.Demagnetize.Clone();
			Vector_Group_Check = other.Vector_Group_Check.Clone();
		}


		~TransformerClass()
		{
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Properties

		public string TagName
		{
			get { return "TransformerClass"; }
		}

		/// <summary>
		/// Holds only this level's warnings; GetErrors merges in the sections' warnings. Dispose
		/// sets this to null.
		/// </summary>
		public List<ErrorWarning> ErrorWarnings { get; set; }

		public Turns_Ratio_and_Vector_Group_TestClass Turns_Ratio_and_Vector_Group_Test { get; set; }
		public Magnetic_BalanceClass Magnetic_Balance { get; set; }
		public Winding_Resistance_TestClass Winding_Resistance_Test { get; set; }
		public Continuity_TapChangerClass Continuity_TapChanger { get; set; }
		public Leakage_ReactanceClass Leakage_Reactance { get; set; }
		public DemagnetizeClass Demagnetize { get; set; }
		public Vector_Group_CheckClass Vector_Group_Check { get; set; }

		public bool _checked
		{
			// True as soon as any one section reads as checked. For example, if only
			// Magnetic_Balance.Wiring is true, the whole transformer reads as checked.
			get { return Turns_Ratio_and_Vector_Group_Test._checked || Magnetic_Balance._checked || Winding_Resistance_Test._checked || Continuity_TapChanger._checked || Leakage_Reactance._checked || Demagnetize._checked || Vector_Group_Check._checked; }
			internal set
			{
				// Pushes the same value into all seven sections, and each section applies it
				// through its own setter. Only code in the same assembly can set this.
				Turns_Ratio_and_Vector_Group_Test._checked = Magnetic_Balance._checked = Winding_Resistance_Test._checked = Continuity_TapChanger._checked = Leakage_Reactance._checked = Demagnetize._checked = Vector_Group_Check._checked = value;
			}
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Public Functions

		public TransformerClass Clone()
		{
			return new TransformerClass(this);
		}

		/// <summary>
		/// Writes one wrapper per section in a fixed order, each holding that section's root
		/// element. LoadXml expects exactly this nesting. forReport is passed on unchanged; the
		/// section classes declared in this file do not read it.
		/// </summary>
		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Turns_Ratio_and_Vector_Group_Test"), Turns_Ratio_and_Vector_Group_Test.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Magnetic_Balance"), Magnetic_Balance.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Winding_Resistance_Test"), Winding_Resistance_Test.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Continuity_TapChanger"), Continuity_TapChanger.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Leakage_Reactance"), Leakage_Reactance.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Demagnetize"), Demagnetize.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Vector_Group_Check"), Vector_Group_Check.GetXml(forReport)));
			return xElement;
		}

		/// <summary>
		/// Updates the existing sections in place. A section with no wrapper keeps its current
		/// values. A repeated wrapper is loaded again, so the last one wins. Nothing is thrown to
		/// the caller; problems become Warning entries.
		/// </summary>
		public void LoadXml(XElement xElement)
		{
			try
			{
				// XName compares namespace and local name, and the string converts to an XName
				// with no namespace, so the root must be an un-namespaced TransformerClass
				// element. A null xElement fails here too and reaches the else branch with an
				// empty name and path.
				if (xElement?.Name == this.TagName)
				{
					// Each child node is cast to XElement, so children are expected to be
					// elements. If a cast throws, the catch logs one warning for the root and
					// skips the remaining children, while sections already loaded keep their new
					// values.
					for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
					{
						switch (child.Name.LocalName)
						{
							case "Turns_Ratio_and_Vector_Group_Test":
								// The `as` cast yields null when the wrapper has no first node or
								// it is not an element.
								// Turns_Ratio_and_Vector_Group_TestClass.LoadXml then logs the
								// warning in the section's own list, not here.
								Turns_Ratio_and_Vector_Group_Test.LoadXml(child.FirstNode as XElement);
								continue;
							case "Magnetic_Balance":
								Magnetic_Balance.LoadXml(child.FirstNode as XElement);
								continue;
							case "Winding_Resistance_Test":
								Winding_Resistance_Test.LoadXml(child.FirstNode as XElement);
								continue;
							case "Continuity_TapChanger":
								Continuity_TapChanger.LoadXml(child.FirstNode as XElement);
								continue;
							case "Leakage_Reactance":
								Leakage_Reactance.LoadXml(child.FirstNode as XElement);
								continue;
							case "Demagnetize":
								Demagnetize.LoadXml(child.FirstNode as XElement);
								continue;
							case "Vector_Group_Check":
								Vector_Group_Check.LoadXml(child.FirstNode as XElement);
								continue;
						}
						// Reached only when no case matched, since every case ends in continue.
						// The warning carries this root's name and the unknown child's path from
						// Utilities.GetPath.
						ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
					}
				}
				else
				{
					ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				// Exceptions from the node casts, or any that a section load lets through, are
				// logged as the same warning as a wrong root.
				ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}

		/// <summary>
		/// Call this before LoadXml when only the warnings from that load are wanted, because
		/// LoadXml only appends.
		/// </summary>
		public void ClearErrors()
		{
			ErrorWarnings.Clear();
			Turns_Ratio_and_Vector_Group_Test.ClearErrors();
			Magnetic_Balance.ClearErrors();
			Winding_Resistance_Test.ClearErrors();
			Continuity_TapChanger.ClearErrors();
			Leakage_Reactance.ClearErrors();
			Demagnetize.ClearErrors();
			Vector_Group_Check.ClearErrors();
		}

		public List<ErrorWarning> GetErrors()
		{
			// Starts from a copy of this level's list, so changing the result leaves ErrorWarnings
			// untouched. Section warnings follow in the same order GetXml writes the sections.
			List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
			errorWarnings.AddRange(Turns_Ratio_and_Vector_Group_Test.GetErrors());
			errorWarnings.AddRange(Magnetic_Balance.GetErrors());
			errorWarnings.AddRange(Winding_Resistance_Test.GetErrors());
			errorWarnings.AddRange(Continuity_TapChanger.GetErrors());
			errorWarnings.AddRange(Leakage_Reactance.GetErrors());
			errorWarnings.AddRange(Demagnetize.GetErrors());
			errorWarnings.AddRange(Vector_Group_Check.GetErrors());
			return errorWarnings;
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		#region IDisposable Support

		public void Dispose()
		{
			// Exceptions are swallowed by the empty catch. A second Dispose does nothing, because
			// every call is null-conditional. Afterwards every member except TagName throws when
			// used, because the references it dereferences are now null.
			try
			{
				ErrorWarnings?.Clear();
				ErrorWarnings = null;

				Turns_Ratio_and_Vector_Group_Test?.Dispose(); Turns_Ratio_and_Vector_Group_Test = null;
				Magnetic_Balance?.Dispose(); Magnetic_Balance = null;
				Winding_Resistance_Test?.Dispose(); Winding_Resistance_Test = null;
				Continuity_TapChanger?.Dispose(); Continuity_TapChanger = null;
				Leakage_Reactance?.Dispose(); Leakage_Reactance = null;
				Demagnetize?.Dispose(); Demagnetize = null;
				Vector_Group_Check?.Dispose(); Vector_Group_Check = null;

			}
			catch
			{
			}
		}

		#endregion
	}

	/// <summary>
	/// Five independent flags. The four section classes in this file differ only in TagName, which
	/// is also the XML root name they write and require.
	/// </summary>
	public class Turns_Ratio_and_Vector_Group_TestClass : IDisposable
	{
		#region Con- and Destructors

		public Turns_Ratio_and_Vector_Group_TestClass()
		{
			// The flags default to false, so a new section reads as unchecked until it is set or
			// loaded.
			ErrorWarnings = new List<ErrorWarning>();
		}


		public Turns_Ratio_and_Vector_Group_TestClass(Turns_Ratio_and_Vector_Group_TestClass other)
		{
			// The flags are bools and are copied by value; only the warning list goes through
			// Utilities.Clone.
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Test_Setting = other.Test_Setting;
			Wiring = other.Wiring;
			Assessment = other.Assessment;
			Cursor_Data = other.Cursor_Data;
			Signal_View = other.Signal_View;
		}


		~Turns_Ratio_and_Vector_Group_TestClass()
		{
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Properties

		public string TagName
		{
			get { return "Turns_Ratio_and_Vector_Group_TestClass"; }
		}

		public List<ErrorWarning> ErrorWarnings { get; set; }

		public bool Test_Setting { get; set; }
		public bool Wiring { get; set; }
		public bool Assessment { get; set; }
		public bool Cursor_Data { get; set; }
		public bool Signal_View { get; set; }

		public bool _checked
		{
			// For example, Wiring=true with the rest false gives true; only all five false gives
			// false.
			get { return Test_Setting ||Wiring ||Assessment ||Cursor_Data ||Signal_View; }
			internal set
			{
				// Setting false clears all five flags, so the next read gives false. Setting true
				// makes all five true.
				Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
			}
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Public Functions

		public Turns_Ratio_and_Vector_Group_TestClass Clone()
		{
			return new Turns_Ratio_and_Vector_Group_TestClass(this);
		}

		/// <summary>
		/// LINQ to XML writes the bools as lowercase "true" and "false", which bool.Parse in
		/// LoadXml accepts, so a GetXml followed by LoadXml restores the same flags.
		/// </summary>
		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
			xElement.Add(new XElement(XName.Get("Wiring"), Wiring));
			xElement.Add(new XElement(XName.Get("Assessment"), Assessment));
			xElement.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
			xElement.Add(new XElement(XName.Get("Signal_View"), Signal_View));
			return xElement;
		}

		/// <summary>
		/// Unlike TransformerClass, each flag is read from the text of its own element, not from a
		/// nested first node.
		/// </summary>
		public void LoadXml(XElement xElement)
		{
			try
			{
				if (xElement?.Name == this.TagName)
				{
					for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
					{
						switch (child.Name.LocalName)
						{
							case "Test_Setting":
								// bool.Parse accepts "true" or "false" in any case, with
								// surrounding whitespace, but throws FormatException for text such
								// as "1" or "yes". The catch then logs one warning and skips the
								// remaining children, while flags already parsed keep their new
								// values.
								Test_Setting = bool.Parse(child.Value);
								continue;
							case "Wiring":
								Wiring = bool.Parse(child.Value);
								continue;
							case "Assessment":
								Assessment = bool.Parse(child.Value);
								continue;
							case "Cursor_Data":
								Cursor_Data = bool.Parse(child.Value);
								continue;
							case "Signal_View":
								Signal_View = bool.Parse(child.Value);
								continue;
						}
						// The parent name is logged together with the path of the unrecognised
						// child, so a misspelled flag element is reported but does not stop
						// loading the others.
						ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
					}
				}
				else
				{
					// A null or wrongly named root leaves every flag unchanged. For null input,
					// the name and path are empty strings.
					ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}

		/// <summary>
		/// Only this section's list; TransformerClass.ClearErrors calls this.
		/// </summary>
		public void ClearErrors()
		{
			ErrorWarnings.Clear();
		}

		public List<ErrorWarning> GetErrors()
		{
			// Returns a copy, so the caller may change it freely. TransformerClass.GetErrors
			// appends these entries after its own.
			return new List<ErrorWarning>(ErrorWarnings);
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		#region IDisposable Support

		public void Dispose()
		{
			// Only the warning list is released. The flags stay readable, but any later call that
			// has to record, clear or copy warnings throws, because ErrorWarnings is null.
			try
			{
				ErrorWarnings?.Clear();
				ErrorWarnings = null;

			}
			catch
			{
			}
		}

		#endregion
	}

	/// <summary>
	/// Same flags, XML layout and warning handling as Turns_Ratio_and_Vector_Group_TestClass.
	/// Because only TagName differs, a Turns_Ratio_and_Vector_Group_TestClass element passed here
	/// is rejected as invalid.
	/// </summary>
	public class Magnetic_BalanceClass : IDisposable
	{
		#region Con- and Destructors

		public Magnetic_BalanceClass()
		{
			ErrorWarnings = new List<ErrorWarning>();
		}


		public Magnetic_BalanceClass(Magnetic_BalanceClass other)
		{
			// Throws NullReferenceException when other is null, since other.ErrorWarnings is read
			// first.
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Test_Setting = other.Test_Setting;
			Wiring = other.Wiring;
			Assessment = other.Assessment;
			Cursor_Data = other.Cursor_Data;
			Signal_View = other.Signal_View;
		}


		~Magnetic_BalanceClass()
		{
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Properties

		public string TagName
		{
			// GetXml writes this name as the root and LoadXml requires it, so renaming it stops
			// existing XML from loading.
			get { return "Magnetic_BalanceClass"; }
		}

		public List<ErrorWarning> ErrorWarnings { get; set; }

		public bool Test_Setting { get; set; }
		public bool Wiring { get; set; }
		public bool Assessment { get; set; }
		public bool Cursor_Data { get; set; }
		public bool Signal_View { get; set; }

		public bool _checked
		{
			// TransformerClass._checked ORs this result with those of the other sections.
			get { return Test_Setting ||Wiring ||Assessment ||Cursor_Data ||Signal_View; }
			internal set
			{
				Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
			}
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Public Functions

		public Magnetic_BalanceClass Clone()
		{
			return new Magnetic_BalanceClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			// With only Assessment true the output is
			// <Magnetic_BalanceClass><Test_Setting>false</Test_Setting><Wiring>false</Wiring><Assessment>true</Assessment><Cursor_Data>false</Cursor_Data><Signal_View>false</Signal_View></Magnetic_BalanceClass>.
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
			xElement.Add(new XElement(XName.Get("Wiring"), Wiring));
			xElement.Add(new XElement(XName.Get("Assessment"), Assessment));
			xElement.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
			xElement.Add(new XElement(XName.Get("Signal_View"), Signal_View));
			return xElement;
		}

		public void LoadXml(XElement xElement)
		{
			try
			{
				// An empty root has no FirstNode, so the loop body never runs and all flags keep
				// their values without any warning.
				if (xElement?.Name == this.TagName)
				{
					for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
					{
						switch (child.Name.LocalName)
						{
							case "Test_Setting":
								Test_Setting = bool.Parse(child.Value);
								continue;
							case "Wiring":
								Wiring = bool.Parse(child.Value);
								continue;
							case "Assessment":
								Assessment = bool.Parse(child.Value);
								continue;
							case "Cursor_Data":
								Cursor_Data = bool.Parse(child.Value);
								continue;
							case "Signal_View":
								Signal_View = bool.Parse(child.Value);
								continue;
						}
						// A duplicate known element, by contrast, raises no warning; it is parsed
						// again and overwrites the earlier value.
						ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
					}
				}
				else
				{
					ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				// One warning covers the whole load, however many children were left unread.
				ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}

		public void ClearErrors()
		{
			ErrorWarnings.Clear();
		}

		public List<ErrorWarning> GetErrors()
		{
			return new List<ErrorWarning>(ErrorWarnings);
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		#region IDisposable Support

		public void Dispose()
		{
			try
			{
				ErrorWarnings?.Clear();
				ErrorWarnings = null;

			}
			catch
			{
			}
		}

		#endregion
	}

	/// <summary>
	/// Third section in TransformerClass's order. It behaves like Magnetic_BalanceClass apart from
	/// TagName.
	/// </summary>
	public class Winding_Resistance_TestClass : IDisposable
	{
		#region Con- and Destructors

		public Winding_Resistance_TestClass()
		{
			ErrorWarnings = new List<ErrorWarning>();
		}


		public Winding_Resistance_TestClass(Winding_Resistance_TestClass other)
		{
			// The warnings go through Utilities.Clone, so the copy does not receive this same list
			// object by plain assignment.
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Test_Setting = other.Test_Setting;
			Wiring = other.Wiring;
			Assessment = other.Assessment;
			Cursor_Data = other.Cursor_Data;
			Signal_View = other.Signal_View;
		}


		~Winding_Resistance_TestClass()
		{
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Properties

		public string TagName
		{
			// Must match the element name nested inside the Winding_Resistance_Test wrapper, or
			// the transformer-level load logs an invalid element for this section.
			get { return "Winding_Resistance_TestClass"; }
		}

		public List<ErrorWarning> ErrorWarnings { get; set; }

		public bool Test_Setting { get; set; }
		public bool Wiring { get; set; }
		public bool Assessment { get; set; }
		public bool Cursor_Data { get; set; }
		public bool Signal_View { get; set; }

		public bool _checked
		{
			// Cursor_Data alone being true is enough for this getter to return true.
			get { return Test_Setting ||Wiring ||Assessment ||Cursor_Data ||Signal_View; }
			internal set
			{
				Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
			}
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Public Functions

		public Winding_Resistance_TestClass Clone()
		{
			return new Winding_Resistance_TestClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			// The write order is fixed here, but LoadXml matches children by name, so XML with the
			// children reordered still loads.
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
			xElement.Add(new XElement(XName.Get("Wiring"), Wiring));
			xElement.Add(new XElement(XName.Get("Assessment"), Assessment));
			xElement.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
			xElement.Add(new XElement(XName.Get("Signal_View"), Signal_View));
			return xElement;
		}

		public void LoadXml(XElement xElement)
		{
			try
			{
				if (xElement?.Name == this.TagName)
				{
					// Missing flag elements are not reset to false. For example, XML without
					// Signal_View leaves the current Signal_View as it was.
					for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
					{
						switch (child.Name.LocalName)
						{
							case "Test_Setting":
								Test_Setting = bool.Parse(child.Value);
								continue;
							case "Wiring":
								Wiring = bool.Parse(child.Value);
								continue;
							case "Assessment":
								Assessment = bool.Parse(child.Value);
								continue;
							case "Cursor_Data":
								Cursor_Data = bool.Parse(child.Value);
								continue;
							case "Signal_View":
								Signal_View = bool.Parse(child.Value);
								continue;
						}
						// Comments or text between flag elements never get here; the cast on the
						// loop line throws first and the catch takes over.
						ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
					}
				}
				else
				{
					ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				// The warning names the root element and its path, not the child that failed to
				// parse.
				ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}

		/// <summary>
		/// Call this before loading when earlier warnings should not be reported again.
		/// </summary>
		public void ClearErrors()
		{
			ErrorWarnings.Clear();
		}

		public List<ErrorWarning> GetErrors()
		{
			// Copying prevents callers from clearing or extending this section's list through the
			// result.
			return new List<ErrorWarning>(ErrorWarnings);
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		#region IDisposable Support

		public void Dispose()
		{
			// The flags are kept after disposal; only ErrorWarnings is cleared and set to null.
			try
			{
				ErrorWarnings?.Clear();
				ErrorWarnings = null;

			}
			catch
			{
			}
		}

		#endregion
	}

	/// <summary>
	/// Fourth section in TransformerClass's order, with the same behaviour as the other flag
	/// sections apart from TagName.
	/// </summary>
	public class Continuity_TapChangerClass : IDisposable
	{
		#region Con- and Destructors

		public Continuity_TapChangerClass()
		{
			ErrorWarnings = new List<ErrorWarning>();
		}


		public Continuity_TapChangerClass(Continuity_TapChangerClass other)
		{
			// The five flags are copied with plain assignments, so later changes to either object
			// do not affect the other.
			ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
			Test_Setting = other.Test_Setting;
			Wiring = other.Wiring;
			Assessment = other.Assessment;
			Cursor_Data = other.Cursor_Data;
			Signal_View = other.Signal_View;
		}


		~Continuity_TapChangerClass()
		{
		}

		#endregion

		////////////////////////////////////////////////////////////////////////
		#region Properties

		public string TagName
		{
			// Compared with the root name in LoadXml, including letter case.
			get { return "Continuity_TapChangerClass"; }
		}

		public List<ErrorWarning> ErrorWarnings { get; set; }

		public bool Test_Setting { get; set; }
		public bool Wiring { get; set; }
		public bool Assessment { get; set; }
		public bool Cursor_Data { get; set; }
		public bool Signal_View { get; set; }

		public bool _checked
		{
			// The flags are combined with OR, so the order of the operands does not change the
			// result.
			get { return Test_Setting ||Wiring ||Assessment ||Cursor_Data ||Signal_View; }
			internal set
			{
				Test_Setting = Wiring = Assessment = Cursor_Data = Signal_View = value;
			}
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region Public Functions

		public Continuity_TapChangerClass Clone()
		{
			return new Continuity_TapChangerClass(this);
		}

		public XElement GetXml(bool forReport = false)
		{
			// forReport has no effect here; the same five elements are written either way.
			XElement xElement = new XElement(XName.Get(this.TagName));
			xElement.Add(new XElement(XName.Get("Test_Setting"), Test_Setting));
			xElement.Add(new XElement(XName.Get("Wiring"), Wiring));
			xElement.Add(new XElement(XName.Get("Assessment"), Assessment));
			xElement.Add(new XElement(XName.Get("Cursor_Data"), Cursor_Data));
			xElement.Add(new XElement(XName.Get("Signal_View"), Signal_View));
			return xElement;
		}

		public void LoadXml(XElement xElement)
		{
			try
			{
				// The null-conditional check sends a null root to the else branch instead of
				// throwing.
				if (xElement?.Name == this.TagName)
				{
					for (XElement child = (XElement)xElement.FirstNode; child != null; child = (XElement)child.NextNode)
					{
						switch (child.Name.LocalName)
						{
							case "Test_Setting":
								// Values in the XML overwrite the current flags one element at a
								// time, in document order.
								Test_Setting = bool.Parse(child.Value);
								continue;
							case "Wiring":
								Wiring = bool.Parse(child.Value);
								continue;
							case "Assessment":
								Assessment = bool.Parse(child.Value);
								continue;
							case "Cursor_Data":
								Cursor_Data = bool.Parse(child.Value);
								continue;
							case "Signal_View":
								Signal_View = bool.Parse(child.Value);
								continue;
						}
						// Unknown names add a warning but do not stop the loop, so later known
						// flags are still read.
						ErrorWarnings.Add(new ErrorWarning("Unknown element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(child, "/", false), ErrorWarningTypes.Warning));
					}
				}
				else
				{
					ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
				}
			}
			catch
			{
				// Catching here keeps TransformerClass.LoadXml going on to the next section after
				// a bad flag value.
				ErrorWarnings.Add(new ErrorWarning("Invalid element", this.TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}

		public void ClearErrors()
		{
			// The list object is kept and only emptied, so references to it that callers already
			// hold see it empty.
			ErrorWarnings.Clear();
		}

		public List<ErrorWarning> GetErrors()
		{
			// The result is a new list even when there are no warnings; it is empty, never null,
			// while ErrorWarnings is set.
			return new List<ErrorWarning>(ErrorWarnings);
		}

		#endregion

		////////////////////////////////////////////////////////////////////////

		#region IDisposable Support

		public void Dispose()
		{
			// The empty catch swallows any exception from clearing the list.
			try
			{
				ErrorWarnings?.Clear();
				ErrorWarnings = null;

			}
			catch
			{
			}
		}

		#endregion
	}
}
