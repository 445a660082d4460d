using QuareLia.ComponentModel;
namespace QuareLia
{
	/// <summary>
	/// Values are implicit and sequential, so new kinds should be added at the end to keep stored
	/// numbers valid. Synchronizer is the only member without a summary, and UO_Voltage is labelled
	/// "UV Voltage" here but "U/O Voltage Test" in SequencerTestTypes.
	/// </summary>
	public enum ReportAndSettingTypes
	{
		/// <summary>
		/// Test Object
		/// </summary>
		[EnumDescription("Test Object", null)]
		TestObject,

		/// <summary>
		/// Hardware Config
		/// </summary>
		[EnumDescription("Hardware Config", null)]
		HardwareConfig,

		/// <summary>
		/// Pause
		/// </summary>
		[EnumDescription("Pause", null)]
		Pause,

		/// <summary>
		/// Distance
		/// </summary>
		[EnumDescription("Distance", null)]
		Distance,

		/// <summary>
		/// Differential
		/// </summary>
		[EnumDescription("Differential", null)]
		DifferentialNormal,

		/// <summary>
		/// Differential (Harmonics)
		/// </summary>
		[EnumDescription("Differential (Harmonics)", null)]
		DifferentialHarmonic,

		/// <summary>
		/// Overcurrent
		/// </summary>
		[EnumDescription("Overcurrent", null)]
		Overcurrent,

		/// <summary>
		/// Sequencer
		/// </summary>
		[EnumDescription("Sequencer", null)]
		Sequencer,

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
		/// Overcurrent Quick Test
		/// </summary>
		[EnumDescription("Overcurrent Quick Test", null)]
		OC_Quick,

		/// <summary>
		/// UV Voltage
		/// </summary>
		[EnumDescription("UV Voltage", null)]
		UO_Voltage,

		/// <summary>
		/// Transducer Test
		/// </summary>
		[EnumDescription("Transducer", null)]
		Transducer,

		/// <summary>
		/// The description alone supplies this member's display label.
		/// </summary>
		[EnumDescription("Synchronizer", null)]
		Synchronizer,

		/// <summary>
		/// VI Starting
		/// </summary>
		[EnumDescription("VI Starting", null)]
		VIStarting,

		/// <summary>
		/// Meter
		/// </summary>
		[EnumDescription("Meter", null)]
		Meter
	}
}
