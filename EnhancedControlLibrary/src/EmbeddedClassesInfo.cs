using System;
using System.Collections.Generic;

namespace EnhancedControlLibrary {
  /// <summary>
  /// Integer editor description. The range is stored only when SetRange is called, and callers
  /// should check Ranged or the result of GetRange before using the bounds.
  /// </summary>
  public class EmbeddedIntegerTextBoxInfo : EmbeddedControlInfo {
    private bool bRange;
    private int iMin;
    private int iMax;

    /// <summary>
    /// A new instance is unranged, and its bounds stay at int's default of 0 until SetRange is
    /// called.
    /// </summary>
    public EmbeddedIntegerTextBoxInfo() {
      eType = EmbeddedControlType.IntegerTextBox;
      bRange = false;
    } // end of constructor

    public override object Clone() {
      return MemberwiseClone() as EmbeddedIntegerTextBoxInfo;
    } // end of method Clone

    /// <summary>
    /// The bounds are stored exactly as given, and a later call replaces both of them.
    /// </summary>
    public void SetRange(int inMin, int inMax) {
      bRange = true;
      iMin = inMin;
      iMax = inMax;
    } // end of method SetRange

    public bool Ranged {
      get { return bRange; }
    } // end of property Ranged

    /// <summary>
    /// When no range was set, both outputs are 0 and the method returns false.
    /// </summary>
    public bool GetRange(out int outMin, out int outMax) {
      outMin = iMin;
      outMax = iMax;
      return bRange;
    } // end of method GetRange
  } // end of class EmbeddedIntegerTextBoxInfo


  /// <summary>
  /// Drop-down editor description holding a list of option strings.
  /// </summary>
  public class EmbeddedDropDownInfo : EmbeddedControlInfo {
    private System.Collections.ArrayList aOptions;
    public EmbeddedDropDownInfo() {
      eType = EmbeddedControlType.DropDown;
      aOptions = new System.Collections.ArrayList();
    } // end of constructor

    public void AddOption(string sOption) {
      aOptions.Add(sOption);
    } // end of method AddOption

    /// <summary>
    /// The setter appends the given items to the existing list instead of replacing it, so
    /// assigning twice keeps both sets.
    /// </summary>
    public System.Collections.ArrayList Options {
      set { aOptions.AddRange(value); }
      get { return aOptions; }
    } // end of property Options

    /// <summary>
    /// The clone gets its own copy of the options list, so adding to either leaves the other as
    /// it was.
    /// </summary>
    public override object Clone() {
      EmbeddedDropDownInfo clone = MemberwiseClone() as EmbeddedDropDownInfo;
      clone.aOptions = aOptions.Clone() as System.Collections.ArrayList;
      return clone;
    } // end of method Clone
 
  } // end of class EmbeddedDropDownInfo

  public class EmbeddedDropDownListInfo : EmbeddedDropDownInfo {
    public EmbeddedDropDownListInfo() {
      eType = EmbeddedControlType.DropDownList;
    } // end of constructor
    public override object Clone() {
      return base.Clone() as EmbeddedDropDownListInfo;
    } // end of method Clone

  } // end of class EmbeddedDropDownListInfo


  public class EmbeddedXMLDurationInfo : EmbeddedControlInfo {
    public EmbeddedXMLDurationInfo() {
      eType = EmbeddedControlType.XMLDuration;
    } // end of constructor
    public override object Clone() {
      return MemberwiseClone() as EmbeddedXMLDurationInfo;
    } // end of method Clone

  } // end of class EmbeddedXMLDurationInfo

  public class EmbeddedXMLDateTimeInfo : EmbeddedControlInfo {
    public EmbeddedXMLDateTimeInfo() {
      eType = EmbeddedControlType.XMLDateTime;
    } // end of constructor
    public override object Clone() {
      return MemberwiseClone() as EmbeddedXMLDateTimeInfo;
    } // end of method Clone

  } // end of class EmbeddedXMLDateTimeInfo


  public class EmbeddedNavigationInfo : EmbeddedControlInfo {
    public EmbeddedNavigationInfo() {
      eType = EmbeddedControlType.Navigate;
    } // end of constructor
    public override object Clone() {
      return MemberwiseClone() as EmbeddedNavigationInfo;
    } // end of method Clone

  } // end of class EmbeddedNavigationInfo


  /// <summary>
  /// Action items start with bUserCheckChange set to false.
  /// </summary>
  public class EmbeddedActionInfo : EmbeddedControlInfo {
    public EmbeddedActionInfo() {
      eType = EmbeddedControlType.Action;
      bUserCheckChange = false;
    } // end of constructor
    public override object Clone() {
      return MemberwiseClone() as EmbeddedActionInfo;
    } // end of method Clone

  } // end of class EmbeddedActionInfo
} // end of namespace EnhancedControlLibrary
