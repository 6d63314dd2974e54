/*
 * Exposes four root registry hives as static read-only RegistryKey instances, created once when
 * the sealed Registry class is first initialized.
 */
namespace TelbeLix
{
    // addopted version of Registry class that can be found on CF.
    public sealed class Registry
    {
        /// <summary>
        /// Each key pairs the predefined Win32 root handle value with its hive path; all four pass
        /// true for both flags.
        /// </summary>
        public static readonly RegistryKey LocalMachine = new RegistryKey(unchecked((uint)0x80000002), @"\HKEY_LOCAL_MACHINE", true, true);
        public static readonly RegistryKey CurrentUser = new RegistryKey(unchecked((uint)0x80000001), @"\HKEY_CURRENT_USER", true, true);
        public static readonly RegistryKey ClassesRoot = new RegistryKey(unchecked((uint)0x80000000), @"\HKEY_CLASSES_ROOT", true, true);
        public static readonly RegistryKey Users = new RegistryKey(unchecked((uint)0x80000003), @"\HKEY_USERS", true, true);
    }
}
