namespace PelsaTro.SRC.Fragments.InstrumentTest.CBTest
{
    /// <summary>
    /// Base units of the quantities the CB forms scale with unit prefixes; the unit helpers switch
    /// on these to know how many prefixes the quantity's unit spinner holds.
    /// </summary>
    public static class PhysicalQuntity
    {
        public const string s = "s";
        public const string V = "V";
        public const string Hz = "Hz";
        public const string A = "A";
        public const string Ω = "Ω";
    }

    /// <summary>
    /// Texts the CB result fields show.
    /// </summary>
    public static class AppConst
    {
        /// <summary>Shown in a result field while no result is ready.</summary>
        public const string Not_Tested = "Not Tested";
    }
}
