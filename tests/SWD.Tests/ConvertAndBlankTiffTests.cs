/*
 * Runs convertTxtFrmt.exe and vpblanktiff.exe as separate processes through Support.Run, then
 * checks their exit codes and the files they leave behind. Each test works in its own new folder
 * from Support.NewDir, so the tests share no files.
 */
extern alias vpblanktiff;
using System.Drawing;
using System.IO;
using vpblanktiff::SWD_GUI;
using Xunit;

namespace SWD.Tests
{
    public class ConvertAndBlankTiffTests
    {
        [Fact]
        public void PageTextFileIsReformattedInPlace()
        {
            string txt = Path.Combine(Support.NewDir(), "page1.txt");
            // The header line is expected to be dropped, and the comma inside the quoted text must
            // not split that field.
            File.WriteAllLines(txt, new[] { "header", "0,0,0,100.0,200.0,0,0,0,0,0,0,\"Total, net\"" });
            string err;
            Assert.Equal(0, Support.Run("convertTxtFrmt.exe", "\"" + txt + "\"", out err));
            // Coordinates 100.0 and 200.0 come out as 138 and 277, which is each scaled by 100/72
            // (138.9 and 277.8) and then truncated.
            Assert.Equal(new[] { "138, 277, charset: ansi: \"Total, net\"" }, File.ReadAllLines(txt));
        }

        [Fact]
        public void OcrExportIsSplitIntoPageFiles()
        {
            string dir = Support.NewDir();
            string ocr = Path.Combine(dir, "export.txt");
            File.WriteAllLines(ocr, new[] { "==Page=Page 1=", "0,0,0,72,72,0,0,0,0,0,0,\"One\"", "==Page=Page 2=", "0,0,0,144,36,0,0,0,0,0,0,\"Two\"" });
            string err;
            Assert.Equal(0, Support.Run("convertTxtFrmt.exe", "-split \"" + ocr + "\"", out err));
            // The same 100/72 scale applies here: 72 gives 100, 144 gives 200 and 36 gives 50.
            // Each page marker starts a new page file.
            Assert.Equal(new[] { "100, 100, charset: ansi: \"One\"" }, File.ReadAllLines(Path.Combine(dir, "page1.txt")));
            Assert.Equal(new[] { "200, 50, charset: ansi: \"Two\"" }, File.ReadAllLines(Path.Combine(dir, "page2.txt")));
        }

        [Fact]
        public void BlankPageIsAppendedToTheJob()
        {
            string dir = Support.NewDir();
            string ini = Path.Combine(dir, "job.ini");
            File.WriteAllLines(ini, new[] { "[Document]", "HorizontalResolution=100", "PaperSizeName=Letter", "[TIFF]", "count=1", "File0=" + Path.Combine(dir, "p1.tif") });
            string err;
            Assert.Equal(0, Support.Run("vpblanktiff.exe", "\"" + ini + "\"", out err));
            IniFile job = new IniFile(ini);
            Assert.Equal("2", job.IniReadValue("TIFF", "Count"));
            string added = job.IniReadValue("TIFF", "File1");
            // The added page is named after the last listed file, with .tif appended.
            Assert.Equal(Path.Combine(dir, "p1.tif.tif"), added);
            using (Bitmap page = new Bitmap(added))
            {
                // Letter paper is 8.5 by 11 inches, so at HorizontalResolution 100 the blank page
                // is 850 by 1100 pixels, and its centre pixel must be white.
                Assert.Equal(new Size(850, 1100), page.Size);
                Assert.Equal(Color.White.ToArgb(), page.GetPixel(425, 550).ToArgb());
            }
            Assert.False(File.Exists(added + ".bmp"));

            // The next page's name is taken by a folder: convert fails, and the job keeps its two pages.
            Directory.CreateDirectory(added + ".tif");
            Assert.Equal(0, Support.Run("vpblanktiff.exe", "\"" + ini + "\"", out err));
            Assert.Equal("2", job.IniReadValue("TIFF", "Count"));
        }
    }
}
