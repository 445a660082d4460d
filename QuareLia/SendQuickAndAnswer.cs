namespace QuareLia
{
	/// <summary>
	/// Chooses when report data is filled for a quick command: before sending, or after sending but
	/// before the answer arrives.
	/// </summary>
	public enum SendQuickAndAnswer
	{
		/// <summary>
		/// None
		/// </summary>
		none,

		/// <summary>
		/// پر کردن اطلاعات گزارش قبل از ارسال دستور
		/// </summary>
		BeforeSend,

		/// <summary>
		/// پر کردن اطلاعات گزارش بلافاصله پس از ارسال دستور و قبل از دریافت جوابیه
		/// </summary>
		AfterSendBeforeAnswer
	}
}
