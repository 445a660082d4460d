using QuareLia.ComponentModel;

namespace QuareLia
{
	/// <summary>
	/// The summary tags name the device mode each test kind maps to.
	/// </summary>
	public enum ResistanceTestTypes
	{
		/// <summary>
		/// M1
		/// </summary>
		[EnumDescription("Resistance Test", null)]
		Resistance,

		/// <summary>
		/// M3
		/// </summary>
		[EnumDescription("Megger", null)]
		Megger,
		Continuity_Check,
		Home
	}
}
