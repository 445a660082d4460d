/*
 * Models the protection device of a power function block as a tree of parameter blocks and child
 * blocks. The main constructor creates nine parameters and five child blocks, sets defaults
 * through the typed properties, and registers everything with AddChild. The copy constructor, used
 * by Clone, lets the base copy the tree and then rebinds the properties to the children by
 * position. The typed properties read and write straight through to each parameter's Data, so the
 * parameter blocks hold the only value state. LoadParameters routes one XML element at a time to
 * the parameter whose tag matches, and _Power wraps a single device.
 */
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    /// <summary>
    /// Each setting is exposed twice: as the raw RioParameterBlock, used for XML loading and tree
    /// membership, and as a typed property for code that only needs the value.
    /// </summary>
    public class _PowerProtectionDevice : RioBlock, ICloneable
    {
        /// <summary>
        /// All parameters must be created before the defaults below are assigned, because each
        /// typed setter dereferences its parameter's Data; moving the assignments earlier would
        /// throw NullReferenceException.
        /// </summary>
        public _PowerProtectionDevice(bool forReport)
            : base(forReport, "PROTECTIONDEVICE", "Protection Device", "Protection device porperties",
            RIOBlockTypes.POWER_PROTECTIONDEVICE, XRioVersions.Universal)
        {
            // Boolean and enumeration parameters get a range of -RioInfinity to RioInfinity, while
            // every real-valued threshold and tolerance in this constructor starts its range at 0.
            VoltageThresholdActiveParameter = new RioParameterBlock(forReport, "VOLTAGE_THRESHOLD_ACTIVE",
                "Voltage threshold active",
                "Voltage threshold active", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2,
                4, XRioVersions.Universal);
            VoltageThresholdParameter = new RioParameterBlock(forReport, "VOLTAGE_THRESHOLD",
                "Voltage threshold",
                "Voltage threshold level", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V", 2,
                4, XRioVersions.Universal);
            // The next statement fills this enumeration's choice list from the names of
            // PowerVoltageThreasholdTypes, before VoltageThresholdType is set to OVERVOLTAGE
            // below.
            VoltageThresholdTypeParameter = new RioParameterBlock(forReport, "VOLTAGE_THRESHOLD_TYPE",
                "Voltage threshold interpretation",
                "Voltage threshold interpretation (undervoltage or overvoltage)", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "", 2,
                4, XRioVersions.Universal);
            ((VoltageThresholdTypeParameter.Data as _Enumeration)).EnumList = typeof(PowerVoltageThreasholdTypes).ToStringList(0);
            // Both absolute tolerances use Multipliers.Mili, while the thresholds use NoMultiplier
            // and the relative tolerances use the unit "%".
            VoltageThresholdTolAbsoluteParameter = new RioParameterBlock(forReport, "VOLTAGE_THRESHOLD_TOLABS",
                "V threshold Tol. abs.",
                "Absolute voltage threshold tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.Mili, "V", 2,
                4, XRioVersions.Universal);
            VoltageThresholdTolRelativeParameter = new RioParameterBlock(forReport, "VOLTAGE_THRESHOLD_TOLREL",
                "V threshold Tol. rel.",
                "Relative voltage threshold tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "%", 2,
                0, XRioVersions.Universal);
            OvercurrentThresholdActiveParameter = new RioParameterBlock(forReport, "OVERCURRENT_THRESHOLD_ACTIVE",
                "Overcurrent threshold active",
                "Overcurrent threshold active", RioDataTypes.Boolean, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2,
                4, XRioVersions.Universal);
            // Overcurrent threshold and its absolute tolerance are declared with the unit "A".
            OvercurrentThresholdParameter = new RioParameterBlock(forReport, "OVERCURRENT_THRESHOLD",
                "Overcurrent threshold",
                "Overcurrent threshold level", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2,
                4, XRioVersions.Universal);
            OvercurrentThresholdTolAbsoluteParameter = new RioParameterBlock(forReport, "OVERCURRENT_THRESHOLD_TOLABS",
                "Overcurrent threshold Tol. abs.",
                "Absolute overcurrent threshold tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.Mili, "A", 2,
                4, XRioVersions.Universal);
            OvercurrentThresholdTolRelativeParameter = new RioParameterBlock(forReport, "OVERCURRENT_THRESHOLD_TOLREL",
                "Overcurrent threshold Tol. rel.",
                "Relative overcurrent threshold tolerance", RioDataTypes.Real, 0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "%", 2,
                0, XRioVersions.Universal);
            // Both thresholds start inactive: voltage at 100 V treated as overvoltage with
            // tolerances 5.0 absolute and 5 % relative, overcurrent at 0.5 A with 0.1 absolute and
            // 5 % relative.
            VoltageThresholdActive = false;
            VoltageThreshold = 100;
            VoltageThresholdType = PowerVoltageThreasholdTypes.OVERVOLTAGE;
            VoltageThresholdTolAbsolute = 5.0;
            VoltageThresholdTolRelative = 5.0;
            OvercurrentThresholdActive = false;
            OvercurrentThreshold = 0.5;
            OvercurrentThresholdTolAbsolute = 0.1;
            OvercurrentThresholdTolRelative = 5.0;
            // Child blocks get the same forReport flag as this device.
            CT = new _PowerCTSettings(forReport);
            VT = new _PowerVTSettings(forReport);
            NominalPower = new _NominalPower(forReport);
            Tolerances = new _PowerTolerances(forReport);
            Zones = new _PowerZones(forReport);
            // The copy constructor reads these children back at fixed positions: the nine
            // parameters as ChildParameters[0] to [8] and the five blocks as ChildBlocks[0] to
            // [4]. Adding, removing or reordering a child here needs the same change there.
            AddChild(VoltageThresholdActiveParameter, false);
            AddChild(VoltageThresholdParameter, false);
            AddChild(VoltageThresholdTypeParameter, false);
            AddChild(VoltageThresholdTolAbsoluteParameter, false);
            AddChild(VoltageThresholdTolRelativeParameter, false);
            AddChild(OvercurrentThresholdActiveParameter, false);
            AddChild(OvercurrentThresholdParameter, false);
            AddChild(OvercurrentThresholdTolAbsoluteParameter, false);
            AddChild(OvercurrentThresholdTolRelativeParameter, false);
            AddChild(CT, false);
            AddChild(VT, false);
            AddChild(NominalPower, false);
            AddChild(Tolerances, false);
            AddChild(Zones, false);
        }

        /// <summary>
        /// All nine parameters share one type, so a reordered parameter would bind a property to
        /// the wrong parameter without any error. A reordered child block fails its cast with
        /// InvalidCastException instead.
        /// </summary>
        public _PowerProtectionDevice(_PowerProtectionDevice other)
            : base(other)
        {
            VoltageThresholdActiveParameter = (RioParameterBlock)ChildParameters[0];
            VoltageThresholdParameter = (RioParameterBlock)ChildParameters[1];
            VoltageThresholdTypeParameter = (RioParameterBlock)ChildParameters[2];
            VoltageThresholdTolAbsoluteParameter = (RioParameterBlock)ChildParameters[3];
            VoltageThresholdTolRelativeParameter = (RioParameterBlock)ChildParameters[4];
            OvercurrentThresholdActiveParameter = (RioParameterBlock)ChildParameters[5];
            OvercurrentThresholdParameter = (RioParameterBlock)ChildParameters[6];
            OvercurrentThresholdTolAbsoluteParameter = (RioParameterBlock)ChildParameters[7];
            OvercurrentThresholdTolRelativeParameter = (RioParameterBlock)ChildParameters[8];
            CT = (_PowerCTSettings)ChildBlocks[0];
            VT = (_PowerVTSettings)ChildBlocks[1];
            NominalPower = (_NominalPower)ChildBlocks[2];
            Tolerances = (_PowerTolerances)ChildBlocks[3];
            Zones = (_PowerZones)ChildBlocks[4];
        }

        ~_PowerProtectionDevice()
        {
        }

        public RioParameterBlock VoltageThresholdActiveParameter { get; set; }

        public RioParameterBlock VoltageThresholdParameter { get; set; }

        public RioParameterBlock VoltageThresholdTypeParameter { get; set; }

        public RioParameterBlock VoltageThresholdTolAbsoluteParameter { get; set; }

        public RioParameterBlock VoltageThresholdTolRelativeParameter { get; set; }

        public RioParameterBlock OvercurrentThresholdActiveParameter { get; set; }

        public RioParameterBlock OvercurrentThresholdParameter { get; set; }

        public RioParameterBlock OvercurrentThresholdTolAbsoluteParameter { get; set; }

        public RioParameterBlock OvercurrentThresholdTolRelativeParameter { get; set; }

        /// <summary>
        /// The direct cast throws if Data.Value holds null or anything other than a bool.
        /// </summary>
        public bool VoltageThresholdActive
        {
            get
            {
                return (bool)VoltageThresholdActiveParameter.Data.Value;
            }
            set
            {
                VoltageThresholdActiveParameter.Data.Value = value;
            }
        }

        /// <summary>
        /// The value is reached through Data.Value cast with 'as' to Content. If Value is not a
        /// Content, the 'as' yields null and both the getter and the setter throw
        /// NullReferenceException.
        /// </summary>
        public double VoltageThreshold
        {
            get
            {
                return (VoltageThresholdParameter.Data.Value as Content).Value;
            }
            set
            {
                (VoltageThresholdParameter.Data.Value as Content).Value = value;
            }
        }

        /// <summary>
        /// The enum is stored as its int value. Any int read back casts to the enum without error,
        /// even one that matches none of its members.
        /// </summary>
        public PowerVoltageThreasholdTypes VoltageThresholdType
        {
            get
            {
                return (PowerVoltageThreasholdTypes)(VoltageThresholdTypeParameter.Data as _Enumeration).Value;
            }
            set
            {
                (VoltageThresholdTypeParameter.Data as _Enumeration).Value = (int)value;
            }
        }
        /// <summary>
        /// The tolerance properties go through Data.ValueContent rather than casting Data.Value.
        /// </summary>
        public double VoltageThresholdTolAbsolute
        {
            get
            {
                return VoltageThresholdTolAbsoluteParameter.Data.ValueContent.Value;
            }
            set
            {
                VoltageThresholdTolAbsoluteParameter.Data.ValueContent.Value = value;
            }
        }

        public double VoltageThresholdTolRelative
        {
            get
            {
                return VoltageThresholdTolRelativeParameter.Data.ValueContent.Value;
            }
            set
            {
                VoltageThresholdTolRelativeParameter.Data.ValueContent.Value = value;
            }
        }

        /// <summary>
        /// Same direct bool cast as VoltageThresholdActive.
        /// </summary>
        public bool OvercurrentThresholdActive
        {
            get
            {
                return (bool)OvercurrentThresholdActiveParameter.Data.Value;
            }
            set
            {
                OvercurrentThresholdActiveParameter.Data.Value = value;
            }
        }

        /// <summary>
        /// Same Content access as VoltageThreshold, with the same null behaviour.
        /// </summary>
        public double OvercurrentThreshold
        {
            get
            {
                return (OvercurrentThresholdParameter.Data.Value as Content).Value;
            }
            set
            {
                (OvercurrentThresholdParameter.Data.Value as Content).Value = value;
            }
        }
        public double OvercurrentThresholdTolAbsolute
        {
            get
            {
                return OvercurrentThresholdTolAbsoluteParameter.Data.ValueContent.Value;
            }
            set
            {
                OvercurrentThresholdTolAbsoluteParameter.Data.ValueContent.Value = value;
            }
        }

        public double OvercurrentThresholdTolRelative
        {
            get
            {
                return OvercurrentThresholdTolRelativeParameter.Data.ValueContent.Value;
            }
            set
            {
                OvercurrentThresholdTolRelativeParameter.Data.ValueContent.Value = value;
            }
        }

        /// <summary>
        /// Assigning one of these properties only stores a new reference. It does not call AddChild
        /// or change ChildBlocks.
        /// </summary>
        public _PowerCTSettings CT { get; set; }

        public _PowerVTSettings VT { get; set; }

        public _NominalPower NominalPower { get; set; }

        public _PowerTolerances Tolerances { get; set; }

        public _PowerZones Zones { get; set; }

        /// <summary>
        /// Matching uses the element's local name, so a namespace is ignored, and the string switch
        /// is case-sensitive. Any name other than the nine parameter tags adds a Warning with the
        /// tag, this block's TagName and the element path. Loading then continues without throwing.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "VOLTAGE_THRESHOLD_ACTIVE":
                    VoltageThresholdActiveParameter.LoadXml(element);
                    break;
                case "VOLTAGE_THRESHOLD":
                    VoltageThresholdParameter.LoadXml(element);
                    break;
                case "VOLTAGE_THRESHOLD_TYPE":
                    VoltageThresholdTypeParameter.LoadXml(element);
                    break;
                case "VOLTAGE_THRESHOLD_TOLABS":
                    VoltageThresholdTolAbsoluteParameter.LoadXml(element);
                    break;
                case "VOLTAGE_THRESHOLD_TOLREL":
                    VoltageThresholdTolRelativeParameter.LoadXml(element);
                    break;
                case "OVERCURRENT_THRESHOLD_ACTIVE":
                    OvercurrentThresholdActiveParameter.LoadXml(element);
                    break;
                case "OVERCURRENT_THRESHOLD":
                    OvercurrentThresholdParameter.LoadXml(element);
                    break;
                case "OVERCURRENT_THRESHOLD_TOLABS":
                    OvercurrentThresholdTolAbsoluteParameter.LoadXml(element);
                    break;
                case "OVERCURRENT_THRESHOLD_TOLREL":
                    OvercurrentThresholdTolRelativeParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName,
                        Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }

        /// <summary>
        /// Produces the copy through the copy constructor, which depends on the base copying
        /// children in order.
        /// </summary>
        public override object Clone()
        {
            return new _PowerProtectionDevice(this);
        }

        /// <summary>
        /// Any exception from base.Dispose is caught and discarded, so this Dispose never throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                base.Dispose();
            }
            catch { }
        }
    }

    /// <summary>
    /// Top-level power block; its only child is the protection device.
    /// </summary>
    public class _Power : RioBlock, ICloneable
    {
        public _Power(bool forReport)
            : base(forReport, "POWER", "Power", "Power function block",
            RIOBlockTypes.POWER, XRioVersions.Universal)
        {
            // Passes the base's ForReport flag on, so the device matches the report mode of its
            // parent.
            ProtectionDevice = new _PowerProtectionDevice(ForReport);
            AddChild(ProtectionDevice, false);
        }

        public _Power(_Power other)
            : base(other)
        {
            // The device is the sole child, so after the base copy it is found at ChildBlocks[0].
            ProtectionDevice = (_PowerProtectionDevice)ChildBlocks[0];
        }

        ~_Power()
        {
        }

        public _PowerProtectionDevice ProtectionDevice { get; set; }
    }
}
