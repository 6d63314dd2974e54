using Symbol.Barcode;
using System;

namespace Symbol.Generic
{
	/// <summary>
	/// Base class for device controller. It provides communication with the device.
	/// </summary>
	public abstract class Controller : API, IDisposable
	{
		/// <summary>
		/// Internal variable that keeps device information. 
		/// </summary>
		protected internal Device m_Device;


		/// <summary>
		/// Disposes any allocated resources. 
		/// User should call this method when Controller object is not needed any more.
		/// Garbage collection is not guaranteed to happen soon enough, and explicit call
		/// to Dispose() method is used to flag objects eligible for immediate garbage collection.
		/// </summary>
		public abstract void Dispose();

		/// <summary>
		/// Constructor.
		/// </summary>
		public Controller(Device Device)
		{
			// The device is stored as given; null is not rejected here.
			m_Device = Device;
		}
	
		/// <summary>
		/// Save all current parameters. Restore() method is used to restore the parameters.
		/// Typically used when debugging applications, to put all parameters back in their initial states for consecutive debugging cycles.
		/// </summary>
		/// <param name="bRecurseIntoSubClasses">All subclasses params are saved if this is set to true</param>
		/// <returns>Parameters saved</returns>
		protected override object Save(bool bRecurseIntoSubClasses) {
			// The base save/restore contract is met with nothing saved, and Restore accepts that
			// null and does nothing.
			return null;
		}

		/// <summary>
		/// Restore previously saved params. To be used in conjunction with Save method.
		/// </summary>
		/// <param name="SaveInfo">SaveInfo object returned by previous Save() function</param>
		protected override void Restore(Object SaveInfo) {}
	}
}
