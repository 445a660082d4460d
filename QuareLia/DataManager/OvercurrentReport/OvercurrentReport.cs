/*
 * Holds groups of boolean selection flags, arranged as a small tree of classes, and turns them
 * into XML and back. Each class keeps its flags as bool properties and uses _checked to report
 * whether any flag in it or in its nested objects is set. GetXml writes one child element per flag
 * under an element named by TagName. LoadXml walks the children of such an element by local name,
 * so output from GetXml read back by LoadXml restores the same flags, and parse problems are
 * caught and recorded as warnings in ErrorWarnings. Test_ResultsClass and Shot_TestClass own
 * nested objects and pass cloning, XML, error clearing, error gathering and disposal down to them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager.OvercurrentReport
{
    /// <summary>
    /// Group of seven selection flags; each flag maps to one XML child element of the same name,
    /// and ErrorWarnings gathers problems found while loading.
    /// </summary>
    public class Device_SettingsClass : IDisposable
    {
        /// <summary>
        /// Starts with every flag false and an empty warning list, so calling LoadXml on a fresh
        /// object leaves any flag missing from the XML false.
        /// </summary>
        public Device_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies all seven flags by value and the warning list through Utilities.Clone; Clone
        /// relies on this constructor, so a flag added to the class must also be copied here or
        /// every clone will carry false for it.
        /// </summary>
        public Device_SettingsClass(Device_SettingsClass other)
        {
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

        /// <summary>
        /// Serves both as the root element name written by GetXml and as the only name LoadXml
        /// accepts.
        /// </summary>
        public string TagName => "Device_SettingsClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Substation_Bay { get; set; }
        public bool Device { get; set; }
        public bool Nominal_Value { get; set; }
        public bool Residual_Voltage_Current_Factors { get; set; }
        public bool Limits { get; set; }
        public bool Debounce_Deglitch_Filters { get; set; }
        public bool Overload_Detection { get; set; }

        /// <summary>
        /// True when at least one flag is set; for example Limits alone true gives true, and all
        /// seven false gives false; a new flag has to be added here to count.
        /// </summary>
        public bool _checked => Substation_Bay || Device || Nominal_Value ||
                                Residual_Voltage_Current_Factors || Limits ||
                                Debounce_Deglitch_Filters || Overload_Detection;

        public Device_SettingsClass Clone()
        {
            return new Device_SettingsClass(this);
        }

        /// <summary>
        /// Writes the flags in a fixed order as child elements; XElement stores each bool as "true"
        /// or "false", so a set Limits becomes &lt;Limits&gt;true&lt;/Limits&gt;; these names must
        /// match the case labels in LoadXml for a round trip to work.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xml = new XElement(XName.Get(TagName));
            xml.Add(new XElement(XName.Get("Substation_Bay"), Substation_Bay));
            xml.Add(new XElement(XName.Get("Device"), Device));
            xml.Add(new XElement(XName.Get("Nominal_Value"), Nominal_Value));
            xml.Add(new XElement(XName.Get("Residual_Voltage_Current_Factors"), Residual_Voltage_Current_Factors));
            xml.Add(new XElement(XName.Get("Limits"), Limits));
            xml.Add(new XElement(XName.Get("Debounce_Deglitch_Filters"), Debounce_Deglitch_Filters));
            xml.Add(new XElement(XName.Get("Overload_Detection"), Overload_Detection));
            return xml;
        }

        /// <summary>
        /// The name check converts TagName to an XName with no namespace, so a null element, a
        /// differently named one or one in a namespace adds one "Invalid element" warning and
        /// changes no flag.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // The cast assumes every child node is an element; a text or comment node
                    // makes it throw, and the catch below turns that into a warning.
                    var element = (XElement)xElement.FirstNode;
                    while (element != null)
                    {
                        // Matching is by local name, so the order of children does not matter, a
                        // repeated child overwrites the earlier value, and a missing child keeps
                        // the flag's current value.
                        switch (element.Name.LocalName)
                        {
                            case "Substation_Bay":
                                // bool.Parse accepts "true" or "false" in any letter case with
                                // surrounding white space; other text throws FormatException,
                                // which leaves the loop through the catch, so flags read before it
                                // keep their new values and later ones stay unchanged.
                                Substation_Bay = bool.Parse(element.Value);
                                break;
                            case "Device":
                                Device = bool.Parse(element.Value);
                                break;
                            case "Nominal_Value":
                                Nominal_Value = bool.Parse(element.Value);
                                break;
                            case "Residual_Voltage_Current_Factors":
                                Residual_Voltage_Current_Factors = bool.Parse(element.Value);
                                break;
                            case "Limits":
                                Limits = bool.Parse(element.Value);
                                break;
                            case "Debounce_Deglitch_Filters":
                                Debounce_Deglitch_Filters = bool.Parse(element.Value);
                                break;
                            case "Overload_Detection":
                                Overload_Detection = bool.Parse(element.Value);
                                break;
                            default:
                                // An unrecognised child is logged with this element's name and the
                                // child's path and then skipped, so later siblings are still read.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        // NextNode is null after the last child, which ends the loop; a
                        // non-element sibling makes the cast throw instead.
                        element = (XElement)element.NextNode;
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Any exception from a cast or a parse ends up here as a single warning that
                // points at the parent element, not at the child that failed.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Empties the existing list in place, so a reference obtained earlier from the
        /// ErrorWarnings property sees it empty as well.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a new list, so callers can add or remove entries without touching ErrorWarnings;
        /// the entries themselves are the same objects.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Leaves ErrorWarnings null, so ClearErrors, GetErrors and LoadXml must not be called
        /// afterwards; the null-conditional lets Dispose run twice without throwing.
        /// </summary>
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

    /// <summary>
    /// Group of five selection flags that follows the same XML, clone and warning rules as
    /// Device_SettingsClass.
    /// </summary>
    public class Test_Object___Overcurrent_ParametersClass : IDisposable
    {
        public Test_Object___Overcurrent_ParametersClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the five flags by value and the warnings through Utilities.Clone; a flag left out
        /// here would read false on every object made by Clone.
        /// </summary>
        public Test_Object___Overcurrent_ParametersClass(Test_Object___Overcurrent_ParametersClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Elements = other.Elements;
            Tolerances = other.Tolerances;
            Characteristics = other.Characteristics;
            Directional_Plane = other.Directional_Plane;
            Custom_Report = other.Custom_Report;
        }

        ~Test_Object___Overcurrent_ParametersClass()
        {
        }

        /// <summary>
        /// The triple underscore is part of the element name, so stored XML has to spell it exactly
        /// this way for LoadXml to accept it.
        /// </summary>
        public string TagName => "Test_Object___Overcurrent_ParametersClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Elements { get; set; }
        public bool Tolerances { get; set; }
        public bool Characteristics { get; set; }
        public bool Directional_Plane { get; set; }
        public bool Custom_Report { get; set; }

        /// <summary>
        /// True if any of the five flags is set; for example Custom_Report alone true gives true.
        /// </summary>
        public bool _checked => Elements || Tolerances || Characteristics || Directional_Plane || Custom_Report;

        public Test_Object___Overcurrent_ParametersClass Clone()
        {
            return new Test_Object___Overcurrent_ParametersClass(this);
        }

        /// <summary>
        /// Emits five children in a fixed order, each holding "true" or "false"; LoadXml does not
        /// rely on that order.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xml = new XElement(XName.Get(TagName));
            xml.Add(new XElement(XName.Get("Elements"), Elements));
            xml.Add(new XElement(XName.Get("Tolerances"), Tolerances));
            xml.Add(new XElement(XName.Get("Characteristics"), Characteristics));
            xml.Add(new XElement(XName.Get("Directional_Plane"), Directional_Plane));
            xml.Add(new XElement(XName.Get("Custom_Report"), Custom_Report));
            return xml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null, wrongly named or namespaced element records "Invalid element" and leaves
                // all five flags as they were.
                if (xElement?.Name == TagName)
                {
                    // A first child that is not an element makes this cast throw; the catch
                    // records that as a warning.
                    var element = (XElement)xElement.FirstNode;
                    while (element != null)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Elements":
                                // A value that bool.Parse rejects ends the walk through the catch,
                                // so flags after it keep their previous values.
                                Elements = bool.Parse(element.Value);
                                break;
                            case "Tolerances":
                                Tolerances = bool.Parse(element.Value);
                                break;
                            case "Characteristics":
                                Characteristics = bool.Parse(element.Value);
                                break;
                            case "Directional_Plane":
                                Directional_Plane = bool.Parse(element.Value);
                                break;
                            case "Custom_Report":
                                Custom_Report = bool.Parse(element.Value);
                                break;
                            default:
                                // Unknown children are logged and skipped, and the walk carries on
                                // with the next sibling.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        element = (XElement)element.NextNode;
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            {
                // One warning per failed load, naming this parent element rather than the child
                // that broke.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            // This class has no nested objects, so only its own list is emptied.
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // A fresh list detached from ErrorWarnings, holding only this class's own warnings.
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);

            return errorWarnings;
        }

        /// <summary>
        /// After this ErrorWarnings is null, so the error methods and LoadXml would throw if
        /// called.
        /// </summary>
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

    /// <summary>
    /// Group of six selection flags with the same XML, clone and warning behaviour as the other
    /// flag classes.
    /// </summary>
    public class Hardware_ConfigurationClass : IDisposable
    {
        public Hardware_ConfigurationClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the six flags by value and the warnings through Utilities.Clone; every flag needs
        /// a line here to survive Clone.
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

        public string TagName => "Hardware_ConfigurationClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Test_Equipment { get; set; }
        public bool Hardware_Check { get; set; }
        public bool Analog_Outputs { get; set; }
        public bool Binary_Analog_Inputs { get; set; }
        public bool Binary_Outputs { get; set; }
        public bool Analog_DC_Input { get; set; }

        /// <summary>
        /// True when any of the six flags is set; Analog_DC_Input alone true gives true, all six
        /// false gives false.
        /// </summary>
        public bool _checked => Test_Equipment || Hardware_Check || Analog_Outputs ||
                                Binary_Analog_Inputs || Binary_Outputs || Analog_DC_Input;

        public Hardware_ConfigurationClass Clone()
        {
            return new Hardware_ConfigurationClass(this);
        }

        /// <summary>
        /// With every flag false this produces six children, each with the text "false", under a
        /// Hardware_ConfigurationClass element.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xml = new XElement(XName.Get(TagName));
            xml.Add(new XElement(XName.Get("Test_Equipment"), Test_Equipment));
            xml.Add(new XElement(XName.Get("Hardware_Check"), Hardware_Check));
            xml.Add(new XElement(XName.Get("Analog_Outputs"), Analog_Outputs));
            xml.Add(new XElement(XName.Get("Binary_Analog_Inputs"), Binary_Analog_Inputs));
            xml.Add(new XElement(XName.Get("Binary_Outputs"), Binary_Outputs));
            xml.Add(new XElement(XName.Get("Analog_DC_Input"), Analog_DC_Input));
            return xml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // Only an element named exactly Hardware_ConfigurationClass, with no namespace, is
                // read; anything else, including null, records a single warning.
                if (xElement?.Name == TagName)
                {
                    // Child nodes are cast straight to XElement, so mixed content or comments end
                    // the load through the catch.
                    var element = (XElement)xElement.FirstNode;
                    while (element != null)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Test_Equipment":
                                // A child such as <Test_Equipment>True</Test_Equipment> is
                                // accepted, because bool.Parse ignores letter case.
                                Test_Equipment = bool.Parse(element.Value);
                                break;
                            case "Hardware_Check":
                                Hardware_Check = bool.Parse(element.Value);
                                break;
                            case "Analog_Outputs":
                                Analog_Outputs = bool.Parse(element.Value);
                                break;
                            case "Binary_Analog_Inputs":
                                Binary_Analog_Inputs = bool.Parse(element.Value);
                                break;
                            case "Binary_Outputs":
                                Binary_Outputs = bool.Parse(element.Value);
                                break;
                            case "Analog_DC_Input":
                                Analog_DC_Input = bool.Parse(element.Value);
                                break;
                            default:
                                // The path recorded is that of the unknown child, which points a
                                // reader of the warnings at the exact entry that was skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        // Moving on only after the switch means an unknown child costs one warning
                        // but never ends the loop.
                        element = (XElement)element.NextNode;
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Reached on a bad cast or a bad bool value; flags set before the failure keep
                // their new values.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            // Empties the list in place rather than replacing it.
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Copying into a new list keeps callers from changing ErrorWarnings through the
            // returned value.
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);

            return errorWarnings;
        }

        /// <summary>
        /// Nulls the warning list; the object must not be loaded or queried for errors afterwards.
        /// </summary>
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

    /// <summary>
    /// Group of six selection flags handled the same way as the other flag classes.
    /// </summary>
    public class Test_SettingsClass : IDisposable
    {
        public Test_SettingsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
        }

        /// <summary>
        /// Copies the six flags by value and the warnings through Utilities.Clone.
        /// </summary>
        public Test_SettingsClass(Test_SettingsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Fault_Inception = other.Fault_Inception;
            Times = other.Times;
            Other = other.Other;
            Auxiliary_Binary_Outputs = other.Auxiliary_Binary_Outputs;
            PickUp_DropOff_Contact = other.PickUp_DropOff_Contact;
            Trigger_Details = other.Trigger_Details;
        }

        ~Test_SettingsClass()
        {
        }

        public string TagName => "Test_SettingsClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Fault_Inception { get; set; }
        public bool Times { get; set; }
        public bool Other { get; set; }
        public bool Auxiliary_Binary_Outputs { get; set; }
        public bool PickUp_DropOff_Contact { get; set; }
        public bool Trigger_Details { get; set; }

        /// <summary>
        /// True if any of the six flags is set; for example only Trigger_Details true gives true.
        /// </summary>
        public bool _checked => Fault_Inception || Times || Other || Auxiliary_Binary_Outputs ||
                                PickUp_DropOff_Contact || Trigger_Details;

        public Test_SettingsClass Clone()
        {
            return new Test_SettingsClass(this);
        }

        /// <summary>
        /// Child names written here are the same strings LoadXml matches, so renaming one side
        /// alone breaks loading of that flag.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xml = new XElement(XName.Get(TagName));
            xml.Add(new XElement(XName.Get("Fault_Inception"), Fault_Inception));
            xml.Add(new XElement(XName.Get("Times"), Times));
            xml.Add(new XElement(XName.Get("Other"), Other));
            xml.Add(new XElement(XName.Get("Auxiliary_Binary_Outputs"), Auxiliary_Binary_Outputs));
            xml.Add(new XElement(XName.Get("PickUp_DropOff_Contact"), PickUp_DropOff_Contact));
            xml.Add(new XElement(XName.Get("Trigger_Details"), Trigger_Details));
            return xml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // A null or mismatched element is recorded once as "Invalid element" and no flag
                // changes.
                if (xElement?.Name == TagName)
                {
                    // The cast expects element children only; any other node type is caught below.
                    var element = (XElement)xElement.FirstNode;
                    while (element != null)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Fault_Inception":
                                // Parse failures leave this flag and all later ones at their
                                // previous values.
                                Fault_Inception = bool.Parse(element.Value);
                                break;
                            case "Times":
                                Times = bool.Parse(element.Value);
                                break;
                            case "Other":
                                Other = bool.Parse(element.Value);
                                break;
                            case "Auxiliary_Binary_Outputs":
                                Auxiliary_Binary_Outputs = bool.Parse(element.Value);
                                break;
                            case "PickUp_DropOff_Contact":
                                PickUp_DropOff_Contact = bool.Parse(element.Value);
                                break;
                            case "Trigger_Details":
                                Trigger_Details = bool.Parse(element.Value);
                                break;
                            default:
                                // An unrecognised child name is logged and skipped without
                                // stopping the loop.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        element = (XElement)element.NextNode;
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            {
                // A single warning per failed load, pointing at the Test_SettingsClass element.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        public void ClearErrors()
        {
            // Clears only this class's own list, since it has no nested objects.
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a detached copy of the warnings.
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);

            return errorWarnings;
        }

        /// <summary>
        /// After disposal ErrorWarnings is null, so the object should not be reused.
        /// </summary>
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

    /// <summary>
    /// Combines three nested objects with one flag of its own, and passes every operation on to the
    /// nested objects.
    /// </summary>
    public class Test_ResultsClass : IDisposable
    {
        /// <summary>
        /// The nested objects are created up front because _checked, GetXml, LoadXml, ClearErrors
        /// and GetErrors all use them without null checks.
        /// </summary>
        public Test_ResultsClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Shot_Test = new Shot_TestClass();
            Pickup_DropOff_Test = new Pickup_DropOff_TestClass();
            Final_Shots = new Final_ShotsClass();
        }

        /// <summary>
        /// Nested objects go through their own Clone methods instead of being assigned; the
        /// source's nested objects must be non-null, so copying a disposed source throws.
        /// </summary>
        public Test_ResultsClass(Test_ResultsClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Shot_Test = other.Shot_Test.Clone();
            Pickup_DropOff_Test = other.Pickup_DropOff_Test.Clone();
            Final_Shots = other.Final_Shots.Clone();
            DC_Power_Graph = other.DC_Power_Graph;
        }

        ~Test_ResultsClass()
        {
        }

        public string TagName => "Test_ResultsClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public Shot_TestClass Shot_Test { get; set; }
        public Pickup_DropOff_TestClass Pickup_DropOff_Test { get; set; }
        public Final_ShotsClass Final_Shots { get; set; }
        public bool DC_Power_Graph { get; set; }

        /// <summary>
        /// True if DC_Power_Graph is set or any nested object reports _checked; with all own flags
        /// false but Shot_Test.Table true, Shot_Test._checked makes this true.
        /// </summary>
        public bool _checked => Shot_Test._checked || Pickup_DropOff_Test._checked || Final_Shots._checked ||
                                DC_Power_Graph;

        public Test_ResultsClass Clone()
        {
            return new Test_ResultsClass(this);
        }

        /// <summary>
        /// Each nested object is wrapped, for example a Shot_Test element holding whatever
        /// Shot_Test.GetXml returns, so its XML sits one level below this element; LoadXml undoes
        /// that by reading the wrapper's first node.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xml = new XElement(XName.Get(TagName));
            xml.Add(new XElement(XName.Get("Shot_Test"), Shot_Test.GetXml()));
            xml.Add(new XElement(XName.Get("Pickup_DropOff_Test"), Pickup_DropOff_Test.GetXml()));
            xml.Add(new XElement(XName.Get("Final_Shots"), Final_Shots.GetXml()));
            xml.Add(new XElement(XName.Get("DC_Power_Graph"), DC_Power_Graph));
            return xml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    var element = (XElement)xElement.FirstNode;
                    while (element != null)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Shot_Test":
                                // The wrapper's first child is passed down; if the wrapper is
                                // empty or starts with a non-element node, null is passed and
                                // Shot_TestClass records its own "Invalid element" warning.
                                Shot_Test.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Pickup_DropOff_Test":
                                // Warnings raised by the nested load stay in the nested object's
                                // list and reach callers only through GetErrors.
                                Pickup_DropOff_Test.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Final_Shots":
                                Final_Shots.LoadXml(element.FirstNode as XElement);
                                break;
                            case "DC_Power_Graph":
                                // The only plain flag in this class, parsed like the flags in the
                                // other classes.
                                DC_Power_Graph = bool.Parse(element.Value);
                                break;
                            default:
                                // Unknown children at this level are logged here, apart from any
                                // warnings the nested objects record.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        element = (XElement)element.NextNode;
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            {
                // An exception that escapes a nested LoadXml would also land here and be reported
                // against this element.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list first and then each nested list, so the whole tree starts without
        /// warnings before a new load.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Shot_Test.ClearErrors();
            Pickup_DropOff_Test.ClearErrors();
            Final_Shots.ClearErrors();
        }

        /// <summary>
        /// Flattens warnings in a fixed order: this object's own, then Shot_Test's (which include
        /// its views'), then Pickup_DropOff_Test's, then Final_Shots'; one unknown child here plus
        /// one inside Shot_Test gives two entries in that order.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Shot_Test.GetErrors());
            errorWarnings.AddRange(Pickup_DropOff_Test.GetErrors());
            errorWarnings.AddRange(Final_Shots.GetErrors());
            return errorWarnings;
        }

        /// <summary>
        /// Disposes and nulls each nested object; afterwards _checked, GetXml and Clone throw on
        /// the null children, so the object must not be used again.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Shot_Test?.Dispose();
                Shot_Test = null;
                Pickup_DropOff_Test?.Dispose();
                Pickup_DropOff_Test = null;
                Final_Shots?.Dispose();
                Final_Shots = null;
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Mixes four flags of its own with two nested view objects and passes XML, cloning, errors and
    /// disposal on to those views.
    /// </summary>
    public class Shot_TestClass : IDisposable
    {
        /// <summary>
        /// Both views are created here because _checked, GetXml, LoadXml and the error methods use
        /// them without null checks.
        /// </summary>
        public Shot_TestClass()
        {
            ErrorWarnings = new List<ErrorWarning>();
            Vector_view = new Vector_viewClass();
            Signal_view = new Signal_viewClass();
        }

        /// <summary>
        /// Flags are copied by value and the views through their own Clone methods; a source whose
        /// views are null, such as a disposed one, makes this throw.
        /// </summary>
        public Shot_TestClass(Shot_TestClass other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Short_Table = other.Short_Table;
            Table = other.Table;
            Vector_view = other.Vector_view.Clone();
            Signal_view = other.Signal_view.Clone();
            Characteristic_Plane = other.Characteristic_Plane;
            Directional_Plane = other.Directional_Plane;
        }

        ~Shot_TestClass()
        {
        }

        public string TagName => "Shot_TestClass";
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public bool Short_Table { get; set; }
        public bool Table { get; set; }
        public Vector_viewClass Vector_view { get; set; }
        public Signal_viewClass Signal_view { get; set; }
        public bool Characteristic_Plane { get; set; }
        public bool Directional_Plane { get; set; }

        /// <summary>
        /// True when any own flag or either view reports _checked; only Directional_Plane true
        /// gives true, and all four flags false with Vector_view._checked true also gives true.
        /// </summary>
        public bool _checked => Short_Table || Table || Vector_view._checked || Signal_view._checked ||
                                Characteristic_Plane || Directional_Plane;

        public Shot_TestClass Clone()
        {
            return new Shot_TestClass(this);
        }

        /// <summary>
        /// Flags and wrapped views are written in this order, with each view's XML placed one level
        /// deeper inside a Vector_view or Signal_view element.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var xml = new XElement(XName.Get(TagName));
            xml.Add(new XElement(XName.Get("Short_Table"), Short_Table));
            xml.Add(new XElement(XName.Get("Table"), Table));
            xml.Add(new XElement(XName.Get("Vector_view"), Vector_view.GetXml()));
            xml.Add(new XElement(XName.Get("Signal_view"), Signal_view.GetXml()));
            xml.Add(new XElement(XName.Get("Characteristic_Plane"), Characteristic_Plane));
            xml.Add(new XElement(XName.Get("Directional_Plane"), Directional_Plane));
            return xml;
        }

        public void LoadXml(XElement xElement)
        {
            try
            {
                // When called from Test_ResultsClass, a null argument here means the Shot_Test
                // wrapper was empty, and it produces the warning in the else branch.
                if (xElement?.Name == TagName)
                {
                    // Any child that is not an element makes this cast throw; the catch turns that
                    // into a warning.
                    var element = (XElement)xElement.FirstNode;
                    while (element != null)
                    {
                        switch (element.Name.LocalName)
                        {
                            case "Short_Table":
                                Short_Table = bool.Parse(element.Value);
                                break;
                            case "Table":
                                Table = bool.Parse(element.Value);
                                break;
                            case "Vector_view":
                                // The wrapper's first node goes to the view; an empty wrapper
                                // passes null.
                                Vector_view.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Signal_view":
                                Signal_view.LoadXml(element.FirstNode as XElement);
                                break;
                            case "Characteristic_Plane":
                                Characteristic_Plane = bool.Parse(element.Value);
                                break;
                            case "Directional_Plane":
                                Directional_Plane = bool.Parse(element.Value);
                                break;
                            default:
                                // Unknown children are logged with their path and skipped.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName,
                                    xElement == null ? "" : xElement.Name.LocalName,
                                    xElement == null ? "" : Utilities.GetPath(element, "/"), ErrorWarningTypes.Warning));
                                break;
                        }

                        element = (XElement)element.NextNode;
                    }
                }
                else
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                        xElement == null ? "" : xElement.Name.LocalName,
                        xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
            catch
            {
                // Parse or cast failures at this level end the walk, so later flags and views keep
                // their previous state.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName,
                    xElement == null ? "" : xElement.Name.LocalName,
                    xElement == null ? "" : Utilities.GetPath(xElement, "/"), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Clears this list and both view lists, matching what GetErrors gathers.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            Vector_view.ClearErrors();
            Signal_view.ClearErrors();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Own warnings come first, then Vector_view's, then Signal_view's.
            var errorWarnings = new List<ErrorWarning>(ErrorWarnings);
            errorWarnings.AddRange(Vector_view.GetErrors());
            errorWarnings.AddRange(Signal_view.GetErrors());
            return errorWarnings;
        }

        public void Dispose()
        {
            // Disposes and nulls both views along with the warning list; _checked and GetXml would
            // throw afterwards.
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
                Vector_view?.Dispose();
                Vector_view = null;
                Signal_view?.Dispose();
                Signal_view = null;
            }
            catch
            {
            }
        }
    }
}
