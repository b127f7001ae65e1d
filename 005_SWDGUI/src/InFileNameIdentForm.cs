using System;
using System.Windows.Forms;

namespace SWD_GUI
{
    /// <summary>
    /// Input-file-name identification dialog over InFileNameIdent.
    /// </summary>
    public class InFileNameIdentForm : Form
    {
        public InFileNameIdentForm(ref InFileNameIdent inFileNameIdent)
        {
        }
    }
}
