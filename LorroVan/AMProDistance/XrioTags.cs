namespace LorroVan.AMProDistance
{
    /// <summary>
    /// XRIO link of the distance test currents: the nominal current of the device, taken twice
    /// and without offset (as the sequencer's impedance shots link their test current).
    /// </summary>
    internal static class XrioTags
    {
        public const string iTestOrigin = "XRIO/RIO/DEVICE/NOMINALVALUES/INOM/Value";
        public const double iTest2FaultRatio = 2.0;
        public const double iTestOffset = 0.0;
    }
}
