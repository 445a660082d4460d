/*
 * Lists the targets a binary output contact can be assigned to, with EnumDescription labels on
 * values 0 to 14. The unlabeled members after them count on from 15. Five alias names share the
 * values of Not_Used and BinOut1 to BinOut4.
 */
using QuareLia.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace QuareLia
{
    public enum BinaryOutputContactTargets
    {
        [EnumDescription("Not Used")]
        Not_Used = 0,
        [EnumDescription("Bin. Out 1")]
        BinOut1 = 1,
        [EnumDescription("Bin. Out 2")]
        BinOut2 = 2,
        [EnumDescription("Bin. Out 3")]
        BinOut3 = 3,
        [EnumDescription("Bin. Out 4")]
        BinOut4 = 4,
        [EnumDescription("Bin. Out")]
        BinOut = 5,
        [EnumDescription("CB aux.")]
        CBAux = 6,
        [EnumDescription("CB aux. L1")]
        CBAuxL1 = 7,
        [EnumDescription("CB aux. L2")]
        CBAuxL2 = 8,
        [EnumDescription("CB aux. L3")]
        CBAuxL3 = 9,
        [EnumDescription("CB aux. Par.")]
        CBAuxPar = 10,
        [EnumDescription("CB aux. Ser.")]
        CBAuxSer = 11,
        [EnumDescription("CB 52a")]
        CB52a = 12,
        [EnumDescription("CB 52b")]
        CB52b = 13,
        [EnumDescription("Ext. Zone Active")]
        ExtZoneActive = 14,
        /// <summary>
        /// Implicit values continue from ExtZoneActive = 14, so NoTriggerListening is 15 and
        /// OperationIndicator is 23.
        /// </summary>
        NoTriggerListening,
        VcPlus,
        VoPlus,
        FirstOutput,
        NinthOutput,
        e01_PlusOut,
        e02_MinusOut,
        TestStart,
        OperationIndicator,
        /// <summary>
        /// Each alias has the same label as the member it equals, so the label stays the same
        /// whichever of the two names Enum.ToString returns for the shared value.
        /// </summary>
        [EnumDescription("Not Used")]
        Null = Not_Used,
        [EnumDescription("Bin. Out 1")]
        Out1 = BinOut1,
        [EnumDescription("Bin. Out 2")]
        Out2 = BinOut2,
        [EnumDescription("Bin. Out 3")]
        Out3 = BinOut3,
        [EnumDescription("Bin. Out 4")]
        Out4 = BinOut4
    }
}
