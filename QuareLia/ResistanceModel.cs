/*
 * Three models valued 0 to 2, each carrying a short display label.
 */
using QuareLia.ComponentModel;

namespace QuareLia
{
	public enum ResistanceModel
	{
		[EnumDescription("1ph", null)]
		OnePhase,

		[EnumDescription("3ph without Null", null)]
		ThreePhaseWithoutNull,

		[EnumDescription("3ph Delta", null)]
		ThreePhaseDelta
	}
}
