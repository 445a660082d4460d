/*
 * Chooses between two calibration modes, CTPT with value 0 and DateTime with value 1.
 */
using System;

namespace QuareLia.GARMETRA
{
    public enum CalibrationModes
    {
        CTPT,
        DateTime,
    }
}
