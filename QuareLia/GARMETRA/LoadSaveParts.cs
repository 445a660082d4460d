/*
 * Seven part selectors with values 0 to 6; All_Sett_And_Configs is the last, at 6.
 */
namespace QuareLia.GARMETRA
{
    public enum LoadSaveParts
    {
        IOLED,
        Comtrade,
        EventLog,
        TripLog,
        Setting,
        OscTirger,
        All_Sett_And_Configs,
    }
}
