namespace QuareLia
{
	/// <summary>
	/// لیست دستور العمل هایی که باید به دستگاه ارسال شوند
	/// </summary>
	public enum SendAndRecievePacketTypes
	{
		/// <summary>
		/// The values are fixed wire codes shared with the device and must not be renumbered. Gaps
		/// such as 6, 7 and 9 to 11 are unassigned.
		/// </summary>
		None = 0,

		Start = 1,

		DC = 2,

		DCReset = 3,

		Sync = 4,

		SPITest = 5,

		HardwareConfig = 8,

		Alive = 12,

		TestLan = 13,

		FrameInfo = 16,

		Stop = 64,

		Version = 120,

		CheckRAM = 122,

		FillRam_CPU = 123,
		FillRam_MP = 124,
		FillRam_FP = 125,

		FlashInBootLoaderMode_CPU = 167,
		FlashInBootLoaderMode_MP = 168,
		FlashInBootLoaderMode_FP = 169,

		ReadIpConfig = 183,
		WriteIpConfig = 199,

		// پرچم ها
		ClearError = 2048,
		ClearCounterErrorOvercurrent = 3072,
		ResetHardware = 4096,
		KeyTrigger = 8192,

		// تنظیمات اختصاصی بوردها
		UploadCalibration = 16384,
		DownloadCalibration = 32768,
		/// <summary>
		/// 32769 and 65537 are one above the powers of two 32768 and 65536, so they are not
		/// single-bit flags.
		/// </summary>
		EraseCalibration = 32769,
		DCGetActualValue = 65537,
		ADDebug = 65539, //استفاده تکاملی

		StartFlash = 123456123,  // فقط در خود دستگاه استفاده می شوند
		Insulation_Loss,
		Old_Active_Reaction,
		Readout_Status,
		Start_Active_Reaction
	}
}
