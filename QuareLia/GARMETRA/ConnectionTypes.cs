/*
 * Connection kinds LAN, RS232 and RS485, with implicit values 0 to 2.
 */
namespace QuareLia.GARMETRA
{
    public enum ConnectionTypes
    {
        LAN, 
        RS232, 
        RS485,
    }
}
