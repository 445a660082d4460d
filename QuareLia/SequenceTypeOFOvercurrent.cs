/*
 * Two values: Current is 0 and Factor is 1.
 */
namespace QuareLia
{
	public enum SequenceTypeOFOvercurrent
	{
		Current,
		Factor
	}
}
