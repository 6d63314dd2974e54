/*
 * Captures one image from the imager through PInvokes and keeps the raw stream, a local timestamp,
 * the resolution, the file format and the trigger or key that started the capture. ProcessImage
 * fills these values and, only when the capture succeeded, tries to decode a Bitmap from the
 * stream. Reset closes the stream and disposes the bitmap so that the object holds no image.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace Symbol.Imaging2
{
    public class ImageData
    {
        #region Data Members

		internal MemoryStream pMemoryStream;
		internal IMGResults pResult;
		internal string pDateTime;
		internal Resolutions pResolution;
		internal Triggers pTriggerActivator;
		internal Keys pKeyActivator;
		internal FileFormats pFileFormat;
        internal Bitmap objBitmap;

        #endregion

        #region Constructors and setters

        internal ImageData()
        {
            // Builds an empty holder with no stream. The file format is set to -1, the same value
            // Reset uses.
            pDateTime = "";
            pMemoryStream = null;
            pResult = IMGResults.SUCCESS;
            pTriggerActivator = Triggers.NONE;
            pFileFormat = (FileFormats)(-1);
            pKeyActivator = Keys.None;
        }

        internal ImageData(PInvokes ImagerPinvoke)
        {
            ProcessImage(ImagerPinvoke);
        }
        /// <summary>
        /// When trigger is true, activator is read as a Triggers value; otherwise it is read as
        /// Keys. The other field is set to its none value, so only one of the two carries meaning.
        /// </summary>
        internal ImageData(PInvokes ImagerPinvoke, uint activator, bool trigger)
        {
            ProcessImage(ImagerPinvoke);
            if (trigger)
            {
                pKeyActivator = Keys.None;
                pTriggerActivator = (Triggers)activator;
            }
            else
            {
                pKeyActivator = (Keys)activator;
                pTriggerActivator = Triggers.NONE;
            }
        }
        void ProcessImage(PInvokes ImagerPinvoke)
        {
            // The timestamp is taken after GetImage returns, so it records when processing ran.
            pMemoryStream = ImagerPinvoke.GetImage(ImagerPinvoke.ipImagerHandle, ref pResult);
            pDateTime = System.DateTime.Now.ToString();
            try
            {
                pResolution = (Resolutions)ImagerPinvoke.GetCapCurrValue(10011);
            }
            catch (OperationFailureException e)
            {
                // Only this one result code falls back to Resolutions.UNKNOWN; any other failure
                // is rethrown. The file-format query below has no such fallback.
                if (e.Result == -1610612709)
                {
                    pResolution = Resolutions.UNKNOWN;
                }
                else
                {
                    throw e;
                }
            }

            pFileFormat = (FileFormats)ImagerPinvoke.GetCapCurrValue(40000);
            // If the stream cannot be decoded, objBitmap stays null, so GetBitmap can return null
            // even when Results is SUCCESS.
            if (pResult == IMGResults.SUCCESS)
            {
                try
                {
                    objBitmap = new Bitmap(pMemoryStream);
                }
                catch (System.ArgumentException)
                {
                    objBitmap = null;
                }
                catch (System.OutOfMemoryException)
                {
                    objBitmap = null;
                }

            }
        }
        #endregion
        #region Properties
        public String DateTime { get { return this.pDateTime; } }
        public Resolutions Resolution { get { return this.pResolution; } }
        public FileFormats FileFormat { get { return this.pFileFormat; } }
        public Triggers TriggerActivator { get { return this.pTriggerActivator; } }
        public Keys KeyActivator { get { return this.pKeyActivator; } }
        #endregion

        /// <summary>
        /// This object owns the returned Bitmap, and Reset disposes it.
        /// </summary>
        public Bitmap GetBitmap()
        {
            return objBitmap;
        }

        #region Internal Methods

        public MemoryStream MemoryStream { get { return this.pMemoryStream; } }
        public IMGResults Results { get { return this.pResult; } }
        #endregion

        /// <summary>
        /// The null checks let Reset run more than once without closing or disposing anything
        /// twice.
        /// </summary>
        internal void Reset()
        {
            pDateTime = "";
            pFileFormat = (FileFormats)(-1);
            pKeyActivator = Keys.None;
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
