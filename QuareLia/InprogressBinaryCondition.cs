/*
 * No and Yes are described as normal states 0 and 1; Low, value 2, has no description.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum InprogressBinaryCondition
    {
        [EnumDescription("Normal State: 0")] No,
        [EnumDescription("Normal State: 1")] Yes,
        Low
    }
}
