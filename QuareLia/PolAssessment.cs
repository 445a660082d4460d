/*
 * Assessment states with display labels; Passed is labelled "Ok", and the default value 0 is
 * Not_Tested.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum PolAssessment
    {
        [EnumDescription("Not Tested")] Not_Tested,
        [EnumDescription("Ok")] Passed,
        [EnumDescription("Failed")] Failed,
        [EnumDescription("Manual Pass")] ManualPass
    }
}
