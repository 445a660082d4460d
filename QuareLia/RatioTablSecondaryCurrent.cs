using QuareLia.ComponentModel;

namespace QuareLia
{
	/// <summary>
	/// مشخصات ورودی جریان ثانویه
	/// </summary>
	public enum RatioTablSecondaryCurrent
	{
		/// <summary>
		/// مشخصات ورودی ولتاژ ثانویه بر اساس ۹ نمونه متفاوت به ازای هر فانکشن
		/// </summary>
		[EnumDescription("Bin 09", null)]
		Bin09,

		/// <summary>
		/// مشخصات ورودی ولتاژ ثانویه به ازای همان نمونه در تب های قبلی
		/// </summary>
		[EnumDescription("Actual", null)]
		Actual,
		Normal,
		e00_Ext
	}
}
