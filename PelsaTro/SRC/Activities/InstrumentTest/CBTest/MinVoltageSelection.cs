namespace PelsaTro.SRC.Activities.InstrumentTest.CBTest
{
    /// <summary>
    /// Values of CB_MinimumVoltage.SelectIndexCheckbox, as the minimum-voltage page sets them from
    /// its check boxes (4 means none is checked).
    /// </summary>
    public enum MinVoltageSelection
    {
        /// <summary>DC-ground or corresponding voltage checked.</summary>
        DCG_VA = 5,
        /// <summary>Short circuit checked.</summary>
        SC_VA = 6,
        /// <summary>DC-ground or corresponding voltage checked, and short circuit.</summary>
        DCG_VA_SC_VA = 7
    }
}
