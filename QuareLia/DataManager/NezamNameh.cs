/*
 * Stores a set of voltage and time settings, kept in the nested O_Voltage class, and moves them to
 * and from XML. NezamNameh is a wrapper: its constructor builds an O_Voltage from the same
 * XRioData, HardwareData and GlobalSetting. GetXml nests the O_Voltage element inside an OVoltage
 * element, and LoadXml hands that element's first child back to O_Voltage.LoadXml. Both classes
 * log loading problems as warnings in their own ErrorWarnings lists instead of throwing, and
 * neither class reads the other's list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Interfaces;
using QuareLia;
using QuareLia.Arithmetic;

namespace QuareLia.DataManager
{
    /// <summary>
    /// A clone gets its own copies of OVoltage and the warning list, but shares XRioData,
    /// HardwareData and GlobalSetting with the source.
    /// </summary>
    public class NezamNameh : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
    {
        #region Properties
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public XRioDataContainer XRioData { get; set; }
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        /// <summary>
        /// Created in the constructor and replaced by a clone in the copy constructor; LoadXml
        /// updates it in place rather than replacing it.
        /// </summary>
        public O_Voltage OVoltage { get; set; }

        #endregion
        #region Constructors
        public NezamNameh(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;

            OVoltage = new O_Voltage(XRioData, HardwareData, GlobalSetting);
        }
        public NezamNameh(NezamNameh other)
        {
            this.ErrorWarnings?.Clear();
            this.ErrorWarnings = other.ErrorWarnings.Clone();
            this.XRioData = other.XRioData;
            this.HardwareData = other.HardwareData;
            this.GlobalSetting = other.GlobalSetting;

            this.OVoltage?.Dispose();
            // Cloning keeps later changes to the copy's settings away from other; Clone returns
            // object, hence the cast.
            this.OVoltage = (O_Voltage)other.OVoltage.Clone();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Only this object's list is cleared; warnings gathered inside OVoltage stay until
        /// OVoltage.ClearErrors is called.
        /// </summary>
        public void ClearErrors()
        {
            this.ErrorWarnings?.Clear();
        }
        public object Clone()
        {
            return new NezamNameh(this);
        }
        /// <summary>
        /// Empties and drops the warning list and releases the three shared references; any
        /// exception on the way is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = null;

                this.XRioData = null;
                this.HardwareData = null;
                this.GlobalSetting = null;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Returns a copy of this object's own warnings only; problems found while loading OVoltage
        /// sit in OVoltage.ErrorWarnings and are read through OVoltage.GetErrors.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        /// <summary>
        /// O_Voltage.GetXml does not read its argument, so the fixed false gives the same output
        /// whatever forReport is. The nesting NezamNameh, then OVoltage, then O_Voltage is exactly
        /// what LoadXml walks when it reads the wrapper's first child.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            XElement xElement = new XElement(XName.Get("NezamNameh"));
            xElement.Add(new XElement(XName.Get("OVoltage"), OVoltage.GetXml(false)));

            return xElement;
        }

        
        /// <summary>
        /// The root must be named NezamNameh; a null element throws on that check and is reported
        /// from the catch with an empty name and path. Children are cast straight to XElement, so a
        /// comment or text node among them ends the loop through the catch, and children read
        /// before it stay applied.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            var loaderName = "NezamNameh";
            try
            {
                if (xElement.Name != loaderName)
                {
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", loaderName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                    return;
                }
                for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                {
                    switch (item.Name.LocalName)
                    {
                        case "OVoltage":
                            // The as cast turns a missing or non-element first child into null;
                            // O_Voltage.LoadXml then fails its own name check and logs the warning
                            // in OVoltage's list, not in this one.
                            this.OVoltage.LoadXml(item.FirstNode as XElement);
                            break;
                        default:
                            this.ErrorWarnings.Add(new ErrorWarning("Unknown element", loaderName, item.Name.LocalName, item.GetPath(), ErrorWarningTypes.Warning));
                            break;
                    }
                }
            }
            catch
            {
                this.ErrorWarnings.Add(new ErrorWarning("Invalid element", loaderName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
            }
        }
        #endregion


        /// <summary>
        /// Every setting apart from the shared references and the warning list is a number, bool or
        /// enum. The copy constructor copies them by value, and GetXml writes one child element per
        /// setting named exactly like its property. LoadXml matches those same names, so adding or
        /// renaming a setting means changing the constructor defaults, the copy constructor, GetXml
        /// and the LoadXml switch together.
        /// </summary>
        public class O_Voltage : IXmlProvider, IErrorWarningProvider, IDisposable, ICloneable
        {
            #region Properties
            public List<ErrorWarning> ErrorWarnings { get; set; }
            public XRioDataContainer XRioData { get; set; }
            public HardwareConfiguration HardwareData { get; set; }
            public GlobalSetting GlobalSetting { get; set; }

            public int PickupPhase { get; set; }
            public double St1_Vset { get; set; }
            public double St2_Vset { get; set; }

            public double St1_tset { get; set; }
            public double St2_tset { get; set; }

            public double TolV_abs { get; set; }
            public double TolT_abs { get; set; }
            public double TolV_rel { get; set; }
            public double TolT_rel { get; set; }

            public double ResetRatio { get; set; }

            // Pickup
            public double OV_Pickup_Start { get; set; }
            public double OV_Pickup_End { get; set; }
            public double OV_Pickup_StepTime { get; set; }
            public double OV_Pickup_StepValue { get; set; }

            // DropOut
            public double OV_DropOut_Start { get; set; }
            public double OV_DropOut_End { get; set; }
            public double OV_DropOut_StepTime { get; set; }
            public double OV_DropOut_StepValue { get; set; }

            public bool OV_Chk_Stage1 { get; set; }
            public bool OV_Chk_Stage2 { get; set; }
            public bool OV_Chk_Pickup { get; set; }
            public bool OV_Chk_DropOut { get; set; }

            public bool OV_Chk_Pickup_Spacekey { get; set; }
            public bool OV_Chk_Pickup_BI { get; set; }

            public bool OV_Chk_DropOut_Spacekey { get; set; }
            public bool OV_Chk_DropOut_BI { get; set; }

            public bool Timing_Stage1 { get; set; }
            public bool Timing_Stage2 { get; set; }
            /// <summary>
            /// These enum settings are written by member name and read back with Enum.Parse, so
            /// renaming an enum member makes files holding the old name stop loading at that
            /// element.
            /// </summary>
            public OVTypeMeas TypeMeas { get; set; }
            public OVStateType PickUpStateType { get; set; }
            public OVStateType DropOutStateType { get; set; }


            public OVBI BI_Pickup { get; set; }
            public OVBI BI_DropOut { get; set; }
            #endregion

            #region Constructors
            /// <summary>
            /// Gives every setting a fixed value, so a fresh object can be saved at once; LoadXml
            /// later overwrites only the settings whose elements are present.
            /// </summary>
            public O_Voltage(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
            {
                ErrorWarnings = new List<ErrorWarning>();
                XRioData = xRioData;
                HardwareData = hardwareData;
                GlobalSetting = globalSetting;
                St1_Vset = 115;
                St2_Vset = 130;
                St1_tset = 3;
                St2_tset = 0.5;
                TolV_abs = 0.5;
                TolT_abs = 0.01;
                TolV_rel = 1;
                TolT_rel = 1;
                ResetRatio = 0.95;
                TypeMeas = OVTypeMeas.ULL;
                PickupPhase = 1;
                PickUpStateType = OVStateType.ContinuousRamp;
                DropOutStateType = OVStateType.ContinuousRamp;
                OV_Pickup_Start = 1;
                OV_Pickup_End = 1;
                OV_Pickup_StepTime = 1;
                OV_Pickup_StepValue = 1;
                OV_DropOut_Start = 1;
                OV_DropOut_End = 1;
                OV_DropOut_StepTime = 1;
                OV_DropOut_StepValue = 1;
                // Stage1, Pickup and DropOut checks start on and Stage2 off; both binary-input
                // selections start at Bin1, with the Spacekey flags on and the BI flags off.
                OV_Chk_Stage1 = true;
                OV_Chk_Stage2 = false;
                OV_Chk_Pickup = true;
                OV_Chk_DropOut = true;
                BI_Pickup = OVBI.Bin1;
                BI_DropOut = OVBI.Bin1;
                OV_Chk_Pickup_Spacekey = true;
                OV_Chk_Pickup_BI = false;
                OV_Chk_DropOut_Spacekey = true;
                OV_Chk_DropOut_BI = false;
                Timing_Stage1 = true;
                Timing_Stage2 = false;
            }

            /// <summary>
            /// Copies every setting one by one; a setting missing from this list would leave the
            /// clone with its type's default value, such as 0, false or the enum's zero value, not
            /// the source's.
            /// </summary>
            public O_Voltage(O_Voltage other)
            {
                this.ErrorWarnings?.Clear();
                this.ErrorWarnings = other.ErrorWarnings.Clone();
                this.XRioData = other.XRioData;
                this.HardwareData = other.HardwareData;
                this.GlobalSetting = other.GlobalSetting;

                this.St1_Vset = other.St1_Vset;
                this.St2_Vset = other.St2_Vset;
                this.St1_tset = other.St1_tset;
                this.St2_tset = other.St2_tset;
                this.TolV_abs = other.TolV_abs;
                this.TolT_abs = other.TolT_abs;
                this.TolV_rel = other.TolV_rel;
                this.TolT_rel = other.TolT_rel;
                this.ResetRatio = other.ResetRatio;
                this.TypeMeas = other.TypeMeas;
                this.PickupPhase = other.PickupPhase;
                this.PickUpStateType = other.PickUpStateType;
                this.DropOutStateType = other.DropOutStateType;
                this.OV_Pickup_Start = other.OV_Pickup_Start;
                this.OV_Pickup_End = other.OV_Pickup_End;
                this.OV_Pickup_StepTime = other.OV_Pickup_StepTime;
                this.OV_Pickup_StepValue = other.OV_Pickup_StepValue;
                this.OV_DropOut_Start = other.OV_DropOut_Start;
                this.OV_DropOut_End = other.OV_DropOut_End;
                this.OV_DropOut_StepTime = other.OV_DropOut_StepTime;
                this.OV_DropOut_StepValue = other.OV_DropOut_StepValue;
                this.OV_Chk_Stage1 = other.OV_Chk_Stage1;
                this.OV_Chk_Stage2 = other.OV_Chk_Stage2;
                this.OV_Chk_Pickup = other.OV_Chk_Pickup;
                this.OV_Chk_DropOut = other.OV_Chk_DropOut;
                this.BI_Pickup = other.BI_Pickup;
                this.BI_DropOut = other.BI_DropOut;
                this.OV_Chk_Pickup_Spacekey = other.OV_Chk_Pickup_Spacekey;
                this.OV_Chk_Pickup_BI = other.OV_Chk_Pickup_BI;
                this.OV_Chk_DropOut_Spacekey = other.OV_Chk_DropOut_Spacekey;
                this.OV_Chk_DropOut_BI = other.OV_Chk_DropOut_BI;
                this.Timing_Stage1 = other.Timing_Stage1;
                this.Timing_Stage2 = other.Timing_Stage2;
            }
            #endregion

            #region Methods

            /// <summary>
            /// Clears only this list; the settings are not reset.
            /// </summary>
            public void ClearErrors()
            {
                this.ErrorWarnings?.Clear();
            }
            public object Clone()
            {
                return new O_Voltage(this);
            }
            /// <summary>
            /// Only the warning list and the shared references are released; the settings
            /// themselves stay readable, and exceptions are swallowed.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    this.ErrorWarnings?.Clear();
                    this.ErrorWarnings = null;

                    this.XRioData = null;
                    this.HardwareData = null;
                    this.GlobalSetting = null;
                }
                catch
                {

                }
            }
            /// <summary>
            /// Returns a new list, so callers can change it without touching ErrorWarnings.
            /// </summary>
            public List<ErrorWarning> GetErrors()
            {
                return new List<ErrorWarning>(ErrorWarnings);
            }
            /// <summary>
            /// forReport is not read, so report and file output are identical. Enum properties go
            /// through ToString and come out as member names, the form Enum.Parse needs in LoadXml.
            /// </summary>
            public XElement GetXml(bool forReport = false)
            {
                XElement xElement = new XElement(XName.Get("O_Voltage"));
                xElement.Add(new XElement(XName.Get("St1_Vset"), St1_Vset));
                xElement.Add(new XElement(XName.Get("St2_Vset"), St2_Vset));
                xElement.Add(new XElement(XName.Get("St1_tset"), St1_tset));
                xElement.Add(new XElement(XName.Get("St2_tset"), St2_tset));
                xElement.Add(new XElement(XName.Get("TolV_abs"), TolV_abs));
                xElement.Add(new XElement(XName.Get("TolT_abs"), TolT_abs));
                xElement.Add(new XElement(XName.Get("TolV_rel"), TolV_rel));
                xElement.Add(new XElement(XName.Get("TolT_rel"), TolT_rel));
                xElement.Add(new XElement(XName.Get("ResetRatio"), ResetRatio));
                xElement.Add(new XElement(XName.Get("TypeMeas"), TypeMeas));
                xElement.Add(new XElement(XName.Get("PickupPhase"), PickupPhase));
                xElement.Add(new XElement(XName.Get("PickUpStateType"), PickUpStateType));
                xElement.Add(new XElement(XName.Get("DropOutStateType"), DropOutStateType));
                xElement.Add(new XElement(XName.Get("OV_Pickup_Start"), OV_Pickup_Start));
                xElement.Add(new XElement(XName.Get("OV_Pickup_End"), OV_Pickup_End));
                xElement.Add(new XElement(XName.Get("OV_Pickup_StepTime"), OV_Pickup_StepTime));
                xElement.Add(new XElement(XName.Get("OV_Pickup_StepValue"), OV_Pickup_StepValue));
                xElement.Add(new XElement(XName.Get("OV_DropOut_Start"), OV_DropOut_Start));
                xElement.Add(new XElement(XName.Get("OV_DropOut_End"), OV_DropOut_End));
                xElement.Add(new XElement(XName.Get("OV_DropOut_StepTime"), OV_DropOut_StepTime));
                xElement.Add(new XElement(XName.Get("OV_DropOut_StepValue"), OV_DropOut_StepValue));
                xElement.Add(new XElement(XName.Get("OV_Chk_Stage1"), OV_Chk_Stage1));
                xElement.Add(new XElement(XName.Get("OV_Chk_Stage2"), OV_Chk_Stage2));
                xElement.Add(new XElement(XName.Get("OV_Chk_Pickup"), OV_Chk_Pickup));
                xElement.Add(new XElement(XName.Get("OV_Chk_DropOut"), OV_Chk_DropOut));
                xElement.Add(new XElement(XName.Get("BI_Pickup"), BI_Pickup));
                xElement.Add(new XElement(XName.Get("BI_DropOut"), BI_DropOut));
                xElement.Add(new XElement(XName.Get("OV_Chk_Pickup_Spacekey"), OV_Chk_Pickup_Spacekey));
                xElement.Add(new XElement(XName.Get("OV_Chk_Pickup_BI"), OV_Chk_Pickup_BI));
                xElement.Add(new XElement(XName.Get("OV_Chk_DropOut_Spacekey"), OV_Chk_DropOut_Spacekey));
                xElement.Add(new XElement(XName.Get("OV_Chk_DropOut_BI"), OV_Chk_DropOut_BI));
                xElement.Add(new XElement(XName.Get("Timing_Stage1"), Timing_Stage1));
                xElement.Add(new XElement(XName.Get("Timing_Stage2"), Timing_Stage2));

                return xElement;
            }
            /// <summary>
            /// Child order does not matter, and missing children keep their current values, so a
            /// file with fewer elements loads over the constructor defaults. Numbers and flags go
            /// through ParseDouble and ParseBool, which are given loaderName and the warning list.
            /// Enum values use Enum.Parse, which throws on an unknown name; control then goes to
            /// the catch and every element after that one is skipped.
            /// </summary>
            public void LoadXml(XElement xElement)
            {
                var loaderName = "O_Voltage";
                try
                {
                    // A null element throws here and is reported by the catch with an empty name
                    // and path.
                    if (xElement.Name != loaderName)
                    {
                        this.ErrorWarnings.Add(new ErrorWarning("Invalid element", loaderName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                        return;
                    }
                    // Each child node is cast to XElement, so a comment or text node throws and
                    // ends the loop in the catch.
                    for (XElement item = (XElement)xElement.FirstNode; item != null; item = (XElement)item.NextNode)
                    {
                        switch (item.Name.LocalName)
                        {
                            case "St1_Vset":
                                St1_Vset = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "St2_Vset":
                                St2_Vset = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "St1_tset":
                                St1_tset = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "St2_tset":
                                St2_tset = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "TolV_abs":
                                TolV_abs = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "TolT_abs":
                                TolT_abs = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "TolV_rel":
                                TolV_rel = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "TolT_rel":
                                TolT_rel = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "ResetRatio":
                                ResetRatio = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "TypeMeas":
                                // Enum.Parse is case-sensitive here: a stored ull instead of ULL
                                // throws, and the remaining elements are not read.
                                TypeMeas = (OVTypeMeas)Enum.Parse(typeof(OVTypeMeas), item.Value);
                                break;
                            case "PickupPhase":
                                // The int cast truncates toward zero: if ParseDouble returns 2.9,
                                // PickupPhase becomes 2.
                                PickupPhase = (int)item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "PickUpStateType":
                                PickUpStateType = (OVStateType)Enum.Parse(typeof(OVStateType), item.Value);
                                break;
                            case "DropOutStateType":
                                DropOutStateType = (OVStateType)Enum.Parse(typeof(OVStateType), item.Value);
                                break;
                            case "OV_Pickup_Start":
                                OV_Pickup_Start = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "OV_Pickup_End":
                                OV_Pickup_End = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "OV_Pickup_StepTime":
                                OV_Pickup_StepTime = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "OV_Pickup_StepValue":
                                OV_Pickup_StepValue = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "OV_DropOut_Start":
                                OV_DropOut_Start = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "OV_DropOut_End":
                                OV_DropOut_End = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "OV_DropOut_StepTime":
                                OV_DropOut_StepTime = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "OV_DropOut_StepValue":
                                OV_DropOut_StepValue = item.ParseDouble(loaderName, ErrorWarnings);
                                break;
                            case "OV_Chk_Stage1":
                                OV_Chk_Stage1 = item.ParseBool(loaderName, ErrorWarnings);
                                break;
                            case "OV_Chk_Stage2":
                                OV_Chk_Stage2 = item.ParseBool(loaderName, ErrorWarnings);
                                break;
                            case "OV_Chk_Pickup":
                                OV_Chk_Pickup = item.ParseBool(loaderName, ErrorWarnings);
                                break;
                            case "OV_Chk_DropOut":
                                OV_Chk_DropOut = item.ParseBool(loaderName, ErrorWarnings);
                                break;

                            case "BI_Pickup":
                                BI_Pickup = (OVBI)Enum.Parse(typeof(OVBI), item.Value);
                                break;
                            case "BI_DropOut":
                                BI_DropOut = (OVBI)Enum.Parse(typeof(OVBI), item.Value);
                                break;
                            case "OV_Chk_Pickup_Spacekey":
                                OV_Chk_Pickup_Spacekey = item.ParseBool(loaderName, ErrorWarnings);
                                break;
                            case "OV_Chk_Pickup_BI":
                                OV_Chk_Pickup_BI = item.ParseBool(loaderName, ErrorWarnings);
                                break;

                            case "OV_Chk_DropOut_Spacekey":
                                OV_Chk_DropOut_Spacekey = item.ParseBool(loaderName, ErrorWarnings);
                                break;
                            case "OV_Chk_DropOut_BI":
                                OV_Chk_DropOut_BI = item.ParseBool(loaderName, ErrorWarnings);
                                break;
                            case "Timing_Stage1":
                                Timing_Stage1 = item.ParseBool(loaderName, ErrorWarnings);
                                break;
                            case "Timing_Stage2":
                                Timing_Stage2 = item.ParseBool(loaderName, ErrorWarnings);
                                break;
                            // Unknown names are logged and skipped, and the loop carries on with
                            // the next child.
                            default:
                                this.ErrorWarnings.Add(new ErrorWarning("Unknown element", loaderName, item.Name.LocalName, item.GetPath(), ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                catch
                {
                    // One warning naming the root element is logged whatever failed; settings read
                    // before the failure keep their new values.
                    this.ErrorWarnings.Add(new ErrorWarning("Invalid element", loaderName, xElement == null ? "" : xElement.Name.LocalName, xElement == null ? "" : xElement.GetPath(), ErrorWarningTypes.Warning));
                }
            }
            #endregion

        }
    }
}
