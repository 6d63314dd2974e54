/*
 * Holds one captured image together with the settings and activator that were current when it was
 * taken. The constructors that take a PInvokes object run ProcessImage. ProcessImage pulls the
 * image stream from the imager handle, stamps the local time, reads the current resolution and
 * file format capabilities, and decodes a Bitmap only when the capture reported success. The
 * activator argument is then stored as either a trigger or a key. Reset closes the stream,
 * disposes the bitmap and clears the other fields.
 */
using System;
using System.IO;
using System.Drawing;

namespace Symbol.Imaging2
{
	public class ImageData
	{
		public string DateTime
		{
            get {return pDateTime;}
		}
		public Resolutions Resolution
		{
            get {return pResolution;}
		}
        public FileFormats FileFormat
        {
            get { return pFileFormat; }
        }
		public Triggers TriggerActivator
		{
            get {return pTriggerActivator;}
		}
        public System.Windows.Forms.Keys KeyActivator
		{
            get { return pKeyActivator; }
		}

        /// <summary>
        /// Returns the field itself, not a copy. It is null when the capture failed, when decoding
        /// failed, or after Reset has disposed it.
        /// </summary>
        public Bitmap GetBitmap()
        {
            return objBitmap;
        }

        internal ImageData()
        {
            pDateTime = "";
            pMemoryStream = null;
            pResult = IMGResults.SUCCESS;
            pTriggerActivator = Triggers.NONE;
            // A cast of -1 marks that no file format has been read yet; Reset restores the same
            // value.
            pFileFormat = (FileFormats)(-1);
            pKeyActivator = System.Windows.Forms.Keys.None;
        }
        internal Bitmap objBitmap = null;
        
        internal MemoryStream pMemoryStream = null;
		internal IMGResults pResult;
		internal string      pDateTime;
		internal Resolutions pResolution;
		internal Triggers pTriggerActivator;
        internal System.Windows.Forms.Keys pKeyActivator;
        internal FileFormats pFileFormat; 


		internal ImageData(PInvokes ImagerPinvoke)   
		{
			ProcessImage( ImagerPinvoke);
		}

        /// <summary>
        /// When trigger is true, activator is stored as a trigger value; otherwise it is stored as
        /// a key code. In both cases the unused one is cleared.
        /// </summary>
        internal ImageData(PInvokes ImagerPinvoke, uint activator, bool trigger)
		{
			ProcessImage( ImagerPinvoke);
            if (trigger)
            {
                pKeyActivator = 0;
                pTriggerActivator = (Triggers)activator;
            }
            else
            {
                pKeyActivator = (System.Windows.Forms.Keys)activator;
                pTriggerActivator = Triggers.NONE;
            }
 
		}

        private void ProcessImage(PInvokes ImagerPinvoke)
		{
            // GetImage writes its status into pResult through the ref argument, and that status
            // decides below whether a bitmap is built.
            pMemoryStream = ImagerPinvoke.GetImage (ImagerPinvoke.ipImagerHandle, ref pResult);
			pDateTime = System.DateTime.Now.ToString();

            try
            {
                // Capability 10011 is read as the resolution. One specific failure result is
                // turned into UNKNOWN, and any other failure is rethrown to the caller.
                pResolution = (Resolutions)ImagerPinvoke.GetCapCurrValue(10011);
            }
            catch (OperationFailureException ex)
            {
                if (ex.Result == -1610612709)
                    pResolution = Resolutions.UNKNOWN;
                else throw ex;
            }

            // Unlike the resolution read, a failure here is not caught and propagates out of the
            // constructor.
            pFileFormat = (FileFormats)ImagerPinvoke.GetCapCurrValue(40000);            
            if (pResult == IMGResults.SUCCESS)
            {
                try
                {
                    // A decoding error leaves objBitmap null while pResult stays SUCCESS, so a
                    // successful Results value does not guarantee a bitmap.
                    objBitmap = new Bitmap(pMemoryStream);                   
                }
                catch (ArgumentException)
                {
                    objBitmap = null;
                }
                catch (OutOfMemoryException)
                {
                    objBitmap = null;
                }
            }		
        }

        public MemoryStream MemoryStream
        {
            get { return pMemoryStream; }
        }

        public IMGResults Results
        {
            get { return pResult; }
        }

        /// <summary>
        /// The stream is closed and the bitmap disposed before their references are dropped.
        /// Resolution is set to UNKNOWN, which the parameterless constructor does not set.
        /// </summary>
        internal void Reset()
        {
            pDateTime = "";
            pFileFormat = (FileFormats)(-1);
            pKeyActivator = System.Windows.Forms.Keys.None;
            if (pMemoryStream != null)
            { 
                pMemoryStream.Close();
                pMemoryStream = null;
            }
            pResolution = Resolutions.UNKNOWN;
            pResult = IMGResults.SUCCESS;            
            pTriggerActivator = Triggers.NONE;
            if (objBitmap != null)
            {
                objBitmap.Dispose();
                objBitmap = null;
            }
	    }        
	}
}
