/*
 * Holds four independent boolean flags and a list of warnings gathered while reading XML. GetXml
 * writes the flags as child elements of one element named by TagName, and LoadXml reads that same
 * shape back, so element names in both methods must stay in step. Problems met while loading are
 * added to ErrorWarnings instead of being thrown. GetErrors hands out a copy of that list, and
 * Dispose drops it, so the object is finished once disposed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
	public class CasesClass : IDisposable
	{
        public CasesClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public CasesClass(CasesClass other)
        {
            // The flags are value copies, so setting a flag on the copy never changes the source.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Start_Date_and_Time = other.Start_Date_and_Time;
            End_Date_and_Time = other.End_Date_and_Time;
            Time_Elapsed = other.Time_Elapsed;
            Report_Date_and_Time = other.Report_Date_and_Time;
        }

        ~CasesClass()
		{
		}
        public string TagName
        {
            get
            {
                return "CasesClass";
            }
        }
		
		public List<ErrorWarning> ErrorWarnings { get; set; }
		
		public bool Start_Date_and_Time { get; set; }
		public bool End_Date_and_Time { get; set; }
		public bool Time_Elapsed { get; set; }
		public bool Report_Date_and_Time { get; set; }
		public bool _checked
		{
			// True as soon as any single flag is set: only Time_Elapsed true gives true, while all
			// four false gives false.
			get { return Start_Date_and_Time || End_Date_and_Time || Time_Elapsed || Report_Date_and_Time;}
		}
		
		public CasesClass Clone()
		{
			return new CasesClass(this);
		}
		
		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));
			// The XML text of each bool is "true" or "false", which bool.Parse in LoadXml reads
			// back.
			xElement.Add(new XElement(XName.Get("Start_Date_and_Time"), Start_Date_and_Time));
			xElement.Add(new XElement(XName.Get("End_Date_and_Time"), End_Date_and_Time));
			xElement.Add(new XElement(XName.Get("Time_Elapsed"), Time_Elapsed));
			xElement.Add(new XElement(XName.Get("Report_Date_and_Time"), Report_Date_and_Time));
			return xElement;
		}

		public void  LoadXml(XElement xElement)
		{
			try
			{
	            // A null element or a wrong name is recorded as a warning and nothing is read, so
	            // every flag keeps its current value.
	            if (xElement?.Name != TagName)
    	        {
			        ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			        return;
        	    }
				// Every child node is cast to XElement, so a node that is not an element throws
				// and ends the loop in the catch below.
				for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
	            {
	                switch (xElement2.Name.LocalName)
	                {
	                    case "Start_Date_and_Time":
				            // bool.Parse ignores case and surrounding white space, so " True " is
				            // read, but "1" throws; children before it keep their new values and
				            // later ones are not read.
				            Start_Date_and_Time = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "End_Date_and_Time":
				            End_Date_and_Time = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Time_Elapsed":
				            Time_Elapsed = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Report_Date_and_Time":
				            Report_Date_and_Time = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    default:
			                // An unknown name is only warned about, with the child's own path, and
			                // reading moves on to the next sibling; a repeated known name
			                // overwrites, so the last one wins.
			                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement2, "/", false), ErrorWarningTypes.Warning));
	                        break;
	                }
	            }
			}
			catch
			{
                // Any exception from the loop, such as a failed parse or cast, becomes one warning
                // on the outer element and is not rethrown.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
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
