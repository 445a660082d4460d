/*
 * Event data carrying a ControllerChangeTypes value, three untyped Tag slots and a ForReport flag;
 * Dispose and the finalizer have empty bodies, so disposal releases nothing.
 */
using System;

namespace LorroVan.General
{
    public  class OnControllerChangeEventArgs : EventArgs, IDisposable
    {
        public ControllerChangeTypes Type { get; set; }
        public OnControllerChangeEventArgs() : base()
        {

        }
        ~OnControllerChangeEventArgs()
        {
        }

        public object Tag1 { get; set; }
        public object Tag2 { get; set; }
        public object Tag3 { get; set; }

        public bool ForReport { get; set; }

        public void Dispose()
        {

        }

    }
}
