using System;
using System.Windows.Forms;

namespace SWD_GUI
{
    /// <summary>
    /// Edits the prefix and suffix of the output file name (opened by OutPutNamingForm).
    /// </summary>
    public partial class DefPreSufixForm : Form
    {
        private string PrefixOrg;
        private string SuffixOrg;
        private bool OkPressed = false;

        public DefPreSufixForm(string Prefix, string Suffix)
        {
            InitializeComponent();
            PrefixOrg = Prefix;
            SuffixOrg = Suffix;
            PrefixTextBox.Text = Prefix;
            SuffixTextBox.Text = Suffix;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            OkPressed = true;
            this.Close();
        }

        private void CancelButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The edited values after OK; the values the form was given when it was closed any other way.
        /// </summary>
        public void GetScriptsNames(out string Prefix, out string Suffix)
        {
            if (OkPressed)
            {
                Prefix = PrefixTextBox.Text;
                Suffix = SuffixTextBox.Text;
            }
            else
            {
                Prefix = PrefixOrg;
                Suffix = SuffixOrg;
            }
        }
    }
}
