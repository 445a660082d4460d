using QuareLia.ComponentModel;


namespace QuareLia
{
	/// <summary>
	/// مشخصات انواع روش تست های رله ها
	/// </summary>
	public enum RelayTestTypes
	{
		/// <summary>
		/// IEC 60255 - 151 
		/// </summary>
		[EnumDescription("IEC 60255-151", null)]
		IEC_60255_151,

		/// <summary>
		/// IEC 60255-149 
		/// </summary>
		[EnumDescription("IEC 60255-149", null)]
		IEC_60255_149,

		/// <summary>
		/// IEC 60255 - 127 
		/// </summary>
		[EnumDescription("IEC 60255-127", null)]
		IEC_60255_127,
		Elvotec,
		Miscellaneous
	}
}
