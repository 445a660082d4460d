/*
 * Event data describing a message box to show: caption, text, and button, icon, default-button and
 * option values from the AMPro_ message box enums, plus a CheckBoxForShowAgain flag. Dispose and
 * the finalizer have empty bodies, so disposal releases nothing.
 */
using QuareLia;
using System;

namespace LorroVan.General
{
    public class OnControllerShowMessageEventArgs : EventArgs, IDisposable
    {
        public OnControllerShowMessageEventArgs() : base()
        {

        }
        ~OnControllerShowMessageEventArgs()
        {
        }



        public string Caption { get; set; }
        public string Message { get; set; }
        public AMPro_MessageBoxButtons MessageBoxButtons { get; set; }
        public AMPro_MessageBoxIcon MessageBoxIcon { get; set; }
        public AMPro_MessageBoxDefaultButton MessageBoxDefaultButton { get; set; }
        public AMPro_MessageBoxOptions MessageBoxOptions { get; set; }

        public bool CheckBoxForShowAgain { get; set; }

        public void Dispose()
        {

        }
    }
}
