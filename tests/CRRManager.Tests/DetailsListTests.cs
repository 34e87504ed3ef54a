/*
 * Each test starts the main form, or hosts a bare EnhancedListView, then drives the details list
 * as a user would. It clicks a cell, checks a row or sets an editor's text, then calls the
 * editor's commit handler directly. It then checks two things: the XmlNode in the open
 * CRRDocument, and the tree node the form shows for it. Clicks on a row's value column decide
 * everything here. On a value row the click opens an inline editor, on a "Details..." row it moves
 * the tree selection, and on an ACTION row it adds or deletes.
 */
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace CRR_Manager.Tests
{
	/// <summary>
	/// The details list: editing a value, adding and removing optional parts, action rows and
	/// "Details..." links, through the list view's clicks and the main form's handlers.
	/// </summary>
	public class DetailsListTests
	{
		/// <summary>
		/// A freshly started document has no rules, only Owner and AssetList, so index 0 is the
		/// rule this click just made.
		/// </summary>
		static XmlNode NewRule(CRRManager form)
		{
			Harness.Click(form, "ToolStripMenuItem_NewRule_Click");
			return Harness.Field<CRRDocument>(form, "crrDocument").GetRuleNodes()[0];
		}

		[Fact]
		public void ClickingATextValueShowsTheEditorAtTheCellAndEnterSetsTheNode()
		{
			using (CRRManager form = Harness.StartForm())
			{
				// Owner's first child is Name, and its first child is the text node. Editing it
				// must change both the node value and the tree label.
				XmlNode nameText = Harness.Field<CRRDocument>(form, "crrDocument").GetOwnerNodes()[0].FirstChild.FirstChild;
				Harness.Select(form, nameText);
				Harness.ClickCell(form, Harness.Row(form, "Text"), 1);

				TextBox editor = Harness.Field<TextBox>(Harness.Details(form), "tbEmbedTextBox");
				Assert.True(editor.Visible);
				// The editor must share the list's parent rather than sit inside the list, or it
				// could not be placed over the clicked cell.
				Assert.Same(Harness.Details(form).Parent, editor.Parent);
				editor.Text = "Acme";
				// A carriage return ends the edit. The value must then reach both the XmlNode and
				// the selected tree node's text.
				Harness.Call(Harness.Details(form), "tbEmbedTextBox_KeyPress", editor, new KeyPressEventArgs('\r'));

				Assert.Equal("Acme", nameText.Value);
				Assert.Equal("Acme", Harness.SelectedNode(form).Text);
			}
		}

		[Fact]
		public void CheckingAnOptionalRowAddsItInSchemaOrderAndUncheckingRemovesIt()
		{
			using (CRRManager form = Harness.StartForm())
			{
				XmlNode rule = NewRule(form);
				Harness.Row(form, "name").Checked = true;
				// Actions is already there, so DetectionCriteria must go before it in schema order
				// and not be appended after it.
				Harness.Row(form, "DetectionCriteria").Checked = true;
				Assert.NotNull(rule.Attributes["name"]);
				Assert.Equal("DetectionCriteria", rule.FirstChild.Name);
				Assert.Equal("Actions", rule.LastChild.Name);

				Harness.Row(form, "DetectionCriteria").Checked = false;
				Harness.Row(form, "name").Checked = false;
				Assert.Null(rule.Attributes["name"]);
				// Unchecking removes the element and the attribute again, leaving only Actions.
				Assert.Equal(1, rule.ChildNodes.Count);
			}
		}

		[Fact]
		public void ACheckedRowGoesAfterTheLastOfTheEarlierSiblings()
		{
			using (CRRManager form = Harness.StartForm())
			{
				// String.Replace changes every rule, so each rule gets two IncludeSegments before
				// its Actions. Index 2 shows the new element went after both of them, not after
				// the first.
				XmlNode rule = Harness.Open(form, Harness.CountriesXml.Replace("<Actions>", "<IncludeSegments/><IncludeSegments/><Actions>")).GetRuleNodes()[0];
				Harness.Select(form, rule);
				Harness.Row(form, "DetectionCriteria").Checked = true;
				Assert.Equal("DetectionCriteria", rule.ChildNodes[2].Name);
			}
		}

		[Fact]
		public void NewCountryUnderAFilteredViewIsAddedAndSelected()
		{
			using (CRRManager form = Harness.StartForm())
			{
				XmlNode countryList = Harness.Open(form, Harness.CountriesXml).Dom.SelectSingleNode("//*[@type='include']");
				// The view is filtered to "us" first, so the new country must still be added and
				// selected while some rules are hidden.
				Harness.ViewCountry(form, "us");
				Harness.Select(form, countryList);
				foreach (ListViewItem item in Harness.Details(form).Items)
					if ("New Country..." == item.SubItems[1].Text)
						Harness.ClickCell(form, item, 1);
				// The include list starts with one country, so a count of 2 means exactly one was
				// added.
				Assert.Equal(2, countryList.ChildNodes.Count);
				Assert.Same(countryList.LastChild, ((CRRXmlRule)Harness.SelectedNode(form).Tag).XmlNode);
			}
		}

		[Fact]
		public void ARowWithoutInfosReachesTheUserEventWhenChecked()
		{
			using (Form host = new Form())
			{
				EnhancedControlLibrary.EnhancedListView list = new EnhancedControlLibrary.EnhancedListView();
				host.Controls.Add(list);
				// The host is shown so that the list has a window handle before its item is
				// checked.
				host.Show();
				// No info objects are passed, so this row proves the user event does not depend on
				// them.
				list.AddRow("name", "value", null, null, false);
				bool bRaised = false;
				list.OnUserCheckChanged += delegate { bRaised = true; };
				list.Items[0].Checked = true;
				Assert.True(bRaised);
			}
		}

		[Fact]
		public void ActionRowsAddAndSelectARuleThenDeleteIt()
		{
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Field<CRRDocument>(form, "crrDocument");
				Harness.Select(form, document.Dom.DocumentElement);
				// With the document element selected, ACTION adds a rule with priority 100 and
				// selects it. The second click acts on that rule and deletes it.
				Harness.ClickCell(form, Harness.Row(form, "ACTION"), 1);
				XmlNode rule = document.GetRuleNodes()[0];
				Assert.StartsWith("Rule priority=\"100\"", Harness.SelectedNode(form).Text);

				Harness.ClickCell(form, Harness.Row(form, "ACTION"), 1);
				Assert.Equal(0, document.GetRuleNodes().Count);
				// After the delete, the tree is back to the two children of a new RuleList.
				Assert.Equal(new[] { "Owner", "AssetList" }, Harness.ChildTexts(Harness.DocumentNode(form)));
			}
		}

		[Fact]
		public void DetailsLinkSelectsTheChildInTheTree()
		{
			using (CRRManager form = Harness.StartForm())
			{
				XmlNode rule = NewRule(form);
				Harness.ClickCell(form, Harness.Row(form, "Actions"), 1);
				Assert.Equal("Actions", Harness.SelectedNode(form).Text);
				// A new rule's last child is Actions, so the link must select the tree node tagged
				// with that very node.
				Assert.Same(rule.LastChild, ((CRRXmlRule)Harness.SelectedNode(form).Tag).XmlNode);
			}
		}

		[Fact]
		public void DateTimeEditorShowsTheValueAndLeavingWritesIt()
		{
			using (CRRManager form = Harness.StartForm())
			{
				XmlNode rule = NewRule(form);
				// Full mode is switched on before RuleValidDuration is checked, because MenuTests
				// shows baseline mode hiding items that are not part of the baseline.
				Harness.Click(form, "ToolStripMenuItem_ModeFull_Click");
				Harness.Row(form, "RuleValidDuration").Checked = true;
				Harness.Select(form, rule["RuleValidDuration"]);
				// Checking "start" adds the attribute and shows the date-time editor over the row.
				// Leave then writes the editor's cleared default, 2008-01-01T12:00:00Z.
				Harness.Row(form, "start").Checked = true;

				Control editor = Harness.Field<Control>(Harness.Details(form), "xdEnhancedXMLDateTime");
				Assert.True(editor.Visible);
				Harness.Call(Harness.Details(form), "xdEnhancedXMLDateTime_Leave", editor, System.EventArgs.Empty);
				Assert.Equal("2008-01-01T12:00:00Z", rule["RuleValidDuration"].Attributes["start"].Value);
			}
		}

		[Fact]
		public void ChangingTheIdTypeRebuildsTheIdChild()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewAsset_Click");
				XmlNode id = Harness.Field<CRRDocument>(form, "crrDocument").GetAssetListNodes()[0].FirstChild["OriginalAssetID"];
				Harness.Select(form, id);
				// A new asset's OriginalAssetID starts as UUID. Choosing ISAN and leaving the
				// drop-down must replace the child element, not just the attribute.
				Harness.ClickCell(form, Harness.Row(form, "type"), 1);
				ComboBox editor = Harness.Field<ComboBox>(Harness.Details(form), "cbEmbedDropDown");
				editor.Text = "ISAN";
				Harness.Call(Harness.Details(form), "cbEmbedDropDown_Leave", editor, System.EventArgs.Empty);

				Assert.Equal("isan:ISAN", id.FirstChild.Name);
				Assert.Equal("0000-0000-0000", id.FirstChild.Attributes["root"].Value);
				// The new isan:ISAN child gets a root of all zeros, and the tree is rebuilt so its
				// label shows that.
				Assert.Equal("isan:ISAN root=\"0000-0000-0000\"", Harness.SelectedNode(form).Nodes[0].Text);
			}
		}
	}
}
