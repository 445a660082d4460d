using QuareLia.ComponentModel;

namespace QuareLia
{
    /// <summary>
    /// Status of Pulse events for one phase at the moment
    /// </summary>
    public enum CB_MinVoltage_Status
    {
        /// <summary>
        /// start Pulses
        /// </summary>
        Close1 = 0,
        /// <summary>
        /// continue Pulses after timing
        /// </summary>
        Close2 = 1,
        /// <summary>
        /// start Pulses
        /// </summary>
        Open1 = 2,
        /// <summary>
        /// continue Pulses after timing
        /// </summary>
        Open2 = 3,
        Close_Before_Trip,
        Open,
        Close,
        Open_Before_Reclose
    }
    /// <summary>
    /// The display text for QuamevexDevice is "Test Module", so the member name and the label
    /// differ.
    /// </summary>
    public enum CB_MinVoltage_TestSet
    {
        [EnumDescription("AMT 105")]
        AMT105 = 0,
        [EnumDescription("Test Module")]
        QuamevexDevice = 1,
        AtTheEnd,
        OperationAndNonOperationCloseAC_5A,
        CoilVoltage
    }
    /// <summary>
    /// Zero is PulseRamp, so a default value selects the pulse-ramp state type.
    /// </summary>
    public enum CB_MinVoltage_StateType
    {
        [EnumDescription("Pulse Ramp")]
        PulseRamp = 0,
        [EnumDescription("Normal")]
        Normal = 1,
        Ramp,
        Rise_OperationState
    }
    /// <summary>
    /// Chooses whether operation is detected from a contact or from current.
    /// </summary>
    public enum CB_MinVoltage_Trigger
    {
        [EnumDescription("Conntact")]
        Conntact = 0,
        [EnumDescription("Current")]
        Current = 1,
        SinglePhase,
        Contact_Trigger,
        Operation_ByBinaryOutput,
        Yes
    }
    /// <summary>
    /// Zero is ThreePole, so a default value selects three-pole trip logic.
    /// </summary>
    public enum CB_MinVoltage_Triggerlogic
    {
        [EnumDescription("3 pole")]
        ThreePole = 0,
        [EnumDescription("1 pole")]
        SinglePole = 1,
        AND
    }
}
