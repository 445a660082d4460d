/*
 * Declares thirty-four members, IndexChange 0 through CommentChange 33, with no explicit values.
 * Each value comes from position alone, so inserting a member anywhere but the end renumbers every
 * member after it. For example, TestStart is 14 only while fourteen members precede it.
 */
namespace LorroVan.AMProSequencer
{
    public enum SequencerChangeTypes
    {
        IndexChange,
        AddState,
        InsertState,
        RemoveState,
        HardwareConfig,
        TestEnd,
        ClearTestResult,
        MagneticCursor,
        Rio,
        NeedShowDetailViewTriggerSettings,
        StateTriggerSettingChanged,
        BinOutSettingChanged,
        HeaderChanged,
        FragChanged,
        TestStart,
        OnlineTestResult,
        RelativeAbsolutePrimarySecondary,
        TimeCycle,
        StateTypeChanged,
        ComtradeLoad,
        AnalogOutputMode,
        FrameDefaultValues,
        ShowMessageInStatusBar,
        DeleteMessageInStatusBar,
        SampleRate,
        DetailView_Transient_Channel_Scale,
        TableView_Transient_Channel_Scale,
        ShotOf,
        DetailView_Transient_Digital,
        Paste,
        Stop,
        InsertOverUnderVoltageOvercurrent,
        StartCondition,
        CommentChange
    }
}
