/*
 * Lock targets, numbered 0 to 4 in declaration order.
 */
namespace Symbol.RFID3 {
    public enum LOCK_DATA_FIELD
    {
        LOCK_KILL_PASSWORD=0,
        LOCK_ACCESS_PASSWORD,
        LOCK_EPC_MEMORY,
        LOCK_TID_MEMORY,
        LOCK_USER_MEMORY
    }
}
