/*
 * Evaluates an overload formula curve: t = td·A/(B·(M−C)^E + D·(M−C)). Above M = 8 the time is
 * held at its value at M = 8.
 */
using System;

using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcStandardOverloadCureve : _OvcFormulaCurve
    {
        /// <summary>
        /// Uses its own tag and block type with the Overload formula type; F is not used in this
        /// formula.
        /// </summary>
        public _OvcStandardOverloadCureve(bool forReport)
            : base(forReport, @"StandardOverloadCurve", "Overload Curve", "Overload Curve parameters",
                   RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_OVERLOADCURVE)
        {
            FormulaCurveType = FormulaCurveTypes.OverLoad;
            CurveName = "New Standard Overload Curve";
        }

        public _OvcStandardOverloadCureve(_OvcStandardOverloadCureve other)
            : base(other)
        {
        }
        ~_OvcStandardOverloadCureve()
        {
        }

        public override object Clone()
        {
            return new _OvcStandardOverloadCureve(this);
        }

        /// <summary>
        /// Example: A = 1, B = 0, C = 0, D = 1, td = 1 gives 1/M, so M = 4 gives 0.25 s.
        /// </summary>
        public override double GetTAt(double M, double td)
        {
            var time = td * A / (B * Math.Pow(((double)M - C), E) + ((double)D * ((double)M - C)));
            // For M of 8 or more, the same formula is evaluated at M = 8. With the example
            // coefficients, M = 10 therefore gives 1/8 = 0.125 s instead of 0.1 s.
            if (M >= 8)
            {
                time = td * A / (B * Math.Pow((8 - C), E) + ((double)D * (8 - C)));
            }
            // Zero or negative bases with fractional E, or a zero denominator, give NaN or
            // infinity. These, like M below 1, become TMaxOvercurrent.
            if (double.IsNaN(time) || double.IsInfinity(time) || M < 1) return Constants.TMaxOvercurrent;
            return time;
        }
    }
}
