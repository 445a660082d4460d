namespace QuareLia
{
	/// <summary>
	/// The summary tags name the device mode each ramp kind maps to.
	/// </summary>
	public enum RampTypes
	{
		/// <summary>
		/// M3
		/// </summary>
		StepValue,

		/// <summary>
		/// M2
		/// </summary>
		RateValue,
	}
}
