/*
 * Holds seven independent boolean flags plus a warning list filled while reading XML. GetXml emits
 * one child element per flag under an element named by TagName, in a fixed order. LoadXml accepts
 * those children in any order and sets only the flags it finds, so a missing child leaves its flag
 * unchanged. Failures during loading become entries in ErrorWarnings rather than exceptions, and
 * callers read them through GetErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
	public class Device_SettingsClass : IDisposable
	{
        public Device_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        public Device_SettingsClass(Device_SettingsClass other)
        {
            // The list is copied through Utilities.Clone and the seven flags by value, so later
            // changes to the copy's flags leave the source alone.
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Substation_Bay = other.Substation_Bay;
            Device = other.Device;
            Nominal_Value = other.Nominal_Value;
            Residual_Voltage_Current_Factors = other.Residual_Voltage_Current_Factors;
            Limits = other.Limits;
            Debounce_Deglitch_Filters = other.Debounce_Deglitch_Filters;
            Overload_Detection = other.Overload_Detection;
        }

        ~Device_SettingsClass()
		{
		}
        public string TagName
        {
            get
            {
                return "Device_SettingsClass";
            }
        }
		
		public List<ErrorWarning> ErrorWarnings { get; set; }
		
		public bool Substation_Bay { get; set; }
		public bool Device { get; set; }
		public bool Nominal_Value { get; set; }
		public bool Residual_Voltage_Current_Factors { get; set; }
		public bool Limits { get; set; }
		public bool Debounce_Deglitch_Filters { get; set; }
		public bool Overload_Detection { get; set; }
		public bool _checked
		{
			// Any one of the seven flags makes this true; it is false only when every flag is
			// false.
			get { return Substation_Bay || Device || Nominal_Value || Residual_Voltage_Current_Factors || Limits || Debounce_Deglitch_Filters || Overload_Detection;}
		}
		
		public Device_SettingsClass Clone()
		{
			return new Device_SettingsClass(this);
		}
		
		public XElement GetXml(bool forReport = false)
		{
			// The element is always named by TagName, the same name LoadXml checks, so a round
			// trip passes that check.
			XElement xElement = new XElement(XName.Get(TagName));
			xElement.Add(new XElement(XName.Get("Substation_Bay"), Substation_Bay));
			xElement.Add(new XElement(XName.Get("Device"), Device));
			xElement.Add(new XElement(XName.Get("Nominal_Value"), Nominal_Value));
			xElement.Add(new XElement(XName.Get("Residual_Voltage_Current_Factors"), Residual_Voltage_Current_Factors));
			xElement.Add(new XElement(XName.Get("Limits"), Limits));
			xElement.Add(new XElement(XName.Get("Debounce_Deglitch_Filters"), Debounce_Deglitch_Filters));
			// Each flag becomes text "true" or "false", which bool.Parse reads back, so GetXml
			// output loads without warnings.
			xElement.Add(new XElement(XName.Get("Overload_Detection"), Overload_Detection));
			return xElement;
		}

		public void  LoadXml(XElement xElement)
		{
			try
			{
	            // A null input or any other element name adds a warning and returns early, leaving
	            // all seven flags as they were.
	            if (xElement?.Name != TagName)
    	        {
			        ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			        return;
        	    }
				// The loop casts every child node to XElement; a text or comment node among the
				// children throws and ends reading through the catch below.
				for (XElement xElement2 = (XElement)xElement.FirstNode; xElement2 != null; xElement2 = (XElement)xElement2.NextNode)
	            {
	                switch (xElement2.Name.LocalName)
	                {
	                    case "Substation_Bay":
				            // Text that is not a bool, such as "yes", makes bool.Parse throw; with
				            // Device first and Limits second, Device keeps its newly read value
				            // and every later child is left unread.
				            Substation_Bay = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Device":
				            Device = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Nominal_Value":
				            Nominal_Value = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Residual_Voltage_Current_Factors":
				            Residual_Voltage_Current_Factors = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Limits":
				            Limits = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Debounce_Deglitch_Filters":
				            Debounce_Deglitch_Filters = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    case "Overload_Detection":
				            Overload_Detection = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    default:
			                // An unrecognised child adds a warning carrying its own path, and the
			                // loop still goes on to the next sibling.
			                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement2, "/", false), ErrorWarningTypes.Warning));
	                        break;
	                }
	            }
			}
			catch
			{
                // Whatever was thrown inside the try is reduced to one warning on the outer
                // element; the flags read before the failure are not rolled back.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/", false), ErrorWarningTypes.Warning));
			}
		}
		
		public void ClearErrors()
		{
            ErrorWarnings.Clear();
		}
		
		public List<ErrorWarning> GetErrors()
		{
			// A fresh list is returned, so a caller that edits it leaves ErrorWarnings untouched.
			return new List<ErrorWarning>(ErrorWarnings);
		}

		public void Dispose()
		{
			try
			{
		        // After this runs ErrorWarnings is null, so ClearErrors and GetErrors must not be
		        // called on this object again.
		        ErrorWarnings?.Clear();
		        ErrorWarnings = null;
			}
			catch
			{
			}
		}
	}
}
