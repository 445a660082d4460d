/*
 * Holds the hardware settings for one tester connection: a LanData object that also carries the
 * name and ID, plus voltage, current, temperature, switch, sound and error-disable values. The
 * default constructor fills in starting values, and the copy constructor (used by Clone)
 * duplicates an instance. GetXml writes many of these settings as children of an AMTData element,
 * and LoadXml reads them back by tag name. Loading problems are not thrown; they are appended to
 * ErrorWarnings, which GetErrors copies out and ClearErrors empties. Dispose releases LanData and
 * drops the list, so the instance must not be used afterwards.
 */
using QuareLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace QuareLia.DataManager
{
    public class AMTData : IXmlProvider, IErrorWarningProvider, IDisposable , ICloneable
    {
        /// <summary>
        /// Sets every value this class owns to a starting default, so an instance loaded from XML
        /// with some tags missing still has a value for each of them.
        /// </summary>
        public AMTData(string name = "AMT") 
        {
            // LanData has to exist before Name is assigned below, because the Name setter writes
            // straight into LanData; reordering these lines would throw a NullReferenceException.
            this.LanData = new LanData("192.168.1.200", 1001, "connection");
            Name = name;
            AbsVoltage = 4000;
            AbsCurrent = 500;
            TimeForIgnoreOVOfBinary = 0.1;
            Relative = 30;
            MaximumTemperatureTotal = 60;
            MaximumTemperature = 55;
            MinimumTemperature = 45;

            SWitchOffAfterTest = 5;

            TimeFault = 1;
            VDC = 100;

            EnableRecordVDC = false;
            SoundType = "None";
            Switch1 = true;
            Switch2 = true;
            EnableEarth = true;
            EnableDancingLight = false;
            IsSilent = true;
            CombinationCable_IsVoltage = true;
            IsSmartDelay = true;

            // TesterSampleRate is derived from this value, so with the default of 4 the rate is
            // 1000000 / (4 * 100) = 2500.
            NumberOf100u = 4;

            Disable_Error_Other = 0;
            Disable_Error_Overcurrent = 0;
            Disable_Error_Self = 0;
            Disable_Error_Binary_OverVoltage = 0;
            Disable_Error_Self_DC = false;
            Disable_Error_Thermal = 0;
            Disable_Error_OvercurrentBinary9 = false;


            Komak_Start_Test_Stage0_Turn_ON_Command = 400000;
            Komak_Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay = 200000;
            Komak_Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave = 200000;
            Komak_End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO = 500000;

            PWM_Set_For_Test = 12000;

            // Starts empty; LoadXml appends to this list rather than replacing it, so warnings
            // build up across loads until ClearErrors is called.
            ErrorWarnings = new List<ErrorWarning>();
        }
        /// <summary>
        /// Builds an independent copy for Clone. Name is not copied on its own because it lives
        /// inside LanData, which is cloned first.
        /// </summary>
        public AMTData(AMTData other)
        {
            // The 'as' cast yields null if LanData.Clone returns another type, and every later use
            // of ID or Name would then fail.
            this.LanData = other.LanData.Clone() as LanData;
            TimeFault = other.TimeFault;
            VDC = other.VDC;

            EnableRecordVDC = other.EnableRecordVDC;
            SoundType = other.SoundType;
            Switch1 = other.Switch1;
            Switch2 = other.Switch2;
            EnableEarth = other.EnableEarth;
            EnableDancingLight = other.EnableDancingLight;
            IsSilent = other.IsSilent;
            CombinationCable_IsVoltage = other.CombinationCable_IsVoltage;
            AbsVoltage = other.AbsVoltage;
            AbsCurrent = other.AbsCurrent;
            TimeForIgnoreOVOfBinary = other.TimeForIgnoreOVOfBinary;
            Relative = other.Relative;
            MaximumTemperatureTotal = other.MaximumTemperatureTotal;
            MaximumTemperature = other.MaximumTemperature;
            MinimumTemperature = other.MinimumTemperature;
            SWitchOffAfterTest = other.SWitchOffAfterTest;
            NumberOf100u = other.NumberOf100u;
            IsSmartDelay = other.IsSmartDelay;

            Disable_Error_Other = other.Disable_Error_Other;
            Disable_Error_Overcurrent = other.Disable_Error_Overcurrent;
            Disable_Error_Self = other.Disable_Error_Self;
            Disable_Error_Self_DC = other.Disable_Error_Self_DC;
            Disable_Error_Thermal = other.Disable_Error_Thermal;
            Disable_Error_Self = other.Disable_Error_Self;
            Disable_Error_Binary_OverVoltage = other.Disable_Error_Binary_OverVoltage;
            Disable_Error_OvercurrentBinary9 = other.Disable_Error_OvercurrentBinary9;

            Komak_Start_Test_Stage0_Turn_ON_Command = other.Komak_Start_Test_Stage0_Turn_ON_Command;
            Komak_Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay = other.Komak_Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay;
            Komak_Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave = other.Komak_Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave;
            Komak_End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO = other.Komak_End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO;

            PWM_Set_For_Test = other.PWM_Set_For_Test;

            // Gives the copy its own list through Utilities.Clone, so warnings added to the copy
            // later do not show up in the source.
            ErrorWarnings = Utilities.Clone<ErrorWarning>(other.ErrorWarnings);
        }
        ~AMTData() 
        {
        }

        /// <summary>
        /// Read-only and forwarded to LanData, so it changes whenever LanData is replaced or
        /// reloaded.
        /// </summary>
        public int ID => this.LanData.ID;
        /// <summary>
        /// Has no backing field of its own; reading or writing it goes through LanData and throws
        /// once LanData is null, for example after Dispose.
        /// </summary>
        public string Name
        {
            get
            {
                return this.LanData.Name;
            }
            set
            {
                this.LanData.Name = value;
            }
        }
        public LanData LanData { get; set; }
        public int VDC { get; set; }
        public int TimeFault { get; set; }
        public bool EnableRecordVDC { get; set; }
        public string SoundType { get; set; }
        public bool Switch1 { get; set; }
        public bool Switch2 { get; set; }
        public bool EnableEarth { get; set; }
        public bool EnableDancingLight { get; set; }
        public bool IsSilent { get; set; }
        public bool CombinationCable_IsVoltage { get; set; }

        public int AbsVoltage { get; set; }
        public int AbsCurrent { get; set; }
        public int Relative { get; set; }
        public double TimeForIgnoreOVOfBinary { get; set; }
        public int MaximumTemperatureTotal { get; set; }
        public int MaximumTemperature { get; set; }
        public int MinimumTemperature { get; set; }
        public int SWitchOffAfterTest { get; set; }
        public int NumberOf100u { get; set; }
        /// <summary>
        /// Computed on each read from NumberOf100u, with the 100d making the division floating
        /// point: 5 gives 1000000 / 500 = 2000. If NumberOf100u is 0, the double division returns
        /// positive infinity instead of throwing.
        /// </summary>
        public double TesterSampleRate => 1000000 / (NumberOf100u * 100d);
        public bool IsSmartDelay { get; set; }

        public int Disable_Error_Other { get; set; }
        public int Disable_Error_Overcurrent { get; set; }
        public int Disable_Error_Self { get; set; }
        public bool Disable_Error_Self_DC { get; set; }
        public int Disable_Error_Thermal { get; set; }
        public int Disable_Error_Binary_OverVoltage { get; set; }
        public bool Disable_Error_OvercurrentBinary9 { get; set; }


        public int Komak_Start_Test_Stage0_Turn_ON_Command { get; set; }
        public int Komak_Start_Test_Stage1_Turn_OFF_OPTO_To_Turn_On_Relay { get; set; }
        public int Komak_Start_Test_Stage2_Turn_ON_Relay_To_Turn_On_Wave { get; set; }
        public int Komak_End_Test_Stage2_Turn_OFF_Relay_To_Turn_ON_OPTO { get; set; }

        public int PWM_Set_For_Test { get; set; }


        /// <summary>
        /// Holds the warnings collected by LoadXml; callers outside the class should read it
        /// through GetErrors, which hands back a separate list.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }

        /// <summary>
        /// Builds a fresh AMTData element each call, with LanData's element first and then one
        /// child per setting, named after its property, so LoadXml can match them by name. The
        /// forReport argument is passed to nothing here.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("AMTData"));

            xElement.Add(this.LanData.GetXml(false));
            xElement.Add(new XElement(XName.Get("VDC"), VDC));
            xElement.Add(new XElement(XName.Get("EnableRecordVDC"), EnableRecordVDC));
            xElement.Add(new XElement(XName.Get("SoundType"), SoundType));
            xElement.Add(new XElement(XName.Get("Switch1"), Switch1));
            xElement.Add(new XElement(XName.Get("Switch2"), Switch2));
            xElement.Add(new XElement(XName.Get("EnableEarth"), EnableEarth));
            xElement.Add(new XElement(XName.Get("EnableDancingLight"), EnableDancingLight));
            xElement.Add(new XElement(XName.Get("IsSilent"), IsSilent));
            xElement.Add(new XElement(XName.Get("CombinationCable_IsVoltage"), CombinationCable_IsVoltage));
            xElement.Add(new XElement(XName.Get("AbsVoltage"), AbsVoltage));
            xElement.Add(new XElement(XName.Get("AbsCurrent"), AbsCurrent));
            xElement.Add(new XElement(XName.Get("TimeForIgnoreOVOfBinary"), TimeForIgnoreOVOfBinary));
            xElement.Add(new XElement(XName.Get("Relative"), Relative));

            // Written as text through ToString, unlike the other flags, which are handed to
            // XElement as bool values.
            xElement.Add(new XElement(XName.Get("IsSmartDelay"), IsSmartDelay.ToString()));

            xElement.Add(new XElement(XName.Get("MinimumTemperature"), MinimumTemperature));
            xElement.Add(new XElement(XName.Get("MaximumTemperature"), MaximumTemperature));
            xElement.Add(new XElement(XName.Get("MaximumTemperatureTotal"), MaximumTemperatureTotal));
            xElement.Add(new XElement(XName.Get("SWitchOffAfterTest"), SWitchOffAfterTest));
            xElement.Add(new XElement(XName.Get("NumberOf100u"), NumberOf100u.ToString()));
            //Disable_Error
            xElement.Add(new XElement(XName.Get("Disable_Error_Other"), Disable_Error_Other));
            xElement.Add(new XElement(XName.Get("Disable_Error_Overcurrent"), Disable_Error_Overcurrent));
            xElement.Add(new XElement(XName.Get("Disable_Error_Self"), Disable_Error_Self));
            xElement.Add(new XElement(XName.Get("Disable_Error_Self_DC"), Disable_Error_Self_DC));
            xElement.Add(new XElement(XName.Get("Disable_Error_Thermal"), Disable_Error_Thermal));
            xElement.Add(new XElement(XName.Get("Disable_Error_Binary_OverVoltage"), Disable_Error_Binary_OverVoltage));
            xElement.Add(new XElement(XName.Get("Disable_Error_OvercurrentBinary9"), Disable_Error_OvercurrentBinary9));

            return xElement;
        }
        /// <summary>
        /// Overwrites only the properties whose tags are present; any property without a tag keeps
        /// its current value. The loop stops at the first child that is not an element, and any
        /// exception raised here is turned into a single "Invalid element" warning, so the method
        /// never throws.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            var functionName = "AMTData";
            try
            {
                // The comparison converts the string to an XName without a namespace, so only an
                // unqualified AMTData or GeneralHardwareSettings root is accepted.
                if (xElement.Name == functionName || xElement.Name == "GeneralHardwareSettings")
                {
                    // Walks the children in document order. Each cast needs the next node to be an
                    // element, so a text or comment node between tags throws and leaves the catch
                    // block to record it, skipping the remaining children.
                    for (XElement subElement = (XElement)xElement.FirstNode; subElement != null; subElement = (XElement)subElement.NextNode)
                    {
                        switch (subElement.Name.LocalName)
                        {
                            case "NumberOf100u":
                                // Numbers are parsed as double and then cast to int, which
                                // truncates toward zero: "4.7" becomes 4 and "-2.9" becomes -2.
                                NumberOf100u = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            // These tags are accepted and ignored so they do not produce an
                            // Unknown element warning.
                            case "IsIndactive":
                                break;
                            case "TuneGPS":
                                break;
                            case "OvercurrentV":
                                break;
                            case "Disable_Error_VF":
                            case "Disable_Error_OpOut":
                                break;
                            case "LanData":
                                this.LanData.LoadXml(subElement);
                                break;
                            case "VDC":
                                VDC = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            // Both tag names load into the same property. When both appear, the
                            // one later in the document wins.
                            case "EnableRecordVDC":
                            case "EnableVDC":
                                EnableRecordVDC = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            case "SoundType":
                                SoundType = subElement.Value;
                                break;
                            case "Switch1":
                                Switch1 = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            case "Switch2":
                                Switch2 = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            case "EnableEarth":
                                EnableEarth = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            case "EnableDancingLight":
                                EnableDancingLight = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            case "IsSilent":
                                IsSilent = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            case "CombinationCable_IsVoltage":
                                CombinationCable_IsVoltage = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            case "AbsVoltage":
                                AbsVoltage = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "AbsCurrent":
                                AbsCurrent = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "TimeForIgnoreOVOfBinary":
                                TimeForIgnoreOVOfBinary = Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "Relative":
                                Relative = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "IsSmartDelay":
                                IsSmartDelay = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            // The first spelling of each temperature tag is accepted as an
                            // alternative name, and GetXml writes only the second.
                            case "MinimumTempreture":
                            case "MinimumTemperature":
                                MinimumTemperature = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "MaximumTempreture":
                            case "MaximumTemperature":
                                MaximumTemperature = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "MaximumTempretureTotal":
                            case "MaximumTemperatureTotal":
                                MaximumTemperatureTotal = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "SWitchOffAfterTest":
                                SWitchOffAfterTest = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "Disable_Error":
                            case "Disable_Error_Other":
                                Disable_Error_Other = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "Disable_Error_Overcurrent":
                                Disable_Error_Overcurrent = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "Disable_Error_Self":
                                Disable_Error_Self = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "Disable_Error_Self_DC":
                                Disable_Error_Self_DC = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            case "Disable_Error_Thermal":
                                Disable_Error_Thermal = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "Disable_Error_Binary_OverVoltage":
                                Disable_Error_Binary_OverVoltage = (int)Utilities.ParseDouble(subElement, functionName, ErrorWarnings);
                                break;
                            case "Disable_Error_OvercurrentBinary9":
                                Disable_Error_OvercurrentBinary9 = Utilities.ParseBool(subElement, functionName, ErrorWarnings);
                                break;
                            // Any tag without a case adds a warning that carries its name and
                            // path, and the loop then moves on to the next sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", functionName, subElement.Name.LocalName, Utilities.GetPath(subElement), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // Covers a root with another name; the null checks keep this branch from
                    // throwing when it builds the warning.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", functionName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
                }
            }
            catch (Exception ex)
            {
                // Also reached when xElement is null, because reading xElement.Name above throws;
                // the warning then has an empty name and path.
                ErrorWarnings.Add(new ErrorWarning("Invalid element", functionName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : Utilities.GetPath(xElement), ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Empties the list in place, so any list handed out earlier by GetErrors is left
        /// unchanged.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        public List<ErrorWarning> GetErrors()
        {
            // Returns a shallow copy: callers may add or remove entries without touching this
            // object's list, but the ErrorWarning objects are shared.
            return new List<ErrorWarning>(ErrorWarnings);
        }

        /// <summary>
        /// Disposes LanData, then sets both references to null. Any exception is swallowed, so a
        /// second call does nothing thanks to the null-conditional calls, while ID, Name, GetErrors
        /// and ClearErrors throw afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                LanData?.Dispose();
                LanData = null;

                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns a new instance through the copy constructor, so the copy gets its own LanData
        /// clone and its own warning list.
        /// </summary>
        public Object Clone()
        {
            return new AMTData(this);
        }
    }
}
