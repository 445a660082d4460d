/*
 * Three options valued 0 to 2; Analog alone has no EnumDescription label.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
	public enum ReadInputVolage
	{
		// For General
		[EnumDescription("Actual Voltage", null)]
		Actual,
		[EnumDescription("Binary Input", null)]
		BinaryInput,
		Analog


	}
}
