using QuareLia.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace QuareLia
{
    /// <summary>
    /// Formula choices whose labels show the expression over operands X and Y, so DevidePercent is
    /// shown as X/Y*100%; none (0) has an empty label.
    /// </summary>
    public enum CalculatedFormula
    {
        [EnumDescription("")]
        none = 0,
        [EnumDescription("X-Y")]
        Minus = 1,

        [EnumDescription("X/Y")]
        Devide = 2,

        [EnumDescription("X/Y*100%")]
        DevidePercent = 3,

        [EnumDescription("(X-Y)/2")]
        MinusDevide2 = 4,

        [EnumDescription("X*Y")]
        Multiplier = 5,

        [EnumDescription("3*X*Y")]
        Multiplier3 = 6,

        [EnumDescription("(X+Y)/2")]
        Plus = 7,
        /// <summary>
        /// Ratio and X_Plus_Y_Divide_2 follow Plus as 8 and 9, without labels.
        /// </summary>
        Ratio,
        X_Plus_Y_Divide_2

    }
}
