/*
 * Each test starts the main form and drives a menu handler or a details-list row. It then checks
 * the new nodes in the document, the tree selection, the status bar, the help panel, or the close
 * prompt. New assets and rules are selected as soon as they are made, so their rows fill the
 * details list at once. The baseline and full modes decide which rows appear there.
 */
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace CRR_Manager.Tests
{
	/// <summary>
	/// Menu commands that work on the open document: new asset, new rule, mode, details, exit.
	/// </summary>
	public class MenuTests
	{
		[Fact]
		public void NewAssetAddsAnAssetWithAUuidIdUnderAssetListAndSelectsIt()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewAsset_Click");
				XmlNode asset = Harness.Field<CRRDocument>(form, "crrDocument").GetAssetListNodes()[0].FirstChild;
				Assert.Equal("Asset", asset.Name);
				// A new asset's id starts with the UUID type.
				Assert.Equal("UUID", asset["OriginalAssetID"].Attributes["type"].Value);
				Assert.Same(asset, ((CRRXmlRule)Harness.SelectedNode(form).Tag).XmlNode);
			}
		}

		[Fact]
		public void NewRuleAddsAPriority100RuleWithActionsAndSelectsIt()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewRule_Click");
				TreeNode selected = Harness.SelectedNode(form);
				Assert.Equal("Rule priority=\"100\"", selected.Text);
				Assert.Equal(new[] { "Actions" }, Harness.ChildTexts(selected));
				// Adding a rule marks the document as unsaved.
				Assert.False(Harness.Field<CRRDocument>(form, "crrDocument").Saved);
			}
		}

		[Fact]
		public void FullModeOffersFullOnlyItemsAndBaselineHidesThem()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewAsset_Click");
				Harness.Click(form, "ToolStripMenuItem_ModeFull_Click");
				Assert.Equal("Full Mode", Harness.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel").Text);
				// "New Group..." is offered only in Full mode, and switching back to Baseline must
				// remove it.
				Assert.NotNull(FindValue(form, "New Group..."));

				Harness.Click(form, "ToolStripMenuItem_ModeBaseline_Click");
				Assert.Equal("Baseline Mode", Harness.Field<ToolStripStatusLabel>(form, "toolStripStatusLabel").Text);
				Assert.Null(FindValue(form, "New Group..."));
			}
		}

		/// <summary>
		/// Returns the first row whose value column matches exactly, or null when no row does.
		/// </summary>
		static ListViewItem FindValue(CRRManager form, string value)
		{
			foreach (ListViewItem item in Harness.Details(form).Items)
				if (item.SubItems[1].Text == value)
					return item;
			return null;
		}

		[Fact]
		public void DetailsListRowsAndHelpFollowTheSelection()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewRule_Click");
				RichTextBox help = Harness.Field<RichTextBox>(form, "detailsPanel2RichTextBox");
				// The help panel starts with the selected element's name, then its description.
				Assert.StartsWith("Rule\nOne or more individual Rule elements.", help.Text);
				Assert.NotNull(Harness.Row(form, "priority"));
				// Rows for child elements show "Details..." instead of a value.
				Assert.Equal("Details...", Harness.Row(form, "Actions").SubItems[1].Text);

				Harness.Row(form, "priority").Selected = true;
				// DoEvents lets the selection change be handled before the help text is checked.
				Application.DoEvents();
				Assert.StartsWith("priority\nIf the detection criteria", help.Text);
			}
		}

		[Fact]
		public void ClosingAnUnsavedDocumentAsksFirstAndNoKeepsTheWindow()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewRule_Click");
				// Answering No to the unsaved-changes prompt cancels the close, so the form stays
				// shown and is not disposed.
				Assert.Equal(new[] { "Confirm Document Close" }, Harness.Answer(form.Close, DialogResult.No));
				Assert.False(form.IsDisposed);
				Assert.True(form.Visible);

				// Yes to the prompt, then a cancelled file dialog, leaves the document as it was.
				Assert.Equal(2, Harness.Answer(() => Harness.Click(form, "ToolStripMenuItem_OpenFile_Click"), DialogResult.Yes, DialogResult.Cancel).Count);
				// The cancelled open leaves the document unsaved, so closing asks again.
				Assert.False(Harness.Field<CRRDocument>(form, "crrDocument").Saved);
				Assert.Equal(new[] { "Confirm Document Close" }, Harness.Answer(form.Close, DialogResult.No));
			}
		}
	}
}
