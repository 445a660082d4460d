/*
 * Three test kinds, numbered implicitly: RTD is 0, Megger 1 and Instrument 2.
 */
namespace QuareLia
{
	public enum RTDTestTypes
	{
		RTD,

		Megger,
		Instrument
	}
}
