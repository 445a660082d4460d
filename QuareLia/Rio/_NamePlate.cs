/*
 * Holds the device nameplate as a Rio block of five text parameters: model, manufacturer, type,
 * serial number and a second information field. Each parameter is created and registered as a
 * child in the constructor. Its text is exposed through a string property that reads and writes
 * SText of the parameter's Content. LoadParameters hands each incoming XML element to the
 * parameter with the matching tag. The copy constructor and Clone rebuild the property links from
 * the copied children by position, and Dispose releases the parameters before the base block.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    /// <summary>
    /// The nameplate tags are DEVICE_MODEL, MANUFACTURER, DEVICE_TYPE, SERIALNR and
    /// ADDITIONAL_INFO2; the SERIALNR tag differs from the SerialNumber property name, and
    /// LoadParameters matches by tag.
    /// </summary>
    public class _NamePlate : RioBlock
    {
        /// <summary>
        /// Nameplate block holding five text parameters; the numeric limits passed with each are
        /// not used to limit the text.
        /// </summary>
        public _NamePlate(bool forReport) : base(forReport, "NAMEPLATE", "Name Plate", "Device Data", RIOBlockTypes.DEVICE_NAMEPLATE, XRioVersions.Universal)
        {
            // All five parameters are built with identical arguments apart from tag, short name
            // and description.
            DeviceModelParameter = new RioParameterBlock(forReport, "DEVICE_MODEL", "Device name", "Device model/name", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            ManufacturerParameter = new RioParameterBlock(forReport, "MANUFACTURER", "Manufacturer", "Manufacturer", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            DeviceTypeParameter = new RioParameterBlock(forReport, "DEVICE_TYPE", "Device type", "Device type", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            SerialNumberParameter = new RioParameterBlock(forReport, "SERIALNR", "Serial Number", "Serial/model number", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            AdditionalInfo2Parameter = new RioParameterBlock(forReport, "ADDITIONAL_INFO2", "Add. info 2", "Additional information 2", RioDataTypes.String, -Constants.RioInfinity, Constants.RioInfinity,
                true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            // The order of AddChild fixes the indexes the copy constructor relies on; adding or
            // reordering children must be mirrored there.
            AddChild(DeviceModelParameter, false);
            AddChild(ManufacturerParameter, false);
            AddChild(DeviceTypeParameter, false);
            AddChild(SerialNumberParameter, false);
            AddChild(AdditionalInfo2Parameter, false);
        }
        /// <summary>
        /// Copies given block
        /// </summary>
        /// <param name="other"></param>
        public _NamePlate(_NamePlate other) : base(other)
        {
            // Rebinds each property to the copied child at the same index, so the copy edits its
            // own data and not the source's.
            DeviceModelParameter = (RioParameterBlock)ChildParameters[0];
            ManufacturerParameter = (RioParameterBlock)ChildParameters[1];
            DeviceTypeParameter = (RioParameterBlock)ChildParameters[2];
            SerialNumberParameter = (RioParameterBlock)ChildParameters[3];
            // Only five children are read here; the cast throws if a copied child at one of these
            // indexes is not a RioParameterBlock.
            AdditionalInfo2Parameter = (RioParameterBlock)ChildParameters[4];
        }

        /// <summary>
        /// The finalizer body is empty; releasing the parameters needs an explicit Dispose call.
        /// </summary>
        ~_NamePlate()
        {

        }

        /// <summary>
        /// Setting one of these properties replaces only this reference; the block registered
        /// earlier as a child stays in ChildParameters, while the string properties and
        /// LoadParameters follow the new one.
        /// </summary>
        public RioParameterBlock DeviceModelParameter { get; set; }
        public RioParameterBlock ManufacturerParameter { get; set; }
        public RioParameterBlock DeviceTypeParameter { get; set; }
        public RioParameterBlock SerialNumberParameter { get; set; }
        public RioParameterBlock AdditionalInfo2Parameter { get; set; }


        public string DeviceModel
        {
            get
            {
                // Text lives in SText of the parameter's Content; a non-Content value makes this
                // throw on null.
                return ((DeviceModelParameter.Data.Value as Content)).SText;
            }
            // Writes into the same Content object the parameter holds, so no separate copy of the
            // text exists, and a non-Content value makes the setter throw too.
            set
            {
                ((DeviceModelParameter.Data.Value as Content)).SText = value;
            }
        }
        public string Manufacturer
        {
            get
            {
                return ((ManufacturerParameter.Data.Value as Content)).SText;
            }
            set
            {
                ((ManufacturerParameter.Data.Value as Content)).SText = value;
            }
        }
        public string DeviceType
        {
            get
            {
                return ((DeviceTypeParameter.Data.Value as Content)).SText;
            }
            set
            {
                ((DeviceTypeParameter.Data.Value as Content)).SText = value;
            }
        }
        public string SerialNumber
        {
            get
            {
                return ((SerialNumberParameter.Data.Value as Content)).SText;
            }
            set
            {
                ((SerialNumberParameter.Data.Value as Content)).SText = value;
            }
        }
        public string AdditionalInfo2
        {
            get
            {
                return ((AdditionalInfo2Parameter.Data.Value as Content)).SText;
            }
            set
            {
                ((AdditionalInfo2Parameter.Data.Value as Content)).SText = value;
            }
        }


        /// <summary>
        /// Takes a single element and compares its local name, ignoring any namespace; a repeated
        /// tag is handed to the same parameter again.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "DEVICE_MODEL":
                    DeviceModelParameter.LoadXml(element);
                    break;
                case "MANUFACTURER":
                    ManufacturerParameter.LoadXml(element);
                    break;
                case "DEVICE_TYPE":
                    DeviceTypeParameter.LoadXml(element);
                    break;
                case "SERIALNR":
                    SerialNumberParameter.LoadXml(element);
                    break;
                case "ADDITIONAL_INFO2":
                    AdditionalInfo2Parameter.LoadXml(element);
                    break;
                // Unknown element names are recorded as warnings with their path, and loading
                // continues.
                default:
                    // The warning lists the block's TagName, the unknown name and the element's
                    // path built by Utilities.GetPath with a slash separator.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        public override object Clone()
        {
            // Going through the copy constructor gives the clone its own children with the
            // properties bound to them.
            return new _NamePlate(this);
        }
        /// <summary>
        /// Children are disposed before the base; any exception during disposal is swallowed, so
        /// disposing never throws.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // One try covers every call, so if a child throws, the remaining children and
                // base.Dispose are skipped; properties set to null are passed over by the
                // null-conditional calls.
                DeviceModelParameter?.Dispose();
                ManufacturerParameter?.Dispose();
                DeviceTypeParameter?.Dispose();
                SerialNumberParameter?.Dispose();
                AdditionalInfo2Parameter?.Dispose();
                base.Dispose();
            }
            catch { }
        }
    }
}
