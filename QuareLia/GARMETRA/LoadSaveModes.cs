/*
 * Five load and save modes with implicit values 0 to 4.
 */
namespace QuareLia.GARMETRA
{
    public enum LoadSaveModes
    {
        SaveToRelay,
        LoadFromRelay,
        SaveToFile,
        LoadFromFile,
        LoadFromFileAndSaveToRelay,
    }
}
