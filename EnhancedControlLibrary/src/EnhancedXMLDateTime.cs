/*
 * A WinForms user control edits one XML date-time value of the form yyyy-MM-ddTHH:mm:ss, with an
 * optional Z or signed HH:mm zone suffix. The private fields hold the value. The XMLDateTime
 * setter parses text into them and pushes them into the calendar, time picker, sign box and zone
 * picker, and the getter formats the fields back into text. User edits flow the other way: the
 * calendar writes the date on each change, but time and zone are read back only when focus leaves
 * the control. A read of XMLDateTime before Leave therefore returns the last committed time and
 * zone.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace EnhancedControlLibrary
{
    [Designer(@"System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(IDesigner))]

    public partial class EnhancedXMLDateTime : UserControl
    {
        /// <summary>
        /// Selects the suffix buildXmlDateTime writes: Z, a signed offset, or nothing.
        /// </summary>
        enum TimeZoneType
        {
            UTC,
            Specified,
            None
        }

        ///////////////
        // Fields
        ///////////////

        //datetime fields
        private int iYear;
        private int iMonth;
        private int iDay;
        private int iHour;
        private int iMinute;
        private int iSecond;
        /// <summary>
        /// tZone decides whether the zone fields matter; bMinusZone, iZoneHour and iZoneMinute are
        /// only written out when it is Specified.
        /// </summary>
        TimeZoneType tZone;
        bool bMinusZone;
        int iZoneHour;
        int iZoneMinute;

        ///////////////
        // Constructor
        ///////////////

        public EnhancedXMLDateTime()
        {
            // initVariables only sets fields and touches no child control, so it can run before
            // InitializeComponent creates them; the values reach the controls when Load runs.
            initVariables();
            InitializeComponent();
        }

        ///////////////
        // Properties
        ///////////////

        public string XMLDateTime
        {
            get { return (buildXmlDateTime()); }
            // The bool result of parseXmlDateTime is not used. On bad input the fields hold the
            // defaults plus whatever parts were read before the failure, and the controls then
            // show those.
            set { parseXmlDateTime(value); EnhancedXMLDateTime_Load(this, EventArgs.Empty); }
        }

        ///////////////
        // Methods
        ///////////////

        public void Clear()
        {
            // The fields are reset and pushed into the child controls, so a Leave that follows
            // reads the cleared values back.
            initVariables();
            EnhancedXMLDateTime_Load(this, EventArgs.Empty);
        }
        
        public void initVariables()
        {
            // These defaults make buildXmlDateTime return "2008-01-01T12:00:00Z"; with tZone set
            // to Specified the suffix would be "-08:00".
            iYear = 2008;
            iMonth = 1;
            iDay = 1;
            iHour = 12;
            iMinute = 0;
            iSecond = 0;
            tZone = TimeZoneType.UTC;
            bMinusZone = true;
            iZoneHour = 8;
            iZoneMinute = 0;
        }

        private void radioButton_Timezone_CheckedChanged(object sender, EventArgs e)
        {
            // The sign and offset inputs are editable only while the Zone option is chosen. Load
            // relies on this handler firing when it checks a radio button.
            dateTimePicker_Zone.Enabled = radioButton_Timezone.Checked;
            comboBox_PlusMinus.Enabled = radioButton_Timezone.Checked;
        }

        /// <summary>
        /// This pushes the fields into the child controls. It runs on Load, each time the control
        /// becomes visible, and whenever Clear or XMLDateTime sets the fields.
        /// </summary>
        private void EnhancedXMLDateTime_Load(object sender, EventArgs e)
        {
            dateTimePicker_Time.Format = DateTimePickerFormat.Custom;
            dateTimePicker_Time.CustomFormat = "HH:mm:ss";
            // The HH:mm:ss format shows only the hour, minute and second of this value, and Leave
            // reads them back from Text.
            dateTimePicker_Time.Value = new DateTime(2222, 1, 1, iHour, iMinute, iSecond);

            dateTimePicker_Zone.Format = DateTimePickerFormat.Custom;
            // The 24-hour format shows offsets of 0 and 13 to 14 hours as they are.
            dateTimePicker_Zone.CustomFormat = "HH:mm";
            // Set through Value, as the time above: Mono parses Text strictly by the "HH:mm"
            // format and throws on the unpadded "8:0" that the defaults give.
            dateTimePicker_Zone.Value = new DateTime(2222, 1, 1, iZoneHour, iZoneMinute, 0);

            // SetDate raises DateChanged when the date differs, and that handler writes the same
            // year, month and day back into the fields.
            monthCalendar_Date.SetDate(new DateTime(iYear, iMonth, iDay, 1, 1, 1));

            // With the DropDownList style, setting Text selects the matching "-" or "+" item.
            comboBox_PlusMinus.Text = bMinusZone ? "-" : "+";

             // Checking one radio button clears the others in the same container. Each change to
             // the Zone button raises its CheckedChanged, so the zone inputs end up enabled or
             // disabled to match tZone.
             switch (tZone)
             {
                 case TimeZoneType.None:
                    radioButton_NoTimeZone.Checked = true;
                    break;
                case TimeZoneType.Specified:
                    radioButton_Timezone.Checked = true;
                    break;
                case TimeZoneType.UTC:
                    radioButton_TimezoneUTC.Checked = true;
                    break;
            }
        }

        private void EnhancedXMLDateTime_Leave(object sender, EventArgs e)
        {
            try
            {
                // Text follows the HH:mm:ss custom format set in Load, so the split yields hour,
                // minute and second. Any parse error is swallowed by the empty catch, and fields
                // assigned before it keep their new values.
                String[] timeparts = dateTimePicker_Time.Text.Split(':');
                iHour = Convert.ToInt32(timeparts[0]);
                iMinute = Convert.ToInt32(timeparts[1]);
                iSecond = Convert.ToInt32(timeparts[2]);
                // Under UTC or no zone, the sign and offset fields keep their previous values and
                // appear in the output again if tZone later becomes Specified.
                if (radioButton_NoTimeZone.Checked)
                {
                    tZone = TimeZoneType.None;
                }
                else
                    if (radioButton_Timezone.Checked)
                    {
                        tZone = TimeZoneType.Specified;
                        // The zone picker uses the "HH:mm" format, so the text splits into hours
                        // and minutes.
                        String[] timezoneparts = dateTimePicker_Zone.Text.Split(':');
                        iZoneHour = Convert.ToInt32(timezoneparts[0]);
                        iZoneMinute = Convert.ToInt32(timezoneparts[1]);
                        bMinusZone = ("-" == comboBox_PlusMinus.Text);
                    }
                    else
                        if (radioButton_TimezoneUTC.Checked)
                        {
                            tZone = TimeZoneType.UTC;
                        }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fields are zero-padded, the year to four digits and the rest to two, then the suffix
        /// chosen by tZone is appended. For example, 2008, 5, 7, 13, 45, 30 with a minus zone of
        /// 8:00 gives "2008-05-07T13:45:30-08:00".
        /// </summary>
        private string buildXmlDateTime()
        {
            string sXmlDateTime = "";

            sXmlDateTime += string.Format("{0:0000}",iYear)+"-";
            sXmlDateTime += string.Format("{0:00}", iMonth) + "-";
            sXmlDateTime += string.Format("{0:00}", iDay) + "T";
            sXmlDateTime += string.Format("{0:00}", iHour) + ":";
            sXmlDateTime += string.Format("{0:00}", iMinute) + ":";
            sXmlDateTime += string.Format("{0:00}", iSecond);
            switch (tZone)
            {
                case TimeZoneType.UTC:
                    sXmlDateTime+="Z";
                    break;
                case TimeZoneType.Specified:
                    sXmlDateTime += bMinusZone ? "-" : "+";
                    sXmlDateTime += string.Format("{0:00}", iZoneHour) +":"+ string.Format("{0:00}", iZoneMinute);
                    break;
                case TimeZoneType.None:
                    break;
            }

            return (sXmlDateTime);
        }

        /// <summary>
        /// readstring reads each field up to its separator. Because outStopPos is the index of the
        /// last character read, the separator sits at outStopPos + 1 and the next field starts at
        /// outStopPos + 2. Tracing "2008-05-07T13:45:30+05:30": year ends at 3, month at 6, day at
        /// 9, hour at 12, minute at 15 and seconds at 18. The '+' at 19 marks a positive zone, the
        /// zone hour ends at 21, and the zone minute is Substring(23).
        /// </summary>
        private bool parseXmlDateTime(string sInXmlDateTime)
        {
            bool fail = false;

            try
            {
                string sTrimmedXmlDateTime = sInXmlDateTime.Replace(" ", "");
                // Fields are reset first, so any part missing from the input keeps its default.
                initVariables();
                // Input of 18 characters or fewer after removing spaces is not parsed and leaves
                // the defaults. The length test uses the trimmed copy, but the reads below use the
                // original string.
                if (sTrimmedXmlDateTime.Length > 18)
                {
                    string sCurrentString;
                    int iCurrentPos;

                    //get year
                    if (readstring(ref sInXmlDateTime, 0, '-', out sCurrentString, out iCurrentPos))
                    {
                        iYear = Convert.ToInt32(sCurrentString);
                    }
                    //get month
                    if (readstring(ref sInXmlDateTime, iCurrentPos + 2, '-', out sCurrentString, out iCurrentPos))
                    {
                        iMonth = Convert.ToInt32(sCurrentString);
                    }
                    //get day
                    if (readstring(ref sInXmlDateTime, iCurrentPos + 2, 'T', out sCurrentString, out iCurrentPos))
                    {
                        iDay = Convert.ToInt32(sCurrentString);
                    }
                    //get hour
                    if (readstring(ref sInXmlDateTime, iCurrentPos + 2, ':', out sCurrentString, out iCurrentPos))
                    {
                        iHour = Convert.ToInt32(sCurrentString);
                    }
                    //get minute
                    if (readstring(ref sInXmlDateTime, iCurrentPos + 2, ':', out sCurrentString, out iCurrentPos))
                    {
                        iMinute = Convert.ToInt32(sCurrentString);
                    }
                    //get second
                    char[] cTerminators = {'-','+','Z'};
                    if (readstring(ref sInXmlDateTime, iCurrentPos + 2, cTerminators, out sCurrentString, out iCurrentPos))
                    {
                        iSecond = Convert.ToInt32(sCurrentString);
                    }

                    //check timezone
                    if (sInXmlDateTime.Length == iCurrentPos + 1)
                    {
                        tZone = TimeZoneType.None;
                    }
                    else
                        if (sInXmlDateTime[iCurrentPos + 1] == 'Z')
                        {
                            tZone = TimeZoneType.UTC;
                        }
                        else
                            if (sInXmlDateTime[iCurrentPos + 1] == '+')
                            {
                                tZone = TimeZoneType.Specified;
                                bMinusZone = false;
                            }
                            else
                                if (sInXmlDateTime[iCurrentPos + 1] == '-')
                                {
                                    tZone = TimeZoneType.Specified;
                                    bMinusZone = true;
                                }

                    //get timezone data
                    if (TimeZoneType.Specified == tZone)
                    {
                        //get hour
                        if (readstring(ref sInXmlDateTime, iCurrentPos + 2, ':', out sCurrentString, out iCurrentPos))
                        {
                            iZoneHour = Convert.ToInt32(sCurrentString);
                        }
                        //get minute
                        iZoneMinute = Convert.ToInt32(sInXmlDateTime.Substring(iCurrentPos + 2));
                    }
                }
            }
            catch
            {
                // A failing Convert leaves every field assigned before it in place.
                fail = true;
            }
            return (!fail);
        }

        private bool readstring(ref string inString, int inStartPos, char inStopChar, out string outString, out int outStopPos)
        {
            char[] cTerminators = { inStopChar };
            return (readstring(ref inString, inStartPos, cTerminators, out outString, out outStopPos));
        }

        /// <summary>
        /// Collects characters from inStartPos until one of inStopChars or the end of the string.
        /// If the start is at or past the end, nothing is read and outStopPos stays 0.
        /// </summary>
        private bool readstring(ref string inString, int inStartPos, char [] inStopChars, out string outString, out int outStopPos)
        {
            bool fail = false;
            outString = "";
            outStopPos = 0;

            try
            {
                for (int i = inStartPos; (i < inString.Length) && (!charMatch(inStopChars, inString[i])); i++)
                {
                    outString += inString[i];
                    outStopPos = i;
                }
            }
            catch
            {
                fail = true;
            }

            return (!fail);
        }

        private bool charMatch(char[] inChars, char inChar)
        {
            // Linear scan; an empty terminator array matches nothing, so readstring then reads to
            // the end of the string.
            foreach (char cTerminator in inChars)
            {
                if (inChar == cTerminator)
                {
                    return (true);
                }
            }
            return (false);
        }

        private void monthCalendar_Date_DateChanged(object sender, DateRangeEventArgs e)
        {
            // Only the start of the range is used; MaxSelectionCount is 1, so start and end are
            // the same day.
            iYear = e.Start.Year;
            iMonth = e.Start.Month;
            iDay = e.Start.Day;
        }

        /// <summary>
        /// Values set through XMLDateTime or Clear reach the child controls at once and again when
        /// this refresh runs.
        /// </summary>
        private void EnhancedXMLDateTime_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the control does not read values back; only Leave does that.
            if (Visible)
            {
                this.EnhancedXMLDateTime_Load(sender, e);
            }
        }

    }
}
