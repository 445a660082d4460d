/*
 * Pairs one binary output marked (C) with one marked (O). The six pair members at 0 to 5 cover
 * every pair of bins 1 to 4, each with the lower number as (C), and Series is 6.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum CBBinaryoutputMode
    {
        [EnumDescription("(C) bin 1 ,(O) bin 2")]
        bin1_bin2 = 0,
        [EnumDescription("(C) bin 1 ,(O) bin 3")]
        bin1_bin3 = 1,
        [EnumDescription("(C) bin 1 ,(O) bin 4")]
        bin1_bin4 = 2,
        [EnumDescription("(C) bin 2 ,(O) bin 3")]
        bin2_bin3 = 3,
        [EnumDescription("(C) bin 2 ,(O) bin 4")]
        bin2_bin4 = 4,
        [EnumDescription("(C) bin 3 ,(O) bin 4")]
        bin3_bin4 = 5,
        [EnumDescription("Series")]
        Series = 6,
    }
}
