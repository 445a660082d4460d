/*
 * Holds the neutral CT's rated primary current, rated secondary current and grounding orientation
 * as three child parameter blocks of a RioBlock. The constructor builds each parameter with its
 * range and unit and gives it a default value. It also gives each one a formula Id bound by a
 * RefParam to a path, then adds the three as children in a fixed order. The copy constructor
 * depends on that order to rebind the parameter properties. The typed properties read and write
 * through each parameter's Data, and LoadParameters routes XML child elements to the matching
 * parameter by local name.
 */
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    // CTSettings
    public class _OvcNeutralctSettings : RioBlock
    {
        #region Constructors
        /// <summary>
        /// Builds the three parameters, sets defaults and references, and adds them as children.
        /// The AddChild order gives indices 0, 1 and 2, which the copy constructor reads back.
        /// </summary>
        public _OvcNeutralctSettings(bool forReport) : base(forReport, "NEUTRALCTSETTINGS", "Neutral CT", "Neutral CT settings", RIOBlockTypes.OVERCURRENT_NEUTRALCTSETTINGS, XRioVersions.Universal)
        {
            //
            // IPrim
            //
            IPrimParameter = new RioParameterBlock(forReport, "IPRIM", "IPrim", "Primary rated Neutral CT current", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4, XRioVersions.Universal);

            //
            // ISec
            //
            ISecParameter = new RioParameterBlock(forReport, "ISEC", "ISec", "Secondary rated Neutral CT current", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4, XRioVersions.Universal);

            //
            // CTGrounding
            //
            CTGroundingParameter = new RioParameterBlock(forReport, "CTGROUNDING", "CT Grounding", "CT grounding orientation", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            (CTGroundingParameter.Data as _Enumeration).EnumList = typeof(OvercurrentCTGroundings).ToStringList(0);

            // The default of 1000 A is stored first. The formula then names the Id "IPRIM", which
            // the RefParam below binds to the device nominal-values path.
            IPrim             = 1.0E+003;
            IPrimParameter.Data.ValueFormula = "IPRIM";
            IPrimParameter.Data.ValueRefList.Add(new RefParam {Id = "IPRIM", Path = "RIO.DEVICE.NOMINALVALUES.IPRIM"});

            // ISec defaults to 1 A. Its formula Id is INOM, so the ref path and the formula name
            // differ from the tag name "ISEC".
            ISec              = 1;
            ISecParameter.Data.ValueFormula = "INOM";
            ISecParameter.Data.ValueRefList.Add(new RefParam {Id = "INOM", Path = "RIO.DEVICE.NOMINALVALUES.INOM"});

            // CTGrounding's reference points into the overcurrent CT settings path, not the device
            // nominal values.
            CTGrounding       = OvercurrentCTGroundings.TOPROTECTEDOBJECT;
            CTGroundingParameter.Data.ValueFormula = "CTGROUNDING";
            CTGroundingParameter.Data.ValueRefList.Add(new RefParam {Id = "CTGROUNDING", Path = "RIO.OVERCURRENT.CTSETTINGS.CTGROUNDING"});

            // The second argument is false for all three parameters.
            AddChild(IPrimParameter, false);
            AddChild(ISecParameter, false);
            AddChild(CTGroundingParameter, false);
        }
        /// <summary>
        /// Gets its children from base(other) and finds them by position. If the AddChild order in
        /// the other constructor changes, these indices must change with it, or the properties will
        /// point at the wrong parameters.
        /// </summary>
        public _OvcNeutralctSettings(_OvcNeutralctSettings other) : base(other)
        {
            // IPrim 
            IPrimParameter = ChildParameters[0] as RioParameterBlock;

            // ISec
            ISecParameter = ChildParameters[1] as RioParameterBlock;
            
            // CTGroundingParameter
            CTGroundingParameter = ChildParameters[2] as RioParameterBlock;
        }
        ~_OvcNeutralctSettings()
        {
        }
        #endregion

        #region Properties
        public RioParameterBlock IPrimParameter { get; set; }
        public RioParameterBlock ISecParameter { get; set; }
        public RioParameterBlock CTGroundingParameter { get; set; }
        
        /// <summary>
        /// Data.Value is cast with "as". If it is not a Content, the cast yields null and both
        /// accessors throw NullReferenceException.
        /// </summary>
        public double IPrim
        {
            get
            {
                return (IPrimParameter.Data.Value as Content).Value;
            }
            set
            {
                (IPrimParameter.Data.Value as Content).Value = value;
            }
        }
        public double ISec
        {
            get
            {
                return (ISecParameter.Data.Value as Content).Value;
            }
            set
            {
                (ISecParameter.Data.Value as Content).Value = value;
            }
        }
        /// <summary>
        /// Stored as an int in the _Enumeration. The enum's numeric value is what crosses the cast,
        /// and EnumList holds the matching strings.
        /// </summary>
        public OvercurrentCTGroundings CTGrounding
        {
            get
            {
                return (OvercurrentCTGroundings)(CTGroundingParameter.Data as _Enumeration).Value;
            }
            set
            {
                (CTGroundingParameter.Data as _Enumeration).Value = (int)value;
            }
        }

        #endregion
        
        #region Methods
        /// <summary>
        /// Called with one XML element at a time. Names are matched exactly and case-sensitively.
        /// An unrecognised name adds a Warning with the element's path instead of throwing, so
        /// loading of the other parameters can go on.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "IPRIM":
                    IPrimParameter.LoadXml(element);
                    break;
                case "ISEC":
                    ISecParameter.LoadXml(element);
                    break;
                case "CTGROUNDING":
                    CTGroundingParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        /// <summary>
        /// Delegates to the copy constructor, which depends on base(other) for the children.
        /// </summary>
        public override object Clone()
        {
            return new _OvcNeutralctSettings(this);
        }
        #endregion
    }
}
