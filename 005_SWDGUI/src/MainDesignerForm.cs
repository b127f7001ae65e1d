using System;
using System.Windows.Forms;

namespace SWD_GUI
{
    /// <summary>
    /// The designer's main window (being written).
    /// </summary>
    public partial class MainDesignerForm : Form
    {
        public MainDesignerForm()
        {
        }

        public MainDesignerForm(string[] args) : this()
        {
        }
    }
}
