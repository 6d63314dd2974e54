/* Stand-in for the device's FusionInterface.dll (libfusioninterface.so): the WLAN service of Symbol.Fusion.
   One WLAN adapter (handle 1) whose settings, profiles, data store, PAC files, user credentials and access lock
   are kept as state; sessions opened in command or statistics mode (statistics sessions may not change anything).
   Connecting to a profile associates the adapter with the strongest access point in range that carries the
   profile's SSID; signal strength and quality, BSSID and SSID come from that access point at the time of the call.
   Reads: $DEVICE_STUB_DIR/wlan_networks.txt, read at each call: one network in range a line,
          "SSID,AA:BB:CC:DD:EE:FF,signal dBm,channel[,secure][,adhoc]" ('#' starts a comment).
   Writes and reads the files the caller names for export/import (profiles, options, data store) and PAC.
   The state belongs to the $DEVICE_STUB_DIR it was made in: a new folder starts with a fresh adapter. */
#include "coredll.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* FusionResults (Symbol.Fusion), in the order the enum declares them */
#define R_SUCCESS 0
#define R_FAILURE 1
#define R_FAPI_FAILURE 3
#define R_REQUEST_QUEUED_FOR_SUBMISSION 4
#define R_ERROR_HANDLE_INVALID 5
#define R_ERROR_STAT_MODE_LIMIT 7
#define R_ERROR_INVALID_ACCESS_TYPE 9
#define R_ERROR_VERSION_NEWER 16
#define R_ERROR_VERSION_OLDER 17
#define R_ERROR_VERSION_FORMAT 18
#define R_ERROR_NULL_ARGUMENT_NOT_ALLOWED 23
#define R_ERROR_INVALID_POWER_STATE 24
#define R_ERROR_TEXT_LEN_INSUFFICIENT 25
#define R_ERROR_NOT_SUPPORTED 26
#define R_ERROR_PROFILEID_NULL 27
#define R_ERROR_FILENAME_NULL 29
#define R_ERROR_USERCREDS_DOMAIN_LENGTH_HIGHER_THAN_64 40
#define R_ERROR_USERCREDS_IDENTITY_LENGTH_HIGHER_THAN_64 41
#define R_ERROR_USERCREDS_PASSWORD_LENGTH_HIGHER_THAN_64 42
#define R_FINTRF_ERROR_AC_PASSWORD_LENGTH_HIGHER_THAN_64 48
#define R_FINTRF_ERROR_USERCERTIFICATE_HASH_LENGTH_HIGHER_THAN_65 50

/* LockOperation (Symbol.Fusion) */
enum { UNLOCK, LOCK };

#define VERSION "04.04.003"
#define ADAPTER 1u
#define MAX_PROFILES 64
#define MAX_NETS 64

/* ---------- structures as Symbol.Fusion marshals them (strings are 1-byte, no CharSet) ---------- */
typedef struct { DWORD open, close_fn, command_fn; } CTX;
typedef struct { uint8_t PartNo, ModelNo; char szManufactureDate[128], szHardwareRevision[128]; uint8_t macAddr[6], cardInfoVer[128]; } ADAPTERINFO;
typedef struct { char szProfileID[40]; } PROFILEIDENTITY;
typedef struct { DWORD dwAdapterHandle, dwRFBand, dwChannelList_2_4, dwChannelList_5; } RFBANDCHANNEL;
typedef struct { DWORD dwAdapterHandle, dwValue; } ADAPTERVALUE;  /* FINTRF_OptimizeRadio_1, FINTRF_FipsMode_1 */
typedef struct { char szSSID[33]; uint8_t macAddr[6]; DWORD dwSignalQuality; int32_t nSignalStrength; DWORD dwOpMode, dwFrequency, dwChannel, dw80211Type, bSecurityEnabled; } SSIDINFO;
typedef struct { DWORD dwProfileType; char szProfileName[64], szProfileID[40]; DWORD dwSSIDPriority, dwProfileOperationalStatus, dwCurrentAdapterHandle; } WLANPROFILE;
typedef struct { DWORD SsidLength; uint8_t Ssid[32]; } NDIS_SSID;
typedef struct { DWORD Length, BeaconPeriod, ATIMWindow, DSConfig, FHLength, HopPattern, HopSet, DwellTime; } NDIS_CONFIG;
typedef struct { DWORD Length; uint8_t MacAddress[6], pad[2]; NDIS_SSID Ssid; DWORD Privacy; int32_t Rssi; DWORD NetworkTypeInUse; NDIS_CONFIG Configuration; DWORD InfrastructureMode; uint8_t SupportedRates[16], IEs[32]; } NDIS_BSSID_EX;
typedef struct { char szProfileName[64], szSSID[33], szCountryCode[4]; uint8_t r1, r2; DWORD dwPowerIndex, dwTxPower, dwIPAddressingMode, dwEncryptionType; } BASICPROFILE;
typedef struct { char addr[8][16]; } STATICIP;  /* address, subnet mask, gateway, gateway 2, DNS 1, DNS 2, WINS 1, WINS 2 */
typedef struct { DWORD dwAuthenticationType, dwCredentialFlags; } AUTHSETTINGS;  /* the certificates and credentials follow */
typedef struct { int32_t bPrompt, bPrecedence; char identity[160], domain[160], password[160], certHash[65]; } USERCRED3;
typedef struct { DWORD dwFlag, dwOutputFormat; char szProfileID[40], szFilePath[256], szFileName[256]; } EXPORTPROFILE;
typedef struct { DWORD dwFlag, dwOutputFormat; char szFilePath[256], szFileName[256]; } IMPORTPROFILE;
typedef struct { DWORD dwOutputFormat; char szFilePath[256], szFileName[256]; } EXPORTIMPORT;
typedef struct { char szFileName[256], szPassword[160]; int32_t bOverwriteExisting; } IMPORTPAC;
typedef struct { DWORD dwLockOp; char szPassword[160]; } ACCESSCONTROL;
typedef struct { char name[64], version[64]; } VERSIONINFO;
typedef struct { DWORD dwComponentID, dwVersionLevel; char name[64], version[64]; } VERSIONEX;

/* ---------- state ---------- */
typedef struct { DWORD type; char name[64], id[40], ssid[33], country[4]; DWORD enabled, addressing, encryption, authentication; STATICIP ip; } PROFILE;
typedef struct { char ssid[33]; uint8_t mac[6]; int dbm, channel, secure, adhoc; } NET;

static const char *option_names[] = { "RFBand", "IEEE80211d", "IPManagement", "AutoTimeConfig", "WLANManagement",
    "PreAuthentication", "OptimizeRadio", "FIPSMode", "ChannelList_2_4", "ChannelList_5", "PACAutoRefreshing",
    "PACAutoProvisioning", "IPv6" };
enum { O_RFBAND, O_80211D, O_IPMGMT, O_AUTOTIME, O_MGMT, O_PREAUTH, O_OPTIMIZE, O_FIPS, O_CH24, O_CH5, O_PACREFRESH, O_PACPROV, O_IPV6, O_COUNT };
static const DWORD option_defaults[O_COUNT] = { 3, 0, 1, 0, 0, 0, 0, 0, 0x7FF, 0, 1, 0, 0 };

static struct {
    char dir[1024];
    DWORD power;
    DWORD options[O_COUNT];
    char country[4];
    PROFILE profiles[MAX_PROFILES];
    int nprofiles, next_id;
    char active[40];
    int persistent;
    NET scan[MAX_NETS];
    int nscan;
    char pacs[16][256];
    int npacs;
    int locked;
    char lock_password[160];
    USERCRED3 creds;
    int creds_set;
} st;

typedef struct { int used, stats; char last_error[256]; } SESSION;
static SESSION sessions[64];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void reset_options(void)
{
    memcpy(st.options, option_defaults, sizeof st.options);
    strcpy(st.country, "US");
}

/* The device state of the current $DEVICE_STUB_DIR (fresh for a new folder). */
static void ensure_state(void)
{
    const char *dir = getenv("DEVICE_STUB_DIR");
    if (!dir) dir = ".";
    if (strcmp(dir, st.dir) == 0) return;
    memset(&st, 0, sizeof st);
    snprintf(st.dir, sizeof st.dir, "%s", dir);
    st.power = 1;
    reset_options();
}

static void copystr(char *dst, size_t size, const char *src)
{
    snprintf(dst, size, "%s", src ? src : "");
}

/* ---------- networks in range ---------- */
static int parse_mac(const char *s, uint8_t *mac)
{
    unsigned b[6];
    if (sscanf(s, "%x:%x:%x:%x:%x:%x", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) != 6) return -1;
    for (int i = 0; i < 6; i++) mac[i] = (uint8_t)b[i];
    return 0;
}

static int read_networks(NET *nets)
{
    char path[1024], line[512];
    int n = 0;
    FILE *f = fopen(ce_stub_path("wlan_networks.txt", path, sizeof path), "r");
    if (!f) return 0;
    while (n < MAX_NETS && fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n#")] = 0;
        char *field[6] = { 0 };
        int k = 0;
        for (char *p = strtok(line, ","); p && k < 6; p = strtok(NULL, ",")) {
            while (*p == ' ') p++;
            field[k++] = p;
        }
        if (k < 4) continue;
        NET *e = &nets[n];
        memset(e, 0, sizeof *e);
        copystr(e->ssid, sizeof e->ssid, field[0]);
        if (parse_mac(field[1], e->mac)) continue;
        e->dbm = atoi(field[2]);
        e->channel = atoi(field[3]);
        for (int i = 4; i < k; i++) {
            if (!strncasecmp(field[i], "secure", 6)) e->secure = 1;
            if (!strncasecmp(field[i], "adhoc", 5)) e->adhoc = 1;
        }
        n++;
    }
    fclose(f);
    return n;
}

static DWORD quality_of(int dbm)
{
    return dbm >= -50 ? 5 : dbm >= -60 ? 4 : dbm >= -70 ? 3 : dbm >= -80 ? 2 : 1;
}

static DWORD frequency_of(int channel)
{
    return channel > 14 ? 5000 + 5 * channel : 2407 + 5 * channel;  /* MHz */
}

static PROFILE *find_profile(const char *id)
{
    for (int i = 0; id && i < st.nprofiles; i++)
        if (strcmp(st.profiles[i].id, id) == 0) return &st.profiles[i];
    return NULL;
}

/* The access point the adapter is associated with, or NULL. */
static int associated(NET *ap)
{
    NET nets[MAX_NETS];
    PROFILE *p = find_profile(st.active);
    if (!st.power || !p) return 0;
    int n = read_networks(nets), best = -1;
    for (int i = 0; i < n; i++)
        if (strcmp(nets[i].ssid, p->ssid) == 0 && (best < 0 || nets[i].dbm > nets[best].dbm)) best = i;
    if (best < 0) return 0;
    *ap = nets[best];
    return 1;
}

/* ---------- sessions ---------- */
static SESSION *session_of(CTX *c)
{
    if (!c || c->open == 0 || c->open > 64 || !sessions[c->open - 1].used) return NULL;
    return &sessions[c->open - 1];
}

static int fail(SESSION *s, const char *text)
{
    copystr(s->last_error, sizeof s->last_error, text);
    return R_FAPI_FAILURE;
}

/* Common checks: a valid session, a write allowed in its mode and while the configuration is unlocked,
   the adapter handle if one is given (adapter = 0 means none). */
static int begin(CTX *c, int write, DWORD adapter, int adapter_given, SESSION **out)
{
    pthread_mutex_lock(&lock);
    ensure_state();
    SESSION *s = session_of(c);
    if (!s) return R_ERROR_HANDLE_INVALID;
    *out = s;
    if (write && s->stats) return R_ERROR_INVALID_ACCESS_TYPE;
    if (write && st.locked) return fail(s, "The configuration is locked");
    if (adapter_given && adapter != ADAPTER) return fail(s, "Invalid adapter handle");
    return R_SUCCESS;
}

#define BEGIN(c, write, adapter, given) SESSION *s = NULL; int rc = begin(c, write, adapter, given, &s); if (rc) goto done;
#define END done: pthread_mutex_unlock(&lock); return rc;

static int open_session(const char *iface, DWORD type, char *version, CTX *c)
{
    int major, minor, build;
    if (version) strcpy(version, VERSION);
    if (!iface || sscanf(iface, "%d.%d.%d", &major, &minor, &build) != 3) return R_ERROR_VERSION_FORMAT;
    if (major > 4) return R_ERROR_VERSION_OLDER;
    if (major < 4) return R_ERROR_VERSION_NEWER;
    if (type > 1) return R_ERROR_INVALID_ACCESS_TYPE;
    pthread_mutex_lock(&lock);
    int i = 0;
    while (i < 64 && sessions[i].used) i++;
    if (i == 64) { pthread_mutex_unlock(&lock); return R_ERROR_STAT_MODE_LIMIT; }
    memset(&sessions[i], 0, sizeof sessions[i]);
    sessions[i].used = 1;
    sessions[i].stats = type == 1;
    c->open = (DWORD)i + 1;
    c->close_fn = 1;
    c->command_fn = 1;
    pthread_mutex_unlock(&lock);
    return R_SUCCESS;
}

EXPORT int FusionInterfaceOpenEx(const char *iface, DWORD type, char *version, CTX *c) { return open_session(iface, type, version, c); }

EXPORT int FusionInterfaceClose(CTX *c)
{
    pthread_mutex_lock(&lock);
    SESSION *s = session_of(c);
    int rc = s ? R_SUCCESS : R_ERROR_HANDLE_INVALID;
    if (s) { s->used = 0; memset(c, 0, sizeof *c); }
    pthread_mutex_unlock(&lock);
    return rc;
}

EXPORT int FusionInterfaceGetLastError(CTX *c, char *text, int *size)
{
    pthread_mutex_lock(&lock);
    SESSION *s = session_of(c);
    int rc = R_ERROR_HANDLE_INVALID;
    if (s) {
        rc = (int)strlen(s->last_error) < *size ? R_SUCCESS : R_ERROR_TEXT_LEN_INSUFFICIENT;
        if (*size > 0) snprintf(text, (size_t)*size, "%s", s->last_error);
        *size = (int)strlen(s->last_error) + 1;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}

/* ---------- versions ---------- */
static const VERSIONINFO components[] = {
    { "Fusion", "3.00.0.0.020" }, { "Configuration Editor", "3.00.0.0.012" }, { "Login Service", "3.00.0.0.004" },
    { "Photon Driver", "3.00.0.0.011" }, { "WC Diag", "3.00.0.0.006" }, { "WC Launch", "3.00.0.0.003" },
    { "WCSAPI", "3.00.0.0.015" }, { "WCSRV", "3.00.0.0.017" }, { "WCStatus", "3.00.0.0.009" },
    { "Fusion Public API", VERSION }, { "Radio Driver", "2.1.0.41" } };
#define NCOMP (int)(sizeof components / sizeof components[0])

EXPORT int FusionInterfaceGetVersions(CTX *c, uint8_t *list)
{
    BEGIN(c, 0, 0, 0)
    uint32_t n = NCOMP;
    memcpy(list, &n, 4);
    memcpy(list + 4, components, sizeof components);
    END
}

EXPORT int FusionInterfaceGetVersionsEx(CTX *c, uint8_t *list, DWORD component)
{
    BEGIN(c, 0, 0, 0)
    static const VERSIONEX entries[] = { { 1, 1, "WLAN1 Model", "PHOTON-11ABG" }, { 2, 1, "WLAN1 Driver", "2.1.0.41" } };
    DWORD head[7] = { 4, 4, 0, 3, 20, 0, 0 };
    VERSIONEX *out = (VERSIONEX *)(list + sizeof head);
    for (int i = 0; i < 2; i++)
        if (component == 0 || component == entries[i].dwComponentID) memcpy(&out[head[6]++], &entries[i], sizeof entries[i]);
    memcpy(list, head, sizeof head);
    END
}

/* ---------- adapters ---------- */
EXPORT int FusionInterfaceGetWLANAdapters(CTX *c, uint8_t *list)
{
    BEGIN(c, 0, 0, 0)
    DWORD v[2] = { 1, ADAPTER };
    memcpy(list, v, sizeof v);
    END
}

EXPORT int FusionInterfaceGetWLANAdapterInfo(CTX *c, DWORD adapter, ADAPTERINFO *info)
{
    BEGIN(c, 0, adapter, 1)
    static const uint8_t mac[6] = { 0x00, 0xA0, 0xF8, 0x5C, 0x10, 0x01 };
    memset(info, 0, sizeof *info);
    info->PartNo = 0x21;
    info->ModelNo = 0x05;
    strcpy(info->szManufactureDate, "2009-06-15");
    strcpy(info->szHardwareRevision, "B1");
    memcpy(info->macAddr, mac, 6);
    strcpy((char *)info->cardInfoVer, "CIS 1.2");
    END
}

EXPORT int FusionInterfaceGetWLANAdapterPowerState(CTX *c, DWORD adapter, DWORD *power)
{
    BEGIN(c, 0, adapter, 1)
    *power = st.power;
    END
}

EXPORT int FusionInterfaceSetWLANAdapterPowerState(CTX *c, DWORD adapter, DWORD power)
{
    BEGIN(c, 1, adapter, 1)
    if (power > 1) { rc = R_ERROR_INVALID_POWER_STATE; goto done; }
    st.power = power;
    END
}

static int need_link(SESSION *s, NET *ap)
{
    if (!st.power) return fail(s, "The adapter is powered off");
    if (!associated(ap)) return fail(s, "The adapter is not associated");
    return R_SUCCESS;
}

EXPORT int FusionInterfaceGetWLANSignalStrength(CTX *c, DWORD adapter, DWORD *value)
{
    NET ap;
    BEGIN(c, 0, adapter, 1)
    if (!(rc = need_link(s, &ap))) *value = (DWORD)ap.dbm;
    END
}

EXPORT int FusionInterfaceGetWLANSignalQuality(CTX *c, DWORD adapter, DWORD *value)
{
    NET ap;
    BEGIN(c, 0, adapter, 1)
    if (!(rc = need_link(s, &ap))) *value = quality_of(ap.dbm);
    END
}

EXPORT int FusionInterfaceGetWLANSSID(CTX *c, DWORD adapter, NDIS_SSID *ssid)
{
    NET ap;
    BEGIN(c, 0, adapter, 1)
    memset(ssid, 0, sizeof *ssid);
    if (st.power && associated(&ap)) { ssid->SsidLength = (DWORD)strlen(ap.ssid); memcpy(ssid->Ssid, ap.ssid, ssid->SsidLength); }
    END
}

EXPORT int FusionInterfaceGetWLANConnectionStatus(CTX *c, DWORD adapter)
{
    NET ap;
    BEGIN(c, 0, adapter, 1)
    rc = associated(&ap) ? R_SUCCESS : R_FAILURE;
    END
}

EXPORT int FusionInterfaceRenewWLANIP(CTX *c, DWORD adapter)
{
    NET ap;
    BEGIN(c, 1, adapter, 1)
    rc = associated(&ap) ? R_SUCCESS : R_FAILURE;
    END
}

static void fill_ssid(SSIDINFO *o, const NET *e)
{
    memset(o, 0, sizeof *o);
    copystr(o->szSSID, sizeof o->szSSID, e->ssid);
    memcpy(o->macAddr, e->mac, 6);
    o->dwSignalQuality = quality_of(e->dbm);
    o->nSignalStrength = e->dbm;
    o->dwOpMode = e->adhoc ? 0 : 1;                    /* IBSS, infrastructure */
    o->dwFrequency = frequency_of(e->channel);
    o->dwChannel = (DWORD)e->channel;
    o->dw80211Type = e->channel > 14 ? 2 : 4;          /* 802.11a, 802.11g */
    o->bSecurityEnabled = (DWORD)e->secure;
}

/* kind 0: SSIDs in range, one entry each (its strongest station); 1: access points, 2: ad hoc peers,
   of the given SSID (NULL or "" for all). */
static int list_networks(CTX *c, uint8_t *list, DWORD adapter, int kind, const char *ssid)
{
    NET nets[MAX_NETS];
    BEGIN(c, 0, adapter, 1)
    if (!st.power) { rc = fail(s, "The adapter is powered off"); goto done; }
    int n = read_networks(nets);
    uint32_t count = 0;
    SSIDINFO *out = (SSIDINFO *)(list + 4);
    for (int i = 0; i < n; i++) {
        const NET *e = &nets[i];
        if ((kind == 1 && e->adhoc) || (kind == 2 && !e->adhoc) || (kind && ssid && *ssid && strcmp(ssid, e->ssid)))
            continue;
        uint32_t at = count;
        for (uint32_t j = 0; kind == 0 && j < count; j++)
            if (strcmp(out[j].szSSID, e->ssid) == 0) at = j;
        if (at < count && out[at].nSignalStrength >= e->dbm) continue;
        if (at == count) count++;
        fill_ssid(&out[at], e);
    }
    memcpy(list, &count, 4);
    END
}

EXPORT int FusionInterfaceGetWLANSSIDs(CTX *c, uint8_t *list, DWORD adapter) { return list_networks(c, list, adapter, 0, NULL); }
EXPORT int FusionInterfaceGetWLANAccessPoints(CTX *c, uint8_t *list, DWORD adapter, const char *ssid) { return list_networks(c, list, adapter, 1, ssid); }
EXPORT int FusionInterfaceGetWLANPeers(CTX *c, uint8_t *list, DWORD adapter, const char *ssid) { return list_networks(c, list, adapter, 2, ssid); }

/* ---------- adapter settings ---------- */
static int get_option(CTX *c, DWORD adapter, int o, DWORD *value)
{
    BEGIN(c, 0, adapter, 1)
    *value = st.options[o];
    END
}

static int set_option(CTX *c, DWORD adapter, int o, DWORD value)
{
    BEGIN(c, 1, adapter, 1)
    st.options[o] = value;
    END
}

#define OPTION(get, set, o) \
    EXPORT int get(CTX *c, DWORD a, DWORD *v) { return get_option(c, a, o, v); } \
    EXPORT int set(CTX *c, DWORD a, DWORD v) { return set_option(c, a, o, v); }
OPTION(FusionInterfaceGetWLANAdapterRFBand, FusionInterfaceSetWLANAdapterRFBand, O_RFBAND)
OPTION(FusionInterfaceGetWLANAdapter80211dStatus, FusionInterfaceSetWLANAdapter80211dStatus, O_80211D)
OPTION(FusionInterfaceGetIPManagementStatus, FusionInterfaceSetIPManagementStatus, O_IPMGMT)
OPTION(FusionInterfaceGetAutoTimeConfigStatus, FusionInterfaceSetAutoTimeConfigStatus, O_AUTOTIME)
OPTION(FusionInterfaceGetWLANManagement, FusionInterfaceSetWLANManagement, O_MGMT)
OPTION(FusionInterfaceGetPreAuthenticationState, FusionInterfaceSetPreAuthenticationState, O_PREAUTH)
OPTION(FusionInterfaceGetPACAutoRefreshingStatus, FusionInterfaceSetPACAutoRefreshingStatus, O_PACREFRESH)
OPTION(FusionInterfaceGetPACAutoProvisioningStatus, FusionInterfaceSetPACAutoProvisioningStatus, O_PACPROV)
OPTION(FusionInterfaceGetIPv6, FusionInterfaceSetIPv6, O_IPV6)

EXPORT int FusionInterfaceResetIPv6(CTX *c, DWORD adapter) { return set_option(c, adapter, O_IPV6, option_defaults[O_IPV6]); }

EXPORT int FusionInterfaceGetOptimizeRadio(CTX *c, ADAPTERVALUE *v) { return get_option(c, v->dwAdapterHandle, O_OPTIMIZE, &v->dwValue); }
EXPORT int FusionInterfaceSetOptimizeRadio(CTX *c, ADAPTERVALUE v) { return set_option(c, v.dwAdapterHandle, O_OPTIMIZE, v.dwValue); }
EXPORT int FusionInterfaceGetFIPSMode(CTX *c, ADAPTERVALUE *v) { return get_option(c, v->dwAdapterHandle, O_FIPS, &v->dwValue); }
EXPORT int FusionInterfaceSetFIPSMode(CTX *c, ADAPTERVALUE v) { return set_option(c, v.dwAdapterHandle, O_FIPS, v.dwValue); }

EXPORT int FusionInterfaceGetRFBandAndChannels(CTX *c, RFBANDCHANNEL *v)
{
    BEGIN(c, 0, v->dwAdapterHandle, 1)
    v->dwRFBand = st.options[O_RFBAND];
    v->dwChannelList_2_4 = st.options[O_CH24];
    v->dwChannelList_5 = st.options[O_CH5];
    END
}

EXPORT int FusionInterfaceSetRFBandAndChannels(CTX *c, RFBANDCHANNEL v)
{
    BEGIN(c, 1, v.dwAdapterHandle, 1)
    if (v.dwRFBand == 0 || v.dwRFBand > 3) { rc = fail(s, "Invalid RF band"); goto done; }
    st.options[O_RFBAND] = v.dwRFBand;
    st.options[O_CH24] = v.dwChannelList_2_4;
    st.options[O_CH5] = v.dwChannelList_5;
    END
}

EXPORT int FusionInterfaceGetWLANAdapterCountryCode(CTX *c, DWORD adapter, char *code)
{
    BEGIN(c, 0, adapter, 1)
    strcpy(code, st.country);
    END
}

EXPORT int FusionInterfaceSetWLANAdapterCountryCode(CTX *c, DWORD adapter, const char *code)
{
    BEGIN(c, 1, adapter, 1)
    if (!code || strlen(code) < 2 || strlen(code) > 3) { rc = fail(s, "Invalid country code"); goto done; }
    copystr(st.country, sizeof st.country, code);
    END
}

/* ---------- NDIS ---------- */
#define OID_BSSID 0x0D010101u
#define OID_SSID 0x0D010102u
#define OID_INFRASTRUCTURE_MODE 0x0D010108u
#define OID_BSSID_LIST_SCAN 0x0D01011Au
#define OID_NETWORK_TYPE_IN_USE 0x0D010204u
#define OID_TX_POWER_LEVEL 0x0D010205u
#define OID_RSSI 0x0D010206u
#define OID_FRAGMENTATION_THRESHOLD 0x0D010209u
#define OID_RTS_THRESHOLD 0x0D01020Au
#define OID_NUMBER_OF_ANTENNAS 0x0D01020Bu
#define OID_CONFIGURATION 0x0D010211u
#define OID_POWER_MODE 0x0D010216u
#define OID_BSSID_LIST 0x0D010217u
#define OID_STATISTICS 0x0D020212u

static void fill_config(NDIS_CONFIG *cfg, int channel)
{
    memset(cfg, 0, sizeof *cfg);
    cfg->Length = sizeof *cfg;
    cfg->BeaconPeriod = 100;
    cfg->DSConfig = channel ? frequency_of(channel) * 1000 : 0;  /* kHz */
    cfg->FHLength = 16;
}

static void put_dword(void *data, DWORD *len, DWORD v) { memcpy(data, &v, 4); *len = 4; }

EXPORT int FusionInterfaceGetNDISData(CTX *c, DWORD adapter, DWORD oid, uint8_t *data, DWORD *len)
{
    NET ap;
    BEGIN(c, 0, adapter, 1)
    if (!st.power) { rc = fail(s, "The adapter is powered off"); goto done; }
    int linked = associated(&ap);
    PROFILE *p = find_profile(st.active);
    switch (oid) {
    case OID_BSSID: memset(data, 0, 6); if (linked) memcpy(data, ap.mac, 6); *len = 6; break;
    case OID_SSID: {
        NDIS_SSID v = { 0 };
        if (linked) { v.SsidLength = (DWORD)strlen(ap.ssid); memcpy(v.Ssid, ap.ssid, v.SsidLength); }
        memcpy(data, &v, sizeof v); *len = sizeof v; break; }
    case OID_INFRASTRUCTURE_MODE: put_dword(data, len, p && p->type == 0 ? 0 : 1); break;
    case OID_NETWORK_TYPE_IN_USE: put_dword(data, len, linked && ap.channel > 14 ? 2 : 3); break;
    case OID_TX_POWER_LEVEL: put_dword(data, len, 100); break;
    case OID_RSSI: put_dword(data, len, linked ? (DWORD)ap.dbm : 0); break;
    case OID_FRAGMENTATION_THRESHOLD: put_dword(data, len, 2346); break;
    case OID_RTS_THRESHOLD: put_dword(data, len, 2347); break;
    case OID_NUMBER_OF_ANTENNAS: put_dword(data, len, 2); break;
    case OID_POWER_MODE: put_dword(data, len, 0); break;
    case OID_CONFIGURATION: { NDIS_CONFIG v; fill_config(&v, linked ? ap.channel : 0); memcpy(data, &v, sizeof v); *len = sizeof v; break; }
    case OID_STATISTICS: memset(data, 0, 24 * 8); *len = 24 * 8; break;
    case OID_BSSID_LIST_SCAN: *len = 0; break;
    case OID_BSSID_LIST: {
        uint32_t n = (uint32_t)st.nscan;
        memcpy(data, &n, 4);
        for (int i = 0; i < st.nscan; i++) {
            NDIS_BSSID_EX e;
            NET *net = &st.scan[i];
            memset(&e, 0, sizeof e);
            e.Length = sizeof e;
            memcpy(e.MacAddress, net->mac, 6);
            e.Ssid.SsidLength = (DWORD)strlen(net->ssid);
            memcpy(e.Ssid.Ssid, net->ssid, e.Ssid.SsidLength);
            e.Privacy = (DWORD)net->secure;
            e.Rssi = net->dbm;
            e.NetworkTypeInUse = net->channel > 14 ? 2 : 3;
            fill_config(&e.Configuration, net->channel);
            e.InfrastructureMode = net->adhoc ? 0 : 1;
            static const uint8_t rates[] = { 0x82, 0x84, 0x8B, 0x96, 0x0C, 0x12, 0x18, 0x24, 0x30, 0x48, 0x60, 0x6C };
            memcpy(e.SupportedRates, rates, sizeof rates);
            e.IEs[0] = 0;  /* SSID element */
            e.IEs[1] = (uint8_t)e.Ssid.SsidLength;
            memcpy(e.IEs + 2, net->ssid, e.Ssid.SsidLength);
            memcpy(data + 4 + (size_t)i * sizeof e, &e, sizeof e);
        }
        *len = 4 + (DWORD)(st.nscan * sizeof(NDIS_BSSID_EX));
        break; }
    default: rc = R_ERROR_NOT_SUPPORTED;
    }
    END
}

EXPORT int FusionInterfaceSetNDISData(CTX *c, DWORD adapter, DWORD oid, void *data, DWORD len)
{
    BEGIN(c, 0, adapter, 1)
    if (oid != OID_BSSID_LIST_SCAN) { rc = R_ERROR_NOT_SUPPORTED; goto done; }
    if (!st.power) { rc = fail(s, "The adapter is powered off"); goto done; }
    st.nscan = read_networks(st.scan);
    END
}

/* ---------- profiles ---------- */
static PROFILE *new_profile(void)
{
    if (st.nprofiles == MAX_PROFILES) return NULL;
    PROFILE *p = &st.profiles[st.nprofiles++];
    memset(p, 0, sizeof *p);
    int n = ++st.next_id;
    snprintf(p->id, sizeof p->id, "{5A1D%04X-0000-4000-8000-%012X}", n, n);
    p->enabled = 1;
    return p;
}

static int create_profile(CTX *c, BASICPROFILE *b, STATICIP *ip, AUTHSETTINGS *auth, DWORD type, WCHAR *id_out)
{
    BEGIN(c, 1, 0, 0)
    if (!b->szProfileName[0] || !b->szSSID[0]) { rc = R_ERROR_NULL_ARGUMENT_NOT_ALLOWED; goto done; }
    PROFILE *p = new_profile();
    if (!p) { rc = fail(s, "The profile list is full"); goto done; }
    p->type = type;
    copystr(p->name, sizeof p->name, b->szProfileName);
    copystr(p->ssid, sizeof p->ssid, b->szSSID);
    copystr(p->country, sizeof p->country, b->szCountryCode);
    p->addressing = b->dwIPAddressingMode;
    p->encryption = b->dwEncryptionType;
    p->authentication = auth ? auth->dwAuthenticationType : 0;
    p->ip = *ip;
    ce_utf8_to_wide(p->id, id_out, 40);
    END
}

EXPORT int FusionInterfaceCreateWLANAdhocProfile_Fusion_H_3_40_and_X_2_0(CTX *c, BASICPROFILE *b, STATICIP *ip, void *enc,
    DWORD aesMixed, DWORD mixed, DWORD performance, DWORD channel, WCHAR *id)
{
    return create_profile(c, b, ip, NULL, 0, id);
}

EXPORT int FusionInterfaceCreateWLANInfrastructureProfile_Fusion_H_3_40_and_X_2_0(CTX *c, BASICPROFILE *b, STATICIP *ip, void *enc,
    DWORD aesMixed, DWORD mixed, DWORD security, DWORD ccx, int32_t fastRoaming, DWORD performance, AUTHSETTINGS *auth, WCHAR *id)
{
    return create_profile(c, b, ip, auth, 1, id);
}

EXPORT int FusionInterfaceGetWLANProfiles(CTX *c, uint8_t *list)
{
    BEGIN(c, 0, 0, 0)
    uint32_t n = (uint32_t)st.nprofiles;
    memcpy(list, &n, 4);
    for (int i = 0; i < st.nprofiles; i++) {
        WLANPROFILE w;
        memset(&w, 0, sizeof w);
        w.dwProfileType = st.profiles[i].type;
        copystr(w.szProfileName, sizeof w.szProfileName, st.profiles[i].name);
        copystr(w.szProfileID, sizeof w.szProfileID, st.profiles[i].id);
        w.dwSSIDPriority = (DWORD)i + 1;
        w.dwProfileOperationalStatus = st.profiles[i].enabled;
        w.dwCurrentAdapterHandle = ADAPTER;
        memcpy(list + 4 + (size_t)i * sizeof w, &w, sizeof w);
    }
    END
}

static void remove_profile(PROFILE *p)
{
    if (strcmp(st.active, p->id) == 0) st.active[0] = 0;
    int i = (int)(p - st.profiles);
    memmove(p, p + 1, (size_t)(st.nprofiles - i - 1) * sizeof *p);
    st.nprofiles--;
}

static int profile_arg(SESSION *s, const char *id, PROFILE **p)
{
    if (!id || !*id) return R_ERROR_PROFILEID_NULL;
    *p = find_profile(id);
    return *p ? R_SUCCESS : fail(s, "Profile not found");
}

EXPORT int FusionInterfaceDeleteWLANProfile(CTX *c, const char *id)
{
    PROFILE *p;
    BEGIN(c, 1, 0, 0)
    if (!(rc = profile_arg(s, id, &p))) remove_profile(p);
    END
}

EXPORT int FusionInterfaceDeleteAllWLANProfiles(CTX *c)
{
    BEGIN(c, 1, 0, 0)
    st.nprofiles = 0;
    st.active[0] = 0;
    END
}

/* Priority: 0 no change, 1 highest, 2 lowest, 3 up, 4 down; status: 0 no change, 1 disable, 2 enable. */
EXPORT int FusionInterfaceSetWLANProfileAttributes(CTX *c, const char *id, DWORD priority, DWORD status)
{
    PROFILE *p;
    BEGIN(c, 1, 0, 0)
    if ((rc = profile_arg(s, id, &p))) goto done;
    if (priority > 4 || status > 2) { rc = fail(s, "Invalid profile attribute"); goto done; }
    if (status) p->enabled = status == 2;
    int i = (int)(p - st.profiles);
    int to = priority == 1 ? 0 : priority == 2 ? st.nprofiles - 1 : priority == 3 ? (i ? i - 1 : 0)
           : priority == 4 ? (i < st.nprofiles - 1 ? i + 1 : i) : i;
    PROFILE moved = *p;
    if (to < i) memmove(&st.profiles[to + 1], &st.profiles[to], (size_t)(i - to) * sizeof moved);
    if (to > i) memmove(&st.profiles[i], &st.profiles[i + 1], (size_t)(to - i) * sizeof moved);
    st.profiles[to] = moved;
    END
}

EXPORT int FusionInterfaceConnectToWLANProfile(CTX *c, const char *id, DWORD persistent)
{
    PROFILE *p;
    BEGIN(c, 1, 0, 0)
    if ((rc = profile_arg(s, id, &p))) goto done;
    if (!p->enabled) { rc = fail(s, "The profile is disabled"); goto done; }
    copystr(st.active, sizeof st.active, p->id);
    st.persistent = persistent != 0;
    rc = R_REQUEST_QUEUED_FOR_SUBMISSION;
    END
}

EXPORT int FusionInterfaceCancelWLANConnectionPersistence(CTX *c)
{
    BEGIN(c, 1, 0, 0)
    st.persistent = 0;
    END
}

EXPORT int FusionInterfaceGetActiveWLANProfile(CTX *c, DWORD adapter, PROFILEIDENTITY *out)
{
    BEGIN(c, 0, adapter, 1)
    copystr(out->szProfileID, sizeof out->szProfileID, st.power ? st.active : "");
    END
}

/* ---------- files: export and import (format 0 text "Key=value" lines, 1 XML elements) ---------- */
static FILE *open_file(SESSION *s, const char *dir, const char *name, const char *mode, int *rc)
{
    char path[600];
    size_t n = strlen(dir);
    snprintf(path, sizeof path, "%s%s%s", dir, n && dir[n - 1] != '/' && dir[n - 1] != '\\' ? "/" : "", name);
    FILE *f = name[0] ? fopen(path, mode) : NULL;
    *rc = f ? R_SUCCESS : fail(s, "Cannot open the file");
    return f;
}

/* A profile's fields: ID, name, SSID, type, enabled, country, IP addressing mode, the eight static IP addresses
   (comma-separated), encryption type, authentication type. */
static void write_profile(FILE *f, DWORD format, PROFILE *p)
{
    char ip[sizeof p->ip] = "";
    for (int i = 0; i < 8; i++) snprintf(ip + strlen(ip), sizeof ip - strlen(ip), "%s%s", i ? "," : "", p->ip.addr[i]);
    if (format == 1)
        fprintf(f, "  <Profile ID=\"%s\" Name=\"%s\" SSID=\"%s\" Type=\"%u\" Enabled=\"%u\" Country=\"%s\" Addressing=\"%u\" IP=\"%s\" Encryption=\"%u\" Authentication=\"%u\"/>\n",
            p->id, p->name, p->ssid, p->type, p->enabled, p->country, p->addressing, ip, p->encryption, p->authentication);
    else
        fprintf(f, "Profile=%s;%s;%s;%u;%u;%s;%u;%s;%u;%u\n", p->id, p->name, p->ssid, p->type, p->enabled, p->country, p->addressing, ip, p->encryption, p->authentication);
}

static void write_options(FILE *f, DWORD format)
{
    for (int i = 0; i < O_COUNT; i++)
        fprintf(f, format == 1 ? "  <Option Name=\"%s\" Value=\"%u\"/>\n" : "%s=%u\n", option_names[i], st.options[i]);
    fprintf(f, format == 1 ? "  <Option Name=\"CountryCode\" Value=\"%s\"/>\n" : "CountryCode=%s\n", st.country);
}

/* Reads "Key=value" or <Element Key="value" ...>: the name/value of an option, the fields of a profile. */
static int xml_attr(const char *line, const char *key, char *out, size_t size)
{
    char pat[32];
    snprintf(pat, sizeof pat, " %s=\"", key);
    const char *p = strstr(line, pat);
    if (!p) return -1;
    p += strlen(pat);
    size_t n = strcspn(p, "\"");
    snprintf(out, size, "%.*s", (int)n, p);
    return 0;
}

static int read_file(FILE *f, int profiles, int options, int single)
{
    char line[1024], name[64], value[200], field[10][sizeof(STATICIP)];
    int count = 0;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "\r\n")] = 0;
        int is_profile = 0;
        if (strstr(line, "<Profile ")) {
            const char *keys[10] = { "ID", "Name", "SSID", "Type", "Enabled", "Country", "Addressing", "IP", "Encryption", "Authentication" };
            for (int i = 0; i < 10; i++) if (xml_attr(line, keys[i], field[i], sizeof field[i])) field[i][0] = 0;
            is_profile = 1;
        } else if (!strncmp(line, "Profile=", 8)) {
            char *p = line + 8;
            for (int i = 0; i < 10; i++) { size_t n = strcspn(p, ";"); snprintf(field[i], sizeof field[i], "%.*s", (int)n, p); p += n; if (*p) p++; }
            is_profile = 1;
        } else if (options) {
            if (strstr(line, "<Option ")) { if (xml_attr(line, "Name", name, sizeof name) || xml_attr(line, "Value", value, sizeof value)) continue; }
            else { char *eq = strchr(line, '='); if (!eq) continue; snprintf(name, sizeof name, "%.*s", (int)(eq - line), line); copystr(value, sizeof value, eq + 1); }
            if (!strcmp(name, "CountryCode")) copystr(st.country, sizeof st.country, value);
            for (int i = 0; i < O_COUNT; i++) if (!strcmp(name, option_names[i])) st.options[i] = (DWORD)strtoul(value, NULL, 0);
            count++;
        }
        if (is_profile && profiles && !(single && count)) {
            PROFILE *p = find_profile(field[0]);
            if (!p && (p = new_profile()) && field[0][0]) copystr(p->id, sizeof p->id, field[0]);
            if (!p) continue;
            copystr(p->name, sizeof p->name, field[1]);
            copystr(p->ssid, sizeof p->ssid, field[2]);
            p->type = (DWORD)atoi(field[3]);
            p->enabled = (DWORD)atoi(field[4]);
            copystr(p->country, sizeof p->country, field[5]);
            p->addressing = (DWORD)atoi(field[6]);
            char *ip = field[7];
            for (int i = 0; i < 8; i++) { size_t n = strcspn(ip, ","); snprintf(p->ip.addr[i], 16, "%.*s", (int)n, ip); ip += n; if (*ip) ip++; }
            p->encryption = (DWORD)atoi(field[8]);
            p->authentication = (DWORD)atoi(field[9]);
            count++;
        }
    }
    return count;
}

static void xml_begin(FILE *f, DWORD format, const char *root) { if (format == 1) fprintf(f, "<?xml version=\"1.0\"?>\n<%s>\n", root); }
static void xml_end(FILE *f, DWORD format, const char *root) { if (format == 1) fprintf(f, "</%s>\n", root); }

/* Profiles: mode 0 the one profile named by ID, 1 and 2 all profiles. */
EXPORT int FusionInterfaceDataExportWLANProfiles(CTX *c, EXPORTPROFILE *e)
{
    PROFILE *one = NULL;
    BEGIN(c, 0, 0, 0)
    if (e->dwFlag == 0 && (rc = profile_arg(s, e->szProfileID, &one))) goto done;
    FILE *f = open_file(s, e->szFilePath, e->szFileName, "w", &rc);
    if (!f) goto done;
    xml_begin(f, e->dwOutputFormat, "Profiles");
    for (int i = 0; i < st.nprofiles; i++) if (!one || one == &st.profiles[i]) write_profile(f, e->dwOutputFormat, &st.profiles[i]);
    xml_end(f, e->dwOutputFormat, "Profiles");
    fclose(f);
    END
}

EXPORT int FusionInterfaceDataImportWLANProfiles(CTX *c, IMPORTPROFILE *e)
{
    BEGIN(c, 1, 0, 0)
    FILE *f = open_file(s, e->szFilePath, e->szFileName, "r", &rc);
    if (!f) goto done;
    if (read_file(f, 1, 0, e->dwFlag == 0) == 0) rc = fail(s, "No profile in the file");
    fclose(f);
    END
}

static int export_config(CTX *c, EXPORTIMPORT *e, int store)
{
    BEGIN(c, 0, 0, 0)
    FILE *f = open_file(s, e->szFilePath, e->szFileName, "w", &rc);
    if (!f) goto done;
    xml_begin(f, e->dwOutputFormat, store ? "DataStore" : "Options");
    write_options(f, e->dwOutputFormat);
    for (int i = 0; store && i < st.nprofiles; i++) write_profile(f, e->dwOutputFormat, &st.profiles[i]);
    xml_end(f, e->dwOutputFormat, store ? "DataStore" : "Options");
    fclose(f);
    END
}

static int import_config(CTX *c, EXPORTIMPORT *e, int store)
{
    BEGIN(c, 1, 0, 0)
    FILE *f = open_file(s, e->szFilePath, e->szFileName, "r", &rc);
    if (!f) goto done;
    if (store) { st.nprofiles = 0; st.active[0] = 0; }
    if (read_file(f, store, 1, 0) == 0) rc = fail(s, "Nothing to import in the file");
    fclose(f);
    END
}

EXPORT int FusionInterfaceDataExportWLANOptions(CTX *c, EXPORTIMPORT *e) { return export_config(c, e, 0); }
EXPORT int FusionInterfaceDataImportWLANOptions(CTX *c, EXPORTIMPORT *e) { return import_config(c, e, 0); }
EXPORT int FusionInterfaceDataExportWLANStore(CTX *c, EXPORTIMPORT *e) { return export_config(c, e, 1); }
EXPORT int FusionInterfaceDataImportWLANStore(CTX *c, EXPORTIMPORT *e) { return import_config(c, e, 1); }

EXPORT int FusionInterfaceResetOptions(CTX *c)
{
    BEGIN(c, 1, 0, 0)
    reset_options();
    END
}

EXPORT int FusionInterfaceResetFusionDataStore(CTX *c)
{
    BEGIN(c, 1, 0, 0)
    reset_options();
    st.nprofiles = 0;
    st.active[0] = 0;
    st.npacs = 0;
    END
}

/* PAC files: the file must exist; an already imported one is replaced only when overwriting is asked for. */
EXPORT int FusionInterfaceImportPAC(CTX *c, IMPORTPAC *pac)
{
    BEGIN(c, 1, 0, 0)
    if (!pac->szFileName[0]) { rc = R_ERROR_FILENAME_NULL; goto done; }
    FILE *f = fopen(pac->szFileName, "r");
    if (!f) { rc = fail(s, "Cannot open the PAC file"); goto done; }
    fclose(f);
    for (int i = 0; i < st.npacs; i++)
        if (!strcmp(st.pacs[i], pac->szFileName)) { if (!pac->bOverwriteExisting) rc = fail(s, "The PAC already exists"); goto done; }
    if (st.npacs == 16) { rc = fail(s, "The PAC store is full"); goto done; }
    copystr(st.pacs[st.npacs++], 256, pac->szFileName);
    END
}

/* Access control: LOCK locks the configuration with the password, UNLOCK unlocks it with the same password. */
EXPORT int FusionInterfaceAccessControlAll(CTX *c, ACCESSCONTROL *ac)
{
    BEGIN(c, 0, 0, 0)
    if (s->stats) { rc = R_ERROR_INVALID_ACCESS_TYPE; goto done; }
    if (strlen(ac->szPassword) > 64) { rc = R_FINTRF_ERROR_AC_PASSWORD_LENGTH_HIGHER_THAN_64; goto done; }
    if (ac->dwLockOp == LOCK) {
        if (st.locked) { rc = fail(s, "The configuration is locked"); goto done; }
        st.locked = 1;
        copystr(st.lock_password, sizeof st.lock_password, ac->szPassword);
    } else if (ac->dwLockOp == UNLOCK) {
        if (st.locked && strcmp(st.lock_password, ac->szPassword)) { rc = fail(s, "Wrong password"); goto done; }
        st.locked = 0;
    } else
        rc = R_ERROR_NOT_SUPPORTED;
    END
}

/* ---------- user credentials ---------- */
EXPORT int FusionInterfaceUserCredentialWLANOverride_3(CTX *c, USERCRED3 *u)
{
    BEGIN(c, 1, 0, 0)
    if (strlen(u->identity) > 64) rc = R_ERROR_USERCREDS_IDENTITY_LENGTH_HIGHER_THAN_64;
    else if (strlen(u->domain) > 64) rc = R_ERROR_USERCREDS_DOMAIN_LENGTH_HIGHER_THAN_64;
    else if (strlen(u->password) > 64) rc = R_ERROR_USERCREDS_PASSWORD_LENGTH_HIGHER_THAN_64;
    else if (strlen(u->certHash) > 64) rc = R_FINTRF_ERROR_USERCERTIFICATE_HASH_LENGTH_HIGHER_THAN_65;
    else { st.creds = *u; st.creds_set = 1; }
    END
}

EXPORT int FusionInterfaceUserCredentialWLANReset(CTX *c)
{
    BEGIN(c, 1, 0, 0)
    if (!st.creds_set) { rc = fail(s, "No user credentials to reset"); goto done; }
    memset(&st.creds, 0, sizeof st.creds);
    st.creds_set = 0;
    END
}
