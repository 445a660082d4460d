namespace LorroVan.Medium
{
	/// <summary>
	/// In the Test view the TabsControl has 9 tabs.
	/// </summary>
	public enum TestViewTabs
	{
		/// <summary>
		/// Values 0 to 8 follow tab order in the TabsControl.
		/// </summary>
		Shot,
		Check,
		Search,
		PickUp_DropOff,
		Stability,
		Function,
		Setting,
		Trigger,
		Binary
	}
}
