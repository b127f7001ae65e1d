using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace SWD_GUI
{
    /// <summary>
    /// Reads a document's ini file and gives access to its per-page text files, multi-page tiff and
    /// name. It can also move or copy those files into another folder.
    /// </summary>
    public class TextFileHandle
    {
        private String[] txtFilePath;
        private String multiPageTiffPath;
        private String iniFilePath;
        private int txtFilesCount;
        private String docName;
        private Boolean buildPath;
        private static Boolean isInitialized = false;

        // True once a handle has read its ini through to the end.
        public static Boolean IsInitialized
        {
            get { return isInitialized; }
        }

        // The job ini's [RunTime] TemplatePath (written by RunTimeFindTmplt), "ErrorNoValueFound" when absent.
        public String TempltPath
        {
            get { return new IniFile(iniFilePath).IniReadValue("RunTime", "TemplatePath"); }
        }

        public int TxtFilesCount
        {
            get { return txtFilesCount; }
        }

        public String MultiPageTiffPath
        {
            get { return multiPageTiffPath; }
        }

        public String DocName
        {
            get { return docName; }
        }

        public String IniFilePath
        {
            get { return iniFilePath; }
        }

        // Search the text files for words matches.
        public String searchTextFile(int PageNum, int xMin, int yMin, int xMax, int yMax, ref int Count)
        {
            StreamReader sr = null;
            try
            {
                // PageNum is 1-based. A page outside 1..TxtFilesCount throws and ends up in the
                // catch below.
                sr = new StreamReader(txtFilePath[PageNum - 1]);
                String line, outputStr;
                StringBuilder sb = new StringBuilder("");
                int x;
                int oldx = -1;
                int oldy = -1;
                int y;
                Count = 0;

                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("charset:"))
                    {
                        // Char set x,y scaling factors
                        // To make sure all the page has same resolution (extracted text coordinates are based on)
                        string[] sArray = line.Split(',');
                        // The first two comma fields must be integers, or Convert throws and the
                        // whole search returns empty. With a scale of 6, a raw 1230 becomes 205.
                        x = Convert.ToInt32(sArray[0]) / HorizentaScale;
                        y = Convert.ToInt32(sArray[1]) / VerticalScale;
                        if (((xMin <= x) && (x <= xMax)) && ((yMin <= y) && (y <= yMax)))
                        {
                            // Only the immediately preceding accepted point is compared, so a
                            // repeat after a different point is counted again.
                            if (oldx != x || oldy != y)
                            {
                                string QuoteChar = "\"";
                                char[] dem = QuoteChar.ToCharArray();
                                // The text is taken as the first double-quoted part of the line. A
                                // line without a quote would throw IndexOutOfRange.
                                sArray = line.Split(dem);
                                Count++;

                                outputStr = sArray[1];
                                sb.Append(" " + sArray[1]);

                                oldx = x;
                                oldy = y;
                            }
                        }
                    }
                }
                sr.Close();
                outputStr = sb.ToString();
                if (outputStr.Equals(""))
                {
                    return(String.Empty);
                }
                else
                {
                    outputStr = outputStr.Trim();
                    return(outputStr);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (sr != null) sr.Close();
            }
            return (String.Empty);
        }

        // The words inside the rectangle, as above, when their count is not wanted.
        public String searchTextFile(int PageNum, int xMin, int yMin, int xMax, int yMax)
        {
            int Count = 0;
            return searchTextFile(PageNum, xMin, yMin, xMax, yMax, ref Count);
        }

        /// <summary>
        /// The scaled positions where the word stands on the page: a charset line whose quoted text is
        /// the word, or the first of consecutive lines whose texts joined by spaces (as searchTextFile
        /// joins them) are the word. A page that cannot be read gives none.
        /// </summary>
        private List<int[]> findWord(int PageNum, String word)
        {
            List<int[]> found = new List<int[]>();
            List<int[]> coords = new List<int[]>();
            List<String> texts = new List<String>();
            try
            {
                foreach (String line in File.ReadAllLines(txtFilePath[PageNum - 1]))
                {
                    if (line.Contains("charset:"))
                    {
                        string[] sArray = line.Split(',');
                        coords.Add(new int[] { Convert.ToInt32(sArray[0]) / HorizentaScale, Convert.ToInt32(sArray[1]) / VerticalScale });
                        texts.Add(line.Split('"')[1]);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }
            for (int i = 0; i < texts.Count; i++)
            {
                String joined = texts[i];
                for (int j = i + 1; joined.Length < word.Length && j < texts.Count; j++)
                {
                    joined += " " + texts[j];
                }
                if (joined == word)
                {
                    found.Add(coords[i]);
                }
            }
            return found;
        }

        /// <summary>
        /// True only when the word is on the page; xOut, yOut are its first place, on the same scale
        /// as the rectangle form.
        /// </summary>
        public Boolean searchTextCoards(int PageNum, String word, ref int xOut, ref int yOut)
        {
            List<int[]> found = findWord(PageNum, word);
            if (found.Count == 0)
            {
                return (false);
            }
            xOut = found[0][0];
            yOut = found[0][1];
            return (true);
        }

        // Every place of the word on every page, in page order; the three lists are read in step.
        public void cashTrigCoords(String word, ref List<int> PgNums, ref List<int> xOuts, ref List<int> yOuts)
        {
            for (int PageNum = 1; PageNum <= txtFilesCount; PageNum++)
            {
                foreach (int[] xy in findWord(PageNum, word))
                {
                    PgNums.Add(PageNum);
                    xOuts.Add(xy[0]);
                    yOuts.Add(xy[1]);
                }
            }
        }

        // The page's [TIFF] file (PageNum is 1-based), joined with the ini's folder as the text files are.
        public String GetTiffPath(int PageNum)
        {
            String tiffPath = new IniFile(iniFilePath).IniReadValue("TIFF", "FILE" + (PageNum - 1).ToString());
            return buildPath ? Path.Combine(Path.GetDirectoryName(iniFilePath), tiffPath) : tiffPath;
        }

        /// <summary>
        /// Finds the scaled position of the first charset line inside the rectangle. It returns
        /// true even when none is found, leaving both outputs -1. It returns false only when
        /// reading fails.
        /// </summary>
        public Boolean searchTextCoards(int PageNum, int xMin, int yMin, int xMax, int yMax, ref int xOut, ref int yOut){
            StreamReader sr = null;
            try
            {
                String line;
                sr = new StreamReader(txtFilePath[PageNum - 1]);

                xOut = -1;
                yOut = -1;

                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("charset:"))
                    {
                        int x, y;
                        // char set x,y scaling factors
                        // To make sure all the page has same resolution (extracted text coordinates are based on)
                        string[] sArray = line.Split(',');
                        x = Convert.ToInt32(sArray[0]) / HorizentaScale;
                        y = Convert.ToInt32(sArray[1]) / VerticalScale;
                        if (((xMin <= x) && (x <= xMax)) && ((yMin <= y) && (y <= yMax)))
                        {
                            xOut = x;
                            yOut = y;
                            sr.Close();
                            return (true);
                        }
                    }
                }
                sr.Close();
                return (true);

            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (sr != null) sr.Close();
            }
            return (false);

        }

        /// <summary>
        /// Both scales divide raw coordinates. The constructor sets them to resolution / 100, never
        /// less than 1.
        /// </summary>
        private int HorizentaScale = 1;        // Scaling factor (foe 600dpi = 6)
        private int VerticalScale = 1;        // Scaling factor (foe 600dpi = 6)

        /// <summary>
        /// The ini must hold integer values for TXT Count and for both resolutions, or Convert
        /// throws. BuildPath joins the relative names with the ini's folder.
        /// </summary>
        public TextFileHandle(String IniFilePath, Boolean BuildPath)
        {
            IniFile file;
            Boolean cnvrtTxt = false;
            isInitialized = false;

            file = new IniFile(IniFilePath);
            String FilePath = Path.GetDirectoryName(IniFilePath);

            String value = file.IniReadValue("TXT", "Count");
            int Count = Convert.ToInt32(value);
            txtFilesCount = Count;
            value = file.IniReadValue("Document", "HorizontalResolution");
            // Integer division: 600 dpi gives 6, and anything under 200 gives 1 or 0, which is
            // then raised to 1 so the search never divides by zero.
            HorizentaScale = Convert.ToInt32(value) / 100;
            if (HorizentaScale < 1)
            {
                HorizentaScale = 1;
            }

            value = file.IniReadValue("Document", "VerticalResolution");
            VerticalScale = Convert.ToInt32(value) / 100;
            if (VerticalScale < 1)
            {
                VerticalScale = 1;
            }

            iniFilePath = IniFilePath;
            buildPath = BuildPath;
            txtFilePath = new String[Count];
            // Check whether emr file exist. If not exist, convert txt file to emf txt file.
            value = file.IniReadValue("EMF", "Count");
            // Conversion runs only when EMF Count reads exactly "0".
            if (value == "0")
            {
                cnvrtTxt = true;
            }
            Program.DebugPrintTrace(String.Format("cnvrtTxt flag = {0}.",cnvrtTxt));
            docName = file.IniReadValue("Document", "Name");

            for (int i = 0; i < Count; i++)
            {
                // Process the text files - get their paths
                String KeyStr = "FILE" + i.ToString();
                txtFilePath[i] = file.IniReadValue("TXT", KeyStr);
                if (BuildPath)
                {
                    txtFilePath[i] = Path.Combine(FilePath, txtFilePath[i]);
                }

                // Text should be converted to GDI - leading to emr files (not exist) - conversion to cordinate text files
                if (cnvrtTxt)
                {
                    // .NET classes for executing processes and lunching launching a new process.
                    Process convTHproc = new Process();
                    // The converter is run once per text file, and each call waits for it to
                    // finish, so the text files are converted by the time the constructor returns.
                    convTHproc.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "convertTxtFrmt.exe");

                    if (File.Exists(convTHproc.StartInfo.FileName))
                    {
                        convTHproc.StartInfo.Arguments = "\"" + txtFilePath[i] + "\"";
                        convTHproc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        convTHproc.Start();
                        Program.DebugPrintTrace(String.Format("Run: {0} , Args : {1}", convTHproc.StartInfo.FileName, convTHproc.StartInfo.Arguments));
                        convTHproc.WaitForExit();
                        // EMF Count is rewritten after every file, so once the constructor
                        // finishes the ini no longer reads "0" and a later load does not convert
                        // again.
                        file.IniWriteValue("EMF", "Count", "-1");
                    }
                    else
                    {
                        Program.DebugPrintTrace(String.Format("Error , Failed to find {0}.", convTHproc.StartInfo.FileName));
                        file.IniWriteValue("EMF", "Count", "-2");
                    }
                    convTHproc.Dispose();
                }
            }

            // Multi page tiff file
            multiPageTiffPath = file.IniReadValue("ResTIFF", "TifFile");
            if (BuildPath)
            {
                multiPageTiffPath = Path.Combine(FilePath, multiPageTiffPath);
            }
            isInitialized = true;
        }

        /// <summary>
        /// With DelSrcFiles the file is moved, and File.Move fails if the target exists. Otherwise
        /// it is copied and overwrites the target. I/O errors are shown in a message box and do not
        /// stop the caller.
        /// </summary>
        private void MoveFile(String srcFilePath, String dstFilePath, Boolean DelSrcFiles)
        {
            try
            {
                // This will let us know if we should delete the file or not after the move
                if (DelSrcFiles == true)
                {
                    File.Move(srcFilePath, dstFilePath);
                }
                else
                {
                    // don't delete the file if we copied it instead of moving it.
                    File.Copy(srcFilePath, dstFilePath, true);
                }
            }
            catch (IOException iox)
            {
                MessageBox.Show(string.Format("src {0} - dst {1}\nMassage : {2}\n Stack Dump : {3}\n",srcFilePath,dstFilePath,iox.Message, iox.StackTrace), "Move File Error");
            }
        }

        // Move the ini/txt/multi page tiff files from the source directory to a new target directory (relative path)
        public void MoveFileToFolder(String dstDir, Boolean DelSrcFiles)
        {
            IniFile file = new IniFile(iniFilePath);
            String value;
            int Count, count;
            String filePath, fileName, KeyStr;
            String outputFile;

            value = file.IniReadValue("EMF", "Count");
            Count = Convert.ToInt32(value);

            // Get the source directory  (of the ini file that contains the text and tif files)
            String srcDir = Path.GetDirectoryName(iniFilePath);

            // If the source directory equals the target directory, do nothing and return
            if (srcDir == dstDir)
            {
                return;
            }

            // Get the path from the [EMF] section that contains the original EMF file (which came from the PDF file), move the EMF file to the target
            // directory and write the new path (only file name, not actual path) of the EMF file to the [EMF] section in the ini file.
            for (count = 0; count < Count; count++)
            {
                // Specify the Key name and collect value from the key (file path/name)
                KeyStr = "FILE" + count.ToString();
                filePath = file.IniReadValue("EMF", KeyStr);
                fileName = Path.GetFileName(filePath);
                filePath = Path.Combine(srcDir, fileName);
                outputFile = Path.Combine(dstDir, fileName);
                MoveFile(filePath, outputFile, DelSrcFiles);
                file.IniWriteValue("EMF", KeyStr, fileName);
            }

            // Get the path from the [TIFF] section (of the ini file) that contains the original TIF files (which got from the PDF file), move it to the
            // target directory and write the new path (only file name, not actual path) of the TIFF file(s) to the [TIFF] section in the ini file.
            value = file.IniReadValue("TIFF", "Count");
            Count = Convert.ToInt32(value);
            for (count = 0; count < Count; count++)
            {
                // Specify the Key name and collect value from the key (file path/name)
                KeyStr = "FILE" + count.ToString();
                filePath = file.IniReadValue("TIFF", KeyStr);
                fileName = Path.GetFileName(filePath);
                filePath = Path.Combine(srcDir, fileName);
                outputFile = Path.Combine(dstDir, fileName);
                MoveFile(filePath, outputFile, DelSrcFiles);
                file.IniWriteValue("TIFF", KeyStr, fileName);
            }

            // Get the path from the [TXT] section (of the ini file) that contains the txt files (taken from the original PDF file by the scripts), move
            // them to the target directory and write the new path (only file name, not actual path) of the txt file(s) to the [TXT] section in the ini file.
            value = file.IniReadValue("TXT", "Count");
            Count = Convert.ToInt32(value);
            for (count = 0; count < Count; count++)
            {
                // Specify the Key name and collect value from the key (file path/name)
                KeyStr = "FILE" + count.ToString();
                filePath = file.IniReadValue("TXT", KeyStr);
                fileName = Path.GetFileName(filePath);
                filePath = Path.Combine(srcDir, fileName);
                outputFile = Path.Combine(dstDir, fileName);
                MoveFile(filePath, outputFile, DelSrcFiles);
                file.IniWriteValue("TXT", KeyStr, fileName);
            }

            // Get the path from the [ResTIFF] section (of the ini file) that contains the multi-page tiff file - the one that the viewer showed in the GUI
            // as "Document View" and not a page by page view (which we showed on the 'file' tab - this one we showed on the 'Document' tab), move
            // it to the target directory and write the new path (only file name, not actual path) of the multi-page tiff file to the [ResTIFF] section
            // in the ini file.
            filePath = file.IniReadValue("ResTIFF", "TifFile");
            fileName = Path.GetFileName(filePath);
            filePath = Path.Combine(srcDir, fileName);
            outputFile = Path.Combine(dstDir, fileName);
            MoveFile(filePath, outputFile, DelSrcFiles);
            file.IniWriteValue("ResTIFF", "TifFile", fileName);

            // Just save the ini file to the specific directory (move the file)
            fileName = Path.GetFileName(iniFilePath);
            outputFile = Path.Combine(dstDir, fileName);
            MoveFile(iniFilePath, outputFile, DelSrcFiles);
        }
    }
}
