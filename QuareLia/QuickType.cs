/*
 * Values 0 to 6 are explicit; ResetQuick through FixedSteps continue as 7 to 10.
 */
namespace QuareLia
{
	public enum QuickType
	{
		// For Output Board
		Start = 0,
		StepUp = 1,
		StepDown = 2,
		UpdteValue = 3,
		StepUpAuto = 4,
		StepDownAuto = 5,
		Reset = 6,
		ResetQuick,
		StartEndTogether,
		FixedSpeed,
		FixedSteps
	}
}
