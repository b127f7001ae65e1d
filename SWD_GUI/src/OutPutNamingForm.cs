/*
 * Builds an output file name pattern from parts of an input file name, through a two-tab dialog.
 * The pattern constructor copies the caller's pattern into a working object, and the handlers edit
 * only that copy, most of them through its validating Add, Is and Set methods. After an edit,
 * UpdateListBoxView rebuilds listBox1 from the copy's final string list, and
 * formatOutResaultString redraws the preview. Move and remove act on listBox1 and the copy at the
 * same index, so the two lists must stay in step. Apply and OK commit the copy into the caller's
 * pattern, while Cancel closes without committing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace SWD_GUI
{
	/// <summary>
	/// Summary description for OutPutNamingForm.
	/// </summary>
	public class OutPutNamingForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox OutNametextBox;
		private System.Windows.Forms.Button AddButtonTab1;
		private System.Windows.Forms.Label remrkLblTab1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox EndOfstTextBoxTab1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox slctdWordTextBoxTab1;
		private System.Windows.Forms.TextBox BgnOfstTextBoxTab1;
		private System.Windows.Forms.Button OKButton1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox OrgFNameTextBoxTab1;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button DownListBoxButton;
		private System.Windows.Forms.Button UpListBoxButton;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox AddCurDateTimeTab1;
		private System.Windows.Forms.ComboBox TmFrmtcomboBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button AddTmFrmtbutton;
		private System.Windows.Forms.ComboBox OutDelimcomboBox;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Button RmvListBoxButton;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button Cancelbtn;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label RemarkLblTab2;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox DelimtextBoxTab2;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox ValuetextBoxTab2;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox PrefixtextBoxTab2;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox OrgFNameTextBoxTab2;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Button SetAsPrefixButtonTab2;
		private System.Windows.Forms.Button SetAsValueButtonTab2;
		private System.Windows.Forms.Label remrkLblTab2;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox EndOfstTextBoxTab2;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.TextBox ResTextBoxTab2;
		private System.Windows.Forms.TextBox BeginOfstTextBoxTab2;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.ComboBox DelimcomboBoxTab2;
		private System.Windows.Forms.Button AddToPrefixValueListbutton;
		private System.Windows.Forms.Button ApplyButton;
		private System.Windows.Forms.Button ClearFieldsTab2;
		private System.Windows.Forms.Button AddPreSufButtonTab1;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Working copy made in the pattern constructor; every edit goes here until Apply or OK
		/// commits it.
		/// </summary>
		OutFileNamePtrn OutNameData = null;
		/// <summary>
		/// The pattern passed to the constructor, changed here only through OutFileNamePtrnCommit.
		/// </summary>
		OutFileNamePtrn OutNameDataOrg = null;

		/// <summary>
		/// Entry i is the format for combo item i, so AddTmFrmtbutton_Click can turn SelectedIndex
		/// into a format; "D" is the .NET long-date pattern.
		/// </summary>
		string [] timeFormat = 
		{
			"D",
			"yyMMddHHmmss"
		}; 

		/// <summary>
		/// Filled through ref by the copy's validation calls and shown in a remark label when a
		/// call fails.
		/// </summary>
		string errMsg;

		/// <summary>
		/// Zero-based selection starts of the chosen key and value on tab two; -1 until Set as
		/// prefix or Set as value stores one.
		/// </summary>
		int KeyLstOfst = -1;
		int ValueLstOfst = -1;

		/// <summary>
		/// Captured once, so every time item in the list and preview shows the same instant however
		/// often the list is rebuilt.
		/// </summary>
		DateTime curTime = DateTime.Now;

		public OutPutNamingForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Items follow timeFormat's order, each showing curTime in that format as a sample.
			TmFrmtcomboBox.Items.AddRange(new object[] {curTime.ToString(timeFormat[0]), curTime.ToString(timeFormat[1])}); 

			OrgFNameTextBoxTab2.Text = OutNametextBox.Text = listBox1.Text = "";
			remrkLblTab2.Text = "";

		}

		public OutPutNamingForm(ref OutFileNamePtrn InOutNameData)
		{
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			// These locals shadow the fields of the same names and only build the combo samples;
			// UpdateListBoxView renders list items with the curTime field.
			DateTime curTime = DateTime.Now;
			string[] timeFormat =
			{
				"D",
				"yyMMddHHmmss"
			};
			
			TmFrmtcomboBox.Items.AddRange(new object[] { curTime.ToString(timeFormat[0]), curTime.ToString(timeFormat[1]) }); 
			OrgFNameTextBoxTab2.Text = OrgFNameTextBoxTab1.Text = InOutNameData.InputFileName;
			OutNametextBox.Text = "";
			remrkLblTab2.Text = "";

			// Edits go to a copy so the caller's pattern changes only on Apply or OK.
			this.OutNameDataOrg = InOutNameData;
			this.OutNameData = new OutFileNamePtrn(this.OutNameDataOrg);

			DelimcomboBoxTab2.Text = this.OutNameData.InputNameDelim;
			OutDelimcomboBox.Text = this.OutNameData.OutputNameDelim;

			// Fills listBox1 and the preview from the entries the copy already holds.
			UpdateListBoxView();
		}

		/// <summary>
		/// Runs on each mouse move over the name box, so the fields follow a drag selection as it
		/// grows. Begin is shown 1-based and End as start plus length, the 1-based position of the
		/// last character: selecting "File" in "Example_File_Name.tiff" gives start 8 and length 4,
		/// so Begin 9 and End 12. The copy is checked with the 0-based start.
		/// </summary>
		private void OrgFNameTextBoxTab1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (OrgFNameTextBoxTab1.SelectionLength > 0)
			{
				BgnOfstTextBoxTab1.Text = (OrgFNameTextBoxTab1.SelectionStart + 1).ToString();
				slctdWordTextBoxTab1.Text = OrgFNameTextBoxTab1.SelectedText;
				EndOfstTextBoxTab1.Text = (OrgFNameTextBoxTab1.SelectionStart + OrgFNameTextBoxTab1.SelectionLength).ToString();
				// A legal pair turns the word green and enables Add; an illegal one turns it red,
				// shows the reason and disables Add.
				if (OutNameData.IsLegalOffstWordPair(OrgFNameTextBoxTab1.SelectionStart, slctdWordTextBoxTab1.Text, ref errMsg))
				{
					slctdWordTextBoxTab1.BackColor = Color.FromArgb(192, 255, 192);
					remrkLblTab1.Text = "";
					AddButtonTab1.Enabled = true;

				}
				else
				{
					slctdWordTextBoxTab1.BackColor = Color.FromArgb(255, 192, 192);
					remrkLblTab1.Text = errMsg;
					AddButtonTab1.Enabled = false;
				}
			}
			else
			{
				BgnOfstTextBoxTab1.Text = "0";
				slctdWordTextBoxTab1.Text = "";
				EndOfstTextBoxTab1.Text = "0";
				slctdWordTextBoxTab1.BackColor = Color.White;
			}
		}

		/// <summary>
		/// Joins the prefix, listBox1's item texts and the suffix with the delimiter chosen in the
		/// combo, where "None" means no delimiter. With prefix "P", items "File" and "Name",
		/// delimiter "_" and suffix "S", the result is "P_File_Name_S". With no prefix and no
		/// items, the suffix stands alone with no leading delimiter.
		/// </summary>
		private void formatOutResaultString()
		{
			StringBuilder seprt = new StringBuilder(this.OutDelimcomboBox.Text);

			if (seprt.ToString() == "None")
				seprt = new StringBuilder("");
		
			OutNametextBox.Text = string.Empty;			

			if (OutNameData.OutputNamePrefix != string.Empty)
			{
				OutNametextBox.Text = OutNameData.OutputNamePrefix;
				// The delimiter follows the prefix only when items come after it.
				if (this.listBox1.Items.Count > 0)
					this.OutNametextBox.Text += seprt;
			}

			int itemNum = 0;
			foreach (string item in this.listBox1.Items)
			{
				// Only the text before " ,(" is used. This matches the "value ,(description)"
				// layout built in UpdateListBoxView, so "File ,(Word Offset 8)" contributes
				// "File", and a time item, which has no description, is used whole.
				OutNametextBox.Text += item.Split(new string[] { " ,(" }, StringSplitOptions.None)[0].Trim();
				// The delimiter goes between items, never after the last one.
				if (++itemNum != this.listBox1.Items.Count)
				{
					this.OutNametextBox.Text += seprt;
				}
			}

			if (OutNameData.OutputNameSuffix != string.Empty)
			{
				// The suffix is separated only when something comes before it.
				if (this.OutNametextBox.Text != string.Empty)
					this.OutNametextBox.Text += seprt;
				OutNametextBox.Text += OutNameData.OutputNameSuffix;
			}
		}

		/// <summary>
		/// Delete in the list removes the selected entry, the same as the remove button. That
		/// handler ignores its EventArgs, so null is passed.
		/// </summary>
		private void listBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				this.RmvListBoxButton_Click(sender, null);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Swaps the selected entry with the one above it in both listBox1 and the copy, using the
		/// same two indexes so the lists stay aligned; the first entry can't move up.
		/// </summary>
		private void UpListBoxButton_Click(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedItem != null && listBox1.SelectedIndex != 0)
			{
				ApplyButton.Enabled = true;

				object elemntUp = listBox1.Items[listBox1.SelectedIndex];
				object elemntDown = listBox1.Items[listBox1.SelectedIndex - 1];

				listBox1.Items[this.listBox1.SelectedIndex] = elemntDown;
				listBox1.Items[this.listBox1.SelectedIndex - 1] = elemntUp;

				OutNameData.FinalStringListSwapItems(this.listBox1.SelectedIndex, this.listBox1.SelectedIndex - 1);

				// The moved entry stays selected, so repeated clicks keep moving it.
				this.listBox1.SelectedIndex--;

				// Update result
				this.formatOutResaultString();
			}
		}

		/// <summary>
		/// Mirror of the up move; the last entry can't move down.
		/// </summary>
		private void DownListBoxButton_Click(object sender, System.EventArgs e)
		{
			if (listBox1.SelectedItem != null && this.listBox1.SelectedIndex != this.listBox1.Items.Count - 1)
			{
				ApplyButton.Enabled = true;

				object elemntUp = listBox1.Items[listBox1.SelectedIndex];
				object elemntDown = listBox1.Items[listBox1.SelectedIndex + 1];

				listBox1.Items[this.listBox1.SelectedIndex] = elemntDown;
				listBox1.Items[this.listBox1.SelectedIndex + 1] = elemntUp;
					
				OutNameData.FinalStringListSwapItems(this.listBox1.SelectedIndex, this.listBox1.SelectedIndex + 1);

				this.listBox1.SelectedIndex++;

				// Update result
				this.formatOutResaultString();
			}
		}

		/// <summary>
		/// Closes without committing; anything already applied stays in the caller's pattern.
		/// </summary>
		private void Cancelbtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Checking the box enables the time-format controls; unchecking clears and disables them.
		/// </summary>
		private void AddCurDateTime_CheckedChanged(object sender, System.EventArgs e)
		{
			if (AddCurDateTimeTab1.Checked)
			{
				TmFrmtcomboBox.Enabled = true;
				AddTmFrmtbutton.Enabled = true;
				label7.Enabled = true;
				TmFrmtcomboBox.Text = "MMM ddd d HH:mm yyy";
			}
			else
			{
				TmFrmtcomboBox.Text = "";
				TmFrmtcomboBox.Enabled = false;
				AddTmFrmtbutton.Enabled = false;
				label7.Enabled = false;
			}
		}

		/// <summary>
		/// Adds the format matching the chosen sample, not the sample text itself, so the list
		/// re-renders it with curTime. Nothing happens until a sample is picked, since
		/// SelectedIndex must not be -1.
		/// </summary>
		private void AddTmFrmtbutton_Click(object sender, System.EventArgs e)
		{
			if (TmFrmtcomboBox.Enabled == true && TmFrmtcomboBox.SelectedIndex != -1)
			{
					OutNameData.AddTimeFormatToList(this.timeFormat[this.TmFrmtcomboBox.SelectedIndex]);
					this.ApplyButton.Enabled = true;
					UpdateListBoxView();
			}

		}

		/// <summary>
		/// Adds the selected word with its 0-based start to the copy. On success the selection is
		/// cleared and the list is rebuilt.
		/// </summary>
		private void AddButtonTab1_Click(object sender, System.EventArgs e)
		{
			if ((this.OrgFNameTextBoxTab1.SelectionLength > 0) &&
				this.OutNameData.AddOffstWordPair(this.OrgFNameTextBoxTab1.SelectionStart, this.slctdWordTextBoxTab1.Text, ref this.errMsg))
			{
				this.OrgFNameTextBoxTab1.SelectionLength = 0;
				this.ApplyButton.Enabled = true;
				UpdateListBoxView();
			}
		}

		/// <summary>
		/// Removes the entry from the copy first and then from listBox1, at the same index.
		/// Selection stays at that index, which now holds the next entry, or moves to the new last
		/// entry; an emptied list gets -1, which means no selection.
		/// </summary>
		private void RmvListBoxButton_Click(object sender, System.EventArgs e)
		{
			int selInd = this.listBox1.SelectedIndex;
			if (-1 == selInd)
				return;

			this.OutNameData.FinalStringListRemoveItemAtIndx(this.listBox1.SelectedIndex);
			this.listBox1.Items.RemoveAt(this.listBox1.SelectedIndex);

			ApplyButton.Enabled = true;

			if (selInd <= this.listBox1.Items.Count - 1)
				this.listBox1.SelectedIndex = selInd;
			else
				this.listBox1.SelectedIndex = this.listBox1.Items.Count - 1;

			// Update result
			this.formatOutResaultString();

		}

		/// <summary>
		/// The copy validates the new output delimiter. On failure the reason shows on tab one and
		/// the preview is not redrawn; formatOutResaultString reads the delimiter from the combo,
		/// not from the copy.
		/// </summary>
		private void OutDelimcomboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (OutNameData.OutFileNameSetDelim(this.OutDelimcomboBox.Text, ref this.errMsg))
			{
				this.formatOutResaultString();
				this.ApplyButton.Enabled = true;
			}
			else
			{
				this.remrkLblTab1.Text = this.errMsg;
			}
		}

		/// <summary>
		/// Shows the same 1-based Begin and End as tab one but does no validation; Set as prefix
		/// and Set as value do the checks.
		/// </summary>
		private void OrgFNameTextBoxTab2_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (OrgFNameTextBoxTab2.SelectionLength > 0)
			{
				BeginOfstTextBoxTab2.Text = (OrgFNameTextBoxTab2.SelectionStart + 1).ToString();
				ResTextBoxTab2.Text = OrgFNameTextBoxTab2.SelectedText;
				EndOfstTextBoxTab2.Text = (OrgFNameTextBoxTab2.SelectionStart + OrgFNameTextBoxTab2.SelectionLength).ToString();

			}
			else
			{
				BeginOfstTextBoxTab2.Text = "0";
				ResTextBoxTab2.Text = "";
				EndOfstTextBoxTab2.Text = "0";
			}
		}

		/// <summary>
		/// Takes the current selection as the key. If a value is already set, key and value are
		/// checked together, and Add to list is enabled only for a legal pair. With no value yet,
		/// the key is stored unchecked and Add is left as it was, so the pair is checked when the
		/// value is picked in SetAsValueButton_Click.
		/// </summary>
		private void SetAsPrefixButton_Click(object sender, System.EventArgs e)
		{
			if (OrgFNameTextBoxTab2.SelectionLength > 0)
			{
				if (ValuetextBoxTab2.Text != "")
				{
					if (this.OutNameData.IsLegalKeyValuePair(OrgFNameTextBoxTab2.SelectionStart, OrgFNameTextBoxTab2.SelectedText,
															  this.ValueLstOfst, ValuetextBoxTab2.Text, ref errMsg))
					{
						AddToPrefixValueListbutton.Enabled = true;
						// The shown text comes from ResTextBoxTab2, last set by a mouse move,
						// while the offset comes from the live selection.
						PrefixtextBoxTab2.Text = ResTextBoxTab2.Text;
						this.KeyLstOfst = OrgFNameTextBoxTab2.SelectionStart;

						ResTextBoxTab2.BackColor = Color.White;
						OrgFNameTextBoxTab2.SelectionLength = 0;
						RemarkLblTab2.Text = "Remarks: \n";
					}
					else
					{
						ResTextBoxTab2.BackColor = Color.FromArgb(255, 192, 192);
						RemarkLblTab2.Text = "Remarks: \n" + errMsg;
					}
				}
				else
				{
					ResTextBoxTab2.BackColor = Color.White;
					PrefixtextBoxTab2.Text = ResTextBoxTab2.Text;
					this.KeyLstOfst = OrgFNameTextBoxTab2.SelectionStart;

					RemarkLblTab2.Text = "Remarks: \n";
				}
			}
		}

		/// <summary>
		/// Mirror of SetAsPrefixButton_Click for the value, checked against the stored key text and
		/// KeyLstOfst.
		/// </summary>
		private void SetAsValueButton_Click(object sender, System.EventArgs e)
		{
			if (OrgFNameTextBoxTab2.SelectionLength > 0)
			{
				if (PrefixtextBoxTab2.Text != "")
				{
					if (this.OutNameData.IsLegalKeyValuePair(this.KeyLstOfst, PrefixtextBoxTab2.Text, OrgFNameTextBoxTab2.SelectionStart,
															  OrgFNameTextBoxTab2.SelectedText, ref errMsg))
					{
						AddToPrefixValueListbutton.Enabled = true;
						ResTextBoxTab2.BackColor = Color.White;
						ValuetextBoxTab2.Text = ResTextBoxTab2.Text;
						ValueLstOfst = OrgFNameTextBoxTab2.SelectionStart;

						OrgFNameTextBoxTab2.SelectionLength = 0;
						RemarkLblTab2.Text = "Remarks: \n";
					}
					else
					{
						ResTextBoxTab2.BackColor = Color.FromArgb(255, 192, 192);
						RemarkLblTab2.Text = "Remarks: \n" + errMsg;
					}
				}
				else
				{
					ResTextBoxTab2.BackColor = Color.White;
					ValuetextBoxTab2.Text = ResTextBoxTab2.Text;
					ValueLstOfst = OrgFNameTextBoxTab2.SelectionStart;

					RemarkLblTab2.Text = "Remarks: \n";
				}
			}
		}

		/// <summary>
		/// The copy validates the input-name delimiter, and only an accepted one is copied to the
		/// read-only delimiter box.
		/// </summary>
		private void DelimcomboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.OutNameData.InFileNameSetDelim(this.DelimcomboBoxTab2.SelectedItem.ToString(), ref this.errMsg))
			{
				this.DelimtextBoxTab2.Text = this.DelimcomboBoxTab2.SelectedItem.ToString();
				this.RemarkLblTab2.Text = "Remarks: \n";
			}
			else
			{
				this.RemarkLblTab2.Text = "Remarks: \n" + this.errMsg;
			}
		}

		private void DelimcomboBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			this.DelimcomboBoxTab2.Text = this.DelimcomboBoxTab2.Text;
		}

		/// <summary>
		/// Adds the key-value pair with the stored offsets. On success the list is rebuilt and the
		/// view returns to the first tab, where the new entry shows. The tab-two fields are cleared
		/// and Add stays disabled until a new pair passes the check.
		/// </summary>
		private void AddToPrefixValueListbutton_Click(object sender, System.EventArgs e)
		{
			if (this.PrefixtextBoxTab2.Text != ""	&&	this.ValuetextBoxTab2.Text != "")
			{
				if (this.OutNameData.AddKeyValuePair(this.KeyLstOfst, PrefixtextBoxTab2.Text, 
													  this.ValueLstOfst, this.ValuetextBoxTab2.Text, ref errMsg) == true)
				{
					this.ApplyButton.Enabled = true;
					UpdateListBoxView();
					this.tabControl1.SelectedIndex = 0;
					this.RemarkLblTab2.Text = "Remarks: \n";
					this.ResTextBoxTab2.Text = "";
					this.PrefixtextBoxTab2.Text = "";
					this.ValuetextBoxTab2.Text = "";
					this.AddToPrefixValueListbutton.Enabled = false;
				}
				else
				{
					this.RemarkLblTab2.Text = "Remarks: \n" + errMsg;
				}
			}
		}

		/// <summary>
		/// Rebuilds listBox1 from the copy's final string list, one item per entry in the same
		/// order, which the index-based move and remove handlers rely on. Key-value entries show as
		/// value ,(Key-Value Pair, Key = "key"), word entries as word ,(Word Offset n), time
		/// formats as curTime rendered in that format, and anything else as it is.
		/// formatOutResaultString keeps only the text before " ,(".
		/// </summary>
		private void UpdateListBoxView()
		{
			List<string> liststr = new List<string>();
			this.OutNameData.GetFinalStringList(liststr);

			this.listBox1.Items.Clear();

			string pref = "";
			string sufx = "";
			string listItemString = "";

			foreach (string item in liststr)
			{
				if (this.OutNameData.IsKeyValuePairStr(item))
				{
					// The parse calls fill pref and sufx through ref; key-value items print the
					// second one first, while word-offset items print the first one first.
					this.OutNameData.ParseKeyValueString(item, ref pref, ref sufx);
					listItemString = string.Format("{0} ,(Key-Value Pair, Key = \"{1}\")", sufx,pref);
				}
				else if (this.OutNameData.IsWordOffsetPairStr(item))
				{
					OutNameData.ParseWordOffsetString(item, ref pref, ref sufx);
					listItemString = string.Format("{0} ,(Word Offset {1})", pref, sufx);
				}
				else if (this.OutNameData.IsTimeFormatStr(item))
				{
					OutNameData.ParseTimeFormatStr(item, ref pref);
					listItemString = curTime.ToString(pref);
				}
				else
				{
					listItemString = item;
				}
				this.listBox1.Items.Add(listItemString);
			}
			// Update result
			this.formatOutResaultString();
		}

		/// <summary>
		/// Commits the copy into the caller's pattern, then closes.
		/// </summary>
		private void OKButton1_Click(object sender, System.EventArgs e)
		{
			this.OutNameDataOrg.OutFileNamePtrnCommit(this.OutNameData);
			this.Close();
		}

		/// <summary>
		/// Commits without closing; Apply stays disabled until the next edit enables it.
		/// </summary>
		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			this.OutNameDataOrg.OutFileNamePtrnCommit(this.OutNameData);
			this.ApplyButton.Enabled = false;
		}

		/// <summary>
		/// Clears only the shown key and value. The stored offsets remain, but the next Set click
		/// replaces them, because those handlers test the text, not the offsets.
		/// </summary>
		private void ClearFieldsTab2_Click(object sender, System.EventArgs e)
		{
			this.PrefixtextBoxTab2.Text = "";
			this.ValuetextBoxTab2.Text = "";
		}

		/// <summary>
		/// Opens the prefix/suffix dialog modally with the current values and reads them back. Only
		/// a change updates the copy, enables Apply and redraws the preview. The dialog is disposed
		/// here because a form shown with ShowDialog is not disposed when it closes.
		/// </summary>
		private void AddPreSufButtonTab1_Click(object sender, System.EventArgs e)
		{
			string preFixScri = string.Empty;
			string sufFixScri = string.Empty;

			DefPreSufixForm PreSufDlg = new DefPreSufixForm(OutNameData.OutputNamePrefix, OutNameData.OutputNameSuffix);

			PreSufDlg.ShowDialog();

			PreSufDlg.GetScriptsNames(out preFixScri, out sufFixScri);

			if (OutNameData.OutputNamePrefix != preFixScri || OutNameData.OutputNameSuffix != sufFixScri)
			{
				OutNameData.OutputNamePrefix = preFixScri;
				OutNameData.OutputNameSuffix = sufFixScri;
				this.ApplyButton.Enabled = true;
				formatOutResaultString();
			}

			PreSufDlg.Dispose();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutPutNamingForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.AddPreSufButtonTab1 = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.OutNametextBox = new System.Windows.Forms.TextBox();
			this.AddButtonTab1 = new System.Windows.Forms.Button();
			this.remrkLblTab1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.EndOfstTextBoxTab1 = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.slctdWordTextBoxTab1 = new System.Windows.Forms.TextBox();
			this.BgnOfstTextBoxTab1 = new System.Windows.Forms.TextBox();
			this.OKButton1 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.OrgFNameTextBoxTab1 = new System.Windows.Forms.TextBox();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.DownListBoxButton = new System.Windows.Forms.Button();
			this.UpListBoxButton = new System.Windows.Forms.Button();
			this.label6 = new System.Windows.Forms.Label();
			this.AddCurDateTimeTab1 = new System.Windows.Forms.CheckBox();
			this.TmFrmtcomboBox = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.AddTmFrmtbutton = new System.Windows.Forms.Button();
			this.OutDelimcomboBox = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.RmvListBoxButton = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.Cancelbtn = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.RemarkLblTab2 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.ClearFieldsTab2 = new System.Windows.Forms.Button();
			this.AddToPrefixValueListbutton = new System.Windows.Forms.Button();
			this.label11 = new System.Windows.Forms.Label();
			this.DelimtextBoxTab2 = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.ValuetextBoxTab2 = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.PrefixtextBoxTab2 = new System.Windows.Forms.TextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.OrgFNameTextBoxTab2 = new System.Windows.Forms.TextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label15 = new System.Windows.Forms.Label();
			this.SetAsPrefixButtonTab2 = new System.Windows.Forms.Button();
			this.DelimcomboBoxTab2 = new System.Windows.Forms.ComboBox();
			this.SetAsValueButtonTab2 = new System.Windows.Forms.Button();
			this.remrkLblTab2 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.EndOfstTextBoxTab2 = new System.Windows.Forms.TextBox();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.ResTextBoxTab2 = new System.Windows.Forms.TextBox();
			this.BeginOfstTextBoxTab2 = new System.Windows.Forms.TextBox();
			this.ApplyButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.AddPreSufButtonTab1);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.OutNametextBox);
			this.groupBox1.Controls.Add(this.AddButtonTab1);
			this.groupBox1.Controls.Add(this.remrkLblTab1);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.EndOfstTextBoxTab1);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.slctdWordTextBoxTab1);
			this.groupBox1.Controls.Add(this.BgnOfstTextBoxTab1);
			this.groupBox1.Location = new System.Drawing.Point(7, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(322, 223);
			this.groupBox1.TabIndex = 16;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Mask result";
			// 
			// AddPreSufButtonTab1
			// 
			this.AddPreSufButtonTab1.Location = new System.Drawing.Point(72, 181);
			this.AddPreSufButtonTab1.Name = "AddPreSufButtonTab1";
			this.AddPreSufButtonTab1.Size = new System.Drawing.Size(95, 23);
			this.AddPreSufButtonTab1.TabIndex = 25;
			this.AddPreSufButtonTab1.Text = "Add pre/sufix ...";
			this.AddPreSufButtonTab1.UseVisualStyleBackColor = true;
			this.AddPreSufButtonTab1.Click += new System.EventHandler(this.AddPreSufButtonTab1_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(7, 158);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 13);
			this.label8.TabIndex = 24;
			this.label8.Text = "Out format";
			// 
			// OutNametextBox
			// 
			this.OutNametextBox.BackColor = System.Drawing.Color.White;
			this.OutNametextBox.Location = new System.Drawing.Point(72, 155);
			this.OutNametextBox.Name = "OutNametextBox";
			this.OutNametextBox.ReadOnly = true;
			this.OutNametextBox.Size = new System.Drawing.Size(239, 20);
			this.OutNametextBox.TabIndex = 23;
			this.OutNametextBox.Text = "ExampleWord1NameIWord2";
			// 
			// AddButtonTab1
			// 
			this.AddButtonTab1.Enabled = false;
			this.AddButtonTab1.Location = new System.Drawing.Point(133, 113);
			this.AddButtonTab1.Name = "AddButtonTab1";
			this.AddButtonTab1.Size = new System.Drawing.Size(75, 23);
			this.AddButtonTab1.TabIndex = 22;
			this.AddButtonTab1.Text = "Add";
			this.AddButtonTab1.UseVisualStyleBackColor = true;
			this.AddButtonTab1.Click += new System.EventHandler(this.AddButtonTab1_Click);
			// 
			// remrkLblTab1
			// 
			this.remrkLblTab1.AutoSize = true;
			this.remrkLblTab1.Location = new System.Drawing.Point(20, 26);
			this.remrkLblTab1.Name = "remrkLblTab1";
			this.remrkLblTab1.Size = new System.Drawing.Size(0, 13);
			this.remrkLblTab1.TabIndex = 8;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(227, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(55, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "End offset";
			// 
			// EndOfstTextBoxTab1
			// 
			this.EndOfstTextBoxTab1.BackColor = System.Drawing.Color.White;
			this.EndOfstTextBoxTab1.Location = new System.Drawing.Point(237, 84);
			this.EndOfstTextBoxTab1.Name = "EndOfstTextBoxTab1";
			this.EndOfstTextBoxTab1.ReadOnly = true;
			this.EndOfstTextBoxTab1.Size = new System.Drawing.Size(34, 20);
			this.EndOfstTextBoxTab1.TabIndex = 6;
			this.EndOfstTextBoxTab1.Text = "0";
			this.EndOfstTextBoxTab1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(74, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(63, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "Begin offset";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(69, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Selected text";
			// 
			// slctdWordTextBoxTab1
			// 
			this.slctdWordTextBoxTab1.BackColor = System.Drawing.Color.White;
			this.slctdWordTextBoxTab1.Location = new System.Drawing.Point(89, 44);
			this.slctdWordTextBoxTab1.Name = "slctdWordTextBoxTab1";
			this.slctdWordTextBoxTab1.ReadOnly = true;
			this.slctdWordTextBoxTab1.Size = new System.Drawing.Size(182, 20);
			this.slctdWordTextBoxTab1.TabIndex = 2;
			// 
			// BgnOfstTextBoxTab1
			// 
			this.BgnOfstTextBoxTab1.BackColor = System.Drawing.Color.White;
			this.BgnOfstTextBoxTab1.Location = new System.Drawing.Point(89, 84);
			this.BgnOfstTextBoxTab1.Name = "BgnOfstTextBoxTab1";
			this.BgnOfstTextBoxTab1.ReadOnly = true;
			this.BgnOfstTextBoxTab1.Size = new System.Drawing.Size(34, 20);
			this.BgnOfstTextBoxTab1.TabIndex = 1;
			this.BgnOfstTextBoxTab1.Text = "0";
			this.BgnOfstTextBoxTab1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// OKButton1
			// 
			this.OKButton1.Location = new System.Drawing.Point(530, 402);
			this.OKButton1.Name = "OKButton1";
			this.OKButton1.Size = new System.Drawing.Size(81, 25);
			this.OKButton1.TabIndex = 18;
			this.OKButton1.Text = "OK";
			this.OKButton1.UseVisualStyleBackColor = true;
			this.OKButton1.Click += new System.EventHandler(this.OKButton1_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.OrgFNameTextBoxTab1);
			this.groupBox2.Location = new System.Drawing.Point(7, 19);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(322, 87);
			this.groupBox2.TabIndex = 17;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Select text";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(2, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(87, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Original file name";
			// 
			// OrgFNameTextBoxTab1
			// 
			this.OrgFNameTextBoxTab1.BackColor = System.Drawing.Color.White;
			this.OrgFNameTextBoxTab1.Location = new System.Drawing.Point(100, 26);
			this.OrgFNameTextBoxTab1.Name = "OrgFNameTextBoxTab1";
			this.OrgFNameTextBoxTab1.ReadOnly = true;
			this.OrgFNameTextBoxTab1.Size = new System.Drawing.Size(182, 20);
			this.OrgFNameTextBoxTab1.TabIndex = 0;
			this.OrgFNameTextBoxTab1.Text = "Example_File_Name.tiff";
			this.OrgFNameTextBoxTab1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OrgFNameTextBoxTab1_MouseMove);
			// 
			// listBox1
			// 
			this.listBox1.AccessibleName = "";
			this.listBox1.BackColor = System.Drawing.Color.White;
			this.listBox1.FormattingEnabled = true;
			this.listBox1.HorizontalScrollbar = true;
			this.listBox1.Items.AddRange(new object[] {
            "Example",
            "Word1",
            "Name",
            "Word2"});
			this.listBox1.Location = new System.Drawing.Point(86, 39);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(173, 199);
			this.listBox1.TabIndex = 14;
			this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);
			// 
			// DownListBoxButton
			// 
			this.DownListBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("DownListBoxButton.Image")));
			this.DownListBoxButton.Location = new System.Drawing.Point(275, 148);
			this.DownListBoxButton.Name = "DownListBoxButton";
			this.DownListBoxButton.Size = new System.Drawing.Size(28, 28);
			this.DownListBoxButton.TabIndex = 16;
			this.DownListBoxButton.UseVisualStyleBackColor = true;
			this.DownListBoxButton.Click += new System.EventHandler(this.DownListBoxButton_Click);
			// 
			// UpListBoxButton
			// 
			this.UpListBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("UpListBoxButton.Image")));
			this.UpListBoxButton.Location = new System.Drawing.Point(275, 80);
			this.UpListBoxButton.Name = "UpListBoxButton";
			this.UpListBoxButton.Size = new System.Drawing.Size(28, 28);
			this.UpListBoxButton.TabIndex = 17;
			this.UpListBoxButton.UseVisualStyleBackColor = true;
			this.UpListBoxButton.Click += new System.EventHandler(this.UpListBoxButton_Click);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(83, 14);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(134, 13);
			this.label6.TabIndex = 18;
			this.label6.Text = "Output file naming pattern :";
			// 
			// AddCurDateTimeTab1
			// 
			this.AddCurDateTimeTab1.AutoSize = true;
			this.AddCurDateTimeTab1.Location = new System.Drawing.Point(172, 248);
			this.AddCurDateTimeTab1.Name = "AddCurDateTimeTab1";
			this.AddCurDateTimeTab1.Size = new System.Drawing.Size(99, 17);
			this.AddCurDateTimeTab1.TabIndex = 19;
			this.AddCurDateTimeTab1.Text = "Add date / time";
			this.AddCurDateTimeTab1.UseVisualStyleBackColor = true;
			this.AddCurDateTimeTab1.CheckedChanged += new System.EventHandler(this.AddCurDateTime_CheckedChanged);
			// 
			// TmFrmtcomboBox
			// 
			this.TmFrmtcomboBox.AllowDrop = true;
			this.TmFrmtcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.TmFrmtcomboBox.Enabled = false;
			this.TmFrmtcomboBox.FormattingEnabled = true;
			this.TmFrmtcomboBox.Location = new System.Drawing.Point(263, 271);
			this.TmFrmtcomboBox.Name = "TmFrmtcomboBox";
			this.TmFrmtcomboBox.Size = new System.Drawing.Size(125, 21);
			this.TmFrmtcomboBox.TabIndex = 20;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Enabled = false;
			this.label7.Location = new System.Drawing.Point(169, 272);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(90, 13);
			this.label7.TabIndex = 9;
			this.label7.Text = "Date/Time format";
			// 
			// AddTmFrmtbutton
			// 
			this.AddTmFrmtbutton.Enabled = false;
			this.AddTmFrmtbutton.Location = new System.Drawing.Point(172, 288);
			this.AddTmFrmtbutton.Name = "AddTmFrmtbutton";
			this.AddTmFrmtbutton.Size = new System.Drawing.Size(75, 23);
			this.AddTmFrmtbutton.TabIndex = 21;
			this.AddTmFrmtbutton.Text = "Add";
			this.AddTmFrmtbutton.UseVisualStyleBackColor = true;
			this.AddTmFrmtbutton.Click += new System.EventHandler(this.AddTmFrmtbutton_Click);
			// 
			// OutDelimcomboBox
			// 
			this.OutDelimcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.OutDelimcomboBox.FormattingEnabled = true;
			this.OutDelimcomboBox.Items.AddRange(new object[] {
            "None",
            "_",
            "-",
            "."});
			this.OutDelimcomboBox.Location = new System.Drawing.Point(89, 264);
			this.OutDelimcomboBox.Name = "OutDelimcomboBox";
			this.OutDelimcomboBox.Size = new System.Drawing.Size(53, 21);
			this.OutDelimcomboBox.TabIndex = 22;
			this.OutDelimcomboBox.SelectedIndexChanged += new System.EventHandler(this.OutDelimcomboBox_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(9, 248);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(131, 13);
			this.label9.TabIndex = 23;
			this.label9.Text = "Output file name delimiter :";
			// 
			// RmvListBoxButton
			// 
			this.RmvListBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("RmvListBoxButton.Image")));
			this.RmvListBoxButton.Location = new System.Drawing.Point(275, 114);
			this.RmvListBoxButton.Name = "RmvListBoxButton";
			this.RmvListBoxButton.Size = new System.Drawing.Size(28, 28);
			this.RmvListBoxButton.TabIndex = 24;
			this.RmvListBoxButton.UseVisualStyleBackColor = true;
			this.RmvListBoxButton.Click += new System.EventHandler(this.RmvListBoxButton_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.AccessibleDescription = "";
			this.groupBox3.Controls.Add(this.RmvListBoxButton);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.OutDelimcomboBox);
			this.groupBox3.Controls.Add(this.AddTmFrmtbutton);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.TmFrmtcomboBox);
			this.groupBox3.Controls.Add(this.AddCurDateTimeTab1);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.UpListBoxButton);
			this.groupBox3.Controls.Add(this.DownListBoxButton);
			this.groupBox3.Controls.Add(this.listBox1);
			this.groupBox3.Location = new System.Drawing.Point(335, 19);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(396, 316);
			this.groupBox3.TabIndex = 20;
			this.groupBox3.TabStop = false;
			// 
			// Cancelbtn
			// 
			this.Cancelbtn.Location = new System.Drawing.Point(140, 402);
			this.Cancelbtn.Name = "Cancelbtn";
			this.Cancelbtn.Size = new System.Drawing.Size(81, 25);
			this.Cancelbtn.TabIndex = 19;
			this.Cancelbtn.Text = "Cancel";
			this.Cancelbtn.UseVisualStyleBackColor = true;
			this.Cancelbtn.Click += new System.EventHandler(this.Cancelbtn_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(0, 6);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(753, 388);
			this.tabControl1.TabIndex = 21;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(745, 362);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Orginal file name offsets";
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.RemarkLblTab2);
			this.tabPage2.Controls.Add(this.groupBox4);
			this.tabPage2.Controls.Add(this.groupBox5);
			this.tabPage2.Controls.Add(this.groupBox6);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(745, 362);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Prefix-Value pair";
			// 
			// RemarkLblTab2
			// 
			this.RemarkLblTab2.AutoSize = true;
			this.RemarkLblTab2.Location = new System.Drawing.Point(61, 317);
			this.RemarkLblTab2.Name = "RemarkLblTab2";
			this.RemarkLblTab2.Size = new System.Drawing.Size(55, 13);
			this.RemarkLblTab2.TabIndex = 20;
			this.RemarkLblTab2.Text = "Remarks :";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.ClearFieldsTab2);
			this.groupBox4.Controls.Add(this.AddToPrefixValueListbutton);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Controls.Add(this.DelimtextBoxTab2);
			this.groupBox4.Controls.Add(this.label12);
			this.groupBox4.Controls.Add(this.ValuetextBoxTab2);
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Controls.Add(this.PrefixtextBoxTab2);
			this.groupBox4.Location = new System.Drawing.Point(61, 123);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(317, 184);
			this.groupBox4.TabIndex = 19;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Prefix-Value";
			// 
			// ClearFieldsTab2
			// 
			this.ClearFieldsTab2.Location = new System.Drawing.Point(179, 153);
			this.ClearFieldsTab2.Name = "ClearFieldsTab2";
			this.ClearFieldsTab2.Size = new System.Drawing.Size(81, 25);
			this.ClearFieldsTab2.TabIndex = 24;
			this.ClearFieldsTab2.Text = "Clear all";
			this.ClearFieldsTab2.UseVisualStyleBackColor = true;
			this.ClearFieldsTab2.Click += new System.EventHandler(this.ClearFieldsTab2_Click);
			// 
			// AddToPrefixValueListbutton
			// 
			this.AddToPrefixValueListbutton.Enabled = false;
			this.AddToPrefixValueListbutton.Location = new System.Drawing.Point(57, 152);
			this.AddToPrefixValueListbutton.Name = "AddToPrefixValueListbutton";
			this.AddToPrefixValueListbutton.Size = new System.Drawing.Size(81, 25);
			this.AddToPrefixValueListbutton.TabIndex = 22;
			this.AddToPrefixValueListbutton.Text = "Add to list";
			this.AddToPrefixValueListbutton.UseVisualStyleBackColor = true;
			this.AddToPrefixValueListbutton.Click += new System.EventHandler(this.AddToPrefixValueListbutton_Click);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(47, 123);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(47, 13);
			this.label11.TabIndex = 7;
			this.label11.Text = "Delimiter";
			// 
			// DelimtextBoxTab2
			// 
			this.DelimtextBoxTab2.BackColor = System.Drawing.Color.White;
			this.DelimtextBoxTab2.Location = new System.Drawing.Point(100, 123);
			this.DelimtextBoxTab2.Name = "DelimtextBoxTab2";
			this.DelimtextBoxTab2.ReadOnly = true;
			this.DelimtextBoxTab2.Size = new System.Drawing.Size(182, 20);
			this.DelimtextBoxTab2.TabIndex = 6;
			this.DelimtextBoxTab2.Text = "None";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(59, 79);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(37, 13);
			this.label12.TabIndex = 5;
			this.label12.Text = "Value ";
			// 
			// ValuetextBoxTab2
			// 
			this.ValuetextBoxTab2.BackColor = System.Drawing.Color.White;
			this.ValuetextBoxTab2.Location = new System.Drawing.Point(100, 79);
			this.ValuetextBoxTab2.Name = "ValuetextBoxTab2";
			this.ValuetextBoxTab2.ReadOnly = true;
			this.ValuetextBoxTab2.Size = new System.Drawing.Size(182, 20);
			this.ValuetextBoxTab2.TabIndex = 4;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(60, 29);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(36, 13);
			this.label13.TabIndex = 3;
			this.label13.Text = "Prefix ";
			// 
			// PrefixtextBoxTab2
			// 
			this.PrefixtextBoxTab2.BackColor = System.Drawing.Color.White;
			this.PrefixtextBoxTab2.Location = new System.Drawing.Point(100, 26);
			this.PrefixtextBoxTab2.Name = "PrefixtextBoxTab2";
			this.PrefixtextBoxTab2.ReadOnly = true;
			this.PrefixtextBoxTab2.Size = new System.Drawing.Size(182, 20);
			this.PrefixtextBoxTab2.TabIndex = 0;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label14);
			this.groupBox5.Controls.Add(this.OrgFNameTextBoxTab2);
			this.groupBox5.Location = new System.Drawing.Point(56, 11);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(322, 87);
			this.groupBox5.TabIndex = 18;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Select text";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(2, 29);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(87, 13);
			this.label14.TabIndex = 3;
			this.label14.Text = "Original file name";
			// 
			// OrgFNameTextBoxTab2
			// 
			this.OrgFNameTextBoxTab2.BackColor = System.Drawing.Color.White;
			this.OrgFNameTextBoxTab2.Location = new System.Drawing.Point(100, 26);
			this.OrgFNameTextBoxTab2.Name = "OrgFNameTextBoxTab2";
			this.OrgFNameTextBoxTab2.ReadOnly = true;
			this.OrgFNameTextBoxTab2.Size = new System.Drawing.Size(182, 20);
			this.OrgFNameTextBoxTab2.TabIndex = 0;
			this.OrgFNameTextBoxTab2.Text = "Example_File_Name.tiff";
			this.OrgFNameTextBoxTab2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OrgFNameTextBoxTab2_MouseMove);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.label15);
			this.groupBox6.Controls.Add(this.SetAsPrefixButtonTab2);
			this.groupBox6.Controls.Add(this.DelimcomboBoxTab2);
			this.groupBox6.Controls.Add(this.SetAsValueButtonTab2);
			this.groupBox6.Controls.Add(this.remrkLblTab2);
			this.groupBox6.Controls.Add(this.label17);
			this.groupBox6.Controls.Add(this.EndOfstTextBoxTab2);
			this.groupBox6.Controls.Add(this.label18);
			this.groupBox6.Controls.Add(this.label19);
			this.groupBox6.Controls.Add(this.ResTextBoxTab2);
			this.groupBox6.Controls.Add(this.BeginOfstTextBoxTab2);
			this.groupBox6.Location = new System.Drawing.Point(422, 11);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(267, 296);
			this.groupBox6.TabIndex = 17;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Select result";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(68, 211);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(47, 13);
			this.label15.TabIndex = 17;
			this.label15.Text = "Delimiter";
			// 
			// SetAsPrefixButtonTab2
			// 
			this.SetAsPrefixButtonTab2.Location = new System.Drawing.Point(36, 153);
			this.SetAsPrefixButtonTab2.Name = "SetAsPrefixButtonTab2";
			this.SetAsPrefixButtonTab2.Size = new System.Drawing.Size(83, 23);
			this.SetAsPrefixButtonTab2.TabIndex = 10;
			this.SetAsPrefixButtonTab2.Text = "Set as prefix";
			this.SetAsPrefixButtonTab2.UseVisualStyleBackColor = true;
			this.SetAsPrefixButtonTab2.Click += new System.EventHandler(this.SetAsPrefixButton_Click);
			// 
			// DelimcomboBoxTab2
			// 
			this.DelimcomboBoxTab2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DelimcomboBoxTab2.FormattingEnabled = true;
			this.DelimcomboBoxTab2.Items.AddRange(new object[] {
            "None",
            "_",
            "-",
            "."});
			this.DelimcomboBoxTab2.Location = new System.Drawing.Point(117, 208);
			this.DelimcomboBoxTab2.Name = "DelimcomboBoxTab2";
			this.DelimcomboBoxTab2.Size = new System.Drawing.Size(53, 21);
			this.DelimcomboBoxTab2.TabIndex = 16;
			this.DelimcomboBoxTab2.SelectedIndexChanged += new System.EventHandler(this.DelimcomboBox_SelectedIndexChanged);
			// 
			// SetAsValueButtonTab2
			// 
			this.SetAsValueButtonTab2.Location = new System.Drawing.Point(160, 153);
			this.SetAsValueButtonTab2.Name = "SetAsValueButtonTab2";
			this.SetAsValueButtonTab2.Size = new System.Drawing.Size(83, 23);
			this.SetAsValueButtonTab2.TabIndex = 9;
			this.SetAsValueButtonTab2.Text = "Set as value";
			this.SetAsValueButtonTab2.UseVisualStyleBackColor = true;
			this.SetAsValueButtonTab2.Click += new System.EventHandler(this.SetAsValueButton_Click);
			// 
			// remrkLblTab2
			// 
			this.remrkLblTab2.AutoSize = true;
			this.remrkLblTab2.Location = new System.Drawing.Point(47, 26);
			this.remrkLblTab2.Name = "remrkLblTab2";
			this.remrkLblTab2.Size = new System.Drawing.Size(53, 13);
			this.remrkLblTab2.TabIndex = 8;
			this.remrkLblTab2.Text = "Here I am";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(186, 90);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(55, 13);
			this.label17.TabIndex = 7;
			this.label17.Text = "End offset";
			// 
			// EndOfstTextBoxTab2
			// 
			this.EndOfstTextBoxTab2.BackColor = System.Drawing.Color.White;
			this.EndOfstTextBoxTab2.Location = new System.Drawing.Point(196, 106);
			this.EndOfstTextBoxTab2.Name = "EndOfstTextBoxTab2";
			this.EndOfstTextBoxTab2.ReadOnly = true;
			this.EndOfstTextBoxTab2.Size = new System.Drawing.Size(34, 20);
			this.EndOfstTextBoxTab2.TabIndex = 6;
			this.EndOfstTextBoxTab2.Text = "0";
			this.EndOfstTextBoxTab2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(33, 90);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(63, 13);
			this.label18.TabIndex = 5;
			this.label18.Text = "Begin offset";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(7, 45);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(37, 13);
			this.label19.TabIndex = 4;
			this.label19.Text = "Result";
			// 
			// ResTextBoxTab2
			// 
			this.ResTextBoxTab2.BackColor = System.Drawing.Color.White;
			this.ResTextBoxTab2.Location = new System.Drawing.Point(50, 42);
			this.ResTextBoxTab2.Name = "ResTextBoxTab2";
			this.ResTextBoxTab2.ReadOnly = true;
			this.ResTextBoxTab2.Size = new System.Drawing.Size(182, 20);
			this.ResTextBoxTab2.TabIndex = 2;
			// 
			// BeginOfstTextBoxTab2
			// 
			this.BeginOfstTextBoxTab2.BackColor = System.Drawing.Color.White;
			this.BeginOfstTextBoxTab2.Location = new System.Drawing.Point(48, 106);
			this.BeginOfstTextBoxTab2.Name = "BeginOfstTextBoxTab2";
			this.BeginOfstTextBoxTab2.ReadOnly = true;
			this.BeginOfstTextBoxTab2.Size = new System.Drawing.Size(34, 20);
			this.BeginOfstTextBoxTab2.TabIndex = 1;
			this.BeginOfstTextBoxTab2.Text = "0";
			this.BeginOfstTextBoxTab2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// ApplyButton
			// 
			this.ApplyButton.Enabled = false;
			this.ApplyButton.Location = new System.Drawing.Point(330, 402);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(81, 25);
			this.ApplyButton.TabIndex = 22;
			this.ApplyButton.Text = "Apply";
			this.ApplyButton.UseVisualStyleBackColor = true;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			// 
			// OutPutNamingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(753, 441);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.OKButton1);
			this.Controls.Add(this.Cancelbtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.HelpButton = true;
			this.Name = "OutPutNamingForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Output file name customize";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
