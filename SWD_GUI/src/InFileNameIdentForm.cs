/*
 * Mouse selections in the read-only file-name box become rules on a working InFileNameIdent copy.
 * The button handlers pass the selection's zero-based start and text to AddWord or AddKeyValue.
 * Those methods pick a rule call or a data-field call by whether the trimmed field name is empty,
 * show the shared errMsg when the call returns false, and rebuild both lists. The remove buttons
 * delete by list index, which works because UpdateListBoxView refills each list in the order the
 * copy returns its entries. A key chosen with Set as key waits in KeyTextBox and KeyLstOfst until
 * Add as value uses it; OK commits the copy, while Cancel or closing the window drops it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SWD_GUI
{
    /// <summary>
    /// Input-file-name identification dialog over InFileNameIdent. Text selected in the file name
    /// becomes a word/offset rule or, with "Set as key" first, a key/value rule; with a field name
    /// given it becomes a data field taken from the file name instead. Like OutPutNamingForm it
    /// edits a copy, committed on OK.
    /// </summary>
    public class InFileNameIdentForm : Form
    {
        private TextBox OrgFNameTextBox;
        private TextBox SlctdWordTextBox;
        private TextBox BgnOfstTextBox;
        private TextBox KeyTextBox;
        private TextBox FieldNameTextBox;
        private ComboBox DelimcomboBox;
        private Button AddWordButton;
        private Button SetAsKeyButton;
        private Button AddKeyValueButton;
        private ListBox IdListBox;
        private ListBox FieldListBox;
        private Button RmvIdButton;
        private Button RmvFieldButton;
        private Button OKButton1;
        private Button Cancelbtn;
        private Label RemarkLbl;

        /// <summary>
        /// IdentData is the working copy that every edit goes to; IdentDataOrg is the caller's
        /// object, touched only by the commit on OK.
        /// </summary>
        InFileNameIdent IdentData = null;
        InFileNameIdent IdentDataOrg = null;

        /// <summary>
        /// Passed by ref to each InFileNameIdent call; its text reaches RemarkLbl only when that
        /// call returns false.
        /// </summary>
        string errMsg = String.Empty;

        /// <summary>
        /// Zero-based start of the key picked with Set as key, -1 until one is picked; Add as value
        /// still needs KeyTextBox to be non-empty, and that box is cleared after each accepted
        /// pair.
        /// </summary>
        int KeyLstOfst = -1;

        public InFileNameIdentForm(ref InFileNameIdent inFileNameIdent)
        {
            InitializeComponent();
            OrgFNameTextBox.Text = inFileNameIdent.InputFileName;

            // The dialog edits a copy; the caller's rules change only through InFileNameIdentCommit on OK.
            this.IdentDataOrg = inFileNameIdent;
            this.IdentData = new InFileNameIdent(this.IdentDataOrg);

            // The delimiter is shown before the handler is attached, so filling the box here does
            // not call SetDelim.
            DelimcomboBox.Text = this.IdentData.InputNameDelim;
            DelimcomboBox.SelectedIndexChanged += new EventHandler(this.DelimcomboBox_SelectedIndexChanged);
            // Fills both lists from the copy, so rules already present show at once.
            UpdateListBoxView();
        }

        /// <summary>
        /// The offset box shows the 1-based position; the rules get the zero-based SelectionStart.
        /// </summary>
        private void OrgFNameTextBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a non-empty selection updates the mirror boxes. Example: selecting "INV"
            // starting at index 4 shows INV and 5, while the rules later receive 4.
            if (OrgFNameTextBox.SelectionLength > 0)
            {
                SlctdWordTextBox.Text = OrgFNameTextBox.SelectedText;
                BgnOfstTextBox.Text = (OrgFNameTextBox.SelectionStart + 1).ToString();
            }
        }

        private void DelimcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // RemarkLbl is cleared on success so an earlier error does not stay on screen.
            if (SetDelim(DelimcomboBox.SelectedItem.ToString()))
                RemarkLbl.Text = "";
            else
                RemarkLbl.Text = errMsg;
        }

        internal bool SetDelim(string delim)
        {
            return IdentData.InFileNameSetDelim(delim, ref errMsg);
        }

        /// <summary>
        /// A word at its offset: an identification rule, or a data field when a field name is given.
        /// </summary>
        internal bool AddWord(int ofst, string word, string fieldName)
        {
            // The handlers pass the field name trimmed, so a name of only blanks counts as empty
            // and gives an identification rule.
            bool added = (fieldName == String.Empty) ? IdentData.AddOffstWordPair(ofst, word, ref errMsg) :
                IdentData.AddOffstWordPairDataField(ofst, word, fieldName, ref errMsg);
            RemarkLbl.Text = added ? "" : errMsg;
            UpdateListBoxView();
            return added;
        }

        /// <summary>
        /// A key and the value that follows it: an identification rule, or a data field when a
        /// field name is given.
        /// </summary>
        internal bool AddKeyValue(int keyOfst, string key, int valueOfst, string value, string fieldName)
        {
            // keyOfst and valueOfst are both zero-based SelectionStart values; the first one was
            // saved earlier by Set as key.
            bool added = (fieldName == String.Empty) ? IdentData.AddKeyValuePair(keyOfst, key, valueOfst, value, ref errMsg) :
                IdentData.AddFieldKeyValuePair(keyOfst, key, valueOfst, value, fieldName, ref errMsg);
            RemarkLbl.Text = added ? "" : errMsg;
            UpdateListBoxView();
            return added;
        }

        private void AddWordButton_Click(object sender, EventArgs e)
        {
            // With no selection the click does nothing and RemarkLbl keeps its text.
            if (OrgFNameTextBox.SelectionLength > 0)
                AddWord(OrgFNameTextBox.SelectionStart, OrgFNameTextBox.SelectedText, FieldNameTextBox.Text.Trim());
        }

        private void SetAsKeyButton_Click(object sender, EventArgs e)
        {
            if (OrgFNameTextBox.SelectionLength > 0)
            {
                // The key's text and start are kept together until Add as value; a later Set as
                // key replaces both.
                KeyTextBox.Text = OrgFNameTextBox.SelectedText;
                KeyLstOfst = OrgFNameTextBox.SelectionStart;
            }
        }

        // The current selection is the value of the key set before.
        private void AddKeyValueButton_Click(object sender, EventArgs e)
        {
            // Because of the && order, AddKeyValue runs only when a key is set and a value is
            // selected; the key box is cleared only on acceptance, so after a refusal the same key
            // can be tried with another selection.
            if (KeyTextBox.Text != "" && OrgFNameTextBox.SelectionLength > 0 &&
                AddKeyValue(KeyLstOfst, KeyTextBox.Text, OrgFNameTextBox.SelectionStart, OrgFNameTextBox.SelectedText, FieldNameTextBox.Text.Trim()))
                KeyTextBox.Text = "";
        }

        private void RmvIdButton_Click(object sender, EventArgs e)
        {
            // -1 means no selection; any other index matches the copy's order, as rebuilt by
            // UpdateListBoxView.
            if (IdListBox.SelectedIndex == -1)
                return;
            IdentData.FinalStringListRemoveItem(IdListBox.SelectedIndex);
            UpdateListBoxView();
        }

        private void RmvFieldButton_Click(object sender, EventArgs e)
        {
            if (FieldListBox.SelectedIndex == -1)
                return;
            IdentData.FieldFinalStringListRemoveItem(FieldListBox.SelectedIndex);
            UpdateListBoxView();
        }

        /// <summary>
        /// Rebuilds both lists from IdentData, so list indices match its order.
        /// </summary>
        private void UpdateListBoxView()
        {
            List<string> liststr = new List<string>();
            string word = "", ofst = "", val = "", fieldName = "";

            IdentData.GetFinalStringList(liststr);
            IdListBox.Items.Clear();
            foreach (string item in liststr)
            {
                // Each entry is tested as key-value first, then as word-offset; every parse
                // overwrites the shared ref strings.
                if (IdentData.IsKeyValuePairStr(item))
                {
                    IdentData.ParseKeyValueString(item, ref word, ref val);
                    // The value comes first in the text. Example: key "ID" with value "123" is
                    // shown as 123 ,(Key-Value Pair, Key = "ID").
                    IdListBox.Items.Add(string.Format("{0} ,(Key-Value Pair, Key = \"{1}\")", val, word));
                }
                else if (IdentData.IsWordOffsetPairStr(item))
                {
                    IdentData.ParseWordOffsetString(item, ref word, ref ofst);
                    IdListBox.Items.Add(string.Format("{0} ,(Word Offset {1})", word, ofst));
                }
            }

            IdentData.GetFieldsFinalStringList(liststr);
            FieldListBox.Items.Clear();
            foreach (string item in liststr)
            {
                if (IdentData.IsFieldKeyValuePairStr(item))
                {
                    IdentData.ParseFieldKeyValueString(item, ref word, ref val, ref fieldName);
                    FieldListBox.Items.Add(string.Format("{0} = {1} ,(Key-Value Pair, Key = \"{2}\")", fieldName, val, word));
                }
                else if (IdentData.IsFieldWordOffsetPairStr(item))
                {
                    IdentData.ParseFieldWordOffsetString(item, ref word, ref ofst, ref fieldName);
                    // Example: field Name taken from "ABC" is shown as Name = ABC ,(Word Offset
                    // n), with n as the entry stores it.
                    FieldListBox.Items.Add(string.Format("{0} = {1} ,(Word Offset {2})", fieldName, word, ofst));
                }
            }
        }

        internal void OKButton1_Click(object sender, EventArgs e)
        {
            // The ref parameter is never reassigned, so the caller sees the edits only through
            // this commit.
            this.IdentDataOrg.InFileNameIdentCommit(this.IdentData);
            this.Close();
        }

        private void Cancelbtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private static Label NewLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.Text = text;
            return label;
        }

        private static Button NewButton(string text, int x, int y, EventHandler click)
        {
            Button button = new Button();
            button.Location = new Point(x, y);
            button.Size = new Size(95, 23);
            button.Text = text;
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Read-only boxes get an explicit white background so they look the same as the editable
        /// field-name box.
        /// </summary>
        private static TextBox NewTextBox(int x, int y, int width, bool readOnly)
        {
            TextBox textBox = new TextBox();
            textBox.BackColor = Color.White;
            textBox.Location = new Point(x, y);
            textBox.Size = new Size(width, 20);
            textBox.ReadOnly = readOnly;
            return textBox;
        }

        /// <summary>
        /// Every control is built in code through the New* helpers; the MouseMove hookup on the
        /// name box is what fills the selected-text and offset boxes. DropDownList limits the
        /// delimiter to None, underscore, dash and dot.
        /// </summary>
        private void InitializeComponent()
        {
            this.OrgFNameTextBox = NewTextBox(120, 12, 290, true);
            this.OrgFNameTextBox.MouseMove += new MouseEventHandler(this.OrgFNameTextBox_MouseMove);
            this.SlctdWordTextBox = NewTextBox(120, 40, 140, true);
            this.BgnOfstTextBox = NewTextBox(350, 40, 60, true);
            this.KeyTextBox = NewTextBox(120, 68, 140, true);
            this.FieldNameTextBox = NewTextBox(120, 96, 140, false);
            this.DelimcomboBox = new ComboBox();
            this.DelimcomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DelimcomboBox.Items.AddRange(new object[] { "None", "_", "-", "." });
            this.DelimcomboBox.Location = new Point(350, 96);
            this.DelimcomboBox.Size = new Size(60, 21);
            this.AddWordButton = NewButton("Add word", 10, 128, new EventHandler(this.AddWordButton_Click));
            this.SetAsKeyButton = NewButton("Set as key", 115, 128, new EventHandler(this.SetAsKeyButton_Click));
            this.AddKeyValueButton = NewButton("Add as value", 220, 128, new EventHandler(this.AddKeyValueButton_Click));
            this.RemarkLbl = NewLabel("", 10, 158);
            this.RemarkLbl.AutoSize = false;
            this.RemarkLbl.Size = new Size(410, 36);
            this.RemarkLbl.ForeColor = Color.DarkRed;
            this.IdListBox = new ListBox();
            this.IdListBox.HorizontalScrollbar = true;
            this.IdListBox.Location = new Point(10, 200);
            this.IdListBox.Size = new Size(200, 130);
            this.FieldListBox = new ListBox();
            this.FieldListBox.HorizontalScrollbar = true;
            this.FieldListBox.Location = new Point(220, 200);
            this.FieldListBox.Size = new Size(200, 130);
            this.RmvIdButton = NewButton("Remove", 10, 336, new EventHandler(this.RmvIdButton_Click));
            this.RmvFieldButton = NewButton("Remove", 220, 336, new EventHandler(this.RmvFieldButton_Click));
            this.OKButton1 = NewButton("OK", 220, 376, new EventHandler(this.OKButton1_Click));
            this.Cancelbtn = NewButton("Cancel", 325, 376, new EventHandler(this.Cancelbtn_Click));

            this.Controls.AddRange(new Control[] {
                NewLabel("Original file name", 10, 15), this.OrgFNameTextBox,
                NewLabel("Selected text", 10, 43), this.SlctdWordTextBox,
                NewLabel("Begin offset", 270, 43), this.BgnOfstTextBox,
                NewLabel("Key", 10, 71), this.KeyTextBox,
                NewLabel("Data field name", 10, 99), this.FieldNameTextBox,
                NewLabel("Delimiter", 270, 99), this.DelimcomboBox,
                this.AddWordButton, this.SetAsKeyButton, this.AddKeyValueButton, this.RemarkLbl,
                NewLabel("Identification rules", 10, 182), this.IdListBox, this.RmvIdButton,
                NewLabel("Data fields from the file name", 220, 182), this.FieldListBox, this.RmvFieldButton,
                this.OKButton1, this.Cancelbtn });
            this.AcceptButton = this.OKButton1;
            this.CancelButton = this.Cancelbtn;
            this.ClientSize = new Size(430, 412);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Input file name identification";
        }
    }
}
