namespace QuareLia
{
	/// <summary>
	/// Sensor model choice for the RTD test.
	/// </summary>
	public enum RTDModel
	{
		/// <summary>
		/// PT
		/// </summary>
		PT,

		/// <summary>
		/// NT
		/// </summary>
		NT
	}
}
