using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CRR_Manager.Tests
{
	/// <summary>
	/// Reaches the main form's private controls and handlers, so tests run the handlers the
	/// program's menus and list view run.
	/// </summary>
	static class Harness
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static CRRManager StartForm()
		{
			CRRManager form = new CRRManager();
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, Any).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, Any).Invoke(target, args);
		}

		public static void Click(CRRManager form, string handler)
		{
			Call(form, handler, form, EventArgs.Empty);
			Application.DoEvents();
		}

		/// <summary>
		/// Runs a step and answers the modal dialogs that it opens, in turn, as the user would;
		/// returns their titles.
		/// </summary>
		public static System.Collections.Generic.List<string> Answer(Action step, params DialogResult[] answers)
		{
			System.Collections.Generic.List<string> asked = new System.Collections.Generic.List<string>();
			Timer answer = new Timer();
			answer.Interval = 100;
			answer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
					if (open.Modal && DialogResult.None == open.DialogResult && asked.Count < answers.Length)
					{
						asked.Add(open.Text);
						open.DialogResult = answers[asked.Count - 1];
						return;
					}
			};
			answer.Start();
			step();
			answer.Stop();
			return asked;
		}

		public static EnhancedControlLibrary.EnhancedListView Details(CRRManager form)
		{
			return Field<EnhancedControlLibrary.EnhancedListView>(form, "detailsPanel1ListView");
		}

		public static ListViewItem Row(CRRManager form, string name)
		{
			foreach (ListViewItem item in Details(form).Items)
				if (item.Text == name)
					return item;
			return null;
		}

		/// <summary>
		/// A mouse click on a cell of the details list, as the list view receives it.
		/// </summary>
		public static void ClickCell(CRRManager form, ListViewItem item, int column)
		{
			System.Drawing.Rectangle bounds = item.SubItems[column].Bounds;
			Call(Details(form), "EnhancedListView_MouseUp", Details(form),
				new MouseEventArgs(MouseButtons.Left, 1, bounds.X + 5, bounds.Y + bounds.Height / 2, 0));
			Application.DoEvents();
		}

		public static TreeNode SelectedNode(CRRManager form)
		{
			return Field<TreeView>(form, "assetRulesTreeView").SelectedNode;
		}

		public static void Select(CRRManager form, System.Xml.XmlNode node)
		{
			Call(form, "navigateToXmlNode", node);
			Application.DoEvents();
		}

		public static string Write(string text)
		{
			string sPath = System.IO.Path.GetTempFileName();
			System.IO.File.WriteAllText(sPath, text);
			return sPath;
		}

		/// <summary>
		/// Loads a file into the form's document and redraws, as File > Open does once its dialog
		/// has given a file name.
		/// </summary>
		public static CRRDocument Open(CRRManager form, string xml)
		{
			string sPath = Write(xml);
			CRRDocument document = Field<CRRDocument>(form, "crrDocument");
			string sError;
			Xunit.Assert.True(document.LoadXml(sPath, out sError), sError);
			Call(form, "updateGeofilter");
			Call(form, "updateTreeView");
			return document;
		}

		public const string CountriesXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<RuleList version=""1"" revision=""1"" xmlns=""http://www.movielabs.com/cr/rules"">
  <Owner><Name>Studio</Name><OwnerDomain>studio.com</OwnerDomain><Email>a@studio.com</Email><Phone>+1</Phone></Owner>
  <AssetList><Asset><OriginalAssetName>Film</OriginalAssetName><OriginalAssetID type=""URI"">http://studio.com/film</OriginalAssetID></Asset></AssetList>
  <Rule name=""US only"" priority=""100""><Actions><TakeDown><CountryList type=""include""><Country>us</Country></CountryList></TakeDown></Actions></Rule>
  <Rule name=""Not US"" priority=""90""><Actions><TakeDown><CountryList type=""exclude""><Country>US</Country></CountryList></TakeDown></Actions></Rule>
  <Rule name=""France"" priority=""80""><Actions><TakeDown><CountryList type=""include""><Country>fr</Country></CountryList></TakeDown></Actions></Rule>
</RuleList>";

		/// <summary>
		/// Picks a country from Rules > View Country.
		/// </summary>
		public static Geofilter ViewCountry(CRRManager form, string country)
		{
			Geofilter filter = Field<Geofilter>(form, "gfCountryFilter");
			foreach (ToolStripItem item in filter.Menu.DropDownItems)
				if (item.Text == country)
					filter.GeofilterToolStripMenuItem_Click(item, EventArgs.Empty);
			Application.DoEvents();
			return filter;
		}

		/// <summary>
		/// Names of the rules in a saved or exported file.
		/// </summary>
		public static string RuleNames(string sPath)
		{
			System.Xml.XmlDocument saved = new System.Xml.XmlDocument();
			saved.Load(sPath);
			string sNames = "";
			foreach (System.Xml.XmlNode node in saved.DocumentElement.ChildNodes)
				sNames += (null != node.Attributes["name"] ? node.Attributes["name"].Value : node.Name) + ";";
			return sNames;
		}

		public static TreeNode DocumentNode(CRRManager form)
		{
			return Field<TreeView>(form, "assetRulesTreeView").Nodes[0].Nodes[0];
		}

		public static string[] ChildTexts(TreeNode node)
		{
			string[] texts = new string[node.Nodes.Count];
			for (int i = 0; i < texts.Length; ++i)
				texts[i] = node.Nodes[i].Text;
			return texts;
		}
	}
}
