/*
 * Declares DetailViewTabs with five members, AnalogOut 0 through Repetition 4.
 */
namespace LorroVan.AMProSequencer
{
    public enum DetailViewTabs
    {
        AnalogOut,
        BinaryOut,
        Trigger,
        StartCondition,
        Repetition
    }
}
