/*
 * Wraps a Symbol imager as a designer component that captures an image each time a hardware
 * trigger is pressed. Setting EnableImager calls Enable, which opens the named device or the first
 * available one, copies ConfigureFormatParams into it, starts acquisition and an optional
 * viewfinder, and starts a TriggerManagement wait thread. On a trigger press that thread calls
 * OnTriggerNotification, which captures an image, raises OnStatus and OnStage2TriggerPress through
 * the two invoke controls, and writes the image to ImageFileName when one is set. Disable stops
 * the trigger thread before it stops acquisition and releases the imager.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Symbol.Imaging;
using System.IO;

namespace Imaging
{
    public class Imaging : System.ComponentModel.Component
    {
        #region Events
        /// <summary>
        /// Raised with the captured image. The stream is closed right after the handler returns, so
        /// a handler that keeps the data must copy it during the call.
        /// </summary>
        public delegate void TriggerPressEventHandler(object sender, MemoryStream ImageStream);
        public delegate void StatusEventHandler(object sender, IMAGING_STATUSCODES imagingStatus);
        #endregion

        public Symbol.Imaging.Imager Imager = null;
        /// <summary>
        /// These hidden controls serve only as Invoke targets, so events raised from the trigger
        /// thread run on the thread that created the control handles in Enable.
        /// </summary>
        internal Control m_StatusInvokeControl = new Control();
        internal Control m_TriggerPressInvokeControl = new Control();
        private string privateDeviceName = null;
        private TriggerManagement triggerMgmt = null;
        /// <summary>
        /// An empty name means captured images are not saved to a file.
        /// </summary>
        private string privateImageFileName = "";

        public string DeviceName
        {
            get { return privateDeviceName; }
            set { privateDeviceName = value; }
        }
        public string ImageFileName
        {
            get { return privateImageFileName; }
            set { privateImageFileName = value; }
        }
        private event TriggerPressEventHandler privateOnStage2TriggerPress;
        public event TriggerPressEventHandler OnStage2TriggerPress
        {
            add { privateOnStage2TriggerPress += value; }
            remove { privateOnStage2TriggerPress -= value; }
        }

        private event StatusEventHandler privateOnStatus;
        public event StatusEventHandler OnStatus
        {
            add { privateOnStatus += value; }
            remove { privateOnStatus -= value; }
        }
        private ImageFormats privateImageFormats = new ImageFormats();
        public ImageFormats ConfigureFormatParams
        {
            get { return privateImageFormats; }
            set { privateImageFormats = value; }
        }

        private Control privateControlForViewFinder = null;
        public Control ControlForViewFinder
        {
            get { return privateControlForViewFinder; }
            set { privateControlForViewFinder = value; }
        }

        /// <summary>
        /// TriggerManagement maps both FIRST_AVAILABLE_TRIGGER and ALL_AVAILABLE_TRIGGERS to the
        /// same mask, 0xFFFF.
        /// </summary>
        private TRIGGER_ID privateDeviceIdForTrigger = TRIGGER_ID.FIRST_AVAILABLE_TRIGGER;
        public TRIGGER_ID DeviceIdForTrigger
        {
            get { return privateDeviceIdForTrigger; }
            set { privateDeviceIdForTrigger = value; }
        }

        private bool privateEnableImager = false;
        public bool EnableImager
        {
            get { return privateEnableImager; }
            set
            {
                if (value != privateEnableImager)
                {
                    privateEnableImager = value;
                    // In the designer only the flag is stored, and no device is touched.
                    if (Site != null && Site.DesignMode == true)
                        return;

                    // On failure the previous flag is restored and the exception is passed on to
                    // the caller.
                    try
                    {
                        if (value == true)
                            Enable();
                        else
                            Disable();
                    }
                    catch
                    {
                        privateEnableImager = !value;
                        throw;
                    }
                }
            }
        }

        public void Enable()
        {
            // The invoke controls get their handles here, on the thread that enables the imager, so the
            // trigger thread can Invoke onto it.
            m_StatusInvokeControl.CreateControl();
            m_TriggerPressInvokeControl.CreateControl();
            // A null or empty DeviceName picks the first enumerated device. If none were found,
            // AvailableDevices is an empty array and this index throws.
            if (privateDeviceName == null || privateDeviceName == "")
                Imager = new Symbol.Imaging.Imager(Device.AvailableDevices[0]);
            else
                Imager = new Symbol.Imaging.Imager(new Device(privateDeviceName));

            SetParameters();
            Imager.StartAcquisition();

            if (privateControlForViewFinder != null)
                Imager.Viewfinder.Start(privateControlForViewFinder);

            try
            {
                if (triggerMgmt == null)
                    triggerMgmt = new TriggerManagement(privateDeviceIdForTrigger);

                // The handler is set before RegisterTriggers because that call starts the wait
                // thread, which may invoke the handler at once.
                triggerMgmt.OnTriggerNotificationHandler = new TriggerManagement.OnTriggerNotificationDelegate(OnTriggerNotification);
                triggerMgmt.RegisterTriggers();
            }
            catch
            {
                // A trigger registration failure is caught here, so the imager stays enabled with
                // acquisition running but no trigger thread, and presses capture nothing.
                if (triggerMgmt != null)
                {
                    triggerMgmt.DeInitialize();
                    triggerMgmt = null;
                }
            }
        }
        public void Disable()
        {
            // Triggers are unregistered and the wait thread is told to stop before the imager is
            // stopped and disposed.
            if (triggerMgmt != null)
            {
                triggerMgmt.DeInitialize();
                triggerMgmt = null;
            }
            if (Imager != null)
            {
                Imager.StopAcquisition();
                Imager.Viewfinder.Stop();
                Imager.Dispose();
            }
        }

        /// <summary>
        /// Copies ConfigureFormatParams into the imager. A failing assignment is passed on to Enable's
        /// caller, so acquisition does not start with part of the formats; the earlier ones stay applied.
        /// </summary>
        private void SetParameters()
        {
            try
            {
                Imager.ImageFormat.FileFormat = privateImageFormats.FileFormat;
                Imager.ImageFormat.FlipHorizontal = privateImageFormats.FlipHorizontal;
                Imager.ImageFormat.FlipVertical = privateImageFormats.FlipVertical;
                Imager.ImageFormat.JPEGQuality = privateImageFormats.JPEGQuality;
                Imager.ImageFormat.JPEGSize = privateImageFormats.JPEGSize;
                Imager.ImageFormat.Negative = privateImageFormats.Negative;
                Imager.ImageFormat.Rotate = privateImageFormats.Rotate;

            }
            catch
            {
                throw;
            }

        }
        private void OnTriggerNotification()
        {
            // Runs on the trigger wait thread. A press is ignored unless an image handler is
            // subscribed or a file name is set.
            if (privateOnStage2TriggerPress != null || privateImageFileName != "")
            {
                MemoryStream ms = null;
                // Control.Invoke blocks until the handler finishes on the owning thread, so events
                // arrive in order: before capture, after capture, the image, then after save.
                if (privateOnStatus != null)
                    m_StatusInvokeControl.Invoke(privateOnStatus, new object[] { this, IMAGING_STATUSCODES.BEFORE_IMAGE_CAPTURE });
                ms = Imager.GetImage();
                if (privateOnStatus != null)
                    m_StatusInvokeControl.Invoke(privateOnStatus, new object[] { this, IMAGING_STATUSCODES.AFTER_IMAGE_CAPTURE });
                if (privateOnStage2TriggerPress != null)
                    m_TriggerPressInvokeControl.Invoke(privateOnStage2TriggerPress, new object[] { this, ms });

                if (privateImageFileName != "") // Save the file only if the user has configured some file name
                {
                    // FileMode.Create overwrites any existing file, so each press replaces the
                    // previous image at the same path.
                    FileStream fs = new FileStream(ImageFileName, FileMode.Create, FileAccess.Write);
                    // GetBuffer can be longer than the data, so only the first Length bytes are
                    // written.
                    fs.Write(ms.GetBuffer(), 0, (int)ms.Length);
                    fs.Flush();
                    fs.Close();
                    if (privateOnStatus != null)
                        m_StatusInvokeControl.Invoke(privateOnStatus, new object[] { this, IMAGING_STATUSCODES.AFTER_IMAGE_SAVE });
                }

                ms.Close();
            }
        }
    }
}
