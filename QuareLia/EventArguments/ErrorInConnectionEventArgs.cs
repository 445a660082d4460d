/*
 * Event data pairing a numeric error code with a text payload; both are set after construction and
 * start as zero and null.
 */
namespace QuareLia.EventArguments
{
    using System;

    public class ErrorInConnectionEventArgs : EventArgs
    {
        #region Constructor

        public ErrorInConnectionEventArgs()
        {
        }

        #endregion
        #region Public Properties

        public int ErrorCode { get; set; }

        public string ErrorData { get; set; }

        #endregion
    }
}
