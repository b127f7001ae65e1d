/*
 * Runs the RunTimeDataManage tool on jobs laid out by RunTimeJob and checks what the tool leaves
 * behind. It covers the rectangles recorded by the signing-wizard call, the renamed multi-page
 * TIFF, the data-field XML under the outbox's PostProc folder, and the [ResTIFF] and [ScParam]
 * values in RunTimeAux/RunTime.INI. Each test writes a template, and either an index or a
 * [RunTime] TemplatePath in the job ini. It then calls ApplyTemplate and reads the files back
 * through IniFile and XmlDocument.
 */
extern alias vpblanktiff;
using System.IO;
using System.Xml;
using vpblanktiff::SWD_GUI;
using Xunit;

namespace SWD.Tests
{
    /// <summary>RunTimeDataManage: applying the job's template and the name rules it rests on.</summary>
    public class RunTimeDataManageTests
    {
        /// <summary>
        /// Name and data-field sections with "None" delimiters and no pieces, so no new name is
        /// built and no field is read.
        /// </summary>
        const string NoName = "<OutPutName><OutputDelim>None</OutputDelim><InputDelim>None</InputDelim></OutPutName>"
            + "<InPutNameDataField><InputDelim>None</InputDelim></InPutNameDataField>";
        /// <summary>
        /// One sign line on page 1 with no SigType, boxed at x 500-800 and y 700-750. It reaches
        /// the wizard as "1 Sign 700 0 750 300".
        /// </summary>
        const string UntypedLine = "<Page PgNum=\"1\"><SIG_WIZ_DATA LineOfst=\"5\"><SignLine Type=\"OfstDoc\"><Xmin>500</Xmin><Ymin>700</Ymin><Xmax>800</Xmax><Ymax>750</Ymax></SignLine></SIG_WIZ_DATA></Page>";

        /// <summary>
        /// Reads the file the wizard call left beside the TIFF. It holds a header naming the
        /// command and its two arguments, then one line per page, type and rectangle.
        /// </summary>
        static string[] WizardReport(RunTimeJob job)
        {
            return File.ReadAllLines(job.Tiff + ".sigwiz.txt");
        }

        [Fact]
        public void TemplateIsAppliedToTheJob()
        {
            RunTimeJob job = new RunTimeJob();
            // With the template named in [RunTime] TemplatePath, the tool loads it directly; this
            // test writes no index at all.
            new IniFile(job.Ini).IniWriteValue("RunTime", "TemplatePath", "InvTmpltData.xml");
            // The template holds both scripts and a document-wide Initials trigger. Its output
            // name joins a prefix, the ID value, the invoice number and a suffix with "_", and it
            // has a CustomerId field taken from the file name. Page 1 holds an untyped and a
            // Mandatory sign line plus a Total field; page 2 has none.
            job.Template("InvTmpltData.xml", "<FirstScript>stamp.sh</FirstScript><SecondScript>archive.sh</SecondScript>"
                + "<GlopalTrigsData><GlplTrig Type=\"SigLine\" LineOfst=\"5\"><SigType>Initials</SigType><TrigWord>Initial</TrigWord>"
                + "<XminOfst>100</XminOfst><YminOfst>-20</YminOfst><XmaxOfst>250</XmaxOfst><YmaxOfst>20</YmaxOfst></GlplTrig></GlopalTrigsData>"
                + "<OutPutName><OutputDelim>_</OutputDelim><InputDelim>_</InputDelim><PrefixStr>INV</PrefixStr>"
                + "<InPutFileName Type=\"KeyValPair\"><Key>ID</Key><ValueWordLen>3</ValueWordLen></InPutFileName>"
                + "<InDocWord Type=\"OfstTrig\" IsNumeric=\"True\"><TrigWord>Invoice No.</TrigWord><PgNum>1</PgNum><Xmin>250</Xmin><Ymin>-10</Ymin><Xmax>400</Xmax><Ymax>10</Ymax></InDocWord>"
                + "<SuffixStr>signed</SuffixStr></OutPutName>"
                + "<InPutNameDataField><InputDelim>_</InputDelim><WordData Type=\"KeyValPair\"><Key>ID</Key><ValueWordLen>3</ValueWordLen><DataFieldName>CustomerId</DataFieldName></WordData></InPutNameDataField>"
                + "<Page PgNum=\"1\"><SIG_WIZ_DATA LineOfst=\"5\"><SignLine Type=\"OfstDoc\"><Xmin>500</Xmin><Ymin>700</Ymin><Xmax>800</Xmax><Ymax>750</Ymax></SignLine>"
                + "<SignLine Type=\"OfstTrig\"><SigType>Mandatory</SigType><TrigWord>Signature</TrigWord><XminOfst>150</XminOfst><YminOfst>-30</YminOfst><XmaxOfst>450</XmaxOfst><YmaxOfst>10</YmaxOfst></SignLine></SIG_WIZ_DATA>"
                + "<DataField Type=\"OfstTrig\" IsNumeric=\"False\"><Data_Field_Name>Total</Data_Field_Name><TrigWord>Total</TrigWord><Xmin>150</Xmin><Ymin>-5</Ymin><Xmax>300</Xmax><Ymax>5</Ymax></DataField></Page>"
                + "<Page PgNum=\"2\"><SIG_WIZ_DATA LineOfst=\"0\" /></Page>");
            string err;
            // Signature sits at (100, 900), so the offsets 150, -30, 450, 10 give x 250-550 and y
            // 870-910, sent as 870 250 910 550. Initial sits at (100, 1050), so the offsets 100,
            // -20, 250, 20 give x 200-350 and y 1030-1070, sent as 1030 450 1070 600.
            Assert.Equal(0, job.ApplyTemplate(true, out err));

            // Rectangles reach the wizard as (y1, 800 - x2, y2, 800 - x1); the document-wide Initials line
            // lands wherever "Initial" is.
            Assert.Equal(new[] { "# vpsGetSignWizToFileV " + job.Tiff + " " + job.Tiff, "1 Initials 1030 450 1070 600", "2 Initials 780 450 820 600",
                "1 Sign 700 0 750 300", "1 Mandatory 870 250 910 550" }, WizardReport(job));

            // The prefix is INV. Splitting the name on "_" gives 777 after ID. "Invoice No." at
            // (100, 50) plus the box 250-400 by -10 to 10 covers 4711 at (400, 50). The suffix is
            // signed. The TIFF is renamed in its own folder, so the old path no longer exists.
            string renamed = Path.Combine(Path.GetDirectoryName(job.Tiff), "INV_777_4711_signed.tif");
            Assert.True(File.Exists(renamed) && !File.Exists(job.Tiff));
            // The data-field XML takes the new base name and goes under the outbox's PostProc
            // folder.
            string xml = Path.Combine(job.Outbox, "PostProc", "INV_777_4711_signed.xml");
            XmlDocument fields = new XmlDocument();
            fields.Load(xml);
            // Total's trigger at (100, 1000) with box 150-300 by -5 to 5 spans x 250-400 and y
            // 995-1005, which holds $1,250.00 at (300, 1000).
            Assert.Equal("$1,250.00", fields.SelectSingleNode("/RunTimeDataFields/DataField[Name='Total']/Value").InnerText);
            Assert.Equal("777", fields.SelectSingleNode("/RunTimeDataFields/DataField[Name='CustomerId']/Value").InnerText);

            // FirstScript and SecondScript become InScript and OutScript, and TifFile holds the
            // renamed TIFF's full path.
            IniFile runTime = new IniFile(job.RunTimeIni);
            Assert.Equal(new[] { "stamp.sh", "archive.sh", renamed }, new[] { runTime.IniReadValue("ResTIFF", "InScript"),
                runTime.IniReadValue("ResTIFF", "OutScript"), runTime.IniReadValue("ResTIFF", "TifFile") });
            // UserName, MachineName, Pages and DocName echo the job ini's [Document] values.
            // JobName here equals the job ini's base name, and DataFieldPath is the XML path
            // above.
            Assert.Equal(new[] { "alice", "pc1", "2", "INV_ID_777_A.tif", "job", xml }, new[] { runTime.IniReadValue("ScParam", "UserName"),
                runTime.IniReadValue("ScParam", "MachineName"), runTime.IniReadValue("ScParam", "Pages"), runTime.IniReadValue("ScParam", "DocName"),
                runTime.IniReadValue("ScParam", "JobName"), runTime.IniReadValue("ScParam", "DataFieldPath") });
        }

        [Fact]
        public void TemplateFromTheIndexWithUntypedLinesOnlyTakesThePlainWizardCall()
        {
            // No [RunTime] TemplatePath: the index is searched; the first entry fails, its ID value "777" being
            // shorter than ValueWordLen. Untyped lines alone take vpsGetSignWizToFile;
            // no name is built, so the TIFF keeps its name and no data-field XML is written.
            RunTimeJob job = new RunTimeJob();
            job.Template("InvTmpltData.xml", NoName + UntypedLine);
            // The first entry needs a five-character value after ID. The second takes characters
            // 0-2 of the name, "INV", which equals its KeyWord.
            job.Index(RunTimeJob.Entry("OrdTmpltData.xml", "<Id IdType=\"FileName\"><Delim>_</Delim><WordData Type=\"KeyValPair\"><Key>ID</Key><ValueWordLen>5</ValueWordLen><KeyWord>77777</KeyWord></WordData></Id>"),
                RunTimeJob.Entry("InvTmpltData.xml", "<Id IdType=\"FileName\"><Delim>None</Delim><WordData Type=\"WordOfstPair\"><BeginOfst>0</BeginOfst><WordLen>3</WordLen><KeyWord>INV</KeyWord></WordData></Id>"));
            string err;
            Assert.Equal(0, job.ApplyTemplate(false, out err));
            Assert.Equal(new[] { "# vpsGetSignWizToFile " + job.Tiff + " " + job.Tiff, "1 Sign 700 0 750 300" }, WizardReport(job));
            Assert.True(File.Exists(job.Tiff));
            IniFile runTime = new IniFile(job.RunTimeIni);
            Assert.Equal("NoSpecialNameOut", runTime.IniReadValue("ResTIFF", "TifFile"));
            Assert.Equal("None", runTime.IniReadValue("ScParam", "DataFieldPath"));
        }

        [Fact]
        public void NoMatchingTemplateLeavesTheDocumentAsItIs()
        {
            RunTimeJob job = new RunTimeJob();
            job.Template("InvTmpltData.xml", NoName + UntypedLine);
            // The only entry wants "ORD" at the start of a name that begins "INV", so no template
            // is chosen.
            job.Index(RunTimeJob.Entry("InvTmpltData.xml", "<Id IdType=\"FileName\"><Delim>None</Delim><WordData Type=\"WordOfstPair\"><BeginOfst>0</BeginOfst><WordLen>3</WordLen><KeyWord>ORD</KeyWord></WordData></Id>"));
            string err;
            Assert.Equal(0, job.ApplyTemplate(false, out err));
            // With no template, not even the plain wizard call is made, yet the tool exits 0 and
            // still writes RunTime.INI.
            Assert.False(File.Exists(job.Tiff + ".sigwiz.txt"));
            IniFile runTime = new IniFile(job.RunTimeIni);
            Assert.Equal(new[] { "None", "None", "NoSpecialNameOut" }, new[] { runTime.IniReadValue("ResTIFF", "InScript"),
                runTime.IniReadValue("ResTIFF", "OutScript"), runTime.IniReadValue("ResTIFF", "TifFile") });
        }

        /// <summary>
        /// Traced on the 16-character name. Characters 4-5 are "ID", while offset 15 plus length 3
        /// overruns the name and gives TShort. Without a delimiter, the three characters after
        /// "ID_" are 777. With "_", A.tif is the last token and has no value, and without one only
        /// "if" follows "A.t"; both of these give ErrorRuleKeyValPair. The page-1 box 290-310 by
        /// 990-1010 holds $1,250.00.
        /// </summary>
        [Theory]
        [InlineData("<InPutFileName Type=\"WordOfstPair\"><BeginOfst>4</BeginOfst><WordLen>2</WordLen></InPutFileName>", "None", "P-ID")]
        [InlineData("<InPutFileName Type=\"WordOfstPair\"><BeginOfst>15</BeginOfst><WordLen>3</WordLen></InPutFileName>", "None", "P-TShort")]
        [InlineData("<InPutFileName Type=\"KeyValPair\"><Key>ID_</Key><ValueWordLen>3</ValueWordLen></InPutFileName>", "None", "P-777")]
        [InlineData("<InPutFileName Type=\"KeyValPair\"><Key>A.tif</Key><ValueWordLen>3</ValueWordLen></InPutFileName>", "_", "P-ErrorRuleKeyValPair")]
        [InlineData("<InPutFileName Type=\"KeyValPair\"><Key>A.t</Key><ValueWordLen>3</ValueWordLen></InPutFileName>", "None", "P-ErrorRuleKeyValPair")]
        [InlineData("<InDocWord Type=\"OfstDoc\"><PgNum>1</PgNum><Xmin>290</Xmin><Ymin>990</Ymin><Xmax>310</Xmax><Ymax>1010</Ymax></InDocWord>", "None", "P-$1,250.00")]
        public void OutputNameRulesBuildTheNewName(string piece, string inputDelim, string name)
        {
            // The job's name is INV_ID_777_A.tif; pieces follow the prefix "P" with the output delimiter "-".
            RunTimeJob job = new RunTimeJob();
            // The piece sits alone after the prefix, so the new name is "P", then the output
            // delimiter "-", then the piece's value.
            job.Template("InvTmpltData.xml", "<OutPutName><OutputDelim>-</OutputDelim><InputDelim>" + inputDelim + "</InputDelim><PrefixStr>P</PrefixStr>" + piece + "</OutPutName>"
                + "<InPutNameDataField><InputDelim>None</InputDelim></InPutNameDataField>" + UntypedLine);
            new IniFile(job.Ini).IniWriteValue("RunTime", "TemplatePath", "InvTmpltData.xml");
            string err;
            Assert.Equal(0, job.ApplyTemplate(false, out err));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(job.Tiff), name + ".tif")));
        }

        [Fact]
        public void ShortFileNameDataFieldsAndATakenOutputName()
        {
            // INV_ID_777_A.tif is too short for either data field, which fails its value alone; the built name
            // P.tif is taken, so the TIFF keeps its name and no new name is recorded.
            RunTimeJob job = new RunTimeJob();
            // Slice takes offset 15 and length 3 of the 16-character name and gets TShort. Id's
            // key A.t is followed by only "if" and gets ErrorRuleKeyValPair. With no name pieces,
            // the built name is the prefix P alone.
            job.Template("InvTmpltData.xml", "<OutPutName><OutputDelim>-</OutputDelim><InputDelim>None</InputDelim><PrefixStr>P</PrefixStr></OutPutName>"
                + "<InPutNameDataField><InputDelim>None</InputDelim><WordData Type=\"WordOfstPair\"><BeginOfst>15</BeginOfst><WordLen>3</WordLen><DataFieldName>Slice</DataFieldName></WordData>"
                + "<WordData Type=\"KeyValPair\"><Key>A.t</Key><ValueWordLen>3</ValueWordLen><DataFieldName>Id</DataFieldName></WordData></InPutNameDataField>" + UntypedLine);
            new IniFile(job.Ini).IniWriteValue("RunTime", "TemplatePath", "InvTmpltData.xml");
            // An empty P.tif in the job folder makes the built name already taken.
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(job.Tiff), "P.tif"), "");
            string err;
            Assert.Equal(0, job.ApplyTemplate(false, out err));
            XmlDocument fields = new XmlDocument();
            // The data-field XML is still written under the built name, although the TIFF is not
            // renamed.
            fields.Load(Path.Combine(job.Outbox, "PostProc", "P.xml"));
            Assert.Equal("TShort", fields.SelectSingleNode("/RunTimeDataFields/DataField[Name='Slice']/Value").InnerText);
            Assert.Equal("ErrorRuleKeyValPair", fields.SelectSingleNode("/RunTimeDataFields/DataField[Name='Id']/Value").InnerText);
            Assert.True(File.Exists(job.Tiff));
            Assert.Equal("NoSpecialNameOut", new IniFile(job.RunTimeIni).IniReadValue("ResTIFF", "TifFile"));
        }

        [Fact]
        public void MissingIndexIsReportedAndFails()
        {
            RunTimeJob job = new RunTimeJob();
            string err;
            // With neither a TemplatePath nor an index, the tool exits 1 and names the templates
            // folder in its error text. It leaves no RunTime.INI behind.
            Assert.Equal(1, job.ApplyTemplate(true, out err));
            Assert.Contains("IndexTemplats.xml Not Found In Dir " + job.Templates, err);
            Assert.False(File.Exists(job.RunTimeIni));
        }
    }
}
