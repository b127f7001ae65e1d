/*
 * Checks IniFile, the INI reader and writer shared by the runtime tools. A missing file, section
 * or key reads as the string ErrorNoValueFound, and section and key names match regardless of
 * case. A write changes only the line it targets or appends a line.
 */
extern alias vpblanktiff;
using System.IO;
using vpblanktiff::SWD_GUI;
using Xunit;

namespace SWD.Tests
{
    public class IniFileTests
    {
        [Fact]
        public void MissingKeySectionOrFileReadsAsMarker()
        {
            string ini = Path.Combine(Support.NewDir(), "job.ini");
            // Nothing has been written to this path yet, so the file itself is missing.
            Assert.Equal("ErrorNoValueFound", new IniFile(ini).IniReadValue("TXT", "Count"));
            File.WriteAllLines(ini, new[] { "[TXT]", "Count=2", "[EMF]" });
            Assert.Equal("ErrorNoValueFound", new IniFile(ini).IniReadValue("TXT", "FILE0"));
            // Section [EMF] exists but has no lines, so its Count still reads as the marker.
            Assert.Equal("ErrorNoValueFound", new IniFile(ini).IniReadValue("EMF", "Count"));
        }

        [Fact]
        public void NamesAreComparedIgnoringCase()
        {
            string ini = Path.Combine(Support.NewDir(), "job.ini");
            // The spaces around the equals sign in "count = 3" are not part of the value, which
            // reads as "3".
            File.WriteAllLines(ini, new[] { "[tiff]", "count = 3", "FILE0=a.tif" });
            IniFile file = new IniFile(ini);
            Assert.Equal("3", file.IniReadValue("TIFF", "Count"));
            Assert.Equal("a.tif", file.IniReadValue("TIFF", "File0"));
        }

        [Fact]
        public void WriteReplacesOrAddsAndKeepsTheRest()
        {
            string ini = Path.Combine(Support.NewDir(), "job.ini");
            File.WriteAllLines(ini, new[] { "; job", "[TIFF]", "Count=1", "File0=a.tif", "", "[TXT]", "Count=1" });
            IniFile file = new IniFile(ini);
            file.IniWriteValue("tiff", "COUNT", "2");
            file.IniWriteValue("TIFF", "File1", "b.tif");
            file.IniWriteValue("RunTime", "TemplatePath", "xTmpltData.xml");
            // A replaced line takes its key's casing from the write, but the header keeps its own.
            // A new key goes after the section's last key and before the blank line, and a new
            // section goes at the end.
            Assert.Equal(new[] { "; job", "[TIFF]", "COUNT=2", "File0=a.tif", "File1=b.tif", "", "[TXT]", "Count=1", "[RunTime]", "TemplatePath=xTmpltData.xml" },
                File.ReadAllLines(ini));
        }
    }
}
