namespace LorroVan.Medium
{
	/// <summary>
	/// The interpretation of the shot test and the movement to be tested are presented
	/// in a table with 6 columns.
	/// </summary>
	public enum MutualShotTableColumns : int
	{
		/// <summary>
		/// Column indexes 0 to 5 follow declaration order; keep in sync with the table.
		/// </summary>
		colTNom,
		colTAct,
		colDev,
		colDev_Sec,
		colTMin,
		colTMax
	}
}
