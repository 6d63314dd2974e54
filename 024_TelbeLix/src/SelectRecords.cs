using System;
namespace TelbeLix
{
	/// <summary>
	/// Select Records format
	/// </summary>
	public struct Gen2ParmSelectRecord
	{
		public Gen2ParmSelRecTarget selRecTarget;
		public Gen2ParmSelRecAction selRecAction;
		public MemoryBank selRecMBank;
		/// <summary>
		/// bit pointer value
		/// </summary>
		public ushort selRecBitPtr;
		/// <summary>
		/// length, if variable length, use 0xFF
		/// </summary>
		public byte selRecLen;
		/// <summary>
		/// mask
		/// </summary>
		public byte[] selRecMask;
		/// <summary>
		/// normally set to 0, and shouldn't matter 
		/// </summary>
		public byte selRecTrunc;
		/// <summary>
		/// use default settings. Revserved for future use
		/// </summary>
		public bool selRecDefault;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="srTrgt">Target Flag|Inventoried Flag to be used</param>
		/// <param name="srAct">Action</param>
		/// <param name="srMBank">memory bank</param>
		/// <param name="srBitPtr">bit pointer</param>
		/// <param name="srLen">length</param>
		/// <param name="srMask">mask</param>
		/// <param name="srTrunc">truncate</param>
		public Gen2ParmSelectRecord(Gen2ParmSelRecTarget srTrgt,
			Gen2ParmSelRecAction srAct,
			MemoryBank srMBank,
			ushort srBitPtr,
			byte srLen,
			byte[] srMask,
			byte srTrunc)
		{
			selRecAction =srAct;
			selRecTarget = srTrgt;
			selRecMBank = srMBank;
			selRecBitPtr = srBitPtr;
			selRecLen = srLen;
			// The mask is stored by reference; selRecLen is kept apart from it, with 0xFF marking
			// variable length.
			selRecMask = srMask;
			selRecTrunc = srTrunc;
			// Always true from this constructor; only the default struct value leaves it false.
			selRecDefault = true;
		}
	} // end of struct Gen2ParmSelectRecord

	public class Gen2ParmLock : Gen2ParmBase
	{
		public uint accPswd;
		public ushort mask;
		public ushort action;
		public Gen2ParmLock(Gen2ParameterSel sel, 
			Gen2ParameterSession session, 
			Gen2ParameterTarget target, 
			byte startingQ,
			uint accpswd,
			ushort mask,
			ushort action) : base(sel,session,target,startingQ)
		{
			accPswd = accpswd;
			this.mask=mask;
			this.action=action;
		}
		public Gen2ParmLock() : base(Gen2ParameterSel.Ignore_SL, Gen2ParameterSession.S0,
			Gen2ParameterTarget.Bit_A, 3)
		{
			// All zero mask and action are the defaults; the constructor passes values on without
			// checks.
			accPswd = 0;
			mask = 0;
			action = 0;
		}
	}
}
