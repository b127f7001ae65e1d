/*
 * Program.Main starts the designer window, passing any command-line arguments to its constructor.
 * TiffHandle wraps a FreeImage multi-page bitmap. openTiff reads the file into a memory stream,
 * opens it there and records the page count, with the current page set to 1. Each getPagebitMap
 * call unlocks the previously locked page, locks the requested 1-based page and converts it to a
 * FreeImageBitmap. It records the page's unscaled width and height and remembers the result as the
 * current bitmap, which getCrntBitMap returns.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using SWD_GUI.Properties;
using FreeImageAPI;

namespace SWD_GUI
{
    static partial class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DebugPrintTrace(String.Format("Start Running args num = {0}", args.Length));
            if (args.Length > 0)
            {
                // With arguments, the form receives them all; without them, the parameterless
                // constructor is used.
                Application.Run(new MainDesignerForm(args));
            }
            else
            {
                Application.Run(new MainDesignerForm());
            }
        }
    }
    internal class TiffHandle
    {
        private int CurPageNum;
        private int TotalPageNum;
        private int Width;
        private int Height;
        // Free Image Lib
        private FreeImageAPI.FIMULTIBITMAP fmb;
        private FreeImageAPI.FIMEMORY fiStream = FreeImageAPI.FIMEMORY.Zero;
        private FreeImageAPI.FIBITMAP bitmapSrc;
        private FreeImageBitmap curBmpImg = null;

        //Constructor
        public TiffHandle()
        {
            Width = Height = CurPageNum = TotalPageNum = 0;
            fiStream = FIMEMORY.Zero;
            curBmpImg = null;
        }

        /// <summary>
        /// Opens the file at once; width and height stay 0 until a page is fetched.
        /// </summary>
        public TiffHandle(string ImageFileName)
        {
            openTiff(ImageFileName);
        }

        public int getPageNum()
        {
            return CurPageNum;
        }
        public int getTotalPageNumber()
        {
            return TotalPageNum;
        }
        public int getTiffWidth()
        {
            return Width;
        }
        public int getTiffHeight()
        {
            return Height;
        }

        /// <summary>
        /// On load failure it shows a message and ends the whole process with exit code -3 or -4
        /// instead of returning false.
        /// </summary>
        public bool openTiff(string ImageFileName)
        {
            FileInfo tmpFile = new FileInfo(ImageFileName);
            FREE_IMAGE_FORMAT fif = FreeImage.GetFIFFromFilename(ImageFileName);
            FileStream stream;
            stream = new FileStream(ImageFileName, FileMode.Open, FileAccess.Read);
            if (stream == null)
            {
                MessageBox.Show(String.Format("Unable to load image file {0}. Unable to continue.", ImageFileName));
                Environment.Exit(-3);
            }
            // The image is loaded into FreeImage memory, which is why the file stream can be
            // closed right after.
            fmb = FreeImage.LoadMultiBitmapFromStream(stream, fif, 0, out fiStream);
            stream.Close();
            if (fmb.IsNull)
            {
                MessageBox.Show(String.Format("Unable to store image file {0} to memory. Unable to continue.", ImageFileName));
                Environment.Exit(-4);
            }
            fif = FreeImage.GetFileTypeFromMemory(fiStream, 0);
            CurPageNum = 1;
            TotalPageNum = FreeImage.GetPageCount(fmb);
            return true;
        }

        public FreeImageBitmap getPagebitMap(int pageNum, int ImageSizePercent)
        {
            // Page numbers are 1-based here and 0-based in FreeImage, hence pageNum - 1.
            FreeImage.UnlockPage(fmb, bitmapSrc, false);
            bitmapSrc = FreeImage.LockPage(fmb, pageNum - 1);
            FreeImageBitmap bpm;
            Bitmap b = FreeImage.GetBitmap(bitmapSrc);
            bpm = new FreeImageBitmap(b);
            // Taken before rescaling, so getTiffWidth and getTiffHeight report the page's unscaled
            // size.
            Width = bpm.Width;
            Height = bpm.Height;
            // Example: a 2000x1000 page at 50% becomes 1000x500, with integer division.
            bpm.Rescale(new Size(b.Width * ImageSizePercent / 100, b.Height * ImageSizePercent / 100), FREE_IMAGE_FILTER.FILTER_BICUBIC);
            b.Dispose();
            CurPageNum = pageNum;
            // The cached current bitmap is a separate copy of the scaled page, not the object
            // returned to the caller.
            curBmpImg = new FreeImageBitmap(bpm);
            return bpm;
        }

        public FreeImageBitmap getCrntBitMap()
        {
            return curBmpImg;
        }
        /// <summary>
        /// Unscaled variant: the cached current bitmap is the same object returned to the caller.
        /// </summary>
        public FreeImageBitmap getPagebitMap(int pageNum)
        {
            FreeImage.UnlockPage(fmb, bitmapSrc, false);
            bitmapSrc = FreeImage.LockPage(fmb, pageNum - 1);
            Bitmap b = FreeImage.GetBitmap(bitmapSrc);
            FreeImageBitmap fibmp = new FreeImageBitmap(b);
            b.Dispose();
            CurPageNum = pageNum;
            Width = fibmp.Width;
            Height = fibmp.Height;
            curBmpImg = fibmp;
            return fibmp;
        }
    }
}
