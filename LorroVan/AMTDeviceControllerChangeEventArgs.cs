/*
 * Event data pairing a change kind with free-form message and option strings.
 */
using System;

public class AMTDeviceControllerChangeEventArgs : EventArgs
{
    /// <summary>
    /// Defaults to CloseWindowCMD, the enum's zero value, unless set.
    /// </summary>
    public Types Type { get; set; }
    public string Msg { get; set; }
    public string Option { get; set; }

    public enum Types
    {
        CloseWindowCMD,
        LiveData,
        SettingChange,
        SyncRecived,
        RequestVccOrders,
        VccOrders
    }
}
