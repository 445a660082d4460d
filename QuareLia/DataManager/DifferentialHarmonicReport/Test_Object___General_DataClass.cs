/*
 * Combines a Device_SettingsClass child with its own Other_RIO_Functions flag under one element.
 * It passes writing, loading, error gathering and disposal on to the child. The child is written
 * inside a "Device_Settings" wrapper element, and LoadXml unwraps it before passing the inner
 * element down. Warnings raised while reading the child stay in the child's list, and GetErrors
 * merges them with this object's own.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialHarmonicReport
{
	public class Test_Object___General_DataClass : IDisposable
	{
        public Test_Object___General_DataClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Device_Settings = new Device_SettingsClass();
        }

        public Test_Object___General_DataClass(Test_Object___General_DataClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            // The child is cloned into a new instance, so the copy never shares its
            // Device_Settings object with the source.
            Device_Settings = other.Device_Settings.Clone();
            Other_RIO_Functions = other.Other_RIO_Functions;
        }

        ~Test_Object___General_DataClass()
		{
		}
        public string TagName
        {
            get
            {
                return "Test_Object___General_DataClass";
            }
        }
		
		public List<ErrorWarning> ErrorWarnings { get; set; }
		
		public Device_SettingsClass Device_Settings { get; set; }
		public bool Other_RIO_Functions { get; set; }
		public bool _checked
		{
			// True if any flag in Device_Settings is set or Other_RIO_Functions is true.
			get { return Device_Settings._checked || Other_RIO_Functions;}
		}
		
		public Test_Object___General_DataClass Clone()
		{
			return new Test_Object___General_DataClass(this);
		}
		
		public XElement GetXml(bool forReport = false)
		{
			XElement xElement = new XElement(XName.Get(TagName));
			// This nests as Test_Object___General_DataClass, then Device_Settings, then
			// Device_SettingsClass with its seven flag elements.
			xElement.Add(new XElement(XName.Get("Device_Settings"), Device_Settings.GetXml(forReport)));
			xElement.Add(new XElement(XName.Get("Other_RIO_Functions"), Other_RIO_Functions));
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
	                    case "Device_Settings":
				            // The wrapper's FirstNode must be the child's element; an empty
				            // wrapper passes null, and the child records an invalid-element
				            // warning in its own list.
				            Device_Settings.LoadXml(xElement2.FirstNode as XElement);
	                        continue;
			        	
	                    case "Other_RIO_Functions":
				            // Text that is not a bool throws here and ends the loop in the catch,
				            // so later children are not read.
				            Other_RIO_Functions = bool.Parse(xElement2.Value);
	                        continue;
			        	
	                    default:
			                // An unknown name is warned about with the child's path and skipped.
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
			// Clearing reaches the child as well, so a following GetErrors starts empty at both
			// levels.
			Device_Settings.ClearErrors();
		}
		
		public List<ErrorWarning> GetErrors()
		{
			List<ErrorWarning> erl = new List<ErrorWarning>(ErrorWarnings);
			// The child's warnings follow this object's own in the returned list.
			erl.AddRange(Device_Settings.GetErrors());
			return erl;
		}

		public void Dispose()
		{
			try
			{
		        ErrorWarnings?.Clear();
		        ErrorWarnings = null;
		        // The child is disposed before being dropped, so its warning list is released as
		        // well.
		        Device_Settings?.Dispose();
		        Device_Settings = null;
			}
			catch
			{
			}
		}
	}
}
