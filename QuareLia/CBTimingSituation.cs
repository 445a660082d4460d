/*
 * Open and close sequences, each labeled with its steps joined by dashes, for values 0 to 5.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CBTimingSituation
    {
        [EnumDescription("Open")]
        Open = 0,
        [EnumDescription("Close")]
        Close = 1,
        [EnumDescription("Open - Close")]
        Open_Close = 2,
        [EnumDescription("Close - Open")]
        Close_Open = 3,
        [EnumDescription("Open - Close - Open")]
        Open_Close_Open = 4,
        [EnumDescription("Open - Close - Open - 2")]
        Open_Close_Open_2 = 5,
        /// <summary>
        /// The unlabeled members continue from 6, so CO1 is 6 and OpenNotClose is 11.
        /// </summary>
        CO1,
        OC1,
        OpenAndCloseCloseOpen,
        OpenAndCloseNotOpen,
        OpenAndCloseOpenClose,
        OpenNotClose
    }
}
