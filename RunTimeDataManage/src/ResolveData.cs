/*
 * Reads a job ini file, picks an XML template and applies it to the document, then records the
 * results in RunTime.INI under the inbox RunTimeAux folder. The template is either named in the
 * ini or found by testing the enabled entries of IndexTemplats.xml against the document name and
 * its text. Applying it places signature rectangles through the WinDLL setters and writes data
 * field values to an XML file in the outbox PostProc folder. It also builds a new name and moves
 * the image file at the caller's path to it. ResolveDataIniFile is the only public entry and must
 * run first, because it sets the static handle, document name and image path that the template and
 * naming methods read. Text is found through the handle's searchTextCoards, searchTextFile and
 * cashTrigCoords, with rectangles either absolute or offset from a trigger word.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Text;
using System.Diagnostics;
using SWD_GUI;

namespace RunTimeDataManage
{
    /// <summary>
    /// Every member is static, and per-job state lives in static fields that each
    /// ResolveDataIniFile call overwrites, so two jobs must not be processed at the same time.
    /// </summary>
    class ResolveData
    {
        #region PrivateFields
        /// <summary>
        /// Handle on the job ini, created in ResolveDataIniFile. Every text lookup in the document
        /// (trigger search, rectangle text, global trigger hits) goes through it, so the helper
        /// methods need that call to have run first.
        /// </summary>
        static TextFileHandle IniFileHndl;
        /// <summary>
        /// Document name taken from the handle's DocName. The file-name rules slice and split this
        /// string, and it names the data field XML when no new output name is built.
        /// </summary>
        static string InFileName = String.Empty;
        /// <summary>
        /// Image path passed in by the caller. ApplyTmpltData hands it to SigWizFile, takes its
        /// folder and extension for the new name, and moves the file.
        /// </summary>
        static string MultiPgTfPath = String.Empty;
        #endregion

        /// <summary>
        /// Returns false only when the ini is missing, the handle fails to initialise, WinDllInit
        /// fails or the index XML is missing. It returns true in every other case, including when
        /// no template applies or RunTime.INI cannot be restored. MultiPgTiffPath is passed by ref
        /// but only read here.
        /// </summary>
        public static bool ResolveDataIniFile(string IniFilePath, ref string MultiPgTiffPath)
        {
            string TmpltFileName = String.Empty;
            // These checks run before any field is set, so a false return at this point leaves the
            // previous job's static state in place.
            if (!File.Exists(IniFilePath)) return false;
            IniFileHndl = new TextFileHandle(IniFilePath, false);
            // IsInitialized is read on the TextFileHandle type, not on the instance just created.
            if (!TextFileHandle.IsInitialized) return false;
            // Both fields must be set before FindTemplate or ApplyTmpltData run, since the name
            // rules and the rename read them.
            InFileName = IniFileHndl.DocName;
            MultiPgTfPath = MultiPgTiffPath;
            // WinDllInit runs before any WinDLL folder or path property is read below.
            if (!WinDLL.WinDllInit())
                return false;
            // The handle reports the text "ErrorNoValueFound" when the ini names no template. In
            // that case the template is chosen by matching against the index file instead.
            if (IniFileHndl.TempltPath == "ErrorNoValueFound") //with no tempelate number in the appropriate ini main section
            {
                string IndexXmlPath = Path.Combine(WinDLL.VpsTempltsFldr, "IndexTemplats.xml");
                if (!File.Exists(IndexXmlPath))
                {
                    // A missing index file is logged at level 5 and shown to the user. The method
                    // then returns false, so RunTime.INI is not touched for this job.
                    WinDLL.PutMessage(5, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1} \nDocument will be printed without any signature data", "IndexTemplats.xml", WinDLL.VpsTempltsFldr)));
                    MessageBox.Show(String.Format("{0} Not Found In Dir {1} \nDocument will be printed without any signature data", "IndexTemplats.xml", WinDLL.VpsTempltsFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                XmlDocument indxXMLDoc = new XmlDocument();
                indxXMLDoc.Load(IndexXmlPath);

                XmlNode indxFileVerNode = indxXMLDoc.SelectSingleNode("/TemPlateIndexFile/XmlFileVer");

                // A template is searched for only when the version attribute is exactly "1.0". For
                // any other version TmpltFileName stays empty, and the job goes on with no
                // template and the default "None" scripts.
                if (indxFileVerNode.Attributes["v"].Value == "1.0") //XML File Ver:1.0, for internal procesing only
                    TmpltFileName = FindTemplate(IndexXmlPath); // returns the first matching template file name, or empty
            }
            else
            {
                // A template named in the ini is used directly, without any index or identity
                // check.
                TmpltFileName = IniFileHndl.TempltPath;
                WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("TmpltFileName Found in ini: {0}", TmpltFileName)));
            }

            // These defaults reach RunTime.INI unchanged when no template is applied, or when the
            // template has no FirstScript or SecondScript element.
            string OutFilePath = string.Empty;
            string InScript = "None";
            string OutScript = "None";

            if (TmpltFileName != string.Empty)
            {
                string fullTmpltPath = Path.Combine(WinDLL.VpsTempltsFldr, TmpltFileName);
                // A named template that is missing from the templates folder produces a warning
                // but not a false return, and the defaults above are written.
                if (File.Exists(fullTmpltPath))
                    ApplyTmpltData(fullTmpltPath, ref OutFilePath, ref InScript, ref OutScript);
                else
                {
                    WinDLL.PutMessage(5, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1} \n Template data will not apply to the document", TmpltFileName, WinDLL.VpsInbxFldr)));
                    MessageBox.Show(String.Format("{0} Not Found In Dir {1} \n Template data will not apply to the document", TmpltFileName, WinDLL.VpsInbxFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // The RunTimeAux folder is created after the warning, so the INI lookup below always
            // has a folder to look in.
            string RunTimeAuxFldr = Path.Combine(WinDLL.VpsInbxFldr, "RunTimeAux");
            if (!Directory.Exists(RunTimeAuxFldr))
            {
                WinDLL.PutMessage(4, WinDLL.frmtDebugMessage(String.Format("Direcory \"{0}\" not found.", RunTimeAuxFldr)));
                MessageBox.Show(String.Format("Direcory \"{0}\" not found.", RunTimeAuxFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Directory.CreateDirectory(RunTimeAuxFldr);
                WinDLL.PutMessage(4, WinDLL.frmtDebugMessage(String.Format("\"{0}\" Created successfully.", RunTimeAuxFldr)));
            }

            // The variable is reused from here on to hold the full path of RunTime.INI, not the
            // folder.
            RunTimeAuxFldr = Path.Combine(RunTimeAuxFldr, "RunTime.INI");

            // When RunTime.INI is missing, a copy from InstallPath is tried. When there is no copy
            // there either, the method returns true before writing, so the template results
            // gathered above are not recorded.
            if (!File.Exists(RunTimeAuxFldr))
            {
                WinDLL.PutMessage(4, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1}.\n", "RunTime.INI", RunTimeAuxFldr)));
                MessageBox.Show(String.Format("{0} Not Found In Dir {1} ,will try to copy backup file.\n", "RunTime.INI", RunTimeAuxFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                if(File.Exists(Path.Combine(WinDLL.InstallPath, "RunTime.INI")))
                {
                    try
                    {
                        // A copy that fails with an IOException is only logged, and the method
                        // carries on to the writes below at the same path.
                        File.Copy(Path.Combine(WinDLL.InstallPath, "RunTime.INI"), RunTimeAuxFldr);
                        WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("\"RunTime.INI\" backup file was copied successfully to {0}.\n", "RunTime.INI", RunTimeAuxFldr)));
                    }
                    catch(IOException e)
                    {
                        WinDLL.PutMessage(5, WinDLL.frmtDebugMessage(String.Format("Exception {0} at {1}", e.Message, e.StackTrace)));
                    }
                }
                else
                {
                    WinDLL.PutMessage(5, WinDLL.frmtDebugMessage(String.Format("\"RunTime.INI\" Not Found In Dir {0}", System.IO.Path.Combine(WinDLL.InstallPath, "RunTime.INI"))));
                    MessageBox.Show(String.Format("{0} Not Found In Dir {1} \n 1- No Naming On Outfile Will Be applied\n 2- scripts will not run", "RunTime.INI", System.IO.Path.Combine(WinDLL.VpsInbxFldr, "RunTimeAux")), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return true;
                }
            }

            // The ResTIFF section receives the two script names and the renamed file path.
            // "NoSpecialNameOut" is written when no move took place.
            IniFile RunTimeIni = new IniFile(RunTimeAuxFldr);
            RunTimeIni.IniWriteValue("ResTIFF", "InScript", InScript);
            RunTimeIni.IniWriteValue("ResTIFF", "OutScript", OutScript);
            WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("InScript {0},OutScript {1}", InScript, OutScript)));
            
            // OutFilePath is empty when no template was applied, the built name was empty, the
            // file was gone after SigWizFile, or the move failed.
            if (OutFilePath != string.Empty)
                RunTimeIni.IniWriteValue("ResTIFF", "TifFile", OutFilePath);
            else
                RunTimeIni.IniWriteValue("ResTIFF", "TifFile", "NoSpecialNameOut");

            // The ScParam section copies four values from the job ini's Document section. JobName
            // is the ini file name without its extension, so "job42.ini" gives "job42".
            IniFile iniFile = new IniFile(IniFilePath);

            RunTimeIni.IniWriteValue("ScParam", "UserName", iniFile.IniReadValue("Document", "UserName"));
            RunTimeIni.IniWriteValue("ScParam", "MachineName", iniFile.IniReadValue("Document", "MachineName"));
            RunTimeIni.IniWriteValue("ScParam", "Pages", iniFile.IniReadValue("Document", "Pages"));
            RunTimeIni.IniWriteValue("ScParam", "DocName", iniFile.IniReadValue("Document", "Name"));
            RunTimeIni.IniWriteValue("ScParam", "JobName", Path.GetFileNameWithoutExtension(IniFilePath));
            // ApplyTmpltData sets VpsDatFldPath even when it writes no data field file, so the
            // existence check decides between the path and "None".
            if (File.Exists(WinDLL.VpsDatFldPath))
                RunTimeIni.IniWriteValue("ScParam", "DataFieldPath", WinDLL.VpsDatFldPath);
            else
                RunTimeIni.IniWriteValue("ScParam", "DataFieldPath", "None");

            return true;
        }       

        #region PrivateMethods
        /// <summary>
        /// Places one signature rectangle per SignLine of a Page node, either offset from a trigger
        /// word or at absolute coordinates. It returns 1, or 2 as soon as any SignLine has a
        /// SigType child, whatever that child's text. The Page node needs a PgNum attribute and a
        /// SIG_WIZ_DATA child with a LineOfst attribute.
        /// </summary>
        static int ManagePageTmpltDataSigLines(XmlNode pgNode)
        {
            int res = 1; //All well processed
            int pgNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);

            XmlNode sigDataNode = pgNode.SelectSingleNode("./SIG_WIZ_DATA");

            // LineOfst is used only in the debug messages, where it pulls both ends of the logged
            // line inward.
            int offset = Convert.ToInt32(sigDataNode.Attributes["LineOfst"].Value);

            XmlNodeList SigLineChilds = sigDataNode.SelectNodes("./SignLine");

            foreach (XmlNode xmlSigLine in SigLineChilds)
            {
                // With no SigType the untyped setSign is called. Otherwise the SigType text picks
                // a typed setter, and text matching no case places nothing, although res is still
                // set to 2.
                XmlNode sigTypeNode = xmlSigLine.SelectSingleNode("./SigType");

                // Only the Type values "OfstTrig" and "OfstDoc" are handled; a SignLine with any
                // other Type is skipped.
                if (xmlSigLine.Attributes["Type"].Value == "OfstTrig") 		//With trigger
                {
                    string TrigWord = xmlSigLine.SelectSingleNode("./TrigWord").InnerText;

                    int Xmin = Convert.ToInt32(xmlSigLine.SelectSingleNode("./XminOfst").InnerText);
                    int Ymin = Convert.ToInt32(xmlSigLine.SelectSingleNode("./YminOfst").InnerText);
                    int Xmax = Convert.ToInt32(xmlSigLine.SelectSingleNode("./XmaxOfst").InnerText);
                    int Ymax = Convert.ToInt32(xmlSigLine.SelectSingleNode("./YmaxOfst").InnerText);

                    int TrigPgOfst = -1, TrigLnOfst = -1;

                    // The rectangle is the trigger position plus the stored offsets. A trigger at
                    // (400, 120) with XminOfst 10, YminOfst -5, XmaxOfst 300 and YmaxOfst 25 gives
                    // (410, 115, 700, 145). If the trigger is not found on the page, nothing is
                    // placed or logged.
                    if (IniFileHndl.searchTextCoards(pgNum, TrigWord, ref TrigPgOfst, ref TrigLnOfst)) //the trigger value should be on the same line 
                    {                                                       								//as the rectangle we look for
                        int OverLapPholdXmin = TrigPgOfst + Xmin; int OverLapPholdYmin = TrigLnOfst + Ymin;
                        int OverLapPholdXmax = TrigPgOfst + Xmax; int OverLapPholdYmax = TrigLnOfst + Ymax;

                        // The setters take Y values first and X values mirrored against
                        // PaperWidth. With a PaperWidth of 2000, the rectangle (410, 115, 700,
                        // 145) is passed as (115, 1300, 145, 1590); the mirrored max comes from
                        // Xmin and the mirrored min from Xmax.
                        if (sigTypeNode == null)
                            WinDLL.setSign(pgNum,
                                OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                        else
                        {
                            // res is set before the switch, so an unrecognised SigType still
                            // yields 2.
                            res = 2; // One or more data field with no appropriate functunality by the wizard
                            switch (sigTypeNode.InnerText)
                            {
                                case "Mandatory":
                                    WinDLL.setSignMan(pgNum,
                                        OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                        OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                    break;
                                case "Optional":
                                    WinDLL.setSignOpt(pgNum,
                                        OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                        OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                    break;
                                case "Initials":
                                    WinDLL.setSignInitials(pgNum,
                                        OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                        OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                    break;
                                case "Image":
                                    WinDLL.setSignImge(pgNum,
                                        OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                        OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                    break;
                                case "Text":
                                    WinDLL.setSignTxt(pgNum,
                                        OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                        OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                    break;
                                case "CheckBox":
                                    WinDLL.setSignChkBox(pgNum,
                                        OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                        OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                    break;
                                case "FingerPrint":
                                    WinDLL.setSignFngrPrnt(pgNum,
                                          OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                          OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                    break;
                            }
                        }
                        // The logged values describe a horizontal line through the middle of the
                        // rectangle, shortened by the offset at each end. (410, 115, 700, 145)
                        // with offset 5 logs (415, 130, 695, 130). Nothing beyond the log uses
                        // these numbers.
                        WinDLL.PutMessage(3, 
                            WinDLL.frmtDebugMessage(String.Format("With A Trigger OverLapRectangleCoards - (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3})",
                            OverLapPholdXmin + offset, (OverLapPholdYmin + OverLapPholdYmax) / 2, OverLapPholdXmax - offset, (OverLapPholdYmin + OverLapPholdYmax) / 2)));
                    }
                }
                else if (xmlSigLine.Attributes["Type"].Value == "OfstDoc") 	// Without trigger (Math to document paramters (paper size, retrive area)
                {
                    // The absolute variant reads Xmin to Ymax directly, rather than the Ofst
                    // elements, and applies the same mirroring as the trigger variant.
                    int Xmin = Convert.ToInt32(xmlSigLine.SelectSingleNode("./Xmin").InnerText);
                    int Ymin = Convert.ToInt32(xmlSigLine.SelectSingleNode("./Ymin").InnerText);
                    int Xmax = Convert.ToInt32(xmlSigLine.SelectSingleNode("./Xmax").InnerText);
                    int Ymax = Convert.ToInt32(xmlSigLine.SelectSingleNode("./Ymax").InnerText);

                    if (sigTypeNode == null)
                        WinDLL.setSign(pgNum, Ymin, WinDLL.PaperWidth - Xmax, Ymax, WinDLL.PaperWidth - Xmin);
                    else
                    {
                        res = 2; // One or more data field with no appropriate functunality by the wizard
                        switch (sigTypeNode.InnerText)
                        {
                            case "Mandatory":
                                WinDLL.setSignMan(pgNum, Ymin, WinDLL.PaperWidth - Xmax, Ymax, WinDLL.PaperWidth - Xmin);
                                break;
                            case "Optional":
                                WinDLL.setSignOpt(pgNum, Ymin, WinDLL.PaperWidth - Xmax, Ymax, WinDLL.PaperWidth - Xmin);
                                break;
                            case "Initials":
                                WinDLL.setSignInitials(pgNum, Ymin, WinDLL.PaperWidth - Xmax, Ymax, WinDLL.PaperWidth - Xmin);
                                break;
                            case "Image":
                                WinDLL.setSignImge(pgNum, Ymin, WinDLL.PaperWidth - Xmax, Ymax, WinDLL.PaperWidth - Xmin);
                                break;
                            case "Text":
                                WinDLL.setSignTxt(pgNum, Ymin, WinDLL.PaperWidth - Xmax, Ymax, WinDLL.PaperWidth - Xmin);
                                break;
                            case "CheckBox":
                                WinDLL.setSignChkBox(pgNum, Ymin, WinDLL.PaperWidth - Xmax, Ymax, WinDLL.PaperWidth - Xmin);
                                break;
                            case "FingerPrint":
                                WinDLL.setSignFngrPrnt(pgNum, Ymin, WinDLL.PaperWidth - Xmax, Ymax, WinDLL.PaperWidth - Xmin);
                                break;
                        }
                    }
                    WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("WithOut Trigger OverLapRectangleCoards - (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3})"
                        , Xmin + offset
                        , (Ymin + Ymax) / 2
                        , Xmax - offset
                        , (Ymin + Ymax) / 2)));
                }
            }
            return res; //Well done! 
        }

        /// <summary>
        /// Handles document-wide triggers. For each GlplTrig of Type "SigLine", every occurrence of
        /// TrigWord in the whole document gets its own rectangle on the page where it was found.
        /// GlplTrig nodes of any other Type are ignored.
        /// </summary>
        static void ManageGlplTrigsData(XmlNode GlplTrigsNode)
        {
            XmlNodeList GlplTrigsChilds = GlplTrigsNode.SelectNodes("./GlplTrig");

            foreach (XmlNode trigger in GlplTrigsChilds)
            {
                if (trigger.Attributes["Type"].Value == "SigLine")
                {

                    XmlNode sigTypeNode = trigger.SelectSingleNode("./SigType");
                    // A line with no SigType is untyped and goes to setSign, as page lines do.
                    string sigType = sigTypeNode == null ? null : sigTypeNode.InnerText;


                    int offset = Convert.ToInt32(trigger.Attributes["LineOfst"].Value);
                    string TrigWord = trigger.SelectSingleNode("./TrigWord").InnerText;

                    int Xmin = Convert.ToInt32(trigger.SelectSingleNode("./XminOfst").InnerText);
                    int Ymin = Convert.ToInt32(trigger.SelectSingleNode("./YminOfst").InnerText);
                    int Xmax = Convert.ToInt32(trigger.SelectSingleNode("./XmaxOfst").InnerText);
                    int Ymax = Convert.ToInt32(trigger.SelectSingleNode("./YmaxOfst").InnerText);

                    int TrigPgOfst = -1, TrigLnOfst = -1;

                    List<int> PgNumList = new List<int>();
                    List<int> TrigPgOfstList = new List<int>();
                    List<int> TrigLnOfstList = new List<int>();

                    // cashTrigCoords fills three lists in parallel, where index i is one hit: its
                    // page, its X position and its line position. Three hits of the word give
                    // three entries in each list, and no hits leave the loop below with nothing to
                    // do.
                    IniFileHndl.cashTrigCoords(TrigWord, ref PgNumList, ref TrigPgOfstList, ref TrigLnOfstList);

                    WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("Glopal trig {0} to signature lines,found {1}.", TrigWord, PgNumList.Count)));
                    for (int i = 0; i < PgNumList.Count; i++)
                    {
                        TrigPgOfst = TrigPgOfstList[i];
                        TrigLnOfst = TrigLnOfstList[i];

                        // The rectangle is derived from each hit's position exactly as for page
                        // trigger lines, so the same offsets are repeated at every hit.
                        int OverLapPholdXmin = TrigPgOfst + Xmin; int OverLapPholdYmin = TrigLnOfst + Ymin;
                        int OverLapPholdXmax = TrigPgOfst + Xmax; int OverLapPholdYmax = TrigLnOfst + Ymax;

                        // The null case stands for a missing SigType. A SigType text that matches
                        // no case places nothing for that hit.
                        switch (sigType)
                        {
                            case null:
                                WinDLL.setSign(PgNumList[i],
                                    OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                    OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                break;
                            case "Mandatory":
                                WinDLL.setSignMan(PgNumList[i],
                                    OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                    OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                break;
                            case "Optional":
                                WinDLL.setSignOpt(PgNumList[i],
                                    OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                    OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                break;
                            case "Initials":
                                WinDLL.setSignInitials(PgNumList[i],
                                    OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                    OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                break;
                            case "Image":
                                WinDLL.setSignImge(PgNumList[i],
                                    OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                    OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                break;
                            case "Text":
                                WinDLL.setSignTxt(PgNumList[i],
                                    OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                    OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                break;
                            case "CheckBox":
                                WinDLL.setSignChkBox(PgNumList[i],
                                    OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                    OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                break;
                            case "FingerPrint":
                                WinDLL.setSignFngrPrnt(PgNumList[i],
                                      OverLapPholdYmin, WinDLL.PaperWidth - OverLapPholdXmax,
                                      OverLapPholdYmax, WinDLL.PaperWidth - OverLapPholdXmin);
                                break;
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Writes one DataField element, with a Name and a Value, for each DataField of a Page
        /// node. Fields whose trigger word is not found on the page produce no element. The caller
        /// must have opened the writer inside RunTimeDataFields and must close it.
        /// </summary>
        private static void ManagePageTmpltDataFields(XmlNode pgNode, XmlTextWriter XmlOutDataFieldsWriter)
        {
            int pgNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);

            XmlNodeList dataFieldsChilds = pgNode.SelectNodes("./DataField");


            WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("ManagePageTmpltDataFields Entry.")));
            String resString;

            foreach (XmlNode xmlDataField in dataFieldsChilds)
            {
                Boolean IsNumeric = false;
                // IsNumeric holds only when the attribute text is exactly "True"; a missing
                // attribute or any other text means false.
                if (xmlDataField.Attributes["IsNumeric"] != null) IsNumeric = (xmlDataField.Attributes["IsNumeric"].Value == "True"); // default false
                if (xmlDataField.Attributes["Type"].Value == "OfstTrig")
                {
                    string TrigWord = xmlDataField.SelectSingleNode("./TrigWord").InnerText;

                    // Data field trigger offsets come from elements named Xmin to Ymax, not the
                    // XminOfst names used by signature lines.
                    int Xmin = Convert.ToInt32(xmlDataField.SelectSingleNode("./Xmin").InnerText);
                    int Ymin = Convert.ToInt32(xmlDataField.SelectSingleNode("./Ymin").InnerText);
                    int Xmax = Convert.ToInt32(xmlDataField.SelectSingleNode("./Xmax").InnerText);
                    int Ymax = Convert.ToInt32(xmlDataField.SelectSingleNode("./Ymax").InnerText);

                    int TrigPgOfst = -1, TrigLnOfst = -1;

                    // When the trigger is missing, the field is left out of the file entirely
                    // rather than written with an empty value.
                    if (IniFileHndl.searchTextCoards(pgNum, TrigWord, ref TrigPgOfst, ref TrigLnOfst)) //the trigger's target should be on the same line 
                    {
                        int SnipPholdXmin = TrigPgOfst + Xmin; int SnipPholdYmin = TrigLnOfst + Ymin;
                        int SnipPholdXmax = TrigPgOfst + Xmax; int SnipPholdYmax = TrigLnOfst + Ymax;

                        XmlOutDataFieldsWriter.WriteStartElement("DataField");
                        XmlOutDataFieldsWriter.WriteElementString("Name", xmlDataField.SelectSingleNode("./Data_Field_Name").InnerText);

                        // The rectangle is built from the trigger the same way as for signature
                        // lines, but without mirroring, and the text inside it becomes the value.
                        resString = IniFileHndl.searchTextFile(pgNum, SnipPholdXmin, SnipPholdYmin, SnipPholdXmax, SnipPholdYmax);
                        if (IsNumeric)
                            resString = ExtractOnlyDigits(resString);

                        XmlOutDataFieldsWriter.WriteElementString("Value", resString);

                        XmlOutDataFieldsWriter.WriteEndElement();
                    }
                }
                else if (xmlDataField.Attributes["Type"].Value == "OfstDoc") 	// Without trigger (Math to document paramters (paper size, retrive area)
                {
                    int Xmin = Convert.ToInt32(xmlDataField.SelectSingleNode("./Xmin").InnerText);
                    int Ymin = Convert.ToInt32(xmlDataField.SelectSingleNode("./Ymin").InnerText);
                    int Xmax = Convert.ToInt32(xmlDataField.SelectSingleNode("./Xmax").InnerText);
                    int Ymax = Convert.ToInt32(xmlDataField.SelectSingleNode("./Ymax").InnerText);

                    XmlOutDataFieldsWriter.WriteStartElement("DataField");
                    XmlOutDataFieldsWriter.WriteElementString("Name", xmlDataField.SelectSingleNode("./Data_Field_Name").InnerText);



                    // The absolute variant always writes an element, even when the rectangle holds
                    // no text.
                    resString = IniFileHndl.searchTextFile(pgNum, Xmin, Ymin, Xmax, Ymax);
                    if (IsNumeric)
                        resString = ExtractOnlyDigits(resString);

                    XmlOutDataFieldsWriter.WriteElementString("Value", resString);

                    XmlOutDataFieldsWriter.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Applies one template file in a fixed order. It initialises the signature wizard state,
        /// places global trigger lines, and builds and cleans the output name. It then places page
        /// signature lines while writing data fields, adds input-name fields and calls SigWizFile
        /// with the result code. Last, it moves the file to the new name and returns that path
        /// through NewOutNamePath, or an empty string.
        /// </summary>
        static void ApplyTmpltData(String TmpltFilePath, ref string NewOutNamePath, ref string InScript, ref string OutScript)
        {
            WinDLL.PutMessage(3, WinDLL.frmtDebugMessage(String.Format("Apply Template {0}", TmpltFilePath)));

            XmlDocument xmlDocTmplt = new XmlDocument();
            xmlDocTmplt.Load(TmpltFilePath);

            String orientation = xmlDocTmplt.SelectSingleNode("/SWDDataFormat").Attributes["Orientation"].Value;

            XmlNodeList pagesData = xmlDocTmplt.SelectNodes("/SWDDataFormat/Page");

            // sigWizInitState is called before every setter call made by the global trigger and
            // page methods below, so moving it later would act on the rectangles already placed.
            WinDLL.sigWizInitState();

            int res = 1; //Well done

            // FirstScript becomes InScript and SecondScript becomes OutScript. A missing element
            // keeps the value the caller passed in.
            XmlNode scriptNode = xmlDocTmplt.SelectSingleNode("/SWDDataFormat/FirstScript");
            if (scriptNode != null) InScript = scriptNode.InnerText;

            scriptNode = xmlDocTmplt.SelectSingleNode("/SWDDataFormat/SecondScript");
            if (scriptNode != null) OutScript = scriptNode.InnerText;

            scriptNode = xmlDocTmplt.SelectSingleNode("/SWDDataFormat/GlopalTrigsData");

                        // The mere presence of GlopalTrigsData sets res to 2, whatever its
                        // children hold.
                        if (scriptNode != null)
            {
                ManageGlplTrigsData(scriptNode);
                res = 2; //With one or more signature lines with no ppropreate functunality by the wizard
            }


            XmlNode xmlOutPtNmeDatFldData = xmlDocTmplt.SelectSingleNode("/SWDDataFormat/OutPutName");
            StringBuilder OutFileName = new StringBuilder();
            // The name is built from the OutPutName element and then has its invalid file-name
            // characters replaced, so it can only be empty if every part and the prefix and suffix
            // were empty.
            OutFileName = ManageOutputNameData(xmlOutPtNmeDatFldData);
            OutFileName = ValidateOutName(OutFileName);

            // A non-empty name becomes a full path beside the original file, keeping its
            // extension. For an original "dir\doc.tif" and the name "INV-77", the result is
            // "dir\INV-77.tif".
            if (OutFileName.Length != 0) //if a new name was built, the original will be moved and renamed to it
                OutFileName = new StringBuilder(Path.Combine(Path.GetDirectoryName(MultiPgTfPath), OutFileName.ToString() + Path.GetExtension(MultiPgTfPath)));

            XmlTextWriter XmlOutDataFieldsWriter = null;
            string dataFldDir = Path.Combine(WinDLL.VpsOutbxFldr, "PostProc");
            Boolean isCreateDatFld = true;
            // When the PostProc folder cannot be created, the user is told and no data field file
            // is written for this job.
            if (!Directory.Exists(dataFldDir))
            {
                try
                {
                    Directory.CreateDirectory(dataFldDir);
                }
                catch (Exception e)
                {
                    MessageBox.Show(String.Format("Failed to create post proccess folder ({0}).\n data field xml can not be created.\n Exact Message = {1}", dataFldDir, e.Message),
                        "Error create directory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    isCreateDatFld = false;
                }
            }
            // The data field file takes the new name when there is one, otherwise the document
            // name. "dir\INV-77.tif" gives "INV-77.xml" in PostProc.
            if(OutFileName.Length != 0)
                WinDLL.VpsDatFldPath = Path.Combine(dataFldDir, Path.GetFileNameWithoutExtension(OutFileName.ToString()) + ".xml");
            else
                WinDLL.VpsDatFldPath = Path.Combine(dataFldDir, Path.GetFileNameWithoutExtension(InFileName) + ".xml");

            // The writer is opened here only when at least one page defines a DataField and the
            // PostProc folder is usable.
            if (isDataFieldInPageExists(pagesData))
            {

                if (isCreateDatFld)
                {
                    XmlOutDataFieldsWriter = new XmlTextWriter(WinDLL.VpsDatFldPath, null);
                    XmlOutDataFieldsWriter.WriteStartDocument();
                    XmlOutDataFieldsWriter.WriteStartElement("RunTimeDataFields");//write xml node
                    XmlOutDataFieldsWriter.WriteStartElement("XmlFileVer");
                    XmlOutDataFieldsWriter.WriteAttributeString("v", "1.0");
                    XmlOutDataFieldsWriter.WriteEndElement();
                }
            }
            // Each page first gets its signature lines and then its data fields. res can move from
            // 1 to 2 here but never back.
            foreach (XmlNode xmlPgData in pagesData)
            {
                int mngPgSigLinesRes = ManagePageTmpltDataSigLines(xmlPgData);
                if (mngPgSigLinesRes == 2) //there are signature lines with no approprate functunatly
                    res = 2; //One or more signature lines without appropreate functunaltly by the wizard

                if (XmlOutDataFieldsWriter != null) //need to create data fields file (Xml data fields are defined)
                {
                    //This one also create Xml DataFileds file, there is no need to open inpt Ifle each time for that
                    ManagePageTmpltDataFields(xmlPgData, XmlOutDataFieldsWriter);
                }
            }

            XmlNode xmlInPtNmeDatFldData = xmlDocTmplt.SelectSingleNode("/SWDDataFormat/InPutNameDataField");

            // This is the second point where the writer can be opened, for the case where the only
            // data fields come from the file name via WordData entries.
            if (xmlInPtNmeDatFldData.SelectNodes("./WordData").Count != 0 && XmlOutDataFieldsWriter == null) //need to create data fields file
                if (isCreateDatFld)
                {
                    XmlOutDataFieldsWriter = new XmlTextWriter(WinDLL.VpsDatFldPath, null);
                    XmlOutDataFieldsWriter.WriteStartDocument();
                    XmlOutDataFieldsWriter.WriteStartElement("RunTimeDataFields");//write xml node
                    XmlOutDataFieldsWriter.WriteStartElement("XmlFileVer");
                    XmlOutDataFieldsWriter.WriteAttributeString("v", "1.0");
                    XmlOutDataFieldsWriter.WriteEndElement();
                }

            if (isCreateDatFld)
            {
                // ManageInputNameData returns at once when the writer is null. WriteEndDocument
                // closes the elements still open, including RunTimeDataFields, before the file is
                // closed.
                ManageInputNameData(xmlInPtNmeDatFldData, XmlOutDataFieldsWriter);

                if (XmlOutDataFieldsWriter != null)
                {
                    XmlOutDataFieldsWriter.WriteEndDocument();
                    XmlOutDataFieldsWriter.Close();
                }
            }
            #region IntegrateSigWizard
            #region SigWizPipLine
            String OutFileNameWithExt = OutFileName.ToString();

            String ScriptCmds;
            // SigWizFile receives the result code res (1 or 2) and the same source path in both
            // path arguments.
            WinDLL.SigWizFile(MultiPgTfPath, MultiPgTfPath, out ScriptCmds, '0', res); //OutTifPath is dummy from here	

            #endregion
            #region ReNameOutput
            // The move happens only when a name was built and the file still exists after
            // SigWizFile. Otherwise the caller receives an empty path.
            if (OutFileName.Length != 0 && File.Exists(MultiPgTfPath))
            {
                NewOutNamePath = OutFileName.ToString();
                try
                {
                    // On an IOException here, for example when the target already exists, the
                    // file stays where it is and the caller gets an empty path, as above.
                    File.Move(MultiPgTfPath, NewOutNamePath);
                }
                catch (IOException)
                {
                    NewOutNamePath = String.Empty;
                }
            }
            else NewOutNamePath = String.Empty;
            #endregion
            #endregion

        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with "_", so "A/B:C" becomes
        /// "A_B_C". StringBuilder.Replace changes the builder it is called on and returns it.
        /// </summary>
        static StringBuilder ValidateOutName(StringBuilder inOutName)
        {
            string invalid = new String(Path.GetInvalidFileNameChars());
            foreach (char c in invalid)
            {
                inOutName = inOutName.Replace(c.ToString(), "_");
            }

            return inOutName;
        }
        /// <summary>
        /// Returns true at the first Page node that has any DataField child, and false for an empty
        /// list.
        /// </summary>
        private static bool isDataFieldInPageExists(XmlNodeList xmlDocPagesDataList)
        {

            foreach (XmlNode xmlPgData in xmlDocPagesDataList)
            {
                if (xmlPgData.SelectNodes("./DataField").Count != 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Keeps only characters for which char.IsDigit is true, so "No. 12-34" gives "1234" and a
        /// string without digits gives an empty string. IsDigit also accepts decimal digits from
        /// scripts other than Latin.
        /// </summary>
        static string ExtractOnlyDigits(string InStr)
        {
            //keep only the digit characters of the string
            char[] temp = InStr.ToCharArray();
            temp = Array.FindAll(temp, (c => (char.IsDigit(c))));
            return new string(temp);
        }

        /// <summary>
        /// Builds the output file name from the children of OutPutName in document order: an
        /// optional prefix, then one part per InPutFileName, OutPutTimePattern or InDocWord child,
        /// then an optional suffix. With prefix "INV", delimiter "-", parts "A1" and "77" and
        /// suffix "X", the result is "INV-A1-77-X".
        /// </summary>
        static StringBuilder ManageOutputNameData(XmlNode OutPutNameNode)
        {
            StringBuilder res = new StringBuilder();

            // The character 'N' stands for "no delimiter". Only the first character of the element
            // text is used, so "--" acts as "-".
            char outPutDelim = 'N';
            if (OutPutNameNode.SelectSingleNode("./OutputDelim").InnerText != "None")
                outPutDelim = OutPutNameNode.SelectSingleNode("./OutputDelim").InnerText.ToCharArray()[0];

            char[] inPutDelim = new[] { 'N' };
            if (OutPutNameNode.SelectSingleNode("./InputDelim").InnerText != "None")
                inPutDelim[0] = OutPutNameNode.SelectSingleNode("./InputDelim").InnerText.ToCharArray()[0];

            // isNewName makes the output delimiter go before every part except the first one
            // actually appended.
            bool isNewName = true;     // while true don't add the output delim

            string strToAdd = string.Empty;

            if (OutPutNameNode.SelectSingleNode("./PrefixStr") != null && OutPutNameNode.SelectSingleNode("./PrefixStr").InnerText != String.Empty)
            {
                string prefix = OutPutNameNode.SelectSingleNode("./PrefixStr").InnerText;

                // A prefix containing any invalid file-name character is dropped entirely, and the
                // next part then counts as the first.
                if (prefix.IndexOfAny(Path.GetInvalidFileNameChars()) < 0) //no illegal char in prefix
                {
                    res.Append(prefix);
                    isNewName = false; // there is prefix...the output delim should be added
                }
            }

            // Children with other names, including the delimiter, prefix and suffix elements
            // themselves, fall through the switch with an empty part and add nothing.
            foreach (XmlNode outPtNmeChild in (OutPutNameNode.ChildNodes))
            {
                strToAdd = string.Empty;
                switch (outPtNmeChild.LocalName)
                {
                    case "InPutFileName":
                        switch (outPtNmeChild.Attributes["Type"].Value)
                        {
                            case "WordOfstPair":
                                Int32 BeginOfst = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./BeginOfst").InnerText);
                                Int32 WordLen = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./WordLen").InnerText);

                                // Takes WordLen characters from BeginOfst. For "ABC12345" with
                                // BeginOfst 3 and WordLen 2, the part is "12"; a name shorter than
                                // 5 characters gives "TShort".
                                strToAdd = (InFileName.Length >= BeginOfst + WordLen) ? InFileName.Substring(BeginOfst, WordLen) : "TShort";
                                break;

                            case "KeyValPair":
                                String targetKey = outPtNmeChild.SelectSingleNode("./Key").InnerText;
                                int ValueWordLen = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./ValueWordLen").InnerText);

                                if (inPutDelim[0] != 'N') //character delimeter must limit the input file name
                                {
                                    // With a delimiter, the part is the token that follows the
                                    // first token equal to the key. "inv_ID_778_x" with "_" and
                                    // key "ID" gives "778"; ValueWordLen is not used in this mode.
                                    // A key that is the last token gives "ErrorRuleKeyValPair",
                                    // and a key that is absent leaves the part empty, so it is
                                    // skipped.
                                    string[] TestSplit = InFileName.Split(inPutDelim);

                                    for (int i = 0; i < TestSplit.Length; i++)
                                    {
                                        if (TestSplit[i] == targetKey)
                                        {
                                            if (i == TestSplit.Length - 1) //there is no value for this key
                                            {
                                                strToAdd = "ErrorRuleKeyValPair";
                                            }
                                            else

                                                strToAdd = TestSplit[i + 1];
                                            break;
                                        }
                                    }
                                }
                                else //No delimeter limit
                                {
                                    // Without a delimiter, the part is ValueWordLen characters
                                    // after the first occurrence of the key. "xxID778yy" with key
                                    // "ID" and length 3 gives "778". An absent key, or too few
                                    // characters after it, gives "ErrorRuleKeyValPair".
                                    int ValAt = InFileName.IndexOf(targetKey);

                                    if (ValAt == -1 || InFileName.Length < ValAt + targetKey.Length + ValueWordLen) //there is no key in the sturct, or too short a value after it
                                        strToAdd = "ErrorRuleKeyValPair";
                                    else
                                    {
                                        strToAdd = InFileName.Substring(ValAt + targetKey.Length, ValueWordLen);  //WordLen should be (FileName).substr(At,WordLen)																					
                                    }
                                }
                                break;
                        }
                        break;

                    case "OutPutTimePattern":
                        // The element text is used as a .NET custom date and time format string
                        // for the current local time. Characters the result may contain that are
                        // invalid in file names are replaced later by ValidateOutName.
                        DateTime dt = DateTime.Now;
                        strToAdd = dt.ToString(outPtNmeChild.InnerText);
                        break;

                    case "InDocWord":

                        bool IsNumeric = false;
                        if (outPtNmeChild.Attributes["IsNumeric"] != null) IsNumeric = (outPtNmeChild.Attributes["IsNumeric"].Value == "True");


                        // The trigger variant reads text from a rectangle offset from TrigWord on
                        // the page given by PgNum. A trigger that is not found leaves the part
                        // empty, so it is skipped.
                        if (outPtNmeChild.Attributes["Type"].Value == "OfstTrig")
                        {
                            string TrigWord = outPtNmeChild.SelectSingleNode("./TrigWord").InnerText;

                            int PgNum = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./PgNum").InnerText);
                            int Xmin = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./Xmin").InnerText);
                            int Ymin = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./Ymin").InnerText);
                            int Xmax = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./Xmax").InnerText);
                            int Ymax = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./Ymax").InnerText);

                            int TrigPgOfst = -1, TrigLnOfst = -1;

                            if (IniFileHndl.searchTextCoards(PgNum, TrigWord, ref TrigPgOfst, ref TrigLnOfst))		//the trigger's target should be on the same line 
                            {                                                        								//as the rectangle we look for
                                int SnipPholdXmin = TrigPgOfst + Xmin; int SnipPholdYmin = TrigLnOfst + Ymin;
                                int SnipPholdXmax = TrigPgOfst + Xmax; int SnipPholdYmax = TrigLnOfst + Ymax;
                                strToAdd = IniFileHndl.searchTextFile(PgNum, SnipPholdXmin, SnipPholdYmin, SnipPholdXmax, SnipPholdYmax);
                            }
                        }
                        else if (outPtNmeChild.Attributes["Type"].Value == "OfstDoc") //minipulation values are offsets to the page coards
                        {
                            int PgNum = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./PgNum").InnerText);
                            int Xmin = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./Xmin").InnerText);
                            int Ymin = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./Ymin").InnerText);
                            int Xmax = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./Xmax").InnerText);
                            int Ymax = Convert.ToInt32(outPtNmeChild.SelectSingleNode("./Ymax").InnerText);

                            // The absolute variant reads the text inside the given rectangle on
                            // page PgNum.
                            strToAdd = IniFileHndl.searchTextFile(PgNum, Xmin, Ymin, Xmax, Ymax);

                        }
                        // Digit filtering runs after either variant, so a field with no digits
                        // becomes empty and drops out of the name.
                        if (IsNumeric)
                            strToAdd = ExtractOnlyDigits(strToAdd);

                        break;
                }
                // Empty parts are skipped entirely, so no delimiter is doubled and none leads the
                // name when no prefix was added.
                if (strToAdd != string.Empty)
                {
                    if (isNewName)
                    {
                        isNewName = false;
                        res.Append(strToAdd);
                    }
                    else
                    {
                        if (outPutDelim != 'N')
                            res.Append(outPutDelim.ToString() + strToAdd);
                        else
                            res.Append(strToAdd);
                    }
                }
            }
            // The suffix follows the same delimiter rule as the parts. With no prefix and no parts
            // it becomes the whole name, with no delimiter before it.
            if (OutPutNameNode.SelectSingleNode("./SuffixStr") != null && OutPutNameNode.SelectSingleNode("./SuffixStr").InnerText != String.Empty)
            {
                if (isNewName)
                {
                    isNewName = false;
                    res.Append(OutPutNameNode.SelectSingleNode("./SuffixStr").InnerText);
                }
                else
                {
                    if (outPutDelim != 'N')
                        res.Append(outPutDelim.ToString() + OutPutNameNode.SelectSingleNode("./SuffixStr").InnerText);
                    else res.Append(OutPutNameNode.SelectSingleNode("./SuffixStr").InnerText);
                }
            }
            return res;
        }

        /// <summary>
        /// Adds one DataField element per WordData child of InPutNameDataField, taking its value
        /// from the document name. Unlike the output name, error texts such as "TShort" and
        /// "ErrorRuleKeyValPair", and empty values, are written as they are.
        /// </summary>
        static void ManageInputNameData(XmlNode InPutNameFieldsNode, XmlTextWriter XmlOutDataFieldsWriter)
        {
            if (XmlOutDataFieldsWriter == null)
                return;

            char[] inPutDelim = new[] { 'N' };
            // As in the output name, 'N' stands for no delimiter and only the first character of
            // the element text counts.
            if (InPutNameFieldsNode.SelectSingleNode("./InputDelim").InnerText != "None")
                inPutDelim[0] = InPutNameFieldsNode.SelectSingleNode("./InputDelim").InnerText.ToCharArray()[0];

            XmlNodeList wordDataNodes = InPutNameFieldsNode.SelectNodes("./WordData");

            foreach (XmlNode _inFilName in wordDataNodes)
            {
                switch (_inFilName.Attributes["Type"].Value)
                {
                    case "WordOfstPair":
                        Int32 BeginOfst = Convert.ToInt32(_inFilName.SelectSingleNode("./BeginOfst").InnerText);
                        Int32 WordLen = Convert.ToInt32(_inFilName.SelectSingleNode("./WordLen").InnerText);
                        string dataFieldName2 = _inFilName.SelectSingleNode("./DataFieldName").InnerText;

                        XmlOutDataFieldsWriter.WriteStartElement("DataField");
                        XmlOutDataFieldsWriter.WriteElementString("Name", dataFieldName2);
                        // As in the output-name path, a file name too short for the slice gives "TShort".
                        XmlOutDataFieldsWriter.WriteElementString("Value", (InFileName.Length >= BeginOfst + WordLen) ? InFileName.Substring(BeginOfst, WordLen) : "TShort");
                        XmlOutDataFieldsWriter.WriteEndElement();

                        break;

                    case "KeyValPair":

                        String targetKey = _inFilName.SelectSingleNode("./Key").InnerText;
                        int ValueWordLen = Convert.ToInt32(_inFilName.SelectSingleNode("./ValueWordLen").InnerText);
                        string dataFieldName1 = _inFilName.SelectSingleNode("./DataFieldName").InnerText;
                        StringBuilder tempStrRes = new StringBuilder();
                        if (inPutDelim[0] != 'N') //character delimeter must limit the input file name
                        {
                            // With a delimiter, a key missing from every token leaves tempStrRes
                            // empty, so the field is written with an empty value.
                            string[] TestSplit = InFileName.Split(inPutDelim);

                            for (int i = 0; i < TestSplit.Length; i++)
                            {
                                if (TestSplit[i] == targetKey)
                                {
                                    if (i == TestSplit.Length - 1) //there is no value for this key
                                    {
                                        tempStrRes.Append("ErrorRuleKeyValPair");
                                        break;
                                    }
                                    else
                                        tempStrRes.Append(TestSplit[i + 1]);

                                    break;
                                }
                            }
                        }
                        else //No delimeter limit
                        {
                            int ValAt = InFileName.IndexOf(targetKey);

                            if (ValAt == -1 || InFileName.Length < ValAt + targetKey.Length + ValueWordLen) //there is no key in the sturct, or too short a value after it
                                tempStrRes.Append("ErrorRuleKeyValPair");
                            else
                            {
                                // Takes ValueWordLen characters after the first occurrence of the
                                // key.
                                tempStrRes.Append(InFileName.Substring(ValAt + targetKey.Length, ValueWordLen));  //WordLen should be (FileName).substr(At,WordLen)																					
                            }
                        }
                        XmlOutDataFieldsWriter.WriteStartElement("DataField");
                        XmlOutDataFieldsWriter.WriteElementString("Name", dataFieldName1);
                        XmlOutDataFieldsWriter.WriteElementString("Value", tempStrRes.ToString());
                        XmlOutDataFieldsWriter.WriteEndElement();
                        break;
                }
            }
        }
        /// <summary>
        /// this function loads the template index file (for the future versions may contain a table of tables, now it contains a table of formats)
        /// </summary>
        /// <param name="IndxXmlPath"></param>
        static string FindTemplate(string IndxXmlPath)
        {
            XmlDocument indxXMLDoc = new XmlDocument();
            indxXMLDoc.Load(IndxXmlPath);

            XmlNodeList fileTypeIndxNods = indxXMLDoc.SelectNodes("/TemPlateIndexFile/FileTypeIndex");

            foreach (XmlNode xmlTmpltNode in fileTypeIndxNods)
            {
                // Only the exact text "True" enables an entry; anything else skips it.
                if (xmlTmpltNode.Attributes["Enabled"].Value == "True")
                {
                    string tmpltFileName = TemplateNodeCheck(xmlTmpltNode);
                    if (tmpltFileName != string.Empty)
                    {
                        return tmpltFileName;
                    }
                }

            }
            return string.Empty;
        }

        /// <summary>
        /// Every WordData child must match the document name; the first mismatch returns false, and
        /// a node with no WordData matches any name. As elsewhere, the delimiter 'N' means none.
        /// </summary>
        private static bool TemplateNodeCheckIdByFileName(XmlNode xmlIdNode)
        {

            char[] inPutDelim = new[] { 'N' };
            if (xmlIdNode.SelectSingleNode("./Delim").InnerText != "None")
                inPutDelim[0] = xmlIdNode.SelectSingleNode("./Delim").InnerText.ToCharArray()[0];

            XmlNodeList wordDataNodes = xmlIdNode.SelectNodes("./WordData");

            foreach (XmlNode _inFilName in wordDataNodes)
            {
                switch (_inFilName.Attributes["Type"].Value)
                {

                    case "WordOfstPair"://key word 
                        Int32 BeginOfst = Convert.ToInt32(_inFilName.SelectSingleNode("./BeginOfst").InnerText);
                        Int32 WordLen = Convert.ToInt32(_inFilName.SelectSingleNode("./WordLen").InnerText);
                        string strCmp = _inFilName.SelectSingleNode("./KeyWord").InnerText;

                        // The slice must both fit and equal KeyWord. For "ABC12345" with BeginOfst
                        // 3, WordLen 2 and KeyWord "12", this entry matches.
                        if (!(InFileName.Length >= BeginOfst + WordLen && InFileName.Substring(BeginOfst, WordLen) == strCmp))
                            return false;

                        break;

                    case "KeyValPair":  //need to prove target value


                        String targetKey = _inFilName.SelectSingleNode("./Key").InnerText;
                        int ValueWordLen = Convert.ToInt32(_inFilName.SelectSingleNode("./ValueWordLen").InnerText);
                        string strCmp1 = _inFilName.SelectSingleNode("./KeyWord").InnerText;

                        if (inPutDelim[0] != 'N') //character delimeter must limit the input file name
                        {
                            // With a delimiter, the first token equal to the key decides.
                            // "A_ID_7781_B" with key "ID", ValueWordLen 3 and KeyWord "778"
                            // matches, because "7781" starts with "778".
                            string[] TestSplit = InFileName.Split(inPutDelim);

                            int i;
                            for (i = 0; i < TestSplit.Length; i++)
                            {
                                if (TestSplit[i] == targetKey)
                                {
                                    // The value after the key must start with KeyWord over
                                    // ValueWordLen characters. A key as the last token, or a shorter value, fails.
                                    if (i != TestSplit.Length - 1 && TestSplit[i + 1].Length >= ValueWordLen && TestSplit[i + 1].Substring(0,ValueWordLen) == strCmp1)
                                    {
                                        break;//the value for the target key matches
                                    }
                                    else
                                        return false;
                                }
                            }
                            // i reaches the token count only when the loop ends without a break,
                            // which means no token equalled the key.
                            if (i == TestSplit.Length) //the key was not found
                                return false;
                        }
                        else //No delimeter limit
                        {
                            int ValAt = InFileName.IndexOf(targetKey);

                            // Without a delimiter, the ValueWordLen characters after the first
                            // occurrence of the key must equal KeyWord. For "xxID778yy" with key
                            // "ID", length 3 and KeyWord "778", this entry matches.
                            if (ValAt == -1 || InFileName.Length < ValAt + targetKey.Length + ValueWordLen || InFileName.Substring(ValAt + targetKey.Length, ValueWordLen) != strCmp1)
                                return false;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Every WordData entry on every listed Page must match the document text. The first
        /// mismatch returns false, and a node with no pages or entries matches.
        /// </summary>
        private static bool TemplateNodeCheckIdByInDocWord(XmlNode xmlIdNode)
        {
            XmlNodeList tmpltPgNodes = xmlIdNode.SelectNodes("./Page");

            foreach (XmlNode pgNode in tmpltPgNodes)
            {
                int PgNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);
                XmlNodeList pgWordDataNodes = pgNode.SelectNodes("./WordData");

                foreach (XmlNode _doc in pgWordDataNodes)
                {
                    if (_doc.Attributes["Type"].Value == "OfstTrig")  //comparison is insinsitive for validity (we might dealing with lines matching here)
                    {
                        // Here KeyWord is the expected text and TrigWord is the anchor that is
                        // searched for.
                        String KeyWord = _doc.SelectSingleNode("./KeyWord").InnerText;
                        String TrigWord = _doc.SelectSingleNode("./TrigWord").InnerText;

                        int Xmin = Convert.ToInt32(_doc.SelectSingleNode("./Xmin").InnerText);
                        int Ymin = Convert.ToInt32(_doc.SelectSingleNode("./Ymin").InnerText);
                        int Xmax = Convert.ToInt32(_doc.SelectSingleNode("./Xmax").InnerText);
                        int Ymax = Convert.ToInt32(_doc.SelectSingleNode("./Ymax").InnerText);

                        int TrigPgOfst = -1, TrigLnOfst = -1;

                        // If the trigger word is not found on the page, this entry does not reject
                        // the template. Only a found trigger whose rectangle text differs from
                        // KeyWord returns false.
                        if (IniFileHndl.searchTextCoards(PgNum, TrigWord, ref TrigPgOfst, ref TrigLnOfst)) //this function looks for the match in the table
                        {

                            int SnipPholdXmin = TrigPgOfst + Xmin; int SnipPholdYmin = TrigLnOfst + Ymin;
                            int SnipPholdXmax = TrigPgOfst + Xmax; int SnipPholdYmax = TrigLnOfst + Ymax;

                            // The rectangle is the trigger position plus the offsets, and the text
                            // found there must equal KeyWord character for character.
                            if (KeyWord != IniFileHndl.searchTextFile(PgNum, SnipPholdXmin, SnipPholdYmin, SnipPholdXmax, SnipPholdYmax))
                                return false;
                        }

                    }
                    else if (_doc.Attributes["Type"].Value == "OfstDoc") 	// Without trigger (Math to document paramters (paper size, retrive area)
                    {
                        String TargetWord = _doc.SelectSingleNode("./KeyWord").InnerText;

                        int Xmin = Convert.ToInt32(_doc.SelectSingleNode("./Xmin").InnerText);
                        int Ymin = Convert.ToInt32(_doc.SelectSingleNode("./Ymin").InnerText);
                        int Xmax = Convert.ToInt32(_doc.SelectSingleNode("./Xmax").InnerText);
                        int Ymax = Convert.ToInt32(_doc.SelectSingleNode("./Ymax").InnerText);

                        // The absolute variant compares the text in the fixed rectangle with
                        // KeyWord character for character.
                        if (TargetWord != IniFileHndl.searchTextFile(PgNum, Xmin, Ymin, Xmax, Ymax))
                            return false;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Runs the identity checks found under the first child of an index entry. Children with
        /// IdType "FileName" or "InDocWord" must all pass, and any other IdType is ignored. If none
        /// fail, the entry's XMLFileName attribute is returned; otherwise an empty string.
        /// </summary>
        static string TemplateNodeCheck(XmlNode xmlTmpltNode)
        {
            XmlNode xmlTTmpltIDchield = xmlTmpltNode.FirstChild;

            foreach (XmlNode xmlIdNode in xmlTTmpltIDchield.ChildNodes)
            {
                switch (xmlIdNode.Attributes["IdType"].Value)
                {
                    case "FileName":
                        if (!TemplateNodeCheckIdByFileName(xmlIdNode)) return string.Empty; //fail find template
                        break;
                    case "InDocWord":
                        if (!TemplateNodeCheckIdByInDocWord(xmlIdNode)) return string.Empty; //fail find template
                        break;
                }
            }
            return xmlTmpltNode.Attributes["XMLFileName"].Value; //Find myTemplate
        }

        private static void LoadIndexFile(String TempInboxPath)
        {
        }
        #endregion
    }
}   
