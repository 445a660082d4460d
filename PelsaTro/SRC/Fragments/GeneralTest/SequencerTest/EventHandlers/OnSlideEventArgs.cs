/*
 * Immutable carriers for a bottom sheet's slide offset and its new state code, set once in the
 * constructor and read through getters.
 */
namespace PelsaTro.SRC.Fragments.GeneralTest.SequencerTest.EventHandlers
{
    public class OnSlideEventArgs
    {
        public OnSlideEventArgs(float slideOffset)
        {
            SlideOffset = slideOffset;
        }

        public float SlideOffset { get; }
    }
    public class OnStateChangeEventArgs
    {
        public OnStateChangeEventArgs(int newState)
        {
            NewState = newState;
        }
        public int NewState { get; }
    }

}
