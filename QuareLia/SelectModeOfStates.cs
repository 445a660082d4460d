/*
 * Six modes valued 0 to 5; an unset value reads Unknown.
 */
namespace QuareLia
{
	public enum SelectModeOfStates
	{
		Unknown,
		SelectedStates,
		UnSelectedStates,
		ByCurrentFrameIndex,
		Normal,
		betweenStates
	}
}
