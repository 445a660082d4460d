/*
 * Declares StateType with AllState as 0 and CurrentState as 1.
 */
namespace LorroVan.AMProSequencer
{
	public enum StateType
	{
		AllState,
		CurrentState
	}
}
