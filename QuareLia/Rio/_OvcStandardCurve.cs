/*
 * Represents an overcurrent curve chosen from a fixed list of standard characteristics. An
 * enumeration parameter holds the selected type, and a change event keeps the curve name in step
 * with it. Four inverse-formula curves with fixed coefficients are built as helpers. They are not
 * children and are not loaded from XML. GetTAt dispatches on the selected type: either to one of
 * these helpers, or to a definite-time rule that returns Td. The copy constructor rebuilds the
 * helpers and re-attaches the event to the copy's own parameter.
 */
using System;
using System.Xml.Linq;

using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcStandardCurve : _OvcCurve
    {
        public _OvcStandardCurve(bool forReport)
            : base(forReport, @"STANDARDCURVE", "Standard Curve", "Standard curve (characteristic)",
                   RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_STANDARDCURVE)
        {
            CurveType = OvcCurveTypes.Standard;

            // An enumeration parameter whose numeric range bounds are passed as ±RioInfinity, like
            // the other blocks; its allowed values come from the list set below.
            StandardCurveTypeParameter = new RioParameterBlock(forReport, "STANDARDCURVETYPE", "Type", "Characteristic Type",
                RioDataTypes.Enumeration, -Constants.RioInfinity, Constants.RioInfinity, true,
                Multipliers.NoMultiplier, string.Empty, 2, 4, XRioVersions.Universal);

            // The list shown to the user is built from the OvercurrentStandardCurveTypes enum, so
            // adding a member there adds a choice here.
            var _enumeration = (StandardCurveTypeParameter.Data as _Enumeration);
            _enumeration.EnumList = typeof(OvercurrentStandardCurveTypes).ToStringList();

            // Definite time is the default selection.
            StandardCurveType = OvercurrentStandardCurveTypes.IECDEFINITETIME;

            // The name is set before the handler is attached, so this first assignment is done
            // directly.
            CurveName = StandardCurveType.GetDescription();
            // From here on, every change of the type parameter renames the curve to the type's
            // description.
            StandardCurveTypeParameter.ValueChanged += new EventHandler(StandardCurveTypeParameter_ValueChanged);


            // Added after the two base parameters, so it sits at ChildParameters[2], where the
            // copy constructor looks for it.
            AddChild(StandardCurveTypeParameter, false);

            // Helpers are created last; this also makes the curve name read-only.
            InitializeStandardCurves();
        }
        /// <summary>
        /// Keeps CurveName equal to the description of the selected type. This is why the name is
        /// read-only for users.
        /// </summary>
        void StandardCurveTypeParameter_ValueChanged(object sender, EventArgs e)
        {
            CurveName = StandardCurveType.GetDescription();
        }
        /// <summary>
        /// The base copies the child parameters, and this takes the copied type parameter from
        /// index 2.
        /// </summary>
        public _OvcStandardCurve(_OvcStandardCurve other)
            : base(other)
        {
            StandardCurveTypeParameter = (RioParameterBlock)ChildParameters[2];
            // The helper curves are not children, so they are built again instead of being copied
            // from other.
            InitializeStandardCurves();
            // Subscribes to the copy's own type parameter, so a change on the copy renames only
            // the copy.
            StandardCurveTypeParameter.ValueChanged += new EventHandler(StandardCurveTypeParameter_ValueChanged);
        }
        /// <summary>
        /// Removal with a new delegate works because delegates with the same target and method
        /// compare equal.
        /// </summary>
        ~_OvcStandardCurve()
        {
            StandardCurveTypeParameter.ValueChanged -= new EventHandler(StandardCurveTypeParameter_ValueChanged);
        }
        public RioParameterBlock StandardCurveTypeParameter { get; set; }
        /// <summary>
        /// Stored as the enumeration's int Value. The cast assumes the list order matches the
        /// enum's numeric values.
        /// </summary>
        public OvercurrentStandardCurveTypes StandardCurveType { get { return (OvercurrentStandardCurveTypes)((StandardCurveTypeParameter.Data as _Enumeration).Value); } set { (StandardCurveTypeParameter.Data as _Enumeration).Value = (int)value; } }

        /// <summary>
        /// Built only by InitializeStandardCurves and used only by GetTAt. They are not part of the
        /// child list.
        /// </summary>
        public _OvcInverseCurve NormalInverse { get; set; }
        public _OvcInverseCurve VeryInverse { get; set; }
        public _OvcInverseCurve ExtremelyInverse { get; set; }
        public _OvcInverseCurve LongTimeInverse { get; set; }

        /// <summary>
        /// Accepts the two common curve tags plus the selected type. The helper curves'
        /// coefficients are never read from XML.
        /// </summary>
        public override void LoadParameters(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "ACTIVE": CurveActiveParameter.LoadXml(element); break;
                case "NAME": CurveNameParameter.LoadXml(element); break;
                case "STANDARDCURVETYPE": StandardCurveTypeParameter.LoadXml(element); break;
                default: ErrorWarnings.Add(new ErrorWarning("Unknown element", TagName, element.Name.LocalName, Utilities.GetPath(element), ErrorWarningTypes.Warning)); break;
            }
        }


        /// <summary>
        /// Builds the four IEC inverse helpers with fixed coefficients on the formula (A·Td +
        /// E)/(M^C − D) + B·Td + F, and marks every coefficient read-only. B, E and F are 0 and D
        /// is 1 in each case, so t = A·Td/(M^C − 1).
        /// </summary>
        private void InitializeStandardCurves()
        {

            CurveNameParameter.Data.ReadOnly = true;

            // Uses this curve's ForReport flag, so the helpers are built in the same mode as their
            // owner.
            NormalInverse = new _OvcInverseCurve(ForReport);
            NormalInverse.CurveName = "IEC Normal Inverse";
            NormalInverse.AParameter.Data.ReadOnly = true;
            NormalInverse.A = 0.14;
            NormalInverse.BParameter.Data.ReadOnly = true;
            NormalInverse.B = 0;
            NormalInverse.CParameter.Data.ReadOnly = true;
            NormalInverse.C = 0.02;
            NormalInverse.DParameter.Data.ReadOnly = true;
            NormalInverse.D = 1;
            NormalInverse.EParameter.Data.ReadOnly = true;
            NormalInverse.E = 0;
            NormalInverse.FParameter.Data.ReadOnly = true;
            NormalInverse.F = 0;

            // At M = 2 and Td = 1 this gives 13.5/(2 − 1) = 13.5 s.
            VeryInverse = new _OvcInverseCurve(ForReport);
            VeryInverse.CurveName = "IEC Very Inverse";
            VeryInverse.AParameter.Data.ReadOnly = true;
            VeryInverse.A = 13.5;
            VeryInverse.BParameter.Data.ReadOnly = true;
            VeryInverse.B = 0;
            VeryInverse.CParameter.Data.ReadOnly = true;
            VeryInverse.C = 1;
            VeryInverse.DParameter.Data.ReadOnly = true;
            VeryInverse.D = 1;
            VeryInverse.EParameter.Data.ReadOnly = true;
            VeryInverse.E = 0;
            VeryInverse.FParameter.Data.ReadOnly = true;
            VeryInverse.F = 0;

            // At M = 2 and Td = 1 this gives 80/(4 − 1) ≈ 26.7 s.
            ExtremelyInverse = new _OvcInverseCurve(ForReport);
            ExtremelyInverse.CurveName = "IEC Extremely Inverse";
            ExtremelyInverse.AParameter.Data.ReadOnly = true;
            ExtremelyInverse.A = 80.0;
            ExtremelyInverse.BParameter.Data.ReadOnly = true;
            ExtremelyInverse.B = 0;
            ExtremelyInverse.CParameter.Data.ReadOnly = true;
            ExtremelyInverse.C = 2;
            ExtremelyInverse.DParameter.Data.ReadOnly = true;
            ExtremelyInverse.D = 1;
            ExtremelyInverse.EParameter.Data.ReadOnly = true;
            ExtremelyInverse.E = 0;
            ExtremelyInverse.FParameter.Data.ReadOnly = true;
            ExtremelyInverse.F = 0;

            // At M = 2 and Td = 1 this gives 120/(2 − 1) = 120 s.
            LongTimeInverse = new _OvcInverseCurve(ForReport);
            LongTimeInverse.CurveName = "IEC Long Time Inverse";
            LongTimeInverse.AParameter.Data.ReadOnly = true;
            LongTimeInverse.A = 120.0;
            LongTimeInverse.BParameter.Data.ReadOnly = true;
            LongTimeInverse.B = 0;
            LongTimeInverse.CParameter.Data.ReadOnly = true;
            LongTimeInverse.C = 1;
            LongTimeInverse.DParameter.Data.ReadOnly = true;
            LongTimeInverse.D = 1;
            LongTimeInverse.EParameter.Data.ReadOnly = true;
            LongTimeInverse.E = 0;
            LongTimeInverse.FParameter.Data.ReadOnly = true;
            LongTimeInverse.F = 0;

        }

        public override object Clone()
        {
            return new _OvcStandardCurve(this);
        }

        /// <summary>
        /// Builds a two-point plot line for definite time, running from the pickup multiple to an
        /// end value of 200. The second M is 200/ipickupxIn. Example: ipickupxIn = 2 and time = 0.5
        /// give the points (2, 0.5) and (200, 0.5). If ipickupxIn is above 200, that M is below 1
        /// and the second time becomes TMaxOvercurrent.
        /// </summary>
        private ZedGraph.PointPairList GetDefiniteTimePoints(double time, double ipickupxIn)
        {
            return new ZedGraph.PointPairList()
            {
                {
                    ipickupxIn, GetDefiniteTime_TAt(1.0, time)
                },
                {
                    200.0, GetDefiniteTime_TAt(200.0 / ipickupxIn, time)
                }
            };
        }

        /// <summary>
        /// Any type not listed in the switch leaves t at 0.
        /// </summary>
        public override double GetTAt(double M, double Td)
        {
            double t = 0;

            // Only the type selected now is evaluated. The other helpers exist but are not
            // consulted.
            switch (StandardCurveType)
            {
                case OvercurrentStandardCurveTypes.IECDEFINITETIME: t = GetDefiniteTime_TAt(M, Td); break;
                case OvercurrentStandardCurveTypes.IECNORMALINVERSE: t = NormalInverse.GetTAt(M, Td); break;
                case OvercurrentStandardCurveTypes.IECVERYINVERSE: t = VeryInverse.GetTAt(M, Td); break;
                case OvercurrentStandardCurveTypes.IECEXTREMLYINVERSE: t = ExtremelyInverse.GetTAt(M, Td); break;
                case OvercurrentStandardCurveTypes.IECLONGTIMEINVERSE: t = LongTimeInverse.GetTAt(M, Td); break;
            }

            return t;
        }

        /// <summary>
        /// The time does not depend on M. Td is returned unchanged from M = 1 upward, and
        /// TMaxOvercurrent is returned below that or for a non-finite Td.
        /// </summary>
        private double GetDefiniteTime_TAt(double M, double Td)
        {
            var t = Td;
            if (double.IsNaN(t) || double.IsInfinity(t) || M < 1) return Constants.TMaxOvercurrent;
            return t;
        }
    }
}
