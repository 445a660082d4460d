namespace LorroVan.Master
{
    /// <summary>
    /// How a frame ends, compared with FrameInfo.StateTerminationType (the number of the frame's
    /// Trigger.StateTerminationTypes). MasterController.CalculateTimeArrayAndStartTimeForCurrentState
    /// asks two things with these names: whether a frame has no time-out, so its length is not known
    /// beforehand (Time, Trigger, Binary, Time_And_ConstantTime: shown as 0.1 s), and, for the last
    /// frame of a running test, whether it has no time-out (Contacts01/10/11, ConstantTime: rounded up
    /// to the next 10 s). The sequencer's own copy of this calculation asks Trigger.IncludeTimeOut for
    /// both, so the groups are the terminations without a time-out: space key, binary input, or both.
    /// Time names a frame whose time is fixed by the device; no trigger setting makes one.
    /// </summary>
    public static class StateTerminationType
    {
        public const int Time = -1;
        public const int Trigger = (int)QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress;
        public const int Binary = (int)QuareLia.DataManager.Trigger.StateTerminationTypes.BinaryInput;
        public const int Time_And_ConstantTime = (int)QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress_and_BinaryInput;
        public const int ConstantTime = (int)QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress_and_BinaryInput;
        public const int Contacts01 = (int)QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress;
        public const int Contacts10 = (int)QuareLia.DataManager.Trigger.StateTerminationTypes.BinaryInput;
        public const int Contacts11 = (int)QuareLia.DataManager.Trigger.StateTerminationTypes.SpaceKeyPress_and_BinaryInput;
    }
}
