using System;
using System.Collections.Generic;

namespace EnhancedControlLibrary
{
    public partial class EnhancedXMLDateTime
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
            this.monthCalendar_Date = new System.Windows.Forms.MonthCalendar();
            this.dateTimePicker_Time = new System.Windows.Forms.DateTimePicker();
            this.comboBox_PlusMinus = new System.Windows.Forms.ComboBox();
            this.label_Time = new System.Windows.Forms.Label();
            this.radioButton_NoTimeZone = new System.Windows.Forms.RadioButton();
            this.radioButton_Timezone = new System.Windows.Forms.RadioButton();
            this.radioButton_TimezoneUTC = new System.Windows.Forms.RadioButton();
            this.dateTimePicker_Zone = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // monthCalendar_Date
            // 
            this.monthCalendar_Date.Location = new System.Drawing.Point(4, 4);
            this.monthCalendar_Date.MaxSelectionCount = 1;
            this.monthCalendar_Date.Name = "monthCalendar_Date";
            this.monthCalendar_Date.ShowToday = false;
            this.monthCalendar_Date.ShowTodayCircle = false;
            this.monthCalendar_Date.TabIndex = 0;
            this.monthCalendar_Date.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_Date_DateChanged);
            // 
            // dateTimePicker_Time
            // 
            this.dateTimePicker_Time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePicker_Time.Location = new System.Drawing.Point(68, 162);
            this.dateTimePicker_Time.Name = "dateTimePicker_Time";
            this.dateTimePicker_Time.ShowUpDown = true;
            this.dateTimePicker_Time.Size = new System.Drawing.Size(79, 20);
            this.dateTimePicker_Time.TabIndex = 1;
            // 
            // comboBox_PlusMinus
            // 
            this.comboBox_PlusMinus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_PlusMinus.Enabled = false;
            this.comboBox_PlusMinus.FormattingEnabled = true;
            this.comboBox_PlusMinus.Items.AddRange(new object[] {
            "-",
            "+"});
            this.comboBox_PlusMinus.Location = new System.Drawing.Point(66, 216);
            this.comboBox_PlusMinus.Name = "comboBox_PlusMinus";
            this.comboBox_PlusMinus.Size = new System.Drawing.Size(39, 21);
            this.comboBox_PlusMinus.TabIndex = 3;
            // 
            // label_Time
            // 
            this.label_Time.AutoSize = true;
            this.label_Time.Location = new System.Drawing.Point(4, 166);
            this.label_Time.Name = "label_Time";
            this.label_Time.Size = new System.Drawing.Size(30, 13);
            this.label_Time.TabIndex = 4;
            this.label_Time.Text = "Time";
            // 
            // radioButton_NoTimeZone
            // 
            this.radioButton_NoTimeZone.AutoSize = true;
            this.radioButton_NoTimeZone.Location = new System.Drawing.Point(7, 240);
            this.radioButton_NoTimeZone.Name = "radioButton_NoTimeZone";
            this.radioButton_NoTimeZone.Size = new System.Drawing.Size(88, 17);
            this.radioButton_NoTimeZone.TabIndex = 5;
            this.radioButton_NoTimeZone.Text = "No Timezone";
            this.radioButton_NoTimeZone.UseVisualStyleBackColor = true;
            // 
            // radioButton_Timezone
            // 
            this.radioButton_Timezone.AutoSize = true;
            this.radioButton_Timezone.Location = new System.Drawing.Point(7, 217);
            this.radioButton_Timezone.Name = "radioButton_Timezone";
            this.radioButton_Timezone.Size = new System.Drawing.Size(53, 17);
            this.radioButton_Timezone.TabIndex = 6;
            this.radioButton_Timezone.Text = "Zone:";
            this.radioButton_Timezone.UseVisualStyleBackColor = true;
            this.radioButton_Timezone.CheckedChanged += new System.EventHandler(this.radioButton_Timezone_CheckedChanged);
            // 
            // radioButton_TimezoneUTC
            // 
            this.radioButton_TimezoneUTC.AutoSize = true;
            this.radioButton_TimezoneUTC.Checked = true;
            this.radioButton_TimezoneUTC.Location = new System.Drawing.Point(7, 193);
            this.radioButton_TimezoneUTC.Name = "radioButton_TimezoneUTC";
            this.radioButton_TimezoneUTC.Size = new System.Drawing.Size(47, 17);
            this.radioButton_TimezoneUTC.TabIndex = 7;
            this.radioButton_TimezoneUTC.TabStop = true;
            this.radioButton_TimezoneUTC.Text = "UTC";
            this.radioButton_TimezoneUTC.UseVisualStyleBackColor = true;
            // 
            // dateTimePicker_Zone
            // 
            this.dateTimePicker_Zone.CustomFormat = "HH:mm";
            this.dateTimePicker_Zone.Enabled = false;
            this.dateTimePicker_Zone.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_Zone.Location = new System.Drawing.Point(111, 217);
            this.dateTimePicker_Zone.Name = "dateTimePicker_Zone";
            this.dateTimePicker_Zone.ShowUpDown = true;
            this.dateTimePicker_Zone.Size = new System.Drawing.Size(59, 20);
            this.dateTimePicker_Zone.TabIndex = 8;
            // 
            // EnhancedXMLDateTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker_Zone);
            this.Controls.Add(this.radioButton_TimezoneUTC);
            this.Controls.Add(this.radioButton_Timezone);
            this.Controls.Add(this.radioButton_NoTimeZone);
            this.Controls.Add(this.label_Time);
            this.Controls.Add(this.comboBox_PlusMinus);
            this.Controls.Add(this.dateTimePicker_Time);
            this.Controls.Add(this.monthCalendar_Date);
            this.Name = "EnhancedXMLDateTime";
            this.Size = new System.Drawing.Size(186, 260);
            this.Load += new System.EventHandler(this.EnhancedXMLDateTime_Load);
            this.VisibleChanged += new System.EventHandler(this.EnhancedXMLDateTime_VisibleChanged);
            this.Leave += new System.EventHandler(this.EnhancedXMLDateTime_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MonthCalendar monthCalendar_Date;
        private System.Windows.Forms.DateTimePicker dateTimePicker_Time;
        private System.Windows.Forms.ComboBox comboBox_PlusMinus;
        private System.Windows.Forms.Label label_Time;
        private System.Windows.Forms.RadioButton radioButton_NoTimeZone;
        private System.Windows.Forms.RadioButton radioButton_Timezone;
        private System.Windows.Forms.RadioButton radioButton_TimezoneUTC;
        private System.Windows.Forms.DateTimePicker dateTimePicker_Zone;
    }
}
