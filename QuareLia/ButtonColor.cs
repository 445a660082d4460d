/*
 * Maps button colors to inline CSS style strings held in EnumDescription, so a member's
 * description is a complete style value. None has an empty style, and Varmint and Orange, at 6 and
 * 7, have no description.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
    public enum ButtonColor
    {
        [EnumDescription("")]
        None = 0,
        /// <summary>
        /// Each style is two string literals joined with +, which the compiler folds into one
        /// constant as attribute arguments require. The five styles differ only in background color
        /// and text color.
        /// </summary>
        [EnumDescription("background-color: #4CAF50; border: none; color: white; padding: 0px 5px; " +
                               "text-align: center; text-decoration: none; display: inline-block; font-size: 11px; margin: 2px; cursor: pointer;")]
        Grren = 1,
        [EnumDescription("background-color: #008CBA; border: none; color: white; padding: 0px 5px; " +
                                "text-align: center; text-decoration: none; display: inline-block; font-size: 11px; margin: 2px; cursor: pointer;")]
        Blue = 2,
        [EnumDescription("background-color: #f44336; border: none; color: white; padding: 0px 5px; " +
                               "text-align: center; text-decoration: none; display: inline-block; font-size: 11px; margin: 2px; cursor: pointer;")]
        Red = 3,
        [EnumDescription("background-color: #e7e7e7; border: none; color: black; padding: 0px 5px; " +
                               "text-align: center; text-decoration: none; display: inline-block; font-size: 11px; margin: 2px; cursor: pointer;")]
        Gray = 4,
        [EnumDescription("background-color: #555555; border: none; color: white; padding: 0px 5px; " +
                                "text-align: center; text-decoration: none; display: inline-block; font-size: 11px; margin: 2px; cursor: pointer;")]
        Black = 5,
        Varmint,
        Orange
    }
}
