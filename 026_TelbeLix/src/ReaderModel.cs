/*
 * Two zero-based enums: reader model names and the values behind IRFIDReader.ReaderStatus.
 */
namespace TelbeLix
{
    public enum ReaderModel: int
    {
        XR480,
        XR400,
        XR440,
        RD5000,
        MC9090
    }

    public enum ReaderStatus : int
    {
        ONLINE,
        OFFLINE,
        USER_OFFLINE,
        ERROR,
    }
}
