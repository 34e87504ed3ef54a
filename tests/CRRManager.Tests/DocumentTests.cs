/*
 * These tests cover the document's File-menu operations: loading, saving, filtering by country,
 * and exporting and importing rules, owner and assets. Some go through the form's handlers and the
 * tree it shows. Others call CRRDocument directly with temporary files, and a Geofilter comes from
 * choosing a view country on the form. The expected files are checked through Harness.RuleNames
 * strings. Going by the expected values, these list the saved root's children in order: each rule
 * by its name attribute, or by its element name when it has none.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace CRR_Manager.Tests
{
	/// <summary>
	/// The File menu: open, save, the country filter, and the rule, asset and owner templates.
	/// </summary>
	public class DocumentTests
	{
		[Fact]
		public void OpenLoadsEitherRootTypeAndRejectsAFileThatIsNotXml()
		{
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Field<CRRDocument>(form, "crrDocument");
				string sAssets = "<?xml version=\"1.0\"?><AssetsWithTemplate xmlns=\"http://www.movielabs.com/cr/rules\"><TemplateID/></AssetsWithTemplate>";
				string sError;
				// LoadXml reports success through its return value and any error text through the
				// out parameter.
				Assert.True(document.LoadXml(Harness.Write(sAssets), out sError));
				Assert.Equal(CRRDocument.DocumentType.DT_AssetsWithTemplate, document.LoadedXmlFileType());
				// CSV text is not XML, so the load fails with a non-empty message. The earlier
				// document type stays in place rather than being cleared.
				Assert.False(document.LoadXml(Harness.Write("name,id\n"), out sError));
				Assert.NotEqual("", sError);
				Assert.Equal(CRRDocument.DocumentType.DT_AssetsWithTemplate, document.LoadedXmlFileType());

				// Before each file is opened through the form, the form is switched to a new
				// document of the same root type.
				Harness.Click(form, "ToolStripMenuItem_NewAssetsWithTemplate_Click");
				Harness.Open(form, sAssets);
				Assert.Equal(new[] { "TemplateID" }, Harness.ChildTexts(Harness.DocumentNode(form)));
				Harness.Click(form, "ToolStripMenuItem_NewRuleList_Click");
				Assert.Equal(CRRDocument.DocumentType.DT_RuleList, Harness.Open(form, Harness.CountriesXml).LoadedXmlFileType());
				// The tree labels each rule by its name and priority attributes, in the file's
				// order.
				Assert.Equal(new[] { "Owner", "AssetList", "Rule name=\"US only\" priority=\"100\"", "Rule name=\"Not US\" priority=\"90\"", "Rule name=\"France\" priority=\"80\"" },
					Harness.ChildTexts(Harness.DocumentNode(form)));
			}
		}

		[Fact]
		public void SaveAsThenSaveWriteEveryEdit()
		{
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Field<CRRDocument>(form, "crrDocument");
				string sPath = Path.GetTempFileName();
				Harness.Click(form, "ToolStripMenuItem_NewRule_Click");
				string sError;
				// The document starts with no rules, so the new rule has no name and appears in
				// the file as "Rule".
				Assert.True(document.SaveXmlAs(sPath, Harness.Field<Geofilter>(form, "gfCountryFilter"), out sError));
				Assert.Equal("Owner;AssetList;Rule;", Harness.RuleNames(sPath));

				// Any edit clears Saved. SaveXML then writes to the path SaveXmlAs chose and sets
				// Saved again.
				document.AddXmlNodeAttribute(document.GetRuleNodes()[0], "name").Value = "Block all";
				Assert.False(document.Saved);
				Assert.True(document.SaveXML(out sError));
				Assert.True(document.Saved);
				Assert.Equal("Owner;AssetList;Block all;", Harness.RuleNames(sPath));
			}
		}

		[Fact]
		public void ViewCountryHidesFilteredRulesAndEnablesCountryItems()
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Open(form, Harness.CountriesXml);
				Harness.ViewCountry(form, "us");
				// The "us" view shows only "US only" in the tree. The country menu items become
				// enabled because a country is now chosen.
				Assert.Equal(new[] { "Owner", "AssetList", "Rule name=\"US only\" priority=\"100\"" }, Harness.ChildTexts(Harness.DocumentNode(form)));
				Assert.True(Harness.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_SaveCountryAs").Enabled);
				Assert.True(Harness.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_ExportCountryRules").Enabled);

				// "&All Countries" shows all five children again, Owner, AssetList and three
				// rules, and disables the country items.
				Harness.ViewCountry(form, "&All Countries");
				Assert.Equal(5, Harness.DocumentNode(form).Nodes.Count);
				Assert.False(Harness.Field<ToolStripMenuItem>(form, "ToolStripMenuItem_SaveCountryAs").Enabled);
			}
		}

		[Fact]
		public void SaveCountryAsLeavesOutFilteredRulesButKeepsThemInTheDocument()
		{
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Open(form, Harness.CountriesXml);
				string sPath = Path.GetTempFileName();
				string sError;
				Assert.True(document.SaveXmlAs(sPath, Harness.ViewCountry(form, "fr"), out sError));
				// The "fr" filter keeps "Not US" and "France" in the file. All three rules stay in
				// memory.
				Assert.Equal("Owner;AssetList;Not US;France;", Harness.RuleNames(sPath));
				Assert.Equal(3, document.GetRuleNodes().Count);
			}
		}

		[Fact]
		public void ExportRulesWritesTheRootAndItsRulesAllOrFiltered()
		{
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Open(form, Harness.CountriesXml);
				string sAll = Path.GetTempFileName(), sUs = Path.GetTempFileName();
				// A null filter exports every rule. The expected strings show that exports hold
				// only the rules under the root, with no Owner or AssetList.
				Assert.True(document.ExportRules(sAll, null));
				Assert.True(document.ExportRules(sUs, Harness.ViewCountry(form, "us")));
				Assert.Equal("US only;Not US;France;", Harness.RuleNames(sAll));
				Assert.Equal("US only;", Harness.RuleNames(sUs));
			}
		}

		[Fact]
		public void ImportRulesAddsToOrReplacesTheRules()
		{
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Open(form, Harness.CountriesXml);
				string sTemplate = Path.GetTempFileName();
				document.ExportRules(sTemplate, Harness.ViewCountry(form, "us"));
				string sError;
				// false means add: the "US only" rule exported just before is appended, giving 3 +
				// 1 = 4.
				Assert.True(document.ImportRules(sTemplate, false, out sError));
				Assert.Equal(4, document.GetRuleNodes().Count);
				// A file that fails to load changes nothing, even when replace is asked for.
				Assert.False(document.ImportRules(Harness.Write("name,id\n"), true, out sError));
				Assert.Equal(4, document.GetRuleNodes().Count);
				// true means replace: only the one imported rule is left.
				Assert.True(document.ImportRules(sTemplate, true, out sError));
				Assert.Equal(1, document.GetRuleNodes().Count);
				Assert.Equal("US only", document.GetRuleNodes()[0].Attributes["name"].Value);
			}
		}

		[Fact]
		public void ExportOwnerWritesTheOwnerOnlyAndImportOwnerReplacesIt()
		{
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Open(form, Harness.CountriesXml);
				string sOwner = Path.GetTempFileName();
				Assert.True(document.ExportOwner(sOwner));
				Assert.Equal("Owner;", Harness.RuleNames(sOwner));

				Harness.Click(form, "ToolStripMenuItem_NewRuleList_Click");
				// The field is read again after New RuleList, so the import goes to the form's
				// current document.
				document = Harness.Field<CRRDocument>(form, "crrDocument");
				Assert.True(document.ImportOwner(sOwner));
				Assert.Equal("Studio", document.GetOwnerNodes()[0].FirstChild.InnerText);
				// Importing replaces the owner rather than adding a second one.
				Assert.Equal(1, document.GetOwnerNodes().Count);
			}
		}

		[Fact]
		public void ExportAssetsWritesTheAssetListAsXmlOrALineAnAssetAsCsv()
		{
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Open(form, Harness.CountriesXml);
				string sXml = Path.GetTempFileName(), sCsv = Path.GetTempFileName();
				Assert.True(document.ExportAssets(sXml, true));
				Assert.True(document.ExportAssets(sCsv, false));
				Assert.Equal("AssetList;", Harness.RuleNames(sXml));
				// Each asset is one line with five comma-separated fields. The values after the
				// name and URL are empty here.
				Assert.Equal("Film,http://studio.com/film,,,\n", File.ReadAllText(sCsv));

				document.GetAssetListNodes()[0].FirstChild.FirstChild.InnerText = "Film, \"Été\"";
				Assert.True(document.ExportAssets(sCsv, false));
				// A name that holds a comma or quotes is put in quotes, and its own quotes are
				// doubled.
				Assert.Equal("\"Film, \"\"Été\"\"\",http://studio.com/film,,,\n", File.ReadAllText(sCsv));
			}
		}
	}
}
