/*
 * Holds the voltage-transformer settings of a power test, the rated primary and secondary
 * line-line voltages, as a RioBlock with two child parameters. The forReport constructor builds
 * both parameters, writes defaults of 110000 V and 120 V, and links each to a device nominal value
 * by a formula and a reference. It then adds them as children. The copy constructor re-binds the
 * two properties to the base-copied children by position, and VLLPrim and VLLSec pass straight
 * through to the parameter data.
 */
using System;
using QuareLia.Rio.ObjectModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;

namespace QuareLia.Rio
{
	public partial class _PowerVTSettings : RioBlock, ICloneable
    {
        #region Constructors

        public _PowerVTSettings(bool forReport)
            : base(forReport, "VT", "VT", "VT Settings", RIOBlockTypes.POWER_VT, XRioVersions.Universal)
        {
            // Order of AddChild below sets the indexes used by the copy constructor: primary at 0,
            // secondary at 1.
            VLLPrimParameter = new RioParameterBlock(forReport, "VLLPRIM", "VLL Prim", "Rated primary VT line-line voltage", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "V", 2, 4);
            VLLSecParameter = new RioParameterBlock(forReport, "VLLSEC", "VLL Sec", "Rated secondary VT line-line voltage", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "V", 2, 4);

            // defaults
            VLLPrim = 110000;
            // Formula ties the primary voltage to the device's VPRIM_LL value; the Id in the
            // reference list must equal the name in the formula.
            VLLPrimParameter.Data.ValueFormula = "VPRIM_LL";
            VLLPrimParameter.Data.ValueRefList.Add(new RefParam() { Id = "VPRIM_LL", Path = "RIO.DEVICE.NOMINALVALUES.VPRIM_LL" });

            VLLSec = 120;
            // The secondary voltage follows the device's VNOM value; as with the primary, the
            // reference Id matches the name used in the formula.
            VLLSecParameter.Data.ValueFormula = "VNOM";
            VLLSecParameter.Data.ValueRefList.Add(new RefParam() { Id = "VNOM", Path = "RIO.DEVICE.NOMINALVALUES.VNOM" });

            AddChild(VLLPrimParameter, false);
            AddChild(VLLSecParameter, false);
        }

        public _PowerVTSettings(_PowerVTSettings other)
            : base(other)
        {
            // Must follow the AddChild order of the other constructor.
            VLLPrimParameter = (RioParameterBlock)ChildParameters[0];
            VLLSecParameter = (RioParameterBlock)ChildParameters[1];
        }

        ~_PowerVTSettings() { }

        #endregion

        #region Properties

        public RioParameterBlock VLLPrimParameter { get; set; }
        public RioParameterBlock VLLSecParameter { get; set; }

        public double VLLPrim
        {
            // Value is cast with as, so a Value that is not an Arithmetic.Content gives null, and
            // both the getter and the setter then throw NullReferenceException.
            get { return (VLLPrimParameter.Data.Value as Arithmetic.Content).Value; }
            set { (VLLPrimParameter.Data.Value as Arithmetic.Content).Value = value; }
        }

        public double VLLSec
        {
            get { return (VLLSecParameter.Data.Value as Arithmetic.Content).Value; }
            set { (VLLSecParameter.Data.Value as Arithmetic.Content).Value = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a new block built by the copy constructor, typed as object for ICloneable.
        /// </summary>
        public override object Clone()
        {
            return new _PowerVTSettings(this);
        }

        #endregion

    }
}
