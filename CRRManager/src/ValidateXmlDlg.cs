/*
 * Dialog that validates the document passed to its constructor and shows the result text. The
 * radio buttons choose between online and offline validation. The output box is kept sized to the
 * form as it resizes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CRR_Manager {
	public class ValidateXmlDlg : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radioButton_NetEnabled;
		private System.Windows.Forms.RadioButton radioButton_Offline;
		private System.Windows.Forms.Button button_Validate;
		private System.Windows.Forms.RichTextBox richTextBox_Errors;
		private CRRDocument Document;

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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidateXmlDlg));
			this.radioButton_NetEnabled = new System.Windows.Forms.RadioButton();
			this.radioButton_Offline = new System.Windows.Forms.RadioButton();
			this.button_Validate = new System.Windows.Forms.Button();
			this.richTextBox_Errors = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();

			this.radioButton_NetEnabled.AutoSize = true;
			this.radioButton_NetEnabled.Checked = true;
			this.radioButton_NetEnabled.Location = new System.Drawing.Point(28, 21);
			this.radioButton_NetEnabled.Name = "radioButton_NetEnabled";
			this.radioButton_NetEnabled.Size = new System.Drawing.Size(131, 17);
			this.radioButton_NetEnabled.TabIndex = 0;
			this.radioButton_NetEnabled.TabStop = true;
			this.radioButton_NetEnabled.Text = "&Net-enabled validation";
			this.radioButton_NetEnabled.UseVisualStyleBackColor = true;

			this.radioButton_Offline.AutoSize = true;
			this.radioButton_Offline.Location = new System.Drawing.Point(28, 48);
			this.radioButton_Offline.Name = "radioButton_Offline";
			this.radioButton_Offline.Size = new System.Drawing.Size(216, 17);
			this.radioButton_Offline.TabIndex = 1;
			this.radioButton_Offline.Text = "&Offline validation (correct as of 30.06.08)";
			this.radioButton_Offline.UseVisualStyleBackColor = true;

			this.button_Validate.Location = new System.Drawing.Point(305, 26);
			this.button_Validate.Name = "button_Validate";
			this.button_Validate.Size = new System.Drawing.Size(90, 39);
			this.button_Validate.TabIndex = 2;
			this.button_Validate.Text = "&Validate";
			this.button_Validate.UseVisualStyleBackColor = true;
			this.button_Validate.Click += new System.EventHandler(this.button_Validate_Click);

			this.richTextBox_Errors.DetectUrls = false;
			this.richTextBox_Errors.Location = new System.Drawing.Point(-1, 87);
			this.richTextBox_Errors.Name = "richTextBox_Errors";
			this.richTextBox_Errors.Size = new System.Drawing.Size(425, 110);
			this.richTextBox_Errors.TabIndex = 3;
			this.richTextBox_Errors.Text = "";

			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(420, 214);
			this.Controls.Add(this.richTextBox_Errors);
			this.Controls.Add(this.button_Validate);
			this.Controls.Add(this.radioButton_Offline);
			this.Controls.Add(this.radioButton_NetEnabled);
			this.Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
			this.Name = "ValidateXmlDlg";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Validate Xml";
			this.Load += new System.EventHandler(this.ValidateXmlDlg_Load);
			this.Resize += new System.EventHandler(this.ValidateXmlDlg_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}


		public ValidateXmlDlg(ref CRRDocument inDocument)
		{
			Document = inDocument;
			InitializeComponent();
		}

		private void button_Validate_Click(object sender, System.EventArgs e)
		{
			this.richTextBox_Errors.Text = "Validating...";
			// Forces an immediate repaint, because Validate runs synchronously on the UI thread
			// and would otherwise keep this message from showing.
			this.richTextBox_Errors.Update();

			this.button_Validate.Focus(); //hack to hide cursor otherwise tehre's a bad background draw artifact left behind

			this.button_Validate.Enabled = false;
			string returnMessage = Document.Validate(radioButton_NetEnabled.Checked);
			// An empty string from Validate means no problems were found.
			if( returnMessage.Length > 0)
				this.richTextBox_Errors.Text = returnMessage;
			else
				this.richTextBox_Errors.Text = "The document has validated correctly.";

			this.button_Validate.Enabled = true;
		}

		private void ValidateXmlDlg_Resize(object sender, System.EventArgs e)
		{
			// With a 436 by 253 form, the box becomes 436 wide and 253 - 87 - 50 = 116 high.
			this.richTextBox_Errors.Size = new Size(this.Size.Width, this.Size.Height - this.richTextBox_Errors.Location.Y - 50);
		}

		private void ValidateXmlDlg_Load(object sender, System.EventArgs e)
		{
			// With the designer values, the minimum is 305 + 90 + 40 = 435 wide and 87 + 110 = 197
			// high.
			this.MinimumSize = new Size(this.button_Validate.Location.X + this.button_Validate.Size.Width + 40, this.richTextBox_Errors.Location.Y + this.richTextBox_Errors.Size.Height);
		}
	}
}
