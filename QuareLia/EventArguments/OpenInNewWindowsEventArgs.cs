/*
 * Event data naming a controller room type and a sequencer test type; both are set after
 * construction and start at each enum's default.
 */
namespace QuareLia.EventArguments
{
    using System;
    public class OpenInNewWindowsEventArgs : EventArgs
    {
        #region Constructor

        public OpenInNewWindowsEventArgs() 
        { 
        }

        #endregion

        public ControllerRoomTypes RoomType { get; set; }
        public SequencerTestTypes TestType { get; set; }
    }
}
