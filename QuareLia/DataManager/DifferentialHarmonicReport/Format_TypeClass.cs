/*
 * Holds two boolean flags, Persian and Christian, with a warning list filled while reading XML.
 * GetXml and LoadXml share the same element names, so output from one loads cleanly into the
 * other. Nothing stops both flags being true at once.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
	public class Format_TypeClass : IDisposable
	{
        public Format_TypeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public Format_TypeClass(Format_TypeClass other)
        {
            // Both flags are copied by value, so the copy can change independently.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Persian = other.Persian;
            Christian = other.Christian;
        }

        ~Format_TypeClass()
		{
		}
        public string TagName
        {
            get
            {
                return "Format_TypeClass";
            }
        }
		
		public List<ErrorWarning> ErrorWarnings { get; set; }
		
		public bool Persian { get; set; }
		public bool Christian { get; set; }
		public bool _checked
		{
			// Set when either flag is true, including when both are.
			get { return Persian || Christian;}
		}
		
		public Format_TypeClass Clone()
		{
			return new Format_TypeClass(this);
		}
		
		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));
			// Each bool is written as "true" or "false", which LoadXml parses back.
			xElement.Add(new XElement(XName.Get("Persian"), Persian));
			xElement.Add(new XElement(XName.Get("Christian"), Christian));
			return xElement;
		}

		public void  LoadXml(XElement xElement)
		{
			try
			{
	            // A null or wrongly named element adds a warning and returns, so both flags keep
	            // their current values.
	            if (xElement?.Name != TagName)
    	        {
			        ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			        return;
        	    }
				// Each child node is cast to XElement, so any non-element child throws and lands
				// in the catch.
				for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
	            {
	                switch (xElement2.Name.LocalName)
	                {
	                    case "Persian":
				            // bool.Parse is case-insensitive, so "TRUE" is read, but "x" throws;
				            // if Persian comes first it keeps its new value while Christian is
				            // left unread.
				            Persian = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Christian":
				            Christian = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    default:
			                // An unknown child is warned about with its own path and skipped,
			                // while later siblings are still read.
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
			// The copy keeps callers from changing ErrorWarnings through the returned list.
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
