/*
 * Ten relay component kinds, numbered from Distance = 0 to VCC = 9.
 */
namespace QuareLia.Rio
{
    #region Enums
    public enum RioTypes
    {
        Distance,
        Power,
        Differential,
        Overcurrent,
        VIStarting,
        Meter,
        Synchronizer,
        Transducer,
        Sequencer,
        VCC,
    }
    #endregion
}
