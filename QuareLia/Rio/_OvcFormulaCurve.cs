/*
 * Holds the shared parameter set for overcurrent curves whose time comes from a formula with six
 * real coefficients, A to F. The constructor builds one parameter block per coefficient and adds
 * them as children in the order A to F. The copy constructor then finds them again by position in
 * ChildParameters. Derived curves set FormulaCurveType and a default name, and override GetTAt to
 * combine the coefficients. A to F read and write the numeric value inside each block.
 * LoadParameters maps the XML tag names onto the same blocks.
 */
using System.Xml.Linq;

using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcFormulaCurve : _OvcCurve
    {
        public _OvcFormulaCurve(bool forReport,
            string tagName, string name, string description,
            RIOBlockTypes rioBlockType)
            : base(forReport,
            tagName, name, description,
            rioBlockType)
        {
            // Derived constructors run after this one and set FormulaCurveType themselves.
            CurveType = OvcCurveTypes.Formula;
            // Each coefficient is real and may range over ±RioInfinity. A, B, E and F carry the
            // unit "s", while C and D are created unitless.
            AParameter = new RioParameterBlock(forReport, "PARAMETERA", "A", "Formula Parameter A",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);

            BParameter = new RioParameterBlock(forReport, "PARAMETERB", "B", "Formula Parameter B",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);

            CParameter = new RioParameterBlock(forReport, "PARAMETERC", "C", "Formula Parameter C",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            // C gets the same custom unit, engineering factor and accuracy settings on its value,
            // minimum and maximum, so that all three display consistently.
            CParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null,0,-999);
            CParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null,0,-999);
            CParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null,0,-999);
            DParameter = new RioParameterBlock(forReport, "PARAMETERD", "D", "Formula Parameter D",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "", 2, 4, XRioVersions.Universal);

            // D receives the identical settings as C, for the same reason.
            DParameter.Data.ValueContent.SetCustom_Unit_EngineeringFactor_Accuracy(null,0,-999);
            DParameter.Data.Min.SetCustom_Unit_EngineeringFactor_Accuracy(null,0,-999);
            DParameter.Data.Max.SetCustom_Unit_EngineeringFactor_Accuracy(null,0,-999);
            EParameter = new RioParameterBlock(forReport, "PARAMETERE", "E", "Formula Parameter E",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);

            FParameter = new RioParameterBlock(forReport, "PARAMETERF", "F", "Formula Parameter F",
                RioDataTypes.Real, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, "s", 2, 4, XRioVersions.Universal);

            // Formula curves start out active.
            CurveActive = true;
            // The order of these calls fixes the positions 2 to 7 that the copy constructor reads.
            // Reordering or inserting children here breaks copying.
            AddChild(AParameter, false);
            AddChild(BParameter, false);
            AddChild(CParameter, false);
            AddChild(DParameter, false);
            AddChild(EParameter, false);
            AddChild(FParameter, false);
        }
        /// <summary>
        /// Relies on the base copy constructor to clone the child parameters. Two parameters come
        /// before A, which is why A is at index 2.
        /// </summary>
        public _OvcFormulaCurve(_OvcFormulaCurve other)
            : base(other)
        {
            // FormulaCurveType is a plain property, not a child block, so the base copy does not
            // carry it and it is copied here by hand.
            FormulaCurveType = other.FormulaCurveType;
            AParameter = (RioParameterBlock)ChildParameters[2];
            BParameter = (RioParameterBlock)ChildParameters[3];
            CParameter = (RioParameterBlock)ChildParameters[4];
            DParameter = (RioParameterBlock)ChildParameters[5];
            EParameter = (RioParameterBlock)ChildParameters[6];
            FParameter = (RioParameterBlock)ChildParameters[7];
        }
        ~_OvcFormulaCurve()
        {
        }

        /// <summary>
        /// These hold the same instances as the child parameters, so a change through either path
        /// is visible in both.
        /// </summary>
        public RioParameterBlock AParameter { get; set; }
        public RioParameterBlock BParameter { get; set; }
        public RioParameterBlock CParameter { get; set; }
        public RioParameterBlock DParameter { get; set; }
        public RioParameterBlock EParameter { get; set; }
        public RioParameterBlock FParameter { get; set; }

        /// <summary>
        /// Each accessor goes through the block's Data.Value. If that value is not a Content, the
        /// as cast yields null and the access throws NullReferenceException.
        /// </summary>
        public double A { get { return (AParameter.Data.Value as QuareLia.Arithmetic.Content).Value; } set { (AParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value; } }
        public double B { get { return (BParameter.Data.Value as QuareLia.Arithmetic.Content).Value; } set { (BParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value; } }
        public double C { get { return (CParameter.Data.Value as QuareLia.Arithmetic.Content).Value; } set { (CParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value; } }
        public double D { get { return (DParameter.Data.Value as QuareLia.Arithmetic.Content).Value; } set { (DParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value; } }
        public double E { get { return (EParameter.Data.Value as QuareLia.Arithmetic.Content).Value; } set { (EParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value; } }
        public double F { get { return (FParameter.Data.Value as QuareLia.Arithmetic.Content).Value; } set { (FParameter.Data.Value as QuareLia.Arithmetic.Content).Value = value; } }

        /// <summary>
        /// Set by each derived constructor to tell the formula variants apart. It is not stored as
        /// a parameter block.
        /// </summary>
        public FormulaCurveTypes FormulaCurveType { get; set; }

        /// <summary>
        /// Only the tags listed here are accepted. These are the two common curve parameters and
        /// the six coefficients, matched by local name.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "ACTIVE": CurveActiveParameter.LoadXml(element); break;
                case "NAME": CurveNameParameter.LoadXml(element); break;
                case "PARAMETERA": AParameter.LoadXml(element); break;
                case "PARAMETERB": BParameter.LoadXml(element); break;
                case "PARAMETERC": CParameter.LoadXml(element); break;
                case "PARAMETERD": DParameter.LoadXml(element); break;
                case "PARAMETERE": EParameter.LoadXml(element); break;
                case "PARAMETERF": FParameter.LoadXml(element); break;
                // Unknown tags are only recorded as warnings, so a file with extra elements still
                // loads.
                default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning)); break;

            }
        }

        /// <summary>
        /// Returns a copy of the same runtime type; each derived curve overrides this with its own
        /// type.
        /// </summary>
        public override object Clone()
        {
            return new _OvcFormulaCurve(this);
        }
    }
}
