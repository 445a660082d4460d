/*
 * Holds the current and voltage transformer settings of an overcurrent relay as two parameter
 * blocks. Each block has three child parameters, read and written through typed properties. The
 * constructors do three things: build the children, give the rating values default numbers plus a
 * formula tied to a device nominal value, and register the children with AddChild. The copy
 * constructors then recover the children by that same index order. LoadParameters sends each XML
 * child element to a parameter by its tag name; for the enumeration tag it first picks which
 * enum's names the parameter uses, then loads. UpdateByDirectionalBehavior locks or unlocks the
 * enumeration parameter.
 */
using System;
using System.Xml.Linq;
using QuareLia.Rio.ObjectModel;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    /// <summary>
    /// Block tagged CTSETTINGS with three children, added in this order: primary rating, secondary
    /// rating and grounding orientation.
    /// </summary>
    public class _OvcCTSettings : RioBlock, ICloneable, IDisposable
    {
        public _OvcCTSettings(bool forReport) : base(forReport, "CTSETTINGS", "CT", "CT Settings", RIOBlockTypes.OVERCURRENT_CTSETTINGS, XRioVersions.Universal)
        {
            // Both ratings are reals in amperes, bounded below by 0.0 and above by RioInfinity.
            IPrimParameter = new RioParameterBlock(forReport, "IPRIM", "IPrim", "Primary rated CT current", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4, XRioVersions.Universal);
            ISecParameter = new RioParameterBlock(forReport, "ISEC", "ISec", "Secondary rated CT current", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "A", 2, 4, XRioVersions.Universal);
            // The enumeration's names come from OvercurrentCTGroundings by default; LoadParameters
            // may swap this list when it reads a CTGROUNDING element.
            CTGroundingParameter = new RioParameterBlock(forReport, "CTGROUNDING", "CT Grounding", "CT grounding orientation", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            ((_Enumeration)CTGroundingParameter.Data).EnumList = typeof(OvercurrentCTGroundings).ToStringList();

            // The literal is only a starting value. ValueFormula names the reference Id IPRIM, and
            // the ValueRefList entry with that same Id points at the device's nominal primary
            // current.
            IPrim = 1000.0;
            IPrimParameter.Data.ValueFormula = "IPRIM";
            IPrimParameter.Data.ValueRefList.Add(new RefParam { Id = "IPRIM", Path = "RIO.DEVICE.NOMINALVALUES.IPRIM" });

            // Same pattern: a default of 1.0 A, with the formula Id INOM bound to the device
            // nominal current.
            ISec = 1.0;
            ISecParameter.Data.ValueFormula = "INOM";
            ISecParameter.Data.ValueRefList.Add(new RefParam { Id = "INOM", Path = "RIO.DEVICE.NOMINALVALUES.INOM" });

            CTGrounding = OvercurrentCTGroundings.TOPROTECTEDOBJECT;

            // Insertion order fixes the indices 0, 1 and 2 that the copy constructor reads back,
            // so reordering these calls means changing both places.
            AddChild(IPrimParameter);
            AddChild(ISecParameter);
            AddChild(CTGroundingParameter);
        }
        /// <summary>
        /// Relies on base(other) having filled ChildParameters in the same order as AddChild, and
        /// only rebinds the typed properties to those children.
        /// </summary>
        public _OvcCTSettings(_OvcCTSettings other) : base(other)
        {
            IPrimParameter = (RioParameterBlock)ChildParameters[0];
            ISecParameter = (RioParameterBlock)ChildParameters[1];
            CTGroundingParameter = (RioParameterBlock)ChildParameters[2];
        }
        ~_OvcCTSettings()
        {
        }

        public RioParameterBlock IPrimParameter { get; set; }
        public RioParameterBlock ISecParameter { get; set; }
        public RioParameterBlock CTGroundingParameter { get; set; }

        /// <summary>
        /// Reads and writes go straight to the child's Content, so there is no separate field to
        /// keep in step.
        /// </summary>
        public double IPrim
        {
            get
            {
                return ((Content)IPrimParameter.Data.Value).Value;
            }
            set
            {
                ((Content)IPrimParameter.Data.Value).Value = value;
            }
        }
        public double ISec
        {
            get
            {
                return ((Content)ISecParameter.Data.Value).Value;
            }
            set
            {
                ((Content)ISecParameter.Data.Value).Value = value;
            }
        }
        /// <summary>
        /// Stored as the enum's integer value inside the enumeration data and cast back on read.
        /// </summary>
        public OvercurrentCTGroundings CTGrounding
        {
            get
            {
                return (OvercurrentCTGroundings)((_Enumeration)CTGroundingParameter.Data).Value;
            }
            set
            {
                ((_Enumeration)CTGroundingParameter.Data).Value = (int)value;
            }
        }

        /// <summary>
        /// Called once per XML child element; only the three known tags load a parameter.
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
                    CTStarPointTypes_Dir ctSpt = CTStarPointTypes_Dir.LINE;
                    OvercurrentCTGroundings ocsp = OvercurrentCTGroundings.TOPROTECTEDOBJECT;
                    // The text is tried first as a CTStarPointTypes_Dir name, then as an
                    // OvercurrentCTGroundings name. The first match decides which name list the
                    // parameter uses before LoadXml runs. If neither matches, the current list
                    // stays. Enum.TryParse also succeeds for numeric text, so such text takes the
                    // first branch.
                    if (Enum.TryParse(element.Value, out ctSpt))
                    {
                        ((_Enumeration)CTGroundingParameter.Data).EnumList = typeof(CTStarPointTypes_Dir).ToStringList();
                    }
                    else if (Enum.TryParse(element.Value, out ocsp))
                    {
                        ((_Enumeration)CTGroundingParameter.Data).EnumList = typeof(OvercurrentCTGroundings).ToStringList();
                    }
                    // Runs for every CTGROUNDING element, whether or not either parse succeeded.
                    CTGroundingParameter.LoadXml(element);
                    break;
                default:
                    // An unknown tag does not stop loading; it adds a warning that carries the
                    // block tag, the element name and its slash-separated path.
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        /// <summary>
        /// Cloning goes through the copy constructor, so the clone's typed properties point at its
        /// own children, not the source's.
        /// </summary>
        public override object Clone()
        {
            return new _OvcCTSettings(this);
        }
        /// <summary>
        /// Grounding is editable only when the relay is directional; the two ratings stay editable
        /// either way.
        /// </summary>
        internal void UpdateByDirectionalBehavior(bool isDirectional)
        {
            CTGroundingParameter.Data.ReadOnly = !isDirectional;
        }
    }
    /// <summary>
    /// Voltage transformer counterpart of the CT block, tagged VTSETTINGS. Its children are the
    /// primary and secondary line-to-line ratings and the VT location, added in that order.
    /// </summary>
    public class _OvcVTSettings : RioBlock, ICloneable, IDisposable
    {
        public _OvcVTSettings(bool forReport) : base(forReport, "VTSETTINGS", "VT", "VT Settings", RIOBlockTypes.OVERCURRENT_VTSETTINGS, XRioVersions.Universal)
        {
            VLLPrimParameter = new RioParameterBlock(forReport, "VLLPRIM", "VLL Prim", "Rated primary VT line-line voltage", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V", 2, 4, XRioVersions.Universal);
            VLLSecParameter = new RioParameterBlock(forReport, "VLLSEC", "VLL Sec", "Rated secondary VT line-line voltage", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V", 2, 4, XRioVersions.Universal);
            VTConnectionParameter = new RioParameterBlock(forReport, "VTCONNECTION", "VT Connection", "Location of VT", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            ((_Enumeration)VTConnectionParameter.Data).EnumList = typeof(OvercurrentVTConnection).ToStringList();

            // The defaults of 110000 V primary and 120 V secondary are starting values. Each
            // formula Id matches its ValueRefList entry, which points at a device nominal voltage.
            VLLPrim = 110000.0;
            VLLPrimParameter.Data.ValueFormula = "VPRIM_LL";
            VLLPrimParameter.Data.ValueRefList.Add(new RefParam { Id = "VPRIM_LL", Path = "RIO.DEVICE.NOMINALVALUES.VPRIM_LL" });

            VLLSec = 120.0;
            VLLSecParameter.Data.ValueFormula = "VNOM";
            VLLSecParameter.Data.ValueRefList.Add(new RefParam { Id = "VNOM", Path = "RIO.DEVICE.NOMINALVALUES.VNOM" });

            VTConnection = OvercurrentVTConnection.ATPROTECTEDOBJECT;

            // This order gives the indices 0 to 2 that the copy constructor reads.
            AddChild(VLLPrimParameter);
            AddChild(VLLSecParameter);
            AddChild(VTConnectionParameter);
        }
        /// <summary>
        /// Rebinds the typed properties by index to the children of the base copy.
        /// </summary>
        public _OvcVTSettings(_OvcVTSettings other) : base(other)
        {
            VLLPrimParameter = (RioParameterBlock)ChildParameters[0];
            VLLSecParameter = (RioParameterBlock)ChildParameters[1];
            VTConnectionParameter = (RioParameterBlock)ChildParameters[2];
        }
        ~_OvcVTSettings()
        {
        }

        public RioParameterBlock VLLPrimParameter { get; set; }
        public RioParameterBlock VLLSecParameter { get; set; }
        public RioParameterBlock VTConnectionParameter { get; set; }

        public double VLLPrim
        {
            get
            {
                return ((Content)VLLPrimParameter.Data.Value).Value;
            }
            set
            {
                ((Content)VLLPrimParameter.Data.Value).Value = value;
            }
        }
        public double VLLSec
        {
            get
            {
                return ((Content)VLLSecParameter.Data.Value).Value;
            }
            set
            {
                ((Content)VLLSecParameter.Data.Value).Value = value;
            }
        }
        public OvercurrentVTConnection VTConnection
        {
            get
            {
                return (OvercurrentVTConnection)((_Enumeration)VTConnectionParameter.Data).Value;
            }
            set
            {
                ((_Enumeration)VTConnectionParameter.Data).Value = (int)value;
            }
        }

        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "VLLPRIM":
                    VLLPrimParameter.LoadXml(element);
                    break;
                case "VLLSEC":
                    VLLSecParameter.LoadXml(element);
                    break;
                case "VTCONNECTION":
                    PTConnectionTypes ptCt = PTConnectionTypes.LINE;
                    OvercurrentVTConnection ocCt = OvercurrentVTConnection.ATPROTECTEDOBJECT;
                    // Same name-list choice as the CT grounding: PTConnectionTypes is tried before
                    // OvercurrentVTConnection, numeric text takes the first branch, and an
                    // unmatched value keeps the current list.
                    if (Enum.TryParse(element.Value, out ptCt))
                    {
                        ((_Enumeration)VTConnectionParameter.Data).EnumList = typeof(PTConnectionTypes).ToStringList();
                    }
                    else if (Enum.TryParse(element.Value, out ocCt))
                    {
                        ((_Enumeration)VTConnectionParameter.Data).EnumList = typeof(OvercurrentVTConnection).ToStringList();
                    }
                    // Runs whether or not either parse succeeded.
                    VTConnectionParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        public override object Clone()
        {
            return new _OvcVTSettings(this);
        }

        /// <summary>
        /// Locks the VT location unless the relay is directional, matching the CT grounding rule.
        /// </summary>
        internal void UpdateByDirectionalBehavior(bool isDirectional)
        {
            VTConnectionParameter.Data.ReadOnly = !isDirectional;
        }
    }
}
