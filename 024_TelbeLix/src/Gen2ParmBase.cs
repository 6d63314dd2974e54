using System;

namespace TelbeLix
{
	public class Gen2ParmBase
	{
		public Gen2ParameterSel sel;
		public Gen2ParameterSession session;
		public Gen2ParameterTarget target;
		public byte startingQ;

		public Gen2ParmBase(Gen2ParameterSel sel,
			Gen2ParameterSession session,
			Gen2ParameterTarget target,
			byte startingQ)
		{
			// A byte is never below 0, so only values over 15 are replaced, with 4.
			if(startingQ < 0 || startingQ > 15)
				startingQ = 4; //range violation set startingq to default for the operation specified

			this.sel = sel;
			this.session = session;
			this.target = target;
			this.startingQ = startingQ;
		}

	}

	public class Gen2ParmKill :Gen2ParmBase
	{
		/// <summary>
		/// kill password
		/// </summary>
		public uint killPswd;
		/// <summary>
		/// The base silently clamps startingQ, unlike Gen2Parameters which throws.
		/// </summary>
		public Gen2ParmKill (Gen2ParameterSel sel, 
			Gen2ParameterSession session, 
			Gen2ParameterTarget target, 
			byte startingQ, 
			uint killPswd) : base(sel,session,target,startingQ)
		{
			this.killPswd = killPswd;
		}

		/// <summary>
		/// default constructor
		/// </summary>
		public Gen2ParmKill() : base(Gen2ParameterSel.Ignore_SL, Gen2ParameterSession.S0,
			Gen2ParameterTarget.Bit_A, 3)
		{
		
			// The default kill password has all 32 bits set.
			killPswd = 0xffffffff;
		}
	}

	/// <summary>
	/// Global parameters for Gen2 Operations
	/// </summary>
	public struct Gen2Parameters
	{
		/// <summary>
		/// Sel Parameter
		/// </summary>
		public Gen2ParameterSel sel;
		/// <summary>
		/// Session to be used 0-3
		/// </summary>
		public Gen2ParameterSession session;
		/// <summary>
		/// Inventoried Flag
		/// </summary>
		public Gen2ParameterTarget target;
		/// <summary>
		/// Starting Q Value 0-15
		/// </summary>
		public byte startingQ;
		
		/// <summary>
		/// constructor 
		/// </summary>
		/// <param name="sel">Sel parameter Gen2 operations</param>
		/// <param name="session">Session to be used</param>
		/// <param name="target">Inventory Flag</param>
		/// <param name="startingQ">Starting Q Value</param>
		public Gen2Parameters(Gen2ParameterSel sel, 
			Gen2ParameterSession session, 
			Gen2ParameterTarget target, 
			byte startingQ)
		{
			// Out of range Q throws here, while Gen2ParmBase quietly uses 4 instead.
			if(startingQ < 0 || startingQ > 15)
				throw new ReaderException("Starting Q range is 0 to 15");

			this.sel = sel;
			this.session = session;
			this.target = target;
			this.startingQ = startingQ;
		}
		
	}// end of struct Gen2Parameters


	public class Gen2ParmRead : Gen2ParmBase
	{
		public uint accPswd;
		/// <summary>
		/// Memory Bank applicable for Gen2 operations(default=EPC)
		/// </summary>
		public MemoryBank memBank;

		/// <summary>
		/// word Pointer of the target memory for Gen2 operations(default=0x02)
		/// </summary>
		public ushort wordPtr;
        
		/// <summary>
		/// Word Count represents the Number of words in the target memory for gen2 operation(default=0x06)
		/// </summary>
		public byte wordCnt;

		public Gen2ParmRead(Gen2ParameterSel sel,
			Gen2ParameterSession session,
			Gen2ParameterTarget target,
			byte startingQ,
			uint accpswd,
			MemoryBank membank,
			ushort wordptr,
			byte wordcnt) : base(sel,session,target,startingQ)
		{
			accPswd = accpswd;
			memBank = membank;
			wordPtr = wordptr;
			wordCnt = wordcnt;
		}

		public Gen2ParmRead() : base(Gen2ParameterSel.Ignore_SL, Gen2ParameterSession.S0,
			Gen2ParameterTarget.Bit_A, 3)
		{
			accPswd = 0x0;
			memBank = MemoryBank.EPC;
			// Default read starts at word 2 of the EPC bank for 6 words, that is 96 bits.
			wordPtr = 2;
			wordCnt = 6;
		}
	}

	public class Gen2ParmWrite : Gen2ParmRead
	{
		public byte wrtOpts;
		public byte lockOpt;
		public byte[] newData;
		public Gen2ParmWrite(Gen2ParameterSel sel,
			Gen2ParameterSession session,
			Gen2ParameterTarget target,
			byte startingQ,
			uint accpswd,
			MemoryBank membank,
			ushort wordptr,
			byte wordcnt,
			byte wrtopts,
			byte lockopt,
			byte[] newdata) : base(sel,session,target,startingQ,accpswd,membank,wordptr,wordcnt)
		{
			wrtOpts = wrtopts;
			lockOpt = lockopt;
			// The array is kept by reference, not copied, so later changes by the caller are seen
			// here.
			newData = newdata;

		}

		/// <summary>
		/// Zero literals convert to the enum parameters, so sel, session and target take each
		/// enum's zero value, while Q is 3 as in the other defaults.
		/// </summary>
		public Gen2ParmWrite() : base(0x00,0x00,0x00,0x03,0x00,MemoryBank.EPC,0x02,0x06)
		{
			wrtOpts = 0x00;
			lockOpt = 0x00;
			newData = null;
		}

	}
}
