/*
 * Holds the program-wide folder paths and the native entry points of the device configuration
 * library and the signature wizard library. WinDllInit has to run before the folder fields are
 * used. It reads the inbox folder from configuration and returns false if that is missing. For the
 * templates, scripts, working and outbox folders it then takes the configured path, or derives one
 * beside the inbox and saves it back, creating each folder that does not exist. Finally it makes a
 * Publish folder inside the inbox. The remaining methods wrap the wizard calls and write log
 * messages.
 */
using System.Text;
using System.Runtime.InteropServices;
using System;
using System.IO;
using System.Windows.Forms;

namespace SWD_GUI
{
    class WinDLL
    {
        const string InstVersion = "VPsign";
        /// <summary>
        /// Set from the application base directory by WinDllInit and copied to
        /// Constants.VpSignInstallPath.
        /// </summary>
        public static string InstallPath = "";
        /// <summary>
        /// Base for the derived templates, scripts, working and outbox folders and for the publish
        /// folder; those fields stay empty if WinDllInit returns early.
        /// </summary>
        public static string VpsInbxFldr = String.Empty;
        public static int PaperWidth = 800;
        public static string InPutFilePath = "";
        public static string InputDeviceName = String.Empty;
        public static string VpsTempltsFldr = String.Empty;
        public static string VpsScrptsFldr = String.Empty;
        public static string SwdWorkingFolder = String.Empty;
        public static string PublishFolder = String.Empty;
        public static string VpsOutbxFldr = String.Empty;
        public static string VpsDatFldPath = String.Empty;

        //POPUP

        [DllImport("vpsusb.dll", EntryPoint = "VpsGetConfig")]
        public static extern int VpsGetConfig(string lpAppName, string lpKeyName
                        , string lpDefault, Byte[] lpReturnedString, int nSize);

        /// <summary>
        /// WinDllInit stores the returned text in InputDeviceName right after the inbox is read.
        /// </summary>
        [DllImport("vpsusb.dll", EntryPoint = "GetDeviceName")]
        public static extern string GetDeviceName();

        [DllImport("vpsusb.dll", EntryPoint = "VpsSetConfig")]
        public static extern void VpsSetConfig(string szSection, string szPar, string szValue);


        //SIGN
        [DllImport("SigWiz.dll", EntryPoint = "setSign")]
        public static extern int setSign(int pageNum, int x1, int y1, int x2, int y2);



        //<========================================  POPUP FILE NAME
        [DllImport("SigWiz.dll", EntryPoint = "vpsGetSignWizToFile")]
        public static extern int vpsGetSignWizToFile(StringBuilder inFileName, StringBuilder outFileName, StringBuilder errOutBaff, Int32 errOutBaffLen);
        [DllImport("SigWiz.dll", EntryPoint = "abortSigWizSession")]
        public static extern void abortSigWizSession();

        /*
         * return value  0 - Fail, else Success  
         * may generate exceptions as well
         */
        [DllImport("SigWiz.dll", EntryPoint = "isSigWizInialized")]
        public static extern int isSigWizInialized();
        //Supparted signatures
        [DllImport("SigWiz.dll", EntryPoint = "setSignMan")]
        public static extern int setSignMan(int pageNum, int x1, int y1, int x2, int y2);
        /// <summary>
        /// This entry and the setSign* entries after it take a page number and two x/y pairs and
        /// return an int.
        /// </summary>
        [DllImport("SigWiz.dll", EntryPoint = "setSignOpt")]
        public static extern int setSignOpt(int pageNum, int x1, int y1, int x2, int y2);
        [DllImport("SigWiz.dll", EntryPoint = "setSignInitials")]
        public static extern int setSignInitials(int pageNum, int x1, int y1, int x2, int y2);
        [DllImport("SigWiz.dll", EntryPoint = "setSignImge")]
        public static extern int setSignImge(int pageNum, int x1, int y1, int x2, int y2);
        [DllImport("SigWiz.dll", EntryPoint = "setSignTxt")]
        public static extern int setSignTxt(int pageNum, int x1, int y1, int x2, int y2);
        [DllImport("SigWiz.dll", EntryPoint = "setSignChkBox")]
        public static extern int setSignChkBox(int pageNum, int x1, int y1, int x2, int y2);
        [DllImport("SigWiz.dll", EntryPoint = "setSignFngrPrnt")]
        public static extern int setSignFngrPrnt(int pageNum, int x1, int y1, int x2, int y2);
        /// <summary>
        /// Same parameters as vpsGetSignWizToFile; SigWizFile chooses between the two by the
        /// template result.
        /// </summary>
        [DllImport("SigWiz.dll", EntryPoint = "vpsGetSignWizToFileV")]
        public static extern int vpsGetSignWizToFileV(StringBuilder inFileName, StringBuilder outFileName, StringBuilder errOutBaff, Int32 errOutBaffLen);
        //===============================================>

        /// <summary>
        /// The inbox's folders after its root, without a trailing separator; a folder derived from
        /// the inbox is built from its root through all but the last of them.
        /// </summary>
        private static String[] InboxDirsAfterRoot()
        {
            return VpsInbxFldr.Substring(Path.GetPathRoot(VpsInbxFldr).Length).TrimEnd('\\', '/').Split(new char[] { '\\', '/' });
        }

        public static bool WinDllInit()
        {
            // One 512-byte buffer serves every configuration read. Each read decodes only retVal
            // bytes, the length VpsGetConfig returns, so a shorter value never picks up the tail
            // of a longer earlier one.
            byte[] rStringBuf = new byte[512];
            int retVal;

            InstallPath = AppDomain.CurrentDomain.BaseDirectory;
            if (InstallPath != null)
            {
                Constants.VpSignInstallPath = InstallPath;
                StringBuilder sbb = new StringBuilder();
                // Getting back the passed default text is taken to mean the key is absent.
                retVal = VpsGetConfig("General", "ImageFolder", "ErrorNoAdvFolderFound", rStringBuf, 512);

                sbb.Remove(0, sbb.Length);
                // Decoded as ASCII, so any byte above 127 comes out as '?'.
                sbb.Append(Encoding.ASCII.GetChars(rStringBuf, 0, retVal));
                if (sbb.ToString() != "ErrorNoAdvFolderFound")
                {
                    VpsInbxFldr = sbb.ToString();
                }
                else
                {
                    // Without an inbox none of the derived folders can be built, so the method
                    // stops here and leaves the other folder fields unset.
                    MessageBox.Show(string.Format("Config : inBox folder is not defined"), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    VpsInbxFldr = "c:\\";
                    return false;
                }

                sbb = new StringBuilder(GetDeviceName());

                InputDeviceName = sbb.ToString();

                retVal = WinDLL.VpsGetConfig("General", "TemplFolder", "ErrorNoAdvFolderFound", rStringBuf, 512);

                sbb = new StringBuilder();
                sbb.Append(Encoding.ASCII.GetChars(rStringBuf, 0, retVal));
                if (sbb.ToString() != "ErrorNoAdvFolderFound")
                {
                    VpsTempltsFldr = sbb.ToString();
                }
                else
                {
                    // Drops the last segment of the inbox path (split after its root, without a
                    // trailing separator) to reach its parent from the inbox's root, so an absolute
                    // inbox gives an absolute folder, then appends "Templates".
                    String[] EffectiveDirList = InboxDirsAfterRoot();
                    // Example: inbox "D:\Data\InBox\" splits after root "D:\" into "Data" and
                    // "InBox"; only "Data" is joined, giving "D:\Data\Templates". An inbox at a
                    // drive root yields one empty segment, which the loop skips, giving
                    // "D:\Templates".
                    VpsTempltsFldr = Path.GetPathRoot(VpsInbxFldr);
                    for (int i = 0; i < EffectiveDirList.Length-1 ; i++)
                    {
                        VpsTempltsFldr = Path.Combine(VpsTempltsFldr, EffectiveDirList[i]);
                    }
                    VpsTempltsFldr = Path.Combine (VpsTempltsFldr, "Templates");
                    // The derived path is written back, so the next start reads it from
                    // configuration instead of deriving it again.
                    WinDLL.VpsSetConfig("General", "TemplFolder", VpsTempltsFldr);
                }
                // Created whether configured or derived; Directory.CreateDirectory also makes any
                // missing parent folders.
                if (!Directory.Exists(VpsTempltsFldr))
                {
                    Directory.CreateDirectory(VpsTempltsFldr);
                }


                //*************

                retVal = WinDLL.VpsGetConfig("General", "ScrFolder", "ErrorNoAdvFolderFound", rStringBuf, 512);

                sbb = new StringBuilder();
                sbb.Append(Encoding.ASCII.GetChars(rStringBuf, 0, retVal));
                if (sbb.ToString() != "ErrorNoAdvFolderFound")
                {
                    VpsScrptsFldr = sbb.ToString();
                }
                else
                {
                    // Same derivation as the templates folder, ending in "Scripts".
                    String[] EffectiveDirList = InboxDirsAfterRoot();
                    VpsScrptsFldr = Path.GetPathRoot(VpsInbxFldr);

                    for (int i = 0; i < EffectiveDirList.Length - 1; i++)
                    {
                        VpsScrptsFldr = Path.Combine(VpsScrptsFldr, EffectiveDirList[i]);
                    }
                    VpsScrptsFldr = Path.Combine(VpsScrptsFldr, "Scripts");
                    WinDLL.VpsSetConfig("General", "ScrFolder", VpsScrptsFldr);
                }
                if (!Directory.Exists(VpsScrptsFldr))
                {
                    Directory.CreateDirectory(VpsScrptsFldr);
                }

                //****************

                retVal = WinDLL.VpsGetConfig("General", "SwdWorkspace", "ErrorNoAdvFolderFound", rStringBuf, 512);

                sbb = new StringBuilder();
                sbb.Append(Encoding.ASCII.GetChars(rStringBuf, 0, retVal));
                if (sbb.ToString() != "ErrorNoAdvFolderFound")
                {
                    SwdWorkingFolder = sbb.ToString();
                }
                else
                {
                    // Same derivation, ending in "SwdWorkingFolder"; ChangeWorkingFolder later
                    // replaces this path and the saved setting together.
                    String[] EffectiveDirList = InboxDirsAfterRoot();
                    SwdWorkingFolder = Path.GetPathRoot(VpsInbxFldr);

                    for (int i = 0; i < EffectiveDirList.Length - 1; i++)
                    {
                        SwdWorkingFolder = Path.Combine(SwdWorkingFolder, EffectiveDirList[i]);
                    }
                    SwdWorkingFolder = Path.Combine(SwdWorkingFolder, "SwdWorkingFolder");
                    WinDLL.VpsSetConfig("General", "SwdWorkspace", SwdWorkingFolder);
                }
                if (!Directory.Exists(SwdWorkingFolder))
                {
                    Directory.CreateDirectory(SwdWorkingFolder);
                }
                            //***********

                retVal = WinDLL.VpsGetConfig("General", "OutFolder", "ErrorNoAdvFolderFound", rStringBuf, 512);

                sbb = new StringBuilder();
                sbb.Append(Encoding.ASCII.GetChars(rStringBuf, 0, retVal));
                if (sbb.ToString() != "ErrorNoAdvFolderFound")
                {
                    VpsOutbxFldr = sbb.ToString();
                }
                else
                {
                    // Same parent-of-inbox derivation, this time for the outbox.
                    String[] EffectiveDirList = InboxDirsAfterRoot();
                    VpsOutbxFldr = Path.GetPathRoot(VpsInbxFldr);

                    for (int i = 0; i < EffectiveDirList.Length - 1; i++)
                    {
                        VpsOutbxFldr = Path.Combine(VpsOutbxFldr, EffectiveDirList[i]);
                    }
                    VpsOutbxFldr = Path.Combine(VpsOutbxFldr, "OutBox");
                    WinDLL.VpsSetConfig("General", "OutFolder", VpsOutbxFldr);
                }
                if (!Directory.Exists(VpsOutbxFldr))
                {
                    Directory.CreateDirectory(VpsOutbxFldr);
                }
                
                // Unlike the other folders, Publish sits inside the inbox and has no configuration
                // key.
                PublishFolder = VpsInbxFldr;

                PublishFolder = Path.Combine(PublishFolder, "Publish");

                if (!Directory.Exists(PublishFolder))
                {
                    Directory.CreateDirectory(PublishFolder);
                }



            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the new path to configuration as well, but does not create the folder.
        /// </summary>
        public static void ChangeWorkingFolder(String nWrkFldr)
        {
            SwdWorkingFolder = nWrkFldr;
            VpsSetConfig("General", "SwdWorkspace", nWrkFldr);

        }
        /// <summary>
        /// tmpltRes is the template's result: 2 when it holds typed or document-wide signature lines, which
        /// take the wizard's vpsGetSignWizToFileV; otherwise vpsGetSignWizToFile.
        /// </summary>
        public static int SigWizFile(string sFile, string outFile, out string sMsg, char smFlag, int tmpltRes)
        {
            // The native signatures take file names as StringBuilder buffers; 255 is only an
            // initial capacity, and a longer path still fits.
            StringBuilder updFile = new StringBuilder(255);
            updFile.Remove(0, updFile.Length);
            updFile.Append(sFile);

            StringBuilder smsg = new StringBuilder(300);
            smsg.Remove(0, smsg.Length);


            // When the wizard reports 0, no file call is made, and 0 is returned with a fixed
            // message.
            if (isSigWizInialized() == 0)
            {
                sMsg = "No Signature Areas Were Specified.";
                return 0;
            }

            

            StringBuilder sgnWzOtFl = new StringBuilder(255);
            sgnWzOtFl.Remove(0, sgnWzOtFl.Length);
            sgnWzOtFl.Append(outFile);

            // 300 matches smsg's capacity, the room the wizard gets for its error text; sMsg then
            // carries whatever it wrote.
            int sFileSucc = (tmpltRes == 2) ? vpsGetSignWizToFileV(updFile, sgnWzOtFl, smsg, 300) : vpsGetSignWizToFile(updFile, sgnWzOtFl, smsg, 300);
            // Convert.ToString here returns the builder's text.
            sMsg = Convert.ToString(smsg);


            return sFileSucc;
        }
        /// <summary>
        /// Levels 3 info, 4 warning, 5 error: written to standard error, where a person running the runtime
        /// programs sees it, and to the log that the designer's log view shows.
        /// </summary>
        public static void PutMessage(int level, string msg)
        {
            // Any level other than 3, 4 or 5 is logged as DEBUG; level 4 prints "WARN: " followed
            // by the message.
            LogLevel logLevel = (level == 3) ? LogLevel.INFO : (level == 4) ? LogLevel.WARN : (level == 5) ? LogLevel.ERROR : LogLevel.DEBUG;
            Console.Error.WriteLine("{0}: {1}", logLevel, msg);
            LogData.addToLog(logLevel, msg);
        }
        /// <summary>
        /// Prefixes the message with the calling method's name, as Program.DebugPrintTrace does.
        /// </summary>
        public static string frmtDebugMessage(string msg)
        {
            // Frame 1 is the method that called frmtDebugMessage, not this one.
            return new System.Diagnostics.StackFrame(1).GetMethod().Name + " : " + msg;
        }
        /// <summary>
        /// The wizard is reset by aborting its session.
        /// </summary>
        public static void sigWizInitState()
        {
            abortSigWizSession();
        }


        public static void VpsPublishTmpltsFiles(string pubFldr)
        {

            
            if(!Directory.Exists(pubFldr))
            {
                return;
            }


        }
    }
}
