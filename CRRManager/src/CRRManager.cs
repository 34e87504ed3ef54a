using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using EnhancedControlLibrary;


namespace CRR_Manager
{
	/// <summary>
	/// GUI for administrating
	/// CRR and CRRO document files.
	/// </summary>
	/// <version>1.0.17.0</version>
	public partial class CRRManager : System.Windows.Forms.Form
	{
		#region declarations
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_OpenFile;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_SaveFile;
		private System.Windows.Forms.ToolStripMenuItem StripMenuItem_ExitTool;

		private System.Windows.Forms.ToolStripMenuItem rulesToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ExportRules;

		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ImportRules;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_SaveFileAs;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private OpenFileDialog ofdSelectCRRXML;
		private SaveFileDialog ofdSaveCRRXML;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_NewFile;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.TreeView assetRulesTreeView;

		private System.Windows.Forms.SplitContainer mainSplitContainer;

		private System.Windows.Forms.Label selectedItemTypeLabel;
		private System.Windows.Forms.SplitContainer detailsPanelSplitContainer;
		private RichTextBox detailsPanel2RichTextBox;
		private ToolStripMenuItem assetToolStripMenuItem;
		private ToolStripMenuItem ToolStripMenuItem_ImportAssets;
		private ToolStripMenuItem ToolStripMenuItem_NewRule;
		private ToolStripSeparator toolStripSeparator3;
		private EnhancedListView detailsPanel1ListView;
		private ToolStripMenuItem ownerToolStripMenuItem;
		private ToolStripMenuItem ToolStripMenuItem_ImportOwner;
		private ToolStripMenuItem ToolStripMenuItem_ExportOwner;
		private OpenFileDialog ofdSelectOwnerXML;
		private SaveFileDialog ofdSaveOwnerXML;
		private OpenFileDialog ofdSelectAssetCSV;
		private SaveFileDialog ofdSaveRulesXML;
		private OpenFileDialog ofdSelectRulesXML;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem ToolStripMenuItem_ExportCountryRules;
		private ToolStripMenuItem ToolStripMenuItem_SaveCountryAs;
		private ToolStripMenuItem ToolStripMenuItem_ViewCountry;
		private ToolStripMenuItem optionsToolStripMenuItem;
		private ToolStripMenuItem modeToolStripMenuItem;
		private ToolStripMenuItem ToolStripMenuItem_ModeBaseline;
		private ToolStripMenuItem ToolStripMenuItem_ModeFull;
		private ToolStripMenuItem ToolStripMenuItem_About;
		private ToolStripMenuItem ToolStripMenuItem_ValidateXML;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem ToolStripMenuItem_NewAsset;

		// Document object containing tree view information
		private CRRDocument crrDocument;

		// Geography filter object
		private Geofilter gfCountryFilter;

		private string sBaseWindowName = "Content Recognition Rules";
		private StatusStrip statusBarStrip;
		private ToolStripStatusLabel toolStripStatusLabel;
		private const string sErrorFollows = "The following error has occurred:";
		private const string sDataLossWarning = "Continuing to use this program without saving may result in data loss.";
		private ToolStripContainer toolStripContainer1;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem ToolStripMenuItem_ExportAssets;
		#endregion
		private SaveFileDialog ofdSaveAssetXMLCSV;
		private ToolStripMenuItem ToolStripMenuItem_NewAssetListTemplate;
        private TreeNode tnCurrentTreeNode;
		// Shared by every node that can't be edited and by every help title, so a redraw or a
		// new selection creates no font of its own.
		private Font fontNotEditable = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Italic);
		private Font fontHelpTitle;

		#region Initialization
		/// <summary>
		/// Default Constructor
		/// Tool cannot function without 
		/// an initialized RulesValidator.
		/// </summary>
		public CRRManager()
		{
			InitializeComponent();  //this initializes the form/gui

			// The form always starts with a rule list document, so every later handler can assume
			// crrDocument is never null.
			crrDocument = new CRRDocument_RuleList();

			// The geofilter must exist before the load handler runs, because updateTreeView
			// consults gfCountryFilter for every top-level child node.
			updateGeofilter();

			// Columns and list event handlers are wired once here; the document can be replaced
			// many times later but the list control is never rebuilt.
			InitListViewControl();
		}
		/// <summary>
		/// Starts the folder structure off
		/// based on current document information
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CRRManager_Load(object sender, System.EventArgs e)
		{
			// Baseline mode is forced on at load so the document flag, the radio menu items and
			// the status label agree before the first tree is drawn.
			setStatusBaseline(true);

			updateTreeView();

			// A fresh document has no file path yet, so plain Save stays disabled until Open or
			// Save As supplies one.
			ToolStripMenuItem_SaveFile.Enabled = false;
			// No country is selected at start, so the country-only save and export items stay off
			// until the geofilter reports an enabled filter.
			enableFilterMenuItems(false);
		}
		#endregion

		#region DocumentHandling
		/// <summary>
		/// Tells the CRRDocument to create a new, empty document with no assets or rules. 
		/// If the document has been changed but has not been saved, confirmation is requested.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_NewRuleList_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Nothing is replaced unless the user accepts losing unsaved changes.
				if (confirmClose())
				{
					// The document is replaced before the geofilter is rebuilt, because
					// updateGeofilter reads the Dom of the current crrDocument.
					crrDocument = new CRRDocument_RuleList();
					updateGeofilter();
					// The default name is shown in the title and also becomes the text of the
					// tree's root node in updateTreeView.
					updateDocumentName(crrDocument.GetDefaultName());
					// Old details must be cleared because the list rows hold XmlNode tags from the
					// discarded document.
					ClearDetails();
					updateTreeView();
					ToolStripMenuItem_SaveFile.Enabled = false;
					enableFilterMenuItems(false);
					// Rule menu items apply only to rule list documents; the assets-with-template
					// path turns them off.
					enableRulesMenu(true);
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "New File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Tells the system to create a new, empty document with no assets or rules but a template. 
		/// If the document has been changed but has not been saved, confirmation is requested.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_NewAssetsWithTemplate_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (confirmClose())
				{
					// Same order as the rule list case: swap the document, rebuild the filter,
					// rename, then redraw.
					crrDocument = new CRRDocument_AssetsWithTemplate();
					updateGeofilter();
					updateDocumentName(crrDocument.GetDefaultName());
					ClearDetails();
					updateTreeView();
					ToolStripMenuItem_SaveFile.Enabled = false;
					enableFilterMenuItems(false);
					// An assets-with-template document has no rule list, so the rule menus,
					// including View Country, are disabled.
					enableRulesMenu(false);
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "New File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Checks for unsaved changes, requests a filename through OpenFileDialog, attempts to create an XmlDocument
		/// from the provided document. If successful, it populates the system with the rules and assets contained
		/// within. Otherwise, opens an error.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_OpenFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Short-circuit order matters: no file dialog is shown if the user declines to
				// discard unsaved work.
				if (confirmClose() && (DialogResult.OK == ofdSelectCRRXML.ShowDialog()) && ofdSelectCRRXML.CheckFileExists)
				{
					string sError = "";
					// The first load uses the current document object only to find out what kind
					// of file this is.
					if (crrDocument.LoadXml(ofdSelectCRRXML.FileName, out sError))
					{
						bool bLoaded = true;
						CRRDocument.DocumentType CRRType = crrDocument.LoadedXmlFileType();
						// When the file's type differs from the current document class, a matching
						// document object is created and the file is loaded a second time into it.
						if (CRRType != crrDocument.GetDocumentType())
						{
							switch (CRRType)
							{
								case CRRDocument.DocumentType.DT_RuleList:
									crrDocument = new CRRDocument_RuleList();
									enableRulesMenu(true);
									break;
								case CRRDocument.DocumentType.DT_AssetsWithTemplate:
									crrDocument = new CRRDocument_AssetsWithTemplate();
									enableRulesMenu(false);
									break;
								default:
									// An unrecognised type throws so the outer catch reports it;
									// the previously loaded content of the old object is left in
									// place.
									throw new Exception("Unknown Document type");
							}
							// If this second load fails, the error is shown and the new object is
							// redrawn as the untitled document it still is, with Save disabled.
							if (!(bLoaded = crrDocument.LoadXml(ofdSelectCRRXML.FileName, out sError)))
							{
								MessageBox.Show("There was an error opening the specified file:" + "\n\"" + sError + "\"",
									"File Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						// The filter is rebuilt after loading because it is built from the newly
						// loaded Dom, and the old filter's menu item is swapped out.
						updateGeofilter();
						// Only the file name, not the full path, is used for the title and the
						// tree root.
						string sDocName = Utilities.FileNameFromPath(ofdSelectCRRXML.FileName);
						updateDocumentName(bLoaded ? sDocName : crrDocument.GetDefaultName());
						// update the treeview
						updateTreeView();
						// Passing null clears the detail list without adding rows, so no row
						// refers to a node of the previous document.
						updateListControl(null);
						// Enable the ToolStripMenuItem_SaveFile
						ToolStripMenuItem_SaveFile.Enabled = bLoaded;
					}
					else
					{
						MessageBox.Show("There was an error opening the specified file:" + "\n\"" + sError + "\"",
							"File Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "File Open Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Used Save option: this tries to store the current document at the path that's
		/// been specified.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_SaveFile_Click(object sender, System.EventArgs e)
		{
			string sError;

			// Save relies on the path the document already holds; the Save menu item is only
			// enabled once such a path exists.
			if (!crrDocument.SaveXML(out sError))
			{
				MessageBox.Show(sErrorFollows + "\n\"" + sError + "\"\n" + sDataLossWarning, "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Saves the document after requesting file information.
		/// Also used by "Save Country As...", the country filter is passed
		/// so filtered elements will be omitted.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_SaveFileAs_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Default file name: with a country filter on, "RuleList-" plus the filter country
				// plus ".xml"; otherwise the current name, or "RuleList.xml" when the name is
				// empty.
				if (gfCountryFilter.Enabled)
					ofdSaveCRRXML.FileName = "RuleList-" + gfCountryFilter.FilterCountry + ".xml";
				else if (crrDocument.Name.Length > 0)
					ofdSaveCRRXML.FileName = crrDocument.Name;
				else
					ofdSaveCRRXML.FileName = "RuleList.xml";
				if(DialogResult.OK == ofdSaveCRRXML.ShowDialog())
				{
					// The document name is updated before saving, so the title shows the new name
					// even when the save then fails.
					updateDocumentName(ofdSaveCRRXML.FileName);

					string sError;
					// The filter is always passed; the document decides whether to omit filtered
					// elements based on its state. Save Country As shares this handler.
					if (crrDocument.SaveXmlAs(ofdSaveCRRXML.FileName, gfCountryFilter, out sError))
					{
						ToolStripMenuItem_SaveFile.Enabled = true;
					}
					else
					{
						MessageBox.Show("There was an error saving the document:" + "\n\"" + sError + "\"",
							"File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Save File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
		#region assets
		/// <summary>
		/// Adds an asset to the current document (if an assets exists, it is added to that particular
		/// assets element.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_NewAsset_Click(object sender, System.EventArgs e)
		{
			try
			{
				newAsset();
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "New Asset Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Checks for unsaved changes, requests a filename through OpenFileDialog, attempts to load a CSV document
		/// from the provided file. If successful, it asks for options (via the CSVOptions modal dialog), then 
		/// populates the system with the assets contained within. Otherwise, opens an error.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ImportAssets_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Importing assets also asks to discard unsaved changes first, even though the
				// assets are merged into the current document.
				if (confirmClose() && (DialogResult.OK == ofdSelectAssetCSV.ShowDialog() && (ofdSelectAssetCSV.CheckFileExists)))
				{
					using (CSVOptions csvo = new CSVOptions())
					{
						csvo.Filename = ofdSelectAssetCSV.FileName;
						// Nothing is imported when the options dialog is cancelled or yields zero
						// assets.
						if (DialogResult.OK == csvo.ShowDialog() && csvo.Assets.Count > 0)
						{
							if (crrDocument.ImportAssets(csvo.Assets))
							{
								updateTreeView();
							}
							else
							{
								MessageBox.Show("Assets were not imported.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Import Asset Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Requests a filename via SaveFileDialog, then exports document information as a csv file.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ExportAssets_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (DialogResult.OK == ofdSaveAssetXMLCSV.ShowDialog())
				{
					// FilterIndex is 1-based; index 1 is the XML entry of the dialog filter, so
					// true selects XML and index 2 selects CSV.
					if (!crrDocument.ExportAssets(ofdSaveAssetXMLCSV.FileName, ofdSaveAssetXMLCSV.FilterIndex == 1))
					{
						MessageBox.Show("Assets were not exported.", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region rules
		/// <summary>
		/// Adds a rule to the Rules list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_NewRule_Click(object sender, System.EventArgs e)
		{
			try
			{
				newRule();
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "New Rule Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Requests a filename via SaveFileDialog, then exports rules information as a rtx/xml file.
		/// Ignores filter status.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ExportRules_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Passing false means the export ignores any active country filter.
				exportRulesTemplate("Rules1.rtx", false);
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Export Rules Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Requests a filename via SaveFileDialog, then exports rules information as a rtx/xml file using
		/// any applicable filter.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ExportCountryRules_Click(object sender, EventArgs e)
		{
			try
			{
				// Default name example: with filter country "US" this is "Rules-US.rtx".
				string sFilename = "Rules-" + gfCountryFilter.FilterCountry + ".rtx";
				// The filter is applied only while it is enabled, even though the menu item is
				// normally off when it is not.
				exportRulesTemplate(sFilename, gfCountryFilter.Enabled);
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Export Country Rules Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Checks for unsaved changes.
		/// Requests a filename through OpenFileDialog.
		/// Checks to see if rules already exist, and asks if the new template will overwrite.
		/// Passes the filename and overwrite status to crrDocument.ImportRules
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ImportRules_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (confirmClose() && (DialogResult.OK == ofdSelectRulesXML.ShowDialog()) && (ofdSelectRulesXML.CheckFileExists))
				{
					// With no existing rules there is nothing to keep, so the import overwrites
					// without asking.
					bool overWrite = true;
					if (crrDocument.HasRules())
					{
						overWrite = DialogResult.Yes == MessageBox.Show("Do you wish to overwrite existing rules?", "Import options", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					}
					string sError;
					if (crrDocument.ImportRules(ofdSelectRulesXML.FileName, overWrite, out sError))
					{
						// The filter is disabled and rebuilt after import because the imported
						// rules may carry a different set of countries.
						gfCountryFilter.Enabled = false;
						updateGeofilter();
						updateTreeView();
					}
					else
					{
						MessageBox.Show("Rules were not imported for the following reason:\n" + sError,
							"Import Error",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Import Rules Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Helper function to export rules with an optional filter element.
		/// </summary>
		/// <param name="sFilename">String representing the beggining of the save filename</param>
		/// <param name="bFilter">optional parameter, determines if a filter should be applied and file references appropriately.</param>
		private void exportRulesTemplate(string sFilename, bool bFilter)
		{
			try
			{
				ofdSaveRulesXML.FileName = sFilename;
				if (DialogResult.OK == ofdSaveRulesXML.ShowDialog())
				{
					// Null tells the document not to filter; otherwise the current country filter
					// is passed through.
					if (!crrDocument.ExportRules(ofdSaveRulesXML.FileName, bFilter?gfCountryFilter:null))
					{
						MessageBox.Show("Rules were not exported.", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show("There was an error:" + "\n\"" + exX.Message + "\"", "File Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Helper function.
		/// Used to enable or disable controls
		/// that should only be used when a Country
		/// is displayed. Ex. Save As Country, Export Country rules.
		/// </summary>
		/// <param name="bEnable"></param>
		private void enableFilterMenuItems(bool bEnable)
		{
			// Both items only make sense while a country is selected, so they are toggled
			// together.
			ToolStripMenuItem_ExportCountryRules.Enabled = bEnable;
			ToolStripMenuItem_SaveCountryAs.Enabled = bEnable;
		}
		#endregion

		#region owner
		/// <summary>
		/// Checks for unsaved changes, requests a filename through OpenFileDialog, 
		/// passes the filename to crrDocument.ImportOwner().
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ImportOwner_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (confirmClose() && (DialogResult.OK == ofdSelectOwnerXML.ShowDialog()) && (ofdSelectOwnerXML.CheckFileExists))
				{
					if (crrDocument.ImportOwner(ofdSelectOwnerXML.FileName))
					{
						updateTreeView();
					}
					else
					{
						MessageBox.Show("Owner was not imported.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Import Owner Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Requests a filename via SaveFileDialog, then exports owner information as a otx/xml file.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ExportOwner_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (DialogResult.OK == ofdSaveOwnerXML.ShowDialog())
				{
					if (!crrDocument.ExportOwner(ofdSaveOwnerXML.FileName))
					{
						MessageBox.Show("Owner was not exported.", "Export Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Export Owner Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region Form Events
		/// <summary>
		/// Performs checks for unsaved changes before closing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CRRManager_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (!confirmClose())
			{
				// Cancelling the close keeps unsaved work when the user answers No.
				e.Cancel = true;
			}
		}
		/// <summary>
		/// Refreshes the details list to reflect a new selected node. Wraps a call to showNodeDetails()
		/// </summary>
		/// <param name="sender">Object that sent this event</param>
		/// <param name="e">TreeViewEventArgs</param>
		private void assetRulesTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			try
			{
				// AfterSelect may report a node that is not selected; in that case null is passed,
				// which clears the details.
				showNodeDetails(e.Node.IsSelected ? e.Node : null);
			}
			catch
			{
			}
		}
		/// <summary>
		/// When entering, and the tree has already been used, refreshes contents
		/// </summary>
		/// <param name="sender">Object that sent this event</param>
		/// <param name="e">TreeViewEventArgs</param>
		private void assetRulesTreeView_Enter(object sender, System.EventArgs e)
		{
			try
			{
				TreeNode tn = assetRulesTreeView.SelectedNode;
				if (null != tn)
				{
					// The details are refreshed only when the selection still matches the
					// remembered node, so values edited elsewhere are shown again on re-entry.
					if (tn == tnCurrentTreeNode)
					{
						showNodeDetails(tn.IsSelected ? tn : null);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Raised by the geofilter when the country changes; the filter state decides whether the
		/// country menu items are usable, and the tree is redrawn with the new filter.
		/// </summary>
		private void ToolStripMenuItem_OnCountryChanged(object sender, Geofilter.GeofilterChangedEventArgs e)
		{
			try
			{
				enableFilterMenuItems(e.FilterState);
				// view has changed, tell it to update
				updateTreeView();
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Country Changed Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Opens the XML Validation Modal Dialog
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ValidateXML_Click(object sender, EventArgs e)
		{
			try
			{
				using (ValidateXmlDlg validateDlg = new ValidateXmlDlg(ref crrDocument))
					validateDlg.ShowDialog();
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Validate XML Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Performs actions necessary when the tool is swapped to Baseline mode.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ModeBaseline_Click(object sender, EventArgs e)
		{
			try
			{
				// The mode is switched before the redraw so node colouring and fonts reflect the
				// new mode.
				setStatusBaseline(true);	
				TreeNode tn = tnCurrentTreeNode;
				// The XmlNode behind the selection is kept because updateTreeView discards every
				// TreeNode, and the selection is found again by that node afterwards.
				CRRXmlRule xcrrNode = (null != tn) ? tn.Tag as CRRXmlRule : null;
				updateTreeView();
				// When the node is no longer in the tree, the lookup returns null and the
				// selection is cleared.
				tnCurrentTreeNode = (null != xcrrNode) ? XmlNode2TreeNode(xcrrNode.XmlNode) : null;
				assetRulesTreeView.SelectedNode = tnCurrentTreeNode;
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Baseline Mode Change Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Performs actions necessary when the tool is swapped to Full Mode.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_ModeFull_Click(object sender, EventArgs e)
		{
			try
			{
				// Mirrors the baseline handler, with full mode turned on.
				setStatusBaseline(false);
				TreeNode tn = tnCurrentTreeNode;
				CRRXmlRule xcrrNode = (null != tn) ? tn.Tag as CRRXmlRule : null;
				updateTreeView();
				tnCurrentTreeNode = (null != xcrrNode) ? XmlNode2TreeNode(xcrrNode.XmlNode) : null;
				assetRulesTreeView.SelectedNode = tnCurrentTreeNode;
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "Full Mode Change Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Opens the About modal dialog.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripMenuItem_About_Click(object sender, EventArgs e)
		{
			try
			{
				using (AboutDlg aboutDlg = new AboutDlg())
					aboutDlg.ShowDialog();
			}
			catch (Exception exX)
			{
				MessageBox.Show(sErrorFollows + "\n\"" + exX.Message + "\"\n" + sDataLossWarning, "About Dialog Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Exits this tool.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StripMenuItem_ExitTool_Click(object sender, System.EventArgs e)
		{
			// confirmClose is asked here and the document is marked saved on Yes, so the
			// FormClosing check that follows passes without a second prompt.
			if (confirmClose())
			{
				crrDocument.Saved = true;
				this.Close();
			}
		}

		#endregion

		#region Trees
		/// <summary>
		/// Sets the document name and shows it in the window title.
		/// </summary>
		/// <param name="sName"></param>
		private void updateDocumentName(string sName)
		{
			crrDocument.Name = sName;
			// Example title: "Content Recognition Rules - RuleList.xml".
			this.Text = sBaseWindowName + " - " + crrDocument.Name;
		}
		/// <summary>
		/// Opens a dialog indicating unsaved progress exists, if necessary.
		/// </summary>
		/// <returns>If true, no unsaved changes pending. Control may proceed.</returns>
		private bool confirmClose()
		{
			// Answering Yes leaves the Saved flag as it is, so a file or options dialog that the
			// user cancels afterwards keeps the document unsaved.
			if (!crrDocument.Saved)
			{
				return (DialogResult.Yes == MessageBox.Show("The current document is unsaved. Are you sure you want to continue?",
					"Confirm Document Close", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
			}
			return true;
		}
		/// <summary>
		/// Wipes the existing tree and starts with the root element. Creates a copy
		/// of the document informaiton saved by the Document object. 
		/// </summary>
		private void updateTreeView()
		{
			// All tree nodes are discarded, so any stored TreeNode reference, including
			// tnCurrentTreeNode, becomes invalid and is reset here.
			assetRulesTreeView.Nodes.Clear();
			tnCurrentTreeNode = null;

			XmlDocument xmlDom = crrDocument.Dom;

			if (null != xmlDom)
			{
				// The root tree node carries only the document name and has no tag;
				// showNodeDetails clears the details for nodes without a parent.
				assetRulesTreeView.Nodes.Add(new TreeNode(crrDocument.Name));

				// The document element becomes the single child of the root, with its children
				// filtered by country.
				addNodeList(crrDocument.GetChildNodes(), crrDocument.Dom.DocumentElement);

				assetRulesTreeView.ExpandAll();
			}
		}
		/// <summary>
		/// Adds a XmlNode to the root of the tree.
		/// Used to add expanded "root" elements (Ex. all RuleLists).
		/// </summary>
		/// <param name="xmlNewNodeList">List of children to populate the expanded element.</param>
		/// <param name="xmlNewNode">Expanded element name.</param>
		/// <returns>The new parent node that was generated.</returns>
		private TreeNode addNodeList(XmlNodeList xmlNewNodeList, XmlNode xmlNewNode)
		{
			// New content always goes under the last top-level tree node, which is the
			// document-name node added just before this call.
			int iLastNode = assetRulesTreeView.Nodes.Count - 1;
			if (iLastNode >= 0)
			{
				TreeNode tnTemp = assetRulesTreeView.Nodes[iLastNode];
				string sNodeText = xmlNewNode.Name;
				sNodeText += buildAttributeName(xmlNewNode);
				// No need to populate information here since this
				// is expanded list with no data of its own. If an
				// administrator wishes to see information about this,
				// they need to look at a child element (Ex: RuleLists
				// has no data, but each RuleList may contain data).
				TreeNode tnCreatedNode = new TreeNode(sNodeText);
                // Even this container node gets a rule tag so treeNode2XmlNode and the details
                // view can resolve it.
                tnCreatedNode.Tag = crrDocument.CreateXmlRule(xmlNewNode);
				tnTemp.Nodes.Add(tnCreatedNode);
				// Populate the tree with the nodes who have data
				foreach (XmlNode xnTemp in xmlNewNodeList)
				{
					// Nodes the geofilter excludes are not drawn, but they remain in the document.
					if(!gfCountryFilter.FilterXmlNode(xnTemp))
						addToTreeNode(tnCreatedNode, xnTemp, true);
				}
				return tnCreatedNode;
			}

			return null;
		}
		/// <summary>
		/// Adds a list of nodes to a specified TreeNode object. A wrapper
		/// to addToTreeNode.
		/// </summary>
		/// <param name="treeParent">This node will get the new list appended</param>
		/// <param name="xmlNewNodeList">This list will get appended to the tree</param>
		/// <param name="bAdd"></param>
		private void addNodeList(TreeNode treeParent, XmlNodeList xmlNewNodeList,
			bool bAdd)
		{
			// A null parent makes this a no-op rather than an error.
			if (null != treeParent)
			{
				foreach (XmlNode xnTemp in xmlNewNodeList)
				{
					addToTreeNode(treeParent, xnTemp, bAdd);
				}
			}
		}
		/// <summary>
		/// Updates the text of a particular node, ensures that the node is expanded
		/// </summary>
		/// <param name="inTreeNode">TreeNode being updated.</param>
		private void updateTreeNode(TreeNode inTreeNode)
		{ 
			// The document root element is skipped, so its display text keeps the namespace and
			// schema attributes out.
			if (!Utilities.PrefixMatch(crrDocument.GetRootNodeName(), inTreeNode.Text))
			{
				XmlNode xmlNode = treeNode2XmlNode(inTreeNode);

				if (null != xmlNode)
				{
					// Text nodes are shown by their value; elements by name plus attributes.
					if ("#text" == xmlNode.Name)
					{
						inTreeNode.Text = xmlNode.Value;
					}
					else
					{
						string sNodeText = xmlNode.Name;
						sNodeText += buildAttributeName(xmlNode);
						inTreeNode.Text = sNodeText;
					}
					inTreeNode.ExpandAll();
				}
			}
		}
		/// <summary>
		/// navigates this tool to a specified xml element. Best used for
		/// faster access to specific elements than traveling node-by-node.
		/// </summary>
		/// <param name="xmlNode">XmlNode being navigated to.</param>
		/// <returns>False => node did not affect/not found. True => node found and selected for viewing.</returns>
		private bool navigateToXmlNode(XmlNode xmlNode)
		{
			// The search visits every tree node, so cost grows with tree size; a node hidden by
			// the filter is not found and the selection becomes null.
			assetRulesTreeView.SelectedNode = findTreeNode(xmlNode);
			tnCurrentTreeNode = assetRulesTreeView.SelectedNode;

			return (null != assetRulesTreeView.SelectedNode);
		}
		/// <summary>
		/// Builds a stack of element names, starting with the given name and
		/// followed by the names of the currently selected node and its parents.
		/// </summary>
		/// <param name="sName">Name of the new element, may be empty.</param>
		/// <returns>Stack of names, the outermost parent on top.</returns>
		private Stack buildLineageNameList(string sName)
		{
			Stack sLineage = new Stack();
			// An empty name is not pushed, so the stack then holds only the lineage of the
			// selected node.
			if (sName.Length > 0)
			{
				sLineage.Push(sName);
			}
			XmlNode xmlNode = treeNode2XmlNode(tnCurrentTreeNode);
			if (null != xmlNode)
			{
				// The loop stops before the document node, whose ParentNode is null, so the stack
				// holds element names only. Example: selected Rule under RuleList, name "Text"
				// gives top-to-bottom RuleList, Rule, Text.
				while (null != xmlNode.ParentNode)
				{
					sLineage.Push(xmlNode.Name);
					xmlNode = xmlNode.ParentNode;
				}
			}
			return sLineage;
		}
		/// <summary>
		/// Helper function for creating a new XML element. Considers currently selected tree node
		/// when creating a chain of elements.
		/// </summary>
		/// <param name="nodeName">New element name.</param>
		/// <returns>Newly created XmlNode.</returns>
		private XmlNode createNode(string nodeName)
		{
			// The lineage is built from tnCurrentTreeNode, so the correct parent must be selected
			// before this is called.
			Stack sTemp = buildLineageNameList(nodeName);   // Generate a stack of names representing this (new) node's parents
			RulesValidator.RVItem rvSearch = crrDocument.RulesValidator.FindRulesItem(sTemp);  // Find the rule representing this parents structure
			XmlNode parentNode = treeNode2XmlNode(tnCurrentTreeNode);
			if (null != parentNode)
			{
                // The parent's tag must be a CRRXmlRule here; a tree node without one would not
                // have produced a non-null parentNode.
                CRRXmlRule crrParentRule = tnCurrentTreeNode.Tag as CRRXmlRule;
				XmlNode newNode = crrDocument.CreateXmlChildNode(parentNode, crrParentRule.Rule, rvSearch);
				// The parent's parent text is refreshed because it may show attributes or values
				// that change with the new child.
				updateTreeNode(tnCurrentTreeNode.Parent);
				addToTreeNode(tnCurrentTreeNode, newNode, true);
				return newNode;
			}

			return null;
		}
		/// <summary>
		/// Removes an element from the current document, and removes
		/// the element from the visible treeview.
		/// </summary>
		/// <param name="xmlNode"></param>
		private void removeNode(XmlNode xmlNode)
		{
			if (null != xmlNode)
			{
				// The tree node is removed before the XML node; findTreeNode resolves by matching
				// tags, so it has to run while the tree still holds the node.
				TreeNode tnRemove = findTreeNode(xmlNode);
				if (null != tnRemove)
				{
					tnRemove.Remove();
				}
				crrDocument.RemoveXmlNode(xmlNode);
			}
		}
		/// <summary>
		/// Adds an attribute to the node currently selected, updates the visual tree to match.
		/// </summary>
		/// <param name="sAttributeName">Name of the new attribute being added.</param>
		private void addAttribute(string sAttributeName)
		{
			XmlNode xmlNode = treeNode2XmlNode(tnCurrentTreeNode);
			// The tree text is rebuilt from the node afterwards so the new attribute shows in the
			// tree at once.
			crrDocument.AddXmlNodeAttribute(xmlNode, sAttributeName);

			string sNodeText = xmlNode.Name;
			sNodeText += buildAttributeName(xmlNode);
			tnCurrentTreeNode.Text = sNodeText;
		}
		/// <summary>
		/// Removes an attribute from the node selected, updates the visual tree to match the change.
		/// </summary>
		/// <param name="sAttributeName">Name of the attribute being deleted.</param>
		private void removeNodeAttribute(string sAttributeName)
		{
			XmlNode xmlNode = treeNode2XmlNode(tnCurrentTreeNode);
			// Same pattern as addAttribute: change the document first, then rebuild the display
			// text.
			crrDocument.RemoveXmlNodeAttribute(xmlNode, sAttributeName);

			string sNodeText = xmlNode.Name;
			sNodeText += buildAttributeName(xmlNode);
			tnCurrentTreeNode.Text = sNodeText;
		}
		/// <summary>
		/// Helper function for adding a single node to a TreeNode object.  Also, if the
		/// XmlNode being added has children, this method calls itself to add all children.
		/// </summary>
		/// <param name="tNode">This tree node will get the new element appended</param>
		/// <param name="xmlNode">This element will get appended to the tree</param>
		/// <param name="bAdd">If true, append the new nested node to the end of the list, else insert at list beginning.</param>
		private void addToTreeNode(TreeNode tNode, XmlNode xmlNode, bool bAdd)
		{
			if ((null != tNode) && (null != xmlNode))
			{
				// Nodes with children become expandable branches and are filled by recursion;
				// leaves go to the else branch.
				if (xmlNode.HasChildNodes)
				{
					string sNodeText = xmlNode.Name;
					sNodeText += buildAttributeName(xmlNode);
					TreeNode tmpNode = new TreeNode(sNodeText);
                    CRRXmlRule crrXMLRule = crrDocument.CreateXmlRule(xmlNode);
                    tmpNode.Tag = crrXMLRule;
					// Set the font to italic and dark red if the item can't be edited
                    if (null == crrXMLRule.Rule || !crrDocument.ModeMatch(crrXMLRule.Rule))
					{
						// Text nodes are never highlighted, even when they have no rule of their
						// own.
						if (xmlNode.Name != "#text")
						{
							tmpNode.ForeColor = Color.DarkRed;
							tmpNode.NodeFont = fontNotEditable;
						}
					}

					// bAdd false puts the node first among its siblings; the recursive calls below
					// always append to keep document order.
					if (bAdd)
					{
						tNode.Nodes.Add(tmpNode);
					}
					else
					{
						tNode.Nodes.Insert(0, tmpNode);
					}
					tNode.Expand();

					XmlNodeList nodesInThisNode = xmlNode.ChildNodes;

					// Call itself, to populate any nested elements
					foreach (XmlNode xnTemp in nodesInThisNode)
					{
						addToTreeNode(tmpNode, xnTemp, true);
					}
				}
				else
				{
					// A text leaf shows its value; other leaves show their name.
					string sNodeText = (XmlNodeType.Text == xmlNode.NodeType) ? xmlNode.Value : xmlNode.Name;
					sNodeText += buildAttributeName(xmlNode);
					TreeNode tmpNode = new TreeNode(sNodeText);
                    CRRXmlRule crrXmlRule = crrDocument.CreateXmlRule(xmlNode);
                    tmpNode.Tag = crrXmlRule;
					// Set the font to italic and dark red if the item can't be edited
                    if (null == crrXmlRule.Rule || !crrDocument.ModeMatch(crrXmlRule.Rule))
					{
						if (xmlNode.Name != "#text")
						{
                            tmpNode.ForeColor = Color.DarkRed;
                            tmpNode.NodeFont = fontNotEditable;
						}
					}
					// Leaves are always appended; bAdd only affects the branch case.
					tNode.Nodes.Add(tmpNode);
					tNode.Expand();
				}
			}
		}
		/// <summary>
		/// Builds the attribute text shown for a specified node.
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <returns></returns>
		private string buildAttributeName(XmlNode xmlNode)
		{
			string sAttributeName = "";
			if (null != xmlNode.Attributes)
			{
				foreach (XmlAttribute xmlTemp in xmlNode.Attributes)
				{
					// Namespace and schema location attributes of the root element are not listed
					if (!Utilities.PrefixMatch(crrDocument.GetRootNodeName(), xmlNode.Name) ||
						(!Utilities.PrefixMatch("xmlns", xmlTemp.Name)
						&& !("schemaLocation" == xmlTemp.Name)))
					{
						sAttributeName += " " + xmlTemp.Name;
						sAttributeName += "=" + "\"";
						sAttributeName += xmlTemp.Value;
						sAttributeName += "\"";
					}
				}
			}
			return sAttributeName;
		}
		/// <summary>
		/// Returns a TreeNode corresponding to a given XmlNode, null if not found
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <returns></returns>
		private TreeNode findTreeNode(XmlNode xmlNode)
		{
			foreach (TreeNode tn in assetRulesTreeView.Nodes)
			{
				TreeNode tnFind = findTreeNode(xmlNode, tn); 
				if(null != tnFind)
				{
					return tnFind;
				}
			}
			return null;
		}
		/// <summary>
		/// Helper function for finding Nodes.
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <param name="startTreeNode"></param>
		/// <returns></returns>
		private TreeNode findTreeNode(XmlNode xmlNode, TreeNode startTreeNode)
		{
			if ((null == startTreeNode) || (null == xmlNode))
			{
				return null;
			}
			// Matching is by object identity of the XmlNode stored in the tag, not by name or
			// content.
			if (xmlNode == treeNode2XmlNode(startTreeNode))
			{
				return startTreeNode;
			}
			foreach (TreeNode tn in startTreeNode.Nodes)
			{
				TreeNode tnFind = findTreeNode(xmlNode, tn);
				if(null != tnFind)
				{
					return tnFind;
				}
			}
			return null;
		}
		/// <summary>
		/// Wrapper for adding a Rule to the applicable collection.
		/// </summary>
		private void newRule()
		{
			XmlNode xmlNode = crrDocument.NewRule();
			if (null != xmlNode)
			{
				// Assumes the tree has its root node; with an empty tree, Nodes[0] throws and the
				// click handler reports the error.
				foreach (TreeNode tn in assetRulesTreeView.Nodes[0].Nodes)
				{
					// Prefix matching allows the node text to carry attributes after the element
					// name.
					if (Utilities.PrefixMatch("RuleList", tn.Text))
					{
						addToTreeNode(tn, xmlNode, true);
						navigateToXmlNode(xmlNode);
						// Only the first matching RuleList receives the new rule.
						break;
					}
				}
			}
		}
		/// <summary>
		/// Wrapper for adding an Asset to the applicable collection. Subroutine for
		/// creating an AssetList list if none exist will be called if needed.
		/// </summary>
		private void newAsset()
		{
			// An AssetList is created first when none exists, so the asset below always has a
			// parent to go under.
			if (!crrDocument.HasAssetList())
			{
				foreach (TreeNode tn in assetRulesTreeView.Nodes[0].Nodes)
				{
					if (Utilities.PrefixMatch(crrDocument.GetRootNodeName(), tn.Text))
					{
						addToTreeNode(tn, crrDocument.NewAssetList(), true);
					}
				}
			}
			XmlNode xmlNode = crrDocument.NewAsset();
			if (null != xmlNode)
			{
				foreach (TreeNode tnc in assetRulesTreeView.Nodes[0].Nodes)
				{
					if (Utilities.PrefixMatch(crrDocument.GetRootNodeName(), tnc.Text))
					{
						foreach (TreeNode tn in tnc.Nodes)
						{
							// An exact text match is used here, so an AssetList whose text shows
							// attributes would not receive the new asset.
							if ("AssetList" == tn.Text)
							{
								addToTreeNode(tn, xmlNode, true);
								navigateToXmlNode(xmlNode);
								break;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Adds a group specified by the rules to the document.
		/// </summary>
		/// <param name="AssetNode">The asset object being admin'd</param>
		private void newGroup(XmlNode AssetNode)
		{
			XmlNode incomingNode = crrDocument.NewGroup(AssetNode);
			// The group is added under the selected tree node, so the Asset node must be selected
			// when this runs.
			addToTreeNode(tnCurrentTreeNode, incomingNode, true);
			assetRulesTreeView.ExpandAll();
			navigateToXmlNode(incomingNode);
		}
		/// <summary>
		/// Adds a country to the applicable collection. Subroutine for creating
		/// a new countrylist will be called if needed.
		/// </summary>
		/// <param name="GeographyNode">A CountryList element, that will not generate if none exists</param>
		private void newCountry(XmlNode GeographyNode)
		{
			// The filter is switched off first so the new country is never hidden by the current
			// filter before it can be selected.
			if (gfCountryFilter.Enabled)
			{
				gfCountryFilter.Enabled = false;
				updateTreeView();
				// The rebuild discards every TreeNode, so the Geography or CountryList node is
				// found again in the new tree.
				tnCurrentTreeNode = XmlNode2TreeNode(GeographyNode);
			}
			XmlNode incomingNode = crrDocument.NewCountry(GeographyNode);
			// tnCurrentTreeNode is the Geography or CountryList node that receives the country.
			addToTreeNode(tnCurrentTreeNode, incomingNode, true);
			assetRulesTreeView.ExpandAll();
			navigateToXmlNode(incomingNode);

			// this is a special case where the geofilter needs to be
			// updated, but the treeview shouldn't be updated
			updateGeofilter();
		}
		/// <summary>
		/// Handles the recursion required to remove a node (and its associated children)
		/// from the end document, and from the current tree view.
		/// </summary>
		/// <param name="tnDelete">The node to delete.</param>
		private void deleteTreeNode(TreeNode tnDelete)
		{
			if (null != tnDelete)
			{
				XmlNode xmlNode = treeNode2XmlNode(tnDelete);
				if (null != xmlNode)
				{
					// Removing the XML node also removes its children from the document.
					crrDocument.RemoveXmlNode(xmlNode);
				}
				// The tree node is removed along with its subtree.
				tnDelete.Remove();
			}
		}
		#endregion
		#region helper functions
		/// <summary>
		/// Adjusts Labels and Menu Items to reflect whether or not the
		/// document is in "Baseline" mode.
		/// </summary>
		/// <param name="bBaseline">If true, baseline mode is being activated</param>
		private void setStatusBaseline(bool bBaseline)
		{
			// The document mode is set first; ModeMatch and option lists read it when the tree and
			// details are drawn.
			crrDocument.FullVersionMode = !bBaseline;
			// Radio buttons (toolstripmenuitems) to indicate the current mode of the administrator tool.
			ToolStripMenuItem_ModeBaseline.Checked = bBaseline;
			ToolStripMenuItem_ModeFull.Checked = !bBaseline;
			// Show the current mode in the status bar.
			foreach (ToolStripItem item in statusBarStrip.Items)
			{
				// Every status label in the strip gets the mode text; the strip holds only one
				// label.
				ToolStripStatusLabel label = item as ToolStripStatusLabel;
				if (null != label)
				{
					label.Text = bBaseline ? "Baseline Mode" : "Full Mode";
				}
			}
		}
		/// <summary>
		/// Converts an XmlNode tag on a populated TreeNode to an XmlNode object.
		/// </summary>
		/// <param name="inTreeNode">Node being retrieved.</param>
		/// <returns></returns>
		private XmlNode treeNode2XmlNode(TreeNode inTreeNode)
		{
			if (null != inTreeNode)
			{
                CRRXmlRule inStruct = inTreeNode.Tag as CRRXmlRule;
                // A node without a CRRXmlRule tag, such as the document-name root, yields null.
                if(null != inStruct)
					return inStruct.XmlNode;
			}
			return null;
		}
        /// <summary>
        /// Maps an XmlNode to its TreeNode in the tree
        /// </summary>
        /// <param name="inXmlNode">XmlNode being searched for</param>
        /// <returns>Corresponding TreeNode, null if not found</returns>
        private TreeNode XmlNode2TreeNode(XmlNode inXmlNode)
        {
            return findChildTreeNode(assetRulesTreeView.Nodes, inXmlNode);
        }
        /// <summary>
        /// Recursive helper function for XmlNode2TreeNode().
        /// </summary>
        /// <param name="inNodes">TreeNodeCollection</param>
        /// <param name="inXmlNode">XmlNode being searched for.</param>
        /// <returns>Corresponding TreeNode, null if not found.</returns>
        private TreeNode findChildTreeNode(TreeNodeCollection inNodes, XmlNode inXmlNode)
        {
            foreach(TreeNode tn in inNodes)
            {
                // Depth-first: a node is checked before its children, so the first match in tree
                // order is returned.
                if (matchTreeXml(tn, inXmlNode))
                   return tn;
                TreeNode tnFound = findChildTreeNode(tn.Nodes, inXmlNode);
                if (null != tnFound)
                    return tnFound;
            }
            return null;
        }
        /// <summary>
        /// Helper function for XmlNode2TreeNode();
        /// </summary>
        /// <param name="inTreeNode"></param>
        /// <param name="inXmlNode"></param>
        /// <returns></returns>
        private bool matchTreeXml(TreeNode inTreeNode, XmlNode inXmlNode)
        {
            if (null != inTreeNode)
            {
                CRRXmlRule inStruct = inTreeNode.Tag as CRRXmlRule;
                if (null != inStruct && inXmlNode == inStruct.XmlNode)
                    return true;
            }
            return false;
        }
		/// <summary>
		/// Enables/Disables menu features appropriate to accessing the
		/// Rules data.
		/// </summary>
		/// <param name="bEnable"></param>
		private void enableRulesMenu(bool bEnable)
		{
			ToolStripMenuItem_NewRule.Enabled = bEnable;
			ToolStripMenuItem_ImportRules.Enabled = bEnable;
			ToolStripMenuItem_ExportRules.Enabled = bEnable;
			ToolStripMenuItem_ExportCountryRules.Enabled &= bEnable;
			// ExportCountryRules is disabled with the others, but it is never enabled here;
			// enableFilterMenuItems turns it on.
			ToolStripMenuItem_ViewCountry.Enabled = bEnable;
		}
		/// <summary>
		/// Creates a new geofilter based on the current document
		/// </summary>
		private void updateGeofilter()
		{
			// update the filter based on the document currently
			// in memory
			if (null != crrDocument.Dom)
			{
				// A new filter is built on every document change because it holds the current Dom;
				// the old filter's event handler stays attached to the old object.
				gfCountryFilter = new Geofilter(crrDocument.Dom, crrDocument.NameSpaceManager);
				gfCountryFilter.OnGeofilterChanged += new Geofilter.GeofilterChangedEventHandler(ToolStripMenuItem_OnCountryChanged);
				for (int i = 0; i < rulesToolStripMenuItem.DropDownItems.Count; ++i)
				{
					// The existing View Country entry is found by its visible text, so that text
					// and the filter menu's text must keep matching for the old entry to be
					// replaced.
					if (rulesToolStripMenuItem.DropDownItems[i].Text == "&View Country")
					{
						rulesToolStripMenuItem.DropDownItems.RemoveAt(i);
						break;
					}
				}
				// The filter's menu is appended at the end of the Rules menu in place of the
				// removed entry.
				rulesToolStripMenuItem.DropDownItems.Add(gfCountryFilter.Menu);
			}
		}
		#endregion



	}
}
