namespace LorroVan.Medium
{
	/// <summary>
	/// The interpretation of the shot, check, search, pick-up/drop-off and stability results
	/// and the movement to be tested are presented
	/// in a table with 4 columns.
	/// </summary>
	public enum MutualShotCheckSearchPDStabilityTableColumns : int
	{
		/// <summary>
		/// Zero-based column indexes 0 to 3; the order must match the table's column order.
		/// </summary>
		colImage,
		colAssessment,
		colObject,
		colUserComment
	}
}
