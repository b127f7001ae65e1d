/*
 * Picks a template for an incoming document and composites images onto its TIFF pages. The
 * document's INI file also carries values to and from external tools. ResolveDataIniFile is the
 * entry point: it loads the INI into the static IniFileHndl and records the multi-page TIFF's file
 * name. FindTemplate then walks the template index XML and returns the first enabled entry whose
 * file-name and in-document word checks all pass. Each ImgField of the chosen template launches an
 * external tool through the INI and merges the image it produces into a page TIFF. The static
 * fields are set only in ResolveDataIniFile, and the matching and image steps read them, so it
 * must run first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Security.Cryptography;
using SWD_GUI;

namespace RunTimeFindTmplt
{
    /// <summary>
    /// All members are static, so the fields below hold the state of the last document passed to
    /// ResolveDataIniFile for the whole process.
    /// </summary>
    class ResolveData
    {
        #region DataFetching Function
        /// <summary>
        /// File name only, without directory, of the multi-page TIFF. TemplateNodeCheckIdByFileName
        /// matches offsets and key/value words against this string.
        /// </summary>
        private static string InFileName=string.Empty;
        private static string MultiPgTfPath=string.Empty;
        /// <summary>
        /// Handle over the document's INI, used for page text searches (searchTextCoards,
        /// searchTextFile) and for per-page TIFF paths (GetTiffPath).
        /// </summary>
        private static TextFileHandle IniFileHndl;
        /// <summary>
        /// Returns false only when the INI or the index file is missing or initialisation fails.
        /// Once the index exists it returns true even when no template matches; that outcome is
        /// written as ErrorNoValueFound under RunTime/TemplatePath.
        /// </summary>
        public static bool ResolveDataIniFile(string IniFilePath)
        {
            if (!File.Exists(IniFilePath))
            {
                WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("RunTimeFindTmplt : ini {0} not found.", IniFilePath)));
                return false;
            }
            // WinDLL is initialised before the index check because WinDLL.VpsTempltsFldr is used
            // to locate the index file.
            if (!WinDLL.WinDllInit())
            {
                WinDLL.PutMessage(5, WinDLL.frmtDebugMessage(String.Format("ResolveDataIniFile {0}", "WinDLL.WinDllInit() Failed")));
                MessageBox.Show(String.Format("ResolveDataIniFile {0}", "WinDLL.WinDllInit() Failed"), "ResolveDataIniFile function", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            IniFileHndl = new TextFileHandle(IniFilePath, false);
            // The result is read from the static TextFileHandle.IsInitialized, not from the new
            // instance.
            if (!TextFileHandle.IsInitialized)
            {
                WinDLL.PutMessage(5, WinDLL.frmtDebugMessage(String.Format("ResolveDataIniFile {0}", "TextFileHandle.IsInitialized Failed")));
                MessageBox.Show(String.Format("ResolveDataIniFile {0}", "TextFileHandle.IsInitialized Failed"), "ResolveDataIniFile function", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            
            // InFileName must be set before FindTemplate runs, because the file-name checks read
            // it.
            MultiPgTfPath = IniFileHndl.MultiPageTiffPath;
            InFileName = Path.GetFileName(MultiPgTfPath);

            string IndxXmlPath = Path.Combine(WinDLL.VpsTempltsFldr, "IndexTemplats.xml");

            if (!File.Exists(IndxXmlPath))
            {
                WinDLL.PutMessage(4, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1} \nDocument will be printed without any runTime data", "IndexTemplats.xml", WinDLL.VpsTempltsFldr)));
                MessageBox.Show(String.Format("{0} Not Found In Dir {1} \nDocument will be printed without any signature data", "IndexTemplats.xml", WinDLL.VpsTempltsFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            XmlDocument XmlIndx = new XmlDocument();
            XmlIndx.Load(IndxXmlPath);

            // Template lookup runs only when the version attribute is exactly "1.0". For any other
            // version TmpltFileName stays empty and the else branch writes the error marker.
            XmlNode verNode = XmlIndx.SelectSingleNode("/TemPlateIndexFile/XmlFileVer");
            string TmpltFileName = String.Empty;
            if (verNode.Attributes["v"].Value == "1.0")
            {
                TmpltFileName = FindTemplate(IndxXmlPath);
            }
            // The INI is written through a separate IniFile object on the same path, alongside the
            // IniFileHndl instance.
            IniFile DocIni = new IniFile(IniFilePath);
            if (TmpltFileName != String.Empty)
            {
                string TmpltFilePath = Path.Combine(WinDLL.VpsTempltsFldr, TmpltFileName);
                if (File.Exists(TmpltFilePath))
                {
                    WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("template found : {0}", TmpltFilePath)));
                    // Only the template's file name is stored here, not the combined path.
                    DocIni.IniWriteValue("RunTime", "TemplatePath", TmpltFileName);
                    ApplyTmpltImgFieldData(TmpltFilePath, IniFilePath);
                }
                else
                {
                    DocIni.IniWriteValue("RunTime", "TemplatePath", "ErrorNoValueFound");
                    WinDLL.PutMessage(5, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1} \n Template data will not apply to the document", TmpltFileName, WinDLL.VpsInbxFldr)));
                    MessageBox.Show(String.Format("{0} Not Found In Dir {1} \n Template data will not apply to the document", TmpltFileName, WinDLL.VpsInbxFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                DocIni.IniWriteValue("RunTime", "TemplatePath", "ErrorNoValueFound");
            }
            return true;
        }

        /// <summary>
        /// Reads the optional AddPage flag once and passes it to every page. Pages are then handled
        /// in document order.
        /// </summary>
        private static void ApplyTmpltImgFieldData(string TmpltFilePath, string iniFilePath)
        {
            XmlDocument XmlTmplt = new XmlDocument();
            bool AddPgEachForEachImg=false;
            XmlTmplt.Load(TmpltFilePath);

            XmlNode AddPgN = XmlTmplt.SelectSingleNode("/SWDDataFormat/AddPage");
            if (AddPgN != null)
            {
                // Convert.ToBoolean accepts "true"/"false" in any letter case and throws
                // FormatException on other text. ManageDocAddPg instead compares the text to
                // "True" exactly.
                AddPgEachForEachImg =  Convert.ToBoolean(AddPgN.InnerText);
            }

            XmlNodeList PgNl = XmlTmplt.SelectNodes("/SWDDataFormat/Page");
            foreach (XmlNode pg in PgNl)
            {
                ManagePageImgFieldData(pg, iniFilePath, AddPgEachForEachImg);
            }
        }
        /// <summary>
        /// Runs the external tool in WinDLL.InstallPath once, passing the quoted INI path, when the
        /// node text is exactly "True". It blocks until the tool exits and shows an error box if
        /// the file is missing.
        /// </summary>
        private static void ManageDocAddPg(XmlNode addPgN, string iniFilePath)
        {
            if (addPgN.InnerText == "True")
            {
                Process p = new Process();
                p.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "vpblanktiff.exe");
                p.StartInfo.Arguments = "\"" + iniFilePath + "\"";
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                if (File.Exists(p.StartInfo.FileName) == true)
                {
                    p.Start();
                    p.WaitForExit();

                }
                else
                {
                    MessageBox.Show(String.Format("Exe file \"vpblanktiff.exe\" not found at installation directory ({0}).", WinDLL.InstallPath), "Add page to document", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Handles each ImgField of one template page. With adPgEachImg set, the external tool runs
        /// before every field, so a page with three fields starts it three times. If the tool file
        /// is missing that run is skipped silently. Fields whose Type is neither OfstTrig nor
        /// OfstDoc are ignored.
        /// </summary>
        private static void ManagePageImgFieldData(XmlNode pgNode, string iniFilePath,bool adPgEachImg)
        {
            // PgNum must be present and numeric; otherwise the attribute lookup or Convert.ToInt32
            // throws.
            int PgNo = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);
            XmlNodeList imgFldNl = pgNode.SelectNodes("./ImgField");
            string StrTrigWord;
            int Xmin, Ymin, Xmax, Ymax;
            string ImgSrc, ImgTitle;

            foreach (XmlNode imgFld in imgFldNl)
            {
                if (adPgEachImg == true)
                {
                    Process p = new Process();
                    p.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "vpblanktiff.exe");
                    p.StartInfo.Arguments = "\"" + iniFilePath + "\""; ;
                    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    if (File.Exists(p.StartInfo.FileName) == true)
                    {
                        WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("{0} Executed with parameter {1}.", p.StartInfo.FileName, p.StartInfo.Arguments)));
                        p.Start();
                        p.WaitForExit();

                    }
                }
                // OfstTrig boxes are relative to where the trigger word is found on the page.
                // OfstDoc boxes are absolute page coordinates.
                if (imgFld.Attributes["Type"].Value == "OfstTrig")
                {
                    StrTrigWord = imgFld.SelectSingleNode("./TrigWord").InnerText;
                    Xmin = Convert.ToInt32(imgFld.SelectSingleNode("./Xmin").InnerText);
                    Ymin = Convert.ToInt32(imgFld.SelectSingleNode("./Ymin").InnerText);
                    Xmax = Convert.ToInt32(imgFld.SelectSingleNode("./Xmax").InnerText);
                    Ymax = Convert.ToInt32(imgFld.SelectSingleNode("./Ymax").InnerText);
                    int x = -1;
                    int y = -1;
                    // When the trigger word is not found on the page, the field is skipped with no
                    // message.
                    if (IniFileHndl.searchTextCoards(PgNo, StrTrigWord, ref x, ref y))
                    {

                        // Example: trigger found at x=500, y=300 with Xmin 10, Ymin -20, Xmax 210,
                        // Ymax 80 gives the box 510,280 to 710,380.
                        Xmin = x + Xmin;
                        Ymin = y + Ymin;
                        Xmax = x + Xmax;
                        Ymax = y + Ymax; ;
                        ImgSrc = imgFld.SelectSingleNode("./imgSource").InnerText;
                        ImgTitle = imgFld.SelectSingleNode("./imgTitle").InnerText;

                        GetImgPathExtrnlExe(PgNo, iniFilePath, Xmin, Ymin, Xmax, Ymax, ImgSrc, ImgTitle, 100000, adPgEachImg);
                    }
                }
                else if (imgFld.Attributes["Type"].Value == "OfstDoc")
                {
                    Xmin = Convert.ToInt32(imgFld.SelectSingleNode("./Xmin").InnerText);
                    Ymin = Convert.ToInt32(imgFld.SelectSingleNode("./Ymin").InnerText);
                    Xmax = Convert.ToInt32(imgFld.SelectSingleNode("./Xmax").InnerText);
                    Ymax = Convert.ToInt32(imgFld.SelectSingleNode("./Ymax").InnerText);
                    ImgSrc = imgFld.SelectSingleNode("./imgSource").InnerText;
                    ImgTitle = imgFld.SelectSingleNode("./imgTitle").InnerText;

                    GetImgPathExtrnlExe(PgNo, iniFilePath, Xmin, Ymin, Xmax, Ymax, ImgSrc, ImgTitle, 100000, adPgEachImg);
                }
            }
        }

        /// <summary>
        /// Same INI exchange and compositing as GetImgPathExtrnlExe, but it starts a different
        /// executable and logs nothing. The only wait is the fixed 15-minute one.
        /// </summary>
        private static string GetImgPathExtrnlExeMonTior(int pgNum,string iniFilePath, int Xmin, int Ymin, int Xmax, int Ymax, string ImgSrc, string imgTitle, int timeOut,bool adPgEchImg)
        {
            IniFile DocIni = new IniFile(iniFilePath);
            string imgPath = "N";
            string imgResize = "0";

            // Width and height come from the box, for example 710-510=200 by 380-280=100. They are
            // passed to the tool and reused for the resize option.
            string imgWid = Convert.ToString(Xmax - Xmin);
            string imgHt = Convert.ToString(Ymax - Ymin);

            DocIni.IniWriteValue("RunTime", "ImgWidth", imgWid);
            DocIni.IniWriteValue("RunTime", "ImgHeight", imgHt);
            DocIni.IniWriteValue("RunTime", "ImgSrc", ImgSrc);
            DocIni.IniWriteValue("RunTime", "ImgTitle", imgTitle);
            DocIni.IniWriteValue("RunTime", "ImgResize", imgResize);
            DocIni.IniWriteValue("RunTime", "ImgPath", "N");
            Process p = new Process();
            p.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "VpChkFldrScnSrv.exe");
            p.StartInfo.Arguments = "\"" + iniFilePath + "\""; ;
            p.Start();


            // Waits at most 15 minutes. A tool still running after that counts as failed, so no
            // compositing happens.
            p.WaitForExit(900000);

            if (p.HasExited && p.ExitCode == 0)
            {
                string tiffPath=String.Empty;
                if (adPgEchImg == true)
                {
                    string count=DocIni.IniReadValue("TIFF", "count");
                    int lastTiffIndx=Convert.ToInt32(count)-1;
                    tiffPath = DocIni.IniReadValue("TIFF", "File" + lastTiffIndx.ToString());
                }
                else
                {
                    tiffPath = IniFileHndl.GetTiffPath(pgNum);
                }
                Process conProcs = new Process();
                imgPath = DocIni.IniReadValue("RunTime", "ImgPath");
                conProcs.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "convert.exe");
                imgResize = DocIni.IniReadValue("RunTime", "ImgResize");
                if (imgResize == "1")
                {
                    conProcs.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" -geometry +{2}+{3} -resize {5}x{6} -composite \"{4}\"", tiffPath, imgPath, Xmin, Ymin, tiffPath, imgWid, imgHt);
                }
                else
                {
                    conProcs.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" -geometry +{2}+{3} -composite \"{4}\"", tiffPath, imgPath, Xmin, Ymin, tiffPath);
                }
                conProcs.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                conProcs.Start();
                conProcs.WaitForExit();
                conProcs.Dispose();
                File.Delete(imgPath);
            }
            p.Dispose();
            return string.Empty;
        }


        /// <summary>
        /// Passes the image box and metadata to the external tool through the RunTime section of
        /// the INI, then runs it on the quoted INI path. On exit code 0 it reads back ImgPath and
        /// ImgResize, which the tool may rewrite, and composites that image onto the target TIFF.
        /// The temporary image is then deleted. It always returns an empty string.
        /// </summary>
        private static string GetImgPathExtrnlExe(int pgNum, string iniFilePath, int Xmin, int Ymin, int Xmax, int Ymax, string ImgSrc, string imgTitle, int timeOut, bool adPgEchImg)
        {
            IniFile DocIni = new IniFile(iniFilePath);
            string imgPath = "N";
            string imgResize = "0";

            string imgWid = Convert.ToString(Xmax - Xmin);
            string imgHt = Convert.ToString(Ymax - Ymin);

            // These keys must be written before the tool starts, because the INI path is the only
            // argument it gets. ImgResize is reset to "0" and ImgPath to "N" so values from an
            // earlier field are not reused.
            DocIni.IniWriteValue("RunTime", "ImgWidth", imgWid);
            DocIni.IniWriteValue("RunTime", "ImgHeight", imgHt);
            DocIni.IniWriteValue("RunTime", "ImgSrc", ImgSrc);
            DocIni.IniWriteValue("RunTime", "ImgTitle", imgTitle);
            DocIni.IniWriteValue("RunTime", "ImgResize", imgResize);
            DocIni.IniWriteValue("RunTime", "ImgPath", "N");
            Process p = new Process();
            p.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "VPSignScanToPdf.exe");
            p.StartInfo.Arguments = "\"" + iniFilePath + "\""; ;
            WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("{0} Executed with parameter {1}.", p.StartInfo.FileName,p.StartInfo.Arguments)));
            p.Start();


            // This waits up to 15 minutes; a tool still running then counts as failed. The
            // timeOut argument is not used for this wait.
            p.WaitForExit(900000);

            if (p.HasExited && p.ExitCode == 0)
            {
                WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("{0} Exited with exit code 0.", p.StartInfo.FileName)));
                string tiffPath=String.Empty;
                // With add-page mode on, the target is the last File entry in the TIFF section,
                // not the page's own TIFF. Example: count "5" reads File4. A count that is not
                // numeric makes Convert.ToInt32 throw.
                if (adPgEchImg == true)
                {
                    string count = DocIni.IniReadValue("TIFF", "count");
                    int lastTiffIndx = Convert.ToInt32(count) - 1;
                    tiffPath = DocIni.IniReadValue("TIFF", "File" + lastTiffIndx.ToString());
                    WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("added tiff Path: {0}",tiffPath)));
                }
                else
                {
                    tiffPath = IniFileHndl.GetTiffPath(pgNum);
                }
                Process conProcs = new Process();
                imgPath = DocIni.IniReadValue("RunTime", "ImgPath");
                conProcs.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "convert.exe");
                imgResize = DocIni.IniReadValue("RunTime", "ImgResize");
                // The arguments place imgPath at offset +Xmin+Ymin on tiffPath and write the
                // result back over the same tiffPath. ImgResize "1" first scales the image to the
                // box size, for example 200x100.
                if (imgResize == "1")
                {
                    conProcs.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" -geometry +{2}+{3} -resize {5}x{6} -composite \"{4}\"", tiffPath, imgPath, Xmin, Ymin, tiffPath, imgWid, imgHt);
                }
                else
                {
                    conProcs.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" -geometry +{2}+{3} -composite \"{4}\"", tiffPath, imgPath, Xmin, Ymin, tiffPath);
                }
                conProcs.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                conProcs.Start();
                conProcs.WaitForExit();
                WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("{0} Executed with arguments {1}.", conProcs.StartInfo.FileName, conProcs.StartInfo.Arguments)));
                conProcs.Dispose();
                // The image path comes from the INI, so the file deleted is whatever path the tool
                // wrote there.
                File.Delete(imgPath);
                WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("{0} deleted.", imgPath)));
            }
            p.Dispose();
            return string.Empty;
        }

        /// <summary>
        /// Loads the index XML a second time and checks enabled FileTypeIndex entries in document
        /// order. The first entry whose checks all pass supplies its XMLFileName. Entries with
        /// Enabled other than exactly "True" are skipped, and String.Empty means no match.
        /// </summary>
        private static string FindTemplate(string IndxXmlPath)
        {
            string TemplateFileName = String.Empty;

            XmlDocument XmlIndx = new XmlDocument();
            XmlIndx.Load(IndxXmlPath);

            XmlNodeList FileTypeIndexNl = XmlIndx.SelectNodes("/TemPlateIndexFile/FileTypeIndex");
            foreach (XmlNode tmpltNode in FileTypeIndexNl)
            {
                if (tmpltNode.Attributes["Enabled"].Value == "True")
                {
                    TemplateFileName = TemplateNodeCheck(tmpltNode);
                    if (TemplateFileName != String.Empty)
                    {
                        return TemplateFileName;
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Every WordData entry must pass, and an entry of unknown Type counts as passing. The char
        /// 'N' marks "no delimiter", so a Delim starting with 'N' acts the same as "None".
        /// </summary>
        private static bool TemplateNodeCheckIdByFileName(XmlNode xmlIdNode)
        {
            char[] delim = new char[] { 'N' };

            if (xmlIdNode.SelectSingleNode("./Delim").InnerText != "None")
            {
                // Only the Delim element's first character is used as the split char; a
                // multi-character delimiter is cut to its first character.
                delim[0] = xmlIdNode.SelectSingleNode("./Delim").InnerText.ToCharArray()[0];
            }

            XmlNodeList wordDataNl = xmlIdNode.SelectNodes("./WordData");
            foreach (XmlNode wdNode in wordDataNl)
            {
                string wdType = wdNode.Attributes["Type"].Value;
                if (wdType == "WordOfstPair")
                {
                    // Fixed-position check. Example: InFileName "AB-X12-77.tif" with BeginOfst 0,
                    // WordLen 2 and KeyWord "AB" passes. A name shorter than BeginOfst+WordLen
                    // fails instead of throwing.
                    int beginOfst = Convert.ToInt32(wdNode.SelectSingleNode("./BeginOfst").InnerText);
                    int wordLen = Convert.ToInt32(wdNode.SelectSingleNode("./WordLen").InnerText);
                    string keyWord = wdNode.SelectSingleNode("./KeyWord").InnerText;

                    if ((InFileName.Length < beginOfst + wordLen) || (InFileName.Substring(beginOfst, wordLen) != keyWord) )
                    {
                        return false;
                    }
                }
                else if (wdType == "KeyValPair")
                {
                    string key = wdNode.SelectSingleNode("./Key").InnerText;
                    int vWordLen = Convert.ToInt32(wdNode.SelectSingleNode("./ValueWordLen").InnerText);
                    string vWord = wdNode.SelectSingleNode("./KeyWord").InnerText;

                    // With a delimiter, the key must be a whole segment and the next segment must
                    // start with the value word. Example: '-' splits "AB-X12-77.tif" into AB, X12,
                    // 77.tif. Key "X12" with ValueWordLen 2 and KeyWord "77" passes. Only the
                    // first segment equal to the key is checked.
                    if (delim[0] != 'N')
                    {
                        string[] split = InFileName.Split(delim);
                        int i;
                        for (i = 0; i < split.Length; i++)
                        {
                            if (split[i] == key)
                            {
                                if ((i == split.Length - 1) || (split[i + 1].Length < vWordLen) || (split[i + 1].Substring(0, vWordLen) != vWord))
                                {
                                    return false;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        // The loop reaching the end means no segment equalled the key, so the
                        // check fails.
                        if (i == split.Length)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Without a delimiter, the value must follow the first occurrence of the
                        // key directly. Example: key "X12-" is found at index 3, so Substring(7,
                        // 2) must equal the value word. If the key is missing or the name is too
                        // short, the check fails.
                        int index = InFileName.IndexOf(key);
                        if ((index == -1) || (InFileName.Length < index + key.Length + vWordLen) || (InFileName.Substring(index + key.Length, vWordLen) != vWord))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares text read from page regions with the expected key words, page by page. It
        /// returns false on the first mismatch and true if nothing mismatches.
        /// </summary>
        private static bool TemplateNodeCheckIdByInDocWord(XmlNode xmlIdNode)
        {
            XmlNodeList pageNl = xmlIdNode.SelectNodes("./Page");
            foreach (XmlNode pageNode in pageNl)
            {
                int pgNm = Convert.ToInt32(pageNode.Attributes["PgNum"].Value);
                XmlNodeList wordDataNl = pageNode.SelectNodes("./WordData");
                foreach (XmlNode wdNode in wordDataNl)
                {
                    if (wdNode.Attributes["Type"].Value == "OfstTrig")
                    {
                        string keyWord = wdNode.SelectSingleNode("./KeyWord").InnerText;
                        string trigWord = wdNode.SelectSingleNode("./TrigWord").InnerText;
                        int Xmin = Convert.ToInt32(wdNode.SelectSingleNode("./Xmin").InnerText);
                        int Ymin = Convert.ToInt32(wdNode.SelectSingleNode("./Ymin").InnerText);
                        int Xmax = Convert.ToInt32(wdNode.SelectSingleNode("./Xmax").InnerText);
                        int Ymax = Convert.ToInt32(wdNode.SelectSingleNode("./Ymax").InnerText);

                        int x = -1; int y = -1;

                        // A trigger word that is not on the page skips this entry rather than
                        // failing it, so an OfstTrig check fails only when the trigger is found
                        // and the text in the offset box differs.
                        if (!IniFileHndl.searchTextCoards(pgNm, trigWord, ref x, ref y))
                        {
                            continue;
                        }
                        // The offset box is built the same way as for OfstTrig image fields, with
                        // Xmin..Ymax added to the trigger's coordinates.
                        string keySearch = IniFileHndl.searchTextFile(pgNm, x + Xmin, y + Ymin, x + Xmax, y + Ymax);
                        if (keyWord != keySearch)
                        {
                            return false;
                        }
                    }
                    else if (wdNode.Attributes["Type"].Value == "OfstDoc")
                    {
                        string keyWord = wdNode.SelectSingleNode("./KeyWord").InnerText;
                        int Xmin = Convert.ToInt32(wdNode.SelectSingleNode("./Xmin").InnerText);
                        int Ymin = Convert.ToInt32(wdNode.SelectSingleNode("./Ymin").InnerText);
                        int Xmax = Convert.ToInt32(wdNode.SelectSingleNode("./Xmax").InnerText);
                        int Ymax = Convert.ToInt32(wdNode.SelectSingleNode("./Ymax").InnerText);
                        
                        if (keyWord != IniFileHndl.searchTextFile(pgNm, Xmin, Ymin, Xmax, Ymax))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// All identification nodes under the template entry's first child node must pass. Checks
        /// of any other IdType are ignored, so an entry with no recognised checks matches. On
        /// success it returns the template's XMLFileName, otherwise String.Empty.
        /// </summary>
        private static string TemplateNodeCheck(XmlNode xmlTmpltNode)
        {
            // FirstChild is taken by position, so the identification container must be the first
            // child node, and no comment node may come before it.
            XmlNode tmpltIdNode = xmlTmpltNode.FirstChild;
            foreach (XmlNode xmlIdNode in tmpltIdNode.ChildNodes)
            {
                string idType = xmlIdNode.Attributes["IdType"].Value;
                if (idType == "FileName")
                {
                    if (!TemplateNodeCheckIdByFileName(xmlIdNode))
                    {
                        return String.Empty;
                    }
                }
                else if (idType == "InDocWord")
                {
                    if (!TemplateNodeCheckIdByInDocWord(xmlIdNode))
                    {
                        return String.Empty;
                    }
                }
            }
            return xmlTmpltNode.Attributes["XMLFileName"].Value;
        }
       #endregion DataFetching Function
    }
}
