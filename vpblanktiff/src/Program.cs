/*
 * Adds one blank white page to a job described by an INI file given as the only argument. It reads
 * the resolution and paper size to choose pixel dimensions, then takes the name of the last listed
 * TIFF. It raises Count and records a new entry named after that TIFF with ".tif" appended. It
 * then draws a white 24-bit BMP and runs convert.exe from the program folder to turn it into an
 * LZW-compressed TIFF. Any missing INI value stops the run with a message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using SWD_GUI;

namespace vpblanktiff
{
    static class Program
    {
        /// <summary>
        /// Seconds passed to the native runner as its wait limit for convert.exe.
        /// </summary>
        private const int c_nConvertTimeoutSec = 60;

        [STAThread]
        static void Main(String[] args)
        {
            FileInfo fi;
            IniFile ifFile;
            int nDPI;
            int nPageW = 0;
            int nPageH = 0;
            string sTmp;
            string sFile = "";
            string sBmpFile = "";
            int nTiffCount = 0;

            try
            {
                if (args.Length < 1)
                {
                    MessageBox.Show("Usage: VpBlankTiff <job_ini_file>");
                    return;
                }

                fi = new FileInfo(args[0]);

                if (!fi.Exists)
                {
                    MessageBox.Show(String.Format("Unable to find file {0}. Unable to continue.", args[0]));
                    return;
                }

                ifFile = new IniFile(args[0]);
                sTmp = ifFile.IniReadValue("Document", "HorizontalResolution");

                // Each read is compared against the literal marker "ErrorNoValueFound" to detect
                // an absent key.
                if (sTmp.Equals("ErrorNoValueFound"))
                {
                    MessageBox.Show(String.Format("Unable to retrieve HorizontalResolution from file {0}. Unable to continue.", args[0]));
                    return;
                }

                // Non-numeric text makes Convert.ToInt32 throw, which the outer catch reports.
                nDPI = Convert.ToInt32(sTmp);
                sTmp = ifFile.IniReadValue("Document", "PaperSizeName");
                
                if (sTmp.Equals("ErrorNoValueFound"))
                {
                    MessageBox.Show(String.Format("Unable to retrieve PaperSizeName from file {0}. Unable to continue.", args[0]));
                    return;
                }

                // Sizes are in pixels. Only exactly 300 DPI gets the large set, and every other
                // resolution gets the smaller one. An unknown paper name falls back to the VPSign
                // VPad size. For example, Letter at 300 gives 2550 x 3300.
                switch (sTmp)
                {
                    case "VPSign VPad": if (nDPI == 300) { nPageW = 2400; nPageH = 3396; } else { nPageW = 800; nPageH = 1132; } break;
                    case "A4":          if (nDPI == 300) { nPageW = 2478; nPageH = 3504; } else { nPageW = 826; nPageH = 1168; } break;
                    case "Letter":      if (nDPI == 300) { nPageW = 2550; nPageH = 3300; } else { nPageW = 850; nPageH = 1100; } break;
                    default:            if (nDPI == 300) { nPageW = 2400; nPageH = 3396; } else { nPageW = 800; nPageH = 1132; } break;
                }

                sTmp = ifFile.IniReadValue("TIFF", "Count");

                if (sTmp.Equals("ErrorNoValueFound"))
                {
                    MessageBox.Show(String.Format("Unable to retrieve TIFF file coount from file {0}. Unable to continue.", args[0]));
                    return;
                }

                nTiffCount = Convert.ToInt32(sTmp);

                if (nTiffCount <= 0)
                {
                    MessageBox.Show(String.Format("Unable to retrieve TIFF file coount from file {0}. Unable to continue.", args[0]));
                    return;
                }

                // File keys are zero-based, so with Count 3 the last entry is File2. If File2 is
                // "page", the new File3 becomes "page.tif", Count becomes 4 and the temporary
                // image is "page.tif.bmp".
                sFile = ifFile.IniReadValue("TIFF", "File" + Convert.ToString(nTiffCount - 1));

                if (sFile.Equals("ErrorNoValueFound"))
                {
                    MessageBox.Show(String.Format("Unable to retrieve TIFF file name from file {0}. Unable to continue.", args[0]));
                    return;
                }

                sFile += ".tif";
                nTiffCount += 1;
                sTmp = Convert.ToString(nTiffCount);
                // The INI is updated before the image exists, which is why a failed conversion has
                // to lower Count again below.
                ifFile.IniWriteValue("TIFF", "Count", sTmp);
                ifFile.IniWriteValue("TIFF", "File" + Convert.ToString(nTiffCount - 1), sFile);
                sBmpFile = sFile + ".bmp";

                CreateBmpFile(sBmpFile, nPageW, nPageH);
                
                // Every path is wrapped in quotes so folders or names containing spaces stay
                // single arguments to convert.exe.
                String sCmd = "\"" + AppDomain.CurrentDomain.BaseDirectory + "convert.exe" + "\" \"";
                sCmd += sBmpFile;
                sCmd += "\" -depth 8 -colorspace RGB -compress LZW \"";
                sCmd += sFile;
                sCmd += "\"";
                // When the conversion fails no page was made, so Count goes back and the job lists
                // only the pages it has.
                if (!Common.VpsRunHiddenAndWait(sCmd, c_nConvertTimeoutSec))
                    ifFile.IniWriteValue("TIFF", "Count", Convert.ToString(nTiffCount - 1));
                // Runs after either outcome of the conversion, but is skipped if an exception was
                // thrown earlier.
                File.Delete(sBmpFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}", ex.Message, ex.StackTrace, ex.InnerException));
            }
        }

        /// <summary>
        /// Paints every pixel white so the page is blank, then saves it as a BMP for convert.exe to
        /// read; both GDI+ objects are disposed by the using blocks.
        /// </summary>
        private static void CreateBmpFile(String sFileName, int width, int height)
        {
            using (Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                using (Graphics gfx = Graphics.FromImage(bmp))
                {
                    Rectangle rect = new Rectangle(0, 0, width, height);
                    gfx.FillRectangle(Brushes.White, rect);
                }

                bmp.Save(sFileName, ImageFormat.Bmp);
            }
        }
    }
}
