/*
 * Event data naming which synchronizer property changed, as a SynchronizerProperties value set
 * after construction and at the enum's default until then.
 */
namespace QuareLia.EventArguments
{
    using System;

    public class SynchronizerSystemDataEventArgs : EventArgs
    {
        #region Constructor

        public SynchronizerSystemDataEventArgs()
        {
        }

        #endregion
        #region Public Properties

        public SynchronizerProperties ChangedProperty { get; set; }

        #endregion
    }
}
