/*
 * Holds the current-transformer settings of a power test as a RioBlock with three child
 * parameters: primary current, secondary current and grounding orientation. The forReport
 * constructor builds each parameter, writes defaults, links the two currents to device nominal
 * values through formulas, and then registers the children. The copy constructor leaves the
 * copying of the children to the base and re-binds the three properties to them by position.
 * IPrim, ISec and CTGrounding read and write straight through to the parameter data, so the
 * parameter blocks are the only store of these values.
 */
using System;
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
	public partial class _PowerCTSettings : RioBlock, ICloneable
    {
        #region Constructors

        public _PowerCTSettings(bool forReport)
            : base(forReport, "CT", "CT", "CT Settings", RIOBlockTypes.POWER_CT, XRioVersions.Universal)
        {
            // Indexes in the copy constructor follow the AddChild order below: IPRIM 0, ISEC 1,
            // CTGROUNDING 2.
            IPrimParameter = new RioParameterBlock(forReport, "IPRIM", "IPrim", "Primary rated CT current", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "A", 2, 4);
            ISecParameter = new RioParameterBlock(forReport, "ISEC", "ISec", "Secondary rated CT current", QuareLia.Rio.ObjectModel.RioDataTypes.Real, 0, Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "A", 2, 4);
            // Choices come from the names in PowerCTGroundings, and the value is stored as its
            // int.
            CTGroundingParameter = new RioParameterBlock(forReport, "CTGROUNDING", "CT Grounding", "CT grounding orientation", QuareLia.Rio.ObjectModel.RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true,
                                                         QuareLia.Arithmetic.Multipliers.NoMultiplier, "", 2, 4);

            ((_Enumeration)CTGroundingParameter.Data).EnumList = typeof(PowerCTGroundings).ToStringList();

            // The default of 1000 A is written through the IPrim property, so it lands in the
            // Content held by the parameter's data.
            IPrim = 1000;
            // Formula copies the device's IPRIM value; the reference Id must equal the name in the
            // formula.
            IPrimParameter.Data.ValueFormula = "IPRIM";
            IPrimParameter.Data.ValueRefList.Add(new RefParam() { Id = "IPRIM", Path = "RIO.DEVICE.NOMINALVALUES.IPRIM" });

            ISec = 5;
            // Secondary current follows the device's INOM value.
            ISecParameter.Data.ValueFormula = "INOM";
            ISecParameter.Data.ValueRefList.Add(new RefParam() { Id = "INOM", Path = "RIO.DEVICE.NOMINALVALUES.INOM" });

            CTGrounding = PowerCTGroundings.LINE;

            AddChild(IPrimParameter, false);
            AddChild(ISecParameter, false);
            AddChild(CTGroundingParameter, false);
        }

        public _PowerCTSettings(_PowerCTSettings other)
            : base(other)
        {
            // Must stay in step with the AddChild order in the other constructor, or the
            // properties read the wrong parameter.
            IPrimParameter = (RioParameterBlock)ChildParameters[0];
            ISecParameter = (RioParameterBlock)ChildParameters[1];
            CTGroundingParameter = (RioParameterBlock)ChildParameters[2];
        }

        ~_PowerCTSettings()
        { }

        #endregion

        #region Properties

        public RioParameterBlock IPrimParameter { get; set; }
        public RioParameterBlock ISecParameter { get; set; }
        public RioParameterBlock CTGroundingParameter { get; set; }

        public double IPrim
        {
            // Value is cast with as, so if it is not an Arithmetic.Content the result is null and
            // both the getter and the setter throw NullReferenceException rather than
            // InvalidCastException.
            get { return (IPrimParameter.Data.Value as Arithmetic.Content).Value; }
            set { (IPrimParameter.Data.Value as Arithmetic.Content).Value = value; }
        }

        public double ISec
        {
            get { return (ISecParameter.Data.Value as Arithmetic.Content).Value; }
            set { (ISecParameter.Data.Value as Arithmetic.Content).Value = value; }
        }
        public PowerCTGroundings CTGrounding
        {
            // Both casts here are hard casts: a Data that is not an _Enumeration throws
            // InvalidCastException, and any stored int converts to PowerCTGroundings even if no
            // named member has that value.
            get { return (PowerCTGroundings)((_Enumeration)CTGroundingParameter.Data).Value; }
            set { ((_Enumeration)CTGroundingParameter.Data).Value = (int)value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The children are copied by the base constructor that _PowerCTSettings(other) calls. The
        /// result is typed as object for ICloneable, so callers must cast it back.
        /// </summary>
        public override object Clone()
        {
            return new _PowerCTSettings(this);
        }

        #endregion
    }
}
