using System;
using System.Windows.Forms;

namespace SWD_GUI
{
    // Workspaces and template export (G9, G10).
    public partial class MainDesignerForm
    {
        private void OpenWorkspaceMenu_Click(object sender, EventArgs e)
        {
        }

        private void SaveWorkspaceMenu_Click(object sender, EventArgs e)
        {
        }

        private void ChangeWorkingFolderMenu_Click(object sender, EventArgs e)
        {
        }

        private void ExportTemplatesMenu_Click(object sender, EventArgs e)
        {
        }
    }
}
