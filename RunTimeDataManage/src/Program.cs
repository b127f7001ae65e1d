using System;
using System.Windows.Forms;

namespace RunTimeDataManage
{
    static class Program
    {
        /// <summary>
        /// Applies the job's template to the multi-page TIFF: signature fields, data fields, output
        /// name; the exit code is 0 when ResolveDataIniFile succeeds, 1 when it fails.
        /// </summary>
        [STAThread]
        static int Main(String[] args)
        {
            if (args.Length < 2)
            {
                MessageBox.Show("Usage: RunTimeDataManage <job_ini_file> <multi_page_tiff_file>");
                return 1;
            }
            string MultiPgTiffPath = args[1];
            return ResolveData.ResolveDataIniFile(args[0], ref MultiPgTiffPath) ? 0 : 1;
        }
    }
}
