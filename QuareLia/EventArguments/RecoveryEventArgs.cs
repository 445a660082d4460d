/*
 * Event data wrapping one auto-save entry, a directory paired with its room auto-save metadata,
 * passed whole through the constructor and replaceable afterwards.
 */
using QuareLia.DataManager;
using QuareLia.Extra;
using System;
using System.Collections.Generic;

namespace QuareLia.EventArguments
{
    public class RecoveryEventArgs : EventArgs
    {
        public RecoveryEventArgs(KeyValuePair<System.IO.DirectoryInfo, RoomAutoSaveMetaData> item)
        {
            Item = item;
        }
        public KeyValuePair<System.IO.DirectoryInfo, RoomAutoSaveMetaData> Item { get; set; }
    }
}
