using System;
using System.Xml;
using System.ComponentModel;

using Symbol.Exceptions;

namespace Symbol.Printing
{
/// <summary>
/// Defines a reusable object that sends output to a printer.
/// </summary>
	public class PrintDocument : Component
	{
		private PrinterSettings					m_clsPrinterSettings;
		private string							m_sDocumentName;
		private PaperSize						m_clsPaperSize;
		public PrintDocument()
		{
			m_clsPrinterSettings = new PrinterSettings();
			m_sDocumentName = "";
			// Zero paper size leaves the range fields at zero.
			m_clsPaperSize = new PaperSize("" ,0 ,0);
		}
		/// <summary>
		/// Gets or sets the document name for the document
		/// </summary>
		public string DocumentName
		{
			get { return m_sDocumentName; }
			set { m_sDocumentName = value; }
		}
		/// <summary>
		/// Gets or sets the printer settings for the document
		/// </summary>
		public PrinterSettings PrinterSettings
		{
			get { return m_clsPrinterSettings; }
			set { m_clsPrinterSettings = value; }
		}
		/// <summary>
		/// Gets or sets the paper size to printe
		/// </summary>
		public PaperSize PaperSize
		{
			get { return m_clsPaperSize; }
			set { m_clsPaperSize = value; }
		}

		#region events and event handling
		/// <summary>
		/// Occurs when the print method is called.
		/// </summary>
		public event PrintEventHandler BeginPrint;
		/// <summary>
		/// Occurs when the print method of a PrintDocument has been terminated.
		/// </summary>
		public event PrintEventHandler EndPrint;
		/// <summary>
		/// Occurs when a page needs to be printed.
		/// </summary>
		public event PrintPageEventHandler PrintPage;
		/// <summary>
		/// Raises the PrintPage event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnPrintPage(PrintPageEventArgs e)
		{
			if(PrintPage != null)
			{
				PrintPage(this, e);
			}
		}
		/// <summary>
		/// Raises the BeginPrint event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnBeginPrint(PrintEventArgs e)
		{
			if(BeginPrint != null)
			{
				BeginPrint(this, e);
			}
		}
		/// <summary>
		/// Raises the EndPrint event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnEndPrint(PrintEventArgs e)
		{
			if(EndPrint != null)
			{
				EndPrint(this, e);
			}
		}
		#endregion events and event handling
		#region public methods
		/// <summary>
		/// Starts the document's printing process
		/// </summary>
		public void Print()
		{
			bool bAbort = false;
			string strDescription = "Print Cancelled";
			XmlTextWriter xmlWriter=null;
			// The settings are validated before any DC or file is opened, so this throw leaves
			// nothing to release.
			if(!m_clsPrinterSettings.IsValid)
			{
				throw new OperationFailureException("No valid printer seleted", Results.SYMBOLIC_INVALID_PARAMETER);
			}
			//Create a print DC from the Printer settings
			IntPtr hDC = IntPtr.Zero;
			PrintEventArgs clsQueryClose = new PrintEventArgs();
			SymbolGraphics clsGraphics;
			PrintPageEventArgs clsPageArgs;

			bool bToFile = m_clsPrinterSettings.PrintToFile;
			hDC = PrintFunctions.CreatePrintDC(m_clsPrinterSettings.PrinterName);
			if(bToFile){
				// Without a file name, the output goes to the root folder, named from the document
				// name. An empty name gives "\_output.xml".
				if (m_clsPrinterSettings.PrintToFileName == null)
					m_clsPrinterSettings.PrintToFileName = @"\" + this.m_sDocumentName + "_output.xml";
				// In file mode the DC is still created and deleted, but StartDoc/EndDoc are never
				// called on it.
				xmlWriter= new XmlTextWriter(@m_clsPrinterSettings.PrintToFileName,null);
				xmlWriter.Formatting= Formatting.Indented;
				xmlWriter.WriteStartDocument();
				xmlWriter.WriteComment("This file represents the print output of a PrintDocument");
				xmlWriter.WriteStartElement("PrintDocument");
				if(m_sDocumentName !=null && m_sDocumentName.Length>0)
					xmlWriter.WriteAttributeString("Name", m_sDocumentName);
			
			}else{
				PrintFunctions.StartDoc(hDC);
			}
			PrintCmdBuffer clsCmdBuf = new PrintCmdBuffer(hDC);
			clsGraphics = new SymbolGraphics(m_clsPrinterSettings, hDC, clsCmdBuf);
			clsGraphics.m_clsRange.Width = m_clsPaperSize.Width;
			clsGraphics.m_clsRange.Height = m_clsPaperSize.Height;
			clsPageArgs = new PrintPageEventArgs(clsGraphics);
			try
			{
				clsQueryClose.Cancel=false;
				OnBeginPrint(clsQueryClose);
				if(clsQueryClose.Cancel)
				{
					bAbort = true;
				}
				else
				{
					do
					{
						// Both flags are reset before every page, so a handler must set
						// HasMorePages again on each page to continue.
						clsPageArgs.HasMorePages=false;
						clsPageArgs.Cancel=false;
						OnPrintPage(clsPageArgs);
						// A cancelled page is still sorted and emitted before the loop stops.
						if(clsPageArgs.Cancel)
						{
							bAbort = true;
						}
						// Commands are sorted before output, so the output order can differ from
						// the order they were drawn in.
						clsCmdBuf.Sort();
						if(bToFile){
							xmlWriter.WriteStartElement("PAGE");
							clsCmdBuf.OutputToFile(xmlWriter);
							xmlWriter.WriteEndElement();
						}else{
							PrintFunctions.StarPage(hDC);
							clsCmdBuf.IssueCmds();
							PrintFunctions.EndPage(hDC);
						}
						// The buffer is cleared between pages so no command is printed twice.
						clsCmdBuf.Clear();
					} while (clsPageArgs.HasMorePages && !bAbort);
				}
			}
			catch (Exception e)
			{
				// Any exception, including one from a page handler, is turned into an abort. Its
				// message becomes the final exception text.
				bAbort = true;
				clsCmdBuf.Dispose();
				strDescription = e.Message;
			}
			try{
				// EndPrint sees Cancel = true whenever the job aborted.
				clsQueryClose.Cancel = bAbort;
				OnEndPrint(clsQueryClose);
			}
			finally{
				if(bToFile){
					// This closes the root PrintDocument element opened before the loop.
					xmlWriter.WriteEndElement();
					xmlWriter.Flush();
					xmlWriter.Close();
				}else{
					if(bAbort)
						PrintFunctions.AbortDoc(hDC);
					else
						PrintFunctions.EndDoc(hDC);
				}
				PrintFunctions.DeletePrintDC(hDC);
				// The exception is thrown only after the document and DC are released. User
				// cancellation also ends in this exception, with the message "Print Cancelled".
				if(bAbort)
				{
					throw new OperationFailureException(strDescription, Results.SYMBOLIC_INVALID_PARAMETER);
				}
			}
		}
		#endregion public methods
		#region overrides
		public override string ToString()
		{
			return m_sDocumentName;
		}
		#endregion overrides
	}
}
