using System;

namespace Symbol.Generic
{
	/// <summary>
	/// Base class that provides implementation for all common functions to reader classes.
	/// </summary>
	/// <remarks>
	/// <para>Native code wrapper class to provide implementation for all device dependent classes.   This class should not be used directly.
	/// </para></remarks>
  public abstract class Actions : IDisposable
  { 
    #region Public Abstract Methods
    /// <summary>
    /// Allows user to enable the reader.
    /// </summary>
    /// <remarks>
    /// <para>Although the reader can be left enabled (see <see cref="Symbol.Barcode.ReaderParams.ReaderEnable"/>), the reader driver subsequently places it in a disabled state when it is not in use.  As a result, it is necessary
    /// for an application to call <see cref="Symbol.Generic.Actions.Enable"/> method before performing actions such as read / decode, etc. with the reader.
    /// </para></remarks>
    /// <example>
    /// <code>
    /// try
    /// {
    /// 	readerData = r.Actions.NewReaderData();
    /// 	// Run the test.
    /// 	r.Actions.Enable();
    /// 	r.Actions.Read(readerData);
    /// }
    /// catch
    /// {
    ///		throw new InputException(READ_ERROR);
    /// }
    /// finally
    /// {
    /// 	// Restore state.
    /// 	r.Actions.Disable();
    /// }
    /// </code></example>
    public abstract void Enable();
    /// <summary>
    /// Allows user to disable the reader.  If enabled, <see cref="Enable"/> method should not be called after each action, but rather after all necessary actions have been performed.
    /// </summary>
    /// <remarks>
    /// <para><see cref="Symbol.Generic.Actions.Disable"/> method brings the reader power down to a minimal consumption state.  Data entry by any means is not possible.  It is not necessary for an application to call
    /// this method before exiting unless it is required for the reader to be disabled (per application requirements).
    /// </para></remarks>
    public abstract void Disable();
    /// <summary>
    /// Allows user to flush the reader device driver buffer (used for Async reads).
    /// </summary>
    /// <remarks>
    /// <para><see cref="Symbol.Generic.Actions.Flush"/> method removes any buffered reads and prevents the driver from receiving any new reads.  For each buffered read, the oldest one is removed and any waiting calls to <see cref="Symbol.Barcode.Reader.Actions.Read()"/> are completed (with an error).  The event
    /// <see cref="Symbol.Barcode.Reader.ReadNotify"/> is normally invoked when flushing the read interface, but will not be invoked if there are no reads on the wait queue.
    /// </para></remarks>
    public abstract void Flush();

    /// <summary>
    /// Allows user to perform a read operation with the specified attributes (<see cref="Symbol.Generic.ReaderData"/>) using the current settings in the reader configuration (<see cref="Symbol.Barcode.Reader.Parameters"/>).  (Synchronous)
    /// </summary>
    /// <remarks>
    /// <para>The <see cref="Symbol.Generic.Actions.Read"/> method is used to request decoded data for a label in the scan pattern.  This method can be used to request No_Read status (for syncronous reads only), but the overall effect will be the same for most device types (no decode and no scan pattern feedback will occur).  This method will wait for the specified timeout (in milliseconds) for the specified label conditions before
    /// returning.  If the <see cref="Symbol.Barcode.Config_Params.PdfAutoDetect"/> setting is set this method will throw a <see cref="Symbol.Exceptions.OperationFailureException"/> with an ErrorCode 0x1001 indicating NO_READ.  Synchronous reads are indicated in <see cref="Symbol.Barcode.Config_Params.WaitForGoodRead"/> = False.</para>
    /// <para>Asynchronous reads are specified by <see cref="Symbol.Barcode.Config_Params.WaitForGoodRead"/> = True.  This method always return immediately for asynchronous reads.  If the specified condition(s) are met, and a label with such attributes is detected and decoded, then the data (byte array) received is updated into <see cref="Symbol.Generic.ReaderData.m_Bytes"/> as well as the <see cref="Symbol.Barcode.Reader.ReadNotify"/> event is invoked.  If no label conditions are met the asynchronous read is pending indefinitely until conditions are met, or the reader Params are changed. </para>
    /// <para>At all Times, the reader operates at the current settings in the reader configuration (<see cref="Symbol.Barcode.Reader.Parameters"/>).  It is necessary for the application to perform a read operation with the desired attributes (<see cref="Symbol.Generic.ReaderData"/>) and modify program behavior accordingly.  The data is stored to the <see cref="Symbol.Generic.Actions.NewReaderData()"/> pointed to by <see cref="Symbol.Generic.ReaderData.m_Bytes"/>.
    /// </para></remarks>
    /// <example><para>This procedure will setup a synchronous read
    /// and decodes one symbol.</para><code>
    /// try
    /// {
    /// 	r.Parameters.Feedback.Success.BeepTime = 100;
    /// 	r.Parameters.Feedback.Success.BeepFrequency = 3000;
    /// 	// Set the data buffers and attributes we expect to receive for the read method.
    /// 	ReaderData ReaderData0 = r.Actions.NewReaderData();
    /// 	ReaderData0.Type = ReaderDataTypes.Raw;
    /// 	ReaderData0.Length = 32;
    /// 	ReaderData0.Array = new Byte[32];
    /// 	// Run the test.
    /// 	r.Actions.Enable();
    /// 	r.Actions.Read(ReaderData0);
    /// 	// Load the read data so we can display it later.
    /// 	String MyTestData = ReaderData0.Text;
    /// 	string strSymbol = r.Decoders.LastSymbology;
    /// }
    /// catch
    /// {
    /// 	throw new InputException(READ_ERROR);
    /// }
    /// finally
    /// {
    /// 	r.Parameters.Feedback.Success.BeepTime = 0;  
    /// 	// Restore state.
    /// 	r.Actions.Disable();
    /// }
    /// </code>
    /// <para> This procedure will setup an asynchronous read and decodes one symbol.</para>
    /// <code>
    /// try
    /// {
    /// 	r.Parameters.Feedback.Success.BeepTime = 100;
    /// 	r.Parameters.Feedback.Success.BeepFrequency = 3000;
    /// 	r.Decoders.Code128.Enabled = true;
    /// 	r.Parameters.Configuration.WaitForGoodRead = true;
    /// 	ReaderData Data = r.Actions.NewReaderData();
    /// 	r.ReadNotify += new ReaderNotifyEventHandler(r_ReadNotify);
    /// 	// Run the test.
    /// 	r.Actions.Enable();
    /// 	r.Actions.Read(Data);
    /// 	// Load the read data so we can display it later.
    /// 	String MyReadData = Data.Text;
    /// 	string strSymbol = r.Decoders.LastSymbology;
    /// }
    /// catch
    /// {
    /// 	throw new InputException(READ_ERROR);
    /// }
    /// finally
    /// {
    /// 	r.Parameters.Feedback.Success.BeepTime = 0;  
    /// 	// Restore state.
    /// 	r.Actions.Disable();
    /// }
    /// </code>
    /// </example>
    /// <param name="clsReaderData">Output parameter. (Use <see cref="Symbol.Generic.Actions.NewReaderData()"/> to create and configure ReaderData.)</param>
    public abstract void Read(ReaderData clsReaderData);
    /// <summary>
    /// Allows user to create a new memory object that stores the useful data and information about the buffer that holds the data associated with the <see cref="Symbol.Generic.Actions.Read(ReaderData)"/> method.
    /// </summary>
    /// <returns><see cref="Symbol.Generic.ReaderData"/>.</returns>
    /// <remarks>
    /// <para>Method called to create and initialize ReaderData before calling Read. The user can pre-setup label counting for the number of labels to decode and get data for.
    /// </para><para>
    /// It is necessary for an application to create <see cref="Symbol.Generic.ReaderData"/> before calling <see cref="Symbol.Generic.Actions.Read"/>.
    /// </para></remarks>
    public abstract ReaderData NewReaderData();

    /// <summary>
    /// Performs Cleanup of native decoder object.
    /// </summary>
    public abstract void Dispose();
    #endregion  
 }
}
