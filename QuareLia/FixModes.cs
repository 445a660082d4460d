/*
 * None through _3D_Fix take 0 to 3, then _3D_DGPS jumps to an explicit 13.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum FixModes
    {
        [EnumDescription("None")] None,
        [EnumDescription("No-Fix")] No_Fix,
        [EnumDescription("2D-Fix")] _2D_Fix,
        [EnumDescription("3D-Fix")] _3D_Fix,
        [EnumDescription("3D-DGPS")] _3D_DGPS = 13
    }
}
