using QuareLia;

namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest
{
    /// <summary>
    /// Analog signal numbers of the fifth and sixth current curves of the signal view (In and Id),
    /// as CalculatePointByTimeAnySignal numbers its signals.
    /// </summary>
    public enum SignalPPLVariables
    {
        In = AnalogSignals.Ib2,
        Id = AnalogSignals.Ib3
    }
}
