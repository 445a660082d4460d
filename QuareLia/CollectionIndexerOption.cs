namespace QuareLia
{
    /// <summary>
    /// AllItems (0) and OnlyEnabledItems (1) are explicit, and Test_GroupIndex follows as 2.
    /// </summary>
    public enum CollectionIndexerOption
    {
        AllItems = 0,
        OnlyEnabledItems = 1,
        Test_GroupIndex
    }
}
