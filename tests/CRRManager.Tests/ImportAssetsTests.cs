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
			Harness.Call(csvo, "OKButton_Click", csvo, System.EventArgs.Empty);
			using (CRRManager form = Harness.StartForm())
			{
				CRRDocument document = Harness.Field<CRRDocument>(form, "crrDocument");
				Assert.True(document.ImportAssets(csvo.Assets));

				XmlNode isan = document.Dom.SelectSingleNode("//xmlrules:OriginalAssetID[@type='ISAN']/*", document.NameSpaceManager);
				Assert.Equal("isan:ISAN", isan.Name);
				Assert.Equal("http://www.isan.org/ISAN/isan", isan.NamespaceURI);
				Assert.Equal("1111-2222-3333", isan.Attributes["root"].Value);
				Assert.Equal("isan:ISAN", document.RulesValidator.FindRulesItem(isan).sName);
			}
		}
	}
}
