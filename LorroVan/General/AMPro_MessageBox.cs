namespace LorroVan.General
{
    /// <summary>
    /// Message box choices a controller asks its host for (OnControllerShowMessageEventArgs); the host
    /// shows the box and answers with an AMPro_DialogResult. Values match System.Windows.Forms.
    /// </summary>
    public enum AMPro_MessageBoxButtons { OK = 0, YesNo = 4 }

    public enum AMPro_MessageBoxIcon { None = 0, Error = 16, Warning = 48 }

    public enum AMPro_MessageBoxDefaultButton { Button1 = 0 }

    public enum AMPro_MessageBoxOptions { None = 0, RtlReading = 0x100000 }

    public enum AMPro_DialogResult { None = 0, OK = 1, Yes = 6, No = 7 }
}
