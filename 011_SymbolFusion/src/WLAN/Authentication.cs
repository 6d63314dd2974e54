/*
 * Holds the authentication settings of a WLAN profile: the method, the login operation, and nested
 * objects for user and server certificates, WAPI 802.1x identity, user credentials and
 * cached-credential prompting. A caller fills these objects through their properties and then
 * calls IsValid. IsValid checks that the chosen method has what it needs, throwing for most
 * missing data, and on success calls setFlags. setFlags packs the current state into the
 * CredentialFlgs bitmask, whose ToInt value is the flags word for the profile. The LoginOperation
 * setter writes its own bits into that mask immediately, so those two bits are current even before
 * any validation.
 */
using System;
using Symbol.Exceptions;

namespace Symbol.Fusion.WLAN
{
	/// <summary>
    /// The Authentication details related to a WLAN profile.
    /// </summary>
    public class Authentication
    {
        #region Public Fields
        public const int MAX_USERNAME_LENGTH = 160;
		public const int FAPI_MAX_PASSWORD_LENGTH = 160;
		public const int FAPI_MAX_DOMAINNAME_LENGTH = 160;
		internal const int MAX_CERT_FNAME_LENGTH = 65;

        /// <summary>
        /// IsValid treats these in four groups. NONE, LEAP and the username-and-password methods
        /// pass with no further check. EAP_TLS and PEAP_TLS need a complete user certificate, and
        /// the two EAP_FAST certificate methods need a named server certificate with Validate on.
        /// WAPI_CERTIFICATE needs a user certificate plus an 802.1x identity.
        /// </summary>
        public enum AuthenticationTypes
        {
            NONE = 0,    			/* only valid for adhoc profiles */
			EAP_TLS = 1,   		    /* certificates only */
			PEAP_MSCHAPV2 = 2,	    /* username and password */
			PEAP_TLS = 3,		    /* certificates only */
			LEAP = 4,			    /* certificates only */
			EAP_TTLS_CHAP = 5,	    /* username and password */
			EAP_TTLS_MSCHAP = 6,	/* username and password */
			EAP_TTLS_MSCHAPV2 = 7,  /* username and password */
			EAP_TTLS_PAP = 8,		/* username and password */
			EAP_TTLS_MD5 = 9,		/* username and password */
			PEAP_GTC = 10,          /* username and password */
			EAP_FAST_MSCHAPV2 = 11, /* username and password */
			EAP_FAST_TLS = 12,      /* username, password and certificate */
			EAP_FAST_GTC = 13,       /* username and password */
			WAPI_CERTIFICATE = 14   /* WAPI certificate and IEEE8021xCredentials */    
        };
        /// <summary>
        /// MANUAL maps to BIT5 and TOKEN_PASSWORD to BIT7 of the credential flags; AUTO sets
        /// neither bit.
        /// </summary>
        public enum ProfileLoginOperation
		{
			AUTO = 0x00,                // Automatic login
			MANUAL = 0x01,              // Manual login, to be set with CredentialPrompt. 
			TOKEN_PASSWORD = 0x02       // Manual login, to be performed with TokenPassword GTC authentication
		};
        /// <summary>
        /// The checks in this file compare only against LOCAL, so any other value takes the remote
        /// path. That includes the 0 an unset CertificateType field holds, which is neither member.
        /// </summary>
        public enum CertificateTypes
		{
			LOCAL = 1,
			REMOTE = 2
		};
        #endregion

        #region Authentication Class

        /// <summary>
        /// Order matters: m_CredentialFlags must exist before LoginOperation is assigned, because
        /// that setter writes into the flag object and would hit a null reference otherwise.
        /// </summary>
        internal Authentication()
        {
            // NONE is accepted by IsValid with no other data, so a freshly built instance
            // validates as long as the login stays AUTO.
            AuthenticationType = AuthenticationTypes.NONE;
            m_CredentialFlags = new CredentialFlgs();           
            m_UserCertificate = new UserCert();
            m_ServerCertificate = new ServerCert();
            m_IEE8021xCredentials = new IEEE8021xCred();
            m_UserCredentials = new UserCred();
            m_CredentialPrompt = new CredentialPrmpt();
            // Assigned through the property rather than the field, so BIT5, BIT7 and
            // UseTokenpasswd all start consistent with AUTO.
            LoginOperation = ProfileLoginOperation.AUTO;
            m_bUseTokenpasswd = false;
        }

        public AuthenticationTypes AuthenticationType
        {
            get
            { return m_AuthenticationType; }
            set
            { m_AuthenticationType = value; }
        }
        
        /// <summary>
        /// Written by setFlags and by the LoginOperation setter; its ToInt value only holds every
        /// bit after a successful IsValid.
        /// </summary>
        internal CredentialFlgs CredentialFlags
        {
            get
            { return m_CredentialFlags; }
        }
        
        /// <summary>
        /// Each nested object is created once in the constructor and exposed without a setter, so
        /// callers edit it in place rather than replacing it.
        /// </summary>
        public UserCert UserCertificate
        {
			get
            { return m_UserCertificate; }
        }

		public ServerCert ServerCertificate
		{
			get
            { return m_ServerCertificate; }
        }

		public IEEE8021xCred IEE8021xCredentials
		{
			get
            { return m_IEE8021xCredentials; }
        }

		public UserCred UserCredentials
		{
			get
            { return m_UserCredentials; }
        }

		public CredentialPrmpt CredentialPrompt
		{
			get
            { return m_CredentialPrompt; }
        }

		/// <summary>
		/// Setting this rewrites BIT5 and BIT7 in CredentialFlags at once. For example, MANUAL
		/// leaves BIT5 set and BIT7 clear, and a later AUTO clears both.
		/// </summary>
		public ProfileLoginOperation LoginOperation
		{
			get
            { return m_LoginOperation; }
			set
            { 
                m_LoginOperation = value;
                m_CredentialFlags.LoginOperation = value;
                if (value == ProfileLoginOperation.TOKEN_PASSWORD)
                {
                    // Any other value resets this, so UseTokenpasswd follows the login operation.
                    UseTokenpasswd = true;
                }
                else
                {
                    UseTokenpasswd = false;
                }
            }
        }

        /// <summary>
        /// Changed only through this setter and the LoginOperation setter. IsValid throws when it
        /// is true and the method is anything but PEAP_GTC or EAP_FAST_GTC.
        /// </summary>
        internal bool UseTokenpasswd
		{
			get
            { return m_bUseTokenpasswd; }
			set
            { m_bUseTokenpasswd = value; }
        }

        /// <summary>
        /// Has three outcomes: true, false, or an exception. Most missing data throws
        /// InvalidDataTypeException from the nested IsValid calls. A server certificate with
        /// Validate off under EAP_FAST_GTC or EAP_FAST_TLS, or an unset 802.1x identity under
        /// WAPI_CERTIFICATE, gives false instead. Flags are written only when the result is true.
        /// </summary>
        public bool IsValid()
        {
            bool bValid = false;

            // The manual-login check runs first, so a missing prompt schedule throws before any
            // method-specific check. CredentialPrmpt.IsSet decides what counts as a schedule.
            if ((LoginOperation == ProfileLoginOperation.MANUAL) && (!CredentialPrompt.IsSet()))
            {
                throw new InvalidDataTypeException(Resources.GetString("ERROR_CredentialPrompt_NotDefined"));
            }

            switch (this.AuthenticationType)
            {
                // These methods need no extra data at this point and validate as true.
                case AuthenticationTypes.NONE:
                case AuthenticationTypes.PEAP_MSCHAPV2:
                case AuthenticationTypes.LEAP:              
                case AuthenticationTypes.EAP_TTLS_CHAP:     
                case AuthenticationTypes.EAP_TTLS_MSCHAP:	
                case AuthenticationTypes.EAP_TTLS_MSCHAPV2:  
                case AuthenticationTypes.EAP_TTLS_PAP:		
                case AuthenticationTypes.EAP_TTLS_MD5:		
                case AuthenticationTypes.PEAP_GTC:          
                case AuthenticationTypes.EAP_FAST_MSCHAPV2:  
                    bValid = true;
                    break;
                // UserCert.IsValid throws when the certificate is incomplete and otherwise returns
                // true, so this case either passes or throws.
                case AuthenticationTypes.EAP_TLS:
                case AuthenticationTypes.PEAP_TLS:
                    bValid = UserCertificate.IsValid();
                    break;
                // Evaluation is left to right: the server certificate name is checked first and
                // may throw. Only then is Validate read, so a named certificate with Validate off
                // gives false without an exception.
                case AuthenticationTypes.EAP_FAST_GTC:
                    bValid = ServerCertificate.IsValid() && ServerCertificate.Validate;
                    break;
                // Example: a named server certificate and a complete user certificate, with
                // Validate false, pass both IsValid calls and still give false.
                case AuthenticationTypes.EAP_FAST_TLS:
                    bValid = ServerCertificate.IsValid() && UserCertificate.IsValid() && ServerCertificate.Validate;
                    break;
                // An incomplete user certificate throws here. A complete one with an empty UserID
                // or Domain returns false.
                case AuthenticationTypes.WAPI_CERTIFICATE:
                    bValid = UserCertificate.IsValid() && IEE8021xCredentials.IsSet();
                    break;
                // Reached only for a number cast into the enum outside 0 to 14.
                default:
                    bValid = false;
                    throw new InvalidRequestException(Resources.GetString("UnknownAuthenticationtype"));
            }

            // Runs after the method checks. So a token-password login paired with, for example,
            // PEAP_MSCHAPV2 throws even though that method's case had set bValid to true.
            if ((UseTokenpasswd) && ((AuthenticationType != AuthenticationTypes.PEAP_GTC) &&
                                     (AuthenticationType != AuthenticationTypes.EAP_FAST_GTC)))
            {
                bValid = false;
                throw new InvalidRequestException(Resources.GetString("TokenpasswdWithoutGTC"));
            }


            // On a false result, CredentialFlags keeps its earlier bits, apart from the login bits
            // the LoginOperation setter already wrote.
            if (bValid)
            {
                this.setFlags();
            }

            return bValid;
        }

        /// <summary>
        /// Rewrites bits 0 to 4, 6 and 7 from current state on every call; BIT5 stays as the
        /// LoginOperation setter left it. Example: a named local user certificate, a named local
        /// server certificate with Validate true, no 802.1x identity and AUTO login give BIT0,
        /// BIT1, BIT2, BIT3 and BIT6, which is 0x4F.
        /// </summary>
        internal void setFlags()
        {
            // The two Local bits depend only on CertificateType, so they are set for a LOCAL
            // certificate even when its name is empty.
            CredentialFlags.SpecifyServerCertificateLocal = (ServerCertificate.CertificateType == CertificateTypes.LOCAL);
            CredentialFlags.SpecifyUserCertificateLocal = (UserCertificate.CertificateType == CertificateTypes.LOCAL);
            CredentialFlags.UseSecureTunnelCredentials = IEE8021xCredentials.IsSet();
            CredentialFlags.UseUserCertificate = UserCertificate.IsSet();
            CredentialFlags.ValidateServerCertificate = ServerCertificate.Validate;
            // BIT6 follows whether the server certificate's identifying field is filled, while
            // BIT3 comes from Validate alone. So Validate true with no name still sets BIT3.
            CredentialFlags.RequireServerCertificate = ServerCertificate.IsSet();
            // Here BIT7 is written from UseTokenpasswd, which follows the LoginOperation setter.
            CredentialFlags.UseTokenPassword = UseTokenpasswd;
        }

        private AuthenticationTypes m_AuthenticationType;
        private CredentialFlgs m_CredentialFlags;
        private UserCert m_UserCertificate;
        private ServerCert m_ServerCertificate;
        private IEEE8021xCred m_IEE8021xCredentials;
        private UserCred m_UserCredentials;
        private CredentialPrmpt m_CredentialPrompt;
        private ProfileLoginOperation m_LoginOperation;
        private bool m_bUseTokenpasswd; 

        #endregion

        #region CredentialFlgs class

        /*
         * The following bits represent boolean flags that are
         * combined together to create the dwCredentialFlags field
         * that will be used while creating a WLAN profile.
         */
        internal class CredentialFlgs
        {
            /// <summary>
            /// Bit layout of the packed word: BIT0 use user certificate, BIT1 user certificate
            /// local, BIT2 server certificate local, BIT3 validate server certificate, BIT4
            /// secure-tunnel credentials, BIT5 manual login, BIT6 require server certificate, BIT7
            /// token password.
            /// </summary>
            const uint BIT0 = 0x00000001;
            const uint BIT1 = 0x00000002;
            const uint BIT2 = 0x00000004;
            const uint BIT3 = 0x00000008;
            const uint BIT4 = 0x00000010;
            const uint BIT5 = 0x00000020;
            const uint BIT6 = 0x00000040; 
            /// <summary>
            /// BIT7 is shared: LoginOperation and UseTokenPassword both read and write this same
            /// bit.
            /// </summary>
            const uint BIT7 = 0x00000080; 
            /// <summary>
            /// Starts at 0, and every property of this class is a view onto bits of this one word.
            /// </summary>
            uint m_uFlags;
			
            public CredentialFlgs()
            { m_uFlags = 0x00000000; }
			
            public bool UseUserCertificate
            {
                get
                { return ((m_uFlags & BIT0) == BIT0); }
                set
                { Setbit(value, BIT0); }
            }
			
            public bool SpecifyUserCertificateLocal
            {
                get
                { return ((m_uFlags & BIT1) == BIT1); }
                set
                { Setbit(value, BIT1); }
            }
			
            public bool SpecifyServerCertificateLocal
            {
                get
                { return ((m_uFlags & BIT2) == BIT2); }
                set
                { Setbit(value, BIT2); }
            }
			
            public bool ValidateServerCertificate
            {
                get
                { return ((m_uFlags & BIT3) == BIT3); }
                set
                { Setbit(value, BIT3); }
            }

            public bool UseSecureTunnelCredentials
            {
                get
                { return ((m_uFlags & BIT4) == BIT4); }
                set
                { Setbit(value, BIT4); }
            }

            public ProfileLoginOperation LoginOperation
            {
                // BIT5 is tested first, so a word with both BIT5 and BIT7 set reads as MANUAL.
                get
                { 
                    if ((m_uFlags & BIT5) == BIT5)
                    {
                        return ProfileLoginOperation.MANUAL;
                    }
                    else if ((m_uFlags & BIT7) == BIT7)
                    {
                        return ProfileLoginOperation.TOKEN_PASSWORD;
                    }
                    else
                    {
                        return ProfileLoginOperation.AUTO;
                    }
                }
                // Writes both bits on every call, so switching from MANUAL to TOKEN_PASSWORD
                // clears BIT5 and sets BIT7, and AUTO clears both.
                set
                { 
                    this.Setbit((ProfileLoginOperation.MANUAL == value), BIT5);
                    this.Setbit((ProfileLoginOperation.TOKEN_PASSWORD == value), BIT7);
                }
            }

            internal bool RequireServerCertificate
            {
                get
                { return ((m_uFlags & BIT6) == BIT6); }
                set
                { Setbit(value, BIT6); }
            }

			internal bool UseTokenPassword
			{
				get
				{ return ((m_uFlags & BIT7) == BIT7); }
				set
				{ Setbit(value, BIT7); }
			}

            /// <summary>
            /// Sets the mask bits with OR, or clears them with AND against the complement, and
            /// leaves all other bits untouched. For example, clearing BIT3 from 0x4F gives 0x47.
            /// </summary>
            private void Setbit(bool setOrUnset, uint bit)
            {
                if (setOrUnset)
                {
                    m_uFlags |= bit;
                }
                else
                {
                    m_uFlags &= ~bit;
                }
            }
			
            /// <summary>
            /// Returns the raw word as it stands. After a successful IsValid it holds every bit
            /// written by setFlags and the login setter.
            /// </summary>
            public uint ToInt()
            { return m_uFlags; }			
        };
	
        #endregion

        #region CertData Class
        /// <summary>
        /// Summary description for CertData.
        /// </summary>
        public class UserCert
        {
            // Public defines.
            public const int MAX_CERT_FNAME_LENGTH = 65;
            public const int MAX_REMOTE_USER_NAME_LEN = 64;
            public const int MAX_REMOTE_PASSWORD_LEN = 64;
            public const int MAX_REMOTE_SERVER_NAME_LEN = 64;

            #region constructor
            /// <summary>
            /// CertData Constructor used to initialize the public data members.
            /// </summary>
            internal UserCert()
            {
                // The strings start empty rather than null. This matters because IsValid compares
                // them only with the empty string.
                m_sName = "";
                m_sRemoteUserName = "";
                m_sRemotePassWord = "";
                m_sServerName = "";
            }
            #endregion

            #region Public Properties and methods
            /// <summary>
            /// Certificate Type.  Locally stored or remote.
            /// </summary>
            public CertificateTypes CertificateType
            {
                get
                { return m_CertificateType; }
                set
                { m_CertificateType = value; }
            }

            /// <summary>
            /// Certificate Name
            /// </summary>
            public string Name
            {
                get
                { return m_sName; }
                set
                { m_sName = value; }
            }

            /// <summary>
            /// Remote Certificate User Name
            /// </summary>
            public string RemoteUserName
            {
                get
                { return m_sRemoteUserName; }
                set
                { m_sRemoteUserName = value; }
            }
            /// <summary>
            /// Remote Certificate Password.
            /// </summary>
            public string RemotePassWord
            {
                get
                { return m_sRemotePassWord; }
                set
                { m_sRemotePassWord = value; }
            }
            /// <summary>
            /// Remote Certificate Server Name.
            /// </summary>
            public string ServerName
            {
                get
                { return m_sServerName; }
                set
                { m_sServerName = value; }
            }

            /// <summary>
            /// Never returns false: it throws instead, so a normal return is always true. LOCAL
            /// needs Name, and any other type needs all three remote fields.
            /// </summary>
            internal bool IsValid()
            {
                if (CertificateType == CertificateTypes.LOCAL)
                {
                    if (Name == "")
                        throw new InvalidDataTypeException (Resources.GetString("ERROR_UserCertificate_Incomplete"));
                }
                else
                {
                    if ((RemoteUserName == "") || (RemotePassWord == "") || (ServerName == ""))
                        throw new InvalidDataTypeException (Resources.GetString("ERROR_UserCertificate_Incomplete"));
                }
                return true;
            }

            /// <summary>
            /// The non-throwing counterpart used by setFlags. It applies the same field rules, and
            /// also counts null as missing.
            /// </summary>
            internal bool IsSet()
            {
                if (CertificateType == CertificateTypes.LOCAL)
                {
                    if ((Name == "") || (Name == null))
                        return false;
                }
                else
                {
                    if ((RemoteUserName == "") || (RemoteUserName == null) ||
                        (RemotePassWord == "") || (RemotePassWord == null) ||
                        (ServerName == "") || (ServerName == null))
                        return false;
                }

                return true;
            }

            #endregion

            #region Private Data Members

            // Indicates whether cert is stored locally or remote.
            private CertificateTypes m_CertificateType;
            // The name of the Certificate.
            private string m_sName;
            // Remote user name of certificate.
            private string m_sRemoteUserName;
            // Remote password of certificate.
            private string m_sRemotePassWord;
            // Reomte server name of certificate.
            private string m_sServerName;
            #endregion
        }
        #endregion

        #region ServerCert Class
        /// <summary>
        /// Summary description for ServerCert.
        /// </summary>
        public class ServerCert
        {
            #region Public Variables and Constants
            public const int MAX_CERT_FNAME_LENGTH = 65;
            public const int MAX_SERVER_CERT_PATH_LEN = 128;
            #endregion

            #region Constructor
            /// <summary>
            /// Constructor used to initialize the public data members.
            /// </summary>
            internal ServerCert()
            {
                m_sName = "";
                m_sFilePath = "";
                m_bValidate = false;
            }
            #endregion

            #region Public Properties and Methods
            /// <summary>
            /// Certificate type.
            /// </summary>
            public CertificateTypes CertificateType
            {
                get
                { return m_CertificateType; }
                set
                { m_CertificateType = value; }
            }
            /// <summary>
            /// Certificate Name.
            /// </summary>
            public string Name
            {
                get
                { return m_sName; }
                set
                { m_sName = value; }
            }
            /// <summary>
            /// Certificate File Path if remote.
            /// </summary>
            public string FilePath
            {
                get
                { return m_sFilePath; }
                set
                { m_sFilePath = value; }
            }
            /// <summary>
            /// Should the certificate be validated by the system.
            /// </summary>
            public bool Validate
            {
                // Read directly by IsValid for the two EAP_FAST certificate methods, and copied
                // into BIT3 by setFlags.
                get
                { return m_bValidate; }
                set
                { m_bValidate = value; }
            }

            /// <summary>
            /// Checks only Name, whatever the CertificateType, and throws when Name is empty. So a
            /// remote certificate given only a FilePath throws here.
            /// </summary>
            internal bool IsValid()
            {
                if (Name == "")
                        throw new InvalidDataTypeException (Resources.GetString("ERROR_ServerCertificate_NotDefined"));
                return true;
            }

            /// <summary>
            /// Feeds BIT6 in setFlags. LOCAL needs Name and any other type needs FilePath, with
            /// null or empty counting as missing.
            /// </summary>
            internal bool IsSet()
            {
                if (CertificateType == CertificateTypes.LOCAL)
                {
                    if ((Name == "") || (Name == null))
                        return false;
                }
                else
                {
                    if ((FilePath == "") || (FilePath == null))
                        return false;
                }

                return true;
            }

            #endregion

            #region Private Data Members

            private CertificateTypes m_CertificateType;
            private string m_sName;
            private string m_sFilePath;
            private bool m_bValidate;
            #endregion
        }
        #endregion

        #region IEEE8021xCredentials Class
        /// <summary>
        /// Summary description for IEEE8021xCred.
        /// </summary>
        public class IEEE8021xCred
        {
            #region Constructor
            /// <summary>
            /// Constructor used to initialize the public data members.
            /// </summary>
            internal IEEE8021xCred()
            {
                m_sUserID = "";
                m_sDomain = "";
            }
            #endregion

            #region Public Properties and methods
            /// <summary>
            /// The user id for the WAPI_CERTIFICATE profile.
            /// </summary>
            public string UserID
            {
                get
                { return m_sUserID; }
                set
                { m_sUserID = value; }
            }

            /// <summary>
            /// The Domain for the WAPI_CERTIFICATE profile.
            /// </summary>
            public string Domain
            {
                get
                { return m_sDomain; }
                set
                { m_sDomain = value; }
            }

            /// <summary>
            /// True only when both UserID and Domain are non-empty. The result drives BIT4 in
            /// setFlags and the WAPI_CERTIFICATE check in IsValid.
            /// </summary>
            internal bool IsSet()
            {
                if ((Domain == "") || (UserID == ""))
                    return false;

                return true;
            }

            #endregion

            #region Private Data Members

            // The user ID of the WAPI user.
            private string m_sUserID;
            // The domain that the user ID belongs to.
            private string m_sDomain;
            #endregion
        }
        #endregion

        #region Credentials Class
        /*
         * The following class contains the credential information that
         * is specific to some authentication methods.  Not all authentication
         * methods will use these fields.
         */
        public class UserCred
        {
            #region Constructor
            /// <summary>
            /// Credentials Constructor used to initialize the public data members.
            /// </summary>
            internal UserCred()
            {
                m_sUserName = "";
                m_sDomain = "";
                m_sPassWord = "";
                m_sUserCertHash = "";
            }
            #endregion

            #region Public Properties and Methods
            /// <summary>
            /// User name.
            /// </summary>
            public string UserName
            {
                get
                { return m_sUserName; }
                set
                { m_sUserName = value; }
            }
            /// <summary>
            /// Domain.
            /// </summary>
            public string Domain
            {
                get
                { return m_sDomain; }
                set
                { m_sDomain = value; }
            }
            /// <summary>
            /// Password
            /// </summary>
            public string PassWord
            {
                get
                { return m_sPassWord; }
                set
                { m_sPassWord = value; }
            }
            /// <summary>
            /// User Certificate Hash.
            /// </summary>
            public string UserCertHash
            {
                get
                { return m_sUserCertHash; }
                set
                { m_sUserCertHash = value; }
            }
            #endregion

            #region Private Data Members
            // The user name.
            private string m_sUserName;
            // The domain.
            private string m_sDomain;
            // The password.
            private string m_sPassWord;
            // The certificate hash.
            private string m_sUserCertHash;
            #endregion
        }
        #endregion

        #region Credential Prompt Class
        /// <summary>
        /// The Credential Prompt can be used to specify cached credential profiles.
        /// </summary>
        public class CredentialPrmpt
        {
            #region Public Enums and Fields.

            /// <summary>
            /// Chooses how IsSet judges an AtGivenTime schedule: TIME_INTERVAL looks at
            /// TimeInterval, and ABSOLUTE_TIME looks at the four prompt times.
            /// </summary>
            public enum TimeCacheOpts { TIME_INTERVAL, ABSOLUTE_TIME };
            /// <summary>
            /// Six characters fits an HH:MM string of five; the four time setters throw for
            /// anything longer.
            /// </summary>
            public const int MAX_TIME_STR_LEN = 6;

            /// <summary>
            /// Caching options are specified by setting these bits.
            /// </summary>
            public class CacheOpts
            {
                /// <summary>
                /// Bits packed by ToInt: BIT0 is AtConnect, BIT1 is AtResume and BIT2 is
                /// AtGivenTime.
                /// </summary>
                const int BIT0 = 0x01;
                const int BIT1 = 0x02;
                const int BIT2 = 0x04;

                public bool AtConnect;
                public bool AtResume;
                public bool AtGivenTime;

                internal CacheOpts()
                {
                    AtConnect = false;
                    AtResume = false;
                    AtGivenTime = false;
                }

                /// <summary>
                /// Builds the cache-option word from the three flags. For example, AtConnect and
                /// AtGivenTime true give 0x01 OR 0x04, which is 5.
                /// </summary>
                internal int ToInt()
                {
                    int intval = 0;
                    if (AtConnect)
                    {
                        intval |= BIT0;
                    }
                    if (AtResume)
                    {
                        intval |= BIT1;
                    }
                    if (AtGivenTime)
                    {
                        intval |= BIT2;
                    }

                    return intval;
                }
            };

            #endregion

            #region Constructor
            internal CredentialPrmpt()
            {
                m_CacheOptions = new CacheOpts();
                // ABSOLUTE_TIME is the default, so turning on AtGivenTime without setting any
                // prompt time makes IsSet return false.
                m_TimeCacheOptions = TimeCacheOpts.ABSOLUTE_TIME;
                m_sFirstLoginPromptTime = "";
                m_sSecondLoginPromptTime = "";
                m_sThirdLoginPromptTime = "";
                m_sFourthLoginPromptTime = "";
            }
            #endregion

            #region Public Properties and Methods
            /// <summary>
            /// Caching options.
            /// </summary>
            public CacheOpts CacheOptions
            {
                get
                { return m_CacheOptions; }
            }

            /// <summary>
            /// Caching options.
            /// </summary>
            public TimeCacheOpts TimeCacheOptions
            {
                get
                { return m_TimeCacheOptions; }
                set
                { m_TimeCacheOptions = value; }
            }

            /// <summary>
            /// Interval between user prompts if TIME_INTERVAL is used.
            /// </summary>
            public Int32 TimeInterval
            {
                // Accepts any value; under TIME_INTERVAL, IsSet treats zero or a negative interval
                // as unset.
                get
                { return m_nTimeInterval; }
                set
                { m_nTimeInterval = value; }
            }

            /// <summary>
            /// Timeout string format : HH:MM
            /// </summary>
            public string FirstLoginPromptTime
            {
                get
                { return m_sFirstLoginPromptTime; }
                set
                {
                    // Checks only the length, not the HH:MM form. A null value throws
                    // NullReferenceException from value.Length.
                    if (value.Length > MAX_TIME_STR_LEN)
                        throw new InvalidRequestException (Resources.GetString("FirstLoginPromptTimeTooLong"));
                    m_sFirstLoginPromptTime = value; 
                }
            }

            /// <summary>
            /// Timeout string format : HH:MM
            /// </summary>
            public string SecondLoginPromptTime
            {
                get
                { return m_sSecondLoginPromptTime; }
                set
                {
                    if (value.Length > MAX_TIME_STR_LEN)
                        throw new InvalidRequestException (Resources.GetString("SecondLoginPromptTimeTooLong"));
                    m_sSecondLoginPromptTime = value; 
                }
            }
            /// <summary>
            /// Timeout string format : HH:MM
            /// </summary>
            public string ThirdLoginPromptTime
            {
                get
                { return m_sThirdLoginPromptTime; }
                set
                {
                    if (value.Length > MAX_TIME_STR_LEN)
                        throw new InvalidRequestException (Resources.GetString("ThirdLoginPromptTimeTooLong"));
                    m_sThirdLoginPromptTime = value; 
                }
            }
            /// <summary>
            /// Timeout string format : HH:MM
            /// </summary>
            public string FourthLoginPromptTime
            {
                get
                { return m_sFourthLoginPromptTime; }
                set
                {
                    if (value.Length > MAX_TIME_STR_LEN)
                        throw new InvalidRequestException (Resources.GetString("FourthLoginPromptTimeTooLong"));
                    m_sFourthLoginPromptTime = value; 
                }
            }
            #endregion

            #region Internal methods

            /// <summary>
            /// Only AtGivenTime needs more data. With ABSOLUTE_TIME at least one of the four times
            /// must be non-empty, and with TIME_INTERVAL the interval must be above 0. With
            /// AtGivenTime off it returns true, so AtConnect or AtResume alone count as set.
            /// </summary>
            internal bool IsSet()
            {
                if (CacheOptions.AtGivenTime)
                {
                    if (TimeCacheOptions == TimeCacheOpts.ABSOLUTE_TIME)
                    {
                        if ((FirstLoginPromptTime == "") && (SecondLoginPromptTime == "") &&
                            (ThirdLoginPromptTime == "") && (FourthLoginPromptTime == ""))
                            return false;
                    }
                    else
                    {
                        // For example, a TimeInterval of 0 returns false here and 1 returns true.
                        if (TimeInterval <= 0)
                            return false;
                    }
                }

                return true;
            }
            #endregion

            #region Private Data
            private CacheOpts m_CacheOptions;
            private TimeCacheOpts m_TimeCacheOptions;
            private int m_nTimeInterval;
            private string m_sFirstLoginPromptTime;
            private string m_sSecondLoginPromptTime;
            private string m_sThirdLoginPromptTime;
            private string m_sFourthLoginPromptTime;

            #endregion
        };
        #endregion
    };
}
