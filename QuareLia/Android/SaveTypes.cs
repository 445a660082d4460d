/*
 * Six save kinds, numbered by default from Report = 0 to Sequencer = 5.
 */
namespace QuareLia.Android
{
    public enum SaveTypes
    {
        Report,
        CB,
        CT,
        CVT,
        Quick,
        Sequencer,
    }
}
