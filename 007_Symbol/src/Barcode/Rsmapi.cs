/*
 * Exposes a reader's remote configuration attributes as one typed object per attribute, and every
 * object shares a single RSMMarshal built from the reader's handle. The RSMAPI constructor creates
 * each attribute object and records it in a master list. It then asks the marshal which attribute
 * numbers the device reports and marks each object supported or not. Each subclass of RSMAttrib
 * fixes its ATTRIB_TYPE and ATTRIB_NUMBER and exposes value properties that call the shared base
 * helpers. Those helpers move raw byte arrays through the marshal and convert them to and from
 * bool, byte, UInt16, string or byte[] according to the type. Current values are fetched from the
 * device on every get, while default values are fetched once and then kept in fields.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Symbol.Barcode
{
    /// <summary>
    /// Container that owns one object for each configurable attribute and the list of those the
    /// device reports. Callers reach attributes through the typed properties or through
    /// SupportedAttribs. Reading a property only hands out the stored object; the device is
    /// contacted when a value property on that object is used.
    /// </summary>
    public class RSMAPI
    {
        
        /// <summary>
        /// Reader passed to the constructor; its m_hReader handle is what the marshal below is
        /// built from.
        /// </summary>
        private Reader m_clsReader = null;
        
        
        /// <summary>
        /// Single marshal handed to every attribute object. Because each attribute copies
        /// m_ArraySubType from it right after its own GetAttrib call, the sub type an attribute
        /// records depends on that call happening immediately before the copy.
        /// </summary>
        private RSMMarshal m_clsMarshal;
        
        
        /// <summary>
        /// Each attribute field from here down is created exactly once in the constructor and
        /// returned unchanged by its matching property, so all callers share one instance per
        /// attribute, including its cached defaults.
        /// </summary>
        private rsmModelNumber m_clsModelNumber;
        
        
        private rsmSerialNumber m_clsSerialNumber;
        
        
        private rsmDateofManufacture m_clsDateofManufacture;
        
        
        private rsmDateofService m_clsDateofService;

        
        private rsmBluetoothAddress m_clsBluetoothAddress;
        
        
        private rsmBluetoothAuthentication m_clsBluetoothAuthentication;
        
        
        private rsmBluetoothEncryption m_clsBluetoothEncryption;
        
        
        private rsmBluetoothPINCode m_clsBluetoothPINCode;
        
        
        private rsmReconnectAttempts m_clsReconnectAttempts;
        
        
        private rsmBeeponReconnectAttempt m_clsBeeponReconnectAttempt;
        
        
        private rsmHIDAutoReconnect m_clsHIDAutoReconnect;
        
        
        private rsmBluetoothFriendlyName m_clsBluetoothFriendlyName;
        
        
        private rsmPINCodeType m_clsPINCodeType;
        
        
        private rsmBluetoothInquiryMode m_clsBluetoothInquiryMode;

        
        private rsmMemsEnable m_clsMemsEnable;
        
        
        private rsmProximityEnable m_clsProximityEnable;
        
        
        private rsmProximityDistance m_clsProximityDistance;
        
        
        private rsmPagingEnable m_clsPagingEnable;
        
        
        private rsmPagingBeepSequence m_clsPagingBeepSequence;
        
        
        private rsmLowBatteryIndicationEnable m_clsLowBatteryIndicationEnable;
        
        
        private rsmScantriggerWakeupEnable m_clsScantriggerWakeupEnable;
        
        
        private rsmBluetoothAutoReconnect m_clsBluetoothAutoReconnect;
        
        
        private rsmLowBatteryIndicationCycle m_clsLowBatteryIndicationCycle;
        
        
        private rsmPreferredWirelessHost m_clsPreferredWirelessHost;
        
        
        private rsmPagingActivate m_clsPagingActivate;
        
        
        private rsmFirmwareVersion m_clsFirmwareVersion;
        
        
        private rsmDeviceClass m_clsDeviceClass;
        
        
        private rsmBatteryStatus m_clsBatteryStatus;
        
        
        private rsmBatteryCapacity m_clsBatteryCapacity;
        
        
        private rsmBatteryID m_clsBatteryID;
        
        
        private rsmHardwareVersion m_clsHardwareVersion;
        
        
        private rsmScanlineWidth m_clsScanlineWidth;
        
        
        private rsmBluetoothDisconnect m_clsBluetoothDisconnect;
        
        
        private rsmBluetoothUnPair m_clsBluetoothUnPair;
        
        
        private rsmGoodScansDelay m_clsGoodScansDelay;
        
        
        private rsmProximityContinuousEnable m_clsProximityContinuousEnable;
        
        
        private rsmExclusiveCode128Enable m_clsExclusiveCode128Enable;
        
        
        private rsmDisableGoodDecodeLEDBeep m_clsDisableGoodDecodeLEDBeep;
        
        
        private rsmForcePairingSave m_clsForcePairingSave;
        
        
        /// <summary>
        /// Every attribute object in construction order. GetSupportedAttributes walks only this
        /// list, so an attribute that is constructed but not added here is never marked supported
        /// and never shows up in SupportedAttribs.
        /// </summary>
        private ArrayList m_arrAllAttribs;

        
        /// <summary>
        /// Subset of m_arrAllAttribs whose numbers the device reported, kept in the same relative
        /// order; rebuilt from scratch on each GetSupportedAttributes call.
        /// </summary>
        private ArrayList m_arSupportedAttribs;
        
        
        /// <summary>
        /// Builds the marshal from the reader's handle, creates every attribute against that one
        /// marshal, then queries support. The query must come last because GetSupportedAttributes
        /// only inspects objects already in m_arrAllAttribs. A null reader fails at the m_hReader
        /// access before any attribute exists.
        /// </summary>
        internal RSMAPI(Reader reader)
        {
            m_clsReader = reader;
            // Created before any attribute, because each attribute constructor stores this
            // reference and uses it for all later reads and writes.
            m_clsMarshal = new RSMMarshal(m_clsReader.m_hReader);
            m_arrAllAttribs = new ArrayList();

            // Construction and Add come in pairs throughout this block. Adding an attribute needs
            // a field, both lines here and a property; its place in this sequence fixes its place
            // in SupportedAttribs.
            m_clsModelNumber = new rsmModelNumber(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsModelNumber);
            m_clsSerialNumber = new rsmSerialNumber(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsSerialNumber);
            m_clsDateofManufacture = new rsmDateofManufacture(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsDateofManufacture);
            m_clsDateofService = new rsmDateofService(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsDateofService);
            m_clsBluetoothAddress = new rsmBluetoothAddress(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothAddress);
            m_clsBluetoothAuthentication = new rsmBluetoothAuthentication(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothAuthentication);
            m_clsBluetoothEncryption = new rsmBluetoothEncryption(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothEncryption);
            m_clsBluetoothPINCode = new rsmBluetoothPINCode(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothPINCode);
            m_clsReconnectAttempts = new rsmReconnectAttempts(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsReconnectAttempts);
            m_clsBeeponReconnectAttempt = new rsmBeeponReconnectAttempt(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBeeponReconnectAttempt);
            m_clsHIDAutoReconnect = new rsmHIDAutoReconnect(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsHIDAutoReconnect);
            m_clsBluetoothFriendlyName = new rsmBluetoothFriendlyName(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothFriendlyName);
            m_clsPINCodeType = new rsmPINCodeType(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsPINCodeType);
            m_clsBluetoothInquiryMode = new rsmBluetoothInquiryMode(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothInquiryMode);
            m_clsMemsEnable = new rsmMemsEnable(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsMemsEnable);
            m_clsProximityEnable = new rsmProximityEnable(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsProximityEnable);
            m_clsProximityDistance = new rsmProximityDistance(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsProximityDistance);
            m_clsPagingEnable = new rsmPagingEnable(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsPagingEnable);
            m_clsPagingBeepSequence = new rsmPagingBeepSequence(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsPagingBeepSequence);
            m_clsLowBatteryIndicationEnable = new rsmLowBatteryIndicationEnable(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsLowBatteryIndicationEnable);
            m_clsScantriggerWakeupEnable = new rsmScantriggerWakeupEnable(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsScantriggerWakeupEnable);
            m_clsBluetoothAutoReconnect = new rsmBluetoothAutoReconnect(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothAutoReconnect);
            m_clsLowBatteryIndicationCycle = new rsmLowBatteryIndicationCycle(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsLowBatteryIndicationCycle);
            m_clsPreferredWirelessHost = new rsmPreferredWirelessHost(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsPreferredWirelessHost);
            m_clsPagingActivate = new rsmPagingActivate(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsPagingActivate);
            m_clsFirmwareVersion = new rsmFirmwareVersion(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsFirmwareVersion);
            m_clsDeviceClass = new rsmDeviceClass(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsDeviceClass);
            m_clsBatteryStatus = new rsmBatteryStatus(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBatteryStatus);
            m_clsBatteryCapacity = new rsmBatteryCapacity(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBatteryCapacity);
            m_clsBatteryID = new rsmBatteryID(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBatteryID);
            m_clsHardwareVersion = new rsmHardwareVersion(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsHardwareVersion);
            m_clsScanlineWidth = new rsmScanlineWidth(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsScanlineWidth);
            m_clsBluetoothDisconnect = new rsmBluetoothDisconnect(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothDisconnect);
            m_clsBluetoothUnPair = new rsmBluetoothUnPair(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsBluetoothUnPair);
            m_clsGoodScansDelay = new rsmGoodScansDelay(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsGoodScansDelay);
            m_clsProximityContinuousEnable = new rsmProximityContinuousEnable(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsProximityContinuousEnable);
            m_clsExclusiveCode128Enable = new rsmExclusiveCode128Enable(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsExclusiveCode128Enable);
            m_clsDisableGoodDecodeLEDBeep = new rsmDisableGoodDecodeLEDBeep(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsDisableGoodDecodeLEDBeep);
            m_clsForcePairingSave = new rsmForcePairingSave(m_clsMarshal);
            m_arrAllAttribs.Add(m_clsForcePairingSave);

            // Fills IsSupported on every attribute; before this line runs every object reports
            // false, since bool fields start false.
            GetSupportedAttributes();
        }

        
        /// <summary>
        /// Makes a new typed array from the supported list on each get, so changing the returned
        /// array leaves the list alone. The elements are the same objects the individual properties
        /// return, so their cached values are shared.
        /// </summary>
        public RSMAttrib[] SupportedAttribs
        {
            get
            {
                // ArrayList.ToArray with a Type produces an array of that element type, which is
                // why the explicit cast to RSMAttrib[] succeeds rather than failing as an object[]
                // would.
                return (RSMAPI.RSMAttrib[])m_arSupportedAttribs.ToArray(typeof(RSMAPI.RSMAttrib));
            }
        }
        
        
        /// <summary>
        /// Each property from here to the end of the list returns the instance made in the
        /// constructor without contacting the device and without checking IsSupported.
        /// </summary>
        public rsmModelNumber ModelNumber
        {
            get
            {
                return m_clsModelNumber;
            }
        }
        
        
        public rsmSerialNumber SerialNumber
        {
            get
            {
                return m_clsSerialNumber;
            }
        }
        
        
        public rsmDateofManufacture DateofManufacture
        {
            get
            {
                return m_clsDateofManufacture;
            }
        }
        
        
        public rsmDateofService DateofService
        {
            get
            {
                return m_clsDateofService;
            }
        }
        
        
        public rsmBluetoothAddress BluetoothAddress
        {
            get
            {
                return m_clsBluetoothAddress;
            }
        }
        
        
        public rsmBluetoothAuthentication BluetoothAuthentication
        {
            get
            {
                return m_clsBluetoothAuthentication;
            }
        }
        
        
        public rsmBluetoothEncryption BluetoothEncryption
        {
            get
            {
                return m_clsBluetoothEncryption;
            }
        }

        
        public rsmBluetoothPINCode BluetoothPINCode
        {
            get
            {
                return m_clsBluetoothPINCode;
            }
        }
        
        
        public rsmReconnectAttempts ReconnectAttempts
        {
            get
            {
                return m_clsReconnectAttempts;
            }
        }
        
        
        public rsmBeeponReconnectAttempt BeeponReconnectAttempt
        {
            get
            {
                return m_clsBeeponReconnectAttempt;
            }
        }
        
        
        public rsmHIDAutoReconnect HIDAutoReconnect
        {
            get
            {
                return m_clsHIDAutoReconnect;
            }
        }
        
        
        public rsmBluetoothFriendlyName BluetoothFriendlyName
        {
            get
            {
                return m_clsBluetoothFriendlyName;
            }
        }
        
        
        public rsmPINCodeType PINCodeType
        {
            get
            {
                return m_clsPINCodeType;
            }
        }
        
        
        public rsmBluetoothInquiryMode BluetoothInquiryMode
        {
            get
            {
                return m_clsBluetoothInquiryMode;
            }
        }
        
        
        public rsmMemsEnable MemsEnable
        {
            get
            {
                return m_clsMemsEnable;
            }
        }
        
        
        public rsmProximityEnable ProximityEnable
        {
            get
            {
                return m_clsProximityEnable;
            }
        }
        
        
        public rsmProximityDistance ProximityDistance
        {
            get
            {
                return m_clsProximityDistance;
            }
        }
        
        
        public rsmPagingEnable PagingEnable
        {
            get
            {
                return m_clsPagingEnable;
            }
        }
        
        
        public rsmPagingBeepSequence PagingBeepSequence
        {
            get
            {
                return m_clsPagingBeepSequence;
            }
        }
        
        
        public rsmLowBatteryIndicationEnable LowBatteryIndicationEnable
        {
            get
            {
                return m_clsLowBatteryIndicationEnable;
            }
        }
        
        
        public rsmScantriggerWakeupEnable ScantriggerWakeupEnable
        {
            get
            {
                return m_clsScantriggerWakeupEnable;
            }
        }
        
        
        public rsmBluetoothAutoReconnect BluetoothAutoReconnect
        {
            get
            {
                return m_clsBluetoothAutoReconnect;
            }
        }
        
        
        public rsmLowBatteryIndicationCycle LowBatteryIndicationCycle
        {
            get
            {
                return m_clsLowBatteryIndicationCycle;
            }
        }
        
        
        public rsmPreferredWirelessHost PreferredWirelessHost
        {
            get
            {
                return m_clsPreferredWirelessHost;
            }
        }
        
        
        public rsmPagingActivate PagingActivate
        {
            get
            {
                return m_clsPagingActivate;
            }
        }
        
        
        /// <summary>
        /// Read-only string attribute object; its value getters decode UTF-16 text from the device.
        /// </summary>
        public rsmFirmwareVersion FirmwareVersion
        {
            get
            {
                return m_clsFirmwareVersion;
            }
        }
        
        
        public rsmDeviceClass DeviceClass
        {
            get
            {
                return m_clsDeviceClass;
            }
        }
        
        
        public rsmBatteryStatus BatteryStatus
        {
            get
            {
                return m_clsBatteryStatus;
            }
        }
        
        
        public rsmBatteryCapacity BatteryCapacity
        {
            get
            {
                return m_clsBatteryCapacity;
            }
        }
        
        
        public rsmBatteryID BatteryID
        {
            get
            {
                return m_clsBatteryID;
            }
        }
        
        
        public rsmHardwareVersion HardwareVersion
        {
            get
            {
                return m_clsHardwareVersion;
            }
        }
        
        
        public rsmScanlineWidth ScanlineWidth
        {
            get
            {
                return m_clsScanlineWidth;
            }
        }
        
        
        public rsmBluetoothDisconnect BluetoothDisconnect
        {
            get
            {
                return m_clsBluetoothDisconnect;
            }
        }
        
        
        public rsmBluetoothUnPair BluetoothUnPair
        {
            get
            {
                return m_clsBluetoothUnPair;
            }
        }
        
        
        public rsmGoodScansDelay GoodScansDelay
        {
            get
            {
                return m_clsGoodScansDelay;
            }
        }
        
        
        public rsmProximityContinuousEnable ProximityContinuousEnable
        {
            get
            {
                return m_clsProximityContinuousEnable;
            }
        }
        
        
        public rsmExclusiveCode128Enable ExclusiveCode128Enable
        {
            get
            {
                return m_clsExclusiveCode128Enable;
            }
        }
        
        
        public rsmDisableGoodDecodeLEDBeep DisableGoodDecodeLEDBeep
        {
            get
            {
                return m_clsDisableGoodDecodeLEDBeep;
            }
        }
        
        
        /// <summary>
        /// Last attribute property; like the others it returns the constructor's instance
        /// regardless of whether the device reported this attribute.
        /// </summary>
        public rsmForcePairingSave ForcePairingSave
        {
            get
            {
                return m_clsForcePairingSave;
            }
        }

        
        /// <summary>
        /// Asks the marshal for the attribute numbers the device reports, then for each known
        /// attribute sets m_bIsSupported by membership and collects the supported ones. Being
        /// internal and rebuilding both the flags and the list, it can be called again later to
        /// refresh them.
        /// </summary>
        internal void GetSupportedAttributes()
        {
            // Wraps whatever collection the marshal returns so Contains can be used.
            // ArrayList.Contains compares with Equals, so a boxed AttribNumber matches only an
            // element of that same type holding the same value.
            ArrayList arrTempValue = new ArrayList(m_clsMarshal.GetAllAttribs());
            // A fresh list is made before the loop so a repeated call drops attributes the device
            // no longer reports instead of keeping stale entries.
            m_arSupportedAttribs = new ArrayList();

            // Walks in construction order. For example, if the device reports only the model and
            // serial numbers, those two objects get true, every other object gets false, and the
            // list ends up holding exactly those two in that order.
            for (int iAttribIndex = 0; iAttribIndex < m_arrAllAttribs.Count; iAttribIndex++)
            {
                ((RSMAttrib)m_arrAllAttribs[iAttribIndex]).m_bIsSupported
                    = arrTempValue.Contains(((RSMAttrib)m_arrAllAttribs[iAttribIndex]).AttribNumber);

                // Reads back the flag just set, so the list and the flags cannot disagree after
                // the loop.
                if (((RSMAttrib)m_arrAllAttribs[iAttribIndex]).m_bIsSupported)
                {
                    m_arSupportedAttribs.Add((RSMAttrib)m_arrAllAttribs[iAttribIndex]);
                }
            }
        }

        
        /// <summary>
        /// Common base for every attribute. It holds the attribute number and type, three raw byte
        /// buffers for the current, factory default and custom default values, and the marshal that
        /// moves them. Subclasses set number, type and marshal in their constructors and expose
        /// typed properties that call GetRSMAttributeValue and SetRSMAttributeValue.
        /// </summary>
        public abstract class RSMAttrib
        {
            
            /// <summary>
            /// Written only by RSMAPI.GetSupportedAttributes; false until that runs.
            /// </summary>
            internal bool m_bIsSupported;
            
            
            /// <summary>
            /// Identifies the attribute to the marshal in every GetAttrib and SetAttrib call, and
            /// is the value GetSupportedAttributes looks for in the device's list.
            /// </summary>
            internal ATTRIB_NUMBER m_AttribNumber;
            
            
            /// <summary>
            /// Selects the branch in both converters, so it must agree with the CLR type the
            /// subclass casts to and from: FLAG with Boolean, BYTE and ACTION with byte, USHORT
            /// with UInt16, STRING with string, ARRAY with byte[].
            /// </summary>
            internal ATTRIB_TYPE m_AttribType;
            
            
            /// <summary>
            /// Raw bytes of the last current read or the last value prepared for writing;
            /// SetRSMAttributeValue overwrites it before sending, so after a set it holds the
            /// encoded new value.
            /// </summary>
            internal byte[] m_ValueCurrent;
            
            
            /// <summary>
            /// Raw bytes from the most recent factory default read; filled only by
            /// GetRSMAttributeValue.
            /// </summary>
            internal byte[] m_ValueFactoryDefault;
            
            
            /// <summary>
            /// Raw bytes from the most recent custom default read; also filled only by
            /// GetRSMAttributeValue.
            /// </summary>
            internal byte[] m_ValueCustomDefault;
            
            
            /// <summary>
            /// Shared with every other attribute of the same RSMAPI; the subclass constructor must
            /// set it before any value property is used.
            /// </summary>
            internal RSMMarshal m_clsMarshal;
            
            
            /// <summary>
            /// Sub type the marshal reported after the latest read of any of this attribute's three
            /// values. It starts as UNTYPED, which rsmBluetoothAddress.AttribSubType treats as not
            /// read yet.
            /// </summary>
            internal ATTRIB_TYPE m_AttribSubType;

            
            /// <summary>
            /// Only the sub type is set here; the number, type and marshal are assigned by each
            /// subclass constructor, which runs after this one.
            /// </summary>
            internal RSMAttrib()
            {
                m_AttribSubType = ATTRIB_TYPE.UNTYPED;
            }

            
            /// <summary>
            /// Reflects the device's list as of the last GetSupportedAttributes call; the value
            /// properties do not consult it before reading or writing.
            /// </summary>
            public bool IsSupported
            {
                get
                {
                    return m_bIsSupported;
                }
            }
            
            
            public ATTRIB_NUMBER AttribNumber
            {
                get
                {
                    return m_AttribNumber;
                }
            }
            
            
            public ATTRIB_TYPE AttribType
            {
                get
                {
                    return m_AttribType;
                }
            }
           

            /// <summary>
            /// Reads one of the three values from the device into its matching buffer, records the
            /// marshal's sub type, and returns the bytes converted according to m_AttribType. Any
            /// value type other than CURRENT and CUSTOM_DEFAULT is stored in the factory default
            /// buffer.
            /// </summary>
            internal object GetRSMAttributeValue(ATTRIB_VALUE_TYPE eATTRIBValueType)
            {
                // get specified type -> default or current
                if (ATTRIB_VALUE_TYPE.CURRENT == eATTRIBValueType)
                    m_ValueCurrent = m_clsMarshal.GetAttrib(m_AttribNumber, eATTRIBValueType);
                else if (ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT == eATTRIBValueType)
                    m_ValueCustomDefault = m_clsMarshal.GetAttrib(m_AttribNumber, eATTRIBValueType);
                else
                    m_ValueFactoryDefault = m_clsMarshal.GetAttrib(m_AttribNumber, eATTRIBValueType);


                // Must follow the GetAttrib call so the sub type describes the buffer just read
                // and not an earlier read made by another attribute through the shared marshal.
                m_AttribSubType = m_clsMarshal.m_ArraySubType;

                // Passing the same value type lets the converter pick the buffer that was just
                // filled.
                return ConvertByteArrToType(eATTRIBValueType);
            }

            
            /// <summary>
            /// Encodes the value into m_ValueCurrent and writes it to the device as the current
            /// value; defaults are never written through this path. The argument must be boxed as
            /// the exact CLR type the attribute type expects, because the converter unboxes it
            /// directly.
            /// </summary>
            internal void SetRSMAttributeValue(Object AttribValue)
            {
                // Encoding must come first because SetAttrib sends m_ValueCurrent, the buffer this
                // call fills.
                ConvertTypeToByteArr(AttribValue);
                m_clsMarshal.SetAttrib(m_AttribNumber, m_ValueCurrent);
            }

            
            /// <summary>
            /// Turns the buffer for the requested value type into a boxed result chosen by
            /// m_AttribType. CURRENT and FACTORY_DEFAULT select their own buffers and every other
            /// value type selects the custom default buffer, matching how GetRSMAttributeValue
            /// stored them.
            /// </summary>
            internal object ConvertByteArrToType(ATTRIB_VALUE_TYPE attribValueType)
            {
                switch (m_AttribType)
                {
                    // Untyped and Array will always be byte array
                    case ATTRIB_TYPE.UNTYPED:
                    // These cases return the stored buffer itself, not a copy, so a caller that
                    // changes the returned array changes the bytes kept in this object.
                    case ATTRIB_TYPE.ARRAY:
                        if (ATTRIB_VALUE_TYPE.CURRENT == attribValueType)
                            return m_ValueCurrent;
                        else if (ATTRIB_VALUE_TYPE.FACTORY_DEFAULT == attribValueType)
                            return m_ValueFactoryDefault;
                        else
                            return m_ValueCustomDefault;

                    // Byte and Action have exact same byte representations
                    case ATTRIB_TYPE.BYTE:
                    // The first byte is returned boxed as byte and any further bytes are ignored;
                    // an empty buffer throws IndexOutOfRangeException.
                    case ATTRIB_TYPE.ACTION:
                        if (ATTRIB_VALUE_TYPE.CURRENT == attribValueType)
                            return m_ValueCurrent[0];
                        else if (ATTRIB_VALUE_TYPE.FACTORY_DEFAULT == attribValueType)
                            return m_ValueFactoryDefault[0];
                        else
                            return m_ValueCustomDefault[0];

                    case ATTRIB_TYPE.CHAR:
                        if (ATTRIB_VALUE_TYPE.CURRENT == attribValueType)
                            return Convert.ToChar(m_ValueCurrent);
                        else if (ATTRIB_VALUE_TYPE.FACTORY_DEFAULT == attribValueType)
                            return Convert.ToChar(m_ValueFactoryDefault);
                        else
                            return Convert.ToChar(m_ValueCustomDefault);

                    // Convert.ToBoolean on a byte gives true for any nonzero value, so a device
                    // byte of 0x02 reads as true just like 0x01.
                    case ATTRIB_TYPE.FLAG:
                        if (ATTRIB_VALUE_TYPE.CURRENT == attribValueType)
                            return Convert.ToBoolean(m_ValueCurrent[0]);
                        else if (ATTRIB_VALUE_TYPE.FACTORY_DEFAULT == attribValueType)
                            return Convert.ToBoolean(m_ValueFactoryDefault[0]);
                        else
                            return Convert.ToBoolean(m_ValueCustomDefault[0]);

                    // Value is little endian byte array
                    case ATTRIB_TYPE.STRING:
                        // Encoding.Unicode decodes UTF-16 little endian, two bytes per character,
                        // over the whole buffer; for example the bytes 41 00 42 00 become "AB".
                        // Any padding the device leaves is part of the decoded text until the
                        // callers trim it.
                        if (ATTRIB_VALUE_TYPE.CURRENT == attribValueType)
                            return System.Text.Encoding.Unicode.GetString(m_ValueCurrent, 0, m_ValueCurrent.Length);
                        else if (ATTRIB_VALUE_TYPE.FACTORY_DEFAULT == attribValueType)
                            return System.Text.Encoding.Unicode.GetString(m_ValueFactoryDefault, 0, m_ValueFactoryDefault.Length);
                        else
                            return System.Text.Encoding.Unicode.GetString(m_ValueCustomDefault, 0, m_ValueCustomDefault.Length);

                    // Value is little endian byte array
                    case ATTRIB_TYPE.USHORT:
                        // Byte 1 is treated as the high byte and byte 0 as the low byte by joining
                        // their two-digit hex forms and parsing in base 16. For example {0x2C,
                        // 0x01} gives "012C", which is 300. Bytes past the second are ignored and
                        // a buffer shorter than two bytes throws.
                        if (ATTRIB_VALUE_TYPE.CURRENT == attribValueType)
                            return Convert.ToUInt16(m_ValueCurrent[1].ToString("X2") + m_ValueCurrent[0].ToString("X2"), 16);
                        else if (ATTRIB_VALUE_TYPE.FACTORY_DEFAULT == attribValueType)
                            return Convert.ToUInt16(m_ValueFactoryDefault[1].ToString("X2") + m_ValueFactoryDefault[0].ToString("X2"), 16);
                        else
                            return Convert.ToUInt16(m_ValueCustomDefault[1].ToString("X2") + m_ValueCustomDefault[0].ToString("X2"), 16);

                    // Any type without its own case comes back as the raw buffer, again without
                    // copying.
                    default:
                        if (ATTRIB_VALUE_TYPE.CURRENT == attribValueType)
                            return m_ValueCurrent;
                        else if (ATTRIB_VALUE_TYPE.FACTORY_DEFAULT == attribValueType)
                            return m_ValueFactoryDefault;
                        else
                            return m_ValueCustomDefault;
                }
            }

            
            /// <summary>
            /// Encodes a boxed value into m_ValueCurrent according to m_AttribType and never
            /// touches the default buffers. The casts are unboxing conversions, so the boxed type
            /// must match exactly: a boxed Int32 handed to a USHORT attribute throws
            /// InvalidCastException.
            /// </summary>
            internal void ConvertTypeToByteArr(Object AttribValue)
            {
                switch (m_AttribType)
                {
                    // Untyped and Array will always be byte array
                    case ATTRIB_TYPE.UNTYPED:
                    case ATTRIB_TYPE.ARRAY:
                        // Clone copies the caller's bytes, so later edits to the caller's array
                        // change neither the stored buffer nor what was sent.
                        m_ValueCurrent = (byte[])((byte[])AttribValue).Clone();
                        break;

                    // Byte and Action have exact same byte representations
                    case ATTRIB_TYPE.BYTE:
                    case ATTRIB_TYPE.ACTION:
                        // A one-byte buffer; ACTION values use the same encoding as BYTE values.
                        m_ValueCurrent = new byte[] { (byte)AttribValue };
                        break;

                    case ATTRIB_TYPE.FLAG:
                        // true encodes as 0x01 and false as 0x00.
                        m_ValueCurrent = new byte[] { Convert.ToByte((Boolean)AttribValue) };
                        break;

                    // Value is little endian byte array
                    case ATTRIB_TYPE.STRING:
                        // UTF-16 little endian with no terminator or padding added, so "AB"
                        // becomes 41 00 42 00; a null string throws ArgumentNullException from
                        // GetBytes.
                        m_ValueCurrent = Encoding.Unicode.GetBytes((String)AttribValue);
                        break;

                    // Value is little endian byte array
                    case ATTRIB_TYPE.USHORT:
                        // byteValue
                        if (255 >= (UInt16)AttribValue)
                        {
                            // Values up to 255 fit in the low byte with a zero high byte; for
                            // example 200 becomes {0xC8, 0x00}.
                            m_ValueCurrent = new byte[2] { Convert.ToByte((UInt16)AttribValue), 0x00 };
                        }
                        // UInt16 value
                        else
                        {
                            byte[] tempByteArr;
                            // X2 pads to at least two digits, but larger values give three or
                            // four; for example 300 gives "12C" and 4660 gives "1234".
                            String strBigEndianHexValue = ((UInt16)AttribValue).ToString("X2");
                            // The last two hex digits give the low byte and the first Length / 2
                            // digits give the high byte. "12C" yields low "2C" and high "1", so
                            // 300 becomes {0x2C, 0x01}; "1234" yields {0x34, 0x12}. Both are the
                            // low-byte-first order that ConvertByteArrToType reads back.
                            tempByteArr = new byte[2] { byte.Parse(strBigEndianHexValue.Substring(strBigEndianHexValue.Length - 2, 2), NumberStyles.HexNumber),
                                                            byte.Parse(strBigEndianHexValue.Substring(0, strBigEndianHexValue.Length / 2), NumberStyles.HexNumber) };
                            m_ValueCurrent = tempByteArr;
                        }
                        break;
                }
            }
        }

        
        /// <summary>
        /// Read-only STRING attribute for MODEL_NUMBER. The current value is fetched on every get,
        /// and each default is fetched once and kept, unless the device returns text that is empty
        /// after trimming; in that case the next get asks again.
        /// </summary>
        public class rsmModelNumber : RSMAttrib
        {
            
            /// <summary>
            /// Trimmed text of the last current read; only the getter writes it and nothing uses it
            /// as a cache.
            /// </summary>
            internal string m_sValueCurrent = string.Empty;
            
            
            /// <summary>
            /// Starts empty, and empty is what marks the factory default as not yet read.
            /// </summary>
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmModelNumber(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.STRING;
                m_AttribNumber = ATTRIB_NUMBER.MODEL_NUMBER;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    m_sValueCurrent = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    // TrimEnd(null) removes trailing white space from the decoded text; other
                    // trailing characters stay.
                    m_sValueCurrent = m_sValueCurrent.TrimEnd(null);
                    return m_sValueCurrent;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    // Empty means not read yet, so a default that is empty after trimming is
                    // requested from the device again on every get.
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        m_sValueFactoryDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_sValueFactoryDefault = m_sValueFactoryDefault.TrimEnd(null);
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    // Same read-once rule as the factory default, applied to the custom default
                    // buffer.
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        m_sValueCustomDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_sValueCustomDefault = m_sValueCustomDefault.TrimEnd(null);
                    }
                    return m_sValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read-only STRING attribute for SERIAL_NUMBER with the same read pattern as
        /// rsmModelNumber: current value re-read each time, defaults cached once non-empty.
        /// </summary>
        public class rsmSerialNumber : RSMAttrib
        {
            
            internal string m_sValueCurrent = string.Empty;
            
            
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmSerialNumber(RSMMarshal clsMarshal)
            {
                // The STRING type is what makes GetRSMAttributeValue return a decoded string,
                // which the getters below then cast.
                m_AttribType = ATTRIB_TYPE.STRING;
                m_AttribNumber = ATTRIB_NUMBER.SERIAL_NUMBER;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    // The cast to string holds because the STRING branch of the converter always
                    // returns a string for this attribute.
                    m_sValueCurrent = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    m_sValueCurrent = m_sValueCurrent.TrimEnd(null);
                    return m_sValueCurrent;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    // The null check never fires from this class's own code, since the field
                    // starts empty and TrimEnd does not return null; the empty check is what
                    // decides whether to read.
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        m_sValueFactoryDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_sValueFactoryDefault = m_sValueFactoryDefault.TrimEnd(null);
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        // The fetched custom default stays cached for the life of this object;
                        // nothing in this class clears it.
                        m_sValueCustomDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_sValueCustomDefault = m_sValueCustomDefault.TrimEnd(null);
                    }
                    return m_sValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read-only STRING attribute for DATE_OF_MANUFACTURE; the text is returned as decoded and
        /// trimmed, with no parsing into a date.
        /// </summary>
        public class rsmDateofManufacture : RSMAttrib
        {
            
            internal string m_sValueCurrent = string.Empty;
            
            
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmDateofManufacture(RSMMarshal clsMarshal)
            {
                // Setting the type to STRING before any read matters: the converter branches on it
                // every time a value is fetched.
                m_AttribType = ATTRIB_TYPE.STRING;
                m_AttribNumber = ATTRIB_NUMBER.DATE_OF_MANUFACTURE;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    m_sValueCurrent = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    // Trimming happens after decoding, so trailing white space inside the device
                    // buffer does not reach the caller.
                    m_sValueCurrent = m_sValueCurrent.TrimEnd(null);
                    return m_sValueCurrent;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        // First successful non-empty read is kept; later changes on the device are
                        // not seen through this getter.
                        m_sValueFactoryDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_sValueFactoryDefault = m_sValueFactoryDefault.TrimEnd(null);
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        // Custom default read goes through the CUSTOM_DEFAULT slot, so
                        // m_ValueCustomDefault holds its raw bytes afterwards.
                        m_sValueCustomDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_sValueCustomDefault = m_sValueCustomDefault.TrimEnd(null);
                    }
                    return m_sValueCustomDefault;
                }
            }
        }
        
        
        /// <summary>
        /// Read-only STRING attribute for DATE_OF_SERVICE, handled like the other string
        /// attributes: fresh current value, cached non-empty defaults.
        /// </summary>
        public class rsmDateofService : RSMAttrib
        {
            
            internal string m_sValueCurrent = string.Empty;
            
            
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmDateofService(RSMMarshal clsMarshal)
            {
                // The number set here is what GetSupportedAttributes looks for when deciding this
                // object's IsSupported.
                m_AttribType = ATTRIB_TYPE.STRING;
                m_AttribNumber = ATTRIB_NUMBER.DATE_OF_SERVICE;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    // Each get makes a device round trip through the shared marshal; there is no
                    // caching of the current value.
                    m_sValueCurrent = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    m_sValueCurrent = m_sValueCurrent.TrimEnd(null);
                    return m_sValueCurrent;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        // A default that decodes to only white space trims to empty and is
                        // therefore fetched again on the next get.
                        m_sValueFactoryDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_sValueFactoryDefault = m_sValueFactoryDefault.TrimEnd(null);
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        // Custom default decoded and trimmed the same way as the current value.
                        m_sValueCustomDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_sValueCustomDefault = m_sValueCustomDefault.TrimEnd(null);
                    }
                    return m_sValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// ARRAY attribute for BT_ADDR, offered both as uppercase hex text and as the raw bytes.
        /// The string caches double as the read markers for the default values, so the string and
        /// raw default getters share one fetch. AttribSubType exposes the sub type the marshal
        /// reports for this attribute.
        /// </summary>
        public class rsmBluetoothAddress : RSMAttrib
        {
            
            /// <summary>
            /// Hex text of the last current read, rebuilt on each CurrentValue or RawCurrentValue
            /// get.
            /// </summary>
            internal string m_sValueCurrent = string.Empty;
            
            
            /// <summary>
            /// Hex text of the factory default; empty until read, and its emptiness is what the
            /// default getters test.
            /// </summary>
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmBluetoothAddress(RSMMarshal clsMarshal)
            {
                // ARRAY makes the converter return the raw buffer, which is why the getters below
                // cast to byte[].
                m_AttribType = ATTRIB_TYPE.ARRAY;
                m_AttribNumber = ATTRIB_NUMBER.BT_ADDR;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    // Re-read from the device on every get; the returned object is the same array
                    // stored in m_ValueCurrent.
                    m_ValueCurrent = (byte[])GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    // Cleared first so the hex text holds only this read instead of being appended
                    // to the previous one.
                    m_sValueCurrent = string.Empty;

                    for (int i = 0; i < m_ValueCurrent.Length; i++)
                    {
                        // Each byte becomes two uppercase hex digits in buffer order with no
                        // separator, so {0x00, 0x1A, 0x2B} gives "001A2B"; an empty buffer gives
                        // an empty string.
                        m_sValueCurrent = m_sValueCurrent + m_ValueCurrent[i].ToString("X2");
                    }
                    return m_sValueCurrent;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    // Once any default getter, string or raw, fills this text, neither form reads
                    // the factory default from the device again.
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        m_ValueFactoryDefault = (byte[])GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        // The loop appends onto the cache, which is empty whenever this branch
                        // runs, so the text is built from scratch.
                        for (int i = 0; i < m_ValueFactoryDefault.Length; i++)
                        {
                            m_sValueFactoryDefault = m_sValueFactoryDefault + m_ValueFactoryDefault[i].ToString("X2");
                        }
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    // Same cache-as-marker rule for the custom default; an empty device buffer
                    // leaves the text empty and causes a fresh read on the next get.
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        m_ValueCustomDefault = (byte[])GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        for (int i = 0; i < m_ValueCustomDefault.Length; i++)
                        {
                            m_sValueCustomDefault = m_sValueCustomDefault + m_ValueCustomDefault[i].ToString("X2");
                        }
                    }
                    return m_sValueCustomDefault;
                }
            }
            
            
            /// <summary>
            /// Returns the buffer held in m_ValueCurrent rather than a copy, and refreshes the hex
            /// text as a side effect so CurrentValue state stays in step with the last read.
            /// </summary>
            public byte[] RawCurrentValue
            {
                get
                {
                    m_ValueCurrent = (byte[])GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    m_sValueCurrent = string.Empty;

                    for (int i = 0; i < m_ValueCurrent.Length; i++)
                    {
                        m_sValueCurrent = m_sValueCurrent + m_ValueCurrent[i].ToString("X2");
                    }
                    // Changing the returned array changes the stored buffer, since no copy is
                    // made.
                    return m_ValueCurrent;
                }
            }

            
            /// <summary>
            /// Shares the string-cache check with FactoryDefaultValue, so after either getter has
            /// run this returns m_ValueFactoryDefault without contacting the device.
            /// </summary>
            public byte[] RawFactoryDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        m_ValueFactoryDefault = (byte[])GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        for (int i = 0; i < m_ValueFactoryDefault.Length; i++)
                        {
                            m_sValueFactoryDefault = m_sValueFactoryDefault + m_ValueFactoryDefault[i].ToString("X2");
                        }
                    }
                    // Returned directly, so the caller holds the same array this object keeps.
                    return m_ValueFactoryDefault;
                }
            }

            
            /// <summary>
            /// Mirrors RawFactoryDefaultValue for the custom default, sharing its cache with
            /// CustomDefaultValue.
            /// </summary>
            public byte[] RawCustomDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        m_ValueCustomDefault = (byte[])GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        for (int i = 0; i < m_ValueCustomDefault.Length; i++)
                        {
                            m_sValueCustomDefault = m_sValueCustomDefault + m_ValueCustomDefault[i].ToString("X2");
                        }
                    }
                    // The array returned here is the one stored in m_ValueCustomDefault.
                    return m_ValueCustomDefault;
                }
            }
            
            
            /// <summary>
            /// Reports the sub type the marshal gave for this attribute. While nothing has been
            /// recorded, or the marshal reported UNTYPED, each get performs a current-value read to
            /// obtain it.
            /// </summary>
            public ATTRIB_TYPE AttribSubType
            {
                get
                {
                    if (ATTRIB_TYPE.UNTYPED == m_AttribSubType)
                        m_ValueCurrent = (byte[])GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);

                    return m_AttribSubType;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for BT_AUTHENTICATION. The current value is read from the
        /// device on every get and written straight through on set; both defaults are fetched once
        /// and kept for the life of the object.
        /// </summary>
        public class rsmBluetoothAuthentication : RSMAttrib
        {
            
            /// <summary>
            /// Last value read or written; getters never return it without first reading the
            /// device.
            /// </summary>
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            /// <summary>
            /// True until the factory default has been fetched. Unlike the string attributes, this
            /// flag rather than the value marks the read, so a false default is cached too.
            /// </summary>
            private bool m_bValueFactoryRead = true;
            
            
            /// <summary>
            /// Same read marker for the custom default; nothing in this class sets it back to true.
            /// </summary>
            private bool m_bValueCustomRead = true;

            
            internal rsmBluetoothAuthentication(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.BT_AUTHENTICATION;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Any nonzero first byte from the device reads as true.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // The write goes first, so if SetAttrib throws, the cached field keeps its old
                    // value; the setter does not read the value back.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // The unbox to Boolean holds because the FLAG branch returns a boxed bool.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Fetched once; the flag below stops later gets from asking the device.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for BT_ENCRYPTION, following the same pattern as
        /// rsmBluetoothAuthentication.
        /// </summary>
        public class rsmBluetoothEncryption : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmBluetoothEncryption(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.BT_ENCRYPTION;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Reads the device each time, so a value set elsewhere is seen on the next
                    // get.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // A bool property value boxes as Boolean, the exact type the FLAG branch of
                    // ConvertTypeToByteArr unboxes; true is sent as 0x01.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached after this first read regardless of whether it is true or false.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default fetched once, then served from the field.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write STRING attribute for BT_PINCODE. Gets decode and trim the device text; sets
        /// encode the given string as UTF-16 and send it as the current value.
        /// </summary>
        public class rsmBluetoothPINCode : RSMAttrib
        {
            
            internal string m_sValueCurrent = string.Empty;
            
            
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmBluetoothPINCode(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.STRING;
                m_AttribNumber = ATTRIB_NUMBER.BT_PINCODE;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    // The device text is decoded over the whole buffer before trailing white space
                    // is removed.
                    m_sValueCurrent = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    m_sValueCurrent = m_sValueCurrent.TrimEnd(null);
                    return m_sValueCurrent;
                }
                set
                {
                    // Sent as exactly two bytes per character with nothing appended; a null value
                    // throws ArgumentNullException before anything is sent.
                    SetRSMAttributeValue(value);
                    // Stores the value as given, untrimmed, whereas the getter stores the trimmed
                    // device text.
                    m_sValueCurrent = value;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        // Non-empty defaults are kept after the first read; an empty one is
                        // fetched again on each get.
                        m_sValueFactoryDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_sValueFactoryDefault = m_sValueFactoryDefault.TrimEnd(null);
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        // Custom default decoded and trimmed once, then reused.
                        m_sValueCustomDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_sValueCustomDefault = m_sValueCustomDefault.TrimEnd(null);
                    }
                    return m_sValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write USHORT attribute for RECONNECT_ATTEMPTS, exposed as Int32. The device stores
        /// two bytes low byte first, so the public range is 0 to 0xFFFF and the setter enforces it.
        /// </summary>
        public class rsmReconnectAttempts : RSMAttrib
        {
            
            /// <summary>
            /// Stored as UInt16 because that is the type the converter returns and accepts for
            /// USHORT attributes.
            /// </summary>
            internal UInt16 m_nValueCurrent;
            
            
            internal UInt16 m_nValueFactoryDefault;
            
            
            internal UInt16 m_nValueCustomDefault;
            
            
            /// <summary>
            /// Read marker for the factory default; the value 0 is cached like any other once read.
            /// </summary>
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmReconnectAttempts(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.USHORT;
                m_AttribNumber = ATTRIB_NUMBER.RECONNECT_ATTEMPTS;
                m_clsMarshal = clsMarshal;
            }

            
            /// <summary>
            /// Int32 lets callers pass any int; the setter narrows it after checking the range.
            /// </summary>
            public Int32 CurrentValue
            {
                get
                {
                    // The converter returns a boxed UInt16, so the unbox must name UInt16 exactly
                    // before widening to Int32.
                    m_nValueCurrent = (UInt16)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // Checked before the cast because an unchecked cast would wrap silently: 70000
                    // would become 4464. Negative values are rejected for the same reason.
                    if (value < 0 || value > UInt16.MaxValue)
                        throw new Symbol.Exceptions.InvalidUsageException("Invalid value. Allowed range for ReconnectAttempts: Minimum = 0 and Maximum = 0xFFFF");
                    // Casting before boxing matters: ConvertTypeToByteArr unboxes as UInt16, and a
                    // boxed Int32 would throw InvalidCastException. For example 300 is sent as
                    // {0x2C, 0x01}.
                    SetRSMAttributeValue((UInt16)value);
                    m_nValueCurrent = (UInt16)value;
                }
            }

            
            public Int32 FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Decoded from the two-byte buffer as byte 1 times 256 plus byte 0, then
                        // cached.
                        m_nValueFactoryDefault = (UInt16)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public Int32 CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Same two-byte decoding for the custom default, fetched once.
                        m_nValueCustomDefault = (UInt16)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }
    
        
        /// <summary>
        /// Read/write FLAG attribute for BEEP_ON_RECON_ATTEMPT with the standard pattern: fresh
        /// reads, write-through sets, cached defaults.
        /// </summary>
        public class rsmBeeponReconnectAttempt : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmBeeponReconnectAttempt(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.BEEP_ON_RECON_ATTEMPT;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // One device read per get; the first byte decides the result.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // Encoded as a one-byte buffer of 0x01 or 0x00 before sending.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Read once, then returned from the field.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default cached the same way.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write BYTE attribute for HID_AUTO_RECON; values pass through as single bytes with
        /// no range check beyond what byte allows.
        /// </summary>
        public class rsmHIDAutoReconnect : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmHIDAutoReconnect(RSMMarshal clsMarshal)
            {
                // BYTE makes the converter return the first buffer byte boxed as byte.
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.HID_AUTO_RECON;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // Only the first byte of the device buffer is used.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // A byte property value boxes as byte, the exact type ConvertTypeToByteArr
                    // unboxes for BYTE attributes.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached after the first read; 0 is a valid cached default because the
                        // read marker is a separate flag.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default fetched once.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write STRING attribute for BT_FRIENDLY_NAME, behaving like rsmBluetoothPINCode:
        /// decoded and trimmed on get, UTF-16 encoded on set.
        /// </summary>
        public class rsmBluetoothFriendlyName : RSMAttrib
        {
            
            internal string m_sValueCurrent = string.Empty;
            
            
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmBluetoothFriendlyName(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.STRING;
                m_AttribNumber = ATTRIB_NUMBER.BT_FRIENDLY_NAME;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    // The current value is always taken from the device, never from the field.
                    m_sValueCurrent = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    m_sValueCurrent = m_sValueCurrent.TrimEnd(null);
                    return m_sValueCurrent;
                }
                set
                {
                    // No length limit is applied here; whatever the string encodes to is sent as
                    // is.
                    SetRSMAttributeValue(value);
                    // Keeps the untrimmed value given, which may differ from what the getter later
                    // returns after trimming.
                    m_sValueCurrent = value;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        // Fetched only while the cached text is empty.
                        m_sValueFactoryDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_sValueFactoryDefault = m_sValueFactoryDefault.TrimEnd(null);
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        // Custom default decoded, trimmed and kept once non-empty.
                        m_sValueCustomDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_sValueCustomDefault = m_sValueCustomDefault.TrimEnd(null);
                    }
                    return m_sValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for PIN_CODE_TYPE with the standard flag pattern.
        /// </summary>
        public class rsmPINCodeType : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmPINCodeType(RSMMarshal clsMarshal)
            {
                // FLAG ties this attribute to Boolean values in both converters.
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.PIN_CODE_TYPE;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Nonzero device byte means true.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // Sent as a single byte, 0x01 for true and 0x00 for false.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Fetched once; the read flag keeps later gets local.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default fetched once and cached.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for BT_INQUIRY_MODE, handled exactly like the other flags.
        /// </summary>
        public class rsmBluetoothInquiryMode : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmBluetoothInquiryMode(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.BT_INQUIRY_MODE;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Fresh device read on every get.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // Writes first, then updates the field, so a failing write leaves the field as
                    // it was.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached after the first read for the life of this object.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default read once.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for MEMS_ENABLE, with fresh current reads and once-only
        /// default reads.
        /// </summary>
        public class rsmMemsEnable : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmMemsEnable(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.MEMS_ENABLE;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // The first byte of the device buffer decides true or false.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // Boxed as Boolean, as the FLAG encoder requires.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Factory default read once, including when it is false.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default read once.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for PROXIMITY_ENABLE following the shared flag pattern.
        /// </summary>
        public class rsmProximityEnable : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmProximityEnable(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.PROXIMITY_ENABLE;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Each get goes to the device through the shared marshal.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // One-byte write of 0x01 or 0x00.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // First read is cached.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // First custom default read is cached.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write BYTE attribute for PROXIMITY_DISTANCE; any byte value 0 to 255 is accepted
        /// and sent unchanged.
        /// </summary>
        public class rsmProximityDistance : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmProximityDistance(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.PROXIMITY_DISTANCE;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // First byte of the device buffer, boxed as byte and unboxed here.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // Sent as a one-byte buffer; the setter performs no range check of its own.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached after the first read.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default cached after the first read.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for PAGING_ENABLE with the usual flag behaviour.
        /// </summary>
        public class rsmPagingEnable : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmPagingEnable(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.PAGING_ENABLE;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Read from the device each time.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // Write precedes the field update, so the field reflects only values that were
                    // sent without an exception.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Fetched once.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Fetched once.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write BYTE attribute for PAGING_BEEP_SEQ; the byte is passed through unchanged in
        /// both directions.
        /// </summary>
        public class rsmPagingBeepSequence : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmPagingBeepSequence(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.PAGING_BEEP_SEQ;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // Only the first byte of the returned buffer matters.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // Encoded as a single byte.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached once read.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Cached once read.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for LOW_BATTERY_IND_EN with the shared flag pattern.
        /// </summary>
        public class rsmLowBatteryIndicationEnable : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmLowBatteryIndicationEnable(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.LOW_BATTERY_IND_EN;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Any nonzero byte from the device reads as true.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // true goes out as 0x01, false as 0x00.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Factory default fetched a single time.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default fetched a single time.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for SCAN_TRIG_WAKEUP_EN, same behaviour as the other flags.
        /// </summary>
        public class rsmScantriggerWakeupEnable : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmScantriggerWakeupEnable(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.SCAN_TRIG_WAKEUP_EN;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Fresh read per get.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // Write-through set with no read-back.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached after the first fetch.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Cached after the first fetch.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write BYTE attribute for BLUETOOTH_AUTO_RECON; the property carries a raw byte with
        /// no interpretation in this class.
        /// </summary>
        public class rsmBluetoothAutoReconnect : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmBluetoothAutoReconnect(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.BLUETOOTH_AUTO_RECON;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // First byte of the device buffer.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // Sent as one byte; no validation beyond the byte type.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Read once.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Read once.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write BYTE attribute for LOW_BATTERY_IND_CYCLE using the standard byte pattern.
        /// </summary>
        public class rsmLowBatteryIndicationCycle : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmLowBatteryIndicationCycle(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.LOW_BATTERY_IND_CYCLE;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // Device read on every get.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // One-byte write through the shared marshal.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached after the first read.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Cached after the first read.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write BYTE attribute for PREFERRED_WIRELESSHOST, again passed through as a single
        /// raw byte.
        /// </summary>
        public class rsmPreferredWirelessHost : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmPreferredWirelessHost(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.PREFERRED_WIRELESSHOST;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // Fresh device read each time.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // Sent as a one-byte buffer.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Fetched once.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Fetched once.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// ACTION attribute for PAGING_ACTIVATE. It is write-only: each set sends one byte to the
        /// device at once, and there is no getter or default value to read.
        /// </summary>
        public class rsmPagingActivate : RSMAttrib
        {
            
            /// <summary>
            /// Remembers the last byte written; with no getter, nothing reads it back.
            /// </summary>
            internal byte m_nValueCurrent;

            
            internal rsmPagingActivate(RSMMarshal clsMarshal)
            {
                // ACTION shares the BYTE encoding, so the written value becomes a one-byte buffer.
                m_AttribType = ATTRIB_TYPE.ACTION;
                m_AttribNumber = ATTRIB_NUMBER.PAGING_ACTIVATE;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                set
                {
                    // Every set sends, even when the same byte was sent before.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }
        }

        
        /// <summary>
        /// Read-only STRING attribute for FIRM_VERSION: current value decoded and trimmed on every
        /// get, defaults cached once non-empty.
        /// </summary>
        public class rsmFirmwareVersion : RSMAttrib
        {
            
            internal string m_sValueCurrent = string.Empty;
            
            
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmFirmwareVersion(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.STRING;
                m_AttribNumber = ATTRIB_NUMBER.FIRM_VERSION;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    // The raw bytes of this read remain in m_ValueCurrent after the call.
                    m_sValueCurrent = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    m_sValueCurrent = m_sValueCurrent.TrimEnd(null);
                    return m_sValueCurrent;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        // A non-empty default is kept; an empty one is asked for again each time.
                        m_sValueFactoryDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_sValueFactoryDefault = m_sValueFactoryDefault.TrimEnd(null);
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        // Custom default decoded and cached once non-empty.
                        m_sValueCustomDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_sValueCustomDefault = m_sValueCustomDefault.TrimEnd(null);
                    }
                    return m_sValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read-only STRING attribute for DEVICE_CLASS, returned as trimmed text without further
        /// parsing.
        /// </summary>
        public class rsmDeviceClass : RSMAttrib
        {
            
            internal string m_sValueCurrent = string.Empty;
            
            
            internal string m_sValueFactoryDefault = string.Empty;
            
            
            internal string m_sValueCustomDefault = string.Empty;

            
            internal rsmDeviceClass(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.STRING;
                m_AttribNumber = ATTRIB_NUMBER.DEVICE_CLASS;
                m_clsMarshal = clsMarshal;
            }

            
            public string CurrentValue
            {
                get
                {
                    // Re-read on every get.
                    m_sValueCurrent = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    m_sValueCurrent = m_sValueCurrent.TrimEnd(null);
                    return m_sValueCurrent;
                }
            }

            
            public string FactoryDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueFactoryDefault || null == m_sValueFactoryDefault)
                    {
                        // Stored trimmed, so later gets return the same trimmed text.
                        m_sValueFactoryDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_sValueFactoryDefault = m_sValueFactoryDefault.TrimEnd(null);
                    }
                    return m_sValueFactoryDefault;
                }
            }

            
            public string CustomDefaultValue
            {
                get
                {
                    if (string.Empty == m_sValueCustomDefault || null == m_sValueCustomDefault)
                    {
                        // Custom default read only while the cache is empty.
                        m_sValueCustomDefault = (string)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_sValueCustomDefault = m_sValueCustomDefault.TrimEnd(null);
                    }
                    return m_sValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read-only BYTE attribute for BATTERY_STATUS; it has no setter, so the value can only be
        /// read.
        /// </summary>
        public class rsmBatteryStatus : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmBatteryStatus(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.BATTERY_STATUS;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // Re-read each time, so repeated gets reflect the device's latest byte.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Default fetched once and kept for the life of the object.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default fetched once.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read-only BYTE attribute for HARDWARE_VERSION, exposed as the raw first byte of the
        /// device buffer.
        /// </summary>
        public class rsmHardwareVersion : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmHardwareVersion(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.HARDWARE_VERSION;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // Fresh read on every get.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Fetched once.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Fetched once.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read-only USHORT attribute for BATTERY_CAPACITY, exposed as Int32 so its values fall
        /// between 0 and 65535.
        /// </summary>
        public class rsmBatteryCapacity : RSMAttrib
        {
            
            internal UInt16 m_nValueCurrent;
            
            
            internal UInt16 m_nValueFactoryDefault;
            
            
            internal UInt16 m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmBatteryCapacity(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.USHORT;
                m_AttribNumber = ATTRIB_NUMBER.BATTERY_CAPACITY;
                m_clsMarshal = clsMarshal;
            }

            
            public Int32 CurrentValue
            {
                get
                {
                    // Unboxed as UInt16, built from byte 1 as high and byte 0 as low; for example
                    // {0x10, 0x27} gives 10000.
                    m_nValueCurrent = (UInt16)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
            }

            
            public Int32 FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Two-byte default decoded the same way, then cached.
                        m_nValueFactoryDefault = (UInt16)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public Int32 CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default decoded and cached once.
                        m_nValueCustomDefault = (UInt16)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read-only BYTE attribute for BATTERY_ID with fresh current reads and cached defaults.
        /// </summary>
        public class rsmBatteryID : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmBatteryID(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.BATTERY_ID;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // First byte of the device buffer, read each time.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Fetched once.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Fetched once.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write BYTE attribute for SCANLINE_WIDTH; bytes go to and from the device unchanged.
        /// </summary>
        public class rsmScanlineWidth : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmScanlineWidth(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.SCANLINE_WIDTH;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // Re-read on every get.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // One-byte write; no range check here.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached after the first read.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Cached after the first read.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// ACTION attribute for BT_DISCONNECT; like rsmPagingActivate it only sends a byte when set
        /// and offers nothing to read.
        /// </summary>
        public class rsmBluetoothDisconnect : RSMAttrib
        {
            
            internal byte m_nValueCurrent;

            
            internal rsmBluetoothDisconnect(RSMMarshal clsMarshal)
            {
                // ACTION uses the same single-byte encoding as BYTE.
                m_AttribType = ATTRIB_TYPE.ACTION;
                m_AttribNumber = ATTRIB_NUMBER.BT_DISCONNECT;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                set
                {
                    // Each assignment triggers a device write.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }
        }

        
        /// <summary>
        /// ACTION attribute for BT_UNPAIR, write-only in the same way as the other actions.
        /// </summary>
        public class rsmBluetoothUnPair : RSMAttrib
        {
            
            internal byte m_nValueCurrent;

            
            internal rsmBluetoothUnPair(RSMMarshal clsMarshal)
            {
                // The single-byte encoding comes from the shared ACTION case.
                m_AttribType = ATTRIB_TYPE.ACTION;
                m_AttribNumber = ATTRIB_NUMBER.BT_UNPAIR;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                set
                {
                    // Sends immediately on every set; the stored byte is only kept in the field
                    // below.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }
        }

        
        /// <summary>
        /// Read/write BYTE attribute for GOOD_SCANS_DELAY with the standard byte pattern.
        /// </summary>
        public class rsmGoodScansDelay : RSMAttrib
        {
            
            internal byte m_nValueCurrent;
            
            
            internal byte m_nValueFactoryDefault;
            
            
            internal byte m_nValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmGoodScansDelay(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.BYTE;
                m_AttribNumber = ATTRIB_NUMBER.GOOD_SCANS_DELAY;
                m_clsMarshal = clsMarshal;
            }

            
            public byte CurrentValue
            {
                get
                {
                    // First byte of a fresh device read.
                    m_nValueCurrent = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_nValueCurrent;
                }
                set
                {
                    // Sent as one byte with no validation beyond the byte type.
                    SetRSMAttributeValue(value);
                    m_nValueCurrent = value;
                }
            }

            
            public byte FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Fetched once.
                        m_nValueFactoryDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_nValueFactoryDefault;
                }
            }

            
            public byte CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Fetched once.
                        m_nValueCustomDefault = (byte)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_nValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for PROXIMITY_CONTINUOUS_EN with the shared flag behaviour.
        /// </summary>
        public class rsmProximityContinuousEnable : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmProximityContinuousEnable(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.PROXIMITY_CONTINUOUS_EN;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Nonzero device byte means true.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // Written as 0x01 or 0x00 before the field is updated.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Cached after the first read.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Cached after the first read.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for EXCLUSIVE_CODE128_EN, handled like the other flags.
        /// </summary>
        public class rsmExclusiveCode128Enable : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmExclusiveCode128Enable(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.EXCLUSIVE_CODE128_EN;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Fresh read each time.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // One-byte write through the shared marshal.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Fetched once.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Fetched once.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for DISABLE_GOOD_DECODE_LED_BEEP; the bool is stored on the
        /// device as a single byte.
        /// </summary>
        public class rsmDisableGoodDecodeLEDBeep : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmDisableGoodDecodeLEDBeep(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.DISABLE_GOOD_DECODE_LED_BEEP;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Re-read on every get.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // Sent before the field changes, so the field only records values that were
                    // sent without an exception.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Factory default cached after one read.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Custom default cached after one read.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }

        
        /// <summary>
        /// Read/write FLAG attribute for FORCE_PAIRING_SAVE, the last attribute created and added
        /// by the RSMAPI constructor, so it comes last in SupportedAttribs when reported.
        /// </summary>
        public class rsmForcePairingSave : RSMAttrib
        {
            
            internal bool m_bValueCurrent;
            
            
            internal bool m_bValueFactoryDefault;
            
            
            internal bool m_bValueCustomDefault;
            
            
            private bool m_bValueFactoryRead = true;
            
            
            private bool m_bValueCustomRead = true;

            
            internal rsmForcePairingSave(RSMMarshal clsMarshal)
            {
                m_AttribType = ATTRIB_TYPE.FLAG;
                m_AttribNumber = ATTRIB_NUMBER.FORCE_PAIRING_SAVE;
                m_clsMarshal = clsMarshal;
            }

            
            public Boolean CurrentValue
            {
                get
                {
                    // Nonzero first byte reads as true.
                    m_bValueCurrent = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CURRENT);
                    return m_bValueCurrent;
                }
                set
                {
                    // true is sent as 0x01 and false as 0x00.
                    SetRSMAttributeValue(value);
                    m_bValueCurrent = value;
                }
            }

            
            public Boolean FactoryDefaultValue
            {
                get
                {
                    if (m_bValueFactoryRead)
                    {
                        // Read once, then served from the field.
                        m_bValueFactoryDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.FACTORY_DEFAULT);
                        m_bValueFactoryRead = false;
                    }
                    return m_bValueFactoryDefault;
                }
            }

            
            public Boolean CustomDefaultValue
            {
                get
                {
                    if (m_bValueCustomRead)
                    {
                        // Read once, then served from the field.
                        m_bValueCustomDefault = (Boolean)GetRSMAttributeValue(ATTRIB_VALUE_TYPE.CUSTOM_DEFAULT);
                        m_bValueCustomRead = false;
                    }
                    return m_bValueCustomDefault;
                }
            }
        }
    }
}
