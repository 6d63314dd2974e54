/*
 * Holds the capture format settings that the Imaging component copies into the imager when it is
 * enabled; it does no validation and talks to no device itself. Defaults are BMP output, JPEG
 * quality 100, JPEG size 0, and no flipping, rotation or negative.
 */
using Symbol.Imaging;

namespace Imaging
{
    public class ImageFormats
    {
        private Symbol.Imaging.FileFormats privateFileFormat = Symbol.Imaging.FileFormats.BMP;
        private int privateJPEGQuality = 100;
        private int privateJPEGSize = 0;
        private bool privateFlipHorizontal = false;
        private bool privateFlipVertical = false;
        private int privateRotate = 0;
        private bool privateNegetive = false;
        /// <summary>
        /// These values are read only by SetParameters during Enable, so changing one on an already
        /// enabled component takes effect at the next enable.
        /// </summary>
        public Symbol.Imaging.FileFormats FileFormat
        {
            get { return privateFileFormat; }
            set { privateFileFormat = value; }
        }
        public int JPEGQuality
        {
            get { return privateJPEGQuality; }
            set { privateJPEGQuality = value; }
        }
        public int JPEGSize
        {
            get { return privateJPEGSize; }
            set { privateJPEGSize = value; }
        }
        public bool FlipHorizontal
        {
            get { return privateFlipHorizontal; }
            set { privateFlipHorizontal = value; }

        }
        public bool FlipVertical
        {
            get { return privateFlipVertical; }
            set { privateFlipVertical = value; }
        }
        public int Rotate
        {
            get { return privateRotate; }
            set { privateRotate = value; }
        }
        public bool Negative
        {
            get { return privateNegetive; }
            set { privateNegetive = value; }
        }
    }
}
