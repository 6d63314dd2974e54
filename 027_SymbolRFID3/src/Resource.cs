/*
 * Serves localized error-message text from the embedded resource set "Symbol.RFID3.Resource"
 * through static string properties. Every message property passes its key to one shared
 * ResourceManager, together with the culture held in a static field. The manager is built on the
 * first read of ResourceManager and reused after that. The Culture setter changes the language for
 * all later reads in the process. While that field is null, lookups follow the calling thread's
 * current UI culture.
 */
namespace Symbol.RFID3 {


    /// <summary>
    /// DebuggerNonUserCode makes the debugger step over these members, so stepping into a message
    /// property continues in its caller.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resource {
        
        /// <summary>
        /// Null until ResourceManager is first read; from then on it holds the one manager that all
        /// message properties use.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default; a null culture makes GetString use the current thread's
        /// CurrentUICulture at the time of each lookup.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// All members shown are static, so this empty constructor has no role in lookups; the
        /// attribute silences the analysis warning that it is never called.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }

        /// <summary>
        /// EditorBrowsable Advanced hides this property from default IntelliSense lists; it stays
        /// fully usable from code.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // With no lock, two threads reading this at the same moment may each build a
                // manager. The last assignment is kept, and both managers read the same embedded
                // resource.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name plus this assembly locate the neutral .resources entry;
                    // satellite assemblies for other cultures are probed relative to the same base
                    // name.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Symbol.RFID3.Resource", typeof(Resource).Assembly);
                    // Assigning through a local means the field only ever refers to a fully
                    // constructed manager.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Lets callers pin message language independently of the thread's UI culture.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // The field is static, so a value set here applies to lookups on every thread. For
            // example, after setting fr-CA, a lookup tries fr-CA, then fr, then the neutral
            // resources.
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Message properties follow one pattern: the literal key equals the property name and must
        /// match the resource entry exactly, because matching is case-sensitive unless IgnoreCase
        /// is set on the manager.
        /// </summary>
        internal static string ERROR_ADDPREFILTER_FAIL {
            get {
                // A key absent from every culture in the fallback chain makes GetString return
                // null. If no resource set can be found at all, it throws
                // MissingManifestResourceException instead.
                return ResourceManager.GetString("ERROR_ADDPREFILTER_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_ADDTOSEQUENCE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_ADDTOSEQUENCE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_BLOCKERASE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_BLOCKERASE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_BLOCKWRITE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_BLOCKWRITE_FAIL", resourceCulture);
            }
        }

        /// <summary>
        /// Reading this property forces creation of the ResourceManager if no earlier message or
        /// ResourceManager read has done so.
        /// </summary>
        internal static string ERROR_CONNECT_FAIL {
            get {
                return ResourceManager.GetString("ERROR_CONNECT_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_DEINIT_OPERATIONSEQUENCE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_DEINIT_OPERATIONSEQUENCE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_DELETEALLFROMSEQUENCE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_DELETEALLFROMSEQUENCE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_DELETEFROMSEQUENCE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_DELETEFROMSEQUENCE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_DELETEPREFILTER_FAIL {
            get {
                return ResourceManager.GetString("ERROR_DELETEPREFILTER_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_DISCONNECT_FAIL {
            get {
                return ResourceManager.GetString("ERROR_DISCONNECT_FAIL", resourceCulture);
            }
        }

        /// <summary>
        /// Nothing is cached here: each read repeats the lookup, while the ResourceManager keeps
        /// loaded resource sets between calls.
        /// </summary>
        internal static string ERROR_DISPOSEDOBJECTACCESS {
            get {
                return ResourceManager.GetString("ERROR_DISPOSEDOBJECTACCESS", resourceCulture);
            }
        }

        internal static string ERROR_GETCONFIG_FAIL {
            get {
                return ResourceManager.GetString("ERROR_GETCONFIG_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_GETREADERCAPS_FAIL {
            get {
                return ResourceManager.GetString("ERROR_GETREADERCAPS_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_GETVERSION_FAIL {
            get {
                return ResourceManager.GetString("ERROR_GETVERSION_FAIL", resourceCulture);
            }
        }

        /// <summary>
        /// The returned text is whatever the resource holds. Any placeholders in it are left for
        /// the caller to fill, for example with string.Format.
        /// </summary>
        internal static string ERROR_INDEXOUTOFRANGE {
            get {
                return ResourceManager.GetString("ERROR_INDEXOUTOFRANGE", resourceCulture);
            }
        }

        internal static string ERROR_INIT_OPERATIONSEQUENCE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_INIT_OPERATIONSEQUENCE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_KILL_FAIL {
            get {
                return ResourceManager.GetString("ERROR_KILL_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_LOCK_FAIL {
            get {
                return ResourceManager.GetString("ERROR_LOCK_FAIL", resourceCulture);
            }
        }

        /// <summary>
        /// ERROR_PARAM_LENGTH_ZERO, ERROR_PARAMETER_EMPTY and ERROR_PARAMETER_NULL are separate
        /// keys, so each can be translated on its own.
        /// </summary>
        internal static string ERROR_PARAM_LENGTH_ZERO {
            get {
                return ResourceManager.GetString("ERROR_PARAM_LENGTH_ZERO", resourceCulture);
            }
        }

        internal static string ERROR_PARAMETER_EMPTY {
            get {
                return ResourceManager.GetString("ERROR_PARAMETER_EMPTY", resourceCulture);
            }
        }

        internal static string ERROR_PARAMETER_NULL {
            get {
                return ResourceManager.GetString("ERROR_PARAMETER_NULL", resourceCulture);
            }
        }

        internal static string ERROR_PARAMS_OUT_OF_RANGE {
            get {
                return ResourceManager.GetString("ERROR_PARAMS_OUT_OF_RANGE", resourceCulture);
            }
        }

        internal static string ERROR_PERFORMINVENTORY_FAIL {
            get {
                return ResourceManager.GetString("ERROR_PERFORMINVENTORY_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_PERFORMSEQUENCE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_PERFORMSEQUENCE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READ_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READ_FAIL", resourceCulture);
            }
        }

        /// <summary>
        /// When the culture is changed between two reads of this property, the second read returns
        /// text in the new language, with no reset needed.
        /// </summary>
        internal static string ERROR_READER_NOTCONNECTED {
            get {
                return ResourceManager.GetString("ERROR_READER_NOTCONNECTED", resourceCulture);
            }
        }

        /// <summary>
        /// The READERMGMT keys are grouped only by naming; lookup treats them the same as every
        /// other key.
        /// </summary>
        internal static string ERROR_READERMGMT_DOWNLOADCONFIGFILE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_DOWNLOADCONFIGFILE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_GETANTENNAMODE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_GETANTENNAMODE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_GETRADIOPOWERSTATE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_GETRADIOPOWERSTATE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_GETREADPOINTSTATUS_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_GETREADPOINTSTATUS_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_GETSOFTWAREUPDATESTATUS_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_GETSOFTWAREUPDATESTATUS_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_GETSYSTEMINFO_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_GETSYSTEMINFO_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_LOGIN_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_LOGIN_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_LOGOUT_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_LOGOUT_FAIL", resourceCulture);
            }
        }

        /// <summary>
        /// Renaming a property here does not rename its key. The string literal in the getter is
        /// what must stay in sync with the resource file.
        /// </summary>
        internal static string ERROR_READERMGMT_NOTLOGGEDIN {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_NOTLOGGEDIN", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_RESTART_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_RESTART_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_SETANTENNAMODE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_SETANTENNAMODE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_SETRADIOPOWERSTATE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_SETRADIOPOWERSTATE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_SETREADPOINTSTATUS_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_SETREADPOINTSTATUS_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_UPDATERADIOFIRMWARE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_UPDATERADIOFIRMWARE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_UPDATESOFTWARE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_UPDATESOFTWARE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_READERMGMT_UPLOADCONFIGFILE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_READERMGMT_UPLOADCONFIGFILE_FAIL", resourceCulture);
            }
        }

        /// <summary>
        /// Satellite resources may leave out some keys. A key such as this one then falls back to
        /// the neutral text instead of returning null.
        /// </summary>
        internal static string ERROR_REGISTER_FAIL {
            get {
                return ResourceManager.GetString("ERROR_REGISTER_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_RESET_TO_FACTORY_DEFAULTS_FAIL {
            get {
                return ResourceManager.GetString("ERROR_RESET_TO_FACTORY_DEFAULTS_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_SETCONFIG_FAIL {
            get {
                return ResourceManager.GetString("ERROR_SETCONFIG_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_STOPINVENTORY_FAIL {
            get {
                return ResourceManager.GetString("ERROR_STOPINVENTORY_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_STOPSEQUENCE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_STOPSEQUENCE_FAIL", resourceCulture);
            }
        }

        internal static string ERROR_UNREGISTER_FAIL {
            get {
                return ResourceManager.GetString("ERROR_UNREGISTER_FAIL", resourceCulture);
            }
        }

        /// <summary>
        /// Adding a message means adding the entry to the resource file and a property of this same
        /// shape that uses the identical key string.
        /// </summary>
        internal static string ERROR_WRITE_FAIL {
            get {
                return ResourceManager.GetString("ERROR_WRITE_FAIL", resourceCulture);
            }
        }
    }
}
