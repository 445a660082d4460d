namespace QuareLia
{
    /// <summary>
    /// Kind of contact a binary input watches, sent to the test set as its value. Dry is the
    /// default and needs no threshold; Wet (up to 188 V), Wet28v (up to 30 V) and Wet2v (up to
    /// 4.5 V) are the hardware configuration screen's positions 1 to 3. The names at the end are
    /// other callers' names for a dry contact.
    /// </summary>
    public enum BinaryInputContactTypes
    {
        Dry = 0,
        Wet = 1,
        Wet28v = 2,
        Wet2v = 3,
        AC_High,
        AC_Low,
        Ac188,
        Ac30,
        Ac45,
        BinaryDiff,
        BinaryLevel,
        BinarySignalEnded,
        BreakerContact,
        Contact,
        Contact_300v,
        Contact_30v,
        Contact_5v,
        Contact_none,
        CurrentWithOnePointer,
        DC24,
        DC_Demodulator,
        DryContact,
        DryIsClosed,
        Edge,
        Frequency,
        N,
        NDC,
        NDC2,
        NO_NormallyOpened,
        Normal,
        Normal_Closed,
        NormallyOpen,
        OpenContact,
        PDC,
        PotentialFree,
        Type4,
        Type5,
        Voltage_15_30V,
        Voltage_75_225V,
        Voltage_High,
        Voltage_Low,
        e13_188AC,
        e15_30AC,
        e17_Analog05V,
        e19_2mArh,

        NO = Dry,
        NONC = Dry
    }
}
