/*
 * Option enumerations for a serial link: data type, line ending, parity, split mode and stop bits.
 * Each member carries a ComponentModel.EnumDescription string, and the values are positional from
 * zero.
 */
using System;

using System.Collections.Concurrent;
using System.Threading;

namespace QuareLia
{
    public enum Serial_DataType
    {
        [ComponentModel.EnumDescription("String")]
        String,
        [ComponentModel.EnumDescription("Binary")]
        Binary
    }

    /// <summary>
    /// The descriptions are verbatim literals, so @"\r\n" is four characters (backslash, r,
    /// backslash, n) rather than control characters. The description on None is a single space.
    /// </summary>
    public enum Serial_EndBy
    {
        [ComponentModel.EnumDescription(@" ")]
        None,
        [ComponentModel.EnumDescription(@"\r")]
        CarriageReturn,
        [ComponentModel.EnumDescription(@"\n")]
        LineFeed,
        [ComponentModel.EnumDescription(@"\r\n")]
        EndOfLine
    }

    public enum Serial_Parity
    {
        [ComponentModel.EnumDescription("None")]
        None,
        [ComponentModel.EnumDescription("Even")]
        Even,
        [ComponentModel.EnumDescription("Odd")]
        Odd,
        [ComponentModel.EnumDescription("Mark")]
        Mark,
        [ComponentModel.EnumDescription("Space")]
        Space
    }

    public enum Serial_SplitBy
    {
        [ComponentModel.EnumDescription("Space")]
        Space,
        [ComponentModel.EnumDescription("New Line")]
        NewLine
    }

    /// <summary>
    /// Values are positional, so _2 is 3, not 2.
    /// </summary>
    public enum Serial_Stop
    {
        [ComponentModel.EnumDescription("None")]
        None,
        [ComponentModel.EnumDescription("1")]
        _1,
        [ComponentModel.EnumDescription("1.5")]
        _1_5,
        [ComponentModel.EnumDescription("2")]
        _2
    }
}
