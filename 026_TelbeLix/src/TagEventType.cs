/*
 * Internal tag event kinds with explicit values zero through four.
 */
namespace TelbeLix
{
    internal enum TagEventType: int
    {
        Unknown = 00,
        NewTag = 01,
        TagNotVisible = 02,
        VisibilityChanged = 03,
        ThresholdEvent = 04,
    }
}
