using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SWD_GUI;

namespace VPSignScanToPdf
{
    /// <summary>
    /// Stand-in for VPSignScanToPdf.exe, the scanning/signature image tool: reads the image request
    /// from the job ini's [RunTime] section (ImgWidth, ImgHeight, ImgSrc, ImgTitle), makes a black
    /// image of that size, <job folder>/VPSignScanToPdf.png, writes its path back as [RunTime] ImgPath
    /// and exits 0. ImgSrc and ImgTitle are only echoed on standard error.
    /// </summary>
    static class Program
    {
        static int Main(String[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: VPSignScanToPdf <job_ini_file>");
                return 1;
            }
            IniFile job = new IniFile(args[0]);
            int width = Convert.ToInt32(job.IniReadValue("RunTime", "ImgWidth"));
            int height = Convert.ToInt32(job.IniReadValue("RunTime", "ImgHeight"));
            string imgPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[0])), "VPSignScanToPdf.png");
            Console.Error.WriteLine("VPSignScanToPdf: {0}x{1} image from \"{2}\" titled \"{3}\" -> {4}", width, height,
                job.IniReadValue("RunTime", "ImgSrc"), job.IniReadValue("RunTime", "ImgTitle"), imgPath);
            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics gfx = Graphics.FromImage(bmp))
                {
                    gfx.Clear(Color.Black);
                }
                bmp.Save(imgPath, ImageFormat.Png);
            }
            job.IniWriteValue("RunTime", "ImgPath", imgPath);
            return 0;
        }
    }
}
