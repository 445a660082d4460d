namespace LorroVan.Medium
{
	/// <summary>
	/// The interpretation of the check and search results
	/// and the movement to be tested are presented
	/// in a table with 6 columns.
	/// </summary>
	public enum MutualCheckSearchTableColumns : int
	{
		/// <summary>
		/// Each member is a zero-based column index, so reordering shifts every table column.
		/// </summary>
		colImage,
		colAssessment,
		colAngle,
		colLength,
		colReach,
		colIgnore
	}
}
