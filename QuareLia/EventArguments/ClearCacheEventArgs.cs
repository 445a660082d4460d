/*
 * Event data made of five settable flags, each false until set, one per cached area: config files,
 * room auto-saves, display settings, temp folder and room templates.
 */
namespace QuareLia.EventArguments
{
    using System;

    public class ClearCacheEventArgs : EventArgs
    {
        #region Constructor

        public ClearCacheEventArgs()
        {
        }

        #endregion
        #region Public Properties

        public bool ConfigFiles { get; set; }
        public bool RoomAutoSave { get; set; }
        public bool DisplaySettings { get; set; }
        public bool TempFolder { get; set; }
        public bool RoomTemplates { get; set; }

        #endregion
    }
}
