/// <summary>
/// کدهایی که موتور تست به عنوان گزارش پایان تست ارسال میکند
/// </summary>
namespace QuareLia
{
	/// <summary>
	/// Codes start at 1, so 0 is never a valid reason. Members marked with the Persian note, such
	/// as 4 to 6 and 9 to 20, are still defined so their numbers stay reserved and are not reused.
	/// </summary>
	public enum Result_Reason
	{
		Result_Reason_EndOfThisRepititionTest = 1,
		Result_Reason_EndOfAllRepetition = 2,
		Result_Reason_EndOfThisRepitionWith100000 = 3,
		Result_Reason_StartOfNextRepition = 4, // کنسل شده
		Result_Reason_StartNextFrame = 5, // کنسل شده
		Result_Reason_Each200msSendReport = 6, // کنسل شده
		Result_Reason_TerminationForBinaryInput = 7,
		Result_Reason_TerminationForSpaceKey = 8,
		Result_Reason_TerminationForOvercurrentVNA = 9, // کنسل شده
		Result_Reason_TerminationForOvercurrentVPA = 10, // کنسل شده
		Result_Reason_TerminationForOvercurrentVNB = 11, // کنسل شده
		Result_Reason_TerminationForOvercurrentVPB = 12, // کنسل شده
		Result_Reason_TerminationForOvercurrentVNA1 = 13, // کنسل شده
		Result_Reason_TerminationForOvercurrentVPA1 = 14, // کنسل شده
		Result_Reason_TerminationForOvercurrentVNA2 = 15, // کنسل شده
		Result_Reason_TerminationForOvercurrentVPA2 = 16, // کنسل شده
		Result_Reason_TerminationForOvercurrentVNA3 = 17, // کنسل شده
		Result_Reason_TerminationForOvercurrentVPA3 = 18, // کنسل شده
		Result_Reason_TerminationForOvercurrentVNB3 = 19, // کنسل شده
		Result_Reason_TerminationForOvercurrentVPB3 = 20, // کنسل شده
		/// <summary>
		/// Codes 22 to 29 come in ON/OFF pairs per binary input: input n ON is 20 + 2n, OFF is 21 +
		/// 2n, so input 3 ON is 26.
		/// </summary>
		Result_Reason_AnyChange= 21,
		Result_Reason_Binary1ON = 22,
		Result_Reason_Binary1OFF = 23,
		Result_Reason_Binary2ON = 24,
		Result_Reason_Binary2OFF = 25,
		Result_Reason_Binary3ON = 26,
		Result_Reason_Binary3OFF = 27,
		Result_Reason_Binary4ON = 28,
		Result_Reason_Binary4OFF = 29,
		Result_Reason_StopTest = 30,
		Binary9_Of,
		Binary_Close_Not_Opened_In_PDMode,
		Binary_OV_And_InternalFault,
		Binary_OV_Of,
		Binray_Close_Not_Opened,
		ExteranlFault,
		Frequency_Activation_Of,
		MaxCurrentInTestWire_Of_Or_DeviceOverLoad,
		MaximumCurrent_Of,
		MaximumTemperature_Of,
		OpenCikt,
		StopByUSer
	}
}
