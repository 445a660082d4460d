/*
 * Fourteen serial baud rates stored as indexes 0 to 13, so casting _9600 to int gives 5, not 9600;
 * the rate itself is only in the label text.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
	public enum Serial_BaudRate
	{
		/// <summary>
		/// The rates rise with the index, so comparing two members orders them by speed.
		/// </summary>
		[EnumDescription("300",null)]
		_300 = 0,

		[EnumDescription("600",null)]
		_600 = 1,

		[EnumDescription("1200",null)]
		_1200 = 2,

		[EnumDescription("2400",null)]
		_2400 = 3,

		[EnumDescription("4800",null)]
		_4800 = 4,

		[EnumDescription("9600",null)]
		_9600 = 5,

		[EnumDescription("14400",null)]
		_14400 = 6,

		[EnumDescription("19200",null)]
		_19200 = 7,

		[EnumDescription("38400",null)]
		_38400 = 8,

		[EnumDescription("57600",null)]
		_57600 = 9,

		[EnumDescription("115200",null)]
		_115200 = 10,

		[EnumDescription("128000",null)]
		_128000 = 11,

		[EnumDescription("256000",null)]
		_256000 = 12,

		[EnumDescription("500000",null)]
		_500000 = 13
	}
}
