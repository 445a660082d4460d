/*
 * Eighteen command codes valued 0 to 17 in declaration order.
 */
namespace QuareLia
{
    public enum InterCommunicationCommands
    {
        /// <summary>
        /// InvalidCMD is 0, so an unset or default command value reads as InvalidCMD.
        /// </summary>
        InvalidCMD,
        Connect,
        Disconnect,
        Rent,
        GiveBack,
        SetVDC,
        StartSendSync,
        SettingChange,
        LiveData,
        OpenPreferences,
        CloseWindow,
        RequestVccOrders,
        VccOrders,
        IsSilentFalse,
        IsSilentTrue,
        SetEnableErrorOther,
        SetDisableErrorOther,
        OnOpenAboutUs
    }
}
