/*
 * Tests for the imaging API, run against stub input files: the driver's device list and a 4x2
 * picture that stands for the scene in front of the lens. Each test gets a new class instance, so
 * the constructor writes fresh inputs into a new StubDir and Dispose removes them. Most tests open
 * the first listed imager and check what it returns: images, settings, capabilities or versions.
 * Failures are checked by their result code, which Fails pulls out of the
 * OperationFailureException. The last test drives the trigger-based Imaging component on the UI
 * thread and checks the file it saves.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Symbol.Exceptions;
using Symbol.Imaging;
using Xunit;

namespace Tests
{
    /// <summary>The imager's input: its device list and the scene in front of it (a 4x2 picture).</summary>
    internal static class ImagerInput
    {
        /// <summary>
        /// Scene colours, left to right. The tests compare decoded pixels against these entries, so
        /// a change here must match the expected colours below.
        /// </summary>
        public static readonly Color[] Top = { Color.FromArgb(255, 0, 0), Color.FromArgb(0, 255, 0), Color.FromArgb(0, 0, 255), Color.FromArgb(255, 255, 255) };
        public static readonly Color[] Bottom = { Color.FromArgb(0, 0, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 255), Color.FromArgb(255, 0, 255) };

        /// <summary>
        /// Writes both inputs the stub imager reads. Each device line has three '|'-separated
        /// fields: DeviceName, FriendlyName and RegistryBasePath, which EnumeratesImagers checks
        /// one by one.
        /// </summary>
        public static void Write(StubDir dir)
        {
            dir.Write("imagers.txt", "IMG1:|Image Capture Device|\\Drivers\\BuiltIn\\Imager\nCAM1:|Color Camera|\\Drivers\\BuiltIn\\Camera\n");
            // Plain-text PPM header: width 4, height 2, maximum sample 255. Then come RGB triples
            // row by row, so the Top row is written before the Bottom row.
            string ppm = "P3 4 2 255\n";
            foreach (Color c in Top) ppm += c.R + " " + c.G + " " + c.B + "\n";
            foreach (Color c in Bottom) ppm += c.R + " " + c.G + " " + c.B + "\n";
            dir.Write("image.ppm", ppm);
        }

        /// <summary>
        /// Decodes an image stream and returns one pixel, and also reports the image size. A
        /// negative coordinate counts from the far edge, so (-1, -1) maps to (Width - 1, Height -
        /// 1), the bottom-right pixel.
        /// </summary>
        public static Color Pixel(Stream s, int x, int y, out Size size)
        {
            using (Bitmap b = new Bitmap(s))
            {
                size = b.Size;
                Color c = b.GetPixel(x < 0 ? b.Width + x : x, y < 0 ? b.Height + y : y);
                // Rebuilds the colour from R, G and B only, so alpha is always 255 and it compares
                // equal to colours made with FromArgb(r, g, b).
                return Color.FromArgb(c.R, c.G, c.B);
            }
        }
    }

    public class ImagingTests : IDisposable
    {
        private readonly StubDir dir = new StubDir();

        public ImagingTests()
        {
            ImagerInput.Write(dir);
        }

        public void Dispose()
        {
            dir.Dispose();
        }

        private static Imager Open()
        {
            // Index 0 is IMG1:, the first line of imagers.txt.
            return new Imager(Device.AvailableDevices[0]);
        }

        /// <summary>
        /// Returns the driver result code carried by the exception. Assert.Throws fails the test if
        /// the action throws nothing or throws another exception type.
        /// </summary>
        private static int Fails(Action a)
        {
            return Assert.Throws<OperationFailureException>(a).Result;
        }

        [Fact]
        public void EnumeratesImagers()
        {
            Device[] devices = Device.AvailableDevices;
            // One device per line of imagers.txt.
            Assert.Equal(2, devices.Length);
            Assert.Equal("IMG1:", devices[0].DeviceName);
            Assert.Equal("Image Capture Device", devices[0].FriendlyName);
            Assert.Equal("\\Drivers\\BuiltIn\\Camera", devices[1].RegistryBasePath);
        }

        [Fact]
        public void OpensAndClosesAnImager()
        {
            Imager imager = Open();
            imager.Dispose();
            // A second Dispose must not throw.
            imager.Dispose();
            // IMG9: is not in imagers.txt, so the constructor itself fails.
            Assert.Equal((int)IMGResults.E_IMG_INVALIDDEVICE, Fails(() => new Imager(new Device("IMG9:"))));
        }

        [Fact]
        public void AcquiresAnImageOfTheScene()
        {
            using (Imager imager = Open())
            {
                // Images are only served between StartAcquisition and StopAcquisition.
                Assert.Equal((int)IMGResults.E_IMG_NOTACQUIRING, Fails(() => imager.GetImage()));
                imager.StartAcquisition();
                Assert.True(imager.IsStarted);
                using (MemoryStream ms = imager.GetImage())
                {
                    // The default file format is BMP, and a BMP stream starts with 'B'.
                    Assert.Equal((byte)'B', ms.GetBuffer()[0]);
                    Size size;
                    Assert.Equal(ImagerInput.Top[0], ImagerInput.Pixel(ms, 0, 0, out size));
                    // The 4x2 scene comes back at 160x120. The test expects the top-left scene
                    // colour at (0, 0) and the last Bottom colour at the bottom-right corner.
                    Assert.Equal(new Size(160, 120), size);
                    Assert.Equal(ImagerInput.Bottom[3], ImagerInput.Pixel(ms, -1, -1, out size));
                }
                imager.StopAcquisition();
                Assert.Equal((int)IMGResults.E_IMG_NOTACQUIRING, Fails(() => imager.GetImage()));
            }
        }

        [Fact]
        public void MissingSceneGivesNoImage()
        {
            // With no scene file, acquisition still starts, but GetImage fails with NOIMAGE.
            File.Delete(Path.Combine(dir.Path, "image.ppm"));
            using (Imager imager = Open())
            {
                imager.StartAcquisition();
                Assert.Equal((int)IMGResults.E_IMG_NOIMAGE, Fails(() => imager.GetImage()));
            }
        }

        [Fact]
        public void LockKeepsOtherHandlesOut()
        {
            using (Imager a = Open())
            using (Imager b = Open())
            {
                // Both handles point at the same device. While a holds the lock, b can neither
                // start acquiring nor release a's lock.
                a.Lock();
                Assert.Equal((int)IMGResults.E_IMG_LOCKFAILED, Fails(() => b.StartAcquisition()));
                Assert.Equal((int)IMGResults.E_IMG_LOCKFAILED, Fails(() => b.Unlock()));
                a.Unlock();
                b.StartAcquisition();
                Assert.True(b.IsStarted);
            }
        }

        [Fact]
        public void SettingsAreKeptAndShapeTheImage()
        {
            using (Imager imager = Open())
            {
                imager.DevParams.Resolution = Resolutions.R_80x60;
                imager.DevParams.GetImageTimeout = 2000;
                imager.ImageFormat.CropRect = new Rectangle(40, 0, 40, 30);
                imager.ImageFormat.FlipVertical = true;
                imager.ImageFormat.Rotate = 90;
                imager.ImageFormat.Negative = true;
                imager.AcqParams.ExposureTime = 250;
                imager.AcqParams.AimingMode = AimingModes.PICKLIST;
                imager.AcqParams.AutoExposureSettings.Brightness = 70;
                imager.Viewfinder.CropStyle = CropStyles.FRAME;
                imager.Viewfinder.FixAspectRatio = false;

                Assert.Equal(Resolutions.R_80x60, imager.DevParams.Resolution);
                Assert.Equal(2000, imager.DevParams.GetImageTimeout);
                // The native width stays 640 whatever Resolution is set to.
                Assert.Equal(640, imager.DevParams.XNativeResolution);
                Assert.Equal(new Rectangle(40, 0, 40, 30), imager.ImageFormat.CropRect);
                Assert.True(imager.ImageFormat.FlipVertical && imager.ImageFormat.Negative);
                Assert.Equal(90, imager.ImageFormat.Rotate);
                Assert.Equal(250, imager.AcqParams.ExposureTime);
                Assert.Equal(AimingModes.PICKLIST, imager.AcqParams.AimingMode);
                Assert.Equal(70, imager.AcqParams.AutoExposureSettings.Brightness);
                Assert.Equal(CropStyles.FRAME, imager.Viewfinder.CropStyle);
                Assert.False(imager.Viewfinder.FixAspectRatio);

                // The right half of the top row (blue, white), flipped to the bottom, turned a quarter clockwise,
                // negative: 30x40, the top-left pixel from the bottom-left of the crop (blue -> yellow).
                imager.StartAcquisition();
                Size size;
                Assert.Equal(Color.FromArgb(255, 255, 0), ImagerInput.Pixel(imager.GetImage(), 0, 0, out size));
                Assert.Equal(new Size(30, 40), size);

                // The earlier rejected values are not kept: Rotate stays 90 and the following
                // image still uses the settings above.
                Assert.Equal((int)IMGResults.E_IMG_CAPINVALIDVALUE, Fails(() => imager.ImageFormat.Rotate = 45));
                Assert.Equal((int)IMGResults.E_IMG_CAPINVALIDVALUE, Fails(() => imager.DevParams.PowerMode = PowerModes.HALTED));
                // The new file format applies to the next GetImage with no restart of acquisition.
                // "II*" is the little-endian TIFF signature.
                imager.ImageFormat.FileFormat = FileFormats.TIFF;
                Assert.Equal("II*", System.Text.Encoding.ASCII.GetString(imager.GetImage().ToArray(), 0, 3));
            }
        }

        [Fact]
        public void LastImageSettingsSkipUnsupportedGroups()
        {
            using (Imager imager = Open())
            {
                imager.ImageFormat.FlipHorizontal = true;
                imager.ImageFormat.CropRect = new Rectangle(10, 10, 100, 80);
                imager.ImageFormat.Rotate = 180;
                imager.AcqParams.ExposureTime = 300;
                imager.AcqParams.AutoExposureSettings.Brightness = 70;
                // The settings above are the ones recorded for this image.
                imager.StartAcquisition();
                imager.GetImage().Dispose();
                imager.ImageFormat.FlipHorizontal = false;
                imager.ImageFormat.CropRect = new Rectangle(0, 0, 50, 40);
                imager.ImageFormat.Rotate = 0;
                imager.AcqParams.ExposureTime = 500;
                // Turning AutoExposure off only after the capture is why the last-image copy below
                // still reports true.
                imager.AcqParams.AutoExposure = false;
                imager.AcqParams.AutoExposureSettings.Brightness = 20;

                // The settings the image was taken with; the focus group is not supported and is skipped.
                ImageFormat format = imager.GetLastImageFormat();
                Assert.True(format.FlipHorizontal);
                Assert.Equal(new Rectangle(10, 10, 100, 80), format.CropRect);
                Assert.Equal(180, format.Rotate);
                Assert.Equal(FileFormats.BMP, format.FileFormat);
                AcquisitionParams acq = imager.GetLastAcqParams();
                Assert.Equal(300, acq.ExposureTime);
                Assert.True(acq.AutoExposure);
                Assert.Equal(70, acq.AutoExposureSettings.Brightness);

                // The device keeps the settings made since, and the next image follows them.
                Assert.Equal(new Rectangle(0, 0, 50, 40), imager.ImageFormat.CropRect);
                Assert.False(imager.ImageFormat.FlipHorizontal);
                Assert.Equal(500, imager.AcqParams.ExposureTime);
                Assert.Equal(20, imager.AcqParams.AutoExposureSettings.Brightness);
                Size size;
                // The new crop of 50x40 with Rotate 0 gives a 50x40 image.
                ImagerInput.Pixel(imager.GetImage(), 0, 0, out size);
                Assert.Equal(new Size(50, 40), size);
            }
        }

        [Fact]
        public void ReportsCapabilities()
        {
            using (Imager imager = Open())
            {
                CapIDs[] caps = imager.Capabilities.SupportedCaps;
                Assert.Contains(CapIDs.IMGCAP_FILEFORMAT, caps);
                // The indexer still answers for an unsupported capability; it reports IsSupported
                // false, as checked at the end of this test.
                Assert.DoesNotContain(CapIDs.ACQCAP_FOCUSLENGTH, caps);

                CapabilityInfo format = imager.Capabilities[CapIDs.IMGCAP_FILEFORMAT];
                Assert.Equal(typeof(FileFormats), format.ValueType);
                // The order of AllowedValues is part of the expectation.
                Assert.Equal(new[] { FileFormats.TIFF, FileFormats.BMP, FileFormats.DIB }, (FileFormats[])format.AllowedValues);
                Assert.Equal(FileFormats.BMP, format.DefaultValue);
                // These bounds match the rotations accepted elsewhere in these tests: 90 and 180
                // are accepted, 45 is rejected.
                Assert.Equal(new Range(0, 270, 90), imager.Capabilities[CapIDs.IMGCAP_ROTATE].AllowedValueRange);
                Assert.Equal(new[] { false, true }, (bool[])imager.Capabilities[CapIDs.IMGCAP_NEGATIVE].AllowedValues);
                Assert.False(imager.Capabilities[CapIDs.ACQCAP_FOCUSLENGTH].IsSupported);
            }
        }

        [Fact]
        public void ReportsVersions()
        {
            using (Imager imager = Open())
            {
                Assert.Equal("1.2", imager.Version.CAPIVersion);
                Assert.Equal("2.1", imager.Version.MDDVersion);
                Assert.Equal("6.2", imager.Version.JPEGLibVersion);
            }
        }

        [Fact]
        public void RunsTheViewfinderOnAControl()
        {
            using (Imager imager = Open())
            {
                // The viewfinder draws into a WinForms Panel, so creating the control, starting
                // and stopping all happen on the UI thread.
                UiThread.Run(() =>
                {
                    using (Panel panel = new Panel { Width = 120, Height = 90 })
                    {
                        imager.Viewfinder.Start(panel);
                        Assert.True(imager.Viewfinder.IsStarted);
                        imager.Viewfinder.Stop();
                        Assert.False(imager.Viewfinder.IsStarted);
                    }
                });
            }
        }

        [Fact]
        public void ComponentCapturesOnTriggerAndSavesTheImage()
        {
            // With no such imager, enabling fails and the component stays disabled.
            var missing = UiThread.Run(() => new global::Imaging.Imaging { DeviceName = "IMG9:" });
            // The setter runs on the UI thread and throws there. The property is then read back
            // from the test thread.
            UiThread.Run(() => Assert.Throws<OperationFailureException>(() => missing.EnableImager = true));
            Assert.False(missing.EnableImager);

            string file = Path.Combine(dir.Path, "shot.bmp");
            var statuses = new System.Collections.Concurrent.ConcurrentQueue<global::Imaging.IMAGING_STATUSCODES>();
            // Set from the component's event handler and read after the wait.
            long streamLength = 0;
            global::Imaging.Imaging component = UiThread.Run(() =>
            {
                var c = new global::Imaging.Imaging { ImageFileName = file, DeviceIdForTrigger = global::Imaging.TRIGGER_ID.TRIGGER2 };
                c.ConfigureFormatParams.Negative = true;
                c.OnStatus += (s, code) => statuses.Enqueue(code);
                // Records the length of the stream handed to the handler, to compare it with the
                // saved file.
                c.OnStage2TriggerPress += (s, ms) => streamLength = ms.Length;
                c.ConfigureFormatParams.JPEGQuality = 101;   // the imager rejects it: enabling fails
                Assert.Throws<OperationFailureException>(() => c.EnableImager = true);
                Assert.False(c.EnableImager);
                c.ConfigureFormatParams.JPEGQuality = 100;
                // With a valid quality, enabling succeeds and the component keeps its settings.
                c.EnableImager = true;
                return c;
            });
            try
            {
                Assert.NotNull(component.Imager);
                dir.Write("activator.txt", "trigger 1");
                // The stub removes activator.txt once it has processed it. Waiting for that keeps
                // "trigger 1" from being overwritten before it is seen.
                Assert.True(Wait.Until(() => !File.Exists(Path.Combine(dir.Path, "activator.txt"))));
                dir.Write("activator.txt", "trigger 2");
                // The component listens for TRIGGER2 only. The test expects a single capture, with
                // exactly these three statuses in order, and that capture comes from the second
                // write.
                Assert.True(Wait.Until(() => statuses.Count == 3));
                Assert.Equal(new[] { global::Imaging.IMAGING_STATUSCODES.BEFORE_IMAGE_CAPTURE, global::Imaging.IMAGING_STATUSCODES.AFTER_IMAGE_CAPTURE,
                    global::Imaging.IMAGING_STATUSCODES.AFTER_IMAGE_SAVE }, statuses.ToArray());
                Assert.Equal(new FileInfo(file).Length, streamLength);
                Size size;
                using (FileStream fs = File.OpenRead(file))
                    Assert.Equal(Color.FromArgb(0, 255, 255), ImagerInput.Pixel(fs, 0, 0, out size));
            }
            finally
            {
                // Disabling in finally releases the imager even when an assertion fails. It runs
                // on the UI thread, where the component was created.
                UiThread.Run(() => component.EnableImager = false);
            }
        }
    }
}
