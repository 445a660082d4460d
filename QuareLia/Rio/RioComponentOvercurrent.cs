/*
 * Choices for an overcurrent component: supervised current, direction mode, polarizing voltage, CT
 * grounding, VT connection, standard IEC curves and reset characteristic.
 */
using QuareLia.ComponentModel;
using System;

namespace QuareLia.Rio
{
    #region Enums

    public enum OvercurrentElementSupervisedCurrentTypes
    {
        /// <summary>
        /// IL is 0, so phase current is the default; the sequence currents follow as I1 = 2, I2 = 3
        /// and I0 = 4.
        /// </summary>
        [EnumDescription(@"Phase")]
        IL,
        [EnumDescription(@"Residual")]
        IN,
        [EnumDescription(@"Positive sequence")]
        I1,
        [EnumDescription(@"Negative sequence")]
        I2,
        [EnumDescription(@"Zero sequence")]
        I0

    }
    [Serializable]
    public enum OvercurrentElementDirrectionalModes
    {
        /// <summary>
        /// NONDIRECTIONAL is 0, the default mode.
        /// </summary>
        [EnumDescription(@"Non-Directional")]
        NONDIRECTIONAL,
        [EnumDescription(@"Forward")]
        FORWARD,
        [EnumDescription(@"Reverse")]
        REVERSE,
    }
    [Serializable]
    public enum OvercurrentPlorizingVoltageReferences
    {
        /// <summary>
        /// None of these four members carries an EnumDescription.
        /// </summary>
        V0,
        V2,
        VLL,
        VLN
    }
    [Serializable]
    public enum OvercurrentCTGroundings
    {
        [EnumDescription(@"To protected object")]
        TOPROTECTEDOBJECT,
        [EnumDescription(@"From protected object")]
        FROMPROTECTEDOBJECT
    }
    [Serializable]
    public enum OvercurrentVTConnection
    {
        [EnumDescription(@"At protected object")]
        ATPROTECTEDOBJECT,
        [EnumDescription(@"Not at protected object")]
        NOTATPROTECTEDOBJECT
    }
    public enum OvercurrentStandardCurveTypes
    {
        /// <summary>
        /// Definite time is 0, and the four inverse curves follow in order as 1 to 4.
        /// </summary>
        [EnumDescription(@"IEC Definite Time")]
        IECDEFINITETIME,
        [EnumDescription(@"IEC Normal Inverse")]
        IECNORMALINVERSE,
        [EnumDescription(@"IEC Very Inverse")]
        IECVERYINVERSE,
        [EnumDescription(@"IEC Extremly Inverse")]
        IECEXTREMLYINVERSE,
        [EnumDescription(@"IEC Long Time Inverse")]
        IECLONGTIMEINVERSE
    }
    public enum OvercurrentResetCaracteristicTypes
    {
        /// <summary>
        /// RCTNONE is 0, so an unset value reads as no reset characteristic; the order matches
        /// ResetTypes, so the values 0 to 2 line up.
        /// </summary>
        [EnumDescription(@"None")]
        RCTNONE,
        [EnumDescription(@"Definite Time")]
        RCTDEFINITETIME,
        [EnumDescription(@"Inverse Time")]
        RCTINVERSETIME
    }
    #endregion
}
