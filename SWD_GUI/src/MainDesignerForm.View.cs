/*
 * Builds the designer window in code and shows the open job's current page, rendered at the zoom
 * percentage, inside a scrolling panel. OpenJob loads the job's text file, its TIFF and one
 * PageObject per page. ShowPage renders the chosen page, and each paint draws that page's marks
 * and signature boxes over the picture. curPage, zoom and pageImage are shared by the menu
 * handlers, the paint handler and the workspace code, and pageObjects is indexed by page number
 * minus one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SWD_GUI.Properties;

namespace SWD_GUI
{
    /// <summary>
    /// The designer's main window: opens a job, shows its pages, and hands the user the marking,
    /// naming, workspace and export jobs through its menu and mouse work on the page view.
    /// Marks are kept in absolute image coordinates (zoom 100); the view converts mouse points
    /// at the current zoom.
    /// </summary>
    public partial class MainDesignerForm : Form
    {
        internal TextFileHandle txtFileHandle;
        private TiffHandle tiffHandle;
        internal List<PageObject> pageObjects = new List<PageObject>();
        internal OutFileNamePtrn outFileNamePtrn;
        internal InFileNameIdent inFileNameIdent;
        /// <summary>
        /// One-based page number, mapped to pageObjects[curPage - 1] by CurrentPage.
        /// </summary>
        internal int curPage = 1;
        /// <summary>
        /// A percentage, moved in steps of 25 by the View menu and kept within 25 to 200 by
        /// SetZoom.
        /// </summary>
        private int zoom = 100;
        /// <summary>
        /// Owned by the form: ShowPage disposes the previous bitmap before rendering the next page.
        /// </summary>
        internal Bitmap pageImage;

        private MenuStrip menuStrip;
        private Panel viewPanel;
        private PictureBox pageView;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;

        public MainDesignerForm()
        {
            InitializeComponent();
            // The result is only logged, so the window still opens when initialisation fails.
            if (!WinDLL.WinDllInit())
                LogData.addToLog(LogLevel.ERROR, "WinDLL.WinDllInit() failed");
            else
                LogData.addToLog(LogLevel.INFO, String.Format("Install folder {0}, inbox {1}, templates {2}, working folder {3}",
                    WinDLL.InstallPath, WinDLL.VpsInbxFldr, WinDLL.VpsTempltsFldr, WinDLL.SwdWorkingFolder));
            // tiffHandle is still null at this point, so the status reads No job open.
            UpdateStatus();
        }

        public MainDesignerForm(string[] args) : this()
        {
            // The chained constructor has already built the controls, so OpenJob can render into
            // pageView; a path that does not exist opens nothing.
            if (args.Length > 0 && File.Exists(args[0]))
                OpenJob(args[0]);
        }

        /// <summary>
        /// The fill panel is added before the two strips, so the menu and status strips dock to
        /// their edges first and the panel takes the space left. The AutoSize picture box takes the
        /// rendered page's size, which lets the panel scroll over a zoomed page. KeyPreview lets
        /// the form's KeyDown see keys before the focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Open job...", null, OpenJobMenu_Click) { ShortcutKeys = Keys.Control | Keys.O });
            fileMenu.DropDownItems.Add("Open &workspace...", null, OpenWorkspaceMenu_Click);
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("&Save workspace...", null, SaveWorkspaceMenu_Click) { ShortcutKeys = Keys.Control | Keys.S });
            fileMenu.DropDownItems.Add("&Change working folder...", null, ChangeWorkingFolderMenu_Click);
            fileMenu.DropDownItems.Add("&Export templates...", null, ExportTemplatesMenu_Click);
            fileMenu.DropDownItems.Add(new ToolStripSeparator());
            fileMenu.DropDownItems.Add("E&xit", null, delegate { Close(); });
            ToolStripMenuItem viewMenu = new ToolStripMenuItem("&View");
            viewMenu.DropDownItems.Add(new ToolStripMenuItem("&Next page", null, delegate { ShowPage(curPage + 1); }) { ShortcutKeys = Keys.Control | Keys.PageDown });
            viewMenu.DropDownItems.Add(new ToolStripMenuItem("&Previous page", null, delegate { ShowPage(curPage - 1); }) { ShortcutKeys = Keys.Control | Keys.PageUp });
            viewMenu.DropDownItems.Add(new ToolStripMenuItem("Zoom &in", null, delegate { SetZoom(zoom + 25); }) { ShortcutKeys = Keys.Control | Keys.Add });
            viewMenu.DropDownItems.Add(new ToolStripMenuItem("Zoom &out", null, delegate { SetZoom(zoom - 25); }) { ShortcutKeys = Keys.Control | Keys.Subtract });
            viewMenu.DropDownItems.Add(new ToolStripSeparator());
            viewMenu.DropDownItems.Add("&Log...", null, LogMenu_Click);
            ToolStripMenuItem markMenu = new ToolStripMenuItem("&Mark");
            markMenu.DropDownItems.Add("&Properties...", null, PropertiesMenu_Click);
            markMenu.DropDownItems.Add("Attach document id to &trigger...", null, IdTrigMenu_Click);
            markMenu.DropDownItems.Add("&Order signature boxes...", null, LinesOrderMenu_Click);
            markMenu.DropDownItems.Add("&Delete", null, delegate { DeleteSelection(); });
            ToolStripMenuItem namingMenu = new ToolStripMenuItem("&Naming");
            namingMenu.DropDownItems.Add("&Output file name...", null, OutPutNamingMenu_Click);
            namingMenu.DropDownItems.Add("&Input file name identification...", null, InFileNameIdentMenu_Click);
            menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, viewMenu, markMenu, namingMenu });

            pageView = new PictureBox();
            pageView.SizeMode = PictureBoxSizeMode.AutoSize;
            pageView.Paint += PageView_Paint;
            pageView.MouseDown += PageView_MouseDown;
            pageView.MouseMove += PageView_MouseMove;
            pageView.MouseUp += PageView_MouseUp;
            viewPanel = new Panel();
            viewPanel.Dock = DockStyle.Fill;
            viewPanel.AutoScroll = true;
            viewPanel.BackColor = Color.Gray;
            viewPanel.Controls.Add(pageView);

            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();
            statusStrip.Items.Add(statusLabel);

            Controls.Add(viewPanel);
            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            KeyPreview = true;
            KeyDown += MainDesignerForm_KeyDown;
            Text = "Signature Workflow Designer";
            ClientSize = new Size(1000, 760);
        }

        /// <summary>
        /// Loads a job ini (TextFileHandle runs convertTxtFrmt when the ini says [EMF] Count=0),
        /// its multi-page TIFF, and one empty PageObject per page.
        /// </summary>
        public void OpenJob(string iniPath)
        {
            // Replaces the whole design: earlier marks go with the old PageObjects, and both
            // naming objects restart from the job's document name.
            txtFileHandle = new TextFileHandle(iniPath, true);
            tiffHandle = new TiffHandle(txtFileHandle.MultiPageTiffPath);
            pageObjects.Clear();
            // Pages are one-based to match the TIFF, so a 3-page TIFF gives PageNum 1, 2 and 3 at
            // indices 0 to 2.
            for (int i = 1; i <= tiffHandle.getTotalPageNumber(); i++)
            {
                PageObject page = new PageObject();
                page.PageNum = i;
                pageObjects.Add(page);
            }
            outFileNamePtrn = new OutFileNamePtrn(txtFileHandle.DocName);
            inFileNameIdent = new InFileNameIdent(txtFileHandle.DocName);
            LogData.addToLog(LogLevel.INFO, String.Format("Opened job {0}: {1} pages, {2}", iniPath, pageObjects.Count, txtFileHandle.MultiPageTiffPath));
            curPage = 1;
            ShowPage(1);
        }

        private void OpenJobMenu_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Job ini (*.ini)|*.ini|All files (*.*)|*.*";
            // Starts where the last job was picked, and falls back to the inbox when that folder
            // no longer exists.
            if (Directory.Exists(Settings.Default.InputInitFolder))
                dlg.InitialDirectory = Settings.Default.InputInitFolder;
            else
                dlg.InitialDirectory = WinDLL.VpsInbxFldr;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            Settings.Default.InputInitFolder = Path.GetDirectoryName(dlg.FileName);
            Settings.Default.Save();
            OpenJob(dlg.FileName);
        }

        internal PageObject CurrentPage
        {
            // Null before any job is open, while pageObjects is still empty, or when curPage is
            // outside the pages.
            get { return (curPage >= 1 && curPage <= pageObjects.Count) ? pageObjects[curPage - 1] : null; }
        }

        internal void ShowPage(int pageNum)
        {
            // Out-of-range requests are ignored, so Next page on the last page and Previous page
            // on page 1 do nothing.
            if (tiffHandle == null || pageNum < 1 || pageNum > tiffHandle.getTotalPageNumber())
                return;
            // Clears the selection on the page being left, so it is not still selected when the
            // user comes back.
            if (CurrentPage != null)
                CurrentPage.ResetCurrntObjType();
            curPage = pageNum;
            if (pageImage != null)
                pageImage.Dispose();
            // The page is rendered at the zoom, so the paint handler draws marks with
            // GetRect(zoom) to line up with it.
            pageImage = tiffHandle.getPagebitMap(curPage, zoom).ToBitmap();
            pageView.Image = pageImage;
            pageView.Invalidate();
            UpdateStatus();
        }

        internal void SetZoom(int newZoom)
        {
            // From 200, Zoom in asks for 225 and is refused, which leaves the view unchanged.
            if (newZoom < 25 || newZoom > 200)
                return;
            zoom = newZoom;
            ShowPage(curPage);
        }

        private void UpdateStatus()
        {
            if (tiffHandle == null)
                statusLabel.Text = "No job open";
            else
                statusLabel.Text = String.Format("{0}   Page {1} of {2}   Zoom {3}%", txtFileHandle.DocName, curPage, tiffHandle.getTotalPageNumber(), zoom);
        }

        internal void LogMenu_Click(object sender, EventArgs e)
        {
            LogDataForm logForm = new LogDataForm();
            logForm.Show(this);
        }

        // Absolute (zoom 100) coordinates of a point on the page view.
        private Point ToAbs(Point viewPoint)
        {
            // Integer division truncates: at zoom 150 the view point (301, 150) gives (200, 100).
            return new Point(viewPoint.X * 100 / zoom, viewPoint.Y * 100 / zoom);
        }

        private static Color MarkColor(MetaDataType type)
        {
            switch (type)
            {
                case MetaDataType.Trigger: return SettingsPersist.Default.TrigRectClr;
                case MetaDataType.DocId: return SettingsPersist.Default.DocIdClr;
                case MetaDataType.DataField: return SettingsPersist.Default.DataFldClr;
                case MetaDataType.ImgField: return SettingsPersist.Default.ImgFldClr;
                case MetaDataType.OutFileName: return SettingsPersist.Default.OutPutNmClr;
                // Every other type, SigLine included, uses the creation colour.
                default: return SettingsPersist.Default.CreateRectClr;
            }
        }

        private void PageView_Paint(object sender, PaintEventArgs e)
        {
            PageObject page = CurrentPage;
            if (page == null)
                return;
            AreaMark selMark = new AreaMark();
            // The selected mark and line are copied into fresh objects, so the loops below
            // recognise them by equal rectangle and type, not by identity.
            bool rectSelected = page.GetCurrMark(selMark);
            HLineMark selLine = new HLineMark();
            bool lineSelected = page.GetCurrLine(selLine);
            IEnumerator<AreaMark> marks = page.GetMarksEnumarator();
            while (marks.MoveNext())
            {
                Rectangle r = marks.Current.GetRect(zoom);
                bool selected = rectSelected && r == selMark.GetRect(zoom) && marks.Current.AreaType == selMark.AreaType;
                using (Pen pen = new Pen(MarkColor(marks.Current.AreaType), selected ? 3 : 2))
                    e.Graphics.DrawRectangle(pen, r);
            }
            IEnumerator<HLineMark> lines = page.GetLinesEnumarator();
            while (lines.MoveNext())
            {
                // A line is matched by the left end of its line at zoom 100; the selected box gets
                // a 3-pixel outline and the others get 1 pixel.
                bool selected = lineSelected && lines.Current.getLineCoardsLeft(100) == selLine.getLineCoardsLeft(100);
                using (Pen pen = new Pen(SettingsPersist.Default.SigBoxOpRectClr, selected ? 3 : 1))
                    e.Graphics.DrawRectangle(pen, lines.Current.GetRect(zoom));
                using (Pen pen = new Pen(SettingsPersist.Default.SigBoxRectClr, 3))
                    e.Graphics.DrawLine(pen, lines.Current.getLineCoardsLeft(zoom), lines.Current.getLineCoardsRight(zoom));
            }
            // While drawing is set, DrawnRect at the current zoom is outlined last, so it shows
            // over the existing marks.
            if (drawing)
            {
                using (Pen pen = new Pen(SettingsPersist.Default.CreateRectClr, 1))
                    e.Graphics.DrawRectangle(pen, DrawnRect(zoom));
            }
        }
    }
}
