/*
 * Three input options valued 0 to 2; only the first two carry an EnumDescription label.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
	/// <summary>
	/// Primary Volatge Input
	/// </summary>
	public enum RatioTablePrimaryVoltage
	{
		[EnumDescription("Wet Max 4.5 (V)", null)]
		Wet4_5v,

		[EnumDescription("Analog Input 10", null)]
		Bin10,
		e01_Ext
	}
}
