/*
 * Change size mode: Automatic is 0 and the default, Manual is 1.
 */
namespace QuareLia;
public enum TypeOfChangeSizes
    {
        Automatic = 0,
        Manual = 1
    }
