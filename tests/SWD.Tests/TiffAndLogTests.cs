/*
 * Checks that a multipage TIFF read through TiffHandle keeps each page's own size, with zoom
 * applied only to the returned bitmap, and that LogDebugData keeps a bounded log filtered by
 * level. The TIFF test builds its input with ImageMagick's convert in a fresh temp folder. The log
 * tests fill a log, export it whole or by level, and compare the entries after Tails strips their
 * time stamps.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using FreeImageAPI;
using SWD_GUI;
using Xunit;

namespace SWD.Tests
{
    public class TiffAndLogTests
    {
        [Fact]
        public void TiffPagesKeepTheirOwnSizesAndZoom()
        {
            string tif = Path.Combine(Support.NewDir(), "job.tif");
            // convert writes a 200x100 white page and then a 120x300 black page into one file; the
            // wait makes sure the file is complete before TiffHandle opens it.
            using (Process p = Process.Start("convert", "-size 200x100 xc:white -size 120x300 xc:black \"" + tif + "\""))
                p.WaitForExit();
            TiffHandle tiff = new TiffHandle(tif);
            Assert.Equal(2, tiff.getTotalPageNumber());
            Assert.Equal(1, tiff.getPageNum());

            // Zoom 50 halves page 1 to 100x50, while getTiffWidth and getTiffHeight still report
            // the unscaled 200x100.
            FreeImageBitmap page = tiff.getPagebitMap(1, 50);
            Assert.Equal(100, page.Width);
            Assert.Equal(50, page.Height);
            Assert.Equal(200, tiff.getTiffWidth());
            Assert.Equal(100, tiff.getTiffHeight());

            page = tiff.getPagebitMap(2);
            Assert.Same(page, tiff.getCrntBitMap());
            Assert.Equal(2, tiff.getPageNum());
            Assert.Equal(120, tiff.getTiffWidth());
            Assert.Equal(300, tiff.getTiffHeight());
            // (60,150) is the centre of the 120x300 page, so black there shows the second page's
            // own content was read.
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), page.ToBitmap().GetPixel(60, 150).ToArgb());
        }

        [Fact]
        public void FullLogDropsTheOldestEntryFromItsLevelAndTheWholeLog()
        {
            // Capacity 3 traced: a, b, c fill the log; d evicts a and e evicts b, leaving c, d, e,
            // so the WARN list ends empty.
            LogDebugData log = new LogDebugData(3);
            log.addToLog(LogLevel.INFO, "a");
            log.addToLog(LogLevel.WARN, "b");
            log.addToLog(LogLevel.INFO, "c");
            log.addToLog(LogLevel.INFO, "d");
            log.addToLog(LogLevel.ERROR, "e");

            List<string> info = new List<string>();
            List<string> warn = new List<string>();
            List<string> error = new List<string>();
            List<string> all = new List<string>();
            log.ExportLogToListByLevel(LogLevel.INFO, ref info);
            log.ExportLogToListByLevel(LogLevel.WARN, ref warn);
            log.ExportLogToListByLevel(LogLevel.ERROR, ref error);
            log.ExportAllLogToList(ref all);
            Assert.Equal(new[] { "INFO : c", "INFO : d" }, Tails(info));
            Assert.Empty(warn);
            Assert.Equal(new[] { "ERROR : e" }, Tails(error));
            Assert.Equal(new[] { "INFO : c", "INFO : d", "ERROR : e" }, Tails(all));
        }

        [Fact]
        public void LevelsBelowTheLogLevelAreNotLogged()
        {
            LogDebugData log = new LogDebugData(10);
            // INFO ranks below WARN and is dropped, while ERROR is kept.
            log.setLogLevel(LogLevel.WARN);
            log.addToLog(LogLevel.INFO, "a");
            log.addToLog(LogLevel.ERROR, "b");
            List<string> all = new List<string>();
            log.ExportAllLogToList(ref all);
            Assert.Equal(new[] { "ERROR : b" }, Tails(all));
        }

        /// <summary>Each entry without its time stamp: "LEVEL : text".</summary>
        static string[] Tails(List<string> entries)
        {
            return entries.ConvertAll(e =>
            {
                // The level is the last space-separated word before the first " : ", so the tail
                // starts there and the stamp before it is cut off.
                string stampAndLevel = e.Substring(0, e.IndexOf(" : "));
                return e.Substring(stampAndLevel.LastIndexOf(' ') + 1);
            }).ToArray();
        }
    }
}
