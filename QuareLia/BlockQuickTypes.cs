/*
 * Whether a new Quick-Packet may be sent, with labels on the explicit values 0 to 2; None,
 * AutoWithQuick and FromTestAsistant follow as 3, 4 and 5 without labels.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum BlockQuickTypes
    {
        [EnumDescription("Sending new Quick-Packet is allowed.")]
        release_MeanseYouCanSendNewQuick = 0,
        [EnumDescription("Sending new Quick-Packet is not allowed.")]
        block_MeanseYouCanNotSendNewQuick = 1,
        [EnumDescription("?????")]
        releaseAuto_MeansInNextEventAutoUpDowmMustBeShoutDown = 2,
        None,
        AutoWithQuick,
        FromTestAsistant
    }
}
