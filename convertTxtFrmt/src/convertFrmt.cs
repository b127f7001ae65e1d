using System;
using System.IO;
using System.Windows.Forms;

namespace convertTxtFrmt
{
    class convertFrmt
    {

        public static void convertToTxt(string inTextFilePath)
        {

           //
           //   This function converts "CStemplate:1.0" text from HyperOCR into a text document with PageF X, Y
          //    Parameters: text file path name (from HyperOCR API documentation "CStemlpate:1.0")
          //    writes box text with PageF X Y from the PDF recognition to
          //    page {page number}.txt"

            StreamReader infile = new StreamReader(inTextFilePath);
            string inputLine = infile.ReadLine();
            // The first line must be a page header or Split and indexing throw before any output
            // is written.
            string[] stringDocText = inputLine.Split('=');
            string[] stringPageNo = stringDocText[3].Split(' ');

             String outputPath=Path.Combine(Path.GetDirectoryName(inTextFilePath), "page" + stringPageNo[stringPageNo.Length - 1]+ ".txt");

            StreamWriter outfile = new StreamWriter(outputPath);

            string sOutLineText = string.Empty;
            string CharsetInfo = ", charset: ansi: ";
             
            while ((inputLine = infile.ReadLine()) != null)
            {
                
                string[] tmpLine = inputLine.Split(',');

                // A page header line has no comma; the output file switches to "page" plus the
                // last space-separated word of the fourth '='-separated field.
                if (tmpLine.Length == 1 && inputLine.Contains("==Page"))
                {
                    outfile.Close();
                    string[] stringPageNo1 = inputLine.Split('=');
                    string[] stringPageNo2 = stringPageNo1[3].Split(' ');
                    outfile = new StreamWriter(Path.Combine(Path.GetDirectoryName(inTextFilePath), "page" + stringPageNo2[stringPageNo2.Length - 1]+".txt"));
                }
                else if (tmpLine.Length > 11)
                {
                    double pointY;
                    double pointX;
                    int x;
                    int y;
                    // The double is rounded to a whole point by Convert.ToInt32 before scaling, so
                    // 99.5 becomes 100 (banker's rounding) and 100.5 also becomes 100.
                    pointX = Convert.ToInt32(Convert.ToDouble(tmpLine[3]));
                    // The (int) cast binds to pointX before the multiply, and integer division then
                    // truncates: 100 points gives 10000 / 72 = 138 hundredths of an inch, not
                    // 138.9.
                    x = (int)pointX * 100 / 72;
                    pointY = Convert.ToInt32(Convert.ToDouble(tmpLine[4]));
                    y = (int)pointY * 100 / 72;


                    // Field 11 onward is the box text; it may itself contain commas, so the
                    // remaining fields are joined back with ",".
                    sOutLineText = tmpLine[11];
                    if (tmpLine.Length > 12)
                    {
                        for (int k = 12; k < tmpLine.Length; k++)
                        {
                            sOutLineText = sOutLineText + "," + tmpLine[k];
                        }
                    }
                    sOutLineText = x + ", " + y + CharsetInfo + sOutLineText;
                    outfile.WriteLine(sOutLineText);
                }
            }

            outfile.Close();
            infile.Close();
        }

        public static void  reFrmtTxt(string inTextFilePath)
        {

            //
            //   This function converts writes PageF X, Y text into a text document with PageF X, Y
            //    Parameters: text file path name PageF X, Y
            //    writes box text with PageF X Y from the PDF recognition 


            StreamReader infile = new StreamReader(inTextFilePath);
            // The first line is read and dropped; every later line must have at least 12 comma
            // fields or indexing throws.
            string inputLine = infile.ReadLine();
            string[] stringDocText = inputLine.Split('=');
          
         // Output goes to a sibling file with "tmp" added before the extension, which then
         // replaces the input.
         String outputPath = Path.Combine(Path.GetDirectoryName(inTextFilePath), Path.GetFileNameWithoutExtension(inTextFilePath)+ "tmp" + Path.GetExtension(inTextFilePath));
            
            StreamWriter outfile = new StreamWriter(outputPath);

            string sOutLineText = string.Empty;
            string CharsetInfo = ", charset: ansi: ";

            while ((inputLine = infile.ReadLine()) != null)
            {

                string[] tmpLine = inputLine.Split(',');
                double pointY;
                double pointX;
                int x;
                int y;
                pointX = Convert.ToInt32(Convert.ToDouble(tmpLine[3]));
                x = (int)pointX * 100 / 72;
                pointY = Convert.ToInt32(Convert.ToDouble(tmpLine[4]));
                y = (int)pointY * 100 / 72;
                
                sOutLineText = tmpLine[11];
                if (tmpLine.Length > 12)
                {
                    for (int k = 12; k < tmpLine.Length; k++)
                    {
                        sOutLineText = sOutLineText + "," + tmpLine[k];
                    }
                }
                sOutLineText = x + ", " + y + CharsetInfo + sOutLineText;
                outfile.WriteLine(sOutLineText);
                
            }

            // Both streams must be closed before the delete and move, or the files are still
            // locked.
            outfile.Close();
            infile.Close();

          

                    try
                    {
                        // If the move fails after the delete, the original is gone and only the
                        // tmp file remains.
                        File.Delete( inTextFilePath);
                        File.Move(outputPath, inTextFilePath);
                      }
                     catch (IOException iox)
                        {
                            MessageBox.Show(String.Format("src {0} - dst {1}\nMessage : {2} \nStack Dump : {3}\n", outputPath, inTextFilePath , iox.Message, iox.StackTrace));
                        }
        }
    }
  
}
