/*
 * Holds the hardware settings of one configuration as four parts (binary input, binary output,
 * analog output, extra settings) plus two flags, and moves them to and from XML. GetXml writes a
 * HardwareConfiguration element. LoadXml reads one back, handing each known child element to the
 * matching part's own LoadXml and turning anything unreadable into warnings instead of exceptions.
 * Warnings are kept in ErrorWarnings here and in each part; GetErrors gathers them and ClearErrors
 * empties them. Clone builds an independent copy through the copy constructor, and Dispose tears
 * the object down so it cannot be used afterwards.
 */
using QuareLia.Arithmetic;
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;



namespace QuareLia.DataManager
{
    /// <summary>
    /// The four parts are created in the constructor and stay non-null until Dispose, which every
    /// other member relies on.
    /// </summary>
    public class HardwareConfiguration : IDisposable , IXmlProvider, IErrorWarningProvider
    {


        /// <summary>
        /// Starts every part at its own defaults and OffAllRelayAndOpto at false; ShowActualValue
        /// keeps the bool default, false.
        /// </summary>
        public HardwareConfiguration()
        {
            this.ErrorWarnings = new List<ErrorWarning>();
            this.BinaryInputConfig = new BinaryInputHardwareConfiguration();
            this.BinaryOutputConfig = new BinaryOutputHardwareConfiguration();
            this.AnalogOutputConfig = new AnalogOutputHardwareConfiguration();
            this.ExtraSettingConfig = new ExtraSettingHardwareConfiguration();
            this.OffAllRelayAndOpto = false;
        }


        /// <summary>
        /// Runs the default constructor first, then replaces each freshly made part with a clone of
        /// the other instance's part, so later edits to either copy do not reach the other. The
        /// warnings list is cloned as well, so the two objects never share it.
        /// </summary>
        public HardwareConfiguration(HardwareConfiguration other) : this()
        {
            this.ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
            this.BinaryInputConfig = other.BinaryInputConfig.Clone();
            this.BinaryOutputConfig = other.BinaryOutputConfig.Clone();
            this.AnalogOutputConfig = other.AnalogOutputConfig.Clone();
            this.ExtraSettingConfig = other.ExtraSettingConfig.Clone();
            this.ShowActualValue = other.ShowActualValue;
            this.OffAllRelayAndOpto = other.OffAllRelayAndOpto;
        }

        ~HardwareConfiguration()
        {
        }


        public List<ErrorWarning> ErrorWarnings { get; set; }

        public BinaryInputHardwareConfiguration BinaryInputConfig { get; set; }

        public BinaryOutputHardwareConfiguration BinaryOutputConfig { get; set; }

        public AnalogOutputHardwareConfiguration AnalogOutputConfig { get; set; }

        public ExtraSettingHardwareConfiguration ExtraSettingConfig { get; set; }


        /// <summary>
        /// Twelve flags, one per analog row. The first six are for the voltage targets VL1E, VL2E,
        /// VL3E, VL1E_1, VL2E_1 and VL3E_1, and the last six for the current targets IL1, IL2, IL3,
        /// IL1_1, IL2_1 and IL3_1. A flag is true when any of software channels 0 to 5 of that kind
        /// has that target, so both ChannelsForSoftware lists must hold at least six entries.
        /// Example: if voltage channel 3 targets VL2E, the second flag is true whatever the other
        /// channels hold. A new list is built on every read.
        /// </summary>
        public List<bool> AnalogeRowVisibility => new List<bool>()
        {
            (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target == AnalogOutputV.VL1E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Target == AnalogOutputV.VL1E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Target == AnalogOutputV.VL1E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Target == AnalogOutputV.VL1E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Target == AnalogOutputV.VL1E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Target == AnalogOutputV.VL1E,
            (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target == AnalogOutputV.VL2E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Target == AnalogOutputV.VL2E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Target == AnalogOutputV.VL2E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Target == AnalogOutputV.VL2E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Target == AnalogOutputV.VL2E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Target == AnalogOutputV.VL2E,
            (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target == AnalogOutputV.VL3E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Target == AnalogOutputV.VL3E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Target == AnalogOutputV.VL3E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Target == AnalogOutputV.VL3E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Target == AnalogOutputV.VL3E || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Target == AnalogOutputV.VL3E,
            (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target == AnalogOutputV.VL1E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Target == AnalogOutputV.VL1E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Target == AnalogOutputV.VL1E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Target == AnalogOutputV.VL1E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Target == AnalogOutputV.VL1E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Target == AnalogOutputV.VL1E_1,
            (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target == AnalogOutputV.VL2E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Target == AnalogOutputV.VL2E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Target == AnalogOutputV.VL2E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Target == AnalogOutputV.VL2E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Target == AnalogOutputV.VL2E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Target == AnalogOutputV.VL2E_1,
            (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[0].Target == AnalogOutputV.VL3E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[1].Target == AnalogOutputV.VL3E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[2].Target == AnalogOutputV.VL3E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[3].Target == AnalogOutputV.VL3E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[4].Target == AnalogOutputV.VL3E_1 || (AnalogOutputV)AnalogOutputConfig.Voltage.ChannelsForSoftware[5].Target == AnalogOutputV.VL3E_1,

            (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[0].Target == AnalogOutputI.IL1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[1].Target == AnalogOutputI.IL1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[2].Target == AnalogOutputI.IL1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[3].Target == AnalogOutputI.IL1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[4].Target == AnalogOutputI.IL1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[5].Target == AnalogOutputI.IL1,
            (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[0].Target == AnalogOutputI.IL2 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[1].Target == AnalogOutputI.IL2 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[2].Target == AnalogOutputI.IL2 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[3].Target == AnalogOutputI.IL2 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[4].Target == AnalogOutputI.IL2 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[5].Target == AnalogOutputI.IL2,
            (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[0].Target == AnalogOutputI.IL3 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[1].Target == AnalogOutputI.IL3 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[2].Target == AnalogOutputI.IL3 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[3].Target == AnalogOutputI.IL3 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[4].Target == AnalogOutputI.IL3 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[5].Target == AnalogOutputI.IL3,
            (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[0].Target == AnalogOutputI.IL1_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[1].Target == AnalogOutputI.IL1_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[2].Target == AnalogOutputI.IL1_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[3].Target == AnalogOutputI.IL1_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[4].Target == AnalogOutputI.IL1_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[5].Target == AnalogOutputI.IL1_1,
            (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[0].Target == AnalogOutputI.IL2_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[1].Target == AnalogOutputI.IL2_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[2].Target == AnalogOutputI.IL2_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[3].Target == AnalogOutputI.IL2_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[4].Target == AnalogOutputI.IL2_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[5].Target == AnalogOutputI.IL2_1,
            (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[0].Target == AnalogOutputI.IL3_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[1].Target == AnalogOutputI.IL3_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[2].Target == AnalogOutputI.IL3_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[3].Target == AnalogOutputI.IL3_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[4].Target == AnalogOutputI.IL3_1 || (AnalogOutputI)AnalogOutputConfig.Current.ChannelsForSoftware[5].Target == AnalogOutputI.IL3_1,
        };
        /// <summary>
        /// One flag per binary output contact, true when its target is anything but Not_Used.
        /// ContactDataList must hold at least four entries.
        /// </summary>
        public List<bool> DigitalRowVisibility => new List<bool>()
        {
            BinaryOutputConfig.ContactDataList[0].Target != BinaryOutputContactTargets.Not_Used,
            BinaryOutputConfig.ContactDataList[1].Target != BinaryOutputContactTargets.Not_Used,
            BinaryOutputConfig.ContactDataList[2].Target != BinaryOutputContactTargets.Not_Used,
            BinaryOutputConfig.ContactDataList[3].Target != BinaryOutputContactTargets.Not_Used
        };

        public bool ShowActualValue { get; set; }
        /// <summary>
        /// Copied by the copy constructor, but GetXml does not write it and LoadXml does not read
        /// it.
        /// </summary>
        public bool OffAllRelayAndOpto { get; set; }

        /// <summary>
        /// True when either the binary input part or the binary output part reports itself in use.
        /// </summary>
        public bool IsUsedDigital => BinaryInputConfig.IsUsed || BinaryOutputConfig.IsUsed;



        /// <summary>
        /// Empties this object's own warnings and returns the four parts to their defaults through
        /// their reset methods; ShowActualValue and OffAllRelayAndOpto keep their current values.
        /// </summary>
        public void ResetToDefault()
        {
            ErrorWarnings.Clear();
            BinaryInputConfig.ResetBinaryInputContact();
            BinaryOutputConfig.ResetBinaryOutputContact();
            AnalogOutputConfig.ResetAnalogOutputChannel();
            ExtraSettingConfig.ResetToDefault();

        }


        /// <summary>
        /// Returns a deep copy built by the copy constructor.
        /// </summary>
        public HardwareConfiguration Clone()
        {
            return new HardwareConfiguration(this);
        }

        /// <summary>
        /// Disposes each part and sets it and the warnings list to null, so any later call that
        /// reaches a part, such as GetXml or GetErrors, throws. The null checks let a second
        /// Dispose pass, and the empty catch keeps an exception from escaping Dispose.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings = null;
                BinaryInputConfig?.Dispose();
                BinaryInputConfig = null;
                BinaryOutputConfig?.Dispose();
                BinaryOutputConfig = null;
                AnalogOutputConfig?.Dispose();
                AnalogOutputConfig = null;
                ExtraSettingConfig?.Dispose();
                ExtraSettingConfig = null;
            }
            catch { }
        }

        #region Converters
        /// <summary>
        /// Writes ShowActualValue, then the four parts in the order analog output, binary input,
        /// binary output, extra settings. Each part is asked for its non-report form whatever
        /// forReport holds. LoadXml picks children by name, so this order is not needed for reading
        /// back.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            var ret = new XElement(XName.Get("HardwareConfiguration"));
            ret.Add(new XElement(XName.Get("ShowActualValue"), this.ShowActualValue));
            ret.Add(this.AnalogOutputConfig.GetXml(false));
            ret.Add(this.BinaryInputConfig.GetXml(false));
            ret.Add(this.BinaryOutputConfig.GetXml(false));
            ret.Add(this.ExtraSettingConfig.GetXml(false));
            return ret;
        }

        /// <summary>
        /// Updates only the values found in the XML and resets nothing first, so settings absent
        /// from the element keep their current values.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            string node = "HardwareConfiguration";
            try
            {
                // A wrong root name adds one Invalid element warning and reads nothing. A null
                // argument throws on xElement.Name, lands in the catch below and gives the same
                // warning with an empty name and path.
                if (xElement.Name == node)
                {
                    // Walks the children through FirstNode and NextNode with a cast to XElement,
                    // so a text or comment node among them makes the cast throw. The catch then
                    // adds a single warning, and the children after that node are not read, while
                    // those before it keep their loaded values.
                    for (XElement element = (XElement)xElement.FirstNode; element != null; element = (XElement)element.NextNode)
                    {

                        switch (element.Name.LocalName)
                        {
                            // These names are accepted and skipped without a warning, so XML that
                            // carries them loads without noise.
                            case "FastBinarySampling":
                            case "IsSilent":
                            case "UseDGPS":
                            case "Use15MinDGPS":
                            case "SwapVB1Channel":
                            case "StopTestForErrors":
                            case "IsIndactive":
                            case "TuneGPS":
                            case "OvercurrentV":
                            case "AbsVoltage":
                            case "AbsCurrent":
                            case "Relative":
                            case "IsSmartDelay":
                            case "NumberOf100u":
                            case "MinimumTempreture":
                            case "MaximumTempreture":
                            case "SWitchOffAfterTest":
                                {
                                    break;
                                }
                            // Both element names fill ShowActualValue, so either spelling loads.
                            case "ShowActualValue":
                            case "ShowActualAnalogValue":
                                {
                                    ShowActualValue = Utilities.ParseBool(element, node, ErrorWarnings);
                                    break;
                                }
                            // A whole part element is passed to the matching part, which parses
                            // its own content.
                            case "AnalogOutputConfiguration":
                                {
                                    AnalogOutputConfig.LoadXml(element);
                                    break;
                                }
                            case "BinaryInputHardwareConfiguration":
                                {
                                    BinaryInputConfig.LoadXml(element);
                                    break;
                                }
                            case "BinaryOutputHardwareConfiguration":
                                {
                                    BinaryOutputConfig.LoadXml(element);
                                    break;
                                }
                            case "ExtraSettingHardwareConfiguration":
                                {
                                    ExtraSettingConfig.LoadXml(element);
                                    break;
                                }
                            // Enum.Parse matches the text case-sensitively against the enum's
                            // member names or a numeric value; anything else throws and ends the
                            // load through the catch below.
                            case "RelayForCurrentBinary9":
                                {
                                    BinaryInputConfig.RelayForCurrentBinary9 = (BinaryInputContactTypesForCurrentBinary9)Enum.Parse(typeof(BinaryInputContactTypesForCurrentBinary9), element.Value);
                                    break;
                                }
                            // These flat elements set single extra settings directly. If an
                            // ExtraSettingHardwareConfiguration element also supplies them,
                            // whichever comes later in the document wins.
                            case "GetLast5SecondOfActual":
                            {
                                ExtraSettingConfig.GetLast5SecondOfActual =  Utilities.ParseBool(element, node, ErrorWarnings);
                                break;
                            }
                            case "Simulation":
                            {
                                ExtraSettingConfig.Simulation =  Utilities.ParseBool(element, node, ErrorWarnings);
                                break;
                            }
                            case "MaximumFanDuringTest":
                            {
                                ExtraSettingConfig.MaximumFanDuringTest =  Utilities.ParseBool(element, node, ErrorWarnings);
                                break;
                            }
                            case "CB_CommandTrigger":
                            {
                                ExtraSettingConfig.CB_CommandTrigger =  Utilities.ParseBool(element, node, ErrorWarnings);
                                break;
                            }
                            case "CB_MinTime":
                            {
                                // int.Parse uses the current culture and throws on empty or
                                // non-integer text, which ends the load through the catch.
                                ExtraSettingConfig.CB_MinTime = int.Parse( element.Value);
                                break;
                            }
                            case "CB_BinOutMode":
                            {
                                ExtraSettingConfig.CB_BinOutMode = int.Parse( element.Value);
                                break;
                            }

                            default:
                                {
                                    // An unrecognised name only adds a warning carrying the
                                    // element's path, and reading continues with the next sibling.
                                    ErrorWarnings.Add(new ErrorWarning("Unknown element", node, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning));
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", node, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch
            {
                // Any exception while reading, whether a bad cast, a parse failure or a null
                // argument, is reduced to one warning describing the root element, not the child
                // that failed.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", node, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }

            // Called after the try block on every path, whether the load succeeded, failed or met
            // a wrong root, so this analog output step is never skipped.
            AnalogOutputConfig.UpdateSoftwareHardwawreChannel();

        }

        #endregion

        #region Error Warning Manager 

        /// <summary>
        /// Empties this object's list and those of the analog output, binary input and binary
        /// output parts.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
            AnalogOutputConfig.ClearErrors();
            BinaryInputConfig.ClearErrors();
            BinaryOutputConfig.ClearErrors();
        }

        /// <summary>
        /// Returns a new list with this object's warnings first, then those of analog output,
        /// binary input and binary output in that order. Adding to or removing from the result does
        /// not touch the stored lists.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            var ret = new List<ErrorWarning>(this.ErrorWarnings);
            ret.AddRange(this.AnalogOutputConfig.GetErrors());
            ret.AddRange(this.BinaryInputConfig.GetErrors());
            ret.AddRange(this.BinaryOutputConfig.GetErrors());
            return ret;
        }


        #endregion
    }



}
