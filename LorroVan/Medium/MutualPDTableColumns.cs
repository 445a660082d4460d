namespace LorroVan.Medium
{
	/// <summary>
	/// The interpretation of the pick-up and drop-off results
	/// and the movement to be tested are presented
	/// in a table with 6 columns.
	/// </summary>
	public enum MutualPDTableColumns : int
	{
		/// <summary>
		/// Members map to column indexes 0 to 5; inserting one moves all later columns.
		/// </summary>
		colPickUpAct,
		colDropOffAct,
		colErrorPickUpAct,
		colErrorDropOffAct,
		colRatioPickUpDropOff,
		colResetRatio
	}
}
