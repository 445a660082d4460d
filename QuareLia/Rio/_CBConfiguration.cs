/*
 * Holds a circuit breaker's trip time, close time and 52a/b percentage as three child parameter
 * blocks. Each value is exposed through a property that reads and writes the parameter's content
 * directly. The constructor builds, defaults and adds the parameters in a fixed order that the
 * copy constructor depends on. LoadParameters routes each XML element to the parameter with the
 * same tag.
 */
using QuareLia.Arithmetic;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;
using System.Xml.Linq;

namespace QuareLia.Rio
{
    /// <summary>
    /// Circuit Breaker configuration
    /// </summary>
    public class _CBConfiguration : RioBlock
    {
        /// <summary>
        /// Creates new CB configuration
        /// </summary>
        /// <param name="forReport"></param>
        public _CBConfiguration(bool forReport) : base(forReport, "CBCONFIGURATION", "CBConfiguration", "Circuit breaker configuration block", RIOBlockTypes.CBCONFIGURATION, XRioVersions.Universal)
        {
            // Trip and close times are real values in seconds; the 52a/b share is a percentage.
            TripTimeParameter = new RioParameterBlock(forReport, "TRIPTIME", "CB trip time", "CB trip time", RioDataTypes.Real, 0.02, 0.5, true,
                Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
            CloseTimeParameter = new RioParameterBlock(forReport, "CLOSETIME", "CB close time", "CB close time", RioDataTypes.Real, 0.02, 0.5, true,
                Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);
            P52ABParameter = new RioParameterBlock(forReport, "P52AB", "52a/b %", "52a/b %", RioDataTypes.Real, 0.00, 45.00, true,
                Multipliers.NoMultiplier, "%", 2, 0, XRioVersions.Universal);

            // The defaults of 0.05 s trip, 0.1 s close and 20 % are written through the
            // properties. The properties reach into the parameter blocks, so these lines must come
            // after the blocks are created.
            TripTime = 50e-3;
            CloseTime = 100e-3;
            P52AB = 20;

            // Keep this order: the copy constructor reads these parameters back from
            // ChildParameters at positions 0, 1 and 2.
            AddChild(TripTimeParameter, false);
            AddChild(CloseTimeParameter, false);
            AddChild(P52ABParameter, false);
        }
        /// <summary>
        /// Creates copy of given CBConfiguration block
        /// </summary>
        /// <param name="other"></param>
        public _CBConfiguration(_CBConfiguration other) : base(other)
        {
            // Takes the parameters from this block's own ChildParameters by index rather than from
            // other, so the properties refer to this object's children and not to the source's.
            TripTimeParameter = (RioParameterBlock)ChildParameters[0];
            CloseTimeParameter = (RioParameterBlock)ChildParameters[1];
            P52ABParameter = (RioParameterBlock)ChildParameters[2];
        }
        ~_CBConfiguration()
        {

        }
        /// <summary>
        /// Parameter for tripping time
        /// </summary>
        public RioParameterBlock TripTimeParameter { get; set; }
        /// <summary>
        /// Parameter for closing time
        /// </summary>
        public RioParameterBlock CloseTimeParameter { get; set; }
        /// <summary>
        /// Parameter for 52a and b portion
        /// </summary>
        public RioParameterBlock P52ABParameter { get; set; }
        /// <summary>
        /// Trip time
        /// </summary>
        public double TripTime
        {
            get
            {
                // No backing field: the value lives in the parameter's content, so TripTime
                // returns whatever the parameter holds, including values loaded by LoadParameters.
                return (TripTimeParameter.Data.Value as Content).Value;
            }
            set
            {
                (TripTimeParameter.Data.Value as Content).Value = value;
            }
        }
        /// <summary>
        /// Close time
        /// </summary>
        public double CloseTime
        {
            get
            {
                // Same pass-through as TripTime, here for the close-time parameter.
                return (CloseTimeParameter.Data.Value as Content).Value;
            }
            set
            {
                (CloseTimeParameter.Data.Value as Content).Value = value;
            }
        }
        /// <summary>
        /// 52a and b portion
        /// </summary>
        public double P52AB
        {
            get
            {
                return (P52ABParameter.Data.Value as Content).Value;
            }
            set
            {
                (P52ABParameter.Data.Value as Content).Value = value;
            }
        }

        /// <summary>
        /// Parses the CB configuration parameters for given element
        /// </summary>
        /// <param name="element"></param>
        public override void LoadParameters(XElement element)
        {
            // Name and Description are skipped here, and each parameter tag is loaded into its own
            // block. Any other name is recorded as a warning with the element's path, and loading
            // continues.
            switch (element.Name.LocalName)
            {
                case "Name":
                case "Description":
                   break;
                //Parameters
                case "TRIPTIME":
                    TripTimeParameter.LoadXml(element);
                    break;
                case "CLOSETIME":
                    CloseTimeParameter.LoadXml(element);
                    break;
                case "P52AB":
                    P52ABParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        /// <summary>
        /// Creates copy of given parameter
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new _CBConfiguration(this);
        }

    }
}
