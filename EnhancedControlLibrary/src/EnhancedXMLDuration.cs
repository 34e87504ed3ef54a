/*
 * Edits a signed duration of the form P…Y…M…DT…H…M…S through a Negative checkbox, six spinners and
 * a four-digit fraction box. The private fields hold the committed value. The XMLDuration setter
 * parses text into them and pushes them to the controls, and its getter builds text from them
 * alone. Edits flow back into the fields on Leave for every box, or for one box when Enter is
 * pressed in it; Escape instead restores that box from its field. Both keys hide the control, and
 * showing it again reloads every box from the fields, which drops edits that were never committed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EnhancedControlLibrary {
  /// <summary>
  /// ParentControlDesigner lets the Windows Forms designer treat this control as a container for
  /// child controls at design time.
  /// </summary>
  [Designer(
           "System.Windows.Forms.Design.ParentControlDesigner, System.Design",
               typeof(System.ComponentModel.Design.IDesigner)
   )]
  public class EnhancedXMLDuration : System.Windows.Forms.UserControl {
    private System.ComponentModel.IContainer components;
    private CheckBox checkBox_Negative;
    private NumericUpDown numericUpDown_Years;
    private Label label_Years;
    private Label label_Months;
    private NumericUpDown numericUpDown_Months;
    private Label label_Days;
    private NumericUpDown numericUpDown_Days;
    private Label label_Hours;
    private NumericUpDown numericUpDown_Hours;
    private NumericUpDown numericUpDown_Minutes;
    private Label label_Minutes;
    private NumericUpDown numericUpDown_Seconds;
    private Label label_Seconds;
    private Label label_Decimal;
    private MaskedTextBox maskedTextBox_SecondsDecimal;

    /// <summary>
    /// Sign and whole-number parts of the duration. They can exceed the spinners' 65535 maximum
    /// when set through XMLDuration; the spinners then only show the capped value.
    /// </summary>
    private bool bNegative;
    private int iYears;
    private int iMonths;
    private int iDays;
    private int iHours;
    private int iMinutes;
    private int iSeconds;
    // The fraction's digits as written, so that leading zeros stay.
    private string sSecondsDecimal;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.checkBox_Negative = new System.Windows.Forms.CheckBox();
      this.numericUpDown_Years = new System.Windows.Forms.NumericUpDown();
      this.label_Years = new System.Windows.Forms.Label();
      this.label_Months = new System.Windows.Forms.Label();
      this.numericUpDown_Months = new System.Windows.Forms.NumericUpDown();
      this.label_Days = new System.Windows.Forms.Label();
      this.numericUpDown_Days = new System.Windows.Forms.NumericUpDown();
      this.label_Hours = new System.Windows.Forms.Label();
      this.numericUpDown_Hours = new System.Windows.Forms.NumericUpDown();
      this.numericUpDown_Minutes = new System.Windows.Forms.NumericUpDown();
      this.label_Minutes = new System.Windows.Forms.Label();
      this.numericUpDown_Seconds = new System.Windows.Forms.NumericUpDown();
      this.label_Seconds = new System.Windows.Forms.Label();
      this.label_Decimal = new System.Windows.Forms.Label();
      this.maskedTextBox_SecondsDecimal = new System.Windows.Forms.MaskedTextBox();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Years)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Months)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Days)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Hours)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Minutes)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Seconds)).BeginInit();
      this.SuspendLayout();
      // 
      // checkBox_Negative
      // 
      this.checkBox_Negative.AutoSize = true;
      this.checkBox_Negative.Location = new System.Drawing.Point(2, 2);
      this.checkBox_Negative.Name = "checkBox_Negative";
      this.checkBox_Negative.Size = new System.Drawing.Size(69, 17);
      this.checkBox_Negative.TabIndex = 0;
      this.checkBox_Negative.Text = "&Negative";
      this.checkBox_Negative.UseVisualStyleBackColor = true;
      // 
      // numericUpDown_Years
      // 
      this.numericUpDown_Years.Location = new System.Drawing.Point(52, 24);
      this.numericUpDown_Years.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown_Years.Name = "numericUpDown_Years";
      this.numericUpDown_Years.Size = new System.Drawing.Size(75, 20);
      this.numericUpDown_Years.TabIndex = 1;
      this.numericUpDown_Years.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_Years_KeyPress);
      // 
      // label_Years
      // 
      this.label_Years.AutoSize = true;
      this.label_Years.Location = new System.Drawing.Point(3, 26);
      this.label_Years.Name = "label_Years";
      this.label_Years.Size = new System.Drawing.Size(34, 13);
      this.label_Years.TabIndex = 2;
      this.label_Years.Text = "Years";
      // 
      // label_Months
      // 
      this.label_Months.AutoSize = true;
      this.label_Months.Location = new System.Drawing.Point(3, 52);
      this.label_Months.Name = "label_Months";
      this.label_Months.Size = new System.Drawing.Size(42, 13);
      this.label_Months.TabIndex = 3;
      this.label_Months.Text = "Months";
      // 
      // numericUpDown_Months
      // 
      this.numericUpDown_Months.Location = new System.Drawing.Point(52, 50);
      this.numericUpDown_Months.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown_Months.Name = "numericUpDown_Months";
      this.numericUpDown_Months.Size = new System.Drawing.Size(75, 20);
      this.numericUpDown_Months.TabIndex = 4;
      this.numericUpDown_Months.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_Months_KeyPress);
      // 
      // label_Days
      // 
      this.label_Days.AutoSize = true;
      this.label_Days.Location = new System.Drawing.Point(3, 79);
      this.label_Days.Name = "label_Days";
      this.label_Days.Size = new System.Drawing.Size(31, 13);
      this.label_Days.TabIndex = 5;
      this.label_Days.Text = "Days";
      // 
      // numericUpDown_Days
      // 
      this.numericUpDown_Days.Location = new System.Drawing.Point(52, 77);
      this.numericUpDown_Days.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown_Days.Name = "numericUpDown_Days";
      this.numericUpDown_Days.Size = new System.Drawing.Size(75, 20);
      this.numericUpDown_Days.TabIndex = 6;
      this.numericUpDown_Days.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_Days_KeyPress);
      // 
      // label_Hours
      // 
      this.label_Hours.AutoSize = true;
      this.label_Hours.Location = new System.Drawing.Point(3, 105);
      this.label_Hours.Name = "label_Hours";
      this.label_Hours.Size = new System.Drawing.Size(35, 13);
      this.label_Hours.TabIndex = 7;
      this.label_Hours.Text = "Hours";
      // 
      // numericUpDown_Hours
      // 
      this.numericUpDown_Hours.Location = new System.Drawing.Point(52, 103);
      this.numericUpDown_Hours.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown_Hours.Name = "numericUpDown_Hours";
      this.numericUpDown_Hours.Size = new System.Drawing.Size(75, 20);
      this.numericUpDown_Hours.TabIndex = 8;
      this.numericUpDown_Hours.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_Hours_KeyPress);
      // 
      // numericUpDown_Minutes
      // 
      this.numericUpDown_Minutes.Location = new System.Drawing.Point(52, 129);
      this.numericUpDown_Minutes.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown_Minutes.Name = "numericUpDown_Minutes";
      this.numericUpDown_Minutes.Size = new System.Drawing.Size(75, 20);
      this.numericUpDown_Minutes.TabIndex = 9;
      this.numericUpDown_Minutes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_Minutes_KeyPress);
      // 
      // label_Minutes
      // 
      this.label_Minutes.AutoSize = true;
      this.label_Minutes.Location = new System.Drawing.Point(3, 131);
      this.label_Minutes.Name = "label_Minutes";
      this.label_Minutes.Size = new System.Drawing.Size(44, 13);
      this.label_Minutes.TabIndex = 10;
      this.label_Minutes.Text = "Minutes";
      // 
      // numericUpDown_Seconds
      // 
      this.numericUpDown_Seconds.Location = new System.Drawing.Point(52, 155);
      this.numericUpDown_Seconds.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.numericUpDown_Seconds.Name = "numericUpDown_Seconds";
      this.numericUpDown_Seconds.Size = new System.Drawing.Size(33, 20);
      this.numericUpDown_Seconds.TabIndex = 11;
      this.numericUpDown_Seconds.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_Seconds_KeyPress);
      // 
      // label_Seconds
      // 
      this.label_Seconds.AutoSize = true;
      this.label_Seconds.Location = new System.Drawing.Point(3, 157);
      this.label_Seconds.Name = "label_Seconds";
      this.label_Seconds.Size = new System.Drawing.Size(49, 13);
      this.label_Seconds.TabIndex = 12;
      this.label_Seconds.Text = "Seconds";
      // 
      // label_Decimal
      // 
      this.label_Decimal.AutoSize = true;
      this.label_Decimal.Location = new System.Drawing.Point(85, 157);
      this.label_Decimal.Name = "label_Decimal";
      this.label_Decimal.Size = new System.Drawing.Size(10, 13);
      this.label_Decimal.TabIndex = 13;
      this.label_Decimal.Text = ".";
      // 
      // maskedTextBox_SecondsDecimal
      // 
      this.maskedTextBox_SecondsDecimal.Location = new System.Drawing.Point(92, 155);
      this.maskedTextBox_SecondsDecimal.Mask = "9999";
      this.maskedTextBox_SecondsDecimal.Name = "maskedTextBox_SecondsDecimal";
      this.maskedTextBox_SecondsDecimal.Size = new System.Drawing.Size(35, 20);
      this.maskedTextBox_SecondsDecimal.TabIndex = 14;
      this.maskedTextBox_SecondsDecimal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBox_SecondsDecimal_KeyPress);
      // 
      // EnhancedXMLDuration
      // 
      this.Controls.Add(this.maskedTextBox_SecondsDecimal);
      this.Controls.Add(this.label_Decimal);
      this.Controls.Add(this.label_Seconds);
      this.Controls.Add(this.numericUpDown_Seconds);
      this.Controls.Add(this.label_Minutes);
      this.Controls.Add(this.numericUpDown_Minutes);
      this.Controls.Add(this.numericUpDown_Hours);
      this.Controls.Add(this.label_Hours);
      this.Controls.Add(this.numericUpDown_Days);
      this.Controls.Add(this.label_Days);
      this.Controls.Add(this.numericUpDown_Months);
      this.Controls.Add(this.label_Months);
      this.Controls.Add(this.label_Years);
      this.Controls.Add(this.numericUpDown_Years);
      this.Controls.Add(this.checkBox_Negative);
      this.Name = "EnhancedXMLDuration";
      this.Size = new System.Drawing.Size(133, 180);
      this.Load += new System.EventHandler(this.EnhancedXMLDuration_Load);
      this.VisibleChanged += new System.EventHandler(this.EnhancedXMLDuration_VisibleChanged);
      this.Leave += new System.EventHandler(this.EnhancedXMLDuration_Leave);
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Years)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Months)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Days)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Hours)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Minutes)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Seconds)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// The fields are zeroed before the child controls exist. The controls receive these values
    /// through the Load and VisibleChanged handlers, and again whenever Clear or XMLDuration sets
    /// them.
    /// </summary>
    public EnhancedXMLDuration() {
      initVariables();
      InitializeComponent();
 
    } // end of constructor

    // properties
    public string XMLDuration {
      // The parse result is not checked, so after a malformed string the controls show the fields
      // read before the failure, with the rest zeroed.
      set { parseXmlDuration(value); EnhancedXMLDuration_Load(this, EventArgs.Empty); }
      // Reads the stored fields, not the controls, so edits not yet committed by Leave or Enter
      // are not in the result.
      get { return buildXmlDuration(); }
    } // end of property XMLDuration

    // public methods
    public void Clear() {
      // Zeroes the fields and pushes them to the controls right away, so a visible control shows
      // the cleared value at once.
      initVariables();
      EnhancedXMLDuration_Load(this, EventArgs.Empty);
    } // end of method Clear

    // private methods

    private void initVariables() {
      bNegative = false;
      iYears = 0;
      iMonths = 0;
      iDays = 0;
      iHours = 0;
      iMinutes = 0;
      iSeconds = 0;
      sSecondsDecimal = "";
    } //end of method initVariables

    /// <summary>
    /// Worked example: negative, 1 year, 2 hours, 0 seconds and fraction "05" give "-P" + "1Y" +
    /// "T" + "2H" + "0.05S" = "-P1YT2H0.05S". Zero parts are left out.
    /// </summary>
    private String buildXmlDuration() {
      string tmpXmlDuration = bNegative ? "-P" : "P";
      tmpXmlDuration += iYears == 0 ? "" : iYears.ToString() + "Y";
      tmpXmlDuration += iMonths == 0 ? "" : iMonths.ToString() + "M";
      tmpXmlDuration += iDays == 0 ? "" : iDays.ToString() + "D";
      // T is written only when at least one time part follows. A month M before T and a minute M
      // after it can then be told apart when the text is parsed again.
      tmpXmlDuration += iHours != 0 || iMinutes != 0 || iSeconds != 0 || "" != sSecondsDecimal ? "T" : "";
      tmpXmlDuration += iHours == 0 ? "" : iHours.ToString() + "H";
      tmpXmlDuration += iMinutes == 0 ? "" : iMinutes.ToString() + "M";
      tmpXmlDuration += iSeconds == 0 && "" == sSecondsDecimal ? "" :
                          iSeconds.ToString() + ("" == sSecondsDecimal ? "" : "." + sSecondsDecimal) + "S";

      // An all-zero value yields "P" or "-P" here. Both become "P0Y", so the sign of a zero
      // duration is dropped.
      if (tmpXmlDuration.Length < 3) tmpXmlDuration = "P0Y"; // set to 0 time not an empty string

      return tmpXmlDuration;
    } //end of method buildXmlDuration

    /// <summary>
    /// Returns false when the text does not start with an optional "-" followed by "P", or when any
    /// conversion throws. The throwing cases include a null input, non-numeric digits, or a value
    /// above Int32's maximum. Fields parsed before the failure keep their values.
    /// </summary>
    private bool parseXmlDuration(string sInXmlDuration) {
      bool bError = false;

      try {
        // Spaces are removed anywhere in the text, so "P 1Y 2D" parses like "P1Y2D". A null input
        // throws here and is caught below.
        string tmpInXmlDuration = sInXmlDuration.Replace(" ", "");

        // Reset first so that parts absent from the input read as zero rather than keeping earlier
        // values.
        initVariables();

        // Text of two characters or fewer, such as "", "P" or "-P", skips parsing and counts as
        // success with every part zero.
        if (tmpInXmlDuration.Length > 2) {

          bNegative = '-' == tmpInXmlDuration[0];
          int iPos = bNegative ? 1 : 0;

          // A missing P only flags the error. The character in its place is still skipped and the
          // rest is parsed, so "X1Y" returns false yet sets one year.
          if ('P' != tmpInXmlDuration[iPos]) bError = true;

          iPos++;
          string sBuffer = "";
          bool bTimeFlag = false;
          // Digits gather in sBuffer until a designator letter converts them. Example: "P1Y2MT3M"
          // gives years 1, months 2 and minutes 3. Digits after the last letter are dropped
          // without error.
          for (; iPos < tmpInXmlDuration.Length; iPos++) {
            // From T onward M means minutes; before it, months.
            if ('T' == tmpInXmlDuration[iPos]) {
              bTimeFlag = true;
            } else if ('Y' == tmpInXmlDuration[iPos]) {
              iYears = Convert.ToInt32(sBuffer);
              sBuffer = "";
            } else if ('M' == tmpInXmlDuration[iPos]) {
              if (bTimeFlag) iMinutes = Convert.ToInt32(sBuffer);
              else iMonths = Convert.ToInt32(sBuffer);
              sBuffer = "";
            } else if ('D' == tmpInXmlDuration[iPos]) {
              iDays = Convert.ToInt32(sBuffer);
              sBuffer = "";
            } else if ('H' == tmpInXmlDuration[iPos]) {
              iHours = Convert.ToInt32(sBuffer);
              sBuffer = "";
            } else if ('S' == tmpInXmlDuration[iPos]) {
              // The seconds text is split at the first dot. The whole part is stored as an integer
              // and the fractional digits as written, once checked as a number; an empty or zero
              // part leaves the field empty.
              string[] aTmp = sBuffer.Split(new char[] { '.' }, 2);
              // Example: "12.050" gives seconds 12 and fraction "050". "3.000" gives seconds 3 and
              // an empty fraction, because its digits convert to 0.
              if ("" != aTmp[0]) iSeconds = Convert.ToInt32(aTmp[0]);
              if (2 ==  aTmp.Length && "" != aTmp[1] && 0 != Convert.ToInt32(aTmp[1])) sSecondsDecimal = aTmp[1];
              sBuffer = "";
            } else {
              // Any other character, including a stray '.' or '-', joins the buffer.
              // Convert.ToInt32 then throws on a non-numeric buffer, and also on an empty one as
              // in "PY".
              sBuffer = sBuffer + tmpInXmlDuration[iPos];
            }
          }
        }
      } catch {
        bError = true;
      }
      return !bError;
    } //end of method parseXmlDuration

    /// <summary>
    /// Each value is capped at the spinner's Maximum because NumericUpDown.Value throws when set
    /// above it. Example: 70000 days shows 65535, and Leave later stores 65535 back into the field.
    /// </summary>
    private void EnhancedXMLDuration_Load(object sender, EventArgs e) {
      checkBox_Negative.Checked = bNegative;
      numericUpDown_Years.Value = numericUpDown_Years.Maximum < iYears ? numericUpDown_Years.Maximum : iYears;
      numericUpDown_Months.Value = numericUpDown_Months.Maximum < iMonths ? numericUpDown_Months.Maximum : iMonths;
      numericUpDown_Days.Value = numericUpDown_Days.Maximum < iDays ? numericUpDown_Days.Maximum : iDays;
      numericUpDown_Hours.Value = numericUpDown_Hours.Maximum < iHours ? numericUpDown_Hours.Maximum : iHours;
      numericUpDown_Minutes.Value = numericUpDown_Minutes.Maximum < iMinutes ? numericUpDown_Minutes.Maximum : iMinutes;
      numericUpDown_Seconds.Value = numericUpDown_Seconds.Maximum < iSeconds ? numericUpDown_Seconds.Maximum : iSeconds;
      maskedTextBox_SecondsDecimal.Text = sSecondsDecimal;
    } //end of method EnhancedXMLDuration_Load

    /// <summary>
    /// A spinner whose text was cleared by the user counts as 0. Its Value may still hold the
    /// earlier number, so Text is checked first.
    /// </summary>
    private void EnhancedXMLDuration_Leave(object sender, EventArgs e) {
      bNegative = checkBox_Negative.Checked;
      iYears = "" == numericUpDown_Years.Text ? 0 : (int)numericUpDown_Years.Value;
      iMonths = "" == numericUpDown_Months.Text ? 0 : (int)numericUpDown_Months.Value;
      iDays = "" == numericUpDown_Days.Text ? 0 : (int)numericUpDown_Days.Value;
      iHours = "" == numericUpDown_Hours.Text ? 0 : (int)numericUpDown_Hours.Value;
      iMinutes = "" == numericUpDown_Minutes.Text ? 0 : (int)numericUpDown_Minutes.Value;
      iSeconds = "" == numericUpDown_Seconds.Text ? 0 : (int)numericUpDown_Seconds.Value;
      // The mask "9999" allows up to four digits or spaces; the digits are kept as typed, and an
      // empty box means no fraction.
      sSecondsDecimal = maskedTextBox_SecondsDecimal.Text.Replace(" ", "");
    } //end of method EnhancedXMLDuration_Leave

    /// <summary>
    /// Escape puts this box back to its stored field and Enter commits only this box; either key
    /// hides the whole control. Edits in other boxes are then dropped when VisibleChanged reloads
    /// them. The Months, Days, Hours, Minutes and Seconds handlers below repeat this for their own
    /// field.
    /// </summary>
    private void numericUpDown_Years_KeyPress(object sender, KeyPressEventArgs e) {
      switch (e.KeyChar) {
        case (char)Keys.Escape:
          numericUpDown_Years.Value = numericUpDown_Years.Maximum < iYears ? numericUpDown_Years.Maximum : iYears;
          this.Visible = false;
          break;
        case (char)Keys.Enter:
          iYears = "" == numericUpDown_Years.Text ? 0 : (int)numericUpDown_Years.Value;
          this.Visible = false;
          break;
      }
    } //end of method numericUpDown_Years_KeyPress

    private void numericUpDown_Months_KeyPress(object sender, KeyPressEventArgs e) {
      switch (e.KeyChar) {
        case (char)Keys.Escape:
          numericUpDown_Months.Value = numericUpDown_Months.Maximum < iMonths ? numericUpDown_Months.Maximum : iMonths;
          this.Visible = false;
          break;
        case (char)Keys.Enter:
          iMonths = "" == numericUpDown_Months.Text ? 0 : (int)numericUpDown_Months.Value;
          this.Visible = false;
          break;
      }
    } //end of method numericUpDown_Months_KeyPress

    private void numericUpDown_Days_KeyPress(object sender, KeyPressEventArgs e) {
      switch (e.KeyChar) {
        case (char)Keys.Escape:
          numericUpDown_Days.Value = numericUpDown_Days.Maximum < iDays ? numericUpDown_Days.Maximum : iDays;
          this.Visible = false;
          break;
        case (char)Keys.Enter:
          iDays = "" == numericUpDown_Days.Text ? 0 : (int)numericUpDown_Days.Value;
          this.Visible = false;
          break;
      }
    } //end of method numericUpDown_Days_KeyPress

    private void numericUpDown_Hours_KeyPress(object sender, KeyPressEventArgs e) {
      switch (e.KeyChar) {
        case (char)Keys.Escape:
          numericUpDown_Hours.Value = numericUpDown_Hours.Maximum < iHours ? numericUpDown_Hours.Maximum : iHours;
          this.Visible = false;
          break;
        case (char)Keys.Enter:
          iHours = "" == numericUpDown_Hours.Text ? 0 : (int)numericUpDown_Hours.Value;
          this.Visible = false;
          break;
      }
    } //end of method numericUpDown_Hours_KeyPress

    private void numericUpDown_Minutes_KeyPress(object sender, KeyPressEventArgs e) {
      switch (e.KeyChar) {
        case (char)Keys.Escape:
          numericUpDown_Minutes.Value = numericUpDown_Minutes.Maximum < iMinutes ? numericUpDown_Minutes.Maximum : iMinutes;
          this.Visible = false;
          break;
        case (char)Keys.Enter:
          iMinutes = "" == numericUpDown_Minutes.Text ? 0 : (int)numericUpDown_Minutes.Value;
          this.Visible = false;
          break;
      }
    } //end of method numericUpDown_Minutes_KeyPress

    private void numericUpDown_Seconds_KeyPress(object sender, KeyPressEventArgs e) {
      switch (e.KeyChar) {
        case (char)Keys.Escape:
          numericUpDown_Seconds.Value = numericUpDown_Seconds.Maximum < iSeconds ? numericUpDown_Seconds.Maximum : iSeconds;
          this.Visible = false;
          break;
        case (char)Keys.Enter:
          iSeconds = "" == numericUpDown_Seconds.Text ? 0 : (int)numericUpDown_Seconds.Value;
          this.Visible = false;
          break;
      }
    } //end of method numericUpDown_Seconds_KeyPress

    /// <summary>
    /// Same pattern for the fraction box. Escape restores the stored digits, and Enter keeps the
    /// typed digits without the mask's space placeholders.
    /// </summary>
    private void maskedTextBox_SecondsDecimal_KeyPress(object sender, KeyPressEventArgs e) {
      switch (e.KeyChar) {
        case (char)Keys.Escape:
          maskedTextBox_SecondsDecimal.Text = sSecondsDecimal;
          this.Visible = false;
          break;
        case (char)Keys.Enter:
          sSecondsDecimal = maskedTextBox_SecondsDecimal.Text.Replace(" ", "");
          this.Visible = false;
          break;
      }
    } //end of method maskedTextBox_SecondsDecimal_KeyPress

    /// <summary>
    /// The fields are reloaded when the control becomes visible, so each time it is shown it
    /// reflects the stored values and not earlier uncommitted edits.
    /// </summary>
    private void EnhancedXMLDuration_VisibleChanged(object sender, EventArgs e) {
      // Runs only when the control becomes visible; hiding it leaves the boxes as they are.
      if (this.Visible) EnhancedXMLDuration_Load(sender, e);
    } //end of EnhancedXMLDuration_VisibleChanged 

  } // end of class EnhancedXMLDuration

}
