/*
 * A single member, NoName, valued 0 and so also the default.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum IEC_60255_149
    {
        [EnumDescription("No Name")] NoName
    }
}
