/*
 * Holds four bool selections plus a nested CharacteristicClass and serialises them into one XML
 * element named by TagName. The nested object is created in the constructor. GetXml wraps its
 * element inside a Characteristic child, and LoadXml hands the wrapped element back to it.
 * ClearErrors, GetErrors, _checked and Dispose all pass through to it. Warnings raised while
 * loading the nested part land in the nested object's own list, so only GetErrors shows the full
 * set.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    public class Test_Object___Differential_Normal_ParametersClass : IDisposable
    {
        public Test_Object___Differential_Normal_ParametersClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            // Characteristic must be non-null whenever GetXml, LoadXml, _checked, ClearErrors or
            // GetErrors run, since each dereferences it without a check.
            Characteristic = new CharacteristicClass();
        }

        public Test_Object___Differential_Normal_ParametersClass(Test_Object___Differential_Normal_ParametersClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Protected_Object = other.Protected_Object;
            CT = other.CT;
            Protection_Device = other.Protection_Device;
            // The nested object is cloned rather than shared, so changing the copy's LE, LL or All
            // flags leaves the original untouched.
            Characteristic = other.Characteristic.Clone();
            Custom_Report = other.Custom_Report;
        }

        ~Test_Object___Differential_Normal_ParametersClass()
        {
        }

        public string TagName { get { return "Test_Object___Differential_Normal_ParametersClass"; } }
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Protected_Object { get; set; }
        public bool CT { get; set; }
        public bool Protection_Device { get; set; }
        public CharacteristicClass Characteristic { get; set; }
        public bool Custom_Report { get; set; }


        /// <summary>
        /// The nested flags count too: with all four own flags false, a Characteristic with only LL
        /// true still makes this true.
        /// </summary>
        public bool _checked => Protected_Object || CT || Protection_Device || Characteristic._checked || Custom_Report;

        public Test_Object___Differential_Normal_ParametersClass Clone() => new Test_Object___Differential_Normal_ParametersClass(this);

        public XElement GetXml(bool forReport = false)
        {
            XElement element = new XElement(XName.Get(TagName));
            element.Add(new XElement(XName.Get("Protected_Object"), Protected_Object));
            element.Add(new XElement(XName.Get("CT"), CT));
            element.Add(new XElement(XName.Get("Protection_Device"), Protection_Device));
            // This produces two levels: a Characteristic child that holds a CharacteristicClass
            // element with its LE, LL and All children. That is the shape LoadXml expects below.
            element.Add(new XElement(XName.Get("Characteristic"), Characteristic.GetXml(forReport)));
            element.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));

            return element;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == XName.Get(TagName))
                {
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Protected_Object":
                                Protected_Object = bool.Parse(element.Value);
                                break;

                            case "CT":
                                CT = bool.Parse(element.Value);
                                break;

                            case "Protection_Device":
                                Protection_Device = bool.Parse(element.Value);
                                break;

                            case "Characteristic":
                                // Only the first child node of the wrapper is passed down. An
                                // empty wrapper passes null, which the nested LoadXml records as
                                // Invalid element in its own list, not in this one.
                                Characteristic.LoadXml(element.FirstNode as XElement);
                                break;

                            case "Custom_Report":
                                Custom_Report = bool.Parse(element.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            { ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning)); }
        }

        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Characteristic.ClearErrors();
        }
        public List<ErrorWarning> GetErrors()
        {
            // This object's warnings come first, then the nested ones, all in one new list.
            List<ErrorWarning> errors = new List<ErrorWarning>(ErrorWarnings);
            errors.AddRange(Characteristic.GetErrors());

            return errors;
        }

        #region IDisposable
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                // The nested object is disposed and released as well. Afterwards the members that
                // reach Characteristic throw NullReferenceException.
                Characteristic?.Dispose();
                Characteristic = null;
            }
            catch { }
        }
        #endregion
    }
}
