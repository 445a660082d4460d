/*
 * The four SettGrp members reuse the names from Active_SetGrp, but here they take values 4 to 7.
 */
namespace QuareLia.GARMETRA
{
    public enum GARMETRAWindow_Element
    {
        DeviceConfig,
        Signal_Routing,
        CFC,
        PowerSystemData1,
        SettGrpA_Sub,
        SettGrpB_Sub,
        SettGrpC_Sub,
        SettGrpD_Sub,
        Change_Group,
        Oscillograph,
        GeneralDeviceSetting,
    }
}
