/*
 * Converts barcode scanner records between managed objects and flat native buffers. The records
 * cover device capabilities, device discovery, the list of enabled decoders, per-decoder
 * parameters and UPC/EAN parameters. Each class overrides MarshalSize, MarshalTo and
 * UnmarshalFrom. Every call takes a pointer and a running offset and returns the offset just past
 * what it wrote or read, so calls chain in field order. Most records begin with a header from
 * MarshalStructInfoTo that carries a reserved block size and a used length. Static accessor
 * objects name parameter slots by index.
 */
namespace Symbol.Barcode
{
	using System;
	using Microsoft.WindowsCE.Forms;
	using System.Windows.Forms;
	using Symbol.Marshaller;
	
	/// <summary>
	/// Only ever read from native memory: the constructor prepares twelve UintObject readers,
	/// UnmarshalFrom fills the fields from them in a fixed order, and MarshalTo writes nothing.
	/// </summary>
	internal class AccessDeviceInfo : Symbol.Marshaller.Accessable
	{
		/// <summary>
		/// Returns 0, so the base gets no uint parameter slots; every value travels through
		/// m_Objects instead.
		/// </summary>
		override public int Count
		{
			get
			{
				return UintCount;
			}
		}
		private static int UintCount
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// One reader for decoderCount plus eleven for the capability fields after the decoder byte
		/// table; this must match the m_Objects indices 0 to 11 used in UnmarshalFrom.
		/// </summary>
		private static int ObjCount
		{
			get
			{
				return 12; // count of unmarshalled objects
			}
		}
		/// <summary>
		/// Fixed width of the decoder byte table; UnmarshalFrom always reads exactly this many
		/// bytes, whatever decoderCount says.
		/// </summary>
		internal const int DECODERS_BUFLEN = 128;
		internal uint decoderCount;
		/// <summary>
		/// Allocated in the constructor with DECODERS_BUFLEN bytes, so UnmarshalFrom can fill it
		/// element by element through ref.
		/// </summary>
		internal byte[] decoderList;
		internal int beamWidthSupported;
		internal int aimModeSupported;
		internal int directionSupported;
		internal int feedbackSupported;
		internal uint supportedImageFormats;
		internal int maxImageRectLeft;
		internal int maxImageRectTop;
		internal int maxImageRectRight;
		internal int maxImageRectBottom;
		internal int dpmCapable;
		internal int viewFinderCapable;
		/// <summary>
		/// Every slot must hold a UintObject, because UnmarshalFrom casts each one to that type and
		/// any other type would throw InvalidCastException.
		/// </summary>
		public AccessDeviceInfo() : base(UintCount, new object[ObjCount])
		{
			this.decoderList = new byte[DECODERS_BUFLEN];

			m_Objects[0] = new Symbol.Marshaller.UintObject();
			m_Objects[1] = new Symbol.Marshaller.UintObject();
			m_Objects[2] = new Symbol.Marshaller.UintObject();
			m_Objects[3] = new Symbol.Marshaller.UintObject();
			m_Objects[4] = new Symbol.Marshaller.UintObject();
			m_Objects[5] = new Symbol.Marshaller.UintObject();
			m_Objects[6] = new Symbol.Marshaller.UintObject();
			m_Objects[7] = new Symbol.Marshaller.UintObject();
			m_Objects[8] = new Symbol.Marshaller.UintObject();
			m_Objects[9] = new Symbol.Marshaller.UintObject();
			m_Objects[10] = new Symbol.Marshaller.UintObject();
			m_Objects[11] = new Symbol.Marshaller.UintObject();
		}

		// should never be called for unmarshalling
		override public int MarshalTo(System.IntPtr pPtr, int nOffset)
		{
			// Returns the offset unchanged, so chaining MarshalTo through this object advances
			// nothing and leaves the buffer untouched.
			return nOffset;
		}
		internal static int MarshalBlockSize
		{
			get
			{ 
				// Totals 8 + 4 + 128 + 11 × 4 = 184 bytes. UnmarshalFrom starts reading
				// decoderCount at the offset it is given and consumes 176 bytes; the leading 8
				// counted here are not read by it.
				int nSize = 
					8 +
					4 +					//decoderCount
					DECODERS_BUFLEN +	//decoderList
					4 +					//beamWidthSupported
					4 +					//aimModeSupported
					4 +					//directionSupported
					4 +					//feedbackSupported
					4 +					//supportedImageFormats
					4 +					//maxImageRectLeft
					4 +					//maxImageRectTop
					4 +					//maxImageRectRight
					4 +					//maxImageRectBottom
					4 +					//dpmCapable
					4;					//viewFinderCapable
				return nSize; 
			}
		}
		override public int MarshalSize
		{
			get
			{ 
				return MarshalBlockSize;
			}
		}
		override public int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
		{
		
			// Reads decoderCount, then the 128 decoder bytes, then the eleven 4-byte fields in
			// declaration order; each returned offset feeds the next read.
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[0]).UnmarshalFrom(pPtr,nOffset);
			this.decoderCount = ((Symbol.Marshaller.UintObject)m_Objects[0]).u;
		
			// Reads all 128 bytes even when decoderCount is smaller, which keeps the offset
			// aligned with the fixed layout.
			for (int i = 0; i < DECODERS_BUFLEN; ++i)
			{
				nOffset = SymbolMarshal.UnmarshalByteFrom(	pPtr,
					nOffset,
					ref this.decoderList[i]);
			}

			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[1]).UnmarshalFrom(pPtr,nOffset);
			// The signed fields take the uint bit pattern cast to int; in the default unchecked
			// context 0xFFFFFFFF becomes -1 instead of throwing.
			this.beamWidthSupported = (int)((Symbol.Marshaller.UintObject)m_Objects[1]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[2]).UnmarshalFrom(pPtr,nOffset);
			this.aimModeSupported = (int)((Symbol.Marshaller.UintObject)m_Objects[2]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[3]).UnmarshalFrom(pPtr,nOffset);
			this.directionSupported = (int)((Symbol.Marshaller.UintObject)m_Objects[3]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[4]).UnmarshalFrom(pPtr,nOffset);
			this.feedbackSupported = (int)((Symbol.Marshaller.UintObject)m_Objects[4]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[5]).UnmarshalFrom(pPtr,nOffset);
			// Kept as uint, unlike its neighbours, so the format bits are stored without any sign
			// conversion.
			this.supportedImageFormats = ((Symbol.Marshaller.UintObject)m_Objects[5]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[6]).UnmarshalFrom(pPtr,nOffset);
			this.maxImageRectLeft = (int)((Symbol.Marshaller.UintObject)m_Objects[6]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[7]).UnmarshalFrom(pPtr,nOffset);
			this.maxImageRectTop = (int)((Symbol.Marshaller.UintObject)m_Objects[7]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[8]).UnmarshalFrom(pPtr,nOffset);
			this.maxImageRectRight = (int)((Symbol.Marshaller.UintObject)m_Objects[8]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[9]).UnmarshalFrom(pPtr,nOffset);
			this.maxImageRectBottom = (int)((Symbol.Marshaller.UintObject)m_Objects[9]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[10]).UnmarshalFrom(pPtr,nOffset);
			this.dpmCapable = (int)((Symbol.Marshaller.UintObject)m_Objects[10]).u;
			nOffset = ((Symbol.Marshaller.UintObject)m_Objects[11]).UnmarshalFrom(pPtr,nOffset);
			this.viewFinderCapable = (int)((Symbol.Marshaller.UintObject)m_Objects[11]).u;
		
			// Ends 176 bytes past the offset passed in.
			return nOffset;
		}
	}

	/// <summary>
	/// Round-trips one device discovery record: a header, four fixed-width character fields and two
	/// dwords. On reading, it accepts a record that ends early.
	/// </summary>
	internal class AccessFindInfo : Symbol.Marshaller.Accessable
	{
		/// <summary>
		/// Lengths are in characters, and the layout reserves two bytes per character, so 6
		/// characters take 12 bytes and 260 take 520.
		/// </summary>
		private const int MaxDeviceNameLength = 6;
		private const int MaxPortNameLength = 6;
		private const int MaxFriendlyNameLength = 260;
		private const int MaxRegistryBasePathLength = 260;

		override public int Count
		{
			get
			{
				return 0;
			}
		}

		public string DeviceName
		{
			get
			{
				return m_sDeviceName;
			}
		}

		public string PortName
		{
			get
			{
				return m_sPortName;
			}
		}

		public string FriendlyName
		{
			get
			{
				return m_sFriendlyName;
			}
		}

		public string RegistryBasePath
		{
			get
			{
				return m_sRegistryBasePath;
			}
		}

		public uint DeviceType
		{
			get
			{
				return m_nDeviceType;
			}
		}

		public uint DeviceModel
		{
			get
			{
				return m_nDeviceModel;
			}
		}

		private static int MarshalBlockSize
		{
			get
			{
				// Works out to StructInfoSize + 12 + 12 + 520 + 520 + 8, that is StructInfoSize +
				// 1072 bytes.
				return 
					SymbolMarshal.StructInfoSize +
					(2 * MaxDeviceNameLength) +
					(2 * MaxPortNameLength) +
					(2 * MaxFriendlyNameLength) +
					(2 * MaxRegistryBasePathLength) +
					(2 * sizeof(uint));
			}
		}
	
		override public int MarshalSize
		{
			get
			{
				return MarshalBlockSize;
			}
		}

		override public int MarshalTo(System.IntPtr ip, int nOffset)
		{
			// Both header values are the full block size, so a record written here always claims
			// every field as present.
			nOffset = Symbol.Marshaller.SymbolMarshal.MarshalStructInfoTo(	ip,
				nOffset,
				MarshalBlockSize,
				MarshalBlockSize);
			// Each string fills its whole fixed width whatever its real length, so every later
			// field sits at a constant offset.
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, this.m_sDeviceName, MaxDeviceNameLength);
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, this.m_sPortName, MaxPortNameLength);
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, this.m_sFriendlyName, MaxFriendlyNameLength);
			nOffset = SymbolMarshal.MarshalStringTo(ip, nOffset, this.m_sRegistryBasePath, MaxRegistryBasePathLength);
			nOffset = SymbolMarshal.MarshalDwordTo(ip, nOffset, this.m_nDeviceType);
			nOffset = SymbolMarshal.MarshalDwordTo(ip, nOffset, this.m_nDeviceModel);
			return nOffset;
		}

		override public int UnmarshalFrom(System.IntPtr ip, int nOffset)
		{
			uint byteOffset = 0;
			uint count = 0;

			// The first dword must equal the full block size; a record laid out for any other size
			// throws before a single field is read.
			nOffset = SymbolMarshal.UnmarshalDwordFrom(ip, nOffset, ref byteOffset);
			if(MarshalBlockSize != byteOffset)
			{
				throw new Symbol.Exceptions.WrongMarshalSizeException("UnmarshalFrom");
			}

			// The second dword, count, is then used as the end of valid data for every guard
			// below.
			nOffset = SymbolMarshal.UnmarshalDwordFrom(ip, nOffset, ref count);
			// count is uint and nOffset is int, so the subtraction is done in long, and a count
			// below the offset gives a negative result instead of wrapping. Because nOffset is the
			// running offset from ip, the difference equals the bytes remaining only when the
			// record starts at offset 0.
			if ((count - nOffset) >= (MaxDeviceNameLength * 2))
			{
				// A field is read only if the bytes left cover its full width. The first field
				// that does not fit stops the reading, and it and every later field keep their
				// previous values, which start as "" and 0. Example: if count ends right after the
				// port name, the friendly name, base path, type and model stay unchanged.
				nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sDeviceName, MaxDeviceNameLength);
				if ((count - nOffset) >= (MaxPortNameLength * 2))
				{
					nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sPortName, MaxPortNameLength);
					if ((count - nOffset) >= (MaxFriendlyNameLength * 2))
					{
						nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sFriendlyName, MaxFriendlyNameLength);
						if ((count - nOffset) >= (MaxRegistryBasePathLength * 2))
						{
							nOffset = SymbolMarshal.UnmarshalStringFrom(ip, nOffset, ref m_sRegistryBasePath, MaxRegistryBasePathLength);
							if ((count - nOffset) >= sizeof(uint))
							{
								nOffset = SymbolMarshal.UnmarshalDwordFrom(ip, nOffset, ref m_nDeviceType);
								if ((count - nOffset) >= sizeof(uint))
								{
									nOffset = SymbolMarshal.UnmarshalDwordFrom(ip, nOffset, ref m_nDeviceModel);
								}
							}
						}
					}
				}
			}
			// This offset sits after the last field actually read, which can be short of the full
			// block.
			return nOffset;
		}

		/// <summary>
		/// Initial values that the properties return when UnmarshalFrom has not reached these
		/// fields.
		/// </summary>
		string m_sDeviceName = "";
		string m_sPortName = "";
		string m_sFriendlyName = "";
		string m_sRegistryBasePath = "";
		uint m_nDeviceType = 0;
		uint m_nDeviceModel = 0;
	}

	/// <summary>
	/// Carries decoder types as one byte each, after a header and the base's single uint parameter;
	/// Count returns that parameter.
	/// </summary>
	internal class AccessDecoderList : Symbol.Marshaller.Accessable
	{
		private AccessDecoder[] m_Decoders;

		public AccessDecoder[] Decoders
		{
			get
			{
				return m_Decoders;
			}
		}

		private static int UintCount
		{
			get
			{
				return 1;
			}
		}

		override public int Count
		{
			get
			{
				// Holds the raw stored number. After UnmarshalFrom it stays the number of bytes
				// read, which can exceed Decoders.Length once some types are filtered out.
				return (int)m_uParams[0];
			}
		}

		/// <summary>
		/// Starts empty: there is room for MaxDecoders entries but Count is 0, so MarshalTo writes
		/// only the header, the parameter block and the terminator.
		/// </summary>
		public AccessDecoderList() : base(1)
		{
			m_Decoders = new AccessDecoder[MaxDecoders];
			m_uParams[0] = 0;
		}

		/// <summary>
		/// Count comes from the array length. The array is kept by reference, not copied, and a
		/// null array throws on Length.
		/// </summary>
		public AccessDecoderList(AccessDecoder[] Decoders) : base(1)
		{
			m_Decoders = Decoders;
			m_uParams[0] = (uint)Decoders.Length;
		}

		public static int MarshalBlockSize
		{
			get
			{
				// Reserves MaxDecoders + 1 = 128 two-byte slots, giving StructInfoSize + 4 + 256
				// bytes whatever Count is.
				return SymbolMarshal.StructInfoSize + (UintCount * sizeof(uint)) + (MaxDecoders + 1) * 2;
			}
		}

		override public int MarshalSize
		{
			get
			{
				return MarshalBlockSize;
			}
		}

		public int MarshalLength
		{
			get
			{
				// The used length counts one byte per decoder plus the terminator; with three
				// decoders it is StructInfoSize + 4 + 4.
				return SymbolMarshal.StructInfoSize + (UintCount * sizeof(uint)) + (Count + 1);
			}
		}

		override public int MarshalTo(System.IntPtr pPtr, int nOffset)
		{
			// The header records both the reserved size and the used length of the block.
			nOffset = Symbol.Marshaller.SymbolMarshal.MarshalStructInfoTo(	pPtr,
				nOffset,
				MarshalSize,
				MarshalLength);
			nOffset = base.MarshalTo(pPtr, nOffset);

			// Runs to Count, so m_Decoders must hold at least Count entries or indexing throws.
			for (int i = 0; i < Count; ++i)
			{
				// Only the low eight bits of each DecoderType are written; unchecked keeps larger
				// values from raising an overflow exception.
				nOffset = Symbol.Marshaller.SymbolMarshal.MarshalByteTo(pPtr,
					nOffset, 
					unchecked((byte)((int)m_Decoders[i].DecoderType)));
			}
			
			// The zero byte is the last byte counted in MarshalLength.
			return Symbol.Marshaller.SymbolMarshal.MarshalByteTo(pPtr, nOffset, 0); // null terminate
		}

		override public int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
		{
			// Passes the reserved size as MarshalTo does, but -1 where MarshalTo passes the used
			// length.
			nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalStructInfoFrom( pPtr, 
				nOffset,
				MarshalSize,
				-1);
			
			// Both loops below run to Count, so they depend on the parameter block read here.
			nOffset = base.UnmarshalFrom(pPtr, nOffset);
			int nExposedCount = 0;

			// The first pass reads through a separate offset copy only to size the result array;
			// nOffset does not move, so the second pass rereads the same bytes.
			int nOldOffset = nOffset;
			byte tempdecoder = 0;
			for (int i = 0; i < Count; ++i)
			{
				nOldOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalByteFrom(pPtr,
					nOldOffset,
					ref tempdecoder);
				DecoderTypes dt = (DecoderTypes)tempdecoder;
				// POINTER, IMAGE, RESERVED_53 and CANPOSTAL are left out of the exposed list.
				// Example: Count 3 with bytes for POINTER and two other types gives nExposedCount
				// 2.
				switch(dt)
				{
					case DecoderTypes.POINTER:
					case DecoderTypes.IMAGE:
					case DecoderTypes.RESERVED_53:
					case DecoderTypes.CANPOSTAL:
						continue;
					default:
						++nExposedCount;
						break;
				}
			}
			m_Decoders = new AccessDecoder[nExposedCount];
			
			// The second pass advances the real offset over all Count bytes and stores only the
			// kept types, in their original order, at consecutive nCur positions.
			for (int i = 0, nCur = 0; i < Count; ++i)
			{
				
				nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalByteFrom(pPtr,
					nOffset, 
					ref tempdecoder);
				switch((DecoderTypes)tempdecoder)
				{
					case DecoderTypes.POINTER:
					case DecoderTypes.IMAGE:
					case DecoderTypes.RESERVED_53:
					case DecoderTypes.CANPOSTAL:
						break;
					default:
						m_Decoders[nCur++] = new AccessDecoder((DecoderTypes)tempdecoder);
						break;
				}
			}
			
			// The returned offset stops after the Count decoder bytes; the terminator byte that
			// MarshalTo writes is not consumed here.
			return nOffset;
		}

		/// <summary>
		/// Static and not const; MarshalBlockSize and the default constructor both read its current
		/// value.
		/// </summary>
		private static int MaxDecoders = 127;
	}

	/// <summary>
	/// Holds the parameter block for one decoder type: a header, an embedded AccessDecoder record
	/// naming the type, then the base's uint slots.
	/// </summary>
	internal class AccessDecoderParams : Symbol.Marshaller.Accessable
	{
		/// <summary>
		/// These use indices -2 and -1, outside the 0-based ranges of the nested classes, so they
		/// can sit alongside any decoder type's own settings.
		/// </summary>
		public static Symbol.Marshaller.UintAccessor MinLength = new Symbol.Marshaller.UintAccessor(-2);
		public static Symbol.Marshaller.UintAccessor MaxLength = new Symbol.Marshaller.UintAccessor(-1);
#region UPC_E0
		/// <summary>
		/// Each nested class restarts its indices at 0, so one slot means different settings for
		/// different decoder types; use the class that matches DecoderType.
		/// </summary>
		internal class UPCE0
		{
			public static Symbol.Marshaller.BoolAccessor ReportCheckDigit = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.UintAccessor Preamble = new Symbol.Marshaller.UintAccessor(1);
			public static Symbol.Marshaller.BoolAccessor ConvertToUPCA = new Symbol.Marshaller.BoolAccessor(2);
		}
#endregion
#region UPC_E1
		internal class UPCE1
		{
			public static Symbol.Marshaller.BoolAccessor ReportCheckDigit = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.UintAccessor Preamble = new Symbol.Marshaller.UintAccessor(1);
			public static Symbol.Marshaller.BoolAccessor ConvertToUPCA = new Symbol.Marshaller.BoolAccessor(2);
		}
#endregion
#region UPC_A
		internal class UPCA
		{
			public static Symbol.Marshaller.BoolAccessor ReportCheckDigit = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.UintAccessor Preamble = new Symbol.Marshaller.UintAccessor(1);
		}
#endregion
#region MSI
		internal class MSI
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.UintAccessor CheckDigitCount = new Symbol.Marshaller.UintAccessor(1);
			public static Symbol.Marshaller.UintAccessor CheckDigitScheme = new Symbol.Marshaller.UintAccessor(2);
			public static Symbol.Marshaller.BoolAccessor ReportCheckDigit = new Symbol.Marshaller.BoolAccessor(3);
		}
#endregion
#region EAN_8
		internal class EAN8
		{
			public static Symbol.Marshaller.BoolAccessor ConvertToEAN13 = new Symbol.Marshaller.BoolAccessor(0);
		}
#endregion
#region CODABAR
		internal class CODABAR
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.BoolAccessor ClsiEditing = new Symbol.Marshaller.BoolAccessor(1);
			public static Symbol.Marshaller.BoolAccessor NotisEditing = new Symbol.Marshaller.BoolAccessor(2);
		}
#endregion
#region CODE_39
		internal class CODE39
		{
			public static Symbol.Marshaller.BoolAccessor VerifyCheckDigit = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.BoolAccessor ReportCheckDigit = new Symbol.Marshaller.BoolAccessor(1);
			public static Symbol.Marshaller.BoolAccessor Concatenation = new Symbol.Marshaller.BoolAccessor(2);
			public static Symbol.Marshaller.BoolAccessor FullAscii = new Symbol.Marshaller.BoolAccessor(3);
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(4);
			public static Symbol.Marshaller.BoolAccessor ConvertToCode32 = new Symbol.Marshaller.BoolAccessor(5);
			public static Symbol.Marshaller.BoolAccessor Code32Prefix = new Symbol.Marshaller.BoolAccessor(6);
		}
#endregion
#region D_2_OF_5
		internal class D2OF5
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
		}
#endregion
#region I_2_OF_5
		internal class I2OF5
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.UintAccessor CheckDigitScheme = new Symbol.Marshaller.UintAccessor(1);
			public static Symbol.Marshaller.BoolAccessor ReportCheckDigit = new Symbol.Marshaller.BoolAccessor(2);
			public static Symbol.Marshaller.BoolAccessor ConvertToEAN13 = new Symbol.Marshaller.BoolAccessor(3);
		}
#endregion
#region CODE_11
		internal class CODE11
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.UintAccessor CheckDigitCount = new Symbol.Marshaller.UintAccessor(1);
			public static Symbol.Marshaller.BoolAccessor ReportCheckDigit = new Symbol.Marshaller.BoolAccessor(2);
		}
#endregion
#region CODE_93
		internal class CODE93
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
		}
#endregion
#region CODE_128
		internal class CODE128
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.BoolAccessor EAN128 = new Symbol.Marshaller.BoolAccessor(1);
			public static Symbol.Marshaller.BoolAccessor ISBT128 = new Symbol.Marshaller.BoolAccessor(2);
			public static Symbol.Marshaller.BoolAccessor Other128 = new Symbol.Marshaller.BoolAccessor(3);
			public static Symbol.Marshaller.UintAccessor ISBT128ConcatMode = new Symbol.Marshaller.UintAccessor(4);
			public static Symbol.Marshaller.BoolAccessor CheckISBTTable = new Symbol.Marshaller.BoolAccessor(5);
		}
#endregion
#region Trioptic_39
		internal class TRIOPTIC39
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
		}
#endregion
#region MACROPDF
		internal class MACROPDF
		{
			public static Symbol.Marshaller.BoolAccessor ReportAppendInfo = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.BoolAccessor BufferLabels = new Symbol.Marshaller.BoolAccessor(1);
			public static Symbol.Marshaller.BoolAccessor Exclusive = new Symbol.Marshaller.BoolAccessor(2);
			public static Symbol.Marshaller.BoolAccessor ConvertToPDF417 = new Symbol.Marshaller.BoolAccessor(3);
		}
#endregion
#region MACROMICROPDF
		internal class MACROMICROPDF
		{
			public static Symbol.Marshaller.BoolAccessor ReportAppendInfo = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.BoolAccessor BufferLabels = new Symbol.Marshaller.BoolAccessor(1);
			public static Symbol.Marshaller.BoolAccessor Exclusive = new Symbol.Marshaller.BoolAccessor(2);
			public static Symbol.Marshaller.BoolAccessor ConvertToMicroPDF = new Symbol.Marshaller.BoolAccessor(3);
		}
#endregion
#region WEBCODE
		internal class WEBCODE
		{
			public static Symbol.Marshaller.BoolAccessor GTWebcode = new Symbol.Marshaller.BoolAccessor(0);
		}
#endregion
#region COMPOSITE_AB
		internal class COMPOSITE_AB
		{
			public static Symbol.Marshaller.UintAccessor UCCLinkMode = new Symbol.Marshaller.UintAccessor(0);
			public static Symbol.Marshaller.UintAccessor MultiMode = new Symbol.Marshaller.UintAccessor(1);
			public static Symbol.Marshaller.UintAccessor UseUPCPreambleCheckDigitRules = new Symbol.Marshaller.UintAccessor(2);
		}
#endregion
#region KOREAN_3OF5
		internal class KOREAN_3OF5
		{
			public static Symbol.Marshaller.BoolAccessor Redundancy = new Symbol.Marshaller.BoolAccessor(0);
		}
#endregion
#region MATRIX_2OF5
		internal class MATRIX_2OF5
		{
			public static Symbol.Marshaller.BoolAccessor VerifyCheckDigit = new Symbol.Marshaller.BoolAccessor(0);
			public static Symbol.Marshaller.BoolAccessor ReportCheckDigit = new Symbol.Marshaller.BoolAccessor(1);
		}
#endregion
#region SIGNATURE
		internal class SIGNATURE
		{
			public static Symbol.Marshaller.UintAccessor ImageFormat = new Symbol.Marshaller.UintAccessor(0);
			public static Symbol.Marshaller.UintAccessor JpegImageQuality = new Symbol.Marshaller.UintAccessor(1);
			public static Symbol.Marshaller.UintAccessor JpegImageSize = new Symbol.Marshaller.UintAccessor(2);
			public static Symbol.Marshaller.UintAccessor ImageWidth = new Symbol.Marshaller.UintAccessor(3);
			public static Symbol.Marshaller.UintAccessor ImageHeight = new Symbol.Marshaller.UintAccessor(4);
		}
#endregion
		/// <summary>
		/// Set by the constructor or overwritten by UnmarshalFrom; Count is derived from it.
		/// </summary>
		protected DecoderTypes m_dtDecoderType;
		override public int Count
		{
			get
			{
				// The number of slots actually used depends on the decoder type through
				// AccessDecoder.ParamCount, while storage is sized for UintCount.
				return AccessDecoder.ParamCount(m_dtDecoderType);
			}
		}

		public DecoderTypes DecoderType
		{
			get
			{
				return m_dtDecoderType;
			}
		}

		private static int UintCount
		{
			get
			{
				return 20;
			}
		}

		/// <summary>
		/// Asks the base for UintCount + 2 = 22 uint slots; the two beyond UintCount match in
		/// number the two negatively indexed accessors above.
		/// </summary>
		public AccessDecoderParams(DecoderTypes dtDecoderType) : base(UintCount + 2, 2)
		{
			m_dtDecoderType = dtDecoderType;
		}

		/// <summary>
		/// Copies parameter values through the base copy constructor and takes over the same
		/// decoder type.
		/// </summary>
		public AccessDecoderParams(AccessDecoderParams dp, bool bRecurseIntoSubClasses) : base(dp)
		{
			m_dtDecoderType = dp.m_dtDecoderType;
		}

		public static int MarshalBlockSize
		{
			get
			{
				// The reserved size covers all 20 slots: StructInfoSize +
				// AccessDecoder.MarshalBlockSize + 8 + 80.
				return SymbolMarshal.StructInfoSize + AccessDecoder.MarshalBlockSize + 2 * sizeof(uint) // Decoder Type + Param Count
					+ UintCount * sizeof(uint);
			}
		}

		override public int MarshalSize
		{
			get
			{
				return MarshalBlockSize;
			}
		}

		public int MarshalLength
		{
			get
			{
				// Same as MarshalBlockSize but with only Count slots; a type with 5 parameters
				// gives 20 bytes of slots instead of 80.
				return SymbolMarshal.StructInfoSize + AccessDecoder.MarshalBlockSize + 2 * sizeof(uint) // Decoder Type + Param Count
					+ Count * sizeof(uint);
			}
		}

		override public int MarshalTo(System.IntPtr pPtr, int nOffset)
		{
			nOffset = SymbolMarshal.MarshalStructInfoTo(pPtr,
				nOffset,
				MarshalSize,
				MarshalLength);
			// A temporary AccessDecoder writes the type record, which gives the layout that
			// UnmarshalFrom reads back through its own AccessDecoder.
			AccessDecoder dec = new AccessDecoder(m_dtDecoderType);
			nOffset = dec.MarshalTo(pPtr, nOffset);
			return base.MarshalTo(pPtr, nOffset);
		}

		override public int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
		{
			// The length argument is -1 here, while MarshalTo passes MarshalLength.
			nOffset = SymbolMarshal.UnmarshalStructInfoFrom(	pPtr,
				nOffset,
				MarshalBlockSize,
				-1);
			// UNKNOWN is only a placeholder; the real type is read from the buffer.
			AccessDecoder dec = new AccessDecoder(DecoderTypes.UNKNOWN);
			nOffset = dec.UnmarshalFrom(pPtr, nOffset);
			// The type is updated before base.UnmarshalFrom runs, so Count already reflects the
			// type just read while the slots are being read.
			m_dtDecoderType = dec.DecoderType;
			return base.UnmarshalFrom(pPtr, nOffset);
		}
	}
	
	/// <summary>
	/// A flat block of eleven uint settings after a header, with the static accessors naming slots
	/// 0 to 10.
	/// </summary>
	internal class AccessUPCEANParams : Symbol.Marshaller.Accessable
	{
		public static Symbol.Marshaller.UintAccessor SecurityLevel = new Symbol.Marshaller.UintAccessor(0);
		public static Symbol.Marshaller.UintAccessor Supplemental2 = new Symbol.Marshaller.UintAccessor(1);
		public static Symbol.Marshaller.UintAccessor Supplemental5 = new Symbol.Marshaller.UintAccessor(2);
		public static Symbol.Marshaller.UintAccessor SupplementalMode = new Symbol.Marshaller.UintAccessor(3);
		public static Symbol.Marshaller.UintAccessor SupplementalRetries = new Symbol.Marshaller.UintAccessor(4);
		public static Symbol.Marshaller.UintAccessor RandomWeightCheckDigit = new Symbol.Marshaller.UintAccessor(5);
		public static Symbol.Marshaller.UintAccessor LinearDecode = new Symbol.Marshaller.UintAccessor(6);
		public static Symbol.Marshaller.UintAccessor BooklandCode = new Symbol.Marshaller.UintAccessor(7);
		public static Symbol.Marshaller.UintAccessor CouponCode = new Symbol.Marshaller.UintAccessor(8);
		public static Symbol.Marshaller.UintAccessor BooklandFormat = new Symbol.Marshaller.UintAccessor(9);
		public static Symbol.Marshaller.UintAccessor ConvertRSSToUPCEAN = new Symbol.Marshaller.UintAccessor(10);

		/// <summary>
		/// Storage size and used count are both 11, so MarshalBlockSize and MarshalLength are equal
		/// at StructInfoSize + 44.
		/// </summary>
		private static int MaxUintCount
		{
			get
			{
				return 11;
			}
		}

		private static int UintCount
		{
			get
			{
				return 11;
			}
		}

		override public int Count
		{
			get
			{
				return UintCount;
			}
		}

		/// <summary>
		/// Allocates MaxUintCount slots in the base, one for each accessor above.
		/// </summary>
		public AccessUPCEANParams() : base(MaxUintCount)
		{
		}

		/// <summary>
		/// Copies the slot values through the base copy constructor.
		/// </summary>
		public AccessUPCEANParams(AccessUPCEANParams a, bool bRecurseIntoSubClasses) : base(a)
		{
		}

		public static int MarshalBlockSize
		{
			get
			{
				return SymbolMarshal.StructInfoSize + UintCount * sizeof(uint);
			}
		}

		override public int MarshalSize
		{
			get
			{
				return MarshalBlockSize;
			}
		}

		public int MarshalLength
		{
			get
			{
				return SymbolMarshal.StructInfoSize + Count * sizeof(uint);
			}
		}

		override public int MarshalTo(System.IntPtr pPtr, int nOffset)
		{
			nOffset = Symbol.Marshaller.SymbolMarshal.MarshalStructInfoTo(	pPtr,
				nOffset,
				MarshalBlockSize,
				MarshalLength);
			return base.MarshalTo(pPtr, nOffset);
		}

		override public int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
		{
			// Unlike the decoder list and decoder parameters, this passes the used length instead
			// of -1, since here both sizes are fixed at StructInfoSize + 44.
			nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalStructInfoFrom(	pPtr,
				nOffset,
				MarshalBlockSize,
				MarshalLength);
			return base.UnmarshalFrom(pPtr, nOffset);
		}

	}
}
