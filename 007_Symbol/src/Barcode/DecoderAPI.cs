/*
 * Keeps a local copy of the scanner's enabled-decoder list and of each decoder's parameter block,
 * and exchanges both with the device through the owning Reader. The DecoderAPI constructor asks
 * the reader which decoder types it supports and builds one decoder object per type. Each object
 * goes into a hash table for lookup by type and into a list that fixes the iteration order.
 * Property setters change only the local blocks: SetParameters sends the enabled list if it
 * changed, then each block that is marked modified, and GetParameters reads both back. Save and
 * Restore turn this state into a list and back, relying on the list order. AccessDecoder is the
 * one-DWORD decoder-type header and gives the parameter count of each type.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Symbol.Attributes;

namespace Symbol.Barcode
{
	/// <summary>
	/// The decoders (bar code types) of the Reader: which ones are enabled, and one object per decoder
	/// with its parameters. Changes are kept here and sent to the device by SetParameters (Actions.Read
	/// and Actions.SetParameters call it); GetParameters reads them back from the device.
	/// </summary>
	public class DecoderAPI : API
	{
		/// <summary>
		/// Owning reader; all device traffic goes through its Actions and m_clsPInvokes, and
		/// decoders check its Info.IsSimulating before touching the device.
		/// </summary>
		internal Reader m_clsReader;
		/// <summary>
		/// Decoder types the device reported, filled once in the constructor and only read after
		/// that, by each Decoder.IsSupported.
		/// </summary>
		internal ArrayList m_SupportedDecoders = new ArrayList();
		/// <summary>
		/// Boxed DecoderTypes values; a type counts as enabled exactly when it is in this list.
		/// Restore replaces the whole list object.
		/// </summary>
		internal ArrayList m_EnabledDecoders = new ArrayList();
		/// <summary>
		/// True when the enabled list differs locally from what was last sent to or read from the
		/// device; only SetEnabled and Restore set it.
		/// </summary>
		internal bool m_bModified;
		/// <summary>
		/// DecoderTypes to Decoder; the typed properties and GetDecoder read from it, so a type
		/// never added yields null.
		/// </summary>
		internal Hashtable m_Decoders = new Hashtable();
		/// <summary>
		/// The same decoder objects in the order they were added; Save writes them in this order
		/// and Restore matches entries back by position, so reordering the Add calls breaks older
		/// saved data.
		/// </summary>
		internal ArrayList m_DecoderList = new ArrayList();

		/// <summary>
		/// Constructor; the order of its steps matters.
		/// </summary>
		public DecoderAPI(Reader clsReader)
		{
			m_clsReader = clsReader;
			// Must run before the Add calls and GetParameters, because each decoder's IsSupported
			// reads this list and GetParameters skips unsupported decoders.
			m_clsReader.Actions.GetSupportedDecoders(m_SupportedDecoders);
			// Each type here gets the subclass whose properties match its parameter block. EAN-13,
			// PDF417, MicroPDF, Aztec, MicroQR, both US 4-State types, Chinese 2 of 5 and CueCode
			// use the plain Decoder, which has no parameters, and AccessDecoder.ParamCount returns
			// 0 for them. POINTER, IMAGE, CANPOSTAL, RESERVED_53 and UNKNOWN get no object at all.
			Add(new UPCE0Decoder(this, DecoderTypes.UPCE0, "UPC-E0"));
			Add(new UPCE1Decoder(this, DecoderTypes.UPCE1, "UPC-E1"));
			Add(new UPCADecoder(this, DecoderTypes.UPCA, "UPC-A"));
			Add(new MSIDecoder(this, DecoderTypes.MSI, "MSI"));
			Add(new EAN8Decoder(this, DecoderTypes.EAN8, "EAN-8"));
			Add(new Decoder(this, DecoderTypes.EAN13, "EAN-13"));
			Add(new CODABARDecoder(this, DecoderTypes.CODABAR, "Codabar"));
			Add(new CODE39Decoder(this, DecoderTypes.CODE39, "Code 39"));
			Add(new D2OF5Decoder(this, DecoderTypes.D2OF5, "Discrete 2 of 5"));
			Add(new I2OF5Decoder(this, DecoderTypes.I2OF5, "Interleaved 2 of 5"));
			Add(new CODE11Decoder(this, DecoderTypes.CODE11, "Code 11"));
			Add(new CODE93Decoder(this, DecoderTypes.CODE93, "Code 93"));
			Add(new CODE128Decoder(this, DecoderTypes.CODE128, "Code 128"));
			Add(new Decoder(this, DecoderTypes.PDF417, "PDF417"));
			Add(new TRIOPTIC39Decoder(this, DecoderTypes.TRIOPTIC39, "Trioptic 39"));
			Add(new Decoder(this, DecoderTypes.MICROPDF, "MicroPDF"));
			Add(new MACROPDFDecoder(this, DecoderTypes.MACROPDF, "Macro PDF"));
			Add(new MACROMICROPDFDecoder(this, DecoderTypes.MACROMICROPDF, "Macro MicroPDF"));
			Add(new WEBCODEDecoder(this, DecoderTypes.WEBCODE, "WebCode"));
			Add(new COMPOSITE_ABDecoder(this, DecoderTypes.COMPOSITE_AB, "Composite AB"));
			Add(new Decoder(this, DecoderTypes.AZTEC, "Aztec"));
			Add(new Decoder(this, DecoderTypes.MICROQR, "MicroQR"));
			Add(new KOREAN_3OF5Decoder(this, DecoderTypes.KOREAN_3OF5, "Korean 3 of 5"));
			Add(new Decoder(this, DecoderTypes.US4STATE, "US 4-State"));
			Add(new Decoder(this, DecoderTypes.US4STATE_FICS, "US 4-State FICS"));
			Add(new MATRIX_2OF5Decoder(this, DecoderTypes.MATRIX_2OF5, "Matrix 2 of 5"));
			Add(new Decoder(this, DecoderTypes.CHINESE_2OF5, "Chinese 2 of 5"));
			Add(new Decoder(this, DecoderTypes.CUECODE, "CueCode"));
			Add(new SIGNATUREDecoder(this, DecoderTypes.SIGNATURE, "Signature"));
			// Pulls the enabled list and every supported decoder's parameters from the device, so
			// the local copy starts in step with it and nothing is marked modified.
			GetParameters();
		}

		/// <summary>
		/// Adds a decoder to both the table and the list. Assigning through the indexer replaces an
		/// earlier decoder of the same type in the table, while the list would keep both.
		/// </summary>
		private void Add(Decoder d)
		{
			m_Decoders[d.m_dtDecoderType] = d;
			m_DecoderList.Add(d);
		}

		public override string Text
		{
			get { return "Decoders"; }
		}

		/// <summary>Title of the parameter list of one decoder, given its name.</summary>
		public string Title(string sDecoder)
		{
			// For example, "Code 39" gives "Code 39 Parameters".
			return sDecoder + " Parameters";
		}

		/// <summary>Whether a decoder is enabled.</summary>
		public bool IsEnabled(DecoderTypes dt)
		{
			// ArrayList.Contains compares with Equals, so a boxed DecoderTypes value matches any
			// other box of the same value.
			return m_EnabledDecoders.Contains(dt);
		}

		/// <summary>Enables or disables a decoder.</summary>
		public void SetEnabled(DecoderTypes dt, bool bEnabled)
		{
			// Does nothing when the state already matches, so enabling an enabled decoder neither
			// duplicates it in the list nor raises m_bModified.
			if (bEnabled != IsEnabled(dt))
			{
				if (bEnabled)
					m_EnabledDecoders.Add(dt);
				else
					m_EnabledDecoders.Remove(dt);
				// Only marks the change locally; the device sees it on the next SetParameters.
				m_bModified = true;
			}
		}

		/// <summary>The decoder object of a decoder type, or null.</summary>
		internal Decoder GetDecoder(DecoderTypes dt)
		{
			// The Hashtable indexer returns null for a missing key, so a type without a decoder
			// object gives null, not an exception.
			return (Decoder)m_Decoders[dt];
		}

		/// <summary>
		/// Sends local changes to the device. The enabled list goes first and only when flagged;
		/// each decoder then decides for itself whether it has anything to send.
		/// </summary>
		internal void SetParameters()
		{
			if (m_bModified)
			{
				m_clsReader.Actions.SetEnabledDecoders(m_EnabledDecoders);
				// Cleared after the call returns; if SetEnabledDecoders throws, the flag stays set
				// and the list is sent again next time.
				m_bModified = false;
			}
			// Runs even when the enabled list was unchanged, because parameter edits are tracked
			// per decoder in its own Modified flag.
			foreach (Decoder d in m_DecoderList)
				d.SetParameters();
		}

		/// <summary>
		/// Reads the device state over the local copy. The enabled list is passed for the reader to
		/// fill, and any unsent local enable or disable changes are dropped because the flag is
		/// cleared.
		/// </summary>
		internal void GetParameters()
		{
			m_clsReader.Actions.GetEnabledDecoders(m_EnabledDecoders);
			m_bModified = false;
			foreach (Decoder d in m_DecoderList)
				d.GetParameters();
		}

		/// <summary>
		/// Snapshot layout: entry 0 is the enabled list, and with recursion each decoder's saved
		/// state follows in m_DecoderList order. With all 29 decoders that is 30 entries; without
		/// recursion it is 1.
		/// </summary>
		protected override object Save(bool bRecurseIntoSubClasses)
		{
			ArrayList arrSaveInfo = new ArrayList();
			// Saved as a clone, so later SetEnabled calls on m_EnabledDecoders do not change the
			// snapshot.
			arrSaveInfo.Add(m_EnabledDecoders.Clone());
			if (bRecurseIntoSubClasses)
			{
				foreach (Decoder d in m_DecoderList)
					arrSaveInfo.Add(d.Changes.SaveEx(true));
			}
			return arrSaveInfo;
		}

		/// <summary>
		/// Inverse of Save. The snapshot is cloned again so it can be restored more than once.
		/// </summary>
		protected override void Restore(object SaveInfo)
		{
			if (SaveInfo != null)
			{
				try
				{
					ArrayList arrSaveInfo = (ArrayList)SaveInfo;
					m_EnabledDecoders = (ArrayList)((ArrayList)arrSaveInfo[0]).Clone();
					// Forces the restored enabled list to be sent on the next SetParameters,
					// whether or not it differs from the device.
					m_bModified = true;
					// Entry i belongs to decoder i - 1. The two bounds cover both a snapshot made
					// without recursion (Count 1, so no decoder is touched) and one with more
					// entries than there are decoders, whose extra entries are ignored.
					for (int i = 1; i < arrSaveInfo.Count && i <= m_DecoderList.Count; i++)
						((Decoder)m_DecoderList[i - 1]).Changes.Restore(arrSaveInfo[i]);
				}
				catch
				{
					//Not a problem, we were just trying to restore it...
				}
			}
		}

		#region Decoders
		/// <summary>
		/// Each typed property below looks its object up by type and casts it to the class the
		/// constructor created for that type. Changing the class in an Add call without changing
		/// the cast here makes the getter throw InvalidCastException.
		/// </summary>
		[PropertyClass(typeof(UPCE0Decoder), "UPCE0", (int)DecoderTypes.UPCE0)]
		[PropertyName("UPC-E0")]
		public UPCE0Decoder UPCE0
		{
			get { return (UPCE0Decoder)GetDecoder(DecoderTypes.UPCE0); }
		}

		[PropertyClass(typeof(UPCE1Decoder), "UPCE1", (int)DecoderTypes.UPCE1)]
		[PropertyName("UPC-E1")]
		public UPCE1Decoder UPCE1
		{
			get { return (UPCE1Decoder)GetDecoder(DecoderTypes.UPCE1); }
		}

		[PropertyClass(typeof(UPCADecoder), "UPCA", (int)DecoderTypes.UPCA)]
		[PropertyName("UPC-A")]
		public UPCADecoder UPCA
		{
			get { return (UPCADecoder)GetDecoder(DecoderTypes.UPCA); }
		}

		[PropertyClass(typeof(MSIDecoder), "MSI", (int)DecoderTypes.MSI)]
		[PropertyName("MSI")]
		public MSIDecoder MSI
		{
			get { return (MSIDecoder)GetDecoder(DecoderTypes.MSI); }
		}

		[PropertyClass(typeof(EAN8Decoder), "EAN8", (int)DecoderTypes.EAN8)]
		[PropertyName("EAN-8")]
		public EAN8Decoder EAN8
		{
			get { return (EAN8Decoder)GetDecoder(DecoderTypes.EAN8); }
		}

		/// <summary>
		/// EAN-13 was added as a plain Decoder, so this property exposes only the base members and
		/// no parameters.
		/// </summary>
		[PropertyClass(typeof(Decoder), "EAN13", (int)DecoderTypes.EAN13)]
		[PropertyName("EAN-13")]
		public Decoder EAN13
		{
			get { return (Decoder)GetDecoder(DecoderTypes.EAN13); }
		}

		[PropertyClass(typeof(CODABARDecoder), "CODABAR", (int)DecoderTypes.CODABAR)]
		[PropertyName("Codabar")]
		public CODABARDecoder CODABAR
		{
			get { return (CODABARDecoder)GetDecoder(DecoderTypes.CODABAR); }
		}

		[PropertyClass(typeof(CODE39Decoder), "CODE39", (int)DecoderTypes.CODE39)]
		[PropertyName("Code 39")]
		public CODE39Decoder CODE39
		{
			get { return (CODE39Decoder)GetDecoder(DecoderTypes.CODE39); }
		}

		[PropertyClass(typeof(D2OF5Decoder), "D2OF5", (int)DecoderTypes.D2OF5)]
		[PropertyName("Discrete 2 of 5")]
		public D2OF5Decoder D2OF5
		{
			get { return (D2OF5Decoder)GetDecoder(DecoderTypes.D2OF5); }
		}

		[PropertyClass(typeof(I2OF5Decoder), "I2OF5", (int)DecoderTypes.I2OF5)]
		[PropertyName("Interleaved 2 of 5")]
		public I2OF5Decoder I2OF5
		{
			get { return (I2OF5Decoder)GetDecoder(DecoderTypes.I2OF5); }
		}

		[PropertyClass(typeof(CODE11Decoder), "CODE11", (int)DecoderTypes.CODE11)]
		[PropertyName("Code 11")]
		public CODE11Decoder CODE11
		{
			get { return (CODE11Decoder)GetDecoder(DecoderTypes.CODE11); }
		}

		[PropertyClass(typeof(CODE93Decoder), "CODE93", (int)DecoderTypes.CODE93)]
		[PropertyName("Code 93")]
		public CODE93Decoder CODE93
		{
			get { return (CODE93Decoder)GetDecoder(DecoderTypes.CODE93); }
		}

		[PropertyClass(typeof(CODE128Decoder), "CODE128", (int)DecoderTypes.CODE128)]
		[PropertyName("Code 128")]
		public CODE128Decoder CODE128
		{
			get { return (CODE128Decoder)GetDecoder(DecoderTypes.CODE128); }
		}

		[PropertyClass(typeof(Decoder), "PDF417", (int)DecoderTypes.PDF417)]
		[PropertyName("PDF417")]
		public Decoder PDF417
		{
			get { return (Decoder)GetDecoder(DecoderTypes.PDF417); }
		}

		[PropertyClass(typeof(TRIOPTIC39Decoder), "TRIOPTIC39", (int)DecoderTypes.TRIOPTIC39)]
		[PropertyName("Trioptic 39")]
		public TRIOPTIC39Decoder TRIOPTIC39
		{
			get { return (TRIOPTIC39Decoder)GetDecoder(DecoderTypes.TRIOPTIC39); }
		}

		[PropertyClass(typeof(Decoder), "MICROPDF", (int)DecoderTypes.MICROPDF)]
		[PropertyName("MicroPDF")]
		public Decoder MICROPDF
		{
			get { return (Decoder)GetDecoder(DecoderTypes.MICROPDF); }
		}

		[PropertyClass(typeof(MACROPDFDecoder), "MACROPDF", (int)DecoderTypes.MACROPDF)]
		[PropertyName("Macro PDF")]
		public MACROPDFDecoder MACROPDF
		{
			get { return (MACROPDFDecoder)GetDecoder(DecoderTypes.MACROPDF); }
		}

		[PropertyClass(typeof(MACROMICROPDFDecoder), "MACROMICROPDF", (int)DecoderTypes.MACROMICROPDF)]
		[PropertyName("Macro MicroPDF")]
		public MACROMICROPDFDecoder MACROMICROPDF
		{
			get { return (MACROMICROPDFDecoder)GetDecoder(DecoderTypes.MACROMICROPDF); }
		}

		[PropertyClass(typeof(WEBCODEDecoder), "WEBCODE", (int)DecoderTypes.WEBCODE)]
		[PropertyName("WebCode")]
		public WEBCODEDecoder WEBCODE
		{
			get { return (WEBCODEDecoder)GetDecoder(DecoderTypes.WEBCODE); }
		}

		[PropertyClass(typeof(COMPOSITE_ABDecoder), "COMPOSITE_AB", (int)DecoderTypes.COMPOSITE_AB)]
		[PropertyName("Composite AB")]
		public COMPOSITE_ABDecoder COMPOSITE_AB
		{
			get { return (COMPOSITE_ABDecoder)GetDecoder(DecoderTypes.COMPOSITE_AB); }
		}

		[PropertyClass(typeof(Decoder), "AZTEC", (int)DecoderTypes.AZTEC)]
		[PropertyName("Aztec")]
		public Decoder AZTEC
		{
			get { return (Decoder)GetDecoder(DecoderTypes.AZTEC); }
		}

		[PropertyClass(typeof(Decoder), "MICROQR", (int)DecoderTypes.MICROQR)]
		[PropertyName("MicroQR")]
		public Decoder MICROQR
		{
			get { return (Decoder)GetDecoder(DecoderTypes.MICROQR); }
		}

		[PropertyClass(typeof(KOREAN_3OF5Decoder), "KOREAN_3OF5", (int)DecoderTypes.KOREAN_3OF5)]
		[PropertyName("Korean 3 of 5")]
		public KOREAN_3OF5Decoder KOREAN_3OF5
		{
			get { return (KOREAN_3OF5Decoder)GetDecoder(DecoderTypes.KOREAN_3OF5); }
		}

		/// <summary>
		/// Decoder number 0x77. SetParameters and GetParameters pass it to the driver as the IntPtr
		/// value 119.
		/// </summary>
		[PropertyClass(typeof(Decoder), "US4STATE", (int)DecoderTypes.US4STATE)]
		[PropertyName("US 4-State")]
		public Decoder US4STATE
		{
			get { return (Decoder)GetDecoder(DecoderTypes.US4STATE); }
		}

		[PropertyClass(typeof(Decoder), "US4STATE_FICS", (int)DecoderTypes.US4STATE_FICS)]
		[PropertyName("US 4-State FICS")]
		public Decoder US4STATE_FICS
		{
			get { return (Decoder)GetDecoder(DecoderTypes.US4STATE_FICS); }
		}

		[PropertyClass(typeof(MATRIX_2OF5Decoder), "MATRIX_2OF5", (int)DecoderTypes.MATRIX_2OF5)]
		[PropertyName("Matrix 2 of 5")]
		public MATRIX_2OF5Decoder MATRIX_2OF5
		{
			get { return (MATRIX_2OF5Decoder)GetDecoder(DecoderTypes.MATRIX_2OF5); }
		}

		[PropertyClass(typeof(Decoder), "CHINESE_2OF5", (int)DecoderTypes.CHINESE_2OF5)]
		[PropertyName("Chinese 2 of 5")]
		public Decoder CHINESE_2OF5
		{
			get { return (Decoder)GetDecoder(DecoderTypes.CHINESE_2OF5); }
		}

		[PropertyClass(typeof(Decoder), "CUECODE", (int)DecoderTypes.CUECODE)]
		[PropertyName("CueCode")]
		public Decoder CUECODE
		{
			get { return (Decoder)GetDecoder(DecoderTypes.CUECODE); }
		}

		/// <summary>
		/// Signature is the last decoder added, so its saved state sits at index 29 of a recursive
		/// DecoderAPI snapshot.
		/// </summary>
		[PropertyClass(typeof(SIGNATUREDecoder), "SIGNATURE", (int)DecoderTypes.SIGNATURE)]
		[PropertyName("Signature")]
		public SIGNATUREDecoder SIGNATURE
		{
			get { return (SIGNATUREDecoder)GetDecoder(DecoderTypes.SIGNATURE); }
		}

		#endregion

		/// <summary>
		/// One decoder: whether the device supports it, and its parameters (none for this base
		/// class), kept in the driver's decoder parameter block (AccessDecoderParams).
		/// </summary>
		public class Decoder : API
		{
			/// <summary>
			/// Parent collection; gives access to the supported list and, through m_clsReader, to
			/// simulation state and the native calls.
			/// </summary>
			internal DecoderAPI m_clsDecoders;
			internal DecoderTypes m_dtDecoderType;
			/// <summary>
			/// Display name given by the constructor; returned by Text.
			/// </summary>
			internal string m_sText;
			/// <summary>
			/// Local parameter block for this decoder type. Property setters change it, and its
			/// Modified flag decides whether SetParameters sends it. Restore replaces it with a new
			/// object.
			/// </summary>
			internal AccessDecoderParams m_Params;

			internal Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText)
			{
				m_clsDecoders = clsDecoders;
				m_dtDecoderType = dt;
				m_sText = sText;
				// The block is built from the decoder type alone, so every decoder starts with a
				// block shaped for its own type before GetParameters fills in device values.
				m_Params = new AccessDecoderParams(dt);
			}

			public override string Text
			{
				get { return m_sText; }
			}

			/// <summary>Whether the device supports this decoder.</summary>
			public override bool IsSupported
			{
				// Checks the list filled when the DecoderAPI was constructed; a later change in
				// the device is not seen here.
				get { return m_clsDecoders.m_SupportedDecoders.Contains(m_dtDecoderType); }
			}

			internal bool Get(Symbol.Marshaller.BoolAccessor a)
			{
				return m_Params[a];
			}

			/// <summary>
			/// Skips the write when the value is unchanged, so assigning the current value leaves
			/// the parameter block untouched.
			/// </summary>
			internal void Set(Symbol.Marshaller.BoolAccessor a, bool value)
			{
				if (m_Params[a] != value)
					m_Params[a] = value;
			}

			internal uint Get(Symbol.Marshaller.UintAccessor a)
			{
				return m_Params[a];
			}

			/// <summary>
			/// Same as the bool overload, for numeric and enum parameters stored as uint.
			/// </summary>
			internal void Set(Symbol.Marshaller.UintAccessor a, uint value)
			{
				if (m_Params[a] != value)
					m_Params[a] = value;
			}

			/// <summary>
			/// Sends this block only if it changed since the last send or read.
			/// </summary>
			internal void SetParameters()
			{
				if (m_Params.Modified)
				{
					// In simulation, or for a type the device does not support, no native call is
					// made, but the flag below is still cleared, so those changes are not sent
					// later either.
					if (!m_clsDecoders.m_clsReader.Info.IsSimulating && IsSupported)
					{
						// The native call takes a pointer to an unmanaged copy of the block:
						// allocate, marshal into it, call, and free in the finally block even if
						// the call throws.
						IntPtr p = m_Params.AllocMarshalPtr();
						try
						{
							m_Params.MarshalTo(p, 0);
							// The decoder type travels as a pointer-sized integer, and the block
							// itself goes by pointer.
							m_clsDecoders.m_clsReader.m_clsPInvokes.SetDecoderParameters((IntPtr)(int)m_dtDecoderType, p);
						}
						finally
						{
							m_Params.FreeMarshalPtr(p);
						}
					}
					// Cleared whether or not anything was sent; the result of SetDecoderParameters
					// is not checked.
					m_Params.Modified = false;
				}
			}

			/// <summary>
			/// Reads this decoder's parameters from the device into the local block.
			/// </summary>
			internal void GetParameters()
			{
				if (!m_clsDecoders.m_clsReader.Info.IsSimulating && IsSupported)
				{
					IntPtr p = m_Params.AllocMarshalPtr();
					// The current block is marshalled into the buffer before the call, so the
					// driver receives a filled block of the right shape rather than raw unmanaged
					// memory.
					m_Params.MarshalTo(p, 0);
					// Values are copied back only when the driver returns Results.SUCCESS; on any
					// other result the block keeps its previous local values.
					if (m_clsDecoders.m_clsReader.m_clsPInvokes.GetDecoderParams((IntPtr)(int)m_dtDecoderType, p) == Results.SUCCESS)
						m_Params.UnmarshalFrom(p, 0);
					m_Params.FreeMarshalPtr(p);
				}
				// Cleared in every case, so after a read nothing counts as pending even if the
				// device was not queried.
				m_Params.Modified = false;
			}

			/// <summary>
			/// Returns a new parameter block built from the current one; DecoderAPI.Save reaches
			/// this through each decoder's Changes.
			/// </summary>
			protected override object Save(bool bRecurseIntoSubClasses)
			{
				return new AccessDecoderParams(m_Params, bRecurseIntoSubClasses);
			}

			protected override void Restore(object SaveInfo)
			{
				if (SaveInfo != null)
				{
					try
					{
						// Builds a new block from the saved one instead of using the saved object
						// itself as m_Params. A snapshot of the wrong type fails the cast and is
						// ignored by the catch.
						m_Params = new AccessDecoderParams((AccessDecoderParams)SaveInfo, true);
						// Marks the restored block so the next SetParameters sends it, since it
						// may differ from the device.
						m_Params.Modified = true;
					}
					catch
					{
						//Not a problem, we were just trying to restore it...
					}
				}
			}
		}

		/// <summary>A decoder of labels of variable length, with the length limits.</summary>
		public class VariableLengthDecoder : Decoder
		{
			/// <summary>
			/// Adds the MinLength and MaxLength parameters to the decoder. AccessDecoder.ParamCount
			/// does not count these two for the subclasses.
			/// </summary>
			internal VariableLengthDecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(int), "int")]
			[PropertyName("Minimum Length")]
			public int MinLength
			{
				// Stored as uint: setting -1 stores 0xFFFFFFFF, and the getter casts that back to
				// -1, so the round trip keeps the value.
				get { return (int)Get(AccessDecoderParams.MinLength); }
				set { Set(AccessDecoderParams.MinLength, (uint)value); }
			}

			[PropertyType(typeof(int), "int")]
			[PropertyName("Maximum Length")]
			public int MaxLength
			{
				get { return (int)Get(AccessDecoderParams.MaxLength); }
				set { Set(AccessDecoderParams.MaxLength, (uint)value); }
			}
		}

		public class UPCE0Decoder : Decoder
		{
			internal UPCE0Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Check Digit")]
			public bool ReportCheckDigit
			{
				get { return Get(AccessDecoderParams.UPCE0.ReportCheckDigit); }
				set { Set(AccessDecoderParams.UPCE0.ReportCheckDigit, value); }
			}

			/// <summary>
			/// The enum value is stored as its uint form in the block and cast back on read, so a
			/// raw value outside the three listed members comes back unchanged as an unnamed enum
			/// value.
			/// </summary>
			[PropertyValue("None", Symbol.Barcode.UPC.Preambles.None)]
			[PropertyValue("System", Symbol.Barcode.UPC.Preambles.System)]
			[PropertyValue("CountryAndSystem", Symbol.Barcode.UPC.Preambles.CountryAndSystem)]
			[PropertyType(typeof(Symbol.Barcode.UPC.Preambles), "Preambles")]
			[PropertyName("Preamble")]
			public Symbol.Barcode.UPC.Preambles Preamble
			{
				get { return (Symbol.Barcode.UPC.Preambles)Get(AccessDecoderParams.UPCE0.Preamble); }
				set { Set(AccessDecoderParams.UPCE0.Preamble, (uint)value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Convert To UPC-A")]
			public bool ConvertToUPCA
			{
				get { return Get(AccessDecoderParams.UPCE0.ConvertToUPCA); }
				set { Set(AccessDecoderParams.UPCE0.ConvertToUPCA, value); }
			}
		}

		public class UPCE1Decoder : Decoder
		{
			internal UPCE1Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Check Digit")]
			public bool ReportCheckDigit
			{
				get { return Get(AccessDecoderParams.UPCE1.ReportCheckDigit); }
				set { Set(AccessDecoderParams.UPCE1.ReportCheckDigit, value); }
			}

			[PropertyValue("None", Symbol.Barcode.UPC.Preambles.None)]
			[PropertyValue("System", Symbol.Barcode.UPC.Preambles.System)]
			[PropertyValue("CountryAndSystem", Symbol.Barcode.UPC.Preambles.CountryAndSystem)]
			[PropertyType(typeof(Symbol.Barcode.UPC.Preambles), "Preambles")]
			[PropertyName("Preamble")]
			public Symbol.Barcode.UPC.Preambles Preamble
			{
				get { return (Symbol.Barcode.UPC.Preambles)Get(AccessDecoderParams.UPCE1.Preamble); }
				set { Set(AccessDecoderParams.UPCE1.Preamble, (uint)value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Convert To UPC-A")]
			public bool ConvertToUPCA
			{
				get { return Get(AccessDecoderParams.UPCE1.ConvertToUPCA); }
				set { Set(AccessDecoderParams.UPCE1.ConvertToUPCA, value); }
			}
		}

		public class UPCADecoder : Decoder
		{
			internal UPCADecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Check Digit")]
			public bool ReportCheckDigit
			{
				get { return Get(AccessDecoderParams.UPCA.ReportCheckDigit); }
				set { Set(AccessDecoderParams.UPCA.ReportCheckDigit, value); }
			}

			[PropertyValue("None", Symbol.Barcode.UPC.Preambles.None)]
			[PropertyValue("System", Symbol.Barcode.UPC.Preambles.System)]
			[PropertyValue("CountryAndSystem", Symbol.Barcode.UPC.Preambles.CountryAndSystem)]
			[PropertyType(typeof(Symbol.Barcode.UPC.Preambles), "Preambles")]
			[PropertyName("Preamble")]
			public Symbol.Barcode.UPC.Preambles Preamble
			{
				get { return (Symbol.Barcode.UPC.Preambles)Get(AccessDecoderParams.UPCA.Preamble); }
				set { Set(AccessDecoderParams.UPCA.Preamble, (uint)value); }
			}
		}

		/// <summary>
		/// MSI also inherits the two length parameters; its own four are the 4 that ParamCount
		/// gives for MSI.
		/// </summary>
		public class MSIDecoder : VariableLengthDecoder
		{
			internal MSIDecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.MSI.Redundancy); }
				set { Set(AccessDecoderParams.MSI.Redundancy, value); }
			}

			[PropertyValue("One", Symbol.Barcode.MSI.CheckDigitCounts.One)]
			[PropertyValue("Two", Symbol.Barcode.MSI.CheckDigitCounts.Two)]
			[PropertyType(typeof(Symbol.Barcode.MSI.CheckDigitCounts), "CheckDigitCounts")]
			[PropertyName("Check Digit Count")]
			public Symbol.Barcode.MSI.CheckDigitCounts CheckDigitCount
			{
				get { return (Symbol.Barcode.MSI.CheckDigitCounts)Get(AccessDecoderParams.MSI.CheckDigitCount); }
				set { Set(AccessDecoderParams.MSI.CheckDigitCount, (uint)value); }
			}

			[PropertyValue("Mod_11_10", Symbol.Barcode.MSI.CheckDigitSchemes.Mod_11_10)]
			[PropertyValue("Mod_10_10", Symbol.Barcode.MSI.CheckDigitSchemes.Mod_10_10)]
			[PropertyType(typeof(Symbol.Barcode.MSI.CheckDigitSchemes), "CheckDigitSchemes")]
			[PropertyName("Check Digit Scheme")]
			public Symbol.Barcode.MSI.CheckDigitSchemes CheckDigitScheme
			{
				get { return (Symbol.Barcode.MSI.CheckDigitSchemes)Get(AccessDecoderParams.MSI.CheckDigitScheme); }
				set { Set(AccessDecoderParams.MSI.CheckDigitScheme, (uint)value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Check Digit")]
			public bool ReportCheckDigit
			{
				get { return Get(AccessDecoderParams.MSI.ReportCheckDigit); }
				set { Set(AccessDecoderParams.MSI.ReportCheckDigit, value); }
			}
		}

		public class EAN8Decoder : Decoder
		{
			internal EAN8Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Convert To EAN-13")]
			public bool ConvertToEAN13
			{
				get { return Get(AccessDecoderParams.EAN8.ConvertToEAN13); }
				set { Set(AccessDecoderParams.EAN8.ConvertToEAN13, value); }
			}
		}

		/// <summary>
		/// Three own parameters, matching ParamCount for CODABAR; the inherited length limits come
		/// on top.
		/// </summary>
		public class CODABARDecoder : VariableLengthDecoder
		{
			internal CODABARDecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.CODABAR.Redundancy); }
				set { Set(AccessDecoderParams.CODABAR.Redundancy, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("CLSI Editing")]
			public bool ClsiEditing
			{
				get { return Get(AccessDecoderParams.CODABAR.ClsiEditing); }
				set { Set(AccessDecoderParams.CODABAR.ClsiEditing, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("NOTIS Editing")]
			public bool NotisEditing
			{
				get { return Get(AccessDecoderParams.CODABAR.NotisEditing); }
				set { Set(AccessDecoderParams.CODABAR.NotisEditing, value); }
			}
		}

		/// <summary>
		/// Seven own parameters, the largest set here, matching ParamCount's 7 for CODE39.
		/// </summary>
		public class CODE39Decoder : VariableLengthDecoder
		{
			internal CODE39Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Verify Check Digit")]
			public bool VerifyCheckDigit
			{
				get { return Get(AccessDecoderParams.CODE39.VerifyCheckDigit); }
				set { Set(AccessDecoderParams.CODE39.VerifyCheckDigit, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Check Digit")]
			public bool ReportCheckDigit
			{
				get { return Get(AccessDecoderParams.CODE39.ReportCheckDigit); }
				set { Set(AccessDecoderParams.CODE39.ReportCheckDigit, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Concatenation")]
			public bool Concatenation
			{
				get { return Get(AccessDecoderParams.CODE39.Concatenation); }
				set { Set(AccessDecoderParams.CODE39.Concatenation, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Full ASCII")]
			public bool FullAscii
			{
				get { return Get(AccessDecoderParams.CODE39.FullAscii); }
				set { Set(AccessDecoderParams.CODE39.FullAscii, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.CODE39.Redundancy); }
				set { Set(AccessDecoderParams.CODE39.Redundancy, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Convert To Code 32")]
			public bool ConvertToCode32
			{
				get { return Get(AccessDecoderParams.CODE39.ConvertToCode32); }
				set { Set(AccessDecoderParams.CODE39.ConvertToCode32, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Code 32 Prefix")]
			public bool Code32Prefix
			{
				get { return Get(AccessDecoderParams.CODE39.Code32Prefix); }
				set { Set(AccessDecoderParams.CODE39.Code32Prefix, value); }
			}
		}

		public class D2OF5Decoder : VariableLengthDecoder
		{
			internal D2OF5Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.D2OF5.Redundancy); }
				set { Set(AccessDecoderParams.D2OF5.Redundancy, value); }
			}
		}

		public class I2OF5Decoder : VariableLengthDecoder
		{
			internal I2OF5Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.I2OF5.Redundancy); }
				set { Set(AccessDecoderParams.I2OF5.Redundancy, value); }
			}

			[PropertyValue("None", Symbol.Barcode.I2OF5.CheckDigitSchemes.None)]
			[PropertyValue("USS", Symbol.Barcode.I2OF5.CheckDigitSchemes.USS)]
			[PropertyValue("OPCC", Symbol.Barcode.I2OF5.CheckDigitSchemes.OPCC)]
			[PropertyType(typeof(Symbol.Barcode.I2OF5.CheckDigitSchemes), "CheckDigitSchemes")]
			[PropertyName("Check Digit Scheme")]
			public Symbol.Barcode.I2OF5.CheckDigitSchemes CheckDigitScheme
			{
				get { return (Symbol.Barcode.I2OF5.CheckDigitSchemes)Get(AccessDecoderParams.I2OF5.CheckDigitScheme); }
				set { Set(AccessDecoderParams.I2OF5.CheckDigitScheme, (uint)value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Check Digit")]
			public bool ReportCheckDigit
			{
				get { return Get(AccessDecoderParams.I2OF5.ReportCheckDigit); }
				set { Set(AccessDecoderParams.I2OF5.ReportCheckDigit, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Convert To EAN-13")]
			public bool ConvertToEAN13
			{
				get { return Get(AccessDecoderParams.I2OF5.ConvertToEAN13); }
				set { Set(AccessDecoderParams.I2OF5.ConvertToEAN13, value); }
			}
		}

		public class CODE11Decoder : VariableLengthDecoder
		{
			internal CODE11Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.CODE11.Redundancy); }
				set { Set(AccessDecoderParams.CODE11.Redundancy, value); }
			}

			[PropertyValue("None", Symbol.Barcode.CODE11.CheckDigitCounts.None)]
			[PropertyValue("One", Symbol.Barcode.CODE11.CheckDigitCounts.One)]
			[PropertyValue("Two", Symbol.Barcode.CODE11.CheckDigitCounts.Two)]
			[PropertyType(typeof(Symbol.Barcode.CODE11.CheckDigitCounts), "CheckDigitCounts")]
			[PropertyName("Check Digit Count")]
			public Symbol.Barcode.CODE11.CheckDigitCounts CheckDigitCount
			{
				get { return (Symbol.Barcode.CODE11.CheckDigitCounts)Get(AccessDecoderParams.CODE11.CheckDigitCount); }
				set { Set(AccessDecoderParams.CODE11.CheckDigitCount, (uint)value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Check Digit")]
			public bool ReportCheckDigit
			{
				get { return Get(AccessDecoderParams.CODE11.ReportCheckDigit); }
				set { Set(AccessDecoderParams.CODE11.ReportCheckDigit, value); }
			}
		}

		public class CODE93Decoder : VariableLengthDecoder
		{
			internal CODE93Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.CODE93.Redundancy); }
				set { Set(AccessDecoderParams.CODE93.Redundancy, value); }
			}
		}

		/// <summary>
		/// Six own parameters, matching ParamCount for CODE128. The concat mode goes through the
		/// uint accessor and the rest through the bool accessor.
		/// </summary>
		public class CODE128Decoder : VariableLengthDecoder
		{
			internal CODE128Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.CODE128.Redundancy); }
				set { Set(AccessDecoderParams.CODE128.Redundancy, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("EAN128")]
			public bool EAN128
			{
				get { return Get(AccessDecoderParams.CODE128.EAN128); }
				set { Set(AccessDecoderParams.CODE128.EAN128, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("ISBT128")]
			public bool ISBT128
			{
				get { return Get(AccessDecoderParams.CODE128.ISBT128); }
				set { Set(AccessDecoderParams.CODE128.ISBT128, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Other 128")]
			public bool Other128
			{
				get { return Get(AccessDecoderParams.CODE128.Other128); }
				set { Set(AccessDecoderParams.CODE128.Other128, value); }
			}

			[PropertyValue("NEVER", Symbol.Barcode.ISBT128_CONCAT_MODE.NEVER)]
			[PropertyValue("ALWAYS", Symbol.Barcode.ISBT128_CONCAT_MODE.ALWAYS)]
			[PropertyValue("AUTO", Symbol.Barcode.ISBT128_CONCAT_MODE.AUTO)]
			[PropertyType(typeof(Symbol.Barcode.ISBT128_CONCAT_MODE), "ISBT128_CONCAT_MODE")]
			[PropertyName("ISBT128 Concat Mode")]
			public Symbol.Barcode.ISBT128_CONCAT_MODE ISBT128ConcatMode
			{
				get { return (Symbol.Barcode.ISBT128_CONCAT_MODE)Get(AccessDecoderParams.CODE128.ISBT128ConcatMode); }
				set { Set(AccessDecoderParams.CODE128.ISBT128ConcatMode, (uint)value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Check ISBT Table")]
			public bool CheckISBTTable
			{
				get { return Get(AccessDecoderParams.CODE128.CheckISBTTable); }
				set { Set(AccessDecoderParams.CODE128.CheckISBTTable, value); }
			}
		}

		public class TRIOPTIC39Decoder : Decoder
		{
			internal TRIOPTIC39Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.TRIOPTIC39.Redundancy); }
				set { Set(AccessDecoderParams.TRIOPTIC39.Redundancy, value); }
			}
		}

		public class MACROPDFDecoder : Decoder
		{
			internal MACROPDFDecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Append Info")]
			public bool ReportAppendInfo
			{
				get { return Get(AccessDecoderParams.MACROPDF.ReportAppendInfo); }
				set { Set(AccessDecoderParams.MACROPDF.ReportAppendInfo, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Buffer Labels")]
			public bool BufferLabels
			{
				get { return Get(AccessDecoderParams.MACROPDF.BufferLabels); }
				set { Set(AccessDecoderParams.MACROPDF.BufferLabels, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Exclusive")]
			public bool Exclusive
			{
				get { return Get(AccessDecoderParams.MACROPDF.Exclusive); }
				set { Set(AccessDecoderParams.MACROPDF.Exclusive, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Convert To PDF417")]
			public bool ConvertToPDF417
			{
				get { return Get(AccessDecoderParams.MACROPDF.ConvertToPDF417); }
				set { Set(AccessDecoderParams.MACROPDF.ConvertToPDF417, value); }
			}
		}

		public class MACROMICROPDFDecoder : Decoder
		{
			internal MACROMICROPDFDecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Append Info")]
			public bool ReportAppendInfo
			{
				get { return Get(AccessDecoderParams.MACROMICROPDF.ReportAppendInfo); }
				set { Set(AccessDecoderParams.MACROMICROPDF.ReportAppendInfo, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Buffer Labels")]
			public bool BufferLabels
			{
				get { return Get(AccessDecoderParams.MACROMICROPDF.BufferLabels); }
				set { Set(AccessDecoderParams.MACROMICROPDF.BufferLabels, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Exclusive")]
			public bool Exclusive
			{
				get { return Get(AccessDecoderParams.MACROMICROPDF.Exclusive); }
				set { Set(AccessDecoderParams.MACROMICROPDF.Exclusive, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Convert To MicroPDF")]
			public bool ConvertToMicroPDF
			{
				get { return Get(AccessDecoderParams.MACROMICROPDF.ConvertToMicroPDF); }
				set { Set(AccessDecoderParams.MACROMICROPDF.ConvertToMicroPDF, value); }
			}
		}

		public class WEBCODEDecoder : Decoder
		{
			internal WEBCODEDecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("GT WebCode")]
			public bool GTWebcode
			{
				get { return Get(AccessDecoderParams.WEBCODE.GTWebcode); }
				set { Set(AccessDecoderParams.WEBCODE.GTWebcode, value); }
			}
		}

		public class COMPOSITE_ABDecoder : Decoder
		{
			internal COMPOSITE_ABDecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyValue("UCC_NEVER", Symbol.Barcode.COMPOSITE_AB.UCCLinkMode.UCC_NEVER)]
			[PropertyValue("UCC_ALWAYS", Symbol.Barcode.COMPOSITE_AB.UCCLinkMode.UCC_ALWAYS)]
			[PropertyValue("UCC_AUTO", Symbol.Barcode.COMPOSITE_AB.UCCLinkMode.UCC_AUTO)]
			[PropertyType(typeof(Symbol.Barcode.COMPOSITE_AB.UCCLinkMode), "UCCLinkMode")]
			[PropertyName("UCC Link Mode")]
			public Symbol.Barcode.COMPOSITE_AB.UCCLinkMode UCCLinkMode
			{
				get { return (Symbol.Barcode.COMPOSITE_AB.UCCLinkMode)Get(AccessDecoderParams.COMPOSITE_AB.UCCLinkMode); }
				set { Set(AccessDecoderParams.COMPOSITE_AB.UCCLinkMode, (uint)value); }
			}

			/// <summary>
			/// Exposed as int but stored as uint; any int round-trips through the casts, as
			/// described for MinLength.
			/// </summary>
			[PropertyType(typeof(int), "int")]
			[PropertyName("Multi Mode")]
			public int MultiMode
			{
				get { return (int)Get(AccessDecoderParams.COMPOSITE_AB.MultiMode); }
				set { Set(AccessDecoderParams.COMPOSITE_AB.MultiMode, (uint)value); }
			}

			[PropertyType(typeof(int), "int")]
			[PropertyName("UPC Preamble Check Digit Rules")]
			public int UseUPCPreambleCheckDigitRules
			{
				get { return (int)Get(AccessDecoderParams.COMPOSITE_AB.UseUPCPreambleCheckDigitRules); }
				set { Set(AccessDecoderParams.COMPOSITE_AB.UseUPCPreambleCheckDigitRules, (uint)value); }
			}
		}

		public class KOREAN_3OF5Decoder : Decoder
		{
			internal KOREAN_3OF5Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Redundancy")]
			public bool Redundancy
			{
				get { return Get(AccessDecoderParams.KOREAN_3OF5.Redundancy); }
				set { Set(AccessDecoderParams.KOREAN_3OF5.Redundancy, value); }
			}
		}

		public class MATRIX_2OF5Decoder : VariableLengthDecoder
		{
			internal MATRIX_2OF5Decoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Verify Check Digit")]
			public bool VerifyCheckDigit
			{
				get { return Get(AccessDecoderParams.MATRIX_2OF5.VerifyCheckDigit); }
				set { Set(AccessDecoderParams.MATRIX_2OF5.VerifyCheckDigit, value); }
			}

			[PropertyType(typeof(bool), "bool")]
			[PropertyName("Report Check Digit")]
			public bool ReportCheckDigit
			{
				get { return Get(AccessDecoderParams.MATRIX_2OF5.ReportCheckDigit); }
				set { Set(AccessDecoderParams.MATRIX_2OF5.ReportCheckDigit, value); }
			}
		}

		/// <summary>
		/// Five own parameters, matching ParamCount for SIGNATURE; only the JPEG member of
		/// ImageFormat is listed as a choice.
		/// </summary>
		public class SIGNATUREDecoder : Decoder
		{
			internal SIGNATUREDecoder(DecoderAPI clsDecoders, DecoderTypes dt, string sText) : base(clsDecoders, dt, sText) { }

			[PropertyValue("IMAGE_FORMAT_JPEG", Symbol.Barcode.SIGNATURE.ImageFormat.IMAGE_FORMAT_JPEG)]
			[PropertyType(typeof(Symbol.Barcode.SIGNATURE.ImageFormat), "ImageFormat")]
			[PropertyName("Image Format")]
			public Symbol.Barcode.SIGNATURE.ImageFormat ImageFormat
			{
				get { return (Symbol.Barcode.SIGNATURE.ImageFormat)Get(AccessDecoderParams.SIGNATURE.ImageFormat); }
				set { Set(AccessDecoderParams.SIGNATURE.ImageFormat, (uint)value); }
			}

			[PropertyType(typeof(int), "int")]
			[PropertyName("JPEG Image Quality")]
			public int JpegImageQuality
			{
				get { return (int)Get(AccessDecoderParams.SIGNATURE.JpegImageQuality); }
				// No range check is made here; whatever int is given is stored as its uint bit
				// pattern and sent on the next SetParameters.
				set { Set(AccessDecoderParams.SIGNATURE.JpegImageQuality, (uint)value); }
			}

			[PropertyType(typeof(int), "int")]
			[PropertyName("JPEG Image Size")]
			public int JpegImageSize
			{
				get { return (int)Get(AccessDecoderParams.SIGNATURE.JpegImageSize); }
				set { Set(AccessDecoderParams.SIGNATURE.JpegImageSize, (uint)value); }
			}

			[PropertyType(typeof(int), "int")]
			[PropertyName("Image Width")]
			public int ImageWidth
			{
				get { return (int)Get(AccessDecoderParams.SIGNATURE.ImageWidth); }
				set { Set(AccessDecoderParams.SIGNATURE.ImageWidth, (uint)value); }
			}

			[PropertyType(typeof(int), "int")]
			[PropertyName("Image Height")]
			public int ImageHeight
			{
				get { return (int)Get(AccessDecoderParams.SIGNATURE.ImageHeight); }
				set { Set(AccessDecoderParams.SIGNATURE.ImageHeight, (uint)value); }
			}
		}
	}

	/// <summary>The decoder type as marshalled in a decoder parameter block (one DWORD).</summary>
	internal class AccessDecoder : Symbol.Marshaller.Accessable
	{
		/// <summary>
		/// The base is constructed with a size of one, and the single slot holds the decoder type
		/// as its uint value, e.g. CODE39 stores 8.
		/// </summary>
		public AccessDecoder(DecoderTypes dt) : base(1)
		{
			m_uParams[0] = (uint)dt;
		}

		public DecoderTypes DecoderType
		{
			// Casts the stored uint back, so a type with no named member comes back as an unnamed
			// DecoderTypes value.
			get { return (DecoderTypes)m_uParams[0]; }
		}

		override public int Count
		{
			get { return 1; }
		}

		public static int MarshalBlockSize
		{
			// Static so the header size is known without an instance: 4 bytes, one DWORD.
			get { return sizeof(uint); }
		}

		override public int MarshalSize
		{
			// The instance size equals the static block size, since the header never holds more
			// than the one type value.
			get { return MarshalBlockSize; }
		}

		/// <summary>Number of parameters of a decoder type (the accessors of AccessDecoderParams).</summary>
		public static int ParamCount(DecoderTypes dt)
		{
			// Each count equals the number of properties the matching DecoderAPI subclass declares
			// itself, not counting MinLength and MaxLength inherited from VariableLengthDecoder.
			// For example, CODE128 returns 6 for its six own properties.
			switch (dt)
			{
				case DecoderTypes.EAN8:
				case DecoderTypes.D2OF5:
				case DecoderTypes.CODE93:
				case DecoderTypes.TRIOPTIC39:
				case DecoderTypes.WEBCODE:
				case DecoderTypes.KOREAN_3OF5:
					return 1;
				case DecoderTypes.UPCA:
				case DecoderTypes.MATRIX_2OF5:
					return 2;
				case DecoderTypes.UPCE0:
				case DecoderTypes.UPCE1:
				case DecoderTypes.CODABAR:
				case DecoderTypes.CODE11:
				case DecoderTypes.COMPOSITE_AB:
					return 3;
				case DecoderTypes.MSI:
				case DecoderTypes.I2OF5:
				case DecoderTypes.MACROPDF:
				case DecoderTypes.MACROMICROPDF:
					return 4;
				case DecoderTypes.SIGNATURE:
					return 5;
				case DecoderTypes.CODE128:
					return 6;
				case DecoderTypes.CODE39:
					return 7;
				// Covers the types that use the plain Decoder (EAN13, PDF417, AZTEC and the
				// others) and any type not listed, such as UNKNOWN or RESERVED_53.
				default:
					return 0;
			}
		}
	}
}
