namespace QuareLia
{
    /// <summary>
    /// How the actual state of a binary input is shown. None shows nothing.
    /// </summary>
    public enum BinaryInputActualType
    {
        None,
        Time_Arrived_Left_Bottom,
        AC,
        Binary,
        Contact_5,
        CurrentWithOnePointer,
        CurrentWithTwoPointer,
        Disapearing_Edge,
        Frequency,
        Level,
        Logic_1,
        NoLimit,
        Normal,
        Normal_Closed_Type,
        OpenClose,
        Round,
        Time,
        TwoSide,
        e01_Analog,
        e02_Contact
    }
}
