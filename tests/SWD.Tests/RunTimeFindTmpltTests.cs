/*
 * Runs the RunTimeFindTmplt tool on RunTimeJob folders. It checks how index entries pick a
 * template, which the tool records as [RunTime] TemplatePath in the job ini, and how image fields
 * are stamped into page TIFFs. It also calls the tool's TextFileHandle directly to test word
 * lookup in the page text files. Two extern aliases keep the assemblies' SWD_GUI namespaces apart,
 * taking IniFile from vpblanktiff and TextFileHandle from RunTimeFindTmplt.
 */
extern alias RunTimeFindTmplt;
extern alias vpblanktiff;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using vpblanktiff::SWD_GUI;
using Xunit;
using TextFileHandle = RunTimeFindTmplt::SWD_GUI.TextFileHandle;

namespace SWD.Tests
{
    /// <summary>RunTimeFindTmplt: finding the job's template, stamping image fields, and the word search it rests on.</summary>
    public class RunTimeFindTmpltTests
    {
        /// <summary>
        /// Splitting INV_ID_777_A.tif on "_" puts 777 right after ID, so this id holds for the job.
        /// </summary>
        const string IdByIdKey = "<Id IdType=\"FileName\"><Delim>_</Delim><WordData Type=\"KeyValPair\"><Key>ID</Key><ValueWordLen>3</ValueWordLen><KeyWord>777</KeyWord></WordData></Id>";
        /// <summary>
        /// "Invoice No." starts at (100, 50), so the box spans x 350-500 and y 40-60 and holds 4711
        /// at (400, 50).
        /// </summary>
        const string IdByInvoiceNumber = "<Id IdType=\"InDocWord\"><Page PgNum=\"1\"><WordData Type=\"OfstTrig\"><KeyWord>4711</KeyWord><TrigWord>Invoice No.</TrigWord>"
            + "<Xmin>250</Xmin><Ymin>-10</Ymin><Xmax>400</Xmax><Ymax>10</Ymax></WordData></Page></Id>";

        /// <summary>
        /// The IniFile marker ErrorNoValueFound here means the tool recorded no template.
        /// </summary>
        static string TemplatePath(RunTimeJob job)
        {
            return new IniFile(job.Ini).IniReadValue("RunTime", "TemplatePath");
        }

        /// <summary>
        /// A pixel counts as black below brightness 0.1; the job's pages start white throughout.
        /// </summary>
        static bool IsBlack(string tif, int x, int y)
        {
            using (Bitmap page = new Bitmap(tif))
                return page.GetPixel(x, y).GetBrightness() < 0.1;
        }

        [Fact]
        public void FileNameAndInDocWordRulesPickTheTemplate()
        {
            RunTimeJob job = new RunTimeJob();
            job.Template("InvTmpltData.xml", "<Page PgNum=\"1\" />");
            // The ORD entry fails on the INV name and the disabled entry is not chosen. Both ids
            // of the last entry hold.
            job.Index(RunTimeJob.Entry("OrderTmpltData.xml", "<Id IdType=\"FileName\"><Delim>None</Delim><WordData Type=\"WordOfstPair\"><BeginOfst>0</BeginOfst><WordLen>3</WordLen><KeyWord>ORD</KeyWord></WordData></Id>"),
                "<FileTypeIndex Enabled=\"False\" XMLFileName=\"AnyTmpltData.xml\"><Ids /></FileTypeIndex>",
                RunTimeJob.Entry("InvTmpltData.xml", IdByIdKey, IdByInvoiceNumber));
            string err;
            Assert.Equal(0, job.FindTemplate(false, out err));
            Assert.Equal("InvTmpltData.xml", TemplatePath(job));
        }

        /// <summary>
        /// Traced on the 16-character name. Characters 4-5 are "ID", and offset 15 plus length 3
        /// overruns the name. The value 777, compared over two characters, is 77. A.tif has no
        /// token after it, and NR does not occur. Without a delimiter, the three characters after
        /// "ID_" are 777.
        /// </summary>
        [Theory]
        [InlineData("<WordData Type=\"WordOfstPair\"><BeginOfst>4</BeginOfst><WordLen>2</WordLen><KeyWord>ID</KeyWord></WordData>", "_", true)]
        [InlineData("<WordData Type=\"WordOfstPair\"><BeginOfst>15</BeginOfst><WordLen>3</WordLen><KeyWord>tif</KeyWord></WordData>", "_", false)]
        [InlineData("<WordData Type=\"KeyValPair\"><Key>ID</Key><ValueWordLen>2</ValueWordLen><KeyWord>77</KeyWord></WordData>", "_", true)]
        [InlineData("<WordData Type=\"KeyValPair\"><Key>A.tif</Key><ValueWordLen>1</ValueWordLen><KeyWord>X</KeyWord></WordData>", "_", false)]
        [InlineData("<WordData Type=\"KeyValPair\"><Key>NR</Key><ValueWordLen>3</ValueWordLen><KeyWord>777</KeyWord></WordData>", "_", false)]
        [InlineData("<WordData Type=\"KeyValPair\"><Key>ID_</Key><ValueWordLen>3</ValueWordLen><KeyWord>777</KeyWord></WordData>", "None", true)]
        public void FileNameRulesMatchTheMultiPageTiffName(string wordData, string delim, bool matches)
        {
            // The name is INV_ID_777_A.tif: word/offset slices must fit and match; a key's value is the next
            // token (with a delimiter) or the characters right after it (without), compared over its length.
            RunTimeJob job = new RunTimeJob();
            job.Template("InvTmpltData.xml", "<Page PgNum=\"1\" />");
            job.Index(RunTimeJob.Entry("InvTmpltData.xml", "<Id IdType=\"FileName\"><Delim>" + delim + "</Delim>" + wordData + "</Id>"));
            string err;
            Assert.Equal(0, job.FindTemplate(false, out err));
            Assert.Equal(matches ? "InvTmpltData.xml" : "ErrorNoValueFound", TemplatePath(job));
        }

        /// <summary>
        /// The page-1 box 390-410 by 40-60 holds 4711. The "Invoice No." box holds 4711, not 4712.
        /// Receipt is not on page 1, which leaves an entry whose only rule is skipped.
        /// </summary>
        [Theory]
        [InlineData("<WordData Type=\"OfstDoc\"><KeyWord>4711</KeyWord><Xmin>390</Xmin><Ymin>40</Ymin><Xmax>410</Xmax><Ymax>60</Ymax></WordData>", true)]
        [InlineData("<WordData Type=\"OfstTrig\"><KeyWord>4712</KeyWord><TrigWord>Invoice No.</TrigWord><Xmin>250</Xmin><Ymin>-10</Ymin><Xmax>400</Xmax><Ymax>10</Ymax></WordData>", false)]
        [InlineData("<WordData Type=\"OfstTrig\"><KeyWord>4712</KeyWord><TrigWord>Receipt</TrigWord><Xmin>250</Xmin><Ymin>-10</Ymin><Xmax>400</Xmax><Ymax>10</Ymax></WordData>", true)]
        public void InDocWordRulesCompareTheWordsInTheirBox(string wordData, bool matches)
        {
            // A box is on the page or offset from its trigger; a trigger that is not on the page skips the rule.
            RunTimeJob job = new RunTimeJob();
            job.Template("InvTmpltData.xml", "<Page PgNum=\"1\" />");
            job.Index(RunTimeJob.Entry("InvTmpltData.xml", "<Id IdType=\"InDocWord\"><Page PgNum=\"1\">" + wordData + "</Page></Id>"));
            string err;
            Assert.Equal(0, job.FindTemplate(false, out err));
            Assert.Equal(matches ? "InvTmpltData.xml" : "ErrorNoValueFound", TemplatePath(job));
        }

        [Fact]
        public void MissingIndexIsReportedAndFails()
        {
            RunTimeJob job = new RunTimeJob();
            string err;
            // Without IndexTemplats.xml, the tool exits 1 with the templates folder in its error
            // text and records no template.
            Assert.Equal(1, job.FindTemplate(true, out err));
            Assert.Contains("IndexTemplats.xml Not Found In Dir " + job.Templates, err);
            Assert.Equal("ErrorNoValueFound", TemplatePath(job));
        }

        [Fact]
        public void OfstDocImageFieldIsStampedOnItsPage()
        {
            RunTimeJob job = new RunTimeJob();
            job.Template("InvTmpltData.xml", "<Page PgNum=\"1\"><ImgField Type=\"OfstDoc\"><imgSource>Scanner</imgSource><imgTitle>Stamp</imgTitle>"
                + "<Xmin>500</Xmin><Ymin>850</Ymin><Xmax>700</Xmax><Ymax>950</Ymax></ImgField></Page>");
            job.Index(RunTimeJob.Entry("InvTmpltData.xml", IdByIdKey));
            string err;
            Assert.Equal(0, job.FindTemplate(false, out err));
            string page1 = Path.Combine(Path.GetDirectoryName(job.Ini), "page1.tif");
            // Black at (500, 850) and (699, 949) but white at x 499 and at y 950 show the stamp
            // starts at the minimums and stops before Ymax. Page 2 is untouched.
            Assert.True(IsBlack(page1, 500, 850) && IsBlack(page1, 699, 949));
            Assert.False(IsBlack(page1, 499, 900) || IsBlack(page1, 600, 950) || IsBlack(Path.Combine(Path.GetDirectoryName(job.Ini), "page2.tif"), 600, 900));
            // Whatever [RunTime] ImgPath holds after the run names no existing file.
            Assert.False(File.Exists(new IniFile(job.Ini).IniReadValue("RunTime", "ImgPath")));
        }

        [Fact]
        public void AddPageStampsTheTriggeredImageOnANewPage()
        {
            RunTimeJob job = new RunTimeJob();
            // Signature at (100, 900) plus the offsets 400-600 and -50 to 50 gives the same box as
            // the OfstDoc test: x 500-700, y 850-950.
            job.Template("InvTmpltData.xml", "<AddPage>True</AddPage><Page PgNum=\"1\"><ImgField Type=\"OfstTrig\"><imgSource>Scanner</imgSource><imgTitle>Stamp</imgTitle>"
                + "<TrigWord>Signature</TrigWord><Xmin>400</Xmin><Ymin>-50</Ymin><Xmax>600</Xmax><Ymax>50</Ymax></ImgField></Page>");
            job.Index(RunTimeJob.Entry("InvTmpltData.xml", IdByIdKey));
            string err;
            Assert.Equal(0, job.FindTemplate(false, out err));
            IniFile ini = new IniFile(job.Ini);
            // With AddPage, the stamp goes on a third page listed as [TIFF] FILE2, Count rises
            // from 2 to 3, and page 1 stays white.
            Assert.Equal("3", ini.IniReadValue("TIFF", "Count"));
            string added = ini.IniReadValue("TIFF", "FILE2");
            Assert.True(IsBlack(added, 500, 850) && IsBlack(added, 699, 949));
            Assert.False(IsBlack(added, 499, 900) || IsBlack(ini.IniReadValue("TIFF", "FILE0"), 600, 900));
        }

        [Fact]
        public void WordSearchFindsAWordOrPhraseOnlyOnItsPage()
        {
            // The handle is given the job ini path and answers from the page text files listed
            // there.
            TextFileHandle text = new TextFileHandle(new RunTimeJob().Ini, false);
            int x = -1, y = -1;
            Assert.True(text.searchTextCoards(1, "Total", ref x, ref y));
            Assert.Equal(new[] { 100, 1000 }, new[] { x, y });
            // A phrase yields the coordinates of its first word, Invoice at (100, 50).
            Assert.True(text.searchTextCoards(1, "Invoice No.", ref x, ref y));
            Assert.Equal(new[] { 100, 50 }, new[] { x, y });
            // These miss because Total is not on page 2, a word prefix does not match, and page 3
            // does not exist.
            Assert.False(text.searchTextCoards(2, "Total", ref x, ref y));
            Assert.False(text.searchTextCoards(1, "Invoic", ref x, ref y));
            Assert.False(text.searchTextCoards(3, "Total", ref x, ref y));
        }

        [Fact]
        public void DocumentWideSearchListsEveryPlaceOfTheWord()
        {
            TextFileHandle text = new TextFileHandle(new RunTimeJob().Ini, false);
            List<int> pages = new List<int>(), xs = new List<int>(), ys = new List<int>();
            // Each occurrence adds one entry to all three lists: here page 1 at (100, 1050), then
            // page 2 at (100, 800).
            text.cashTrigCoords("Initial", ref pages, ref xs, ref ys);
            Assert.Equal(new[] { 1, 2 }, pages);
            Assert.Equal(new[] { 100, 100 }, xs);
            Assert.Equal(new[] { 1050, 800 }, ys);
        }
    }
}
