/*
 * Event data carrying two integers, a tab selection and a server ID, set after construction and
 * zero until then.
 */
namespace QuareLia.EventArguments
{
    using System;

    public class OpenPrefrencesEventArgs : EventArgs
    {
        #region Constructor

        public OpenPrefrencesEventArgs()
        {
        }

        #endregion
        #region Public Properties

        public int SelectTab { get; set; }

        public int ServerID { get; set; }

        #endregion
    }
}
