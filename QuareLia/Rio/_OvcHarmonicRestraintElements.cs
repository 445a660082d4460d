/*
 * Defines a container block for harmonic restraint elements with a fixed tag, name, description
 * and block type; it adds no children of its own, and Clone builds a new instance through the copy
 * constructor.
 */
using QuareLia.Rio.ObjectModel;
using System;

namespace QuareLia.Rio
{
    public class _OvcHarmonicRestraintElements : RioBlock, ICloneable, IDisposable
    {
        public _OvcHarmonicRestraintElements(bool forReport)
            : base(forReport, "HARMONICRESTRAINTELEMENTS", "Harmonic Restraint Element", "Harmonic restraint elements (stages)", RIOBlockTypes.OVERCURRENT_HARMONICRESTRAINTELEMENTS, XRioVersions.Universal)
        {

        }
        public _OvcHarmonicRestraintElements(_OvcHarmonicRestraintElements other)
            : base(other)
        {

        }
        ~_OvcHarmonicRestraintElements()
        {

        }
        public override object Clone()
        {
            return new _OvcHarmonicRestraintElements(this);
        }
    }
}
