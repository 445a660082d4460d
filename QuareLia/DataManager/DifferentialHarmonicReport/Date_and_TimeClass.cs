/*
 * Groups a Format_TypeClass and a CasesClass under one element, passing XML writing, loading,
 * error gathering and disposal on to them. It also keeps a warning list for problems at its own
 * level. Each child is written inside a wrapper element named after the property. LoadXml unwraps
 * that wrapper before handing the inner element on, so a child's warnings land in the child's own
 * list and reach callers only through GetErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
	public class Date_and_TimeClass : IDisposable
	{
        public Date_and_TimeClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Format_Type = new Format_TypeClass();
            Cases = new CasesClass();
        }

        public Date_and_TimeClass(Date_and_TimeClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // Children go through their own Clone, so the copy owns separate child instances and
            // never shares them with the source.
            Format_Type = other.Format_Type.Clone();
            Cases = other.Cases.Clone();
        }

        ~Date_and_TimeClass()
		{
		}
        public string TagName
        {
            get
            {
                return "Date_and_TimeClass";
            }
        }
		
		public List<ErrorWarning> ErrorWarnings { get; set; }
		
		public Format_TypeClass Format_Type { get; set; }
		public CasesClass Cases { get; set; }
		public bool _checked
		{
			// True if any flag in either child is set.
			get { return Format_Type._checked || Cases._checked;}
		}
		
		public Date_and_TimeClass Clone()
		{
			return new Date_and_TimeClass(this);
		}
		
		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));
			// The result nests as Date_and_TimeClass, then Format_Type, then Format_TypeClass,
			// then the Persian and Christian elements.
			xElement.Add(new XElement(XName.Get("Format_Type"), Format_Type.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Cases"), Cases.GetXml(forReport)));
			return xElement;
		}

		public void  LoadXml(XElement xElement)
		{
			try
			{
	            if (xElement?.Name != TagName)
    	        {
			        ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			        return;
        	    }
				for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
	            {
	                switch (xElement2.Name.LocalName)
	                {
	                    case "Format_Type":
				            // The wrapper's FirstNode is the child's own element; an empty wrapper
				            // passes null, which the child records as an invalid element in its
				            // own list.
				            Format_Type.LoadXml(xElement2.FirstNode as XElement);
	                        continue;
			        	
	                    case "Cases":
				            Cases.LoadXml(xElement2.FirstNode as XElement);
	                        continue;
			        	
	                    default:
			                // Unknown names are warned about with the child's path and skipped,
			                // and reading continues with the next sibling.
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
			Format_Type.ClearErrors();
			Cases.ClearErrors();
		}
		
		public List<ErrorWarning> GetErrors()
		{
			// Warnings come in a fixed order: this object's own, then those of Format_Type, then
			// those of Cases.
			List<ErrorWarning> erl = new List<ErrorWarning>(ErrorWarnings);
			erl.AddRange(Format_Type.GetErrors());
			erl.AddRange(Cases.GetErrors());
			return erl;
		}

		public void Dispose()
		{
			try
			{
		        ErrorWarnings?.Clear();
		        ErrorWarnings = null;
		        // Children are disposed before being dropped, so their warning lists are released
		        // too.
		        Format_Type?.Dispose();
		        Format_Type = null;
		        Cases?.Dispose();
		        Cases = null;
			}
			catch
			{
			}
		}
	}
}
