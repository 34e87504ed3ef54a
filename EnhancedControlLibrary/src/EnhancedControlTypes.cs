namespace EnhancedControlLibrary
{
    /// The enum indicating parent type.
    public enum ParentType
    {
        /// <summary>
        /// Defines a control with an element in parent.
        /// </summary>
        Element,
        /// <summary>
        /// Defines a control with an attribute in parent.
        /// </summary>
        Attribute
    }

    /// The enum indicating control type.
    public enum EmbeddedControlType
    {
        /// <summary>
        /// Not defined yet.
        /// </summary>
        None,
        /// <summary>
        /// A general text box control.
        /// </summary>
        TextBox,
        /// <summary>
        /// A text box control that can limit user enters text with 
        /// formatted information.
        /// </summary>
        MaskedTextBox,               
        /// <summary>
        /// A text box control only allowing to enter integer number.
        /// </summary>
        IntegerTextBox,
        /// <summary>
        /// A combo box allowing provide a default data value, but 
        /// also allowing to enter various information or delete 
        /// default value.
        /// </summary>
        DropDown,
        /// <summary>
        /// A combo box not allowing changes of enumarated values.
        /// </summary>
        DropDownList,
        /// <summary>
        /// A text box allows input in the XML Duration format,
        /// with choices of year, month, etc.
        /// </summary>
        XMLDuration,
        /// <summary>
        /// A text box allows input in the XML Date Time format, 
        /// with choices of year, month, etc.
        /// </summary>
        XMLDateTime,
        /// <summary>
        /// A combo box allowing select xPath string used for
        /// XPath based navigation.
        /// </summary>
        Navigate,
        /// <summary>
        /// A combo box allowing select button and operations for
        /// modifaction.
        /// </summary>
        Action
    }

}
