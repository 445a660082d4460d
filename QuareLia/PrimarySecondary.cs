/*
 * A two-value choice: Primary is 0 and Secondary is 1.
 */
namespace QuareLia
{
	public enum PrimarySecondary
	{
		Primary,

		Secondary
	}
}
