/*
 * Holds device location data as a Rio block of six text parameters covering device address,
 * substation, bay and one free information field. The constructor creates each parameter and
 * registers it as a child. The string properties read and write the SText of each parameter's
 * Content. LoadParameters routes one XML element at a time to the parameter whose tag matches.
 * Cloning goes through the copy constructor, which finds the copied children by their registration
 * order, and Dispose releases the six parameters before the base block.
 */
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System;
using System.Xml.Linq;
using QuareLia.Arithmetic;

namespace QuareLia.Rio
{
    /// <summary>
    /// Simple rio block for device location, substations
    /// </summary>
    public class _Location : RioBlock
    {
        /// <summary>
        /// Location block with six text parameters for device, substation and bay data.
        /// </summary>
        public _Location(bool forReport) : base(forReport, "LOCATION", "Location", "Location data", RIOBlockTypes.DEVICE_LOCATION, XRioVersions.Universal)
        {
            // Every parameter here is built the same way apart from tag and names: String type,
            // the full minus to plus RioInfinity range, and an empty string as the last text
            // argument.
            DeviceAddressParameter = new RioParameterBlock(forReport, "DEVICE_ADDRESS", "Device address", "Device address", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            SubstationParameter = new RioParameterBlock(forReport, "SUBSTATION", "Substation name", "Substation name", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            SubstationAddressParameter = new RioParameterBlock(forReport, "SUBSTATION_ADDRESS", "Substation address", "Substation address", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            BayParameter = new RioParameterBlock(forReport, "BAY", "Bay", "Bay", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            BayAddressParameter = new RioParameterBlock(forReport, "BAY_ADDRESS", "Bay address", "Bay address", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            // The tag is PROTECTED_OBJECT_NAME while the shown name is Add. info 1; files are
            // matched by the tag.
            ProtectedObjectNameParameter = new RioParameterBlock(forReport, "PROTECTED_OBJECT_NAME", "Add. info 1", "Additional information 1", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            // Child order here must match the indexes 0 to 5 used in the copy constructor.
            AddChild(DeviceAddressParameter, false);
            AddChild(SubstationParameter, false);
            AddChild(SubstationAddressParameter, false);
            AddChild(BayParameter, false);
            AddChild(BayAddressParameter, false);
            AddChild(ProtectedObjectNameParameter, false);

        }
        /// <summary>
        /// Rebinds the properties to the copied children by position so the copy does not share the
        /// source's parameters.
        /// </summary>
        public _Location(_Location other) : base(other)
        {
            // ChildParameters is filled by base(other), so these reads see the copied children; a
            // child at one of these positions that is not a RioParameterBlock makes the cast
            // throw.
            DeviceAddressParameter = (RioParameterBlock)ChildParameters[0];
            SubstationParameter = (RioParameterBlock)ChildParameters[1];
            SubstationAddressParameter = (RioParameterBlock)ChildParameters[2];
            BayParameter = (RioParameterBlock)ChildParameters[3];
            BayAddressParameter = (RioParameterBlock)ChildParameters[4];
            ProtectedObjectNameParameter = (RioParameterBlock)ChildParameters[5];
        }
        /// <summary>
        /// The finalizer body is empty, so garbage collection alone does not dispose the child
        /// parameters; Dispose has to be called for that.
        /// </summary>
        ~_Location()
        {

        }
        /// <summary>
        /// These are plain auto-properties; assigning a new block replaces only this reference,
        /// while the child registered by AddChild stays in ChildParameters.
        /// </summary>
        public RioParameterBlock DeviceAddressParameter { get; set; }
        public RioParameterBlock SubstationParameter { get; set; }
        public RioParameterBlock SubstationAddressParameter { get; set; }
        public RioParameterBlock BayParameter { get; set; }
        public RioParameterBlock BayAddressParameter { get; set; }
        public RioParameterBlock ProtectedObjectNameParameter { get; set; }

        /// <summary>
        /// Reads and writes go straight to the Content object held by the parameter, so nothing is
        /// copied and a change here is visible through DeviceAddressParameter as well.
        /// </summary>
        public string DeviceAddress
        {
            get
            {
                // Throws if the parameter value is not a Content, as the as-cast gives null.
                return ((DeviceAddressParameter.Data.Value as Content)).SText;
            }
            // The value, null included, is assigned to SText as given; the setter throws in the
            // same non-Content case as the getter.
            set
            {
                ((DeviceAddressParameter.Data.Value as Content)).SText = value;
            }
        }
        /// <summary>
        /// Same pattern as DeviceAddress, backed by SubstationParameter; the properties below
        /// repeat it for their own parameters.
        /// </summary>
        public string Substation
        {
            get
            {
                return ((SubstationParameter.Data.Value as Content)).SText;
            }
            set
            {
                ((SubstationParameter.Data.Value as Content)).SText = value;
            }
        }
        public string SubstationAddress
        {
            get
            {
                return ((SubstationAddressParameter.Data.Value as Content)).SText;
            }
            set
            {
                ((SubstationAddressParameter.Data.Value as Content)).SText = value;
            }
        }
        public string Bay
        {
            get
            {
                return ((BayParameter.Data.Value as Content)).SText;
            }
            set
            {
                ((BayParameter.Data.Value as Content)).SText = value;
            }
        }
        public string BayAddress
        {
            get
            {
                return ((BayAddressParameter.Data.Value as Content)).SText;
            }
            set
            {
                ((BayAddressParameter.Data.Value as Content)).SText = value;
            }
        }
        public string ProtectedObjectName
        {
            get
            {
                return ((ProtectedObjectNameParameter.Data.Value as Content)).SText;
            }
            set
            {
                ((ProtectedObjectNameParameter.Data.Value as Content)).SText = value;
            }
        }

        /// <summary>
        /// Matching uses the local name only, so a namespace on the element does not change which
        /// parameter receives it; an element whose tag appears twice is handed to the same
        /// parameter again.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "DEVICE_ADDRESS":
                    DeviceAddressParameter.LoadXml(element);
                    break;
                case "SUBSTATION":
                    SubstationParameter.LoadXml(element);
                    break;
                case "SUBSTATION_ADDRESS":
                    SubstationAddressParameter.LoadXml(element);
                    break;
                case "BAY":
                    BayParameter.LoadXml(element);
                    break;
                case "BAY_ADDRESS":
                    BayAddressParameter.LoadXml(element);
                    break;
                case "PROTECTED_OBJECT_NAME":
                    ProtectedObjectNameParameter.LoadXml(element);
                    break;
                // Element names other than the six tags are reported as warnings, not errors, and
                // the rest still loads.
                default:
                    // The warning carries the block's TagName, the unknown element name and the
                    // path that Utilities.GetPath builds with a slash separator.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        public override object Clone()
        {
            // Cloning through the copy constructor gives the clone its own rebound parameter
            // properties instead of the source's.
            return new _Location(this);
        }
        /// <summary>
        /// Children are disposed first, then the base; exceptions are swallowed so a failing child
        /// cannot stop disposal from returning.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // All calls share one try, so an exception from one child skips the children after
                // it and base.Dispose; the null-conditional calls pass over any property set to
                // null.
                DeviceAddressParameter?.Dispose();
                SubstationParameter?.Dispose();
                SubstationAddressParameter?.Dispose();
                BayParameter?.Dispose();
                BayAddressParameter?.Dispose();
                ProtectedObjectNameParameter?.Dispose();
                base.Dispose();
            }
            catch { }
        }
    }
}
