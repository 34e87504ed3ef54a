/*
 * Drives the details panel for whichever tree node is selected. The AfterSelect and Enter handlers
 * of the tree call showNodeDetails, which stores the node in tnCurrentTreeNode. showDetails then
 * writes help text to the rich text box and calls updateListControl. That method fills the
 * EnhancedListView with action rows, attribute rows, a text row and child-element rows, each
 * carrying an Embedded*Info object whose Tag points at the XmlNode it concerns. The list view's
 * events lead back into the document: edits write values, navigation selects another tree node,
 * check changes add or remove elements and attributes, and actions add or delete. Every handler
 * assumes tnCurrentTreeNode is the node whose details are shown.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using EnhancedControlLibrary;
using static CRR_Manager.RulesValidator;

namespace CRR_Manager
{
	// handles the update of details in the details panel.
	// specialized for CRRManager	
	public partial class CRRManager : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs once, from the constructor after InitializeComponent. It sets up two columns, Name
		/// and Value, with one checkbox per row, and subscribes the four list events. A second call
		/// would subscribe each handler again, so every event would run its handler twice.
		/// </summary>
		private void InitListViewControl()
		{
			detailsPanel1ListView.MultiSelect = false;
			detailsPanel1ListView.GridLines = true;
			// The checkbox marks whether an optional attribute or child element is present.
			// Clicking it raises OnUserCheckChanged, which creates or removes that piece of the
			// document.
			detailsPanel1ListView.CheckBoxes = true;
			detailsPanel1ListView.AddColumn("Name");
			detailsPanel1ListView.AddColumn("Value");

			detailsPanel1ListView.OnValueChanged += new EnhancedListView.ValueChangedEventHandler(detailsPanel1ListView_OnValueChanged);
			detailsPanel1ListView.OnNavigate += new EnhancedListView.NavigateEventHandler(detailsPanel1ListView_OnNavigate);
			detailsPanel1ListView.OnUserCheckChanged += new EnhancedListView.UserCheckChangedEventHandler(detailsPanel1ListView_OnUserCheckChanged);
			detailsPanel1ListView.OnAction += new EnhancedListView.ActionEventHandler(detailsPanel1ListView_OnAction);
		}
		/// <summary>
		/// Writes an edited value back into the document. A text row's Tag is the #text node
		/// itself, so the new text becomes that node's Value. An attribute row's Tag is the owning
		/// element and its Name is the attribute name, so the value goes into that attribute.
		/// </summary>
		private void detailsPanel1ListView_OnValueChanged(object sender, EnhancedListView.ValueChangedEventArgs e)
		{
			try
			{
				if (null != e.ChangedSubItem.Tag)
				{
					EmbeddedControlInfo info = e.ChangedSubItem.Tag as EmbeddedControlInfo;
					if (null != info.Tag)
					{
						XmlNode editNode = info.Tag as XmlNode;
						if (null != editNode)
						{
							// updateTreeNode shows a #text node's Value as its label, so the tree
							// picks up the new text at once.
							if ("#text" == editNode.Name)
							{
								editNode.Value = e.ChangedSubItem.Text;
								updateTreeNode(this.tnCurrentTreeNode);
								crrDocument.Modified();
							}
							else
							{
								// If the element has no attribute by that name, nothing is
								// written, the tree is not touched and the document is not marked
								// modified.
								XmlAttribute xValue = crrDocument.FindXmlAttribute(editNode, info.Name);
								if (null != xValue)
								{
									xValue.Value = e.ChangedSubItem.Text;
									// When AttributeValueUpdated returns true, the element's tree
									// children are thrown away. The element's first XML child is
									// then added again together with all of its descendants.
									if (crrDocument.AttributeValueUpdated(xValue, editNode))
									{
										this.tnCurrentTreeNode.Nodes.Clear();
										this.addToTreeNode(this.tnCurrentTreeNode, editNode.FirstChild, true);
									}
									updateTreeNode(this.tnCurrentTreeNode);
									crrDocument.Modified();
									// The list is rebuilt from a fresh CRRXmlRule, so defaults,
									// checks and options reflect the element as it now stands.
									updateListControl(crrDocument.CreateXmlRule(editNode));
								}
							}
						}
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Value Changed Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Handles the "Details..." rows. Their Tag is the target XmlNode: an existing child
		/// element or the element's first #text child. navigateToXmlNode selects the matching
		/// TreeNode, and the tree's AfterSelect handler then shows that node's details. A row for a
		/// child that does not exist has a null Tag, so nothing happens.
		/// </summary>
		private void detailsPanel1ListView_OnNavigate(object sender, EnhancedListView.NavigateEventArgs e)
		{
			try
			{
				if (null != e.NavigateSubItem.Tag)
				{
					EmbeddedControlInfo info = e.NavigateSubItem.Tag as EmbeddedControlInfo;
					if (null != info.Tag)
					{
						XmlNode navNode = info.Tag as XmlNode;
						if (null != navNode)
						{
							navigateToXmlNode(navNode);
						}
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Navigate Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Runs the ACTION rows built by updateListControl, whose info names are "Add", "Add Asset"
		/// or "Delete". What "Add" creates depends on the name of the selected element. Element
		/// names not listed below do nothing.
		/// </summary>
		private void detailsPanel1ListView_OnAction(object sender, EnhancedListView.ActionEventArgs e)
		{
			try
			{
				// Without a selected node carrying a CRRXmlRule, xmlNode is null and no action
				// runs.
				XmlNode xmlNode = treeNode2XmlNode(this.tnCurrentTreeNode);
				
				if (null != e.ActionSubItem && null != xmlNode)
				{
					EmbeddedActionInfo actInfo = e.ActionSubItem.Tag as EmbeddedActionInfo;
					if (null != actInfo)
					{
						if ("Add" == actInfo.Name)
						{
							if ("RuleList" == xmlNode.Name)
							{
								newRule();
							}
							else if ("Geography" == xmlNode.Name || "CountryList" == xmlNode.Name)
							{
								// For this row, actInfo.Tag is the selected Geography or
								// CountryList element itself. newCountry adds the new country
								// under tnCurrentTreeNode.
								newCountry(actInfo.Tag as XmlNode);
							}
							else if ("AssetList" == xmlNode.Name)
							{
								newAsset();
							}
							else if ("Asset" == xmlNode.Name)
							{
								// The Asset's own node is passed to newGroup. The new group is
								// attached under tnCurrentTreeNode in the tree.
								newGroup(actInfo.Tag as XmlNode);
							}
						}
						else if ("Add Asset" == actInfo.Name)
						{
							// The "Add Asset" row is offered on a RuleList only while the document
							// has no AssetList. newAsset creates that list first.
							if ("RuleList" == xmlNode.Name)
							{
								newAsset();
							}
						}
						else if ("Delete" == actInfo.Name)
						{
							// Removes the selected element from the document and its TreeNode from
							// the tree, together with everything beneath it.
							deleteTreeNode(tnCurrentTreeNode);
						}
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Action Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Checking an element row creates that child under the selected element and keeps the new
		/// node in ecInfo.Tag. Unchecking the row later uses that Tag to remove it. Attribute rows
		/// add or remove the attribute named by the row text.
		/// </summary>
		private void detailsPanel1ListView_OnUserCheckChanged(object sender, EnhancedListView.UserCheckChangedEventArgs e)
		{
			try
			{
				EmbeddedControlInfo ecInfo = e.CheckChangedItem.Tag as EmbeddedControlInfo;
				if (null != ecInfo)
				{
					if (e.CheckChangedItem.Checked)
					{
						switch (ecInfo.ParentType)
						{
							case ParentType.Element:
								// The row text is the child element's name. createNode returns
								// null when no node is selected, and the Tag then stays null.
								XmlNode newXmlNode = createNode(e.CheckChangedItem.Text);
								ecInfo.Tag = newXmlNode;
								break;
							case ParentType.Attribute:
								addAttribute(e.CheckChangedItem.Text);
								break;
							default:
								break;
						}
					}
					else
					{
						switch (ecInfo.ParentType)
						{
							case ParentType.Element:
								// removeNode does nothing for a null Tag, so unchecking a row
								// whose element was never created leaves the document as it is.
								removeNode(ecInfo.Tag as XmlNode);
								ecInfo.Tag = null;
								break;
							case ParentType.Attribute:
								// The row text equals the attribute's sName, because
								// updateListControl passes that name as the row's first column.
								removeNodeAttribute(e.CheckChangedItem.Text);
								break;
							default:
								break;
						}
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Check Changed Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Listener for selection changes in the listview control.
		/// </summary>
		/// <param name="sender">Object that sent this event</param>
		/// <param name="e">EventArgs</param>
		private void detailsPanel1ListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Shows the help for the selected row in the lower box. The title is bold and the
			// description comes from the RulesValidator item for that row.
			try
			{
				detailsPanel2RichTextBox.Clear();
				IEnumerator lvItemEnumerator = this.detailsPanel1ListView.SelectedItems.GetEnumerator();
				if (lvItemEnumerator.MoveNext())
				{
					ListViewItem lvItemActive = lvItemEnumerator.Current as ListViewItem;
					// The info object sits on the value column, the second sub item. The first
					// column holds the row's name.
					ListViewItem.ListViewSubItem lvSubItem = lvItemActive.SubItems[1];
					EmbeddedControlInfo ecInfo = lvSubItem.Tag as EmbeddedControlInfo;
					if (null != ecInfo)
					{
						// Attribute rows, text rows and rows for existing children carry an
						// XmlNode, whose rules item is looked up directly. Rows without a node,
						// such as a child not yet created, are looked up as a child item of the
						// selected element, using the row's name.
						XmlNode userTextNode = ecInfo.Tag as XmlNode;
						RVItem search = null;
						if (null != userTextNode)
						{
							search = crrDocument.RulesValidator.FindRulesItem(userTextNode);
						}
						else
						{
							XmlNode parentNode = treeNode2XmlNode(this.tnCurrentTreeNode);
							search = crrDocument.RulesValidator.FindChildRulesItem(parentNode, lvItemActive.SubItems[0].Text);
						}
						bool found = false;
						if (null != search)
						{
							// Attribute rows match one of the item's attributes by name. For
							// example, an attribute row named "id" on an element whose item lists
							// an "id" attribute shows that attribute's description.
							foreach (RVItem att in search.aAttributes)
							{
								if (att.sName == lvItemActive.Text)
								{
									ShowDetailsHelpInfo(att.sName, att.sDescription);
									found = true;
									break;
								}
							}
							// Element rows match the item's own name. Rows named "Text" or
							// "ACTION" usually match neither, so the help box stays empty.
							if (!found && search.sName == lvItemActive.Text)
							{
								ShowDetailsHelpInfo(search.sName, search.sDescription);
								found = true;
							}
						}

					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Selection Changed Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#region ControlViewingAddressing
		#region  displayNodeDetails helpers
		/// <summary>
		/// using the assetRulesTreeView_AfterSelect event, indicates which
		/// element got selected.  Uses the element to then populate the information
		/// panel.
		/// </summary>
		/// <param name="inNode"></param>
		private void showNodeDetails(TreeNode inNode)
		{
			// The current node is stored before anything else, so the list handlers act on the
			// node now shown. The root TreeNode carries only the document name and has no Parent,
			// so selecting it, or selecting nothing, clears the panel.
			tnCurrentTreeNode = inNode;

			if ((null != tnCurrentTreeNode) && (null != tnCurrentTreeNode.Parent))
			{
				showDetails(tnCurrentTreeNode.Tag as CRRXmlRule);
			}
			else
			{
				ClearDetails();
			}
		}
		/// <summary>
		/// Clears the details control of any information.
		/// </summary>
		private void ClearDetails()
		{
			// Only the two controls are emptied; tnCurrentTreeNode keeps its value.
			detailsPanel1ListView.Items.Clear();
			detailsPanel2RichTextBox.Clear();
		}
		/// <summary>
		/// This routine is given a TreeNode tag, and 
		/// populates the appropriate information into
		/// the details box.
		/// </summary>
		/// <param name="inXmlRule">XMLRule Object being cataloged</param>
		private void showDetails(CRRXmlRule inXmlRule)
		{
			// The help text depends on ModeMatch. A matching rule shows the node name and the rule
			// description, which is empty when there is no rule. A text node shows its parent's
			// description under a "User ... Text" title. Any other element gets an error line. The
			// list is filled in all three cases.
			detailsPanel2RichTextBox.Clear();
            if (null != inXmlRule && null != inXmlRule.XmlNode)
			{
                if (crrDocument.ModeMatch(inXmlRule.Rule))
                {
                    // When the node is #text, ShowDetailsHelpInfo swaps this title for "Text" and
                    // a fixed description.
                    ShowDetailsHelpInfo(inXmlRule.XmlNode.Name, (null == inXmlRule.Rule) ? "" : inXmlRule.Rule.sDescription);
                }
                else
                {              
                    if ("#text" == inXmlRule.XmlNode.Name)
                    {
                        RVItem rItem = crrDocument.RulesValidator.FindRulesItem(inXmlRule.XmlNode.ParentNode);
                        ShowDetailsHelpInfo("User \"" + inXmlRule.XmlNode.ParentNode.Name + "\" Text", (null == rItem) ? "" : rItem.sDescription);
                    }
                    else
                    {
                        ShowDetailsHelpInfo("Error", @"The element """ + inXmlRule.XmlNode.Name + @""" cannot exist in Baseline mode.");
                    }
                }
				updateListControl(inXmlRule);
			}
		}
		#endregion

		#region listManipulation
		/// <summary>
		/// A method for updating the details panel 1 showing the selected item's information
		/// </summary>
        /// <param name="inXmlRule">XMLRule Object being cataloged</param>
        private void updateListControl(CRRXmlRule inXmlRule)
		{
            // Always starts from an empty list, so passing null, as happens after a file is
            // opened, leaves the list empty.
            detailsPanel1ListView.Items.Clear();
            if (null != inXmlRule && null != inXmlRule.XmlNode)
			{
                // A text node gets a single editable "Text" row. Its editor is chosen by the rules
                // type of the parent element, because the text belongs to that element.
                if ("#text" == inXmlRule.XmlNode.Name)
                {
                    bool added = false;
                    if (null != inXmlRule.XmlNode.ParentNode)
                    {
                        RulesValidator.RVItem node = crrDocument.RulesValidator.FindRulesItem(inXmlRule.XmlNode.ParentNode);
                        if (null != node)
                        {
                            RulesValidator.RVTypes determineType = node.iType;
                            // A VariesString item's real type depends on a parent attribute named
                            // by sParentAttributeOptionTrigger. If the parent has no such
                            // attribute, an empty trigger is passed to GetType.
                            if (RulesValidator.RVTypes.VariesString == determineType)
                            {
                                RulesValidator.RVItemVariesString rviVaries = node as RulesValidator.RVItemVariesString;
                                string sTrigger = "";
                                foreach (XmlAttribute xa in inXmlRule.XmlNode.ParentNode.Attributes)
                                {
                                    if (xa.Name == node.sParentAttributeOptionTrigger)
                                    {
                                        sTrigger = xa.Value;
                                        break;
                                    }
                                }
                                determineType = rviVaries.GetType(sTrigger);
                            }
                            // Each case builds an editor tagged with the text node, named "Text",
                            // always checked and not uncheckable. Setting added means the plain
                            // text box below is skipped.
                            switch (determineType)
                            {
                                case RulesValidator.RVTypes.Duration:
                                    EmbeddedXMLDurationInfo xmlTempDurationInfo = new EmbeddedXMLDurationInfo();
                                    xmlTempDurationInfo.Tag = inXmlRule.XmlNode;
                                    xmlTempDurationInfo.Name = "Text";
                                    xmlTempDurationInfo.UserCanUnCheck = false;
                                    xmlTempDurationInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                    detailsPanel1ListView.AddRow(xmlTempDurationInfo.Name, inXmlRule.XmlNode.Value, null, xmlTempDurationInfo, true);
                                    added = true;
                                    break;
                                case RulesValidator.RVTypes.DateTime:
                                    EmbeddedXMLDateTimeInfo xmlTempDateTimeInfo = new EmbeddedXMLDateTimeInfo();
                                    xmlTempDateTimeInfo.Tag = inXmlRule.XmlNode;
                                    xmlTempDateTimeInfo.Name = "Text";
                                    xmlTempDateTimeInfo.UserCanUnCheck = false;
                                    xmlTempDateTimeInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                    detailsPanel1ListView.AddRow(xmlTempDateTimeInfo.Name, inXmlRule.XmlNode.Value, null, xmlTempDateTimeInfo, true);
                                    added = true;
                                    break;
                                case RulesValidator.RVTypes.MaskedText:
                                // Three types share the masked box. A plain masked item supplies
                                // its own sMask. A VariesString item that resolved to one of these
                                // types gets its mask from GetParentTextNodeMask, based on the
                                // parent element.
                                case RulesValidator.RVTypes.TimeCode:
                                case RulesValidator.RVTypes.CountryCode:
                                    EmbeddedMaskedTextBoxInfo xmlTempMaskedTextInfo = new EmbeddedMaskedTextBoxInfo();
                                    xmlTempMaskedTextInfo.Tag = inXmlRule.XmlNode;
                                    xmlTempMaskedTextInfo.Name = "Text";
                                    xmlTempMaskedTextInfo.UserCanUnCheck = false;
                                    xmlTempMaskedTextInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                    xmlTempMaskedTextInfo.AddValueFormatHandler(node.dFormatValueHandler);
                                    RVItemMaskedString tempRi = node as RVItemMaskedString;
                                    RVItemVariesString tempRv = node as RVItemVariesString;
                                    if (null == tempRv)
                                    {
                                        xmlTempMaskedTextInfo.Mask = tempRi.sMask;
                                    }
                                    else
                                    {
                                        xmlTempMaskedTextInfo.Mask = crrDocument.GetParentTextNodeMask(tempRv, inXmlRule.XmlNode.ParentNode);
                                    }
                                    detailsPanel1ListView.AddRow(xmlTempMaskedTextInfo.Name, inXmlRule.XmlNode.Value, null, xmlTempMaskedTextInfo, true);
                                    added = true;
                                    break;
                                case RulesValidator.RVTypes.OneOfString:
                                    EmbeddedDropDownListInfo xmlTempOptionInfo = new EmbeddedDropDownListInfo();
                                    xmlTempOptionInfo.Tag = inXmlRule.XmlNode;
                                    xmlTempOptionInfo.Name = "Text";
                                    xmlTempOptionInfo.UserCanUnCheck = false;
                                    xmlTempOptionInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                    xmlTempOptionInfo.AddValueFormatHandler(node.dFormatValueHandler);
                                    RVItemOneOfString rvi = node as RVItemOneOfString;
                                    // The options offered depend on FullVersionMode. The mode
                                    // handlers reselect the node, which rebuilds this list with
                                    // the options for the new mode.
                                    xmlTempOptionInfo.Options = rvi.GetOptions(crrDocument.FullVersionMode);
                                    detailsPanel1ListView.AddRow(xmlTempOptionInfo.Name, inXmlRule.XmlNode.Value, null, xmlTempOptionInfo, true);
                                    added = true;
                                    break;
                                case RulesValidator.RVTypes.OneOfStringCustom:
                                    EmbeddedDropDownInfo xmlTempOptionCInfo = new EmbeddedDropDownInfo();
                                    xmlTempOptionCInfo.Tag = inXmlRule.XmlNode;
                                    xmlTempOptionCInfo.Name = "Text";
                                    xmlTempOptionCInfo.UserCanUnCheck = false;
                                    xmlTempOptionCInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                    xmlTempOptionCInfo.AddValueFormatHandler(node.dFormatValueHandler);
                                    RVItemOneOfStringCustom rovsc = node as RVItemOneOfStringCustom;
                                    xmlTempOptionCInfo.Options = rovsc.GetOptions(crrDocument.FullVersionMode);
                                    detailsPanel1ListView.AddRow(xmlTempOptionCInfo.Name, inXmlRule.XmlNode.Value, null, xmlTempOptionCInfo, true);
                                    added = true;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // This plain text box is used when the parent has no rules item, the resolved
                    // type has no case above, or the text node has no parent. Its format handler
                    // comes from the node's own rule when there is one.
                    if (!added)
                    {
                        EmbeddedTextBoxInfo textInfo = new EmbeddedTextBoxInfo();
                        textInfo.Tag = inXmlRule.XmlNode;
                        textInfo.Name = "Text";
                        textInfo.UserCanUnCheck = false;
                        textInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                        textInfo.AddValueFormatHandler((null==inXmlRule.Rule)?null:inXmlRule.Rule.dFormatValueHandler);
                        detailsPanel1ListView.AddRow(textInfo.Name, inXmlRule.XmlNode.Value, null, textInfo, true);
                    }
                }
                else
                {
                    // An element with no rule, or with a rule outside the current mode, gets only
                    // a Delete row. The return skips the attribute and child sections, which would
                    // otherwise dereference a null Rule.
                    if (null == inXmlRule.Rule || !crrDocument.ModeMatch(inXmlRule.Rule))
                    {
                        EmbeddedActionInfo delInfo = new EmbeddedActionInfo();
                        delInfo.Name = "Delete";
                        delInfo.Tag = inXmlRule.XmlNode;
                        delInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                        delInfo.UserCanUnCheck = false;
                        detailsPanel1ListView.AddRow("ACTION", "Delete this...", null, delInfo, true);
                        return;
                    }
                    else
                    {
                        // Which ACTION rows appear depends on the rule name. RuleList gets New
                        // Rule, plus New Asset while no AssetList exists. Geography and
                        // CountryList get New Country. AssetList gets New Asset. Rule, Country,
                        // Asset and Group get Delete.
                        if ("RuleList" == inXmlRule.Rule.sName)
                        {
                            EmbeddedActionInfo addInfo = new EmbeddedActionInfo();
                            addInfo.Name = "Add";
                            addInfo.Tag = inXmlRule.XmlNode;
                            addInfo.ParentType = EnhancedControlLibrary.ParentType.Element;

                            detailsPanel1ListView.AddRow("ACTION", "New Rule...", null, addInfo, true);
                            if (!crrDocument.HasAssetList())
                            {
                                addInfo = new EmbeddedActionInfo();
                                addInfo.Name = "Add Asset";
                                addInfo.Tag = inXmlRule.XmlNode;
                                addInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                detailsPanel1ListView.AddRow("ACTION", "New Asset...", null, addInfo, true);
                            }
                        }
                        else if ("Geography" == inXmlRule.Rule.sName || "CountryList" == inXmlRule.Rule.sName)
                        {
                            EmbeddedActionInfo addInfo = new EmbeddedActionInfo();
                            addInfo.Name = "Add";
                            addInfo.Tag = inXmlRule.XmlNode;
                            addInfo.ParentType = EnhancedControlLibrary.ParentType.Element;

                            detailsPanel1ListView.AddRow("ACTION", "New Country...", null, addInfo, true);
                        }
                        else if ("AssetList" == inXmlRule.Rule.sName)
                        {
                            // Only the assets and templates configuration controls this
                            // trigger option
                            if (CRRDocument.DocumentType.DT_RuleList == crrDocument.GetDocumentType())
                            {
                                // In an AssetsWithTemplate document the AssetList gets no Delete
                                // row, only New Asset.
                                EmbeddedActionInfo delInfo = new EmbeddedActionInfo();
                                delInfo.Name = "Delete";
                                delInfo.Tag = inXmlRule.XmlNode;
                                delInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                delInfo.UserCanUnCheck = false;
                                detailsPanel1ListView.AddRow("ACTION", "Delete this...", null, delInfo, true);
                            }
                            EmbeddedActionInfo addInfo = new EmbeddedActionInfo();
                            addInfo.Name = "Add";
                            addInfo.Tag = inXmlRule.XmlNode;
                            addInfo.ParentType = EnhancedControlLibrary.ParentType.Element;

                            detailsPanel1ListView.AddRow("ACTION", "New Asset...", null, addInfo, true);
                        }
                        else if ("Rule" == inXmlRule.Rule.sName || "Country" == inXmlRule.Rule.sName || "Asset" == inXmlRule.Rule.sName || "Group" == inXmlRule.Rule.sName)
                        {
                            EmbeddedActionInfo delInfo = new EmbeddedActionInfo();
                            delInfo.Name = "Delete";
                            delInfo.Tag = inXmlRule.XmlNode;
                            delInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                            delInfo.UserCanUnCheck = false;
                            detailsPanel1ListView.AddRow("ACTION", "Delete this...", null, delInfo, true);
                            // New Group is offered on an Asset only in full mode. Group is also
                            // left out of the Asset's child rows below, so groups are added only
                            // through this action.
                            if ("Asset" == inXmlRule.Rule.sName && crrDocument.FullVersionMode)
                            {
                                EmbeddedActionInfo addInfo = new EmbeddedActionInfo();
                                addInfo.Name = "Add";
                                addInfo.Tag = inXmlRule.XmlNode;
                                addInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                addInfo.UserCanUnCheck = false;

                                detailsPanel1ListView.AddRow("ACTION", "New Group...", null, addInfo, true);
                            }
                        }
                    }
                    // load attributes
                    if (null != inXmlRule.Rule.aAttributes)
                    {
                        // Each attribute allowed in the current mode gets one row. The row is
                        // tagged with the owning element and named after the attribute, which is
                        // the name the value, check and help handlers use.
                        foreach (RVItem attribItem in inXmlRule.Rule.aAttributes)
                        {
                            if (!crrDocument.ModeMatch(attribItem))
                                continue;
                            string sValue = crrDocument.FindAttributeValue(inXmlRule.XmlNode, attribItem.sName);
                            // A row is checked when the attribute is required (One, AtLeastOne or
                            // MoreThanOne) or already has a value. For example, an optional
                            // attribute missing from the element gives an empty value, so its row
                            // is unchecked. Only rows for One cannot be unchecked.
                            bool bChecked = (RVOption.One == attribItem.oOption || RVOption.AtLeastOne == attribItem.oOption || RVOption.MoreThanOne == attribItem.oOption || 0 < sValue.Length);
                            if ("" == sValue)
                            {
                                // The default only fills the displayed value. Nothing is written
                                // to the element here.
                                sValue = attribItem.sDefault;   // A little help from the administrator.
                            }
                            switch (attribItem.iType)
                            {
                                case RVTypes.Duration:
                                    EmbeddedXMLDurationInfo tempDuration = new EmbeddedXMLDurationInfo();
                                    tempDuration.Tag = inXmlRule.XmlNode;
                                    tempDuration.Name = attribItem.sName;
                                    tempDuration.ParentType = EnhancedControlLibrary.ParentType.Attribute;
                                    tempDuration.UserCanUnCheck = (RVOption.One != attribItem.oOption);
                                    tempDuration.AddValueFormatHandler(attribItem.dFormatValueHandler);
                                    detailsPanel1ListView.AddRow(attribItem.sName, sValue, null, tempDuration, bChecked);
                                    break;
                                case RVTypes.DateTime:
                                    EmbeddedXMLDateTimeInfo tempDateTime = new EmbeddedXMLDateTimeInfo();
                                    tempDateTime.Tag = inXmlRule.XmlNode;
                                    tempDateTime.Name = attribItem.sName;
                                    tempDateTime.ParentType = EnhancedControlLibrary.ParentType.Attribute;
                                    tempDateTime.UserCanUnCheck = (RVOption.One != attribItem.oOption);
                                    tempDateTime.AddValueFormatHandler(attribItem.dFormatValueHandler);
                                    detailsPanel1ListView.AddRow(attribItem.sName, sValue, null, tempDateTime, bChecked);
                                    break;
                                case RVTypes.MaskedText:
                                    EmbeddedMaskedTextBoxInfo tempBox = new EmbeddedMaskedTextBoxInfo();
                                    tempBox.Tag = inXmlRule.XmlNode;
                                    tempBox.Name = attribItem.sName;
                                    tempBox.ParentType = EnhancedControlLibrary.ParentType.Attribute;
                                    tempBox.UserCanUnCheck = (RVOption.One != attribItem.oOption);
                                    tempBox.AddValueFormatHandler(attribItem.dFormatValueHandler);
                                    RVItemMaskedString tempRi = attribItem as RVItemMaskedString;
                                    tempBox.Mask = tempRi.sMask;
                                    detailsPanel1ListView.AddRow(attribItem.sName, sValue, null, tempBox, bChecked);
                                    break;
                                case RVTypes.Text:
                                    EmbeddedTextBoxInfo tempNotEmptyBox = new EmbeddedTextBoxInfo();
                                    tempNotEmptyBox.Tag = inXmlRule.XmlNode;
                                    tempNotEmptyBox.Name = attribItem.sName;
                                    tempNotEmptyBox.ParentType = EnhancedControlLibrary.ParentType.Attribute;
                                    tempNotEmptyBox.UserCanUnCheck = (RVOption.One != attribItem.oOption);
                                    tempNotEmptyBox.AddValueFormatHandler(attribItem.dFormatValueHandler);
                                    detailsPanel1ListView.AddRow(attribItem.sName, sValue, null, tempNotEmptyBox, bChecked);
                                    break;
                                case RVTypes.OneOfString:
                                    EmbeddedDropDownListInfo tempOption = new EmbeddedDropDownListInfo();
                                    RVItemOneOfString rvi = attribItem as RVItemOneOfString;
                                    tempOption.Options = rvi.GetOptions(crrDocument.FullVersionMode);
                                    tempOption.Tag = inXmlRule.XmlNode;
                                    tempOption.Name = attribItem.sName;
                                    tempOption.ParentType = EnhancedControlLibrary.ParentType.Attribute;
                                    tempOption.UserCanUnCheck = (RVOption.One != attribItem.oOption);
                                    tempOption.AddValueFormatHandler(attribItem.dFormatValueHandler);
                                    detailsPanel1ListView.AddRow(attribItem.sName, sValue, null, tempOption, bChecked);
                                    break;
                                case RVTypes.OneOfStringCustom:
                                    EmbeddedDropDownInfo tempOptionC = new EmbeddedDropDownInfo();
                                    RVItemOneOfStringCustom rvici = attribItem as RVItemOneOfStringCustom;
                                    tempOptionC.Options = rvici.GetOptions(crrDocument.FullVersionMode);
                                    tempOptionC.Tag = inXmlRule.XmlNode;
                                    tempOptionC.Name = attribItem.sName;
                                    tempOptionC.ParentType = EnhancedControlLibrary.ParentType.Attribute;
                                    tempOptionC.UserCanUnCheck = (RVOption.One != attribItem.oOption);
                                    tempOptionC.AddValueFormatHandler(attribItem.dFormatValueHandler);
                                    detailsPanel1ListView.AddRow(attribItem.sName, sValue, null, tempOptionC, bChecked);
                                    break;
                                // Boolean attributes get a fixed "true"/"false" list and no format
                                // handler.
                                case RVTypes.Boolean:
                                    EmbeddedDropDownListInfo tempTrueFalse = new EmbeddedDropDownListInfo();
                                    tempTrueFalse.AddOption("true");
                                    tempTrueFalse.AddOption("false");
                                    tempTrueFalse.Tag = inXmlRule.XmlNode;
                                    tempTrueFalse.Name = attribItem.sName;
                                    tempTrueFalse.ParentType = EnhancedControlLibrary.ParentType.Attribute;
                                    tempTrueFalse.UserCanUnCheck = (RVOption.One != attribItem.oOption);
                                    detailsPanel1ListView.AddRow(attribItem.sName, sValue, null, tempTrueFalse, bChecked);
                                    break;
                                case RVTypes.Integer:
                                    EmbeddedIntegerTextBoxInfo tempInteger = new EmbeddedIntegerTextBoxInfo();
                                    RVItemInteger rii = attribItem as RVItemInteger;
                                    // The integer editor's range is set only when the rules item
                                    // declares one; otherwise no range is applied.
                                    if (rii.bHasRange)
                                    {
                                        tempInteger.SetRange(rii.Min, rii.Max);
                                    }
                                    tempInteger.Tag = inXmlRule.XmlNode;
                                    tempInteger.Name = attribItem.sName;
                                    tempInteger.ParentType = EnhancedControlLibrary.ParentType.Attribute;
                                    tempInteger.UserCanUnCheck = (RVOption.One != attribItem.oOption);
                                    tempInteger.AddValueFormatHandler(attribItem.dFormatValueHandler);
                                    detailsPanel1ListView.AddRow(attribItem.sName, sValue, null, tempInteger, bChecked);
                                    break;
                                // Attribute types not listed above get no row at all.
                                default:
                                    break;
                            }
                        }
                    }
                    // When the element's first child is text, a "Details..." row leads to it. Its
                    // Tag is that text node, so the row is always checked.
                    if (null != inXmlRule.XmlNode.FirstChild && "#text" == inXmlRule.XmlNode.FirstChild.Name)
                    {
                        EmbeddedNavigationInfo zNavInfo = new EmbeddedNavigationInfo();
                        zNavInfo.Name = inXmlRule.XmlNode.FirstChild.Name;
                        zNavInfo.Tag = inXmlRule.XmlNode.FirstChild;
                        zNavInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                        zNavInfo.UserCanUnCheck = false;
                        detailsPanel1ListView.AddRow("Text", "Details...", null, zNavInfo, null != zNavInfo.Tag);
                    }
                    // The four container elements have no child rows, because their children are
                    // added through ACTION rows. Every other element lists each child allowed in
                    // the current mode. A child's row is checked when FindXmlChild finds it, and
                    // checking a missing child creates it through OnUserCheckChanged.
                    if (null != inXmlRule.Rule.aChildren && "RuleList" != inXmlRule.Rule.sName && "AssetList" != inXmlRule.Rule.sName && "Geography" != inXmlRule.Rule.sName && "CountryList" != inXmlRule.Rule.sName)
                    {
                        foreach (RVItem itemChild in inXmlRule.Rule.aChildren)
                        {
                            if (!crrDocument.ModeMatch(itemChild))
                                continue;
                            // The test amounts to skipping the Group child of an Asset. Every
                            // other child gets a row.
                            if ("Asset" != inXmlRule.Rule.sName || ("Asset" == inXmlRule.Rule.sName && "Group" != itemChild.sName))
                            {
                                EmbeddedNavigationInfo gNavInfo = new EmbeddedNavigationInfo();
                                gNavInfo.Name = itemChild.sName;
                                gNavInfo.Tag = crrDocument.FindXmlChild(inXmlRule.XmlNode, itemChild.sName);
                                gNavInfo.ParentType = EnhancedControlLibrary.ParentType.Element;
                                // Only children required exactly once (One) cannot be unchecked.
                                gNavInfo.UserCanUnCheck = (RVOption.One != itemChild.oOption);

                                detailsPanel1ListView.AddRow(itemChild.sName, "Details...", null, gNavInfo, null != gNavInfo.Tag);
                            }
                        }
                    }
                }
            }
		}
		#endregion
        #region richTextDisplayHelpers
        /// <summary>
        /// Shows a bold title and its description in the help text box.
        /// </summary>
        /// <param name="sTitle"></param>
        /// <param name="sInfo"></param>
        public void ShowDetailsHelpInfo(string sTitle, string sInfo)
        {
            // Appends to the help box without clearing it, so callers clear it first. A "#text"
            // title becomes "Text", and the given description is replaced by a fixed one.
            if ("#text" == sTitle)
            {
                sTitle = "Text";
                sInfo = "User-generated text.";
            }
            Font oldFont = detailsPanel2RichTextBox.SelectionFont;
            // The bold font is built once from the box's selection font at the first call and then
            // reused by every later title. The old font is restored afterwards so the description
            // is not bold.
            if (null == fontHelpTitle)
                fontHelpTitle = new System.Drawing.Font(oldFont.FontFamily, oldFont.Size, System.Drawing.FontStyle.Bold);
            detailsPanel2RichTextBox.SelectionFont = fontHelpTitle;
            detailsPanel2RichTextBox.AppendText(sTitle);
            detailsPanel2RichTextBox.SelectionFont = oldFont;
            // A null or empty description leaves only the title in the box.
            if (null != sInfo && 0 < sInfo.Length)
            {
                detailsPanel2RichTextBox.AppendText("\n");
                detailsPanel2RichTextBox.AppendText(sInfo);
            }
        }
		#endregion
		#endregion
	}
}
