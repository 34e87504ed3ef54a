/*
 * Each test writes CSV text to a temporary file and opens the Import Options dialog on it. It sets
 * the dialog's controls and calls its OK handler, then reads the assets the dialog built. Those
 * assets go to CRRDocument.ImportAssets on a newly started form. When the options are not valid,
 * OK shows an "Import Options" message and Assets stays null.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace CRR_Manager.Tests
{
	/// <summary>
	/// Assets > Import...: the Import Options dialog turns CSV lines into assets, which the
	/// document adds to its asset list.
	/// </summary>
	public class ImportAssetsTests
	{
		/// <summary>
		/// Filename is set before Show so that the dialog can read the file. DoEvents lets the
		/// shown dialog handle its pending messages before the caller reads or sets its controls.
		/// </summary>
		static CSVOptions ChooseOptions(string sCsv)
		{
			string sFile = Path.GetTempFileName();
			File.WriteAllText(sFile, sCsv);
			CSVOptions csvo = new CSVOptions();
			csvo.Filename = sFile;
			csvo.Show();
			Application.DoEvents();
			return csvo;
		}

		[Fact]
		public void IsanIdBecomesTheIsanElementThatTheEditorKnows()
		{
			CSVOptions csvo = ChooseOptions("1111-2222-3333\n");
			// The default options are used, and the one-column line becomes an ISAN id.
			Harness.Call(csvo, "OKButton_Click", csvo, System.EventArgs.Empty);
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Field<CRRDocument>(form, "crrDocument");
				Assert.True(document.ImportAssets(csvo.Assets));

				XmlNode isan = document.Dom.SelectSingleNode("//xmlrules:OriginalAssetID[@type='ISAN']/*", document.NameSpaceManager);
				Assert.Equal("isan:ISAN", isan.Name);
				Assert.Equal("http://www.isan.org/ISAN/isan", isan.NamespaceURI);
				Assert.Equal("1111-2222-3333", isan.Attributes["root"].Value);
				// The validator must find the imported element under its prefixed name, so that
				// the editor can show and edit it.
				Assert.Equal("isan:ISAN", document.RulesValidator.FindRulesItem(isan).sName);
			}
		}

		[Fact]
		public void EachCsvLineBecomesAnAssetWithTheChosenColumns()
		{
			CSVOptions csvo = ChooseOptions("Film;ignored;0000;http://studio.com/trailer\nSequel;;1111\n");
			// Index 4 selects the custom separator, which is then set to ";".
			Harness.Field<ComboBox>(csvo, "comboSeparator").SelectedIndex = 4;
			Harness.Field<TextBox>(csvo, "customSeparatorTextBox").Text = ";";
			Harness.Field<ComboBox>(csvo, "assetIDTypeComboBox").SelectedItem = "other";
			Harness.Field<TextBox>(csvo, "assetIDTextBox").Text = "3";
			Harness.Field<CheckBox>(csvo, "originalAssetNameCheckbox").Checked = true;
			Harness.Field<TextBox>(csvo, "originalAssetNameTextBox").Text = "1";
			Harness.Field<CheckBox>(csvo, "alternateURLCheckBox").Checked = true;
			Harness.Field<TextBox>(csvo, "alternateURLTextBox").Text = "fourth";
			// "fourth" is not a column number, so OK shows the message and builds no assets.
			Assert.Equal(new[] { "Import Options" }, Harness.Answer(() => Harness.Call(csvo, "OKButton_Click", csvo, System.EventArgs.Empty), DialogResult.OK));
			Assert.Null(csvo.Assets);

			Harness.Field<TextBox>(csvo, "alternateURLTextBox").Text = "4";
			Harness.Call(csvo, "OKButton_Click", csvo, System.EventArgs.Empty);
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Field<CRRDocument>(form, "crrDocument");
				Assert.True(document.ImportAssets(csvo.Assets));
				// The second line has only three fields, so its asset gets no AlternateURL
				// element.
				Assert.Equal("<Asset><OriginalAssetName>Film</OriginalAssetName><OriginalAssetID type=\"other\">0000</OriginalAssetID><AlternateURL>http://studio.com/trailer</AlternateURL></Asset>"
					+ "<Asset><OriginalAssetName>Sequel</OriginalAssetName><OriginalAssetID type=\"other\">1111</OriginalAssetID></Asset>",
					document.GetAssetListNodes()[0].InnerXml.Replace(" xmlns=\"http://www.movielabs.com/cr/rules\"", ""));
			}
		}
	}
}
