/*
 * Base for records made of uint and object fields laid out back to back in a byte buffer.
 * Subclasses register accessors through UintAcc and ObjAcc, and the order of registration fixes
 * the order of the fields in the buffer. Marshal and Marshalling walk Accessors, writing each uint
 * as 4 bytes and each object at a width taken from FixedAccessSize or from its own data. Unmarshal
 * walks the same order to read the fields back. Printable uint accessors share PrintObjects, which
 * PrintLines later collects.
 */
using System;
using System.Collections;

namespace Symbol.Marshaller
{
	public class VariableSizeMarshalException : Exception {}
    
    public abstract class Accessable
	{		
		/// <summary>
		/// Uints and Objects are indexed by an accessor's Index. Sizeables marks an object slot
		/// true when it is variable-size, and PrintObjects holds text for printable accessors.
		/// </summary>
		uint[] Uints;
		protected object[] Objects;
		bool[] Sizeables;
		string[] PrintObjects;
        
        /// <summary>
        /// UIndex and OIndex count registered uint and object accessors, so their sum is the next
        /// free slot in Accessors. PIndex numbers PrintableUintAccessors in order.
        /// </summary>
        int UIndex = 0, OIndex = 0, PIndex = 0, SIndex = 0;

		Accessor[] Accessors;

		public Accessable(int uintcount, object[] objects)
		{
			Initialize(uintcount, objects.Length, objects, null);
		}

		public Accessable(int uintcount, object[] objects, bool[] sizeables)
		{
			Initialize(uintcount, objects.Length, objects, sizeables);
		}

		/// <summary>
		/// When sizeables is null, Sizeables stays all false, so SizeRequest reports fixed size
		/// until ObjAcc marks a variable slot.
		/// </summary>
		private void Initialize(int uintcount, int objectcount, object[] objects, bool[] sizeables)
		{
			Uints = new uint[uintcount];
			Objects = new object[objectcount];
			Sizeables = new bool[objectcount];
			PrintObjects = new String[objectcount];

			Accessors = new Accessor[uintcount + objectcount];
		
			Array.Copy(objects, Objects, objectcount);
			
			if(sizeables != null)
				Array.Copy(sizeables, Sizeables, objectcount);
        }
        
        /// <summary>
        /// Returns the count of accessors registered so far, which is the Accessors position the
        /// accessor being registered will take.
        /// </summary>
        int GetOIndex()
        {
            return OIndex + UIndex;
        }

		/// <summary>
		/// A PrintableUintAccessor gets the next sequential print slot. The internal printable
		/// kinds are bound to the accessor's own position in Accessors.
		/// </summary>
		protected void UintAcc(UintAccessor uacc)
		{
			if(uacc is PrintableUintAccessor)
				((PrintableUintAccessor)uacc).Set(PrintObjects, PIndex++);
			
			if(uacc is InternalPrintableUintAccessor)
				((InternalPrintableUintAccessor)uacc).Set(PrintObjects, GetOIndex());

			if(uacc is InternalPrintableEnumAccessor)
				((InternalPrintableEnumAccessor)uacc).Set(PrintObjects, GetOIndex());

			if(uacc is InternalPrintableAppendableSizeAccessor)
				((InternalPrintableAppendableSizeAccessor)uacc).Set(PrintObjects, GetOIndex());

			Accessors[UIndex + OIndex] = uacc;
            UIndex += 1;		
		}

		/// <summary>
		/// Sizeables is indexed by the position among object accessors (OIndex), while Accessors is
		/// indexed by the overall registration position.
		/// </summary>
		protected void ObjAcc(ObjectAccessor oacc)
		{
			if(oacc is FixedSizeObjectAccessor)
				Sizeables[OIndex] = false;	
			else
				Sizeables[OIndex] = true;	

			Accessors[OIndex + UIndex] = oacc;
            OIndex += 1;
		}

		/// <summary>
		/// Returns true if any object slot is variable-size, in which case the buffer length is not
		/// checked against MarshalSize.
		/// </summary>
		public bool SizeRequest()
		{
			foreach(bool b in Sizeables)
				if(b) return true;

			return false;
		}
        
		/// <summary>
		/// Writes into a caller-supplied byte array. Offset advances by 4 for each uint, by
		/// FixedAccessSize for each fixed object, and by the data length for each variable object.
		/// </summary>
		public void Marshal(object rawobj)
		{
			int offset = 0;
			byte[] data;
			byte[] rawb = (byte[])rawobj;
			
			if(!SizeRequest() && rawb.Length != MarshalSize)
				throw new ArgumentException("Array size is not equal to marshal size. Array size:" + rawb.Length + " Marshal size:" + MarshalSize);

			foreach(Accessor acc in Accessors)
			{
				if(acc is UintAccessor)
				{
					data = SymbolMarshal.MarshalToUint(Uints[acc.Index], ByteOrder);
					Array.Copy(data, 0, rawb, offset, sizeof(uint));
					offset += sizeof(uint);
				}
				else if(acc is ObjectAccessor)
				{
					if(acc is FixedSizeObjectAccessor)
					{
						data = ((FixedSizeObjectAccessor)acc).Marshal(ByteOrder);
						Array.Copy(data, 0, rawb, offset, FixedAccessSize(acc));
						offset += FixedAccessSize(acc);
					}
					else
					{
						data = ((VariableSizeObjectAccessor)acc).Marshal(ByteOrder);
						Array.Copy(data, 0, rawb, offset, data.Length);
						offset += data.Length;
					}
				} 
			}
		}

		/// <summary>
		/// Allocates a MarshalSize buffer itself, so it throws VariableSizeMarshalException when
		/// any slot is variable-size.
		/// </summary>
		public byte[] Marshalling()
		{
			byte[] data, rawb;
            
			if(!SizeRequest()) rawb = new byte[MarshalSize];
			else throw new VariableSizeMarshalException();
			

			int offset = 0;
			foreach(Accessor acc in Accessors)
			{
				if(acc is UintAccessor)
				{
					data = SymbolMarshal.MarshalToUint(Uints[acc.Index], ByteOrder);
					Array.Copy(data, 0, rawb, offset, sizeof(uint));
					offset += sizeof(uint);
				}
				else if(acc is ObjectAccessor)
				{
					if(acc is FixedSizeObjectAccessor)
					{
						data = ((FixedSizeObjectAccessor)acc).Marshal(ByteOrder);
						// For the accessor whose Index equals the last Accessors slot, it copies
						// all bytes from offset to MarshalSize.
						Array.Copy(data, 0, rawb, offset,acc.Index == Accessors.Length-1 
							? MarshalSize - offset : FixedAccessSize(acc));
						offset += FixedAccessSize(acc);
					}
					else
					{
						data = ((VariableSizeObjectAccessor)acc).Marshal(ByteOrder);
						Array.Copy(data, 0, rawb, offset, data.Length);
						offset += data.Length;
					}
				} 
			}

			return rawb;
		}

		/// <summary>
		/// Reads fields in registration order. A variable-size object receives every remaining byte
		/// and returns how many it consumed, which advances offset. The method always returns null.
		/// </summary>
		public object Unmarshal(object rawobj)
		{
			byte[] data;
			byte[] rawb = (byte[])rawobj;

			if(!SizeRequest() && rawb.Length != MarshalSize)
				throw new ArgumentException("Bad marshal array size.");
			
			int offset = 0;
			foreach(Accessor acc in Accessors)
			{
				if(acc is UintAccessor)
				{
					Uints[acc.Index] = SymbolMarshal.UnmarshalUint(rawb, offset, ByteOrder);
					
					if(acc is InternalPrintableUintAccessor)
						if(PrintObjects[GetOIndex()] != null)
							((string)Objects[GetOIndex()]).
								Change(PrintObjects[GetOIndex()]);
                    offset += 4;
				}
			    else if(acc is ObjectAccessor)
				{
					if(acc is FixedSizeObjectAccessor)
					{
						data = new byte[FixedAccessSize(acc)];
						Array.Copy(rawb, offset, data, 0,FixedAccessSize(acc));
						offset += FixedAccessSize(acc);
						((FixedSizeObjectAccessor)acc).Unmarshal(
							data, ByteOrder, System.Text.Encoding.Unicode);
                    
				    }
					else
					{	
						// For example, with rawb of 100 bytes and offset 8, 92 bytes are copied.
						data = new byte[rawb.Length-offset];
						Array.Copy(rawb, offset, data, 0, rawb.Length-offset);
						offset += ((VariableSizeObjectAccessor)acc).Unmarshal(
							data, ByteOrder, System.Text.Encoding.Unicode);
					}
				}
             
            }
            
            return null;
		}

		/// <summary>
		/// These indexers read and write the slot chosen by the accessor's Index. The printable
		/// overloads go to PrintObjects instead of Uints or Objects.
		/// </summary>
		public uint this[UintAccessor uacc]
		{
			get{return Uints[uacc.Index];}
			set{Uints[uacc.Index] = value;}
		}

		public object this[ObjectAccessor oacc]
		{
			get{return Objects[oacc.Index];}
			set{Objects[oacc.Index] = value;}
		}
		
		public string this[InternalPrintableUintAccessor pacc]
		{
			get{return PrintObjects[pacc.Index];}
			set{PrintObjects[pacc.Index] = value;}
		}

		public string this[InternalPrintableEnumAccessor pacc]
		{
			get{return PrintObjects[pacc.Index];}
			set{PrintObjects[pacc.Index] = value;}
		}

		public string this[PrintableUintAccessor pacc]
		{
			get{return PrintObjects[pacc.Index];}
			set{PrintObjects[pacc.Index] = value;}
		}

		public string this[InternalPrintableAppendableSizeAccessor pacc]
		{
			get{return PrintObjects[pacc.Index];}
			set{PrintObjects[pacc.Index] = value;}
		}

		/// <summary>
		/// Collects print strings in slot order, skipping null and empty entries.
		/// </summary>
		public ArrayList PrintLines()
		{
			ArrayList lines = new ArrayList();
			foreach(string pr in PrintObjects)
				if(pr != null && pr != "")
					lines.Add(pr);
			
			return lines;
		}

		public ArrayList Objs()
		{
			ArrayList objs = new ArrayList();
			foreach(object obj in Objects)
				objs.Add(obj);
			return objs;
		}


		/// <summary>
		/// Sets every print string to null, so PrintLines then returns an empty list.
		/// </summary>
		public void ClearPrintObjects()
		{
			Array.Clear(PrintObjects, 0, PrintObjects.Length);
		}

        public abstract int Count
		{
			get;
		}

		public abstract int MarshalSize
		{
			get;
		}

		/// <summary>
		/// Every uint and object is marshalled big-endian.
		/// </summary>
		protected byte ByteOrder
		{
            get
            {
                return SymbolMarshal.BIG_ENDIAN;
            }
		}

		/// <summary>
		/// Width for a fixed object is MarshalSize minus 4 per uint and minus the MarshalSize of
		/// every other fixed object; variable objects are not subtracted. For example, MarshalSize
		/// 4096, one uint and one other fixed object of 1000 give 4096 - 4 - 1000 = 3092.
		/// </summary>
		int FixedAccessSize(Accessor acc)
		{	

			int size = MarshalSize;

			foreach(Accessor ac in Accessors)
			{
				if(ac is UintAccessor)
					size -= 4;
				
				if(ac is ObjectAccessor && ac.Index != acc.Index)
					if(ac is FixedSizeObjectAccessor)
						size -= (int)((FixedSizeObjectAccessor)ac).MarshalSize;
			}

			return size;		
		}
	}
}
