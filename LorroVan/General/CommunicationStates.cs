/*
 * Lists eight communication states; their implicit values run 0 to 7 in declaration order.
 */
namespace LorroVan.General
{
    public enum CommunicationStates
    {
        Disconnect,
        Connect,
        StartTest,
        TestEnd,
        StopTest,
        ClearResult,
        Error,
        ClearError
    }
}
