/*
 * Holds five independent boolean flags and a warning list filled while loading XML. GetXml writes
 * one child element per flag under an element named by TagName. LoadXml reads them back by name in
 * any order and leaves flags with no matching child unchanged. Loading problems are recorded in
 * ErrorWarnings rather than thrown, so callers must check GetErrors to learn whether a load
 * worked.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
	public class Test_Object___Differential_Harmonic_ParametersClass : IDisposable
	{
        public Test_Object___Differential_Harmonic_ParametersClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public Test_Object___Differential_Harmonic_ParametersClass(Test_Object___Differential_Harmonic_ParametersClass other)
        {
            // The flags are copied by value, so later changes to either object's flags stay
            // separate.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Protected_Object = other.Protected_Object;
            CT = other.CT;
            Protection_Device = other.Protection_Device;
            Characteristic = other.Characteristic;
            Custom_Report = other.Custom_Report;
        }

        ~Test_Object___Differential_Harmonic_ParametersClass()
		{
		}
        public string TagName
        {
            get
            {
                return "Test_Object___Differential_Harmonic_ParametersClass";
            }
        }
		
		public List<ErrorWarning> ErrorWarnings { get; set; }
		
		public bool Protected_Object { get; set; }
		public bool CT { get; set; }
		public bool Protection_Device { get; set; }
		public bool Characteristic { get; set; }
		public bool Custom_Report { get; set; }
		public bool _checked
		{
			// True when at least one of the five flags is set; all five false gives false.
			get { return Protected_Object || CT || Protection_Device || Characteristic || Custom_Report;}
		}
		
		public Test_Object___Differential_Harmonic_ParametersClass Clone()
		{
			return new Test_Object___Differential_Harmonic_ParametersClass(this);
		}
		
		public XElement GetXml(bool forReport = false)
		{
			// The element is named by TagName, which is the name LoadXml requires, so GetXml
			// output loads back cleanly.
			XElement xElement = new XElement(XName.Get(TagName));
			xElement.Add(new XElement(XName.Get("Protected_Object"), Protected_Object));
			xElement.Add(new XElement(XName.Get("CT"), CT));
			xElement.Add(new XElement(XName.Get("Protection_Device"), Protection_Device));
			xElement.Add(new XElement(XName.Get("Characteristic"), Characteristic));
			// Each bool is stored as the text "true" or "false".
			xElement.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));
			return xElement;
		}

		public void  LoadXml(XElement xElement)
		{
			try
			{
	            // A null or differently named element is recorded as a warning and nothing is
	            // read.
	            if (xElement?.Name != TagName)
    	        {
			        ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			        return;
        	    }
				// Each child node is cast to XElement, so a child that is not an element throws
				// and stops reading through the catch.
				for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
	            {
	                switch (xElement2.Name.LocalName)
	                {
	                    case "Protected_Object":
				            // A value such as "on" makes bool.Parse throw; children read before it
				            // stay set, and those after it keep their old values.
				            Protected_Object = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "CT":
				            CT = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Protection_Device":
				            Protection_Device = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Characteristic":
				            Characteristic = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Custom_Report":
				            Custom_Report = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    default:
			                // An unknown name adds a warning with that child's path and is
			                // skipped; if a known name appears twice, the second value overwrites
			                // the first.
			                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement2, "/", false), ErrorWarningTypes.Warning));
	                        break;
	                }
	            }
			}
			catch
			{
                // Every exception from the reading loop becomes one warning on the outer element,
                // with nothing rethrown.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}
		
		public void ClearErrors()
		{
            ErrorWarnings.Clear();
		}
		
		public List<ErrorWarning> GetErrors()
		{
			// The caller gets a separate list, so clearing or editing it leaves ErrorWarnings
			// intact.
			return new List<ErrorWarning>(ErrorWarnings);
		}

		public void Dispose()
		{
			try
			{
		        // ErrorWarnings is null afterwards, so the error methods must not be used on a
		        // disposed object.
		        ErrorWarnings?.Clear();
		        ErrorWarnings = null;
			}
			catch
			{
			}
		}
	}
}
