using System;
using System.Windows.Forms;

namespace RunTimeFindTmplt
{
    static class Program
    {
        /// <summary>
        /// Finds the job's template, records it in the job ini and stamps its image fields; the exit
        /// code is 0 when ResolveDataIniFile succeeds, 1 when it fails.
        /// </summary>
        [STAThread]
        static int Main(String[] args)
        {
            if (args.Length < 1)
            {
                MessageBox.Show("Usage: RunTimeFindTmplt <job_ini_file>");
                return 1;
            }
            return ResolveData.ResolveDataIniFile(args[0]) ? 0 : 1;
        }
    }
}
