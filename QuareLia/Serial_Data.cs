/*
 * Data-bit counts 5 to 8 stored as indexes 0 to 3, so (int)_8 is 3.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
	public enum Serial_Data
	{
		[EnumDescription("5", null)]
		_5 = 0,

		[EnumDescription("6", null)]
		_6 = 1,

		[EnumDescription("7", null)]
		_7 = 2,

		[EnumDescription("8", null)]
		_8 = 3
	}
}
