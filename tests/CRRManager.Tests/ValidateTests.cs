using System.Xml;
using Xunit;

namespace CRR_Manager.Tests
{
	/// <summary>
	/// Options > Validate XML...: a document made by the program validates; one missing a required
	/// element reports the schema's message. Net-enabled runs need the schema hosts' stand-in
	/// (stubs/schema_hosts.py) and http_proxy pointing at it, as .ci/run sets up.
	/// </summary>
	public class ValidateTests
	{
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void DocumentWithRuleAndAssetValidatesAndMissingOwnerNameIsReported(bool bOnline)
		{
			using (CRRManager form = Harness.StartForm())
			{
				Harness.Click(form, "ToolStripMenuItem_NewRule_Click");
				Harness.Click(form, "ToolStripMenuItem_NewAsset_Click");
				CRRDocument document = Harness.Field<CRRDocument>(form, "crrDocument");
				Assert.Equal("", document.Validate(bOnline));

				XmlNode owner = document.GetOwnerNodes()[0];
				owner.RemoveChild(owner.FirstChild);
				string sErrors = document.Validate(bOnline);
				Assert.Contains("Owner", sErrors);
				Assert.Contains("Name", sErrors);
			}
		}
	}
}
