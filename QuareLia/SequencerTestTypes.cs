using QuareLia.ComponentModel;

namespace QuareLia
{
	/// <summary>
	/// Values are implicit; members shared with ReportAndSettingTypes have different numbers here,
	/// so convert by name, never by number.
	/// </summary>
	public enum SequencerTestTypes
	{
		[EnumDescription("Sequencer", null)]
		Normal,

		[EnumDescription("Quick", null)]
		Quick,

		/// <summary>
		/// Current Transformer
		/// </summary>
		[EnumDescription("Current Transformer", null)]
		CT,

		/// <summary>
		/// Circuit Breaker
		/// </summary>
		[EnumDescription("Circuit Breaker", null)]
		CB,

		/// <summary>
		/// Capacitor Voltage Transformer
		/// </summary>
		[EnumDescription("Capacitor Voltage Transformer", null)]
		CVT,

		/// <summary>
		/// Transformer
		/// </summary>
		[EnumDescription("Transformer", null)]
		TRANS,

		/// <summary>
		/// Resistance
		/// </summary>
		[EnumDescription("Resistance", null)]
		RESISTANCE,

		/// <summary>
		/// RTD
		/// </summary>
		[EnumDescription("RTD", null)]
		RTD,

		/// <summary>
		/// Test Template
		/// </summary>
		[EnumDescription("Test Template", null)]
		TEMPLATE,

		/// <summary>
		/// Function Test
		/// </summary>
		[EnumDescription("Function Test", null)]
		FUNCTION,

		/// <summary>
		/// Over Voltage
		/// </summary>
		[EnumDescription("Over Voltage", null)]
		O_Voltage,

		/// <summary>
		/// Overcurrent Quick Test
		/// </summary>
		[EnumDescription("Overcurrent Quick Test", null)]
		OC_Quick,

		/// <summary>
		/// U/O Voltage
		/// </summary>
		[EnumDescription("U/O Voltage Test", null)]
		UO_Voltage,
		Transformer_TTR_Index_Only,
		Distance,
		ExplorerDoc,
		RtntestNew,
		Unknown,
		Accuracy,
		Analyze,
		BushingPower,
		CTExcitation,
		CVTExitation,
		ContactCheck,
		DropOff,
		HarmonicTest,
		IndividualElementOfThermal3Phase,
		Meter,
		OneWate1Phase,
		Overcurrent,
		Overvoltage,
		Pickup,
		PickupAndDropOff,
		PowerDirectional,
		Protection,
		Reclosing,
		Relay,
		TapChanger,
		Test_Wizard,
		Thermal3Phase,
		TimeAssessmentTest
	}
}
