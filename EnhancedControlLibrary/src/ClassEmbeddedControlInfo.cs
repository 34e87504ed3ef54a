using System;

namespace EnhancedControlLibrary
{
    /// <summary>
    /// Describes how a cell is edited. The list view keeps a clone per cell, so subclasses override
    /// Clone to copy their own fields.
    /// </summary>
    public class EmbeddedControlInfo : ICloneable
    {
        protected EmbeddedControlType eType;    // what type is this class? see EmbeddedControlType for details
        protected Object tagUserData;           // use this to tag additional info to the object. just a payload, never looked at.
        protected String sName;                 // use this to name a particular embedded control. use to make sure the correct control is getting the Set or Get
        protected ParentType eParentType;       // which side of the utility this class resides in
        /// <summary>
        /// Read by ItemChecked: when false, unchecking a row is reverted at once.
        /// </summary>
        protected Boolean bUserCheckChange;     // flag signaling wether the user can change the check box for the item in the listview

        /// <summary>
        /// The goal for this event is to provide a way to format the string inside this
        /// control any way the class layer above it desires.
        /// </summary>
        public delegate string ValueFormatHandler(string sValue);
        /// <summary>
        /// Formatter delegates are shared by clones, since MemberwiseClone copies the reference.
        /// </summary>
        private ValueFormatHandler valueFormatter = null;
        protected event ValueFormatHandler eValueFormatter
        {
            add { valueFormatter += value; }
            remove { valueFormatter -= value; }
        }
        
        public EmbeddedControlInfo()
        {
            eType = EmbeddedControlType.None;
            tagUserData = null;
            sName = "";
            eParentType = ParentType.Attribute;
            // Rows may be unchecked by default.
            bUserCheckChange = true;
        }

        /// <summary>
        /// So that this class can be safely cloned
        /// </summary>
        public virtual Object Clone()
        {
            // Shallow copy: Tag, Mask and formatter handlers are shared with the source, not
            // copied.
            return this.MemberwiseClone() as EmbeddedControlInfo;
        }
        /// <summary>
        /// get the type of this class
        /// </summary>
        public EmbeddedControlType Type
        {
            get { return eType; }
        }
        /// <summary>
        /// use this to set/get some additional user tagged info
        /// </summary>
        public Object Tag
        {
            get { return tagUserData; }
            set { tagUserData = value; }
        }
        /// <summary>
        /// use this to set/get a string name for the class
        /// </summary>
        public String Name
        {
            get { return sName; }
            set { sName = value; }
        }

        public ParentType ParentType
        {
            get { return eParentType; }
            set { eParentType = value; }
        }

        public Boolean UserCanUnCheck
        {
            get { return bUserCheckChange; }
            set { bUserCheckChange = value; }
        }

        /// <summary>
        /// Add a ValueFormatHandler to allow the return formatting of the string
        /// value in any way the inheriting class sees fit.
        /// </summary>
        public void AddValueFormatHandler(ValueFormatHandler newHandler)
        {
            if (null != newHandler)
            {
                // Handlers chain; with more than one, FormatValue returns only the last handler's
                // result.
                valueFormatter += newHandler;
            }
        }

        /// <summary>
        /// format the input value according to the inheriting class
        /// </summary>
        public string FormatValue(string inString)
        {
            // With no formatter the input passes through unchanged.
            if (valueFormatter != null)
            {
                return valueFormatter(inString);
            }
            return inString;
        }
    }

    public class EmbeddedTextBoxInfo : EmbeddedControlInfo
    {
        public EmbeddedTextBoxInfo()
            : base()
        {
            eType = EmbeddedControlType.TextBox;
        }

        public override Object Clone()
        {
            return this.MemberwiseClone() as EmbeddedTextBoxInfo;
        }
    }

    public class EmbeddedMaskedTextBoxInfo : EmbeddedControlInfo
    {
        /// <summary>
        /// Starts null, which the list view hands to the masked box as its mask.
        /// </summary>
        String sMask;

        public EmbeddedMaskedTextBoxInfo()
            : base()
        {
            eType = EmbeddedControlType.MaskedTextBox;
        }
        public String Mask
        {
            get { return sMask; }
            set { sMask = value; }
        }

        public override Object Clone()
        {
            return this.MemberwiseClone() as EmbeddedMaskedTextBoxInfo;
        }
    }
}
