/*
 * Internal notification priority choices, numbered zero to two by declaration order.
 */
namespace TelbeLix
{
   internal enum EventNotificationPriority
    {
        Immediate,
        Moderated,
        Never,
    }
}
