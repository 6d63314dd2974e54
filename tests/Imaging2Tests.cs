/*
 * Tests the Symbol.Imaging2 capture API and its design component against an imager whose picture
 * comes from ImagerInput written into a StubDir, and whose key and trigger presses come from
 * activator.txt. Make creates each Imaging2 object on the UI thread and records its OnStatus event
 * types and OnCapture data in queues. Close disposes each object on that same thread. An armed
 * capture completes when Press writes activator.txt. The file disappearing shows the press was
 * taken, and Wait.Until polls the queues because events arrive from another thread. The tests
 * cover device selection, immediate and activator captures, viewfinders, capabilities, locks and
 * cancellation.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Symbol.Imaging2;
using Xunit;

namespace Tests
{
    public class Imaging2Tests : IDisposable
    {
        private readonly StubDir dir = new StubDir();
        /// <summary>
        /// These are concurrent queues because the handlers attached in Make run on threads other
        /// than the test's. The assertions read them with ToArray and Single.
        /// </summary>
        private readonly ConcurrentQueue<STATUSEVENTTYPES> statuses = new ConcurrentQueue<STATUSEVENTTYPES>();
        private readonly ConcurrentQueue<ImageData> captures = new ConcurrentQueue<ImageData>();

        public Imaging2Tests()
        {
            // Writes the imager input into the fresh directory before any test creates an Imaging2
            // object.
            ImagerInput.Write(dir);
        }

        public void Dispose()
        {
            dir.Dispose();
        }

        /// <summary>Creates the imaging object on the UI thread, with its events recorded.</summary>
        private Imaging2 Make(Func<Imaging2> create)
        {
            return UiThread.Run(() =>
            {
                // The handlers are attached in the same UI-thread call that creates the object,
                // before any capture can be requested.
                Imaging2 i = create();
                i.OnStatus += s => statuses.Enqueue(s.EventType);
                i.OnCapture += d => captures.Enqueue(d);
                return i;
            });
        }

        private static void Close(Imaging2 i)
        {
            // Dispose runs on the UI thread, as creation did.
            UiThread.Run(() => i.Dispose());
        }

        private void Press(string what)
        {
            // An armed capture consumes this file. An unconsumed press stays on disk, which
            // CancelDisableAndDisposeStopTheCapture checks.
            dir.Write("activator.txt", what);
        }

        private string File(string name)
        {
            return Path.Combine(dir.Path, name);
        }

        [Fact]
        public void EnumeratesDevicesAndOpensByNameDeviceOrType()
        {
            Device[] devices = Devices.AvailableDevices;
            // Devices are listed in a fixed order: IMG1: first, then CAM1:, with CAM1: carrying
            // the friendly name.
            Assert.Equal(new[] { "IMG1:", "CAM1:" }, devices.Select(d => d.DeviceName).ToArray());
            Assert.Equal(new[] { DEVICETYPES.INTERNAL_IMAGER1, DEVICETYPES.INTERNAL_CAMERA1 }, devices.Select(d => d.DeviceType).ToArray());
            Assert.Equal("Color Camera", devices[1].FriendlyName);

            // Which device each construction opened shows in whom its lock keeps out: that device's probe, not the other's.
            Imaging2 img = Make(() => new Imaging2("IMG1:")), cam = Make(() => new Imaging2("CAM1:"));
            img.Enable();
            cam.Enable();
            // The default constructor opens IMG1:, while a name, a Device and a DEVICETYPES value
            // each open CAM1:. In each case the new object takes the lock, the device it opened
            // refuses a capture with E_IMG_LOCKFAILED, and the other device still captures.
            foreach (var (i, opened, other) in new[] { (Make(() => new Imaging2()), img, cam), (Make(() => new Imaging2("CAM1:")), cam, img),
                (Make(() => new Imaging2(devices[1])), cam, img), (Make(() => new Imaging2(DEVICETYPES.INTERNAL_CAMERA1)), cam, img) })
            {
                // A new object starts disabled even when another object on the same device is
                // already enabled.
                Assert.False(i.IsEnabled);
                i.Enable();
                Assert.True(i.IsEnabled);
                i.LockImager();
                Assert.Equal((int)IMGResults.E_IMG_LOCKFAILED, Assert.Throws<OperationFailureException>(() => opened.CaptureImageNow()).Result);
                Assert.Equal(IMGResults.SUCCESS, other.CaptureImageNow().Results);
                Close(i);
            }
            Close(img);
            Close(cam);
            // An unavailable device type fails in the constructor, while the unknown name IMG9:
            // fails only at Enable.
            var e = Assert.Throws<OperationFailureException>(() => new Imaging2(DEVICETYPES.BT_IMAGER1));
            Assert.Equal((int)IMGResults.E_IMG_INVALIDDEVICE, e.Result);
            Assert.Equal("Invalid device. The device being accessed is invalid.", e.Message);
            Imaging2 missing = Make(() => new Imaging2("IMG9:"));
            Assert.Equal((int)IMGResults.E_IMG_INVALIDDEVICE, Assert.Throws<OperationFailureException>(() => missing.Enable()).Result);
            Close(missing);
        }

        [Fact]
        public void CapturesNowWithAndWithoutAFile()
        {
            Imaging2 imaging = Make(() => new Imaging2());
            try
            {
                // The defaults give a BMP at 160x120, and the immediate capture starts acquisition
                // by itself.
                ImageData data = imaging.CaptureImageNow();
                Assert.Equal(IMGResults.SUCCESS, data.Results);
                Assert.True(imaging.AcquisitionStarted);
                Assert.Equal(FileFormats.TWFF_BMP, data.FileFormat);
                Assert.Equal(Resolutions.R_160x120, data.Resolution);
                Assert.Equal(new Size(160, 120), data.GetBitmap().Size);
                // Pixel (40, 0) matches Top[1] of the input written in the constructor.
                Assert.Equal(ImagerInput.Top[1].ToArgb(), data.GetBitmap().GetPixel(40, 0).ToArgb());

                string file = File("now.bmp");
                Assert.Equal(IMGResults.SUCCESS, imaging.CaptureImageNow(file, false).Results);
                long length = new FileInfo(file).Length;
                // With overwrite false, a second save to the same name returns FILEALREADYEXISTS
                // instead of throwing.
                Assert.Equal(IMGResults.FILEALREADYEXISTS, imaging.CaptureImageNow(file, false).Results);
                // Dropping to 80x60 and overwriting yields a file smaller than the 160x120 one.
                imaging.Config.DeviceCapability.Resolution.Value = Resolutions.R_80x60;
                Assert.Equal(IMGResults.SUCCESS, imaging.CaptureImageNow(file, true).Results);
                Assert.True(new FileInfo(file).Length < length);
                // A blank file name is refused with InvalidUsageException rather than a result
                // code.
                Assert.Throws<InvalidUsageException>(() => imaging.CaptureImageNow(" ", true));
            }
            finally
            {
                Close(imaging);
            }
        }

        [Fact]
        public void CapturesOnAKeyAndSavesTheFile()
        {
            Imaging2 imaging = Make(() => new Imaging2());
            try
            {
                string file = File("key.bmp");
                // CaptureImage only arms a capture. While one is armed, every other capture
                // request, with or without a file, returns PENDING.
                Assert.Equal(IMGResults.SUCCESS, imaging.CaptureImage(file, true));
                Assert.True(imaging.IsCapturePending);
                Assert.Equal(IMGResults.PENDING, imaging.CaptureImage(file, true));
                Assert.Equal(IMGResults.PENDING, imaging.CaptureImageNow().Results);
                Assert.Equal(IMGResults.PENDING, imaging.CaptureImageNow(File("now.bmp"), true).Results);
                Assert.Equal(IMGResults.PENDING, imaging.CaptureImage());
                // The first press is taken but captures nothing. Only key 13, reported as
                // Keys.Enter, completes the capture.
                Press("key 112");
                Assert.True(Wait.Until(() => !System.IO.File.Exists(File("activator.txt"))));
                Press("key 13");
                Assert.True(Wait.Until(() => captures.Count == 1));
                ImageData data = captures.Single();
                Assert.Equal(Keys.Enter, data.KeyActivator);
                Assert.Equal(Triggers.NONE, data.TriggerActivator);
                // One completed capture raises CAPTURE and then FILESAVE, and the saved file is
                // exactly as long as the capture's MemoryStream.
                Assert.Equal(new[] { STATUSEVENTTYPES.CAPTURE, STATUSEVENTTYPES.FILESAVE }, statuses.ToArray());
                Assert.Equal(data.MemoryStream.Length, new FileInfo(file).Length);
                Assert.False(imaging.IsCapturePending);
                // Once the capture completes it is no longer pending, and arming again with
                // overwrite false reports FILEALREADYEXISTS at once.
                Assert.Equal(IMGResults.FILEALREADYEXISTS, imaging.CaptureImage(file, false));
            }
            finally
            {
                Close(imaging);
            }
        }

        [Fact]
        public void TriggerCaptureFreezesThePictureBoxUntilTheTimeout()
        {
            // The PictureBox is built on the UI thread, and CreateControl gives it a handle before
            // the viewfinder uses it.
            PictureBox box = UiThread.Run(() => { var b = new PictureBox { Width = 80, Height = 60 }; b.CreateControl(); return b; });
            Imaging2 imaging = Make(() => new Imaging2());
            try
            {
                UiThread.Run(() => imaging.StartAcquisition(box));
                // TRIGGER3 is the only activator, and the 300 ms freeze timeout makes the capture
                // freeze the box and then unfreeze it, giving three status events.
                imaging.Config.Activators.Triggers = new[] { Triggers.TRIGGER3 };
                imaging.Config.Activators.FreezeTimeout = 300;
                Assert.Equal(IMGResults.SUCCESS, imaging.CaptureImage());
                Press("trigger 3");
                Assert.True(Wait.Until(() => statuses.Count == 3));
                Assert.Equal(new[] { STATUSEVENTTYPES.CAPTURE, STATUSEVENTTYPES.FREEZE, STATUSEVENTTYPES.UNFREEZE }, statuses.ToArray());
                Assert.Equal(Triggers.TRIGGER3, captures.Single().TriggerActivator);
                Assert.NotNull(UiThread.Run(() => box.Image));
                // While the viewfinder runs, the box shows a stretched image. StopViewfinder
                // clears the image and restores Normal sizing.
                Assert.Equal(PictureBoxSizeMode.StretchImage, UiThread.Run(() => box.SizeMode));
                UiThread.Run(() => imaging.StopViewfinder());
                Assert.Equal(PictureBoxSizeMode.Normal, UiThread.Run(() => box.SizeMode));
                Assert.Null(UiThread.Run(() => box.Image));
            }
            finally
            {
                Close(imaging);
                UiThread.Run(() => box.Dispose());
            }
        }

        [Fact]
        public void CancelDisableAndDisposeStopTheCapture()
        {
            Imaging2 imaging = Make(() => new Imaging2());
            // Cancelling with nothing armed returns NOCAPTUREISSUED.
            Assert.Equal(IMGResults.NOCAPTUREISSUED, imaging.CaptureCancel());
            Assert.Equal(IMGResults.SUCCESS, imaging.CaptureImage());
            Assert.Equal(IMGResults.SUCCESS, imaging.CaptureCancel());
            Assert.False(imaging.IsCapturePending);
            // The activators are gone: nobody takes the press.
            Press("trigger 1");
            // After 100 ms the press file is still there. It is then deleted so that it cannot
            // complete the capture armed next.
            System.Threading.Thread.Sleep(100);
            Assert.True(System.IO.File.Exists(File("activator.txt")));
            Assert.Empty(captures);
            System.IO.File.Delete(File("activator.txt"));

            Assert.Equal(IMGResults.SUCCESS, imaging.CaptureImage());
            // Disable on the UI thread also stops acquisition and drops the armed capture.
            UiThread.Run(() => imaging.Disable());
            Assert.False(imaging.IsEnabled);
            Assert.False(imaging.AcquisitionStarted);
            Assert.False(imaging.IsCapturePending);
            Close(imaging);
            // A disposed object throws ObjectDisposedException.
            Assert.Throws<ObjectDisposedException>(() => imaging.Enable());
        }

        [Fact]
        public void RunsTheViewfinderOnAControl()
        {
            Imaging2 imaging = Make(() => new Imaging2());
            Panel panel = UiThread.Run(() => new Panel { Width = 100, Height = 50 });
            try
            {
                // A plain Panel hosts the viewfinder, and resizing it while the viewfinder runs
                // raises nothing.
                Assert.Equal(IMGResults.SUCCESS, UiThread.Run(() => imaging.StartViewfinder(panel)));
                Assert.True(imaging.HasViewfinder);
                UiThread.Run(() => panel.Width = 120);
                // A frozen image can be shown only in a PictureBox.
                var e = Assert.Throws<Exception>(() => imaging.CaptureImage());
                Assert.Equal("A frozen image needs a PictureBox as the viewfinder control.", e.Message);
                // With a FreezeTimeout of 0 no frozen image is shown, so the Panel viewfinder is
                // accepted.
                imaging.Config.Activators.FreezeTimeout = 0;
                Assert.Equal(IMGResults.SUCCESS, imaging.CaptureImage());
                Assert.Equal(IMGResults.SUCCESS, UiThread.Run(() => imaging.StopViewfinder()));
                Assert.False(imaging.HasViewfinder);
            }
            finally
            {
                Close(imaging);
                UiThread.Run(() => panel.Dispose());
            }
        }

        [Fact]
        public void ConfiguresCapabilities()
        {
            Imaging2 imaging = Make(() => new Imaging2());
            try
            {
                Config config = imaging.Config;
                // A capability the device lacks is absent from AvailableCapabilities, and its
                // IsSupported reports false.
                Assert.Contains(config.AvailableCapabilities, c => c.CapID == CapIDs.IMGCAP_NEGATIVE);
                Assert.DoesNotContain(config.AvailableCapabilities, c => c.CapID == CapIDs.ACQCAP_FOCUSLENGTH);
                Assert.False(config.AcquisitionCapability.FocusLength.IsSupported);

                var resolution = config.DeviceCapability.Resolution;
                // Default and allowed values are exposed as ints and must be cast from the enum.
                // The frame rate's allowed values come as a Range.
                Assert.Equal((int)Resolutions.R_160x120, resolution.DefaultValue);
                Assert.Contains((int)Resolutions.R_640x480, (int[])resolution.AllowedValues);
                Assert.Equal(new Range(1, 30, 1), config.ViewfinderCapability.FrameRate.AllowedValueRange);

                config.ImageCapability.FlipHorizontal.Value = true;
                config.ImageCapability.Negative.Value = true;
                config.AcquisitionCapability.LampOn.Value = true;
                config.ViewfinderCapability.CropStyle.Value = CropStyles.DARKEN;
                Assert.True(config.ImageCapability.FlipHorizontal.Value && config.AcquisitionCapability.LampOn.Value);
                Assert.Equal(CropStyles.DARKEN, config.ViewfinderCapability.CropStyle.Value);
                // Flipped and negative: the top-right white pixel comes out black at the top left.
                Assert.Equal(Color.Black.ToArgb(), imaging.CaptureImageNow().GetBitmap().GetPixel(0, 0).ToArgb());

                // An unsupported format value fails with OperationFailureException and the
                // imager's message. A negative timeout fails instead with InvalidUsageException.
                var e = Assert.Throws<OperationFailureException>(() => config.ImageCapability.FileFormat.Value = FileFormats.TWFF_JPEG);
                Assert.Equal("IMAGE_SetCapCurrValue: Invalid capability value", e.Message);
                Assert.Equal("The value cannot be negative.",
                    Assert.Throws<InvalidUsageException>(() => config.DeviceCapability.GetImageTimeout.Value = -1).Message);
            }
            finally
            {
                Close(imaging);
            }
        }

        [Fact]
        public void ReportsVersionsAndLocks()
        {
            Imaging2 a = Make(() => new Imaging2());
            Imaging2 b = Make(() => new Imaging2("IMG1:"));
            try
            {
                Assert.Equal("1.2", a.Version.CAPIVersion);
                Assert.Equal("4.5", a.Version.HardwareVersion);
                // Both objects use IMG1:, so a's lock makes b's capture fail with E_IMG_LOCKFAILED
                // until a unlocks.
                Assert.Equal(IMGResults.SUCCESS, a.LockImager());
                b.Enable();
                Assert.Equal((int)IMGResults.E_IMG_LOCKFAILED, Assert.Throws<OperationFailureException>(() => b.CaptureImageNow()).Result);
                Assert.Equal(IMGResults.SUCCESS, a.UnlockImager());
                Assert.Equal(IMGResults.SUCCESS, b.CaptureImageNow().Results);
            }
            finally
            {
                Close(a);
                Close(b);
            }
        }

        [Fact]
        public void DesignComponentCapturesOnEnable()
        {
            string file = File("design.bmp");
            var seen = new ConcurrentQueue<ImageData>();
            // All component settings are made on the UI thread, and the capture handler is
            // attached before enabling.
            var component = UiThread.Run(() =>
            {
                var c = new Symbol.Imaging2.Design.Imaging2 { DeviceType = DEVICETYPES.INTERNAL_CAMERA1 };
                c.Config.ViewFinder = null;
                c.Config.ImageFileName = file;
                c.Config.Trigger = Triggers.TRIGGER2;
                c.Config.ImageFormat.Negative = Symbol.Imaging2.Design.BOOL_VALUES.True;
                c.OnCapture += (s, d) => seen.Enqueue(d);
                c.Config.ImageFormat.JPEGQuality = 101;   // the imager rejects it: enabling fails
                Assert.Throws<OperationFailureException>(() => c.EnableImager = true);
                Assert.False(c.EnableImager);
                // After the value -1, enabling succeeds and arms a capture at once, as the pending
                // check below shows.
                c.Config.ImageFormat.JPEGQuality = -1;
                c.EnableImager = true;
                return c;
            });
            try
            {
                Assert.True(component.GetImaging2().IsCapturePending);
                Press("trigger 2");
                Assert.True(Wait.Until(() => seen.Count == 1));
                Assert.Equal(Triggers.TRIGGER2, seen.Single().TriggerActivator);
                // The top-left pixel of the saved file reflects the Negative setting.
                using (var bmp = new Bitmap(file))
                    Assert.Equal(Color.FromArgb(0, 255, 255).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            }
            finally
            {
                // Turning EnableImager off on the UI thread releases the component's device at the
                // end of the test.
                UiThread.Run(() => component.EnableImager = false);
            }
        }
    }
}
