/*
 * Holds the residual VT's rated primary and secondary line-line voltages and its connection
 * location as three child parameter blocks of a RioBlock. The constructor builds each parameter
 * with its range and unit, sets defaults, and binds both voltages through formula Ids and RefParam
 * paths to device nominal values. It then adds the parameters as children in a fixed order. The
 * copy constructor relies on that order to rebind its properties by index. Typed properties go
 * through each parameter's Data, and LoadParameters sends XML elements to the parameter whose tag
 * matches.
 */
using System.Xml.Linq;
using QuareLia.Arithmetic;
using QuareLia.ComponentModel;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;

namespace QuareLia.Rio
{
    // VTSettings
    public class _OvcResidualvtSettings : RioBlock
    {
        #region Constructors
        /// <summary>
        /// Creates the voltage and connection parameters. The order of the AddChild calls at the
        /// end sets the child indices that the copy constructor uses.
        /// </summary>
        public _OvcResidualvtSettings(bool forReport) : base(forReport, "RESIDUALVTSETTINGS", "Residual VT", "Residual VT settings", RIOBlockTypes.OVERCURRENT_RESIDUALVTSETTINGS, XRioVersions.Universal)
        {
            //
            // VLLPrim
            //
            VLLPrimParameter = new RioParameterBlock(forReport, "VLLPRIM", "VLL Prim", "Rated primary residual VT line-line voltage", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V", 2, 4, XRioVersions.Universal);

            //
            // VLLSec
            //
            VLLSecParameter = new RioParameterBlock(forReport, "VLLSEC", "VLL Sec", "Rated secondary residual VT line-line voltage", RioDataTypes.Real, 0.0, Constants.RioInfinity, true, Multipliers.NoMultiplier, "V", 2, 4, XRioVersions.Universal);

            //
            // VTConnection
            //
            VTConnectionParameter = new RioParameterBlock(forReport, "VTCONNECTION", "VT Connection", "Location of residual VT", RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true, Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);
            (VTConnectionParameter.Data as _Enumeration).EnumList = typeof(OvercurrentVTConnection).ToStringList(0);

            // 110000 V primary and 120 V secondary are the defaults held before any reference is
            // resolved.
            VLLPrim         = 110000;
            // The formula Id VPRIM_LL differs from the tag VLLPRIM; the RefParam below ties that
            // Id to its path.
            VLLPrimParameter.Data.ValueFormula = "VPRIM_LL";
            VLLPrimParameter.Data.ValueRefList.Add(new RefParam {Id = "VPRIM_LL", Path = "RIO.DEVICE.NOMINALVALUES.VPRIM_LL"});

            VLLSec         = 120;
            // The secondary voltage is tied to the device's VNOM.
            VLLSecParameter.Data.ValueFormula = "VNOM";
            VLLSecParameter.Data.ValueRefList.Add(new RefParam {Id = "VNOM", Path = "RIO.DEVICE.NOMINALVALUES.VNOM"});

            // Unlike the two voltages, VTConnection gets only a default value, with no formula or
            // RefParam.
            VTConnection     = OvercurrentVTConnection.ATPROTECTEDOBJECT;

            // Index 0 is the primary voltage, 1 the secondary voltage and 2 the connection.
            AddChild(VLLPrimParameter, false);
            AddChild(VLLSecParameter, false);
            AddChild(VTConnectionParameter, false);
        }
        /// <summary>
        /// Rebinds the three properties to ChildParameters[0..2] from base(other). A changed
        /// AddChild order would make them refer to the wrong parameters.
        /// </summary>
        public _OvcResidualvtSettings(_OvcResidualvtSettings other) : base(other)
        {
            // VLLPrim 
            VLLPrimParameter = ChildParameters[0] as RioParameterBlock;

            // VLLSec 
            VLLSecParameter = ChildParameters[1] as RioParameterBlock;
            
            // VTConnectionParameter
            VTConnectionParameter = ChildParameters[2] as RioParameterBlock;
        }
        ~_OvcResidualvtSettings()
        {
        }
        #endregion

        #region Properties
        public RioParameterBlock VLLPrimParameter { get; set; }
        public RioParameterBlock VLLSecParameter { get; set; }
        public RioParameterBlock VTConnectionParameter { get; set; }
        
        /// <summary>
        /// The cast to Content uses "as". If Data.Value is of another type, reading or writing
        /// throws NullReferenceException.
        /// </summary>
        public double VLLPrim
        {
            get
            {
                return (VLLPrimParameter.Data.Value as Content).Value;
            }
            set
            {
                (VLLPrimParameter.Data.Value as Content).Value = value;
            }
        }
        public double VLLSec
        {
            get
            {
                return (VLLSecParameter.Data.Value as Content).Value;
            }
            set
            {
                (VLLSecParameter.Data.Value as Content).Value = value;
            }
        }
        /// <summary>
        /// The enum is stored and read as its int value in the _Enumeration. Its names come from
        /// OvercurrentVTConnection via ToStringList(0).
        /// </summary>
        public OvercurrentVTConnection VTConnection
        {
            get
            {
                return (OvercurrentVTConnection)(VTConnectionParameter.Data as _Enumeration).Value;
            }
            set
            {
                (VTConnectionParameter.Data as _Enumeration).Value = (int)value;
            }
        }

        #endregion
        
        #region Methods
        /// <summary>
        /// Matches the element's local name exactly. Unknown tags are recorded as a Warning with
        /// their path rather than raising an exception.
        /// </summary>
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
                    VTConnectionParameter.LoadXml(element);
                    break;
                default:
                    ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element, "/", false), ErrorWarningTypes.Warning));
                    break;
            }
        }
        /// <summary>
        /// Copy through the constructor that rebinds by child index.
        /// </summary>
        public override object Clone()
        {
            return new _OvcResidualvtSettings(this);
        }
        #endregion
    }
}
