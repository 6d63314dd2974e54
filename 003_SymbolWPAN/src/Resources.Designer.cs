using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Symbol.WPAN
{
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Symbol.WPAN.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ERROR_ADDREMOTEDEVICE_FAIL
        {
            get { return ResourceManager.GetString("ERROR_ADDREMOTEDEVICE_FAIL", resourceCulture); }
        }

        internal static string ERROR_CLOSEPORT_FAIL
        {
            get { return ResourceManager.GetString("ERROR_CLOSEPORT_FAIL", resourceCulture); }
        }

        internal static string ERROR_DISPOSEDOBJECTACCESS
        {
            get { return ResourceManager.GetString("ERROR_DISPOSEDOBJECTACCESS", resourceCulture); }
        }

        internal static string ERROR_FINDDEVICE_FAIL
        {
            get { return ResourceManager.GetString("ERROR_FINDDEVICE_FAIL", resourceCulture); }
        }

        internal static string ERROR_FINDSERVICE_FAIL
        {
            get { return ResourceManager.GetString("ERROR_FINDSERVICE_FAIL", resourceCulture); }
        }

        internal static string ERROR_GETCOMPORTS_FAIL
        {
            get { return ResourceManager.GetString("ERROR_GETCOMPORTS_FAIL", resourceCulture); }
        }

        internal static string ERROR_GETLOCALBTADDR_FAIL
        {
            get { return ResourceManager.GetString("ERROR_GETLOCALBTADDR_FAIL", resourceCulture); }
        }

        internal static string ERROR_GETRADIOMODE_FAIL
        {
            get { return ResourceManager.GetString("ERROR_GETRADIOMODE_FAIL", resourceCulture); }
        }

        internal static string ERROR_INCORRECTADDRESSFORMAT
        {
            get { return ResourceManager.GetString("ERROR_INCORRECTADDRESSFORMAT", resourceCulture); }
        }

        internal static string ERROR_INIT_FAIL
        {
            get { return ResourceManager.GetString("ERROR_INIT_FAIL", resourceCulture); }
        }

        internal static string ERROR_OEMNAME_FAIL
        {
            get { return ResourceManager.GetString("ERROR_OEMNAME_FAIL", resourceCulture); }
        }

        internal static string ERROR_OPENPORT_FAIL
        {
            get { return ResourceManager.GetString("ERROR_OPENPORT_FAIL", resourceCulture); }
        }

        internal static string ERROR_OPENPORT_FAIL_REMOTEDEVICENOTPAIRED
        {
            get { return ResourceManager.GetString("ERROR_OPENPORT_FAIL_REMOTEDEVICENOTPAIRED", resourceCulture); }
        }

        internal static string ERROR_PAIR_FAIL
        {
            get { return ResourceManager.GetString("ERROR_PAIR_FAIL", resourceCulture); }
        }

        internal static string ERROR_PAIR_FAIL_REMOTEDEVICE_NOTINLIST
        {
            get { return ResourceManager.GetString("ERROR_PAIR_FAIL_REMOTEDEVICE_NOTINLIST", resourceCulture); }
        }

        internal static string ERROR_POWERSTATE_FAIL
        {
            get { return ResourceManager.GetString("ERROR_POWERSTATE_FAIL", resourceCulture); }
        }

        internal static string ERROR_READ_FAIL
        {
            get { return ResourceManager.GetString("ERROR_READ_FAIL", resourceCulture); }
        }

        internal static string ERROR_READ_SETTIMEOUT_FAIL
        {
            get { return ResourceManager.GetString("ERROR_READ_SETTIMEOUT_FAIL", resourceCulture); }
        }

        internal static string ERROR_REFRESHCANCEL_FAIL
        {
            get { return ResourceManager.GetString("ERROR_REFRESHCANCEL_FAIL", resourceCulture); }
        }

        internal static string ERROR_REMOTEDEVICE_CREATEFAIL
        {
            get { return ResourceManager.GetString("ERROR_REMOTEDEVICE_CREATEFAIL", resourceCulture); }
        }

        internal static string ERROR_REMOTEDEVICENOTAVAILABLE
        {
            get { return ResourceManager.GetString("ERROR_REMOTEDEVICENOTAVAILABLE", resourceCulture); }
        }

        internal static string ERROR_SETRADIOMODE_FAIL
        {
            get { return ResourceManager.GetString("ERROR_SETRADIOMODE_FAIL", resourceCulture); }
        }

        internal static string ERROR_UNINIT_FAIL
        {
            get { return ResourceManager.GetString("ERROR_UNINIT_FAIL", resourceCulture); }
        }

        internal static string ERROR_UNPAIR_FAIL
        {
            get { return ResourceManager.GetString("ERROR_UNPAIR_FAIL", resourceCulture); }
        }

        internal static string ERROR_VALUEOUTOFRANGE
        {
            get { return ResourceManager.GetString("ERROR_VALUEOUTOFRANGE", resourceCulture); }
        }

        internal static string ERROR_VERSION_FAIL
        {
            get { return ResourceManager.GetString("ERROR_VERSION_FAIL", resourceCulture); }
        }

        internal static string ERROR_WRITE_FAIL
        {
            get { return ResourceManager.GetString("ERROR_WRITE_FAIL", resourceCulture); }
        }
    }
}
