namespace QuareLia
{
    /// <summary>
    /// How the actual state of a binary input is shown: None shows nothing; 1 (open/close) and 2
    /// (level) are the hardware configuration screen's positions. A file's old "ShowActualBinary"
    /// flag loads as 1. OpenClose is another caller's name for 1.
    /// </summary>
    public enum BinaryInputActualType
    {
        None = 0,
        Time_Arrived_Left_Bottom = 1,
        Level = 2,
        AC,
        Binary,
        Contact_5,
        CurrentWithOnePointer,
        CurrentWithTwoPointer,
        Disapearing_Edge,
        Frequency,
        Logic_1,
        NoLimit,
        Normal,
        Normal_Closed_Type,
        Round,
        Time,
        TwoSide,
        e01_Analog,
        e02_Contact,

        OpenClose = Time_Arrived_Left_Bottom
    }
}
