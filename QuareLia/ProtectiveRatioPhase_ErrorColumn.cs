/*
 * A two-value selector: Ratio is 0 and Phase is 1.
 */
namespace QuareLia
{
	public enum ProtectiveRatioPhase_ErrorColumn
	{
		Ratio,


		Phase
	}
}
