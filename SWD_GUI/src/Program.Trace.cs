using System;
using System.Diagnostics;

namespace SWD_GUI
{
    // The trace half of the designer's Program, compiled also into the programs that share TextFileHandle.
    static partial class Program
    {
        /// <summary>
        /// Calls are removed when TRACE is not defined, so the format arguments are not evaluated.
        /// Frame 1 is the caller, so the logged method and line are the caller's. The line number
        /// is 0 when no symbol file is present.
        /// </summary>
        [Conditional("TRACE")]
        public static void DebugPrintTrace(string message)
        {
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
            System.Diagnostics.StackFrame frame = stackTrace.GetFrame(1);
            System.Diagnostics.Trace.WriteLine("SWD: " + frame.GetMethod().Name + ", "
               + message + " @" + frame.GetFileLineNumber());
        }
    }
}
