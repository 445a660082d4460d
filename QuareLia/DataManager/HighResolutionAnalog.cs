namespace QuareLia.DataManager
{
    /// <summary>
    /// Companion of a fragment's analog output mode. The fragment hands it every new mode (Set)
    /// and then itself (GlobalSet); it keeps the mode in force and the fragment it belongs to.
    /// Nothing else of the program reads it, so it only records what it is given.
    /// </summary>
    public class HighResolutionAnalog
    {
        public AnalogOutputModes Mode { get; private set; }

        public _BaseFrag Frag { get; private set; }

        public void Set(_BaseFrag frag, AnalogOutputModes mode)
        {
            Frag = frag;
            Mode = mode;
        }

        public void GlobalSet(_BaseFrag frag)
        {
            Frag = frag;
        }
    }
}
