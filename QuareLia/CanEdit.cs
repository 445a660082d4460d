using QuareLia.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace QuareLia
{
    /// <summary>
    /// True is 0 and False is 1, so default(CanEdit) is True, the reverse of bool.
    /// </summary>
    public enum CanEdit
    {
        True = 0,
        False = 1
    }
}
