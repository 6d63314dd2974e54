/*
 * Defines internal capability identifiers for read, write and tag-mask settings, as one
 * consecutive numeric block.
 */
namespace Symbol.RFID
{
    internal enum InternalCapIDs
    {
        /// <summary>
        /// Later members count up by one from here, so RFID_READCAP_OUTLOOP is 0x0800001 and
        /// RFID_TAGCAP_MASK_LENGTH is 0x0800010. Inserting a member shifts every later value.
        /// </summary>
        RFID_READCAP_METHOD = 0x0800000,
        RFID_READCAP_OUTLOOP,
        RFID_READCAP_INLOOP,
        RFID_READCAP_OUTLOOPWAKES,
        RFID_READCAP_LOOPPOSTWAKES,
        RFID_READCAP_HOP_FLAG_1,
        RFID_READCAP_SLEEPS,
        RFID_WRITECAP_VERIFY_ATTEMPTS,
        RFID_WRITECAP_KILL_ATTEMPTS,
        RFID_WRITECAP_ERASE_ATTEMPTS,
        RFID_WRITECAP_PROG_ATTEMPTS,
        RFID_WRITECAP_LOCK_ATTEMPTS,
        RFID_TAGCAP_MASK_BITS,
        RFID_TAGCAP_MASK_NUMBITS_TOMATCH,
        RFID_TAGCAP_MASK_STARTPOS,
        RFID_TAGCAP_MASK_TYPE,
        RFID_TAGCAP_MASK_LENGTH
    }
}
