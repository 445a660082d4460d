using System;

namespace QuareLia.DataManager
{
    /// <summary>
    /// Marks a property that an edit table of the test must not show as a column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class EditTable_NotVisibleAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a test class added in the DorvaVio version of the test set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DorvaVioNewAttribute : Attribute
    {
    }
}
