namespace CRR_Manager
{
	partial class CRRManager
	{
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CRRManager));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_NewFile = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_NewAssetListTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_OpenFile = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_SaveFile = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_SaveFileAs = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_SaveCountryAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.StripMenuItem_ExitTool = new System.Windows.Forms.ToolStripMenuItem();
			this.assetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_NewAsset = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_ImportAssets = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ExportAssets = new System.Windows.Forms.ToolStripMenuItem();
			this.rulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_NewRule = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_ImportRules = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ExportRules = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ExportCountryRules = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_ViewCountry = new System.Windows.Forms.ToolStripMenuItem();
			this.ownerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ImportOwner = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ExportOwner = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ModeBaseline = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ModeFull = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItem_ValidateXML = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItem_About = new System.Windows.Forms.ToolStripMenuItem();
			this.ofdSelectCRRXML = new System.Windows.Forms.OpenFileDialog();
			this.ofdSaveCRRXML = new System.Windows.Forms.SaveFileDialog();
			this.assetRulesTreeView = new System.Windows.Forms.TreeView();
			this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
			this.detailsPanelSplitContainer = new System.Windows.Forms.SplitContainer();
			this.detailsPanel1ListView = new EnhancedControlLibrary.EnhancedListView();
			this.detailsPanel2RichTextBox = new System.Windows.Forms.RichTextBox();
			this.selectedItemTypeLabel = new System.Windows.Forms.Label();
			this.statusBarStrip = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.ofdSelectOwnerXML = new System.Windows.Forms.OpenFileDialog();
			this.ofdSaveOwnerXML = new System.Windows.Forms.SaveFileDialog();
			this.ofdSelectAssetCSV = new System.Windows.Forms.OpenFileDialog();
			this.ofdSaveRulesXML = new System.Windows.Forms.SaveFileDialog();
			this.ofdSelectRulesXML = new System.Windows.Forms.OpenFileDialog();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.ofdSaveAssetXMLCSV = new System.Windows.Forms.SaveFileDialog();
			this.menuStrip1.SuspendLayout();
			this.mainSplitContainer.Panel1.SuspendLayout();
			this.mainSplitContainer.Panel2.SuspendLayout();
			this.mainSplitContainer.SuspendLayout();
			this.detailsPanelSplitContainer.Panel1.SuspendLayout();
			this.detailsPanelSplitContainer.Panel2.SuspendLayout();
			this.detailsPanelSplitContainer.SuspendLayout();
			this.statusBarStrip.SuspendLayout();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.assetToolStripMenuItem,
				this.rulesToolStripMenuItem,
				this.ownerToolStripMenuItem,
				this.optionsToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(633, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_NewFile,
				this.ToolStripMenuItem_NewAssetListTemplate,
				this.toolStripSeparator1,
				this.ToolStripMenuItem_OpenFile,
				this.ToolStripMenuItem_SaveFile,
				this.ToolStripMenuItem_SaveFileAs,
				this.ToolStripMenuItem_SaveCountryAs,
				this.toolStripSeparator2,
				this.StripMenuItem_ExitTool});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// ToolStripMenuItem_NewFile
			// 
			this.ToolStripMenuItem_NewFile.Image = global::CRR_Manager.Properties.Resources.new1;
			this.ToolStripMenuItem_NewFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_NewFile.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_NewFile.Name = "ToolStripMenuItem_NewFile";
			this.ToolStripMenuItem_NewFile.Size = new System.Drawing.Size(204, 32);
			this.ToolStripMenuItem_NewFile.Text = "&New RuleList";
			this.ToolStripMenuItem_NewFile.Click += new System.EventHandler(this.ToolStripMenuItem_NewRuleList_Click);
			// 
			// ToolStripMenuItem_NewAssetListTemplate
			// 
			this.ToolStripMenuItem_NewAssetListTemplate.Image = global::CRR_Manager.Properties.Resources.new1;
			this.ToolStripMenuItem_NewAssetListTemplate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_NewAssetListTemplate.Name = "ToolStripMenuItem_NewAssetListTemplate";
			this.ToolStripMenuItem_NewAssetListTemplate.Size = new System.Drawing.Size(204, 32);
			this.ToolStripMenuItem_NewAssetListTemplate.Text = "New AssetsWithTemplate";
			this.ToolStripMenuItem_NewAssetListTemplate.Click += new System.EventHandler(this.ToolStripMenuItem_NewAssetsWithTemplate_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(201, 6);
			// 
			// ToolStripMenuItem_OpenFile
			// 
			this.ToolStripMenuItem_OpenFile.Image = global::CRR_Manager.Properties.Resources.folder1;
			this.ToolStripMenuItem_OpenFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_OpenFile.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_OpenFile.Name = "ToolStripMenuItem_OpenFile";
			this.ToolStripMenuItem_OpenFile.Size = new System.Drawing.Size(204, 32);
			this.ToolStripMenuItem_OpenFile.Text = "&Open...";
			this.ToolStripMenuItem_OpenFile.Click += new System.EventHandler(this.ToolStripMenuItem_OpenFile_Click);
			// 
			// ToolStripMenuItem_SaveFile
			// 
			this.ToolStripMenuItem_SaveFile.Image = global::CRR_Manager.Properties.Resources.save1;
			this.ToolStripMenuItem_SaveFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_SaveFile.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_SaveFile.Name = "ToolStripMenuItem_SaveFile";
			this.ToolStripMenuItem_SaveFile.Size = new System.Drawing.Size(204, 32);
			this.ToolStripMenuItem_SaveFile.Text = "&Save";
			this.ToolStripMenuItem_SaveFile.Click += new System.EventHandler(this.ToolStripMenuItem_SaveFile_Click);
			// 
			// ToolStripMenuItem_SaveFileAs
			// 
			this.ToolStripMenuItem_SaveFileAs.Image = global::CRR_Manager.Properties.Resources.saveas;
			this.ToolStripMenuItem_SaveFileAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_SaveFileAs.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_SaveFileAs.Name = "ToolStripMenuItem_SaveFileAs";
			this.ToolStripMenuItem_SaveFileAs.Size = new System.Drawing.Size(204, 32);
			this.ToolStripMenuItem_SaveFileAs.Text = "Save &As...";
			this.ToolStripMenuItem_SaveFileAs.Click += new System.EventHandler(this.ToolStripMenuItem_SaveFileAs_Click);
			// 
			// ToolStripMenuItem_SaveCountryAs
			// 
			this.ToolStripMenuItem_SaveCountryAs.Enabled = false;
			this.ToolStripMenuItem_SaveCountryAs.Image = global::CRR_Manager.Properties.Resources.saveas;
			this.ToolStripMenuItem_SaveCountryAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_SaveCountryAs.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_SaveCountryAs.Name = "ToolStripMenuItem_SaveCountryAs";
			this.ToolStripMenuItem_SaveCountryAs.Size = new System.Drawing.Size(204, 32);
			this.ToolStripMenuItem_SaveCountryAs.Text = "Save &Country As...";
			this.ToolStripMenuItem_SaveCountryAs.Click += new System.EventHandler(this.ToolStripMenuItem_SaveFileAs_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(201, 6);
			// 
			// StripMenuItem_ExitTool
			// 
			this.StripMenuItem_ExitTool.Image = global::CRR_Manager.Properties.Resources.close1;
			this.StripMenuItem_ExitTool.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.StripMenuItem_ExitTool.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.StripMenuItem_ExitTool.Name = "StripMenuItem_ExitTool";
			this.StripMenuItem_ExitTool.Size = new System.Drawing.Size(204, 32);
			this.StripMenuItem_ExitTool.Text = "E&xit";
			this.StripMenuItem_ExitTool.Click += new System.EventHandler(this.StripMenuItem_ExitTool_Click);
			// 
			// assetToolStripMenuItem
			// 
			this.assetToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_NewAsset,
				this.toolStripSeparator6,
				this.ToolStripMenuItem_ImportAssets,
				this.ToolStripMenuItem_ExportAssets});
			this.assetToolStripMenuItem.Name = "assetToolStripMenuItem";
			this.assetToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
			this.assetToolStripMenuItem.Text = "&Assets";
			// 
			// ToolStripMenuItem_NewAsset
			// 
			this.ToolStripMenuItem_NewAsset.Image = global::CRR_Manager.Properties.Resources.newrule;
			this.ToolStripMenuItem_NewAsset.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_NewAsset.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_NewAsset.Name = "ToolStripMenuItem_NewAsset";
			this.ToolStripMenuItem_NewAsset.Size = new System.Drawing.Size(133, 32);
			this.ToolStripMenuItem_NewAsset.Text = "&New Asset";
			this.ToolStripMenuItem_NewAsset.Click += new System.EventHandler(this.ToolStripMenuItem_NewAsset_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(130, 6);
			// 
			// ToolStripMenuItem_ImportAssets
			// 
			this.ToolStripMenuItem_ImportAssets.Image = global::CRR_Manager.Properties.Resources.folder1;
			this.ToolStripMenuItem_ImportAssets.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ImportAssets.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ImportAssets.Name = "ToolStripMenuItem_ImportAssets";
			this.ToolStripMenuItem_ImportAssets.Size = new System.Drawing.Size(133, 32);
			this.ToolStripMenuItem_ImportAssets.Text = "&Import...";
			this.ToolStripMenuItem_ImportAssets.Click += new System.EventHandler(this.ToolStripMenuItem_ImportAssets_Click);
			// 
			// ToolStripMenuItem_ExportAssets
			// 
			this.ToolStripMenuItem_ExportAssets.Image = global::CRR_Manager.Properties.Resources.save1;
			this.ToolStripMenuItem_ExportAssets.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ExportAssets.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ExportAssets.Name = "ToolStripMenuItem_ExportAssets";
			this.ToolStripMenuItem_ExportAssets.Size = new System.Drawing.Size(133, 32);
			this.ToolStripMenuItem_ExportAssets.Text = "&Export...";
			this.ToolStripMenuItem_ExportAssets.Click += new System.EventHandler(this.ToolStripMenuItem_ExportAssets_Click);
			// 
			// rulesToolStripMenuItem
			// 
			this.rulesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_NewRule,
				this.toolStripSeparator3,
				this.ToolStripMenuItem_ImportRules,
				this.ToolStripMenuItem_ExportRules,
				this.ToolStripMenuItem_ExportCountryRules,
				this.toolStripSeparator4,
				this.ToolStripMenuItem_ViewCountry});
			this.rulesToolStripMenuItem.Name = "rulesToolStripMenuItem";
			this.rulesToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
			this.rulesToolStripMenuItem.Text = "&Rules";
			// 
			// ToolStripMenuItem_NewRule
			// 
			this.ToolStripMenuItem_NewRule.Image = global::CRR_Manager.Properties.Resources.newrule;
			this.ToolStripMenuItem_NewRule.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_NewRule.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_NewRule.Name = "ToolStripMenuItem_NewRule";
			this.ToolStripMenuItem_NewRule.Size = new System.Drawing.Size(244, 32);
			this.ToolStripMenuItem_NewRule.Text = "&New Rule";
			this.ToolStripMenuItem_NewRule.Click += new System.EventHandler(this.ToolStripMenuItem_NewRule_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(241, 6);
			// 
			// ToolStripMenuItem_ImportRules
			// 
			this.ToolStripMenuItem_ImportRules.Image = global::CRR_Manager.Properties.Resources.folder1;
			this.ToolStripMenuItem_ImportRules.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ImportRules.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ImportRules.Name = "ToolStripMenuItem_ImportRules";
			this.ToolStripMenuItem_ImportRules.Size = new System.Drawing.Size(244, 32);
			this.ToolStripMenuItem_ImportRules.Text = "&Import Rules Template...";
			this.ToolStripMenuItem_ImportRules.Click += new System.EventHandler(this.ToolStripMenuItem_ImportRules_Click);
			// 
			// ToolStripMenuItem_ExportRules
			// 
			this.ToolStripMenuItem_ExportRules.Image = global::CRR_Manager.Properties.Resources.save1;
			this.ToolStripMenuItem_ExportRules.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ExportRules.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ExportRules.Name = "ToolStripMenuItem_ExportRules";
			this.ToolStripMenuItem_ExportRules.Size = new System.Drawing.Size(244, 32);
			this.ToolStripMenuItem_ExportRules.Text = "&Export Rules Template...";
			this.ToolStripMenuItem_ExportRules.Click += new System.EventHandler(this.ToolStripMenuItem_ExportRules_Click);
			// 
			// ToolStripMenuItem_ExportCountryRules
			// 
			this.ToolStripMenuItem_ExportCountryRules.Enabled = false;
			this.ToolStripMenuItem_ExportCountryRules.Image = global::CRR_Manager.Properties.Resources.save1;
			this.ToolStripMenuItem_ExportCountryRules.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ExportCountryRules.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ExportCountryRules.Name = "ToolStripMenuItem_ExportCountryRules";
			this.ToolStripMenuItem_ExportCountryRules.Size = new System.Drawing.Size(244, 32);
			this.ToolStripMenuItem_ExportCountryRules.Text = "Export &Country Rules Template...";
			this.ToolStripMenuItem_ExportCountryRules.Click += new System.EventHandler(this.ToolStripMenuItem_ExportCountryRules_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(241, 6);
			// 
			// ToolStripMenuItem_ViewCountry
			// 
			this.ToolStripMenuItem_ViewCountry.Image = global::CRR_Manager.Properties.Resources.globe;
			this.ToolStripMenuItem_ViewCountry.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ViewCountry.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ViewCountry.Name = "ToolStripMenuItem_ViewCountry";
			this.ToolStripMenuItem_ViewCountry.Size = new System.Drawing.Size(244, 32);
			this.ToolStripMenuItem_ViewCountry.Text = "&View Country";
			// 
			// ownerToolStripMenuItem
			// 
			this.ownerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_ImportOwner,
				this.ToolStripMenuItem_ExportOwner});
			this.ownerToolStripMenuItem.Name = "ownerToolStripMenuItem";
			this.ownerToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
			this.ownerToolStripMenuItem.Text = "&Owner";
			// 
			// ToolStripMenuItem_ImportOwner
			// 
			this.ToolStripMenuItem_ImportOwner.Image = global::CRR_Manager.Properties.Resources.folder1;
			this.ToolStripMenuItem_ImportOwner.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ImportOwner.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ImportOwner.Name = "ToolStripMenuItem_ImportOwner";
			this.ToolStripMenuItem_ImportOwner.Size = new System.Drawing.Size(126, 32);
			this.ToolStripMenuItem_ImportOwner.Text = "&Import...";
			this.ToolStripMenuItem_ImportOwner.Click += new System.EventHandler(this.ToolStripMenuItem_ImportOwner_Click);
			// 
			// ToolStripMenuItem_ExportOwner
			// 
			this.ToolStripMenuItem_ExportOwner.Image = global::CRR_Manager.Properties.Resources.save1;
			this.ToolStripMenuItem_ExportOwner.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ExportOwner.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ExportOwner.Name = "ToolStripMenuItem_ExportOwner";
			this.ToolStripMenuItem_ExportOwner.Size = new System.Drawing.Size(126, 32);
			this.ToolStripMenuItem_ExportOwner.Text = "&Export...";
			this.ToolStripMenuItem_ExportOwner.Click += new System.EventHandler(this.ToolStripMenuItem_ExportOwner_Click);
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.modeToolStripMenuItem,
				this.ToolStripMenuItem_ValidateXML,
				this.toolStripSeparator5,
				this.ToolStripMenuItem_About});
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
			this.optionsToolStripMenuItem.Text = "O&ptions";
			// 
			// modeToolStripMenuItem
			// 
			this.modeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripMenuItem_ModeBaseline,
				this.ToolStripMenuItem_ModeFull});
			this.modeToolStripMenuItem.Image = global::CRR_Manager.Properties.Resources.dials;
			this.modeToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.modeToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
			this.modeToolStripMenuItem.Size = new System.Drawing.Size(153, 30);
			this.modeToolStripMenuItem.Text = "&Mode";
			// 
			// ToolStripMenuItem_ModeBaseline
			// 
			this.ToolStripMenuItem_ModeBaseline.Checked = true;
			this.ToolStripMenuItem_ModeBaseline.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ToolStripMenuItem_ModeBaseline.Name = "ToolStripMenuItem_ModeBaseline";
			this.ToolStripMenuItem_ModeBaseline.Size = new System.Drawing.Size(113, 22);
			this.ToolStripMenuItem_ModeBaseline.Text = "&Baseline";
			this.ToolStripMenuItem_ModeBaseline.Click += new System.EventHandler(this.ToolStripMenuItem_ModeBaseline_Click);
			// 
			// ToolStripMenuItem_ModeFull
			// 
			this.ToolStripMenuItem_ModeFull.Name = "ToolStripMenuItem_ModeFull";
			this.ToolStripMenuItem_ModeFull.Size = new System.Drawing.Size(113, 22);
			this.ToolStripMenuItem_ModeFull.Text = "&Full";
			this.ToolStripMenuItem_ModeFull.Click += new System.EventHandler(this.ToolStripMenuItem_ModeFull_Click);
			// 
			// ToolStripMenuItem_ValidateXML
			// 
			this.ToolStripMenuItem_ValidateXML.Image = global::CRR_Manager.Properties.Resources.wrench;
			this.ToolStripMenuItem_ValidateXML.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_ValidateXML.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_ValidateXML.Name = "ToolStripMenuItem_ValidateXML";
			this.ToolStripMenuItem_ValidateXML.Size = new System.Drawing.Size(153, 30);
			this.ToolStripMenuItem_ValidateXML.Text = "&Validate XML...";
			this.ToolStripMenuItem_ValidateXML.Click += new System.EventHandler(this.ToolStripMenuItem_ValidateXML_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(150, 6);
			// 
			// ToolStripMenuItem_About
			// 
			this.ToolStripMenuItem_About.Image = global::CRR_Manager.Properties.Resources.about;
			this.ToolStripMenuItem_About.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolStripMenuItem_About.ImageTransparentColor = System.Drawing.Color.Cyan;
			this.ToolStripMenuItem_About.Name = "ToolStripMenuItem_About";
			this.ToolStripMenuItem_About.Size = new System.Drawing.Size(153, 30);
			this.ToolStripMenuItem_About.Text = "&About...";
			this.ToolStripMenuItem_About.Click += new System.EventHandler(this.ToolStripMenuItem_About_Click);
			// 
			// ofdSelectCRRXML
			// 
			this.ofdSelectCRRXML.Filter = "Rules Document *.xml|*.xml|All Files|*.*";
			this.ofdSelectCRRXML.Title = "Select Rules Document";
			// 
			// ofdSaveCRRXML
			// 
			this.ofdSaveCRRXML.FileName = "RulesList1";
			this.ofdSaveCRRXML.Filter = "Rules Document *.xml|*.xml|All Files|*.*";
			this.ofdSaveCRRXML.Title = "Save Rules Document As";
			// 
			// assetRulesTreeView
			// 
			this.assetRulesTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.assetRulesTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.assetRulesTreeView.HideSelection = false;
			this.assetRulesTreeView.Location = new System.Drawing.Point(0, 0);
			this.assetRulesTreeView.Name = "assetRulesTreeView";
			this.assetRulesTreeView.ShowNodeToolTips = true;
			this.assetRulesTreeView.ShowRootLines = false;
			this.assetRulesTreeView.Size = new System.Drawing.Size(427, 348);
			this.assetRulesTreeView.TabIndex = 1;
			this.assetRulesTreeView.Enter += new System.EventHandler(this.assetRulesTreeView_Enter);
			this.assetRulesTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.assetRulesTreeView_AfterSelect);
			// 
			// mainSplitContainer
			// 
			this.mainSplitContainer.BackColor = System.Drawing.SystemColors.Control;
			this.mainSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.mainSplitContainer.Name = "mainSplitContainer";
			// 
			// mainSplitContainer.Panel1
			// 
			this.mainSplitContainer.Panel1.Controls.Add(this.detailsPanelSplitContainer);
			this.mainSplitContainer.Panel1.Controls.Add(this.selectedItemTypeLabel);
			this.mainSplitContainer.Panel1MinSize = 50;
			// 
			// mainSplitContainer.Panel2
			// 
			this.mainSplitContainer.Panel2.Controls.Add(this.assetRulesTreeView);
			this.mainSplitContainer.Size = new System.Drawing.Size(633, 350);
			this.mainSplitContainer.SplitterDistance = 200;
			this.mainSplitContainer.TabIndex = 2;
			// 
			// detailsPanelSplitContainer
			// 
			this.detailsPanelSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.detailsPanelSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailsPanelSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this.detailsPanelSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.detailsPanelSplitContainer.Name = "detailsPanelSplitContainer";
			this.detailsPanelSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// detailsPanelSplitContainer.Panel1
			// 
			this.detailsPanelSplitContainer.Panel1.Controls.Add(this.detailsPanel1ListView);
			// 
			// detailsPanelSplitContainer.Panel2
			// 
			this.detailsPanelSplitContainer.Panel2.Controls.Add(this.detailsPanel2RichTextBox);
			this.detailsPanelSplitContainer.Size = new System.Drawing.Size(200, 350);
			this.detailsPanelSplitContainer.SplitterDistance = 245;
			this.detailsPanelSplitContainer.TabIndex = 2;
			// 
			// detailsPanel1ListView
			// 
			this.detailsPanel1ListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailsPanel1ListView.Location = new System.Drawing.Point(0, 0);
			this.detailsPanel1ListView.Name = "detailsPanel1ListView";
			this.detailsPanel1ListView.Size = new System.Drawing.Size(198, 243);
			this.detailsPanel1ListView.TabIndex = 0;
			this.detailsPanel1ListView.UseCompatibleStateImageBehavior = false;
			this.detailsPanel1ListView.View = System.Windows.Forms.View.Details;
			this.detailsPanel1ListView.SelectedIndexChanged += new System.EventHandler(this.detailsPanel1ListView_SelectedIndexChanged);
			// 
			// detailsPanel2RichTextBox
			// 
			this.detailsPanel2RichTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
			this.detailsPanel2RichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.detailsPanel2RichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailsPanel2RichTextBox.Location = new System.Drawing.Point(0, 0);
			this.detailsPanel2RichTextBox.Name = "detailsPanel2RichTextBox";
			this.detailsPanel2RichTextBox.Size = new System.Drawing.Size(198, 99);
			this.detailsPanel2RichTextBox.TabIndex = 0;
			this.detailsPanel2RichTextBox.Text = "";
			// 
			// selectedItemTypeLabel
			// 
			this.selectedItemTypeLabel.AutoSize = true;
			this.selectedItemTypeLabel.Location = new System.Drawing.Point(2, 2);
			this.selectedItemTypeLabel.Name = "selectedItemTypeLabel";
			this.selectedItemTypeLabel.Size = new System.Drawing.Size(0, 13);
			this.selectedItemTypeLabel.TabIndex = 1;
			// 
			// statusBarStrip
			// 
			this.statusBarStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.statusBarStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripStatusLabel});
			this.statusBarStrip.Location = new System.Drawing.Point(0, 0);
			this.statusBarStrip.Name = "statusBarStrip";
			this.statusBarStrip.Size = new System.Drawing.Size(633, 22);
			this.statusBarStrip.TabIndex = 2;
			this.statusBarStrip.Text = "statusBarStrip";
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(151, 17);
			this.toolStripStatusLabel.Text = "baseline/full mode placeholder";
			// 
			// ofdSelectOwnerXML
			// 
			this.ofdSelectOwnerXML.Filter = "Owner Template *.otx|*.otx|All Files|*.*";
			// 
			// ofdSaveOwnerXML
			// 
			this.ofdSaveOwnerXML.FileName = "Owner1.otx";
			this.ofdSaveOwnerXML.Filter = "Owner Template *.otx|*.otx|All Files|*.*";
			// 
			// ofdSelectAssetCSV
			// 
			this.ofdSelectAssetCSV.Filter = "Comma Separated Value *.csv|*.csv|All Files|*.*";
			// 
			// ofdSaveRulesXML
			// 
			this.ofdSaveRulesXML.FileName = "Rules1";
			this.ofdSaveRulesXML.Filter = "Rules File *.rtx|*.rtx|All Files|*.*";
			// 
			// ofdSelectRulesXML
			// 
			this.ofdSelectRulesXML.Filter = "Rules File *.rtx|*.rtx|All Files|*.*";
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.BottomToolStripPanel
			// 
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusBarStrip);
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.AutoScroll = true;
			this.toolStripContainer1.ContentPanel.Controls.Add(this.mainSplitContainer);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(633, 350);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(633, 396);
			this.toolStripContainer1.TabIndex = 3;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
			// 
			// ofdSaveAssetXMLCSV
			// 
			this.ofdSaveAssetXMLCSV.FileName = "Assets1";
			this.ofdSaveAssetXMLCSV.Filter = "Xml Document *.xml|*.xml|CSV Document *.csv|*.csv";
			this.ofdSaveAssetXMLCSV.Title = "Export Assets Document As";
			// 
			// CRRManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(633, 396);
			this.Controls.Add(this.toolStripContainer1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "CRRManager";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Content Recognition Rules Manager";
			this.Load += new System.EventHandler(this.CRRManager_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CRRManager_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.mainSplitContainer.Panel1.ResumeLayout(false);
			this.mainSplitContainer.Panel1.PerformLayout();
			this.mainSplitContainer.Panel2.ResumeLayout(false);
			this.mainSplitContainer.ResumeLayout(false);
			this.detailsPanelSplitContainer.Panel1.ResumeLayout(false);
			this.detailsPanelSplitContainer.Panel2.ResumeLayout(false);
			this.detailsPanelSplitContainer.ResumeLayout(false);
			this.statusBarStrip.ResumeLayout(false);
			this.statusBarStrip.PerformLayout();
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
