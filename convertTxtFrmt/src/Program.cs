using System;
using System.Windows.Forms;

namespace convertTxtFrmt
{
    static class Program
    {
        /// <summary>
        /// One argument reformats that page text file in place (as TextFileHandle runs it);
        /// "-split" before the path splits a multi-page OCR text export into page{N}.txt files beside it.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            if (args.Length == 1)
            {
                convertFrmt.reFrmtTxt(args[0]);
            }
            else if (args.Length == 2 && args[0] == "-split")
            {
                convertFrmt.convertToTxt(args[1]);
            }
            else
            {
                MessageBox.Show("Usage: convertTxtFrmt <page_text_file> | convertTxtFrmt -split <ocr_text_file>");
            }
        }
    }
}
