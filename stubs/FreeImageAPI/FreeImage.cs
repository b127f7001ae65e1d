// Stand-in for the FreeImage .NET wrapper (FreeImageAPI), which no package registry serves. It holds only the
// members SWD_GUI's TiffHandle calls and decodes multi-page TIFFs (and the other formats System.Drawing reads)
// through System.Drawing: Image.GetFrameCount / SelectActiveFrame with FrameDimension.Page.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace FreeImageAPI
{
    public enum FREE_IMAGE_FORMAT
    {
        FIF_UNKNOWN = -1,
        FIF_BMP = 0,
        FIF_JPEG = 2,
        FIF_PNG = 13,
        FIF_TIFF = 18,
        FIF_GIF = 25
    }

    public enum FREE_IMAGE_FILTER
    {
        FILTER_BICUBIC = 1
    }

    /// <summary>The memory a multi-page image was read into.</summary>
    public struct FIMEMORY
    {
        internal MemoryStream data;
        public static readonly FIMEMORY Zero;
    }

    /// <summary>A multi-page image: every page is a frame of one System.Drawing image.</summary>
    public struct FIMULTIBITMAP
    {
        internal Image image;
        public bool IsNull { get { return image == null; } }
    }

    /// <summary>One locked page.</summary>
    public struct FIBITMAP
    {
        internal Bitmap bitmap;
    }

    public static class FreeImage
    {
        public static FREE_IMAGE_FORMAT GetFIFFromFilename(string filename)
        {
            switch (Path.GetExtension(filename).ToLowerInvariant())
            {
                case ".tif": case ".tiff": return FREE_IMAGE_FORMAT.FIF_TIFF;
                case ".bmp": return FREE_IMAGE_FORMAT.FIF_BMP;
                case ".jpg": case ".jpeg": return FREE_IMAGE_FORMAT.FIF_JPEG;
                case ".png": return FREE_IMAGE_FORMAT.FIF_PNG;
                case ".gif": return FREE_IMAGE_FORMAT.FIF_GIF;
                default: return FREE_IMAGE_FORMAT.FIF_UNKNOWN;
            }
        }

        /// <summary>Reads the whole stream into memory (returned in memory) and opens it as one multi-page image;
        /// a null handle when System.Drawing cannot decode it.</summary>
        public static FIMULTIBITMAP LoadMultiBitmapFromStream(Stream stream, FREE_IMAGE_FORMAT format, int flags, out FIMEMORY memory)
        {
            memory = new FIMEMORY();
            memory.data = new MemoryStream();
            stream.CopyTo(memory.data);
            memory.data.Position = 0;
            FIMULTIBITMAP multi = new FIMULTIBITMAP();
            try
            {
                multi.image = Image.FromStream(memory.data);
            }
            catch (ArgumentException)
            {
            }
            return multi;
        }

        public static FREE_IMAGE_FORMAT GetFileTypeFromMemory(FIMEMORY memory, int size)
        {
            byte[] head = new byte[8];
            long at = memory.data.Position;
            memory.data.Position = 0;
            int n = memory.data.Read(head, 0, head.Length);
            memory.data.Position = at;
            if (n >= 4 && ((head[0] == 'I' && head[1] == 'I' && head[2] == 42 && head[3] == 0) || (head[0] == 'M' && head[1] == 'M' && head[2] == 0 && head[3] == 42)))
                return FREE_IMAGE_FORMAT.FIF_TIFF;
            if (n >= 4 && head[0] == 0x89 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
                return FREE_IMAGE_FORMAT.FIF_PNG;
            if (n >= 3 && head[0] == 'G' && head[1] == 'I' && head[2] == 'F')
                return FREE_IMAGE_FORMAT.FIF_GIF;
            if (n >= 2 && head[0] == 0xFF && head[1] == 0xD8)
                return FREE_IMAGE_FORMAT.FIF_JPEG;
            if (n >= 2 && head[0] == 'B' && head[1] == 'M')
                return FREE_IMAGE_FORMAT.FIF_BMP;
            return FREE_IMAGE_FORMAT.FIF_UNKNOWN;
        }

        public static int GetPageCount(FIMULTIBITMAP bitmap)
        {
            return bitmap.image.GetFrameCount(FrameDimension.Page);
        }

        /// <summary>Copies page (0-based) out of the multi-page image.</summary>
        public static FIBITMAP LockPage(FIMULTIBITMAP bitmap, int page)
        {
            bitmap.image.SelectActiveFrame(FrameDimension.Page, page);
            FIBITMAP dib = new FIBITMAP();
            dib.bitmap = new Bitmap(bitmap.image);
            return dib;
        }

        /// <summary>Releases a locked page; a null page (nothing locked yet) is ignored.</summary>
        public static void UnlockPage(FIMULTIBITMAP bitmap, FIBITMAP page, bool changed)
        {
            if (page.bitmap != null)
                page.bitmap.Dispose();
        }

        /// <summary>A new Bitmap of the page, owned by the caller.</summary>
        public static Bitmap GetBitmap(FIBITMAP dib)
        {
            return new Bitmap(dib.bitmap);
        }
    }

    /// <summary>A page image that can be rescaled; every constructor copies its source.</summary>
    public class FreeImageBitmap
    {
        private Bitmap bitmap;

        public FreeImageBitmap(Bitmap bitmap)
        {
            this.bitmap = new Bitmap(bitmap);
        }

        public FreeImageBitmap(FreeImageBitmap original)
        {
            bitmap = new Bitmap(original.bitmap);
        }

        public int Width { get { return bitmap.Width; } }

        public int Height { get { return bitmap.Height; } }

        public bool Rescale(Size newSize, FREE_IMAGE_FILTER filter)
        {
            Bitmap scaled = new Bitmap(newSize.Width, newSize.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(scaled))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(bitmap, new Rectangle(0, 0, newSize.Width, newSize.Height));
            }
            bitmap.Dispose();
            bitmap = scaled;
            return true;
        }

        /// <summary>A new Bitmap of the image, owned by the caller.</summary>
        public Bitmap ToBitmap()
        {
            return new Bitmap(bitmap);
        }
    }
}
