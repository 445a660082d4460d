/*
 * Evaluates an I2T-type formula curve: t = A·Td·ln((M^B − D)/(M^B − C)). Any NaN or infinite
 * result, or any M below 1, is reported as the maximum overcurrent time.
 */
using System;

using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcI2TCurve : _OvcFormulaCurve
    {
        /// <summary>
        /// Starts with the I2T formula type and a default name; all coefficients keep the values
        /// the base gave them.
        /// </summary>
        public _OvcI2TCurve(bool forReport)
            : base(forReport, @"I2TPARAMETERCURVE", "I2T Parameter Curve", "I2T-type curve with editable parameters",
                   RIOBlockTypes.OVERCURRENT_OPERATINGCURVES_I2TPARAMETERCURVE)
        {
            FormulaCurveType = FormulaCurveTypes.I2T;
            CurveName = "New I2T Characteristic";
        }
        public _OvcI2TCurve(_OvcI2TCurve other)
            : base(other)
        {
        }
        ~_OvcI2TCurve()
        {
        }

        public override object Clone()
        {
            return new _OvcI2TCurve(this);
        }

        /// <summary>
        /// Example: A = 1, B = 2, C = 1, D = 0, M = 2, Td = 1 gives ln(4/3) ≈ 0.288 s.
        /// </summary>
        public override double GetTAt(double M, double Td)
        {
            double times = A * Td * Math.Log((Math.Pow(M, B) - D) / (Math.Pow(M, B) - C), Math.E);
            // NaN arises when the ratio is zero or negative, and infinity when M^B equals C. Both
            // are mapped to TMaxOvercurrent, as is any M below 1.
            if (double.IsNaN(times) || double.IsInfinity(times) || M < 1) return Constants.TMaxOvercurrent;
            return times;
        }
    }
}
