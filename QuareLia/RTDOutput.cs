namespace QuareLia
{
	/// <summary>
	/// Chooses whether the RTD output is a voltage or a current.
	/// </summary>
	public enum RTDOutput
	{
		/// <summary>
		/// Voltage
		/// </summary>
		Voltage,

		/// <summary>
		/// Current
		/// </summary>
		Current
	}
}
