namespace SWD_GUI
{
    static class Constants
    {
        // The install folder, set by WinDLL.WinDllInit.
        public static string VpSignInstallPath = "";
    }

    public enum LogLevel { INFO, WARN, ERROR, DEBUG }

    // The member names are the type strings written to and read from the workspace and template XML.
    public enum MetaDataType { UnKnown, Trigger, DocId, DataField, OutFileName, ImgField, SigLine }

    public enum SigBoxType { Unknown, Mandatory, Optional, Initials, Image, Text, CheckBox, FingerPrint }
}
