/*
 * Routes all logging through one shared LogDebugData held in a static field, which starts with
 * room for 10000 entries. Every method forwards to that instance, and setMaxLogEntries swaps in a
 * new, empty one.
 */
using System;
using System.Collections.Generic;

namespace SWD_GUI
{
    class LogData
    {
        static LogDebugData logDbgData = new LogDebugData(10000);

        // Add a new debug log entry
        public static void addToLog(LogLevel lgLevel, string LogMsg)
        {
            logDbgData.addToLog(lgLevel, LogMsg);
        }


        // Number of max entries in log. 0 to cancel log
        public static void setMaxLogEntries(int maxEntries) {
            // Replacing the instance discards every stored entry. A value of 0 or less makes later
            // addToLog calls return without storing anything.
            logDbgData = new LogDebugData(maxEntries);
        }

        /// <summary>
        /// If the level has no entries, listStr is left as it was; otherwise it ends up referring
        /// to the stored per-level list itself.
        /// </summary>
        public static void ExportLogToList(LogLevel logLevel, ref List<String> listStr)
        {
            logDbgData.ExportLogToListByLevel(logLevel, ref listStr);
        }

        public static void ExportAllLogToList(ref List<String> listStr)
        {
            logDbgData.ExportAllLogToList(ref listStr);
        }

        public static void ClearLog()
        {
            logDbgData.ClearLog();
        }
    }
}
