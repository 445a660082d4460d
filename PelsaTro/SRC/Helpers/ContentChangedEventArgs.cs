/*
 * Event data holding a changed value's previous value and whether the UI made the change.
 */
using System;
namespace PelsaTro.SRC.Helpers
{
    public class ContentChangedEventArgs : EventArgs
    {
        public object OldValue { get; set; }
        public bool ChangedByUi { get; set; }
    }
}
