/*
 * Six input options valued 0 to 5; e02_Analog5V (4) and Direct (5) carry no EnumDescription label.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
	public enum RatioTableSecondaryVoltage
	{
		[EnumDescription("Wet Max 188 (V)", null)]
		Wet188v,

		[EnumDescription("Wet Max 30 (V)", null)]
		Wet30v,

		[EnumDescription("Wet Max 4.5 (V)", null)]
		Wet4_5v,

		[EnumDescription("Actual", null)]
		Actual,
		e02_Analog5V,
		Direct
	}
}
