/*
 * Three event operation codes, stored as unsigned integers and numbered from one.
 */
namespace Symbol.Telemetry
{
    internal enum EventAction : uint
    {
        EVENT_PULSE = 1,
        EVENT_RESET = 2,
        EVENT_SET = 3
    }
}
