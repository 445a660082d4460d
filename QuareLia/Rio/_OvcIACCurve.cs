/*
 * Evaluates an IAC-type formula curve: t = td·(A + B/(M−C) + D/(M−C)² + E/(M−C)³). Non-finite
 * results and any M below 1 return the maximum overcurrent time.
 */
using System;

using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcIACCurve : _OvcFormulaCurve
    {
        /// <summary>
        /// Starts with the IAC formula type and a default name. F is created by the base but is not
        /// used in this formula.
        /// </summary>
        public _OvcIACCurve(bool forReport)
            : base(forReport, @"IACPARAMETERCURVE", "IAC Parameter Curve", "IAC-type curve with editable parameters",
                   RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_IACPARAMETERCURVE)
        {
            FormulaCurveType = FormulaCurveTypes.IAC;
            CurveName = "New IAC Characteristic";
        }
        public _OvcIACCurve(_OvcIACCurve other)
            : base(other)
        {
        }
        ~_OvcIACCurve()
        {
        }

        public override object Clone()
        {
            return new _OvcIACCurve(this);
        }

        /// <summary>
        /// Example: A = 0, B = 1, C = 0, D = 0, E = 0, M = 2, td = 1 gives 1/2 = 0.5 s.
        /// </summary>
        public override double GetTAt(double M, double td)
        {
            var _t = td * (A + B / (M - C) + D / Math.Pow((M - C), 2) + E / Math.Pow((M - C), 3));
            // M equal to C makes every fraction divide by zero. The resulting infinity or NaN is
            // turned into TMaxOvercurrent.
            if (double.IsNaN(_t) || double.IsInfinity(_t) || M < 1) return Constants.TMaxOvercurrent;
            return _t;
        }
    }
}
