/*
 * Holds the settings for a combined overcurrent and over/under-voltage test: voltage, current,
 * time and angle values plus a trigger index and an overcurrent type. The main constructor seeds
 * defaults from the device's nominal line-to-neutral voltage and nominal current, read through the
 * XRio container. The copy constructor and Clone run that seeding first and then overwrite every
 * value from the source. GetXml writes each value as a child of one OverVoltageTestData element,
 * and LoadXml reads the same element names back, so the two must change together whenever a
 * property is added. Load problems are collected in ErrorWarnings instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using QuareLia.Interfaces;
using QuareLia.Rio;

namespace QuareLia.DataManager
{
    public class OverCurrentOverUnderVoltage: IDisposable, ICloneable, IXmlProvider, IErrorWarningProvider
    {
        /// <summary>
        /// Problems found by LoadXml collect here as warnings rather than being thrown. The
        /// constructor always creates the list, but Dispose sets it to null.
        /// </summary>
        public List<ErrorWarning> ErrorWarnings { get; set; }
        public XRioDataContainer XRioData { get; set; }
        /// <summary>
        /// Walks XRioData.XRio.Rio on every read, so XRioData must be set before this property or
        /// the constructor uses it; otherwise a NullReferenceException is thrown.
        /// </summary>
        public _Rio RioData => XRioData.XRio.Rio;
        public HardwareConfiguration HardwareData { get; set; }
        public GlobalSetting GlobalSetting { get; set; }
        
        /// <summary>
        /// Voltage settings. The constructor derives most of them from the nominal line-to-neutral
        /// voltage, with one group for the over-voltage side and one for the under-voltage side.
        /// </summary>
        public double VoltageVn { get; set; }
        public double VoltageStart { get; set; }
        public double VoltageStartOver { get; set; }
        public double VoltageStartUnder { get; set; }
        public double VoltageFinalOver { get; set; }
        public double VoltageFinalUnder { get; set; }
        public double VoltagePickupOver { get; set; }
        public double VoltagePickupUnder { get; set; }
        public double VoltageDevOver { get; set; }
        public double VoltageDevUnder { get; set; }
        
        /// <summary>
        /// Current settings come in four parallel sets: phase, Neutral, Ins and InsNeutral. The
        /// constructor gives each phase value and its Neutral twin the same default.
        /// </summary>
        public double CurrentIn { get; set; }
        public double CurrentStart { get; set; }
        public double CurrentFinal { get; set; }
        public double CurrentStartNeutral { get; set; }
        public double CurrentFinalNeutral { get; set; }
        /// <summary>
        /// Unlike the phase and Neutral sets, the Ins and InsNeutral defaults are fixed numbers,
        /// not multiples of the nominal current.
        /// </summary>
        public double CurrentStartIns { get; set; }
        public double CurrentFinalIns { get; set; }
        public double CurrentStartInsNeutral { get; set; }
        public double CurrentFinalInsNeutral { get; set; }
        public double CurrentPickup { get; set; }
        public double CurrentPickupNeutral { get; set; }
        public double CurrentPickupIns { get; set; }
        public double CurrentPickupInsNeutral { get; set; }
        public double CurrentDev { get; set; }
        public double CurrentDevNeutral { get; set; }
        public double CurrentDevIns { get; set; }
        public double CurrentDevInsNeutral { get; set; }
        
        /// <summary>
        /// Time settings, including per-state and rest durations and the trip times at 120, 150,
        /// 200 and 400 percent for phase and neutral. The code shows no unit.
        /// </summary>
        public double TimeForEachState { get; set; }
        public double TimeForRest { get; set; }
        public double TimeTripOverVoltage { get; set; }
        public double TimeTripUnderVoltage { get; set; }
        public double TimeTrip120Percent { get; set; }
        public double TimeTrip150Percent { get; set; }
        public double TimeTrip200Percent { get; set; }
        public double TimeTrip400Percent { get; set; }
        public double TimeTrip120PercentNeutral { get; set; }
        public double TimeTrip150PercentNeutral { get; set; }
        public double TimeTrip200PercentNeutral { get; set; }
        public double TimeTrip400PercentNeutral { get; set; }
        public double TimeDev { get; set; }
        public double TimeDevNeutral { get; set; }
        public double TimeDevOver { get; set; }
        public double TimeDevUnder { get; set; }
        
        /// <summary>
        /// AngleDev is never set by the main constructor, so it keeps the double default of 0 until
        /// copied or loaded.
        /// </summary>
        public double AngleTorqueAngle { get; set; }
        public double AngleOperatingAngle { get; set; }
        public double AngleDev { get; set; }
        public int TriggerIndex { get; set; }
        /// <summary>
        /// Starts as None. The main constructor does not change it, so only the copy constructor or
        /// LoadXml set another value.
        /// </summary>
        public OvercurrentTypes OvercurrentType { get; set; } = OvercurrentTypes.None;
        
        /// <summary>
        /// Needs a non-null xRioData with device nominal values, because RioData is dereferenced
        /// right after the references are stored. The hardware and global settings are only stored
        /// here.
        /// </summary>
        public OverCurrentOverUnderVoltage(XRioDataContainer xRioData, HardwareConfiguration hardwareData, GlobalSetting globalSetting)
        {
            ErrorWarnings = new List<ErrorWarning>();
            // Must be assigned before any RioData read below, since RioData goes through this
            // property.
            XRioData = xRioData;
            HardwareData = hardwareData;
            GlobalSetting = globalSetting;

            // Worked example with VNomLN = 100: VoltageVn = 100 and VoltageStart = 90.
            VoltageVn = RioData.Device.NominalValues.VNomLN;
            VoltageStart = RioData.Device.NominalValues.VNomLN * 0.9;
            
            // The over-voltage values are scaled from the pickup, not from nominal. With VNomLN =
            // 100: pickup 110, start 110 * 0.9 = 99, final 110 * 1.04 = 114.4, deviation 100 *
            // 0.05 = 5. So start lies below pickup and final lies above it.
            VoltagePickupOver = RioData.Device.NominalValues.VNomLN * 1.1;
            VoltageStartOver = VoltagePickupOver * 0.9;
            VoltageFinalOver = VoltagePickupOver * 1.04;
            VoltageDevOver = RioData.Device.NominalValues.VNomLN * 0.05;
            
            // The under-voltage side mirrors the over-voltage side. With VNomLN = 100: pickup 80,
            // start 80 * 1.04 = 83.2, final 80 * 0.9 = 72, deviation 5. The start lies above
            // pickup and the ramp runs downward.
            VoltagePickupUnder = RioData.Device.NominalValues.VNomLN * 0.8;
            VoltageStartUnder = VoltagePickupUnder * 1.04;
            VoltageFinalUnder = VoltagePickupUnder * 0.9;
            VoltageDevUnder = RioData.Device.NominalValues.VNomLN * 0.05;
            
            // Fixed defaults that do not depend on the device values.
            TimeTripOverVoltage = 5;
            TimeTripUnderVoltage = 7;
            TimeDevOver = 1;
            TimeDevUnder = 1;
            
            CurrentIn = RioData.Device.NominalValues.INom;
            // Chained assignment gives the phase and Neutral values the same number. With INom =
            // 1: start 0.9, final 1.2, pickup 1.1 and deviation 0.05 for both.
            CurrentStart = CurrentStartNeutral = RioData.Device.NominalValues.INom * 0.9;
            CurrentFinal = CurrentFinalNeutral = RioData.Device.NominalValues.INom * 1.2;
            CurrentPickup = CurrentPickupNeutral = RioData.Device.NominalValues.INom * 1.1;
            CurrentDev = CurrentDevNeutral = RioData.Device.NominalValues.INom * 0.05;

            // These defaults place pickup 5 between start 4.5 and final 5.5, each 0.5 away, with a
            // deviation of 1.
            CurrentStartIns = CurrentStartInsNeutral = 4.5;
            CurrentFinalIns = CurrentFinalInsNeutral = 5.5;
            CurrentPickupIns = CurrentPickupInsNeutral = 5;
            CurrentDevIns = CurrentDevInsNeutral = 1;

            TimeForEachState = 15;
            TimeForRest = 3;
            // The phase and neutral trip times share defaults. The 200 percent value of 5.1 is
            // larger than the 400 percent value of 2.5.
            TimeTrip120Percent = TimeTrip120PercentNeutral = 1;
            TimeTrip150Percent = TimeTrip150PercentNeutral = 1;
            TimeTrip200Percent = TimeTrip200PercentNeutral = 5.1;
            TimeTrip400Percent = TimeTrip400PercentNeutral = 2.5;
            TimeDev = 1;
            TimeDevNeutral = 1;
            TriggerIndex = 0;
            AngleTorqueAngle = 60;
            AngleOperatingAngle = 90;
        }

        /// <summary>
        /// Delegates to the main constructor first, so every default is recomputed from
        /// other.XRioData before being overwritten. That means other.XRioData must still be
        /// non-null. The XRio, hardware and global setting objects are shared by reference.
        /// ErrorWarnings starts as a new empty list, so warnings from the source are not carried
        /// over.
        /// </summary>
        public OverCurrentOverUnderVoltage(OverCurrentOverUnderVoltage other) : this(other.XRioData, other.HardwareData, other.GlobalSetting)
        {
            VoltageVn = other.VoltageVn;
            VoltageStart = other.VoltageStart;
            VoltageStartOver = other.VoltageStartOver;
            VoltageStartUnder = other.VoltageStartUnder;
            VoltageFinalOver = other.VoltageFinalOver;
            VoltageFinalUnder = other.VoltageFinalUnder;
            VoltagePickupOver = other.VoltagePickupOver;
            VoltagePickupUnder = other.VoltagePickupUnder;
            VoltageDevOver = other.VoltageDevOver;
            VoltageDevUnder = other.VoltageDevUnder;
            

            TimeTripOverVoltage = other.TimeTripOverVoltage;
            TimeTripUnderVoltage = other.TimeTripUnderVoltage;
            TimeDevOver = other.TimeDevOver;
            TimeDevUnder = other.TimeDevUnder;
            
            CurrentIn = other.CurrentIn;
            CurrentStart = other.CurrentStart;
            CurrentFinal = other.CurrentFinal;
            CurrentPickup = other.CurrentPickup;
            CurrentDev = other.CurrentDev;
            
            CurrentStartNeutral = other.CurrentStartNeutral;
            CurrentFinalNeutral = other.CurrentFinalNeutral;
            CurrentPickupNeutral = other.CurrentPickupNeutral;
            CurrentDevNeutral = other.CurrentDevNeutral;

            CurrentStartIns = other.CurrentStartIns;
            CurrentFinalIns = other.CurrentFinalIns;
            CurrentPickupIns = other.CurrentPickupIns;
            CurrentDevIns = other.CurrentDevIns;

            CurrentStartInsNeutral = other.CurrentStartInsNeutral;
            CurrentFinalInsNeutral = other.CurrentFinalInsNeutral;
            CurrentPickupInsNeutral = other.CurrentPickupInsNeutral;
            CurrentDevInsNeutral = other.CurrentDevInsNeutral;
            
            TimeForEachState = other.TimeForEachState;
            TimeForRest = other.TimeForRest;
            TimeTrip120Percent = other.TimeTrip120Percent;
            TimeTrip150Percent = other.TimeTrip150Percent;
            TimeTrip200Percent = other.TimeTrip200Percent;
            TimeTrip400Percent = other.TimeTrip400Percent;
            
            TimeTrip120PercentNeutral = other.TimeTrip120PercentNeutral;
            TimeTrip150PercentNeutral = other.TimeTrip150PercentNeutral;
            TimeTrip200PercentNeutral = other.TimeTrip200PercentNeutral;
            TimeTrip400PercentNeutral = other.TimeTrip400PercentNeutral;
            
            TimeDev = other.TimeDev;
            TimeDevNeutral = other.TimeDevNeutral;
            TriggerIndex = other.TriggerIndex;

            AngleTorqueAngle = other.AngleTorqueAngle;
            AngleOperatingAngle = other.AngleOperatingAngle;
            // AngleDev and OvercurrentType are copied here even though the main constructor leaves
            // them at their defaults, so a clone matches the source in both.
            AngleDev = other.AngleDev;
            OvercurrentType = other.OvercurrentType;
        }
        
        /// <summary>
        /// Returns a boxed copy made by the copy constructor, so callers must cast the result back
        /// to OverCurrentOverUnderVoltage.
        /// </summary>
        public object Clone()
        {
            return new OverCurrentOverUnderVoltage(this);
        }

        /// <summary>
        /// Builds a new element tree on each call. The forReport argument does not change the
        /// output in this code.
        /// </summary>
        public XElement GetXml(bool forReport = false)
        {
            // The root name must equal the component string LoadXml checks. If they differ,
            // LoadXml rejects the whole element with a single warning.
            XElement xOverVoltageSetting = new XElement(XName.Get("OverVoltageTestData"));
            // XElement turns a double into text through XmlConvert, so the output is
            // culture-independent. Each child name matches a case label in LoadXml.
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltageVn"), VoltageVn));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltageStart"), VoltageStart));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltageStartOver"), VoltageStartOver));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltageStartUnder"), VoltageStartUnder));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltageFinalOver"), VoltageFinalOver));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltageFinalUnder"), VoltageFinalUnder));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltagePickupOver"), VoltagePickupOver));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltagePickupUnder"), VoltagePickupUnder));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltageDevOver"), VoltageDevOver));
            xOverVoltageSetting.Add(new XElement(XName.Get("VoltageDevUnder"), VoltageDevUnder));
            
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTripOverVoltage"), TimeTripOverVoltage));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTripUnderVoltage"), TimeTripUnderVoltage));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeDevOver"), TimeDevOver));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeDevUnder"), TimeDevUnder));
            
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentIn"), CurrentIn));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentStart"), CurrentStart));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentFinal"), CurrentFinal));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentPickup"), CurrentPickup));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentDev"), CurrentDev));
            
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentStartNeutral"), CurrentStartNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentFinalNeutral"), CurrentFinalNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentPickupNeutral"), CurrentPickupNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentDevNeutral"), CurrentDevNeutral));
            
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentStartIns"), CurrentStartIns));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentFinalIns"), CurrentFinalIns));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentPickupIns"), CurrentPickupIns));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentDevIns"), CurrentDevIns));
            
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentStartInsNeutral"), CurrentStartInsNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentFinalInsNeutral"), CurrentFinalInsNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentPickupInsNeutral"), CurrentPickupInsNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("CurrentDevInsNeutral"), CurrentDevInsNeutral));
            
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeForEachState"), TimeForEachState));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeForRest"), TimeForRest));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTrip120Percent"), TimeTrip120Percent));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTrip150Percent"), TimeTrip150Percent));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTrip200Percent"), TimeTrip200Percent));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTrip400Percent"), TimeTrip400Percent));
            
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTrip120PercentNeutral"), TimeTrip120PercentNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTrip150PercentNeutral"), TimeTrip150PercentNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTrip200PercentNeutral"), TimeTrip200PercentNeutral));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeTrip400PercentNeutral"), TimeTrip400PercentNeutral));

            xOverVoltageSetting.Add(new XElement(XName.Get("TimeDev"), TimeDev));
            xOverVoltageSetting.Add(new XElement(XName.Get("TimeDevNeutral"), TimeDevNeutral));
            // TriggerIndex is written as an integer, and LoadXml reads it back with Int32.Parse
            // rather than ParseDouble.
            xOverVoltageSetting.Add(new XElement(XName.Get("TriggerIndex"), TriggerIndex));
            xOverVoltageSetting.Add(new XElement(XName.Get("AngleDev"), AngleDev));
            xOverVoltageSetting.Add(new XElement(XName.Get("AngleOperatingAngle"), AngleOperatingAngle));
            xOverVoltageSetting.Add(new XElement(XName.Get("AngleTorqueAngle"), AngleTorqueAngle));

            // The enum is written by its member name, which is the form Enum.Parse in LoadXml
            // expects.
            xOverVoltageSetting.Add(new XElement(XName.Get("OvercurrentType"), OvercurrentType));

            return xOverVoltageSetting;
        }

        /// <summary>
        /// Updates only the properties whose elements are present. Missing elements leave the
        /// current values, such as constructor defaults, in place, and a repeated element makes its
        /// last value win. No exception escapes: all failures end up in ErrorWarnings.
        /// </summary>
        public void LoadXml(XElement xElement)
        {
            // Used both as the expected root name and as the component label on every warning.
            string component = "OverVoltageTestData";
            try
            {
                // Compares through an implicit string-to-XName conversion with no namespace. A
                // null xElement throws here and is handled by the catch below.
                if (xElement.Name == component)
                {
                    // Each child node is cast to XElement. A comment or text node between elements
                    // makes the cast throw, which jumps to the catch and stops the loop. Children
                    // read before that point keep their new values.
                    for (var xSetting = (XElement)xElement.FirstNode; xSetting != null; xSetting = (XElement)xSetting.NextNode)
                    {
                        // Matches on LocalName only, so any namespace prefix on a child is
                        // ignored.
                        switch (xSetting.Name.LocalName)
                        {
                            case "VoltageVn":
                                // Every double goes through Utilities.ParseDouble, which receives
                                // the component name and the warnings list.
                                VoltageVn = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltageStart":
                                VoltageStart = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltageStartOver":
                                VoltageStartOver = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltageStartUnder":
                                VoltageStartUnder = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltageFinalOver":
                                VoltageFinalOver = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltageFinalUnder":
                                VoltageFinalUnder = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltagePickupOver":
                                VoltagePickupOver = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltagePickupUnder":
                                VoltagePickupUnder = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltageDevOver":
                                VoltageDevOver = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "VoltageDevUnder":
                                VoltageDevUnder = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTripOverVoltage":
                                TimeTripOverVoltage = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTripUnderVoltage":
                                TimeTripUnderVoltage = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeDevOver":
                                TimeDevOver = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeDevUnder":
                                TimeDevUnder = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentIn":
                                CurrentIn = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentStart":
                                CurrentStart = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentFinal":
                                CurrentFinal = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentPickup":
                                CurrentPickup = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentDev":
                                CurrentDev = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentStartNeutral":
                                CurrentStartNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentFinalNeutral":
                                CurrentFinalNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentPickupNeutral":
                                CurrentPickupNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentDevNeutral":
                                CurrentDevNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentStartIns":
                                CurrentStartIns = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentFinalIns":
                                CurrentFinalIns = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentPickupIns":
                                CurrentPickupIns = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentDevIns":
                                CurrentDevIns = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentStartInsNeutral":
                                CurrentStartInsNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentFinalInsNeutral":
                                CurrentFinalInsNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentPickupInsNeutral":
                                CurrentPickupInsNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "CurrentDevInsNeutral":
                                CurrentDevInsNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeForEachState":
                                TimeForEachState = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeForRest":
                                TimeForRest = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTrip120Percent":
                                TimeTrip120Percent = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTrip150Percent":
                                TimeTrip150Percent = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTrip200Percent":
                                TimeTrip200Percent = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTrip400Percent":
                                TimeTrip400Percent = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeDev":
                                TimeDev = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTrip120PercentNeutral":
                                TimeTrip120PercentNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTrip150PercentNeutral":
                                TimeTrip150PercentNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTrip200PercentNeutral":
                                TimeTrip200PercentNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeTrip400PercentNeutral":
                                TimeTrip400PercentNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TimeDevNeutral":
                                TimeDevNeutral = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "TriggerIndex":
                                // Parsed directly with no error list, so a non-integer value
                                // throws. The outer catch then ends the whole load at this
                                // element.
                                TriggerIndex = Int32.Parse(xSetting.Value);
                                break;
                            case "AngleDev":
                                AngleDev = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "AngleOperatingAngle":
                                AngleOperatingAngle = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "AngleTorqueAngle":
                                AngleTorqueAngle = Utilities.ParseDouble(xSetting, component, ErrorWarnings);
                                break;
                            case "OvercurrentType":
                                // Enum.Parse here is case-sensitive and throws on a name that is
                                // not a member. That failure also ends the load through the catch.
                                OvercurrentType = (OvercurrentTypes)Enum.Parse(typeof(OvercurrentTypes), xSetting.Value);
                                break;
                            // An unrecognised child adds a warning with its name and path, and the
                            // loop goes on to the next sibling.
                            default:
                                ErrorWarnings.Add(new ErrorWarning("Unknown element", component,
                                                                   xSetting.Name.LocalName, xSetting.GetPath(),
                                                                   ErrorWarningTypes.Warning));
                                break;
                        }
                    }
                }
                else
                {
                    // A root with the wrong name adds one warning and leaves every property
                    // unchanged. The null-conditional operators keep the name and path as empty
                    // strings.
                    ErrorWarnings.Add(new ErrorWarning("Invalid element", component, xElement?.Name.LocalName ?? "", xElement?.GetPath() ?? "",
                                                       ErrorWarningTypes.Warning));
                }
            }
            catch 
            {
                ErrorWarnings.Add(new ErrorWarning("Invalid element", component, xElement?.Name.LocalName ?? "", xElement?.GetPath() ?? "", 
                                                   ErrorWarningTypes.Warning));
            }
        }

        /// <summary>
        /// Empties the list in place. It throws if called after Dispose, because the list is then
        /// null.
        /// </summary>
        public void ClearErrors()
        {
            ErrorWarnings.Clear();
        }

        /// <summary>
        /// Returns a new list holding the same ErrorWarning objects, so a caller can add or remove
        /// entries without touching this instance's list. After Dispose the list is null and this
        /// constructor call throws.
        /// </summary>
        public List<ErrorWarning> GetErrors()
        {
            return new List<ErrorWarning>(ErrorWarnings);
        }
        
        /// <summary>
        /// Clears and releases the warnings list. Any exception is swallowed, so calling it twice
        /// is harmless. Afterwards ClearErrors, GetErrors and any warning path in LoadXml fail
        /// because the list is null.
        /// </summary>
        public void Dispose()
        {
            try
            {
                ErrorWarnings?.Clear();
                ErrorWarnings = null;
            } catch{}
        }
    }
}
