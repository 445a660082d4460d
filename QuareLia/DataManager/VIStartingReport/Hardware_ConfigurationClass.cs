/*
 * Stores six boolean choices and writes them as XML or reads them back from XML. GetXml and
 * LoadXml share the child element names, so output from one is valid input for the other. Loading
 * never throws to the caller. Every problem becomes an entry in ErrorWarnings, and callers read
 * those entries through GetErrors and reset them through ClearErrors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.VIStartingReport
{
    //----------------------------------------------------------------------
    //        <Hardware_ConfigurationClass>
    //          <Test_Equipment/>
    //          <Hardware_Check/>
    //          <Analog_Outputs/>
    //          <Binary_Analog_Inputs/>
    //          <Binary_Outputs/>
    //          <Analog_DC_Input/>
    //        </Hardware_ConfigurationClass>
    //----------------------------------------------------------------------
    public class Hardware_ConfigurationClass : IDisposable
    {
        /// <summary>
        /// All six flags begin false; only the warning list needs creating.
        /// </summary>
        public Hardware_ConfigurationClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Builds an independent copy. Flags are value types, and the warnings are taken through
        /// Utilities.Clone.
        /// </summary>
        public Hardware_ConfigurationClass(Hardware_ConfigurationClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_Equipment = other.Test_Equipment;
            Hardware_Check = other.Hardware_Check;
            Analog_Outputs = other.Analog_Outputs;
            Binary_Analog_Inputs = other.Binary_Analog_Inputs;
            Binary_Outputs = other.Binary_Outputs;
            Analog_DC_Input = other.Analog_DC_Input;
        }
        ~Hardware_ConfigurationClass()
        {

        }
        public string TagName { get { return "Hardware_ConfigurationClass"; } }
        /// <summary>
        /// Must be non-null for LoadXml, ClearErrors and GetErrors to work. Only Dispose nulls it.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        //----------------------------
        public bool Test_Equipment { get; set; }
        public bool Hardware_Check { get; set; }
        public bool Analog_Outputs { get; set; }
        public bool Binary_Analog_Inputs { get; set; }
        public bool Binary_Outputs { get; set; }
        public bool Analog_DC_Input { get; set; }
        /// <summary>
        /// Any single true flag makes this true. For example, Binary_Outputs true with the other
        /// five false gives true; all six false gives false.
        /// </summary>
        public bool _checked { get { return Test_Equipment || Hardware_Check || Analog_Outputs || Binary_Analog_Inputs || Binary_Outputs || Analog_DC_Input; } }
        public Hardware_ConfigurationClass Clone()
        {
            return new Hardware_ConfigurationClass(this);
        }
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement;

            // Writes the flags in a fixed order as text "true" or "false". The same names appear
            // in the switch of LoadXml.
            xElement = new XElement(XName.Get(TagName));
            xElement.Add(new XElement(XName.Get("Test_Equipment"), Test_Equipment));
            xElement.Add(new XElement(XName.Get("Hardware_Check"), Hardware_Check));
            xElement.Add(new XElement(XName.Get("Analog_Outputs"), Analog_Outputs));
            xElement.Add(new XElement(XName.Get("Binary_Analog_Inputs"), Binary_Analog_Inputs));
            xElement.Add(new XElement(XName.Get("Binary_Outputs"), Binary_Outputs));
            xElement.Add(new XElement(XName.Get("Analog_DC_Input"), Analog_DC_Input));
            return xElement;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                // The root must carry exactly TagName with no namespace. Otherwise nothing is read
                // and one "Invalid element" warning is stored.
                if (xElement?.Name == TagName)
                {
                    // < Hardware_ConfigurationClass >
                    for (XElement _xElement = (XElement)xElement.FirstNode; _xElement != null; _xElement = (XElement)_xElement.NextNode)
                    {
                        // Matching is by local name, and the order of children is free. An absent
                        // child leaves its flag unchanged, and a duplicated child overwrites the
                        // earlier value.
                        switch (_xElement.Name.LocalName)
                        {
                            //     <Test_Equipment />
                            case "Test_Equipment":
                                // Text other than true or false in any case, for example "1" or an
                                // empty element, makes bool.Parse throw. The catch then stops the
                                // whole loop, keeping whatever flags were already set.
                                Test_Equipment = bool.Parse(_xElement.Value);
                                break;
                            //     <Hardware_Check />
                            case "Hardware_Check":
                                Hardware_Check = bool.Parse(_xElement.Value);
                                break;
                            //     <Analog_Outputs />
                            case "Analog_Outputs":
                                Analog_Outputs = bool.Parse(_xElement.Value);
                                break;
                            //     <Binary_Analog_Inputs />
                            case "Binary_Analog_Inputs":
                                Binary_Analog_Inputs = bool.Parse(_xElement.Value);
                                break;
                            //     <Binary_Outputs />
                            case "Binary_Outputs":
                                Binary_Outputs = bool.Parse(_xElement.Value);
                                break;
                            //     <Analog_DC_Input />
                            case "Analog_DC_Input":
                                Analog_DC_Input = bool.Parse(_xElement.Value);
                                break;
                            default:
                                // Records the unknown child's path and keeps reading the remaining
                                // siblings.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElement?.Name.LocalName ?? "", Utilities.GetPath(_xElement), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // One generic warning stands for any failure inside the read, whatever its cause.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement?.Name.LocalName ?? "", xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }
        public List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning> errorWarnings;

            // A fresh list, so changes made by the caller do not reach ErrorWarnings.
            errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            return errorWarnings;
        }
        /// <summary>
        /// Clears and nulls the list inside a try that swallows errors. Calling Dispose twice is
        /// harmless because of the null-conditional Clear.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch { }
        }
    }
}
