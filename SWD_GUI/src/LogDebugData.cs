/*
 * Stores each log entry twice as the same timestamped string: AllLogList in arrival order and
 * LogList split by level. numOfEntries counts entries against maxNumberOfEntry. At capacity,
 * addToLog removes the oldest entry from both structures before appending, so the two views hold
 * the same entries. Entries below BasicLogLevel are dropped; that level stays at the enum's
 * default until setLogLevel is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SWD_GUI
{
    internal class LogDebugData
    {
        private MultiDict<LogLevel, String> LogList;
        private List<String> AllLogList;
        private int maxNumberOfEntry;
        private int numOfEntries;

        public Boolean IsEmpty()
        {
            return (numOfEntries == 0);
        }

        LogLevel BasicLogLevel;

        public LogDebugData(int maxEntries) // Number of max entries in log. 0 to cancel log
        {
            LogList = new MultiDict<LogLevel, String>();
            AllLogList = new List<String>();
            maxNumberOfEntry = maxEntries;
            numOfEntries = 0;
        }

        public void setLogLevel(LogLevel logLevel)
        {
            BasicLogLevel = logLevel;
        }

        /// <summary>
        /// Example with max 2 holding A (INFO) then B (WARN): adding C (ERROR) finds INFO's first
        /// item equal to A, removes A from both lists, drops the count to 1, then appends C to
        /// bring it back to 2.
        /// </summary>
        public void addToLog(LogLevel logLevel, String value)
        {
            // entry filtering by log level
            if (logLevel < BasicLogLevel) 
            	return; 

            // log is cancelled
            if (maxNumberOfEntry <= 0)
                return;

            String logDtStr;
            String logStampStr;

            //ENTRIES NUMBER EXCEEDS: DELETE OLDEST
            if (numOfEntries >= maxNumberOfEntry)
            {
                // At capacity the oldest entry overall is dropped, from the overall list and from
                // the list of its own level, so the two views keep the same entries.
                foreach (LogLevel level in Enum.GetValues(typeof(LogLevel)))
                {
                    List<String> levelList = null;
                    // levelList stays null when the level has never been logged, hence the null
                    // check on the next line.
                    LogList.getDebugList(level, ref levelList);
                    if (levelList != null && levelList.Count > 0 && levelList[0] == AllLogList[0])
                    {
                        LogList.RemoveOldest(level);
                        break;
                    }
                }
                AllLogList.RemoveAt(0);
                numOfEntries--;
            }

            DateTime dt = DateTime.Now;
            // Formats as day-first, 24-hour time with milliseconds, followed by the culture's
            // AM/PM designator.
            logDtStr = string.Format("{0:dd/MM/yyyy HH:mm:ss.fff tt}", dt);
            logStampStr = string.Format("{0} {1} : {2}", logDtStr, logLevel.ToString(), value);
            
            LogList.Add(logLevel, logStampStr);
            AllLogList.Add(logStampStr);
            numOfEntries++;
        }

        public void ExportLogToListByLevel(LogLevel logLevel, ref List<String> listStr)
        {
            LogList.getDebugList(logLevel, ref listStr);
        }


        public void ExportAllLogToList(ref List<String> listStr)
        {
            // Hands out the internal list itself, not a copy, so the caller sees later additions
            // and clears.
            listStr = AllLogList;
        }

        /// <summary>
        /// Resets the count together with both lists so that capacity counting restarts from zero.
        /// </summary>
        internal void ClearLog()
        {
            AllLogList.Clear();
            LogList.ClearAll();
            numOfEntries = 0;
        }
    }
}
