namespace QuareLia
{
    /// <summary>
    /// Manual (0) and Automatic (1) are explicit, and e01_ClampOnMeter follows as 2.
    /// </summary>
    public enum CTMeaurmentType
    {
        Manual = 0,
        Automatic = 1,
        e01_ClampOnMeter
    }
}
