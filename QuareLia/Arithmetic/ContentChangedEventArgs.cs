/*
 * Event data carrying an object OldValue and a ChangedByUi flag, both settable after construction.
 */
using System;

namespace QuareLia.Arithmetic
{
    public class ContentChangedEventArgs : EventArgs
    {
        public ContentChangedEventArgs()
        {

        }

        public object OldValue { get; set; }

        public bool ChangedByUi { get; set; }
    }
}
