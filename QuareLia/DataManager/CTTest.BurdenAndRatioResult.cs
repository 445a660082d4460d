/*
 * Holds two nested result types of CTTest and moves them between memory and XML.
 * CT_SecondaryBurden_WithCurrent keeps plain doubles and a flag, while CT_RatioTable_Result keeps
 * each value in a Content cell that its constructor builds and the row owns. Both follow one
 * pattern: Clone calls a copy constructor that shares the configuration objects, GetXml writes one
 * child per value, and LoadXml walks the children by local name and records parse problems as
 * warnings in ErrorWarnings. Dispose drops the configuration references and leaves ErrorWarnings
 * or the cells null, so GetErrors should not be called afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.Interfaces;

namespace QuareLia.DataManager
{
    public partial class CTTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Holds one secondary-burden measurement. Scalars are copied by value, while XRioData,
        /// HardwareData, GlobalSetting and TestObject are shared by reference with any copy.
        /// </summary>
        public partial class CT_SecondaryBurden_WithCurrent : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Receives the warnings that LoadXml adds, and is passed to Utilities.ParseDouble and
            /// ParseBool. It must be non-null before LoadXml runs, because the default, else and
            /// catch branches call Add on it.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public CT_TestObject TestObject { get; set; }
            public double Itest { get; set; }
            public double StateTime { get; set; }

            /// <summary>
            /// The element names in GetXml and LoadXml are string literals, not nameof, so renaming
            /// one of these properties does not change the saved XML, and files written earlier
            /// still load.
            /// </summary>
            public double Impedance { get; set; }
            public double Power { get; set; }
            public double Power_Watt { get; set; }
            public double Angle { get; set; }
            public double R { get; set; }
            public double X { get; set; }
            public double Iinj { get; set; }
            public double Vmeas { get; set; }
            /// <summary>
            /// This is the only value saved as a bool element; LoadXml reads it back with
            /// Utilities.ParseBool rather than ParseDouble.
            /// </summary>
            public bool DontChangeHardwareSettings { get; set; }


            /// <summary>
            /// L is saved and loaded like the other results and sits between X and Iinj in the XML
            /// that GetXml writes.
            /// </summary>
            public double L { get; set; }

            /// <summary>
            /// Copy constructor. Configuration objects and TestObject stay shared with other, the
            /// error list goes through Utilities.Clone, and all numbers and the flag are copied by
            /// value. other must not be null.
            /// </summary>
            public CT_SecondaryBurden_WithCurrent(CT_SecondaryBurden_WithCurrent other)
            {
                if (ErrorWarnings != null)
                    ErrorWarnings.Clear();
                else
                    ErrorWarnings = new List<ErrorWarning>();
                // This assignment replaces whatever list the lines above prepared, so the result
                // is the list returned by Utilities.Clone.
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                // Because these four references are shared, a change made through the copy, for
                // example to a TestObject property, is also seen through the original.
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                TestObject = other.TestObject;
                Itest = other.Itest;
                StateTime = other.StateTime;

                Angle = other.Angle;
                Impedance = other.Impedance;
                Power = other.Power;
                Power_Watt = other.Power_Watt;
                R = other.R;
                X = other.X;
                L = other.L;
                Iinj = other.Iinj;
                Vmeas = other.Vmeas;
                DontChangeHardwareSettings = other.DontChangeHardwareSettings;
            }

            /// <summary>
            /// Empties the existing list rather than replacing it, so any other holder of the same
            /// list sees it cleared. After Dispose the null-conditional makes this do nothing.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
            }

            public object Clone()
            {
                // Returns object, as ICloneable requires, so callers must cast back to
                // CT_SecondaryBurden_WithCurrent.
                return new CT_SecondaryBurden_WithCurrent(this);
            }

            /// <summary>
            /// Drops the shared configuration references so this object no longer holds them.
            /// TestObject and the measured values are left in place. After this call ErrorWarnings
            /// is null, so GetErrors and LoadXml cannot be used on the object.
            /// </summary>
            public void Dispose()
            {
                // A second call finds ErrorWarnings already null and only assigns nulls again, so
                // Dispose can be called more than once.
                try
                {
                    ErrorWarnings?.Clear();
                    ErrorWarnings = null;
                    XRioData = null;
                    HardwareData = null;
                    GlobalSetting = null;
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            /// <summary>
            /// Returns a new list, so callers can change it without touching ErrorWarnings. The
            /// List constructor throws ArgumentNullException when ErrorWarnings is null, for
            /// example after Dispose.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(ErrorWarnings);
            }

            /// <summary>
            /// Child element names must match the case labels in LoadXml exactly, or a saved value
            /// comes back as an "Unknown element" warning. forReport does not change the output.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // The root name must equal the string that LoadXml compares against, or a reload
                // adds only an "Invalid element" warning and reads no values.
                var element = new XElement(XName.Get("SecondaryBurden"));
                // XElement turns a double into text through XmlConvert, so the written number uses
                // the invariant format whatever the machine's culture is.
                element.Add(new XElement(XName.Get("Itest"), Itest));
                element.Add(new XElement(XName.Get("StateTime"), StateTime));
                element.Add(new XElement(XName.Get("Angle"), Angle));
                element.Add(new XElement(XName.Get("Impedance"), Impedance));
                element.Add(new XElement(XName.Get("Power"), Power));
                element.Add(new XElement(XName.Get("Power_Watt"), Power_Watt));
                element.Add(new XElement(XName.Get("R"), R));
                element.Add(new XElement(XName.Get("X"), X));
                element.Add(new XElement(XName.Get("L"), L));
                element.Add(new XElement(XName.Get("Iinj"), Iinj));
                element.Add(new XElement(XName.Get("Vmeas"), Vmeas));
                // XmlConvert writes the flag as lowercase true or false.
                element.Add(new XElement(XName.Get("DontChangeHardwareSettings"), DontChangeHardwareSettings));
                return element;
            }

            /// <summary>
            /// Reads children by local name, in any order. A child that is missing leaves its
            /// property as it was. An unknown name adds a warning and the loop goes on.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                // This one string is both the root name LoadXml accepts and the section label on
                // every warning the method adds.
                var lastElementName = "SecondaryBurden";
                try
                {
                    // A null xElement throws here and the exception is caught below. The null
                    // checks in both warning branches let that case still log an empty name and
                    // path.
                    if (xElement.Name == lastElementName)
                    {
                        // The cast assumes every child node is an element. A text or comment node
                        // throws InvalidCastException, the catch logs "Invalid element", and the
                        // remaining siblings are skipped. Values read before that point are kept.
                        var xElementLoop = (XElement)xElement.FirstNode;
                        // Children are read one after another, so if the same name appears twice
                        // the later child's value overwrites the earlier one.
                        while (xElementLoop != null)
                        {
                            // Matching uses LocalName, so a namespace on a child is ignored. The
                            // root check above compares a full XName, so it only accepts a root
                            // without a namespace.
                            switch (xElementLoop.Name.LocalName)
                            {
                                case "Itest":
                                    // The parse helpers receive ErrorWarnings, so any warning they
                                    // add ends up in the same list as the ones this method adds.
                                    Itest = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "StateTime":
                                    StateTime = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "Angle":
                                    Angle = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "Impedance":
                                    Impedance = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "Power":
                                    Power = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "Power_Watt":
                                    Power_Watt = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "R":
                                    R = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "X":
                                    X = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "L":
                                    L = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "Iinj":
                                    Iinj = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "Vmeas":
                                    Vmeas = Utilities.ParseDouble(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "DontChangeHardwareSettings":
                                    DontChangeHardwareSettings =
                                        Utilities.ParseBool(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                default:
                                    // The warning records the child's local name and its path from
                                    // Utilities.GetPath, which shows where the unexpected element
                                    // sat in the document.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", lastElementName,
                                        xElementLoop.Name.LocalName, Utilities.GetPath(xElementLoop),
                                        ErrorWarningTypes.Warning));
                                    break;
                            }

                            // NextNode returns null after the last child, which ends the loop.
                            xElementLoop = (XElement)xElementLoop.NextNode;
                        }
                    }
                    else
                    {
                        // A root with any other name is not read at all, and every property keeps
                        // the value it had before the call.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", lastElementName,
                            xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement),
                            ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // If ErrorWarnings is null, for example after Dispose, this Add throws, and
                    // because nothing around the catch block handles it, the exception leaves
                    // LoadXml.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", lastElementName,
                        xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }

            public void Calc_ItestBurden()
            {
                double itest = (TestObject.Burden  / 48);

                Itest = 1.0;
            }
        }
        /// <summary>
        /// One row of a ratio-table result. It holds one Content per rated-current percentage, plus
        /// burden, power factor, description and four deviation flags.
        /// </summary>
        public class CT_RatioTable_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            /// <summary>
            /// Holds only warnings from this row's own LoadXml. Each Content cell keeps its own
            /// errors, and GetErrors merges them in.
            /// </summary>
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }
            public Content Burden
            {
                get; set;
            }
            public Content PowerFactor
            {
                get; set;
            }
            /// <summary>
            /// The property names from _1Per to _200Per are also the wrapper element names in
            /// GetXml and LoadXml, written there as string literals.
            /// </summary>
            public Content _1Per
            {
                get; set;
            }
            public Content _5Per
            {
                get; set;
            }
            public Content _10Per
            {
                get; set;
            }

            public Content _20Per
            {
                get; set;
            }

            public Content _50Per
            {
                get; set;
            }
            public Content _100Per
            {
                get; set;
            }
            public Content _120Per
            {
                get; set;
            }

            public Content _200Per
            {
                get; set;
            }

            /// <summary>
            /// Description is the only cell built from a text and XRioData instead of from
            /// GlobalSetting and a FormatTypes value.
            /// </summary>
            public Content Description
            {
                get; set;
            }

            /// <summary>
            /// The four deviation flags are plain bools, saved as their own elements rather than
            /// through Content.
            /// </summary>
            public bool IsRatioDev { get; set; }
            public bool IsPhaseDev { get; set; }
            public bool IsCompositeDev { get; set; }
            public bool IsFSDev { get; set; }


            /// <summary>
            /// Every numeric cell gets the same number type, limits, "na" texts and error colour.
            /// Only Burden uses the Power_S format; the others have no unit.
            /// </summary>
            public CT_RatioTable_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, CT_TestObject testObject)
            {
                // A fresh list is required here because LoadXml's warning branches call Add on it.
                ErrorWarnings = new List<ErrorWarning>();
                // The references are stored before any cell is built, because every Content below
                // reads GlobalSetting and XRioData through these properties, not through the
                // parameters.
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                // ErrorColor is the colour used when the cell has an error.
                Burden = new Content(GlobalSetting, FormatTypes.Power_S,
                XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na",
                "na", "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                PowerFactor = new Content(GlobalSetting, FormatTypes.NoUnit_Double,
                XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na",
                    "na", "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                _1Per = new Content(GlobalSetting,
                    FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na",
                    "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                _5Per = new Content(GlobalSetting,
              FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na",
              "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                _10Per = new Content(GlobalSetting,
              FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na",
              "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                _20Per = new Content(GlobalSetting,
    FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na",
    "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                _50Per = new Content(GlobalSetting,
              FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na", "na",
              "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                _100Per = new Content(GlobalSetting,
                    FormatTypes.NoUnit_Double,XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na",
                    "na", "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                _120Per = new Content(GlobalSetting,
                            FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na",
                    "na", "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                _200Per = new Content(GlobalSetting,
                    FormatTypes.NoUnit_Double, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0.0, Constants.DoubleMax, Constants.DoubleMin, true, "na",
                    "na", "", false)
                {
                    ErrorColor = Color.FromArgb(255, 128, 128)
                };
                // Description gets only the text "aa" and XRioData, with no number type, limits or
                // error colour.
                Description = new Content("aa", XRioData, true);

                // All four flags start false, so a new row shows no deviation until LoadXml or a
                // caller sets them.
                IsPhaseDev =false;
                IsRatioDev = false;
                IsCompositeDev = false;
                IsFSDev = false;
            }

            /// <summary>
            /// Copy constructor. Each Content is cloned, so editing the copy's cells does not
            /// change other. XRioData, HardwareData and GlobalSetting stay shared. other and all
            /// its Content members must be non-null, so a disposed result cannot be copied.
            /// </summary>
            public CT_RatioTable_Result(CT_RatioTable_Result other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;
                // On a new instance these properties are still null, so each Dispose call here
                // does nothing.
                Description?.Dispose();
                // Each cell of other is dereferenced in turn. If one is null the constructor
                // throws partway, after the cells before it have already been cloned.
                Description = other.Description.Clone();
                Burden?.Dispose();
                Burden = other.Burden.Clone();
                PowerFactor?.Dispose();
                PowerFactor=other.PowerFactor.Clone();
                _1Per?.Dispose();
                _1Per = other._1Per.Clone();
                _5Per?.Dispose();
                _5Per = other._5Per.Clone();
                _10Per?.Dispose();
                _10Per = other._10Per.Clone();
                _20Per?.Dispose();
                _20Per = other._20Per.Clone();
                _50Per?.Dispose();
                _50Per = other._50Per.Clone();
                _100Per?.Dispose();
                _100Per = other._100Per.Clone();
                _120Per?.Dispose();
                _120Per = other._120Per.Clone();
                _200Per?.Dispose();
                _200Per = other._200Per.Clone();

                // The flags are value types, so the new row gets independent copies of them.
                IsRatioDev = other.IsRatioDev;
                IsPhaseDev = other.IsPhaseDev;
                IsCompositeDev = other.IsCompositeDev;
                IsFSDev = other.IsFSDev;
            }

            public object Clone()
            {
                // Clone hands back object, so callers cast it to CT_RatioTable_Result to reach the
                // cells.
                return new CT_RatioTable_Result(this);
            }

            public void ClearErrors()
            {
                // Every member is checked for null here, unlike in GetErrors, so this method still
                // runs without error after Dispose, when all cells are null.
                if (ErrorWarnings != null)
                    ErrorWarnings.Clear();
                Burden?.ClearErrors();
                PowerFactor?.ClearErrors();
                _100Per?.ClearErrors();
                _5Per?.ClearErrors();
                _10Per?.ClearErrors();
                _1Per?.ClearErrors();
                _20Per?.ClearErrors();
                _50Per?.ClearErrors();
                _120Per?.ClearErrors();
                _200Per?.ClearErrors();
                Description?.ClearErrors();
            }


            /// <summary>
            /// Collects this row's own warnings followed by those of every Content. It throws if
            /// any Content is null, which is the case after Dispose.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                // Starting from a new list keeps the AddRange calls below from adding the cells'
                // warnings into ErrorWarnings itself. The cells' warnings follow in the order
                // PowerFactor, Burden, the percentages from low to high, then Description.
                var returnVal = new List<ErrorWarning>(ErrorWarnings);
                returnVal.AddRange(PowerFactor.GetErrors());
                returnVal.AddRange(Burden.GetErrors());
                returnVal.AddRange(_1Per.GetErrors());
                returnVal.AddRange(_5Per.GetErrors());
                returnVal.AddRange(_10Per.GetErrors());
                returnVal.AddRange(_20Per.GetErrors());
                returnVal.AddRange(_50Per.GetErrors());
                returnVal.AddRange(_100Per.GetErrors());
                returnVal.AddRange(_120Per.GetErrors());
                returnVal.AddRange(_200Per.GetErrors());
                returnVal.AddRange(Description.GetErrors());
                return returnVal;
            }


            /// <summary>
            /// Disposes every owned Content and nulls it. The shared configuration is only
            /// released, never disposed.
            /// </summary>
            public void Dispose()
            {
                // ErrorWarnings is cleared but not nulled, so after Dispose GetErrors gets past
                // its first line and fails only at the first null cell.
                if (ErrorWarnings != null)
                    ErrorWarnings.Clear();

                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
                // Each cell is disposed before its reference is nulled. The null-conditional calls
                // make a second Dispose skip the cells that are already gone.
                Burden?.Dispose();
                Burden = null;

                PowerFactor?.Dispose();
                PowerFactor = null;

                _1Per?.Dispose();
                _1Per = null;
                _5Per?.Dispose();
                _5Per = null;
                _10Per?.Dispose();
                _10Per = null;
                _20Per?.Dispose();
                _20Per = null;
                _50Per?.Dispose();
                _50Per = null;
                _100Per?.Dispose();
                _100Per = null;
                _120Per?.Dispose();
                _120Per = null;
                _200Per?.Dispose();
                _200Per = null;
                Description?.Dispose();
                Description = null;
            }

            /// <summary>
            /// Each Content's XML is wrapped in an element named after the property. LoadXml reads
            /// the wrapper's FirstNode, so both sides must keep this shape.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                // This root name must match the string LoadXml checks, or nothing in the row is
                // read back.
                var element = new XElement(XName.Get("Result"));
              
                // A null cell, as after Dispose, throws a NullReferenceException here.
                element.Add(new XElement(XName.Get("Burden"), Burden.GetXml()));
                element.Add(new XElement(XName.Get("PowerFactor"), PowerFactor.GetXml()));
                element.Add(new XElement(XName.Get("_1Per"), _1Per.GetXml()));
                element.Add(new XElement(XName.Get("_5Per"), _5Per.GetXml()));
                element.Add(new XElement(XName.Get("_10Per"), _10Per.GetXml()));
                element.Add(new XElement(XName.Get("_20Per"), _20Per.GetXml()));
                element.Add(new XElement(XName.Get("_50Per"), _50Per.GetXml()));
                element.Add(new XElement(XName.Get("_100Per"), _100Per.GetXml()));
                element.Add(new XElement(XName.Get("_120Per"), _120Per.GetXml()));
                element.Add(new XElement(XName.Get("_200Per"), _200Per.GetXml()));
                // The flags are written between the percentage cells and Description. LoadXml
                // matches children by name, so it does not depend on this order.
                element.Add(new XElement(XName.Get("IsRatioDev"), IsRatioDev));
                element.Add(new XElement(XName.Get("IsPhaseDev"), IsPhaseDev));
                element.Add(new XElement(XName.Get("IsCompositeDev"), IsCompositeDev));
                element.Add(new XElement(XName.Get("IsFSDev"), IsFSDev));

                element.Add(new XElement(XName.Get("Description"), Description.GetXml()));
                return element;
            }

            /// <summary>
            /// Reads children by local name, in any order. Missing children leave the constructor
            /// defaults in place.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                // Warnings from this method carry Result as their section, the same text as the
                // root name it accepts.
                var lastElementName = "Result";
                try
                {
                    // The root must be exactly Result with no namespace. A null xElement throws
                    // here and is handled by the catch block.
                    if (xElement.Name == lastElementName)
                    {
                        // A text or comment child makes this cast throw, so reading stops there
                        // and the catch adds one warning. Cells loaded before that child keep
                        // their new values.
                        var xElementLoop = (XElement)xElement.FirstNode;
                        while (xElementLoop != null)
                        {
                            switch (xElementLoop.Name.LocalName)
                            {
                                // "Testing" is accepted and ignored, so it raises no "Unknown
                                // element" warning.
                                case "Testing": 
                                    break;
                                case "Burden":
                                    // FirstNode as XElement gives null when the wrapper is empty
                                    // or starts with text. Content.LoadXml then receives null.
                                    Burden.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "PowerFactor":
                                    PowerFactor.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "_1Per":
                                    _1Per.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "_5Per":
                                    _5Per.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "_10Per":
                                    _10Per.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "_20Per":
                                    _20Per.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "_50Per":
                                    _50Per.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "_100Per":
                                    _100Per.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "_120Per":
                                    _120Per.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "_200Per":
                                    _200Per.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                case "IsRatioDev":
                                    // Unlike the cells, whose LoadXml receives no warning list,
                                    // the flags are parsed with this row's ErrorWarnings passed
                                    // in.
                                    IsRatioDev = Utilities.ParseBool(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "IsPhaseDev":
                                    IsPhaseDev = Utilities.ParseBool(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "IsCompositeDev":
                                    IsCompositeDev = Utilities.ParseBool(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "IsFSDev":
                                    IsFSDev = Utilities.ParseBool(xElementLoop, lastElementName, ErrorWarnings);
                                    break;
                                case "Description":
                                    Description.LoadXml(xElementLoop.FirstNode as XElement);
                                    break;
                                default:
                                    // An unknown child adds one warning and the loop moves on to
                                    // the next sibling, so one stray element does not stop the
                                    // load.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", lastElementName,
                                        xElementLoop.Name.LocalName, Utilities.GetPath(xElementLoop),
                                        ErrorWarningTypes.Warning));
                                    break;
                            }

                            // NextNode is null after the last child, which ends the loop. A
                            // non-element sibling makes this cast throw.
                            xElementLoop = (XElement)xElementLoop.NextNode;
                        }

                    }
                    else
                    {
                        // This branch runs only for a non-null root with another name, so the name
                        // and path can be read here without a null check.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", lastElementName,
                            xElement.Name.LocalName, Utilities.GetPath(xElement),
                            ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    // Exceptions thrown by a cell's own LoadXml also end up here, so one failing
                    // cell stops the rest of the row and produces a single warning.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", lastElementName,
                        xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement),
                        ErrorWarningTypes.Warning));
                }
            }
        }


        
    }
}
