/*
 * Pairs an XML node with an optional rules-validator item; both can be set after construction
 * through properties.
 */
using System.Xml;

namespace CRR_Manager
{
	public class CRRXmlRule
	{
		XmlNode xmlNode;
		RulesValidator.RVItem rule;

		public CRRXmlRule()
		{
			xmlNode = null; 
			rule = null;
		}

		public CRRXmlRule(XmlNode inXmlNode, RulesValidator.RVItem inRule)
		{
			xmlNode = inXmlNode;
			rule = inRule;
		}

		public XmlNode XmlNode
		{
			set
			{
				xmlNode = value;
			}

			get
			{
				return xmlNode;
			}
		}

		public RulesValidator.RVItem Rule
		{
			set
			{
				rule = value;
			}

			get
			{
				return rule;
			}
		}

		/// <summary>
		/// True only when a validator item is attached; the node may still be null.
		/// </summary>
		public bool HasRule() 
		{
			return null != rule;
		}

	}
}
