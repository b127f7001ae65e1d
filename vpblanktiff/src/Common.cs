/*
 * Passes a command line to the native RunHiddenAndWait routine in vpsusb.dll, which runs it hidden
 * and waits up to a given number of seconds. The command is copied into a StringBuilder for the
 * ANSI-marshalled call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;

namespace vpblanktiff
{
    static class Common
    {
        [DllImport("vpsusb.dll", EntryPoint = "RunHiddenAndWait", CharSet = CharSet.Ansi)]
        public static extern bool RunHiddenAndWait(StringBuilder file, int iSec);
        
        public static Boolean VpsRunHiddenAndWait(string sCmd, int iSec)
        {
            StringBuilder sb;
            
            try
            {
                sb = new StringBuilder(700);
                sb.Remove(0, sb.Length);
                sb.Append(sCmd);
                // Returns the native result unchanged; managed exceptions, such as a missing DLL,
                // are shown in a message box and reported as false.
                return Common.RunHiddenAndWait(sb, iSec);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}", ex.Message, ex.StackTrace, ex.InnerException));
                return false;
            }
        }
    }
}
