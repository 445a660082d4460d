/*
 * Evaluates an inverse-time formula curve: t = (A·Td + E)/(M^C − D) + B·Td + F. The standard-curve
 * class builds its IEC characteristics from instances of this type.
 */
using System;

using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcInverseCurve : _OvcFormulaCurve
    {
        /// <summary>
        /// Starts with the Inverse formula type and a default name.
        /// </summary>
        public _OvcInverseCurve(bool forReport)
            : base(forReport, @"INVERSEPARAMETERCURVE", "Inverse Parameter Curve", "Inverse-time curve with editable parameters",
                   RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_INVERSEPARAMETERCURVE)
        {
            FormulaCurveType = FormulaCurveTypes.Inverse;
            CurveName = "New Inverse Characteristic";
        }
        public _OvcInverseCurve(_OvcInverseCurve other)
            : base(other)
        {
        }
        ~_OvcInverseCurve()
        {
        }

        public override object Clone()
        {
            return new _OvcInverseCurve(this);
        }

        /// <summary>
        /// Example with A = 0.14, C = 0.02, D = 1 and the other coefficients 0: M = 2, Td = 1 gives
        /// 0.14/(2^0.02 − 1) ≈ 0.14/0.01396 ≈ 10.0 s.
        /// </summary>
        public override double GetTAt(double M, double Td)
        {
            var times = (A * Td + E) / (Math.Pow(M, C) - D) + B * Td + F;
            // With D = 1, M = 1 makes the denominator zero. The infinite result, like any M below
            // 1, becomes TMaxOvercurrent.
            if (double.IsNaN(times) || double.IsInfinity(times) || M < 1) return Constants.TMaxOvercurrent;
            return times;
        }
    }
}
