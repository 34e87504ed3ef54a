/*
 * Builds a fixed-size About dialog that shows the program name and the running assembly's version.
 * Its OK button, which is also the Enter key's button, closes the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CRR_Manager {
	/// <summary>
	/// Modal About dialog: the program's name, its version read from the assembly, and a button
	/// that closes it.
	/// </summary>
	public class AboutDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_Name;
		private System.Windows.Forms.Label label_Version;
		private System.Windows.Forms.Button button_OK;

		private void InitializeComponent()
		{
			this.label_Name = new System.Windows.Forms.Label();
			this.label_Version = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.label_Name.AutoSize = true;
			this.label_Name.Location = new System.Drawing.Point(20, 20);
			this.label_Name.Name = "label_Name";
			this.label_Name.Text = "Content Recognition Rules Manager";

			this.label_Version.AutoSize = true;
			this.label_Version.Location = new System.Drawing.Point(20, 45);
			this.label_Version.Name = "label_Version";
			this.label_Version.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();

			this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button_OK.Location = new System.Drawing.Point(200, 80);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(75, 23);
			this.button_OK.Text = "&OK";
			this.button_OK.UseVisualStyleBackColor = true;

			this.AcceptButton = this.button_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(295, 115);
			this.Controls.Add(this.label_Name);
			this.Controls.Add(this.label_Version);
			this.Controls.Add(this.button_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public AboutDlg()
		{
			InitializeComponent();
		}
	}
}
