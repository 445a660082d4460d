/*
 * AuxContact is 0 and Coil is 1, each labeled with its own name; AuxContact is the default value.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CBTestTimingContact
    {
        [EnumDescription("AuxContact")]
        AuxContact = 0,
        [EnumDescription("Coil")]
        Coil = 1,
    }
}
