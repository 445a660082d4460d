/*
 * Models one result row of the Transformer_UK table: tap number, phase, frequency, nominal and
 * base values, and a set of Content values for the measured and calculated quantities. The XRio,
 * hardware and global settings are shared references, while each Content belongs to the row and is
 * cloned or disposed with it. ClearErrors and GetErrors walk the Contents to clear or gather their
 * warnings. GetXml and LoadXml write and read a Result element whose child names match one to one.
 * Dispose disposes the Contents and sets them to null, after which GetErrors and GetXml, which
 * dereference them without checks, throw.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public partial class TransformerTest : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        public partial class Transformer_UK_Result : IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
        {
            #region //Constructors
            /// <summary>
            /// Builds a row with TapNo "1", a Phase taken from the given phase's description, and
            /// fresh Contents for every value.
            /// </summary>
            public Transformer_UK_Result(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting, Transformer_TestObject testObject, TransPhase phase = TransPhase.PhaseA, string tapVoltage = "")
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;

                TapNo = "1";
                // Phase is built from text rather than from a format type;
                // Transformer_UK.Trans_Uk_Add later overwrites its SText with the chosen phase.
                Phase = new Content(phase.GetDescription(), XRioData, true);
                Frequency = new Content(GlobalSetting, FormatTypes.Frequency, XRioData); 
                UkNom = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData);
                BasePower = new Content(GlobalSetting, FormatTypes.Power_S, XRioData);
                BaseVoltage = new Content(GlobalSetting, FormatTypes.Voltage, XRioData);
                // The Contents from Iact onward share the same numeric arguments and a trailing
                // true, while Frequency, UkNom, BasePower and BaseVoltage use the short
                // constructor.
                Iact = new Content(GlobalSetting, FormatTypes.Current, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Vmeas = new Content(GlobalSetting, FormatTypes.Voltage, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Vphase = new Content(GlobalSetting, FormatTypes.Angle, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Rk = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Xk = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Zk = new Content(GlobalSetting, FormatTypes.Impedance, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                UkcalcPh = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true); 
                Ukcalc = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Ukcalcref = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);
                Ukdev = new Content(GlobalSetting, FormatTypes.Percent_Dev, XRioData, TypeOfTextNumbers.NumberWithoutEmpty, 0, Constants.DoubleMax, Constants.DoubleMin, true);

                // Stays Nothing until Trans_Uk_Add sets Up or Down, or LoadXml reads a value.
                NextTap = TransNextTap.Nothing;
            }

            /// <summary>
            /// Used by Clone. It shares the settings objects, copies TapNo and NextTap as values,
            /// and takes a Clone of each Content.
            /// </summary>
            public Transformer_UK_Result(Transformer_UK_Result other)
            {
                ErrorWarnings = Utilities.Clone(other.ErrorWarnings);
                XRioData = other.XRioData;
                HardwareData = other.HardwareData;
                GlobalSetting = other.GlobalSetting;

                TapNo = other.TapNo;
                Phase?.Dispose();
                Phase = other.Phase.Clone();
                Frequency?.Dispose();
                Frequency = other.Frequency.Clone();
                UkNom?.Dispose();
                UkNom = other.UkNom.Clone();
                BasePower?.Dispose();
                BasePower = other.BasePower.Clone();
                BaseVoltage?.Dispose();
                BaseVoltage = other.BaseVoltage.Clone();
                Iact?.Dispose();
                Iact = other.Iact.Clone();
                Vmeas?.Dispose();
                Vmeas = other.Vmeas.Clone();
                Vphase?.Dispose();
                Vphase = other.Vphase.Clone();
                Rk?.Dispose();
                Rk = other.Rk.Clone();
                Xk?.Dispose();
                Xk = other.Xk.Clone();
                Zk?.Dispose();
                Zk = other.Zk.Clone();
                UkcalcPh?.Dispose();
                UkcalcPh = other.UkcalcPh.Clone();
                Ukcalc?.Dispose();
                Ukcalc = other.Ukcalc.Clone();
                Ukcalcref?.Dispose();
                Ukcalcref = other.Ukcalcref.Clone();
                Ukdev?.Dispose();
                Ukdev = other.Ukdev.Clone();

                NextTap = other.NextTap;
            }

            #endregion  //Constructors

            /// <summary>
            /// Transformer_UK's copy constructor casts this object back to Transformer_UK_Result
            /// before re-adding the row.
            /// </summary>
            public object Clone()
            {
                return new Transformer_UK_Result(this);
            }

            /// <summary>
            /// Clears the row's own list and each Content's errors. The null checks let this run
            /// after Dispose, when the Contents are null.
            /// </summary>
            public void ClearErrors()
            {
                ErrorWarnings?.Clear();
                Frequency?.ClearErrors();
                UkNom?.ClearErrors();
                BasePower?.ClearErrors();
                BaseVoltage?.ClearErrors();
                Iact?.ClearErrors();
                Vmeas?.ClearErrors();
                Vphase?.ClearErrors();
                Rk?.ClearErrors();
                Xk?.ClearErrors();
                Zk?.ClearErrors();
                UkcalcPh?.ClearErrors();
                Ukcalc?.ClearErrors();
                Ukcalcref?.ClearErrors();
                Ukdev?.ClearErrors();
            }

            /// <summary>
            /// Starts from a copy of ErrorWarnings, so the returned list can grow without changing
            /// the row's own list. It then appends each Content's errors in a fixed order. There
            /// are no null checks, so calling it after Dispose throws.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                List<ErrorWarning> errorWarnings = new List<ErrorWarning>(ErrorWarnings);
                errorWarnings.AddRange(Frequency.GetErrors());
                errorWarnings.AddRange(UkNom.GetErrors());
                errorWarnings.AddRange(BasePower.GetErrors());
                errorWarnings.AddRange(BaseVoltage.GetErrors());
                errorWarnings.AddRange(Iact.GetErrors());
                errorWarnings.AddRange(Vmeas.GetErrors());
                errorWarnings.AddRange(Vphase.GetErrors());
                errorWarnings.AddRange(Rk.GetErrors());
                errorWarnings.AddRange(Xk.GetErrors());
                errorWarnings.AddRange(Zk.GetErrors());
                errorWarnings.AddRange(UkcalcPh.GetErrors());
                errorWarnings.AddRange(Ukcalc.GetErrors());
                errorWarnings.AddRange(Ukcalcref.GetErrors());
                errorWarnings.AddRange(Ukdev.GetErrors());

                return errorWarnings;

            }

            /// <summary>
            /// Disposes each Content the row owns and sets it to null. The settings objects are
            /// only set to null and not disposed, because the copy constructor shares them with
            /// other rows and with the owning test.
            /// </summary>
            public void Dispose()
            {
                ErrorWarnings?.Clear();
                XRioData = null;
                HardwareData = null;
                GlobalSetting = null;
                Frequency?.Dispose();
                Frequency = null;
                UkNom?.Dispose();
                UkNom = null;
                BasePower?.Dispose();
                BasePower = null;
                BaseVoltage?.Dispose();
                BaseVoltage = null;
                Iact?.Dispose();
                Iact = null;
                Vmeas?.Dispose();
                Vmeas = null;
                Vphase?.Dispose();
                Vphase = null;
                Rk?.Dispose();
                Rk = null;
                Xk?.Dispose();
                Xk = null;
                Zk?.Dispose();
                Zk = null;
                UkcalcPh?.Dispose();
                UkcalcPh = null;
                Ukcalc?.Dispose();
                Ukcalc = null;
                Ukcalcref?.Dispose();
                Ukcalcref = null;
                Ukdev?.Dispose();
                Ukdev = null;
            }

            /// <summary>
            /// Each Content's XML is nested inside a child named after it, the shape LoadXml reads
            /// back. NextTap is written as its enum name, which Enum.Parse accepts on load.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement element = new XElement(XName.Get("Result"));

                element.Add(new XElement(XName.Get("TapNo"), TapNo));
                element.Add(new XElement(XName.Get("Phase"), Phase.GetXml()));
                element.Add(new XElement(XName.Get("Frequency"), Frequency.GetXml()));
                element.Add(new XElement(XName.Get("UkNom"), UkNom.GetXml()));
                element.Add(new XElement(XName.Get("BasePower"), BasePower.GetXml()));
                element.Add(new XElement(XName.Get("BaseVoltage"), BaseVoltage.GetXml()));
                element.Add(new XElement(XName.Get("Iact"), Iact.GetXml()));
                element.Add(new XElement(XName.Get("Vmeas"), Vmeas.GetXml()));
                element.Add(new XElement(XName.Get("Vphase"), Vphase.GetXml()));
                element.Add(new XElement(XName.Get("Rk"), Rk.GetXml()));
                element.Add(new XElement(XName.Get("Xk"), Xk.GetXml()));
                element.Add(new XElement(XName.Get("Zk"), Zk.GetXml()));
                element.Add(new XElement(XName.Get("UkcalcPh"), UkcalcPh.GetXml()));
                element.Add(new XElement(XName.Get("Ukcalc"), Ukcalc.GetXml()));
                element.Add(new XElement(XName.Get("Ukcalcref"), Ukcalcref.GetXml()));
                element.Add(new XElement(XName.Get("Ukdev"), Ukdev.GetXml()));
                element.Add(new XElement(XName.Get("NextTap"), NextTap));

                return element;
            }

            /// <summary>
            /// Reads a Result element of the shape GetXml writes, with children in any order. An
            /// unknown child name adds a warning and the walk goes on. Any exception, such as a
            /// non-element child node failing the XElement cast or a bad NextTap name, adds one
            /// Invalid element warning and stops the walk, and the values already read stay in
            /// place.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                string main_element_name = "Result";
                try
                {
                    // Comparing the XName with a plain string matches only a Result element with
                    // no namespace.
                    if (xElement.Name == main_element_name)
                    {
                        XElement item_element;
                        // For an empty Result element FirstNode is null, the cast gives null and
                        // the loop does not run.
                        for (item_element = (XElement)xElement.FirstNode; item_element != null; item_element = (XElement)item_element.NextNode)
                        {
                            switch (item_element.Name.LocalName)
                            {
                                case "TapNo":
                                    TapNo = item_element.Value;
                                    break;
                                case "Phase":
                                    // as XElement yields null when the named element has no child
                                    // or its first child is not an element.
                                    Phase.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Frequency":
                                    Frequency.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "UkNom":
                                    UkNom.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "BasePower":
                                    BasePower.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "BaseVoltage":
                                    BaseVoltage.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Iact":
                                    Iact.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Vmeas":
                                    Vmeas.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Vphase":
                                    Vphase.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Rk":
                                    Rk.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Xk":
                                    Xk.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Zk":
                                    Zk.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "UkcalcPh":
                                    UkcalcPh.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Ukcalc":
                                    Ukcalc.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Ukcalcref":
                                    Ukcalcref.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "Ukdev":
                                    Ukdev.LoadXml(item_element.FirstNode as XElement);
                                    break;
                                case "NextTap":
                                    // Enum.Parse is case-sensitive here and throws on a name
                                    // outside TransNextTap, which the catch below turns into a
                                    // warning.
                                    NextTap = (TransNextTap)Enum.Parse(typeof(TransNextTap), item_element.Value);
                                    break;
                                default:
                                    // Collected in ErrorWarnings and returned later by GetErrors.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", main_element_name, item_element.Name.LocalName, item_element.GetPath(), ErrorWarningTypes.Warning));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // With the wrong root name nothing is loaded, and one warning is added.
                        ErrorWarnings.Add(new ErrorWarning("Invalid element", main_element_name, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
                    }
                }
                catch
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", main_element_name, xElement.Name.LocalName, xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
        }
    }
}
