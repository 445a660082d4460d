/*
 * Holds two boolean flags, Summary and Detail, with a warning list filled while loading XML.
 * GetXml and LoadXml use the same element names, so a written element loads back cleanly. LoadXml
 * sets only the flags it finds and records problems as warnings instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
	public class Test_StateClass : IDisposable
	{
        public Test_StateClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public Test_StateClass(Test_StateClass other)
        {
            // Both flags are copied by value, so the copy changes independently of the source.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Summary = other.Summary;
            Detail = other.Detail;
        }

        ~Test_StateClass()
		{
		}
        public string TagName
        {
            get
            {
                return "Test_StateClass";
            }
        }
		
		public List<ErrorWarning> ErrorWarnings { get; set; }
		
		public bool Summary { get; set; }
		public bool Detail { get; set; }
		public bool _checked
		{
			// True when Summary, Detail, or both are set.
			get { return Summary || Detail;}
		}
		
		public Test_StateClass Clone()
		{
			return new Test_StateClass(this);
		}
		
		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));
			// Each flag is stored as "true" or "false", text that bool.Parse reads back.
			xElement.Add(new XElement(XName.Get("Summary"), Summary));
			xElement.Add(new XElement(XName.Get("Detail"), Detail));
			return xElement;
		}

		public void  LoadXml(XElement xElement)
		{
			try
			{
	            // A null or wrongly named element gives a warning and an early return, so both
	            // flags keep their values.
	            if (xElement?.Name != TagName)
    	        {
			        ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			        return;
        	    }
				// Each child node is cast to XElement, so a non-element child throws into the
				// catch.
				for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
	            {
	                switch (xElement2.Name.LocalName)
	                {
	                    case "Summary":
				            // bool.Parse takes "True" or "false" in any case, but "0" throws; if
				            // Summary comes first it keeps its new value while Detail is left
				            // unread.
				            Summary = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Detail":
				            Detail = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    default:
			                // An unknown child is warned about with its path and skipped, and the
			                // loop carries on with the next sibling.
			                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement2, "/", false), ErrorWarningTypes.Warning));
	                        break;
	                }
	            }
			}
			catch
			{
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}
		
		public void ClearErrors()
		{
            ErrorWarnings.Clear();
		}
		
		public List<ErrorWarning> GetErrors()
		{
			// A copy is returned, so callers cannot change ErrorWarnings through it.
			return new List<ErrorWarning>(ErrorWarnings);
		}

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
	}
}
