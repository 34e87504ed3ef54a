namespace EnhancedControlLibrary
{
    partial class EnhancedListView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbEmbedDropDownList = new System.Windows.Forms.ComboBox();
            this.cbEmbedDropDown = new System.Windows.Forms.ComboBox();
            this.tbEmbedTextBox = new System.Windows.Forms.TextBox();
            this.spEmbedUpDown = new System.Windows.Forms.NumericUpDown();
            this.mtEmbedMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.xdEnhancedXMLDuration = new EnhancedControlLibrary.EnhancedXMLDuration();
            this.xdEnhancedXMLDateTime = new EnhancedControlLibrary.EnhancedXMLDateTime();
            ((System.ComponentModel.ISupportInitialize)(this.spEmbedUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // cbEmbedDropDownList
            // 
            this.cbEmbedDropDownList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEmbedDropDownList.FormattingEnabled = true;
            this.cbEmbedDropDownList.Location = new System.Drawing.Point(0, 0);
            this.cbEmbedDropDownList.Name = "cbEmbedDropDownList";
            this.cbEmbedDropDownList.Size = new System.Drawing.Size(121, 21);
            this.cbEmbedDropDownList.TabIndex = 0;
            this.cbEmbedDropDownList.Visible = false;
            this.cbEmbedDropDownList.Leave += new System.EventHandler(this.cbEmbedDropDownList_Leave);
            this.cbEmbedDropDownList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbEmbedDropDownList_KeyPress);
            // 
            // cbEmbedDropDown
            // 
            this.cbEmbedDropDown.FormattingEnabled = true;
            this.cbEmbedDropDown.Location = new System.Drawing.Point(0, 0);
            this.cbEmbedDropDown.Name = "cbEmbedDropDown";
            this.cbEmbedDropDown.Size = new System.Drawing.Size(121, 21);
            this.cbEmbedDropDown.TabIndex = 0;
            this.cbEmbedDropDown.Visible = false;
            this.cbEmbedDropDown.Leave += new System.EventHandler(this.cbEmbedDropDown_Leave);
            this.cbEmbedDropDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbEmbedDropDown_KeyPress);
            // 
            // tbEmbedTextBox
            // 
            this.tbEmbedTextBox.Location = new System.Drawing.Point(0, 0);
            this.tbEmbedTextBox.Name = "tbEmbedTextBox";
            this.tbEmbedTextBox.Size = new System.Drawing.Size(100, 20);
            this.tbEmbedTextBox.TabIndex = 0;
            this.tbEmbedTextBox.Visible = false;
            this.tbEmbedTextBox.WordWrap = false;
            this.tbEmbedTextBox.Leave += new System.EventHandler(this.tbEmbedTextBox_Leave);
            this.tbEmbedTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbEmbedTextBox_KeyPress);
            // 
            // spEmbedUpDown
            // 
            this.spEmbedUpDown.Location = new System.Drawing.Point(0, 0);
            this.spEmbedUpDown.Name = "spEmbedUpDown";
            this.spEmbedUpDown.Size = new System.Drawing.Size(120, 20);
            this.spEmbedUpDown.TabIndex = 0;
            this.spEmbedUpDown.Visible = false;
            this.spEmbedUpDown.Leave += new System.EventHandler(this.spEmbedUpDown_Leave);
            this.spEmbedUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spEmbedUpDown_KeyPress);
            // 
            // mtEmbedMaskedTextBox
            // 
            this.mtEmbedMaskedTextBox.Location = new System.Drawing.Point(0, 0);
            this.mtEmbedMaskedTextBox.Name = "mtEmbedMaskedTextBox";
            this.mtEmbedMaskedTextBox.Size = new System.Drawing.Size(100, 20);
            this.mtEmbedMaskedTextBox.TabIndex = 0;
            this.mtEmbedMaskedTextBox.Visible = false;
            this.mtEmbedMaskedTextBox.Leave += new System.EventHandler(this.mtEmbedMaskedTextBox_Leave);
            this.mtEmbedMaskedTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mtEmbedMaskedTextBox_KeyPress);
            // 
            // xdEnhancedXMLDuration
            // 
            this.xdEnhancedXMLDuration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.xdEnhancedXMLDuration.Location = new System.Drawing.Point(0, 0);
            this.xdEnhancedXMLDuration.Name = "xdEnhancedXMLDuration";
            this.xdEnhancedXMLDuration.Size = new System.Drawing.Size(133, 180);
            this.xdEnhancedXMLDuration.TabIndex = 0;
            this.xdEnhancedXMLDuration.Visible = false;
            this.xdEnhancedXMLDuration.XMLDuration = "P0Y";
            this.xdEnhancedXMLDuration.Leave += new System.EventHandler(this.xdEnhancedXMLDuration_Leave);
            // 
            // xdEnhancedXMLDateTime
            // 
            this.xdEnhancedXMLDateTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.xdEnhancedXMLDateTime.Location = new System.Drawing.Point(0, 0);
            this.xdEnhancedXMLDateTime.Name = "xdEnhancedXMLDateTime";
            this.xdEnhancedXMLDateTime.Size = new System.Drawing.Size(186, 260);
            this.xdEnhancedXMLDateTime.TabIndex = 0;
            this.xdEnhancedXMLDateTime.Visible = false;
            this.xdEnhancedXMLDateTime.XMLDateTime = "2008-1-1T12:0:0";
            this.xdEnhancedXMLDateTime.Leave += new System.EventHandler(this.xdEnhancedXMLDateTime_Leave);
            // 
            // EnhancedListView
            // 
            this.Controls.Add(this.tbEmbedTextBox);
            this.Controls.Add(this.cbEmbedDropDown);
            this.Controls.Add(this.cbEmbedDropDownList);
            this.Controls.Add(this.spEmbedUpDown);
            this.Controls.Add(this.mtEmbedMaskedTextBox);
            this.Controls.Add(this.xdEnhancedXMLDuration);
            this.Controls.Add(this.xdEnhancedXMLDateTime);
            this.View = System.Windows.Forms.View.Details;
            this.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.EnhancedListView_ItemChecked);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EnhancedListView_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.spEmbedUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox cbEmbedDropDownList;
        private System.Windows.Forms.ComboBox cbEmbedDropDown;
        private System.Windows.Forms.TextBox tbEmbedTextBox;
        private System.Windows.Forms.NumericUpDown spEmbedUpDown;
        private System.Windows.Forms.MaskedTextBox mtEmbedMaskedTextBox;
        private EnhancedXMLDuration xdEnhancedXMLDuration;
        private EnhancedXMLDateTime xdEnhancedXMLDateTime;
    }
}
