using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace SWD.Tests
{
    /// <summary>
    /// A printed job as RunTimeFindTmplt and RunTimeDataManage get it, in a folder of its own: the device
    /// configuration (inbox, outbox, templates), and in the inbox a job ini with full paths, two page text
    /// files, two white 850 x 1100 page TIFFs and the multi-page TIFF INV_ID_777_A.tif.
    /// Page 1 words (x, y): Invoice (100, 50), No. (180, 50), 4711 (400, 50), Signature (100, 900),
    /// Total (100, 1000), $1,250.00 (300, 1000), Initial (100, 1050); page 2: Terms (100, 100), Initial (100, 800).
    /// </summary>
    class RunTimeJob
    {
        public readonly string Config, Inbox, Outbox, Templates, Ini, Tiff;

        public RunTimeJob()
        {
            string root = Support.NewDir();
            Config = Path.Combine(root, "vpsusb.ini");
            Inbox = Path.Combine(root, "inbox");
            Outbox = Path.Combine(root, "outbox");
            Templates = Path.Combine(root, "templates");
            string dir = Path.Combine(Inbox, "job1");
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Config, new[] { "[General]", "ImageFolder=" + Inbox, "OutFolder=" + Outbox, "TemplFolder=" + Templates,
                "ScrFolder=" + Path.Combine(root, "scripts"), "SwdWorkspace=" + Path.Combine(root, "work"), "DeviceName=VPad" });
            File.WriteAllLines(Path.Combine(dir, "page1.txt"), new[] { "100, 50, charset: ansi: \"Invoice\"", "180, 50, charset: ansi: \"No.\"",
                "400, 50, charset: ansi: \"4711\"", "100, 900, charset: ansi: \"Signature\"", "100, 1000, charset: ansi: \"Total\"",
                "300, 1000, charset: ansi: \"$1,250.00\"", "100, 1050, charset: ansi: \"Initial\"" });
            File.WriteAllLines(Path.Combine(dir, "page2.txt"), new[] { "100, 100, charset: ansi: \"Terms\"", "100, 800, charset: ansi: \"Initial\"" });
            Tiff = Path.Combine(dir, "INV_ID_777_A.tif");
            foreach (string tif in new[] { "page1.tif", "page2.tif", Tiff })
            {
                using (Bitmap page = new Bitmap(850, 1100, PixelFormat.Format24bppRgb))
                {
                    using (Graphics gfx = Graphics.FromImage(page))
                        gfx.Clear(Color.White);
                    page.Save(Path.Combine(dir, tif), ImageFormat.Tiff);
                }
            }
            Ini = Path.Combine(dir, "job.ini");
            File.WriteAllLines(Ini, new[] { "[Document]", "Name=INV_ID_777_A.tif", "UserName=alice", "MachineName=pc1",
                "HorizontalResolution=100", "VerticalResolution=100", "PaperSizeName=Letter", "Pages=2",
                "[TXT]", "Count=2", "FILE0=" + Path.Combine(dir, "page1.txt"), "FILE1=" + Path.Combine(dir, "page2.txt"),
                "[EMF]", "Count=-1", "[TIFF]", "Count=2", "FILE0=" + Path.Combine(dir, "page1.tif"), "FILE1=" + Path.Combine(dir, "page2.tif"),
                "[ResTIFF]", "TifFile=" + Tiff });
        }

        /// <summary>Writes IndexTemplats.xml (version 1.0) with the given FileTypeIndex entries.</summary>
        public void Index(params string[] entries)
        {
            Directory.CreateDirectory(Templates);
            File.WriteAllText(Path.Combine(Templates, "IndexTemplats.xml"),
                "<TemPlateIndexFile><XmlFileVer v=\"1.0\" />" + string.Join("", entries) + "</TemPlateIndexFile>");
        }

        /// <summary>An enabled FileTypeIndex entry for the template file, holding the given id nodes.</summary>
        public static string Entry(string xmlFileName, params string[] ids)
        {
            return "<FileTypeIndex Enabled=\"True\" XMLFileName=\"" + xmlFileName + "\"><Ids>" + string.Join("", ids) + "</Ids></FileTypeIndex>";
        }

        /// <summary>Writes &lt;templates&gt;/name holding an SWDDataFormat with the given content.</summary>
        public void Template(string name, string content)
        {
            Directory.CreateDirectory(Templates);
            File.WriteAllText(Path.Combine(Templates, name), "<SWDDataFormat Orientation=\"Portrait\">" + content + "</SWDDataFormat>");
        }

        /// <summary>Runs RunTimeFindTmplt on the job; with boxes, message boxes titled "Error Message" are answered.</summary>
        public int FindTemplate(bool boxes, out string stderr)
        {
            return Support.Run("RunTimeFindTmplt.exe", "\"" + Ini + "\"", Config, boxes ? "Error Message" : null, out stderr);
        }

        /// <summary>
        /// Runs RunTimeDataManage on the job and its multi-page TIFF. Unless the RunTimeAux folder is wanted
        /// missing (the path that tells of it in boxes, then copies the install folder's RunTime.INI), it is
        /// laid first with that RunTime.INI.
        /// </summary>
        public int ApplyTemplate(bool runTimeAuxMissing, out string stderr)
        {
            if (!runTimeAuxMissing)
            {
                Directory.CreateDirectory(Path.Combine(Inbox, "RunTimeAux"));
                File.Copy(Path.Combine(Support.InstallDir, "RunTime.INI"), RunTimeIni, true);
            }
            return Support.Run("RunTimeDataManage.exe", "\"" + Ini + "\" \"" + Tiff + "\"", Config, runTimeAuxMissing ? "Error Message" : null, out stderr);
        }

        public string RunTimeIni
        {
            get { return Path.Combine(Inbox, "RunTimeAux", "RunTime.INI"); }
        }
    }
}
