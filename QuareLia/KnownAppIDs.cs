/*
 * Three members: CommunicationController is 0, Loger 1 and Broadcast 2.
 */
namespace QuareLia
{
    public enum KnownAppIDs
    {
        CommunicationController,
        Loger,
        Broadcast
    }
}
