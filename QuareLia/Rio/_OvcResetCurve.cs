/*
 * Holds the six formula coefficients of a reset characteristic under its own tag and block type.
 * It adds no formula of its own here.
 */
using QuareLia.ComponentModel;
using QuareLia.DataManager;
using QuareLia.Arithmetic;
using QuareLia.Rio.ObjectModel;

namespace QuareLia.Rio
{
    public class _OvcResetCurve : _OvcFormulaCurve
    {
        /// <summary>
        /// Keeps the base's coefficient blocks and only changes the tag, the texts and the block
        /// type.
        /// </summary>
        public _OvcResetCurve(bool forReport)
            : base(forReport, @"RESETPARAMETERCURVE", "Reset Curve", "Reset curve (characteristic)",
                   RIOBlockTypes.OVERCURRENT_RESETCURVES_RESETPARAMETERCURVE)
        {
            // This is the only setting made beyond the base; no default curve name is assigned
            // here.
            FormulaCurveType = FormulaCurveTypes.Reset;
        }
        public _OvcResetCurve(_OvcResetCurve other)
            : base(other)
        {
        }
        ~_OvcResetCurve()
        {
        }

        public override object Clone()
        {
            return new _OvcResetCurve(this);
        }
    }
}
