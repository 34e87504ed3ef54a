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
