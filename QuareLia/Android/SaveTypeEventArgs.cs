/*
 * Event data carrying a file name and a SaveTypes value, both settable after construction.
 */
using System;

namespace QuareLia.Android
{
    public class SaveTypeEventArgs : EventArgs
    {
        public SaveTypeEventArgs()
        {

        }

        public string FileName { get; set; }
        public SaveTypes SaveType { get; set; }
    }
}
