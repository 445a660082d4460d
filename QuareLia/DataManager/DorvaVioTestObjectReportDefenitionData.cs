/*
 * Holds a tree of Boolean selection flags for test-object report sections and converts it to and
 * from LINQ to XML. DorvaVioTestObjectReportDefenitionData owns six section objects, and the
 * section and group classes defined here own further flag groups. Each of these classes offers the
 * same operations: a copy constructor behind Clone, GetXml, LoadXml, ClearErrors, GetErrors and
 * Dispose, and each passes the call down to its children. GetXml puts each child inside a wrapper
 * element named after the property, and LoadXml expects the same shape, unwrapping with FirstNode
 * before it delegates. Parse and shape problems inside LoadXml are caught and stored as warnings
 * in each node's ErrorWarnings list, which GetErrors gathers from the tree, while the _checked
 * properties OR the flags upward.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Root of the tree: a ReportDefenitionData whose XML element is TestObjectClass. It serializes
    /// the base-class data first and then its six sections.
    /// </summary>
    public class DorvaVioTestObjectReportDefenitionData: ReportDefenitionData, IDisposable
    {
        #region Fields ----------------------------------------------

        private static Int32 totalIndexForObjectCounter;
        private Int32 indexForObjectCounter;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Creates every section with its own default constructor so that none of the six section
        /// properties is null. Later members use them without null checks. The title is passed
        /// through to the base class.
        /// </summary>
        public DorvaVioTestObjectReportDefenitionData( string title = "" ) : base(title)
        {
            ErrorWarnings = new List<ErrorWarning>( );
            Test_Object___General_Data = new Test_Object___General_DataClass( );
            Test_Object___Distance_Parameters = new Test_Object___Distance_ParametersClass( );
            Test_Object___VI_Starting_Parameters = new Test_Object___VI_Starting_ParametersClass( );
            Test_Object___Differential_Normal_Parameters = new Test_Object___Differential_Normal_ParametersClass( );
            Test_Object___Differential_Harmonic_Parameters = new Test_Object___Differential_Harmonic_ParametersClass( );
            Test_Object___Overcurrent_Parameters = new Test_Object___Overcurrent_ParametersClass( );
        }
        /// <summary>
        /// Copy constructor behind Clone. Each section is copied through its own Clone rather than
        /// assigned, so the copy holds the instances those Clone methods return. For the section
        /// classes defined here, that is a new object with the flags copied by value. A null
        /// section in other throws NullReferenceException.
        /// </summary>
        public DorvaVioTestObjectReportDefenitionData( DorvaVioTestObjectReportDefenitionData other ) : base(other)
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Test_Object___General_Data = other.Test_Object___General_Data.Clone( );
            Test_Object___Distance_Parameters = other.Test_Object___Distance_Parameters.Clone( );
            Test_Object___VI_Starting_Parameters = other.Test_Object___VI_Starting_Parameters.Clone( );
            Test_Object___Differential_Normal_Parameters = other.Test_Object___Differential_Normal_Parameters.Clone( );
            Test_Object___Differential_Harmonic_Parameters = other.Test_Object___Differential_Harmonic_Parameters.Clone( );
            Test_Object___Overcurrent_Parameters = other.Test_Object___Overcurrent_Parameters.Clone( );
        }
        ~DorvaVioTestObjectReportDefenitionData( )
        {
        }
        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Warnings recorded by this node's own LoadXml only. GetErrors also collects the lists of
        /// the sections.
        /// </summary>
        public override List<ErrorWarning> ErrorWarnings { get; set; }
        /// <summary>
        /// Element name that GetXml writes and LoadXml requires at the root. XML written under a
        /// different name is rejected with an Invalid element warning.
        /// </summary>
        public String TagName => "TestObjectClass";
        public Test_Object___General_DataClass Test_Object___General_Data { get; set; }
        public Test_Object___Distance_ParametersClass Test_Object___Distance_Parameters { get; set; }
        public Test_Object___VI_Starting_ParametersClass Test_Object___VI_Starting_Parameters { get; set; }
        public Test_Object___Differential_Normal_ParametersClass Test_Object___Differential_Normal_Parameters { get; set; }
        public Test_Object___Differential_Harmonic_ParametersClass Test_Object___Differential_Harmonic_Parameters { get; set; }
        public Test_Object___Overcurrent_ParametersClass Test_Object___Overcurrent_Parameters { get; set; }
        /// <summary>
        /// True when any flag in any section is set. Example: if only Zone_Settings.Graphic is
        /// true, then Zone_SettingsClass._checked is true, so
        /// Test_Object___Distance_ParametersClass._checked is true and this is true. Short-circuit
        /// evaluation stops at the first true section.
        /// </summary>
        public Boolean _checked =>  Test_Object___General_Data._checked ||
                                    Test_Object___Distance_Parameters._checked ||
                                    Test_Object___VI_Starting_Parameters._checked ||
                                    Test_Object___Differential_Normal_Parameters._checked ||
                                    Test_Object___Differential_Harmonic_Parameters._checked ||
                                    Test_Object___Overcurrent_Parameters._checked;
        #endregion //Properties

        /// <summary>
        /// Returns Object to match the base signature, so callers must cast the result back to this
        /// type.
        /// </summary>
        public override Object Clone( )
        {
            return new DorvaVioTestObjectReportDefenitionData(this);
        }

        /// <summary>
        /// Builds a TestObjectClass element whose first child is the base-class XML, followed by
        /// six wrapper elements in a fixed order. Each wrapper holds its section's own element.
        /// LoadXml depends on the base element coming first.
        /// </summary>
        public override XElement GetXml(Boolean forReport = false)
        {
            XElement retval = new XElement(XName.Get(TagName));

            // Must stay the first child, because LoadXml hands the first child to base.LoadXml
            // without checking its name.
            retval.Add(base.GetXml());

            // The wrapper name is the property name and the inner element's name is the section's
            // TagName, for example Test_Object___General_Data containing
            // Test_Object___General_DataClass.
            retval.Add(new XElement(XName.Get("Test_Object___General_Data"),                        Test_Object___General_Data.GetXml()));
            retval.Add(new XElement(XName.Get("Test_Object___Distance_Parameters"),                 Test_Object___Distance_Parameters.GetXml()));
            retval.Add(new XElement(XName.Get("Test_Object___VI_Starting_Parameters"),              Test_Object___VI_Starting_Parameters.GetXml()));
            retval.Add(new XElement(XName.Get("Test_Object___Differential_Normal_Parameters"),      Test_Object___Differential_Normal_Parameters.GetXml()));
            retval.Add(new XElement(XName.Get("Test_Object___Differential_Harmonic_Parameters"),     Test_Object___Differential_Harmonic_Parameters.GetXml()));
            retval.Add(new XElement(XName.Get("Test_Object___Overcurrent_Parameters"),              Test_Object___Overcurrent_Parameters.GetXml()));

            return  retval;
        }
        /// <summary>
        /// Reads XML in the shape GetXml writes into the existing sections. Elements that are
        /// absent leave their values as they were. Warnings are appended to ErrorWarnings without
        /// removing earlier ones, so call ClearErrors first to get a fresh result.
        /// </summary>
        public override void LoadXml(XElement xElement)
        {
            try
            {
                // Compares XName with the implicit string conversion. A null element fails, as
                // does one with another local name or any namespace, and each is recorded as
                // Invalid element.
                if (xElement?.Name == TagName)
                {
                    // The cast throws when the first child node is text or a comment, which sends
                    // control to the catch. An element with no children gives null here; unless
                    // base.LoadXml throws on null, the NextNode access below throws and the catch
                    // records Invalid element.
                    XElement xElem = (XElement)xElement.FirstNode;

                    base.LoadXml(xElem);

                    // The sections after the base element may come in any order, because each is
                    // matched by local name, not by position.
                    xElem = (XElement)xElem.NextNode;
                    while (xElem != null)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            case "Test_Object___General_Data":
                                // Unwraps the wrapper. FirstNode as XElement is null if the
                                // wrapper is empty or starts with text, and the section's LoadXml
                                // then records its own Invalid element warning. A duplicated
                                // wrapper loads twice, with the later values overwriting the
                                // earlier ones.
                                Test_Object___General_Data.LoadXml(xElem.FirstNode as XElement);
                                break;
                            case "Test_Object___Distance_Parameters":
                                Test_Object___Distance_Parameters.LoadXml(xElem.FirstNode as XElement);
                                break;
                            case "Test_Object___VI_Starting_Parameters":
                                Test_Object___VI_Starting_Parameters.LoadXml(xElem.FirstNode as XElement);
                                break;
                            case "Test_Object___Differential_Normal_Parameters":
                                Test_Object___Differential_Normal_Parameters.LoadXml(xElem.FirstNode as XElement);
                                break;
                            case "Test_Object___Differential_Harmonic_Parameters":
                                Test_Object___Differential_Harmonic_Parameters.LoadXml(xElem.FirstNode as XElement);
                                break;
                            case "Test_Object___Overcurrent_Parameters":
                                Test_Object___Overcurrent_Parameters.LoadXml(xElem.FirstNode as XElement);
                                break;
                            default:
                                // An unknown sibling is reported and skipped, and the loop
                                // continues with the next element.
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                        // A text or comment node between elements makes this cast throw, which
                        // abandons the remaining siblings. Sections loaded before that point keep
                        // their new values.
                        xElem = (XElement)xElem.NextNode;
                    }
                }
                else
                {
                    // The root name does not match, so nothing is read. The name and path are left
                    // empty when there was no element at all.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception during the walk, including a cast failure in this method, lands
                // here and becomes one warning for the root element. The caller sees no exception.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }            
        }
        /// <summary>
        /// Clears this node's list and then each section's list, recursively, so a following
        /// GetErrors returns only warnings raised after this call.
        /// </summary>
        public override void ClearErrors()
        {
            ErrorWarnings.Clear();
            Test_Object___General_Data.ClearErrors();
            Test_Object___Distance_Parameters.ClearErrors();
            Test_Object___VI_Starting_Parameters.ClearErrors();
            Test_Object___Differential_Normal_Parameters.ClearErrors();
            Test_Object___Differential_Harmonic_Parameters.ClearErrors();
            Test_Object___Overcurrent_Parameters.ClearErrors();
        }
        /// <summary>
        /// Returns a new list with this node's warnings first, then each section's warnings in
        /// declaration order, and each section lists its own before its children's. Changing the
        /// returned list does not change any ErrorWarnings.
        /// </summary>
        public override List<ErrorWarning> GetErrors()
        {
            List<ErrorWarning>  retval = new List<ErrorWarning>(ErrorWarnings);
                                retval.AddRange(Test_Object___General_Data.GetErrors());
                                retval.AddRange(Test_Object___Distance_Parameters.GetErrors());
                                retval.AddRange(Test_Object___VI_Starting_Parameters.GetErrors());
                                retval.AddRange(Test_Object___Differential_Normal_Parameters.GetErrors());
                                retval.AddRange(Test_Object___Differential_Harmonic_Parameters.GetErrors());
                                retval.AddRange(Test_Object___Overcurrent_Parameters.GetErrors());

            return retval;
        }

        /// <summary>
        /// Disposes each section, then clears and nulls every list and section reference. After
        /// this, the other members hit null and throw, so this must be the last call. Because of
        /// the empty catch, an exception from one section leaves the later sections undisposed and
        /// still referenced, and nothing reaches the caller.
        /// </summary>
        public override void Dispose( )
        {
            try
            {
                ErrorWarnings?.Clear( );
                ErrorWarnings = null;

                Test_Object___General_Data?.Dispose( );
                Test_Object___General_Data = null;

                Test_Object___Distance_Parameters?.Dispose( );
                Test_Object___Distance_Parameters = null;

                Test_Object___VI_Starting_Parameters?.Dispose( );
                Test_Object___VI_Starting_Parameters = null;

                Test_Object___Differential_Normal_Parameters?.Dispose( );
                Test_Object___Differential_Normal_Parameters = null;

                Test_Object___Differential_Harmonic_Parameters?.Dispose( );
                Test_Object___Differential_Harmonic_Parameters = null;

                Test_Object___Overcurrent_Parameters?.Dispose( );
                Test_Object___Overcurrent_Parameters = null;
            }
            catch{}
        }
    }


    /// <summary>
    /// General-data section: one nested Device_SettingsClass group plus the Other_RIO_Functions
    /// flag.
    /// </summary>
    public class Test_Object___General_DataClass : IDisposable
    {
        #region Fields ----------------------------------------------

        private static Int32 totalIndexForObjectCounter;
        private Int32 indexForObjectCounter;

        #endregion //Fields

        #region Constructors

        public Test_Object___General_DataClass( )
        {
            ErrorWarnings = new List<ErrorWarning>( );
            Device_Settings = new Device_SettingsClass( );
        }
        /// <summary>
        /// Device_Settings is cloned into a new instance, and the Boolean flag is copied by value.
        /// </summary>
        public Test_Object___General_DataClass( Test_Object___General_DataClass other )
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Device_Settings = other.Device_Settings.Clone();
            Other_RIO_Functions = other.Other_RIO_Functions;
        }
        ~Test_Object___General_DataClass( )
        {
        }
        #endregion //Constructors

        #region Properties

        public String TagName => "Test_Object___General_DataClass";
        public List<ErrorWarning>  ErrorWarnings { get; set; }
        public Device_SettingsClass  Device_Settings { get; set; }
        public Boolean Other_RIO_Functions { get; set; }
        /// <summary>
        /// True if any device-settings flag or Other_RIO_Functions is set.
        /// </summary>
        public Boolean _checked => Device_Settings._checked || Other_RIO_Functions;

        #endregion //Properties

        public Test_Object___General_DataClass Clone( )
        {
            return new Test_Object___General_DataClass(this);
        }

        /// <summary>
        /// Writes the nested group inside a Device_Settings wrapper, then writes the flag as an
        /// element whose text XElement renders as true or false.
        /// </summary>
        public XElement GetXml(Boolean forReport = false)
        {
            XElement retval = new XElement(XName.Get(TagName));

            retval.Add(new XElement(XName.Get("Device_Settings"),                      Device_Settings.GetXml()));
            retval.Add(new XElement(XName.Get("Other_RIO_Functions"),                  Other_RIO_Functions));

            return  retval;
        }
        /// <summary>
        /// Follows the root's LoadXml without a base-class element. Children are matched by local
        /// name, and missing children leave their values unchanged.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    // An element with no children gives null here, so the loop is skipped and
                    // nothing changes, with no warning.
                    XElement xElem = (XElement)xElement.FirstNode;
                    while (xElem != null)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            case "Device_Settings":                     Device_Settings.LoadXml(xElem.FirstNode as XElement); break;
                            // Boolean.Parse ignores case and surrounding whitespace, so it accepts
                            // what GetXml writes. Any other text throws FormatException, and the
                            // catch turns that into one Invalid element warning for the whole
                            // section while skipping the remaining siblings.
                            case "Other_RIO_Functions":                 Other_RIO_Functions = Boolean.Parse(xElem.Value); break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                        xElem = (XElement)xElem.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }            
        }

        public void ClearErrors( )
        {
            ErrorWarnings.Clear();
            Device_Settings.ClearErrors( );
        }

        /// <summary>
        /// Lists this level's warnings first, then the warnings of Device_Settings.
        /// </summary>
        public List<ErrorWarning> GetErrors( )
        {
            List<ErrorWarning>  retval = new List<ErrorWarning>(ErrorWarnings);
                                retval.AddRange(Device_Settings.GetErrors());

            return retval;
        }

        /// <summary>
        /// Disposes the nested group and drops both references. No other member may be called after
        /// this.
        /// </summary>
        public void Dispose( )
        {
            try
            {
                ErrorWarnings?.Clear( );
                ErrorWarnings = null;

                Device_Settings?.Dispose( );
                Device_Settings = null;
            }
            catch{}
        }

    }



    /// <summary>
    /// Leaf group of seven flags, held in the Device_Settings property of the general-data section.
    /// </summary>
    public class Device_SettingsClass : IDisposable
    {
        #region Fields ----------------------------------------------

        private static Int32 totalIndexForObjectCounter;
        private Int32 indexForObjectCounter;

        #endregion //Fields

        #region Constructors

        public Device_SettingsClass( )
        {
            ErrorWarnings = new List<ErrorWarning>( );
        }
        /// <summary>
        /// Every data member is a Boolean, so the copy shares nothing with other except whatever
        /// Utilities.Clone returns for the warnings.
        /// </summary>
        public Device_SettingsClass( Device_SettingsClass other )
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
        ~Device_SettingsClass( )
        {
        }
        #endregion //Constructors

        #region Properties

        public String TagName => "Device_SettingsClass";
        public List<ErrorWarning>  ErrorWarnings { get; set; }
        public Boolean Substation_Bay { get; set; }
        public Boolean Device { get; set; }
        public Boolean Nominal_Value { get; set; }
        public Boolean Residual_Voltage_Current_Factors { get; set; }
        public Boolean Limits { get; set; }
        public Boolean Debounce_Deglitch_Filters { get; set; }
        public Boolean Overload_Detection { get; set; }
        /// <summary>
        /// OR of all seven flags. It is false only when every flag is false, as after default
        /// construction.
        /// </summary>
        public Boolean _checked => Substation_Bay || Device || Nominal_Value || Residual_Voltage_Current_Factors || Limits || Debounce_Deglitch_Filters || Overload_Detection;

        #endregion //Properties

        public Device_SettingsClass Clone( )
        {
            return new Device_SettingsClass(this);
        }

        /// <summary>
        /// Writes one child element per flag, in declaration order, each holding true or false.
        /// </summary>
        public XElement GetXml(Boolean forReport = false)
        {
            XElement retval = new XElement(XName.Get(TagName));

            retval.Add(new XElement(XName.Get("Substation_Bay"),                Substation_Bay));
            retval.Add(new XElement(XName.Get("Device"),                        Device));
            retval.Add(new XElement(XName.Get("Nominal_Value"),                 Nominal_Value));
            retval.Add(new XElement(XName.Get("Residual_Voltage_Current_Factors"), Residual_Voltage_Current_Factors));
            retval.Add(new XElement(XName.Get("Limits"),                        Limits));
            retval.Add(new XElement(XName.Get("Debounce_Deglitch_Filters"),           Debounce_Deglitch_Filters));
            retval.Add(new XElement(XName.Get("Overload_Detection"),                  Overload_Detection));

            return  retval;
        }
        /// <summary>
        /// Each matched child overwrites one flag. An unrecognized child adds an Unknown element
        /// warning, and the walk continues.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    XElement xElem = (XElement)xElement.FirstNode;
                    while (xElem != null)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            case "Substation_Bay":                  Substation_Bay = Boolean.Parse(xElem.Value); break;
                            case "Device":                          Device = Boolean.Parse(xElem.Value); break;
                            case "Nominal_Value":                   Nominal_Value = Boolean.Parse(xElem.Value); break;
                            case "Residual_Voltage_Current_Factors":Residual_Voltage_Current_Factors = Boolean.Parse(xElem.Value); break;
                            case "Limits":                          Limits = Boolean.Parse(xElem.Value); break;
                            case "Debounce_Deglitch_Filters":       Debounce_Deglitch_Filters = Boolean.Parse(xElem.Value); break;
                            case "Overload_Detection":              Overload_Detection = Boolean.Parse(xElem.Value); break;

                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                        xElem = (XElement)xElem.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // A malformed flag stops the walk here. Flags parsed before it keep their new
                // values, and the rest keep their old ones.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }            
        }

        public void ClearErrors( )
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// A leaf has no children, so this is only a copy of its own warnings.
        /// </summary>
        public List<ErrorWarning> GetErrors( )
        {
            List<ErrorWarning>  retval = new List<ErrorWarning>(ErrorWarnings);

            return retval;
        }

        /// <summary>
        /// Releases only the warning list. The flags stay readable, but ClearErrors, GetErrors, and
        /// any LoadXml that records a warning then throw on the null list.
        /// </summary>
        public void Dispose( )
        {
            try
            {
                ErrorWarnings?.Clear( );
                ErrorWarnings = null;
            }
            catch{}
        }

    }


    /// <summary>
    /// Group of three flags, held in the System_Settings property of the distance section.
    /// </summary>
    public class System_SettingsClass : IDisposable
    {
        #region Constructors

        public System_SettingsClass( )
        {
            ErrorWarnings = new List<ErrorWarning>( );
        }
        public System_SettingsClass( System_SettingsClass other )
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            System_Parameters = other.System_Parameters;
            Tolerances = other.Tolerances;
            Grounding_Factor = other.Grounding_Factor;
        }
        ~System_SettingsClass( )
        {
        }
        #endregion //Constructors

        #region Properties

        public String TagName => "System_SettingsClass";
        public List<ErrorWarning>  ErrorWarnings { get; set; }
        public Boolean System_Parameters { get; set; }
        public Boolean Tolerances { get; set; }
        public Boolean Grounding_Factor { get; set; }
        /// <summary>
        /// True if any of the three flags is set.
        /// </summary>
        public Boolean _checked => System_Parameters || Tolerances || Grounding_Factor;

        #endregion //Properties

        public System_SettingsClass Clone( )
        {
            return new System_SettingsClass(this);
        }

        /// <summary>
        /// Writes the three flags in declaration order as true or false elements.
        /// </summary>
        public XElement GetXml(Boolean forReport = false)
        {
            XElement retval = new XElement(XName.Get(TagName));

            retval.Add(new XElement(XName.Get("System_Parameters"),              System_Parameters));
            retval.Add(new XElement(XName.Get("Tolerances"),                     Tolerances));
            retval.Add(new XElement(XName.Get("Grounding_Factor"),               Grounding_Factor));

            return  retval;
        }
        /// <summary>
        /// Children are matched by local name, so their order does not matter. A missing child
        /// leaves its flag unchanged.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    XElement xElem = (XElement)xElement.FirstNode;
                    while (xElem != null)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            case "System_Parameters":       System_Parameters = Boolean.Parse(xElem.Value); break;
                            case "Tolerances":              Tolerances = Boolean.Parse(xElem.Value); break;
                            case "Grounding_Factor":        Grounding_Factor = Boolean.Parse(xElem.Value); break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                        xElem = (XElement)xElem.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }            
        }

        public void ClearErrors( )
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// There are no nested groups, so this returns only a copy of this level's list.
        /// </summary>
        public List<ErrorWarning> GetErrors( )
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose( )
        {
            try
            {
                ErrorWarnings?.Clear( );
                ErrorWarnings = null;
            }
            catch{}
        }

    }


    /// <summary>
    /// Group of two flags, Table and Graphic, held in the Zone_Settings property of the distance
    /// section.
    /// </summary>
    public class Zone_SettingsClass : IDisposable
    {
        #region Constructors

        public Zone_SettingsClass( )
        {
            ErrorWarnings = new List<ErrorWarning>( );
        }
        public Zone_SettingsClass( Zone_SettingsClass other )
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            Table = other.Table;
            Graphic = other.Graphic;
        }
        ~Zone_SettingsClass( )
        {
        }
        #endregion //Constructors

        #region Properties

        public String TagName => "Zone_SettingsClass";
        public List<ErrorWarning>  ErrorWarnings { get; set; }
        public Boolean Table { get; set; }
        public Boolean Graphic { get; set; }
        /// <summary>
        /// Example: Table false and Graphic true gives true, and both false gives false.
        /// </summary>
        public Boolean _checked => Table || Graphic;

        #endregion //Properties

        public Zone_SettingsClass Clone( )
        {
            return new Zone_SettingsClass(this);
        }

        public XElement GetXml(Boolean forReport = false)
        {
            XElement retval = new XElement(XName.Get(TagName));

            retval.Add(new XElement(XName.Get("Table"),              Table));
            retval.Add(new XElement(XName.Get("Graphic"),            Graphic));

            return  retval;
        }
        /// <summary>
        /// Uses the same pattern as the other flag groups. Children are matched by local name,
        /// unknown children get an Unknown element warning, and a value that fails to parse gives
        /// one Invalid element warning.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    XElement xElem = (XElement)xElement.FirstNode;
                    while (xElem != null)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            case "Table":   Table = Boolean.Parse(xElem.Value); break;
                            case "Graphic": Graphic = Boolean.Parse(xElem.Value); break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                        xElem = (XElement)xElem.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }            
        }

        public void ClearErrors( )
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors( )
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }

        public void Dispose( )
        {
            try
            {
                ErrorWarnings?.Clear( );
                ErrorWarnings = null;
            }
            catch{}
        }

    }


    /// <summary>
    /// Distance section: nested System_Settings and Zone_Settings groups plus the Custom_Report
    /// flag, written and read through wrappers in the same way as the root's sections.
    /// </summary>
    public class Test_Object___Distance_ParametersClass : IDisposable
    {
        #region Constructors

        public Test_Object___Distance_ParametersClass( )
        {
            ErrorWarnings = new List<ErrorWarning>( );
            System_Settings = new System_SettingsClass();
            Zone_Settings = new Zone_SettingsClass();
        }
        /// <summary>
        /// Both nested groups are cloned into new instances, and Custom_Report is copied by value.
        /// </summary>
        public Test_Object___Distance_ParametersClass( Test_Object___Distance_ParametersClass other )
        {
            ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
            System_Settings = other.System_Settings.Clone();
            Zone_Settings = other.Zone_Settings.Clone();
            Custom_Report = other.Custom_Report;
        }
        ~Test_Object___Distance_ParametersClass( )
        {
        }
        #endregion //Constructors

        #region Properties

        public String TagName => "Test_Object___Distance_ParametersClass";
        public List<ErrorWarning>  ErrorWarnings { get; set; }
        public System_SettingsClass  System_Settings { get; set; }
        public Zone_SettingsClass  Zone_Settings { get; set; }
        public Boolean Custom_Report { get; set; }
        /// <summary>
        /// True if any System_Settings or Zone_Settings flag, or Custom_Report, is set.
        /// </summary>
        public Boolean _checked => System_Settings._checked || Zone_Settings._checked || Custom_Report;

        #endregion //Properties

        public Test_Object___Distance_ParametersClass Clone( )
        {
            return new Test_Object___Distance_ParametersClass(this);
        }

        /// <summary>
        /// Each nested group goes in a wrapper named after its property, holding the group's own
        /// TagName element. Custom_Report is written directly as true or false.
        /// </summary>
        public XElement GetXml(Boolean forReport = false)
        {
            XElement retval = new XElement(XName.Get(TagName));

            retval.Add(new XElement(XName.Get("System_Settings"),                      System_Settings.GetXml()));
            retval.Add(new XElement(XName.Get("Zone_Settings"),                        Zone_Settings.GetXml()));
            retval.Add(new XElement(XName.Get("Custom_Report"),                        Custom_Report));

            return  retval;
        }
        public void LoadXml(XElement xElement)
        {
            try
            {
                if (xElement?.Name == TagName)
                {
                    XElement xElem = (XElement)xElement.FirstNode;
                    while (xElem != null)
                    {
                        switch (xElem.Name.LocalName)
                        {
                            // FirstNode unwraps the wrapper. A null result makes the group record
                            // its own Invalid element warning.
                            case "System_Settings":                 System_Settings.LoadXml(xElem.FirstNode as XElement); break;
                            case "Zone_Settings":                   Zone_Settings.LoadXml(xElem.FirstNode as XElement); break;
                            case "Custom_Report":
                                // A bad value throws and ends the walk in the catch, so the
                                // elements after it are not read.
                                Custom_Report = Boolean.Parse(xElem.Value);
                                break;
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, xElem.Name.LocalName, Utilities.GetPath(xElem), ErrorWarningTypes.Warning));
                                break;
                        }
                        xElem = (XElement)xElem.NextNode;
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", TagName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }            
        }

        public void ClearErrors( )
        {
            ErrorWarnings.Clear();
            System_Settings.ClearErrors( );
            Zone_Settings.ClearErrors( );
        }

        /// <summary>
        /// The order is this level, then System_Settings, then Zone_Settings.
        /// </summary>
        public List<ErrorWarning> GetErrors( )
        {
            List<ErrorWarning>  retval = new List<ErrorWarning>(ErrorWarnings);
                                retval.AddRange(System_Settings.GetErrors());
                                retval.AddRange(Zone_Settings.GetErrors());

            return retval;
        }

        /// <summary>
        /// Disposes System_Settings before Zone_Settings. If System_Settings throws, the empty
        /// catch leaves Zone_Settings undisposed and still referenced.
        /// </summary>
        public void Dispose( )
        {
            try
            {
                ErrorWarnings?.Clear( );
                ErrorWarnings = null;

                System_Settings?.Dispose( );
                System_Settings = null;

                Zone_Settings?.Dispose( );
                Zone_Settings = null;

            }
            catch{}
        }
    }
}
