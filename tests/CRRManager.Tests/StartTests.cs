/*
 * Checks the document the main form shows at start and after each New command. It covers the
 * tree's labels, the children of the root element, and the mode on the status bar. It also checks
 * whether New Rule is enabled, which depends on whether the root is RuleList or
 * AssetsWithTemplate.
 */
using System.Windows.Forms;
using Xunit;

namespace CRR_Manager.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsNewRuleListTreeInBaselineMode()
		{
			using (CRRManager form = Harness.StartForm())
			{
				TreeView tree = Harness.Field<TreeView>(form, "assetRulesTreeView");
				Assert.Equal("New RuleList Document", tree.Nodes[0].Text);
				TreeNode root = Harness.DocumentNode(form);
				Assert.StartsWith("RuleList", root.Text);
				Assert.Equal(new[] { "Owner", "AssetList" }, Harness.ChildTexts(root));
				// A new Owner already holds these four children.
				Assert.Equal(new[] { "Name", "OwnerDomain", "Email", "Phone" }, Harness.ChildTexts(root.Nodes[0]));
				Assert.Equal("Baseline Mode", Harness.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel").Text);
			}
		}

		[Fact]
		public void NewRuleListReplacesAssetsWithTemplateAndEnablesRules()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewAssetsWithTemplate_Click");
				Harness.Click(form, "ToolStripMenuItem_NewRuleList_Click");
				TreeNode root = Harness.DocumentNode(form);
				Assert.StartsWith("RuleList", root.Text);
				Assert.Equal(new[] { "Owner", "AssetList" }, Harness.ChildTexts(root));
				// Going back to RuleList re-enables New Rule.
				Assert.True(Harness.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_NewRule").Enabled);
			}
		}

		[Fact]
		public void NewAssetsWithTemplateShowsSkeletonAndDisablesRules()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewAssetsWithTemplate_Click");
				Assert.Equal("New AssetsWithTemplate Document", Harness.Field<TreeView>(form, "assetRulesTreeView").Nodes[0].Text);
				TreeNode root = Harness.DocumentNode(form);
				Assert.StartsWith("AssetsWithTemplate", root.Text);
				// The AssetsWithTemplate skeleton puts TemplateID before Owner and AssetList. New
				// Rule is disabled because this root has no rules.
				Assert.Equal(new[] { "TemplateID", "Owner", "AssetList" }, Harness.ChildTexts(root));
				Assert.False(Harness.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_NewRule").Enabled);
			}
		}
	}
}
