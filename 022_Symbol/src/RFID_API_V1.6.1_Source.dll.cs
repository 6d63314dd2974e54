#pragma warning disable 1591

namespace Symbol
{
	namespace RFID
	{
		internal class AccessFindInfo : Symbol.Marshaller.Accessable
		{
			/// <summary>///RFID_RESERVED_DWORD_COUNT///</summary>
			const int RESERVED_DWORD_COUNT = 5;
			/// <summary>///MAX_RFID_DEVICE_NAME///</summary>
			const int MAX_RFID_DEVICE_NAME = 8;
			private static int UintCount
			{
				get
				{
					return 0;
				}
			}

			private static int ObjCount
			{
				get
				{
					return 5;
				}
			}

			/// <summary>
			/// Number of specific members represented
			/// </summary>
			/// <value>Number of uint members</value>
			public override int Count
			{
				get
				{
					return UintCount;
				}
			}

			private static int MarshalBlockSize
			{
				get
				{
					// Three 4-byte values, an 8-character name string and a 20-byte gap sum to 48
					// only if the string occupies 8 bytes, one byte per character.
					return 48;
				}
			}

			/// <summary>/// Number of bytes required to marshal this structure/// </summary>
			/// <value>Marshalled size of structure in bytes</value>
			public override int MarshalSize
			{
				get
				{
					return AccessFindInfo.MarshalBlockSize;
				}
			}

			/// <summary>
			///Override to notify users of a 'Accessable' that packing will follow the struct info
			/// </summary>
			/// <value>flag indicating packing should be set</value>
			public override bool HasStructInfo
			{
				get
				{
					return false;
				}
			}

			public AccessFindInfo() : 
					base(AccessFindInfo.UintCount, new object[AccessFindInfo.ObjCount])
			{
				((object[]) (this.m_Objects))[0] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[1] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[2] = new Symbol.Marshaller.StringObject(AccessFindInfo.MAX_RFID_DEVICE_NAME);
				((object[]) (this.m_Objects))[3] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[4] = new Symbol.Marshaller.GapObject(20);
			}



			/// <summary>/// MarshalTo///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int MarshalTo(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.MarshalTo(pPtr, nOffset);
				return nOffset;
			}



			/// <summary>/// UnmarshalFrom///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.UnmarshalFrom(pPtr, nOffset);
				return nOffset;
			}
			public static Symbol.Marshaller.UintObjectAccessor m_nPortIndex = new Symbol.Marshaller.UintObjectAccessor(0);
			public static Symbol.Marshaller.UintObjectAccessor m_nPortNumber = new Symbol.Marshaller.UintObjectAccessor(1);
			public static Symbol.Marshaller.StringObjectAccessor m_sDeviceName = new Symbol.Marshaller.StringObjectAccessor(2);
			public static Symbol.Marshaller.UintObjectAccessor m_dwMagic = new Symbol.Marshaller.UintObjectAccessor(3);
			public static Symbol.Marshaller.ObjectAccessor m_Reserved = new Symbol.Marshaller.ObjectAccessor(4);
		}

		internal class AccessTagList : Symbol.Marshaller.Accessable, System.IDisposable
		{
			/// <summary>///RFID_RESERVED_DWORD_COUNT///</summary>
			const int RESERVED_DWORD_COUNT = 19;

			public void Dispose()
			{
				// Frees the buffer allocated in the constructor; the pointer is not reset here, so
				// calling Dispose twice passes the same pointer twice.
				this.FreeMarshalPtr(m_ipTagList);
			}

			private static int UintCount
			{
				get
				{
					return 0;
				}
			}

			private static int ObjCount
			{
				get
				{
					return 8;
				}
			}

			/// <summary>
			/// Number of specific members represented
			/// </summary>
			/// <value>Number of uint members</value>
			public override int Count
			{
				get
				{
					return UintCount;
				}
			}

			internal static int MarshalBlockSize
			{
				get
				{
					// The fixed header is six 4-byte counters (24 bytes) plus the 76-byte gap, 100
					// bytes in all, followed directly by the tag array; for 10 tags the block is
					// 100 + 640 = 740 bytes.
					return 100 + AccessTagList.AccessTagArray.MarshalBlockSize;
				}
			}

			/// <summary>/// Number of bytes required to marshal this structure/// </summary>
			/// <value>Marshalled size of structure in bytes</value>
			public override int MarshalSize
			{
				get
				{
					return 100 + ((AccessTagList.AccessTagArray) ((object[]) (this.m_Objects))[7]).MarshalSize;
				}
			}

			/// <summary>
			///Override to notify users of a 'Accessable' that packing will follow the struct info
			/// </summary>
			/// <value>flag indicating packing should be set</value>
			public override bool HasStructInfo
			{
				get
				{
					return false;
				}
			}

			internal System.IntPtr m_ipTagList = System.IntPtr.Zero;
			/// <summary>///AccessTagList///</summary>
			/// <param name="nNumTags">n num tags</param>
			public AccessTagList(int nNumTags) : 
					base(AccessTagList.UintCount, new object[AccessTagList.ObjCount])
			{
				((object[]) (this.m_Objects))[0] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[1] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[2] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[3] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[4] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[5] = new Symbol.Marshaller.UintObject((uint) (nNumTags));
				((object[]) (this.m_Objects))[6] = new Symbol.Marshaller.GapObject(76);

				((object[]) (this.m_Objects))[7] = new AccessTagList.AccessTagArray(nNumTags);
				// The native buffer is allocated once, sized for nNumTags tags, and released only
				// by Dispose; callers own it and must dispose this list to free it.
				m_ipTagList = AllocMarshalPtr();
			}



			/// <summary>/// MarshalTo///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int MarshalTo(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.MarshalTo(pPtr, nOffset);
				return nOffset;
			}



			/// <summary>/// UnmarshalFrom///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.UnmarshalFrom(pPtr, nOffset);
				return nOffset;
			}
			public static Symbol.Marshaller.UintObjectAccessor m_nTotalTags = new Symbol.Marshaller.UintObjectAccessor(0);
			public static Symbol.Marshaller.UintObjectAccessor m_nTotalReads = new Symbol.Marshaller.UintObjectAccessor(1);
			public static Symbol.Marshaller.UintObjectAccessor m_nNewTags = new Symbol.Marshaller.UintObjectAccessor(2);
			public static Symbol.Marshaller.UintObjectAccessor m_nReadTimeMS = new Symbol.Marshaller.UintObjectAccessor(3);
			public static Symbol.Marshaller.UintObjectAccessor m_nSeqNum = new Symbol.Marshaller.UintObjectAccessor(4);
			public static Symbol.Marshaller.UintObjectAccessor m_nMaxTags = new Symbol.Marshaller.UintObjectAccessor(5);
			public static Symbol.Marshaller.ObjectAccessor m_Reserved = new Symbol.Marshaller.ObjectAccessor(6);
			public static Symbol.Marshaller.ObjectAccessor m_TagArray = new Symbol.Marshaller.ObjectAccessor(7);

			internal class AccessTagArray : Symbol.Marshaller.Accessable
			{
				private static int UintCount
				{
					get
					{
						return 0;
					}
				}

				/// <summary>
				/// Number of specific members represented
				/// </summary>
				/// <value>Number of uint members</value>
				public override int Count
				{
					get
					{
						return UintCount;
					}
				}

				private static int m_nNumTags = 0;
				private int m_nArrayNumTags = 0;
				internal static int MarshalBlockSize
				{
					get
					{
						// Size scales with the tag count: with 10 tags, each AccessTag block of 3
						// + 17 + 16 + 8 + 20 = 64 bytes gives 640 bytes, and an empty array (0
						// tags) marshals to zero bytes.
						return AccessTag.MarshalBlockSize * AccessTagList.AccessTagArray.m_nNumTags;
					}
				}

				/// <summary>/// Number of bytes required to marshal this structure/// </summary>
				/// <value>Marshalled size of structure in bytes</value>
				public override int MarshalSize
				{
					get
					{
						return AccessTag.MarshalBlockSize * this.m_nArrayNumTags;
					}
				}

				/// <summary>
				///Override to notify users of a 'Accessable' that packing will follow the struct info
				/// </summary>
				/// <value>flag indicating packing should be set</value>
				public override bool HasStructInfo
				{
					get
					{
						return false;
					}
				}

				public AccessTag GetAccessTag(int i)
				{
					return (AccessTag) ((object[]) (this.m_Objects))[i];
				}

				/// <summary>///AccessTagArray///</summary>
				/// <param name="nNumTags">n num tags</param>
				public AccessTagArray(int nNumTags) : 
						base(AccessTagList.AccessTagArray.UintCount, new object[nNumTags])
				{
					AccessTagList.AccessTagArray.m_nNumTags = nNumTags;
					this.m_nArrayNumTags = nNumTags;
					for (int i = 0; i < nNumTags; ++i)
					{
						((object[]) (this.m_Objects))[i] = new AccessTag();
					}
				}



				/// <summary>/// MarshalTo///</summary>
				/// <returns>updated offset</returns>
				/// <param name="nOffset">n offset</param>
				/// <param name="pPtr">p ptr</param>
				public override int MarshalTo(System.IntPtr pPtr, int nOffset)
				{
					nOffset = base.MarshalTo(pPtr, nOffset);
					return nOffset;
				}



				/// <summary>/// UnmarshalFrom///</summary>
				/// <returns>updated offset</returns>
				/// <param name="nOffset">n offset</param>
				/// <param name="pPtr">p ptr</param>
				public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
				{
					nOffset = base.UnmarshalFrom(pPtr, nOffset);
					return nOffset;
				}
			}
		}

		internal class AccessTag : Symbol.Marshaller.Accessable
		{
			/// <summary>///RFID_RESERVED_DWORD_COUNT///</summary>
			const int RESERVED_DWORD_COUNT = 5;
			/// <summary>///RFID_RESERVED_BYTE_COUNT///</summary>
			const int RESERVED_BYTE_COUNT = 20;

			private static int UintCount
			{
				get
				{
					return 0;
				}
			}

			private static int ObjCount
			{
				get
				{
					return 8;
				}
			}

			/// <summary>
			/// Number of specific members represented
			/// </summary>
			/// <value>Number of uint members</value>
			public override int Count
			{
				get
				{
					return UintCount;
				}
			}

			internal static int MarshalBlockSize
			{
				get
				{
					// Three 1-byte fields, the 17-byte tag ID, the 16-byte time block, two 4-byte
					// counters and the 20-byte reserved gap add up to 64 bytes; the fields are
					// packed with no alignment padding.
					return 3 + AccessTagID.MarshalBlockSize + AccessTag.AccessSystemTime.MarshalBlockSize + 8 + AccessTag.RESERVED_BYTE_COUNT;
				}
			}

			/// <summary>/// Number of bytes required to marshal this structure/// </summary>
			/// <value>Marshalled size of structure in bytes</value>
			public override int MarshalSize
			{
				get
				{
					return AccessTag.MarshalBlockSize;
				}
			}

			/// <summary>
			///Override to notify users of a 'Accessable' that packing will follow the struct info
			/// </summary>
			/// <value>flag indicating packing should be set</value>
			public override bool HasStructInfo
			{
				get
				{
					return false;
				}
			}

			public AccessTag() : 
					base(AccessTag.UintCount, new object[AccessTag.ObjCount])
			{
				((object[]) (this.m_Objects))[0] = new Symbol.Marshaller.UintObject(0, 1);
				((object[]) (this.m_Objects))[1] = new Symbol.Marshaller.UintObject(0, 1);
				((object[]) (this.m_Objects))[2] = new Symbol.Marshaller.UintObject(0, 1);
				((object[]) (this.m_Objects))[3] = new AccessTagID();
				((object[]) (this.m_Objects))[4] = new AccessTag.AccessSystemTime();
				((object[]) (this.m_Objects))[5] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[6] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[7] = new Symbol.Marshaller.GapObject(AccessTag.RESERVED_BYTE_COUNT);
			}



			/// <summary>/// MarshalTo///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int MarshalTo(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.MarshalTo(pPtr, nOffset);
				return nOffset;
			}



			/// <summary>/// UnmarshalFrom///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.UnmarshalFrom(pPtr, nOffset);
				return nOffset;
			}
			public static Symbol.Marshaller.UintObjectAccessor m_nStatus = new Symbol.Marshaller.UintObjectAccessor(0);
			public static Symbol.Marshaller.UintObjectAccessor m_nAntennaNum = new Symbol.Marshaller.UintObjectAccessor(1);
			public static Symbol.Marshaller.UintObjectAccessor m_nDataLength = new Symbol.Marshaller.UintObjectAccessor(2);
			public static Symbol.Marshaller.ObjectAccessor m_TagID = new Symbol.Marshaller.ObjectAccessor(3);
			public static Symbol.Marshaller.ObjectAccessor m_LastSeen = new Symbol.Marshaller.ObjectAccessor(4);
			public static Symbol.Marshaller.UintObjectAccessor m_nReadCount = new Symbol.Marshaller.UintObjectAccessor(5);
			public static Symbol.Marshaller.UintObjectAccessor m_nType = new Symbol.Marshaller.UintObjectAccessor(6);
			public static Symbol.Marshaller.ObjectAccessor m_Reserved = new Symbol.Marshaller.ObjectAccessor(7);

			internal class AccessSystemTime : Symbol.Marshaller.Accessable
			{
				private static int UintCount
				{
					get
					{
						return 0;
					}
				}

				private static int ObjCount
				{
					get
					{
						return 8;
					}
				}

				/// <summary>
				/// Number of specific members represented
				/// </summary>
				/// <value>Number of uint members</value>
				public override int Count
				{
					get
					{
						return UintCount;
					}
				}

				internal static int MarshalBlockSize
				{
					get
					{
						// Eight 2-byte fields (year through milliseconds), 8 × 2 = 16 bytes.
						return 16;
					}
				}

				/// <summary>/// Number of bytes required to marshal this structure/// </summary>
				/// <value>Marshalled size of structure in bytes</value>
				public override int MarshalSize
				{
					get
					{
						return AccessTag.AccessSystemTime.MarshalBlockSize;
					}
				}

				/// <summary>
				///Override to notify users of a 'Accessable' that packing will follow the struct info
				/// </summary>
				/// <value>flag indicating packing should be set</value>
				public override bool HasStructInfo
				{
					get
					{
						return false;
					}
				}

				public AccessSystemTime() : 
						base(AccessTag.AccessSystemTime.UintCount, new object[AccessTag.AccessSystemTime.ObjCount])
				{
					((object[]) (this.m_Objects))[0] = new Symbol.Marshaller.UintObject(0, 2);
					((object[]) (this.m_Objects))[1] = new Symbol.Marshaller.UintObject(0, 2);
					((object[]) (this.m_Objects))[2] = new Symbol.Marshaller.UintObject(0, 2);
					((object[]) (this.m_Objects))[3] = new Symbol.Marshaller.UintObject(0, 2);
					((object[]) (this.m_Objects))[4] = new Symbol.Marshaller.UintObject(0, 2);
					((object[]) (this.m_Objects))[5] = new Symbol.Marshaller.UintObject(0, 2);
					((object[]) (this.m_Objects))[6] = new Symbol.Marshaller.UintObject(0, 2);
					((object[]) (this.m_Objects))[7] = new Symbol.Marshaller.UintObject(0, 2);
				}



				/// <summary>/// MarshalTo///</summary>
				/// <returns>updated offset</returns>
				/// <param name="nOffset">n offset</param>
				/// <param name="pPtr">p ptr</param>
				public override int MarshalTo(System.IntPtr pPtr, int nOffset)
				{
					nOffset = base.MarshalTo(pPtr, nOffset);
					return nOffset;
				}



				/// <summary>/// UnmarshalFrom///</summary>
				/// <returns>updated offset</returns>
				/// <param name="nOffset">n offset</param>
				/// <param name="pPtr">p ptr</param>
				public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
				{
					nOffset = base.UnmarshalFrom(pPtr, nOffset);
					return nOffset;
				}
				public static Symbol.Marshaller.UintObjectAccessor m_nYear = new Symbol.Marshaller.UintObjectAccessor(0);
				public static Symbol.Marshaller.UintObjectAccessor m_nMonth = new Symbol.Marshaller.UintObjectAccessor(1);
				public static Symbol.Marshaller.UintObjectAccessor m_nDayOfWeek = new Symbol.Marshaller.UintObjectAccessor(2);
				public static Symbol.Marshaller.UintObjectAccessor m_nDay = new Symbol.Marshaller.UintObjectAccessor(3);
				public static Symbol.Marshaller.UintObjectAccessor m_nHour = new Symbol.Marshaller.UintObjectAccessor(4);
				public static Symbol.Marshaller.UintObjectAccessor m_nMinute = new Symbol.Marshaller.UintObjectAccessor(5);
				public static Symbol.Marshaller.UintObjectAccessor m_nSecond = new Symbol.Marshaller.UintObjectAccessor(6);
				public static Symbol.Marshaller.UintObjectAccessor m_nMilliseconds = new Symbol.Marshaller.UintObjectAccessor(7);
			}
		}

		internal class AccessTagID : Symbol.Marshaller.Accessable
		{
			/// <summary>///RFID_MAX_TAG_ID_LENGTH///</summary>
			const int RFID_MAX_TAG_ID_LENGTH = 17;
			/// <summary>///TAGID///</summary>
			public byte[] TAGID;
			/// <summary>
			/// Number of specific members represented
			/// </summary>
			/// <value>Number of uint members</value>
			public override int Count
			{
				get
				{
					return 0;
				}
			}

			internal static int MarshalBlockSize
			{
				get
				{
					return AccessTagID.RFID_MAX_TAG_ID_LENGTH;
				}
			}

			/// <summary>/// Number of bytes required to marshal this structure/// </summary>
			/// <value>Marshalled size of structure in bytes</value>
			public override int MarshalSize
			{
				get
				{
					return AccessTagID.MarshalBlockSize;
				}
			}

			/// <summary>
			///Override to notify users of a 'Accessable' that packing will follow the struct info
			/// </summary>
			/// <value>flag indicating packing should be set</value>
			public override bool HasStructInfo
			{
				get
				{
					return false;
				}
			}

			/// <summary>///AccessTagID///</summary>
			/// <param name="TagID">tag ID</param>
			public AccessTagID(byte[] TagID)
			{
				// TAGID is always null here because no initializer runs before the constructor, so
				// the 17-byte buffer is created and then replaced by the caller's array; a null or
				// shorter argument leaves TAGID at that array's length rather than the fixed 17
				// bytes.
				if (this.TAGID == null)
				{
					this.TAGID = new byte[AccessTagID.RFID_MAX_TAG_ID_LENGTH];
				}

				this.TAGID = TagID;
			}

			/// <summary>///AccessTagID///</summary>
			public AccessTagID()
			{
				if (this.TAGID == null)
				{
					this.TAGID = new byte[AccessTagID.RFID_MAX_TAG_ID_LENGTH];
				}
			}



			/// <summary>/// MarshalTo///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int MarshalTo(System.IntPtr pPtr, int nOffset)
			{
				// Writes exactly TAGID.Length bytes; if the array is not 17 bytes the offset
				// drifts from the fixed MarshalBlockSize that enclosing blocks assume, and a null
				// TAGID writes nothing.
				if (this.TAGID != null)
				{
					foreach (byte tmp in this.TAGID)
					{
						nOffset = Symbol.Marshaller.SymbolMarshal.MarshalByteTo(pPtr, nOffset, tmp);
					}
				}

				return nOffset;
			}



			/// <summary>/// UnmarshalFrom///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
			{
				// Reads as many bytes as TAGID holds, in place, so the array must exist and should
				// be 17 bytes long to stay in step with the layout; a null TAGID throws here.
				for (int i = 0; i < this.TAGID.Length; ++i)
				{
					nOffset = Symbol.Marshaller.SymbolMarshal.UnmarshalByteFrom(pPtr, nOffset, ref this.TAGID[i]);
				}

				return nOffset;
			}
		}

		internal class AccessCapInfo : Symbol.Marshaller.Accessable
		{
			/// <summary>///MAX_CAP_NAME///</summary>
			const int MAX_CAP_NAME = 64;

			private static int UintCount
			{
				get
				{
					return 0;
				}
			}

			private static int ObjCount
			{
				get
				{
					return 6;
				}
			}

			/// <summary>
			/// Number of specific members represented
			/// </summary>
			/// <value>Number of uint members</value>
			public override int Count
			{
				get
				{
					return UintCount;
				}
			}

			internal static int MarshalBlockSize
			{
				get
				{
					// Five 4-byte values (20 bytes) plus a 64-character name string make 148 only
					// if the string takes 128 bytes, two bytes per character.
					return 148;
				}
			}

			/// <summary>/// Number of bytes required to marshal this structure/// </summary>
			/// <value>Marshalled size of structure in bytes</value>
			public override int MarshalSize
			{
				get
				{
					return AccessCapInfo.MarshalBlockSize;
				}
			}

			/// <summary>
			///Override to notify users of a 'Accessable' that packing will follow the struct info
			/// </summary>
			/// <value>flag indicating packing should be set</value>
			public override bool HasStructInfo
			{
				get
				{
					return false;
				}
			}

			public AccessCapInfo() : 
					base(AccessCapInfo.UintCount, new object[AccessCapInfo.ObjCount])
			{
				((object[]) (this.m_Objects))[0] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[1] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[2] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[3] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[4] = new Symbol.Marshaller.UintObject();
				((object[]) (this.m_Objects))[5] = new Symbol.Marshaller.StringObject(AccessCapInfo.MAX_CAP_NAME);
			}



			/// <summary>/// MarshalTo///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int MarshalTo(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.MarshalTo(pPtr, nOffset);
				return nOffset;
			}



			/// <summary>/// UnmarshalFrom///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.UnmarshalFrom(pPtr, nOffset);
				return nOffset;
			}
			public static Symbol.Marshaller.UintObjectAccessor m_nFlagMask = new Symbol.Marshaller.UintObjectAccessor(0);
			public static Symbol.Marshaller.UintObjectAccessor m_nCapValue = new Symbol.Marshaller.UintObjectAccessor(1);
			public static Symbol.Marshaller.UintObjectAccessor m_nCapDfltValue = new Symbol.Marshaller.UintObjectAccessor(2);
			public static Symbol.Marshaller.UintObjectAccessor m_nNumItems = new Symbol.Marshaller.UintObjectAccessor(3);
			public static Symbol.Marshaller.UintObjectAccessor m_nMaxItems = new Symbol.Marshaller.UintObjectAccessor(4);
			public static Symbol.Marshaller.StringObjectAccessor m_sCapName = new Symbol.Marshaller.StringObjectAccessor(5);
		}

		internal class AccessCaps : Symbol.Marshaller.Accessable
		{
			/// <summary>///RFID_API_VERSION_STRING_LENGTH///</summary>
			const int RFID_API_VERSION_STRING_LENGTH = 20;
			/// <summary>///RFID_FIRMWARE_VERSION_STRING_LENGTH///</summary>
			const int RFID_FIRMWARE_VERSION_STRING_LENGTH = 20;
			/// <summary>///RFID_FIRMWARE_MFGDATECODE_LENGTH///</summary>
			const int RFID_FIRMWARE_MFGDATECODE_LENGTH = 20;
			/// <summary>///RFID_FIRMWARE_SERIALINFO_LENGTH///</summary>
			const int RFID_FIRMWARE_SERIALINFO_LENGTH = 20;
			/// <summary>///RFID_ANTENNA_SEQUENCE_LENGTH///</summary>
			const int RFID_ANTENNA_SEQUENCE_LENGTH = 64;
			/// <summary>///RFID_RESERVED_DWORD_COUNT///</summary>
			const int RESERVED_DWORD_COUNT = 133;

			private static int UintCount
			{
				get
				{
					return 0;
				}
			}

			private static int ObjCount
			{
				get
				{
					return 5;
				}
			}

			/// <summary>
			/// Number of specific members represented
			/// </summary>
			/// <value>Number of uint members</value>
			public override int Count
			{
				get
				{
					return UintCount;
				}
			}

			internal static int MarshalBlockSize
			{
				get
				{
					// 160 bytes for the four version strings plus 133 reserved 4-byte words (532
					// bytes) gives 692 bytes; the gap object below must stay at 532 to match.
					return 160 + AccessCaps.RESERVED_DWORD_COUNT * 4;
				}
			}

			/// <summary>/// Number of bytes required to marshal this structure/// </summary>
			/// <value>Marshalled size of structure in bytes</value>
			public override int MarshalSize
			{
				get
				{
					return AccessCaps.MarshalBlockSize;
				}
			}

			/// <summary>
			///Override to notify users of a 'Accessable' that packing will follow the struct info
			/// </summary>
			/// <value>flag indicating packing should be set</value>
			public override bool HasStructInfo
			{
				get
				{
					return false;
				}
			}

			public AccessCaps() : 
					base(AccessCaps.UintCount, new object[AccessCaps.ObjCount])
			{
				((object[]) (this.m_Objects))[0] = new Symbol.Marshaller.StringObject(AccessCaps.RFID_API_VERSION_STRING_LENGTH);
				((object[]) (this.m_Objects))[1] = new Symbol.Marshaller.StringObject(AccessCaps.RFID_FIRMWARE_VERSION_STRING_LENGTH);
				((object[]) (this.m_Objects))[2] = new Symbol.Marshaller.StringObject(AccessCaps.RFID_FIRMWARE_MFGDATECODE_LENGTH);
				((object[]) (this.m_Objects))[3] = new Symbol.Marshaller.StringObject(AccessCaps.RFID_FIRMWARE_SERIALINFO_LENGTH);
				((object[]) (this.m_Objects))[4] = new Symbol.Marshaller.GapObject(532);
			}



			/// <summary>/// MarshalTo///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int MarshalTo(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.MarshalTo(pPtr, nOffset);
				return nOffset;
			}



			/// <summary>/// UnmarshalFrom///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.UnmarshalFrom(pPtr, nOffset);
				return nOffset;
			}
			public static Symbol.Marshaller.StringObjectAccessor m_sAPIVersionString = new Symbol.Marshaller.StringObjectAccessor(0);
			public static Symbol.Marshaller.StringObjectAccessor m_sFirmwareVersion = new Symbol.Marshaller.StringObjectAccessor(1);
			public static Symbol.Marshaller.StringObjectAccessor m_sMfgDateCode = new Symbol.Marshaller.StringObjectAccessor(2);
			public static Symbol.Marshaller.StringObjectAccessor m_sSerialInfo = new Symbol.Marshaller.StringObjectAccessor(3);
			public static Symbol.Marshaller.ObjectAccessor m_Reserved = new Symbol.Marshaller.ObjectAccessor(4);
		}

		internal class AccessTagMask : Symbol.Marshaller.Accessable
		{
			/// <summary>///RFID_RESERVED_DWORD_COUNT///</summary>
			const int RESERVED_DWORD_COUNT = 20;

			private static int UintCount
			{
				get
				{
					return 0;
				}
			}

			private static int ObjCount
			{
				get
				{
					return 4;
				}
			}

			/// <summary>
			/// Number of specific members represented
			/// </summary>
			/// <value>Number of uint members</value>
			public override int Count
			{
				get
				{
					return UintCount;
				}
			}

			internal static int MarshalBlockSize
			{
				get
				{
					// Two 1-byte fields (bit length and bit start offset), the 17-byte tag ID and
					// an 80-byte reserved gap: 2 + 17 + 80 = 99 bytes.
					return 2 + AccessTagID.MarshalBlockSize + 80;
				}
			}

			/// <summary>/// Number of bytes required to marshal this structure/// </summary>
			/// <value>Marshalled size of structure in bytes</value>
			public override int MarshalSize
			{
				get
				{
					return AccessTagMask.MarshalBlockSize;
				}
			}

			/// <summary>
			///Override to notify users of a 'Accessable' that packing will follow the struct info
			/// </summary>
			/// <value>flag indicating packing should be set</value>
			public override bool HasStructInfo
			{
				get
				{
					return false;
				}
			}

			public AccessTagMask() : 
					base(AccessTagMask.UintCount, new object[AccessTagMask.ObjCount])
			{
				((object[]) (this.m_Objects))[0] = new Symbol.Marshaller.UintObject(0, 1);
				((object[]) (this.m_Objects))[1] = new Symbol.Marshaller.UintObject(0, 1);
				((object[]) (this.m_Objects))[2] = new AccessTagID();
				((object[]) (this.m_Objects))[3] = new Symbol.Marshaller.GapObject(80);
			}



			/// <summary>/// MarshalTo///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int MarshalTo(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.MarshalTo(pPtr, nOffset);
				return nOffset;
			}



			/// <summary>/// UnmarshalFrom///</summary>
			/// <returns>updated offset</returns>
			/// <param name="nOffset">n offset</param>
			/// <param name="pPtr">p ptr</param>
			public override int UnmarshalFrom(System.IntPtr pPtr, int nOffset)
			{
				nOffset = base.UnmarshalFrom(pPtr, nOffset);
				return nOffset;
			}
			public static Symbol.Marshaller.UintObjectAccessor m_nBitLen = new Symbol.Marshaller.UintObjectAccessor(0);
			public static Symbol.Marshaller.UintObjectAccessor m_nBitStartOffset = new Symbol.Marshaller.UintObjectAccessor(1);
			public static Symbol.Marshaller.ObjectAccessor m_TagID = new Symbol.Marshaller.ObjectAccessor(2);
			public static Symbol.Marshaller.ObjectAccessor m_Reserved = new Symbol.Marshaller.ObjectAccessor(3);
		}

		public class RFIDParams
		{
			private Reader m_clsReader;
			internal RFIDTagTypes m_clsRFIDTagTypes;
			private AllTags m_clsAllTags;
			private Class0Tags m_clsClass0Tags;
			private Class0PlusTags m_clsClass0PlusTags;
			private Class1Tags m_clsClass1Tags;
			private Gen2Tags m_clsGen2Tags;
			/// <summary>
			/// All tag-type groups share one RFIDTagTypes built from this reader, so settings made
			/// through any group apply to the same reader handle.
			/// </summary>
			public RFIDParams(Reader reader)
			{
				m_clsReader = reader;
				m_clsRFIDTagTypes = new RFIDTagTypes(reader);
				m_clsAllTags = new AllTags(m_clsRFIDTagTypes);
				m_clsClass0Tags = new Class0Tags(m_clsRFIDTagTypes, reader);
				m_clsClass0PlusTags = new Class0PlusTags(m_clsRFIDTagTypes);
				m_clsClass1Tags = new Class1Tags(m_clsRFIDTagTypes);
				m_clsGen2Tags = new Gen2Tags(m_clsRFIDTagTypes, reader);
			}

			/// <summary>
			/// Attenuation and ReadAttenuation read and write the same capability (1), so they are
			/// two names for one setting.
			/// </summary>
			public byte Attenuation
			{
				get
				{
					System.UInt32 attenuation = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 1u, 1u, ref attenuation);
					// The driver value is a 32-bit word, but only its low byte is returned; any
					// higher bits are discarded.
					return (byte)attenuation;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 1u, 1u, ref attenuation);
				}
			}

			public byte InventoryType
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388608u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388608u, 1u, ref attenuation);
				}
			}

			public byte OuterLoop
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388609u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388609u, 1u, ref attenuation);
				}
			}

			public byte InnerLoop
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388610u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388610u, 1u, ref attenuation);
				}
			}

			public byte OuterWakes
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388611u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388611u, 1u, ref attenuation);
				}
			}

			public byte InnerOuterWakes
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388612u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388612u, 1u, ref attenuation);
				}
			}

			public byte HoppingFlag
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388613u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388613u, 1u, ref attenuation);
				}
			}

			public byte NumSleeps
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388614u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388614u, 1u, ref attenuation);
				}
			}

			public byte VerifyAttempts
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388615u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388615u, 1u, ref attenuation);
				}
			}

			public byte KillAttempts
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388616u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388616u, 1u, ref attenuation);
				}
			}

			public byte EraseAttempts
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388617u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388617u, 1u, ref attenuation);
				}
			}

			public byte ProgAttempts
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388618u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388618u, 1u, ref attenuation);
				}
			}

			public byte LockAttempts
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 8388619u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint attenuation = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 8388619u, 1u, ref attenuation);
				}
			}

			public int LockCode
			{
				get
				{
					uint val = 0;
					// The getter always reads with a width of 3, whatever the current tag type.
					RFIDMarshal.GetCapCurrValue(m_clsReader.m_hReader, 6u, 3u, 3u, ref val);
					return (int)val;
				}
				set
				{

					uint lockcode = (uint)value;

					// The allowed lock-code range depends on the tag type currently set on the
					// reader, so TagType should be set before LockCode.
					if (TagType == Tag.Types.EPC_CLASS1)
					{
						// Class 1 lock codes are one byte, 0 to 255, and are written with a width
						// of 1.
						if ((value <= 255) && (value >= 0))
						{
							RFIDMarshal.SetCapCurrValue(m_clsReader.m_hReader, 6u, 1u, 1u, ref lockcode);
						}
						else
						{
							throw new Symbol.Exceptions.InvalidUsageException("Use LockCode values between 0 and 255 for EPC_Class1 tags");
						}
					}
					else if (TagType == Tag.Types.EPC_CLASS0)
					{
						// Class 0 lock codes are three bytes, 0 to 16777215 (0xFFFFFF), and are
						// written with a width of 3.
						if ((value <= 16777215) && (value >= 0))
						{
							RFIDMarshal.SetCapCurrValue(m_clsReader.m_hReader, 6u, 3u, 3u, ref lockcode);
						}
						else
						{
							throw new Symbol.Exceptions.InvalidUsageException("Use LockCode values between 0 and 16777215 for EPC_Class0 tags");
						}
					}
					else
					{
						// Other tag types are written as three bytes without a range check;
						// negative values become large unsigned numbers through the cast above.
						RFIDMarshal.SetCapCurrValue(m_clsReader.m_hReader, 6u, 3u, 3u, ref lockcode);
					}
				}
			}

			public Tag.Types TagType
			{
				get
				{
					uint tagtype = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 5u, 1u, ref tagtype);
					// The raw driver value is cast straight to the enum; a value with no named
					// member is returned as-is.
					return (Tag.Types)tagtype;
				}
				set
				{
					uint tagtype = (uint)value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 5u, 1u, ref tagtype);
				}
			}

			public bool PowerMode
			{
				get
				{
					return RFIDMarshal.GetPowerState(m_clsReader.m_hReader);

				}

				set
				{
					RFIDMarshal.SetPowerState(m_clsReader.m_hReader, value);
				}
			}

			public TagMask Mask
			{
				set
				{
					// Assigning null leaves the reader's mask unchanged rather than clearing it.
					if (value != null)
					{
						TagMask tm = value;
						RFIDMarshal.SetTagMask(m_clsReader.m_hReader, tm.m_AccessTagMask);
					}
				}

				get
				{
					// Each read builds a new TagMask from the reader, so changes to the returned
					// object have no effect until it is assigned back.
					TagMask tm = new TagMask();
					RFIDMarshal.GetTagMask(m_clsReader.m_hReader, tm.m_AccessTagMask);
					return tm;
				}
			}

			public AllTags AllTags
			{
				get
				{
					return m_clsAllTags;
				}
			}

			public Class0Tags Class0Tags
			{
				get
				{
					return m_clsClass0Tags;
				}
			}

			public Class0PlusTags Class0PlusTags
			{
				get
				{
					return m_clsClass0PlusTags;
				}
			}

			public Class1Tags Class1Tags
			{
				get
				{
					return m_clsClass1Tags;
				}
			}

			public Gen2Tags Gen2Tags
			{
				get
				{
					return m_clsGen2Tags;
				}
			}

			public byte ReadAttenuation
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 1u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint val = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 1u, 1u, ref val);
				}
			}

			public byte WriteAttenuation
			{
				get
				{
					uint val = 0;
					RFIDMarshal.GetCapCurrOneValue(m_clsReader.m_hReader, 4u, 1u, ref val);
					return (byte)val;
				}
				set
				{
					uint val = value;
					RFIDMarshal.SetCapCurrOneValue(m_clsReader.m_hReader, 4u, 1u, ref val);
				}
			}
		}
	}
}
#pragma warning restore 1591
