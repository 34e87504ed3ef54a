/*
 * Works as a modal import dialog for a delimited text file. The caller sets Filename before
 * showing it, and on load the first three lines appear in the preview box. OK first checks that
 * each enabled column box holds an integer. It then turns the chosen separator item into a single
 * character, reads the whole file again from the start, and builds one Asset per line from the
 * 1-based column numbers. Only after all of this does it publish the list through Assets and set
 * DialogResult to OK. Separator and Assets are meant to be read after the dialog returns.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace CRR_Manager
{
    /// <summary>
    /// Dialog that previews a delimited file and turns each of its lines into an Asset from the
    /// chosen column numbers. Filename must be set before the form loads.
    /// </summary>
    public class CSVOptions : Form
    {
        // string for member variables
        string sFilename;
        /// <summary>
        /// Always holds a one-character string, because every path that sets it assigns one
        /// character. Only OKButton_Click changes it after construction.
        /// </summary>
        string sSeparator;
        /// <summary>
        /// Stays null until OKButton_Click finishes reading the whole file.
        /// </summary>
        ArrayList aAssets;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox richCSVTextBox;
        private System.Windows.Forms.ComboBox comboSeparator;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox assetIDTextBox;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.TextBox customSeparatorTextBox;
        private System.Windows.Forms.CheckBox originalAssetNameCheckbox;
        private System.Windows.Forms.CheckBox alternateURLCheckBox;
        private System.Windows.Forms.TextBox originalAssetNameTextBox;
        private System.Windows.Forms.TextBox alternateURLTextBox;
        private System.Windows.Forms.CheckBox alternateInfoCheckBox;
        private System.Windows.Forms.TextBox alternateInfoTextBox;
        private System.Windows.Forms.ComboBox assetIDTypeComboBox;
        private System.Windows.Forms.Label label5;

        // constructor
        public CSVOptions()
        {
            // This must come first, because comboSeparator and the other controls are created
            // inside it.
            InitializeComponent();
            sFilename = "";
            // This value is kept when Custom is chosen with an empty box, so the previous
            // separator stays in use.
            sSeparator = ",";
            
			// fill add separator items to combo box
            comboSeparator.Items.AddRange(new object[]
                {
                    "Comma", "Period", "Tab", "Space", "Custom"
                });

            // allow "Cancel" button to close form with Esc key
            this.CancelButton = this.cancelButton;
        }

        // get or set properties
        public string Filename
        {
            // This is write-only. The value is read once when the form loads and again on OK, so a
            // change in between would preview one file and import another.
            set { sFilename = value; }
        }

        public string Separator
        {
            get { return sSeparator; }
        }

        public ArrayList Assets
        {
            get { return aAssets; }
        }

        // create delegate to enable customSeparatorTextBox when "Custom" field index is selected
        private void comboSeparator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matching is done on display text, so renaming the Custom item in the constructor
            // also needs this literal changed. Setting SelectedIndex to 0 in Load raises this
            // handler, which leaves the custom box disabled.
            string sItem = comboSeparator.Items[comboSeparator.SelectedIndex] as string;

            if (sItem == "Custom")
            {
                customSeparatorTextBox.Enabled = true;
            }
            else
            {
                customSeparatorTextBox.Enabled = false;
            }
        }

        // create delegate to enable originalAssetNameTextBox when originalAssetNameCheckbox is checked
        private void originalAssetNameCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            originalAssetNameTextBox.Enabled = originalAssetNameCheckbox.Checked;
        }

        // create delegate to enable alternateURLTextBox when alternateURLCheckBox is checked
        private void alternateURLCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            alternateURLTextBox.Enabled = alternateURLCheckBox.Checked;
        }

        // create delegate to enable alternateInfoTextBox when alternateInfoCheckbox is checked
        private void alternateInfoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            alternateInfoTextBox.Enabled = alternateInfoCheckBox.Checked;
        }

		// load CSV file beginning into text window
        private void CSVOptions_Load(object sender, EventArgs e)
        {
			// set combo boxes to default
            comboSeparator.SelectedIndex = 0;

			// Index 0 selects the first type item. Its Text is later copied into every Asset.
			assetIDTypeComboBox.SelectedIndex = 0;

            // select first three lines
            string sLines = "";
            // The file is opened on load, so a missing or unreadable Filename throws here before
            // the preview shows.
            TextReader tr = new StreamReader( sFilename );
            // The catch swallows read errors and keeps whatever lines were gathered so far. Close
            // sits outside the try, so it runs after a read failure as well.
            try
            {
                // ReadLine returns null past the end, which appends nothing, so a one-line file
                // previews as that line plus two empty lines.
                for (int i = 0; i < 3; i++)
                {
                    sLines += tr.ReadLine();
                    sLines += "\n";
                }
            }
            catch { }
            tr.Close();

            richCSVTextBox.Text = sLines;
        }

        // collect dialog results and close
        private void OKButton_Click(object sender, EventArgs e)
        {
            // Column numbers are 1-based and 0 disables a column. Text that is not a number is
            // reported, and the dialog then stays open without a result.
            int nIDField, nOriginalAssetNameField = 0, nAlternateURLField = 0, nAlternateInfoField = 0;
            // A box whose checkbox is unchecked is not parsed, so its column stays 0 and is
            // skipped. Negative numbers parse but fail the later > 0 tests, so "-2" also disables
            // its column. If the ID box holds 0, every sAssetID stays null.
            if (!int.TryParse(this.assetIDTextBox.Text, out nIDField)
                || (this.originalAssetNameCheckbox.Checked && !int.TryParse(this.originalAssetNameTextBox.Text, out nOriginalAssetNameField))
                || (this.alternateURLCheckBox.Checked && !int.TryParse(this.alternateURLTextBox.Text, out nAlternateURLField))
                || (this.alternateInfoCheckBox.Checked && !int.TryParse(this.alternateInfoTextBox.Text, out nAlternateInfoField)))
            {
                MessageBox.Show("Each column must be given as a number.", "Import Options", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // use the separator chosen in the combo box
            switch (comboSeparator.SelectedIndex)
            {
                case 1: sSeparator = "."; break;
                case 2: sSeparator = "\t"; break;
                case 3: sSeparator = " "; break;
                // Only the first character of the custom text is used.
                case 4:
                    if (customSeparatorTextBox.Text.Length > 0)
                        sSeparator = customSeparatorTextBox.Text.Substring(0, 1);
                    break;
                default: sSeparator = ","; break;
            }

            // This local list shadows the field. The Assets property is set only after the whole
            // file is read, so it stays null on cancel or on a failure.
            ArrayList aAssets = new ArrayList();
            // The file is reopened, so every line is imported and not just the three preview
            // lines.
            TextReader tr = new StreamReader(sFilename);
            string sLine = "";

            // filter through text line-by-line
            do
            {
                sLine = tr.ReadLine();
                if (sLine != null)
                {
                    // Every separator is one character, as Convert.ToChar requires. An empty line
                    // yields a single empty field.
                    String[] vsFields = sLine.Split(Convert.ToChar(sSeparator));
                    Asset asts = new Asset();

                    // Every line gets the same ID type, taken from the combo box text.
                    asts.sAssetIDType = this.assetIDTypeComboBox.Text;

                    // A column past the end of a short line leaves that member null rather than
                    // throwing.
                    if (nIDField > 0 && nIDField - 1 < vsFields.Length)
                    {
                        // For example, the line "A,B,C" split on a comma with nIDField 2 gives
                        // vsFields[1], which is "B". With nIDField 5, the test 4 < 3 fails and
                        // sAssetID stays null.
                        asts.sAssetID = vsFields[nIDField - 1];
                    }
                    if (nOriginalAssetNameField > 0 && nOriginalAssetNameField - 1 < vsFields.Length)
                    {
                        asts.sOriginalAssetName = vsFields[nOriginalAssetNameField - 1];
                    }
                    if (nAlternateURLField > 0 && nAlternateURLField - 1 < vsFields.Length)
                    {
                        asts.sAlternateURL = vsFields[nAlternateURLField - 1];
                    }
                    if (nAlternateInfoField > 0 && nAlternateInfoField - 1 < vsFields.Length)
                    {
                        asts.sAlternateInfo = vsFields[nAlternateInfoField - 1];
                    }
                    // Every line is added, including header and blank lines.
                    aAssets.Add(asts);
                }
            } while (sLine != null);

            tr.Close();

            // collect dialog data and pass back
            this.aAssets = aAssets;
            // Setting DialogResult before Close lets a ShowDialog caller see OK and then read
            // Assets and Separator.
            this.DialogResult = DialogResult.OK;

            // close dialog
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, and only when it
            // exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column boxes default to 1 through 4 and start disabled. This matches their unchecked
        /// checkboxes, and the CheckedChanged handlers keep the two in step.
        /// </summary>
        private void InitializeComponent()
        {
            this.richCSVTextBox = new System.Windows.Forms.RichTextBox();
            this.comboSeparator = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.assetIDTextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.customSeparatorTextBox = new System.Windows.Forms.TextBox();
            this.originalAssetNameCheckbox = new System.Windows.Forms.CheckBox();
            this.alternateURLCheckBox = new System.Windows.Forms.CheckBox();
            this.originalAssetNameTextBox = new System.Windows.Forms.TextBox();
            this.alternateURLTextBox = new System.Windows.Forms.TextBox();
            this.alternateInfoCheckBox = new System.Windows.Forms.CheckBox();
            this.alternateInfoTextBox = new System.Windows.Forms.TextBox();
            this.assetIDTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.richCSVTextBox.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richCSVTextBox.Location = new System.Drawing.Point(12, 56);
            this.richCSVTextBox.Name = "richCSVTextBox";
            this.richCSVTextBox.Size = new System.Drawing.Size(299, 66);
            this.richCSVTextBox.TabIndex = 0;
            this.richCSVTextBox.Text = "";
            this.richCSVTextBox.WordWrap = false;

            this.comboSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSeparator.FormattingEnabled = true;
            this.comboSeparator.Location = new System.Drawing.Point(102, 15);
            this.comboSeparator.Name = "comboSeparator";
            this.comboSeparator.Size = new System.Drawing.Size(88, 21);
            this.comboSeparator.TabIndex = 1;
            this.comboSeparator.SelectedIndexChanged += new System.EventHandler(this.comboSeparator_SelectedIndexChanged);

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Field separator";

            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(129, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Column number";

            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Asset ID";

            this.assetIDTextBox.Location = new System.Drawing.Point(148, 152);
            this.assetIDTextBox.Name = "assetIDTextBox";
            this.assetIDTextBox.Size = new System.Drawing.Size(42, 20);
            this.assetIDTextBox.TabIndex = 7;
            this.assetIDTextBox.Text = "1";
            this.assetIDTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.OKButton.Location = new System.Drawing.Point(236, 226);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 8;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);

            this.cancelButton.Location = new System.Drawing.Point(236, 197);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;

            this.customSeparatorTextBox.Enabled = false;
            this.customSeparatorTextBox.Location = new System.Drawing.Point(214, 16);
            this.customSeparatorTextBox.Name = "customSeparatorTextBox";
            this.customSeparatorTextBox.Size = new System.Drawing.Size(45, 20);
            this.customSeparatorTextBox.TabIndex = 10;
            this.customSeparatorTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.originalAssetNameCheckbox.AutoSize = true;
            this.originalAssetNameCheckbox.Location = new System.Drawing.Point(15, 179);
            this.originalAssetNameCheckbox.Name = "originalAssetNameCheckbox";
            this.originalAssetNameCheckbox.Size = new System.Drawing.Size(121, 17);
            this.originalAssetNameCheckbox.TabIndex = 11;
            this.originalAssetNameCheckbox.Text = "Original Asset Name";
            this.originalAssetNameCheckbox.UseVisualStyleBackColor = true;
            this.originalAssetNameCheckbox.CheckedChanged += new System.EventHandler(this.originalAssetNameCheckbox_CheckedChanged);

            this.alternateURLCheckBox.AutoSize = true;
            this.alternateURLCheckBox.Location = new System.Drawing.Point(15, 205);
            this.alternateURLCheckBox.Name = "alternateURLCheckBox";
            this.alternateURLCheckBox.Size = new System.Drawing.Size(93, 17);
            this.alternateURLCheckBox.TabIndex = 12;
            this.alternateURLCheckBox.Text = "Alternate URL";
            this.alternateURLCheckBox.UseVisualStyleBackColor = true;
            this.alternateURLCheckBox.CheckedChanged += new System.EventHandler(this.alternateURLCheckBox_CheckedChanged);

            this.originalAssetNameTextBox.Enabled = false;
            this.originalAssetNameTextBox.Location = new System.Drawing.Point(148, 177);
            this.originalAssetNameTextBox.Name = "originalAssetNameTextBox";
            this.originalAssetNameTextBox.Size = new System.Drawing.Size(42, 20);
            this.originalAssetNameTextBox.TabIndex = 13;
            this.originalAssetNameTextBox.Text = "2";
            this.originalAssetNameTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.alternateURLTextBox.Enabled = false;
            this.alternateURLTextBox.Location = new System.Drawing.Point(148, 203);
            this.alternateURLTextBox.Name = "alternateURLTextBox";
            this.alternateURLTextBox.Size = new System.Drawing.Size(42, 20);
            this.alternateURLTextBox.TabIndex = 14;
            this.alternateURLTextBox.Text = "3";
            this.alternateURLTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.alternateInfoCheckBox.AutoSize = true;
            this.alternateInfoCheckBox.Location = new System.Drawing.Point(15, 231);
            this.alternateInfoCheckBox.Name = "alternateInfoCheckBox";
            this.alternateInfoCheckBox.Size = new System.Drawing.Size(89, 17);
            this.alternateInfoCheckBox.TabIndex = 15;
            this.alternateInfoCheckBox.Text = "Alternate Info";
            this.alternateInfoCheckBox.UseVisualStyleBackColor = true;
            this.alternateInfoCheckBox.CheckedChanged += new System.EventHandler(this.alternateInfoCheckBox_CheckedChanged);

            this.alternateInfoTextBox.Enabled = false;
            this.alternateInfoTextBox.Location = new System.Drawing.Point(148, 229);
            this.alternateInfoTextBox.Name = "alternateInfoTextBox";
            this.alternateInfoTextBox.Size = new System.Drawing.Size(42, 20);
            this.alternateInfoTextBox.TabIndex = 16;
            this.alternateInfoTextBox.Text = "4";
            this.alternateInfoTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.assetIDTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.assetIDTypeComboBox.FormattingEnabled = true;
            this.assetIDTypeComboBox.Items.AddRange(new object[] {
                "ISAN",
                "UUID",
                "URI",
                "Grid",
                "ISRC",
                "Coral",
                "other"});
            this.assetIDTypeComboBox.Location = new System.Drawing.Point(233, 152);
            this.assetIDTypeComboBox.Name = "assetIDTypeComboBox";
            this.assetIDTypeComboBox.Size = new System.Drawing.Size(78, 21);
            this.assetIDTypeComboBox.TabIndex = 17;

            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(196, 155);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "Type";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 261);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.assetIDTypeComboBox);
            this.Controls.Add(this.alternateInfoTextBox);
            this.Controls.Add(this.alternateInfoCheckBox);
            this.Controls.Add(this.alternateURLTextBox);
            this.Controls.Add(this.originalAssetNameTextBox);
            this.Controls.Add(this.alternateURLCheckBox);
            this.Controls.Add(this.originalAssetNameCheckbox);
            this.Controls.Add(this.customSeparatorTextBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.assetIDTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboSeparator);
            this.Controls.Add(this.richCSVTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "CSVOptions";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Import Options";
            this.Load += new System.EventHandler(this.CSVOptions_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // store assets in array of structs
        public struct Asset
        {
            /// <summary>
            /// Unlike the other four members, this one is set for every line. Those four stay null
            /// when their column is disabled or beyond the end of the line.
            /// </summary>
            public string sAssetIDType;
            public string sAssetID;
            public string sOriginalAssetName;
            public string sAlternateURL;
            public string sAlternateInfo;
        }
    }
}
