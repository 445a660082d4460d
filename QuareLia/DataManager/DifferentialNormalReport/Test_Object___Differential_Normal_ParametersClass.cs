/*
 * Combines four bool selections with a nested CharacteristicClass, and delegates to that nested
 * object for its part of copying, XML, the checked state and warnings. GetXml wraps the nested
 * element inside a <Characteristic> element, and LoadXml unwraps it by handing the wrapper's first
 * node down. Each object keeps its own warning list. GetErrors gathers both lists, and ClearErrors
 * and Dispose reach into the nested object as well.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.DifferentialNormalReport
{
    public class Test_Object___Differential_Normal_ParametersClass : IDisposable
    {
        // *******************
        public Test_Object___Differential_Normal_ParametersClass()
        // *******************
        {
            
            ErrorWarnings = new List<ErrorWarning>();
            // Characteristic is created up front, so _checked, GetXml, LoadXml, ClearErrors and
            // GetErrors can call into it without a null check.
            Characteristic = new CharacteristicClass();
            
        }

        public Test_Object___Differential_Normal_ParametersClass(Test_Object___Differential_Normal_ParametersClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Protected_Object = other.Protected_Object;
            CT = other.CT;
            Protection_Device = other.Protection_Device;
            // Clone gives the copy its own CharacteristicClass. Copying the reference instead
            // would let a flag change on one object show up in the other.
            Characteristic = other.Characteristic.Clone();
            Custom_Report = other.Custom_Report;
        }

        // *******************
		~Test_Object___Differential_Normal_ParametersClass()
        // *******************
		{
		}

		public string TagName
        {
            // Root name required by LoadXml and written by GetXml.
            get { return "Test_Object___Differential_Normal_ParametersClass"; }
        }

        public List<ErrorWarning> ErrorWarnings { get; set; }

        public Boolean Protected_Object { get; set; }
        public Boolean CT { get; set; }
        public Boolean Protection_Device { get; set; }

        public CharacteristicClass Characteristic { get; set; }
        public Boolean Custom_Report { get; set; }

        public Boolean _checked
        {
            // Includes the nested state. For example, with all four own flags false but
            // Characteristic.LL true, the result is true.
            get { return Protected_Object || CT || Protection_Device || Characteristic._checked || Custom_Report; }
        }

        // *******************
        public Test_Object___Differential_Normal_ParametersClass Clone()
        // *******************
        { 
            return new Test_Object___Differential_Normal_ParametersClass(this);
        }

        // *******************
        public XElement GetXml(Boolean forReport = false)
        // *******************
        {
            XElement xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Protected_Object"), Protected_Object));
            xElement.Add(new XElement(XName.Get("CT"), CT));
            xElement.Add(new XElement(XName.Get("Protection_Device"), Protection_Device));
            // Produces a two-level shape,
            // <Characteristic><CharacteristicClass>…</CharacteristicClass></Characteristic>, which
            // is the shape LoadXml expects when it unwraps.
            xElement.Add(new XElement(XName.Get("Characteristic"), Characteristic.GetXml(forReport)));
            xElement.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));
            return xElement;
        }

        // *******************
        public void LoadXml(XElement xElement)
        // *******************
        {
            try
            {
                // A missing or wrongly named root leaves both the own flags and the nested object
                // unchanged.
                if (xElement?.Name == XName.Get(TagName))
                {
                    // Children may come in any order. Own flags missing from the XML keep their
                    // previous values.
                    for (XElement childElement = (XElement)xElement.FirstNode; childElement != null; childElement = (XElement)childElement.NextNode)
                    {
                        switch (childElement.Name.LocalName)
                        {
                            case "Protected_Object": Protected_Object = Boolean.Parse(childElement.Value); break;
                            case "CT": CT = Boolean.Parse(childElement.Value); break;
                            case "Protection_Device": Protection_Device = Boolean.Parse(childElement.Value); break;
                            // The wrapper's first node is passed down. If the wrapper is empty or
                            // starts with text, null is passed, and the warning lands in
                            // Characteristic's own list rather than here. Nested load problems are
                            // visible only through GetErrors.
                            case "Characteristic": Characteristic.LoadXml(childElement.FirstNode as XElement); break;
                            case "Custom_Report": Custom_Report = Boolean.Parse(childElement.Value); break;
                            // Unknown children are logged and skipped, and loading continues with
                            // the next sibling.
                            default: ErrorWarnings.Add(new ErrorWarning("Unknown element",
                                                        TagName, xElement?.Name.LocalName ?? "",
                                                        (xElement == null ? "" : Utilities.GetPath(childElement, "/", false)),
                                                        ErrorWarningTypes.Warning)); break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element",
                                    TagName, xElement?.Name.LocalName ?? "",
                                    (xElement == null ? "" : Utilities.GetPath(xElement, "/", false)),
                                    ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Covers a failed parse or a non-element node at this level. Exceptions inside
                // Characteristic.LoadXml are caught there and never reach this catch.
                ErrorWarnings.Add(new ErrorWarning("Invalid element",
                                    TagName, xElement?.Name.LocalName ?? "",
                                    (xElement == null ? "" : Utilities.GetPath(xElement, "/", false)),
                                    ErrorWarningTypes.Warning));
            }
        }

        // *******************
        public void ClearErrors()
        // *******************
        {
            ErrorWarnings.Clear();
            // Clears the nested list as well, so a later GetErrors returns nothing from either
            // level.
            Characteristic.ClearErrors();
        }

        // *******************
        public List<ErrorWarning> GetErrors()
        // *******************
        {
            // Own warnings come first, followed by the nested object's. For example, one own
            // warning and two nested warnings give a list of three.
            List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Characteristic.GetErrors());
            return (errorWarnings);
        }

        // *******************
        public void Dispose()
        // *******************
        {
            try
            {
                if (ErrorWarnings != null)
                {
                    ErrorWarnings.Clear();
                    ErrorWarnings = null;
                }
                // Disposes the nested object before dropping the reference. After this, members
                // that use Characteristic must not be called.
                if (Characteristic != null)
                {
                    Characteristic.Dispose();
                    Characteristic = null;
                }
            }
            catch
            {
            }
        }
    }
}
