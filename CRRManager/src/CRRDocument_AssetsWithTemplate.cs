/*
 * Builds the asset-with-template document: the constructor records its type, then the base Reset
 * makes a fresh dom and namespace manager, takes the name from GetDefaultName and calls
 * initDefaultDom to build the skeleton. GetRootNodeName must match the root element built here,
 * since GetChildNodes finds the root by that name.
 */
using System.Xml;

namespace CRR_Manager
{
	class CRRDocument_AssetsWithTemplate : CRRDocument
	{
		public CRRDocument_AssetsWithTemplate()
		{
			dtType	= CRRDocument.DocumentType.DT_AssetsWithTemplate;
			Reset();
		}


		public override string GetDefaultName()
		{
			return "New AssetsWithTemplate Document";
		}


		public override string GetRootNodeName()
		{
			return "AssetsWithTemplate";
		}


		protected override void initDefaultDom()
		{
			// Create basic document skeleton
			XmlNode docNode = dom.CreateXmlDeclaration("1.0", "utf-8", null);
			
			XmlElement	rootNode		= dom.CreateElement(
				null, 
				"AssetsWithTemplate", 
				nsm.LookupNamespace("xmlrules"));
			
			rootNode.SetAttribute(		"version",		"1");
			rootNode.SetAttribute(		"revision",		"1");
			rootNode.SetAttribute(		"xmlns",		"http://www.movielabs.com/cr/rules");
			rootNode.SetAttribute(		"xmlns:isan",	"http://www.isan.org/ISAN/isan");
			rootNode.SetAttribute(		"xmlns:xsi",	"http://www.w3.org/2001/XMLSchema-instance");
			// The local name is given with the schema-instance namespace URI, so the attribute is
			// placed in that namespace rather than left unqualified.
			rootNode.SetAttribute(		"schemaLocation", "http://www.w3.org/2001/XMLSchema-instance", "http://www.movielabs.com/cr/rules rules.xsd");
			
			// The dom is still empty, so the declaration is appended first. The root then becomes
			// the second child, which LoadedXmlFileType, NewRule and the export methods expect.
			dom.InsertBefore(docNode, dom.DocumentElement);
			dom.AppendChild(rootNode);
			
			// NewAsset looks up AssetList as a direct child of this root, and ImportOwner replaces
			// Owner where it stands.
			XmlElement	templateNode	= dom.CreateElement("TemplateID", nsm.LookupNamespace("xmlrules"));
            dom.DocumentElement.AppendChild(templateNode);
			templateNode.AppendChild(dom.CreateTextNode("00000000-0000-0000-0000-000000000000"));

			XmlElement	ownerNode		= dom.CreateElement("Owner", nsm.LookupNamespace("xmlrules"));
			dom.DocumentElement.AppendChild(ownerNode);

			XmlElement	assetListNode	= dom.CreateElement("AssetList", nsm.LookupNamespace("xmlrules"));
			dom.DocumentElement.AppendChild(assetListNode);
			
			// Create owner details
			XmlElement	ownerNameNode	= dom.CreateElement("Name", nsm.LookupNamespace("xmlrules"));
			ownerNode.AppendChild(ownerNameNode);
			ownerNameNode.AppendChild(dom.CreateTextNode("Your Company"));
			
			XmlElement	ownerDomainNode	= dom.CreateElement("OwnerDomain", nsm.LookupNamespace("xmlrules"));
			ownerNode.AppendChild(ownerDomainNode);
			ownerDomainNode.AppendChild(dom.CreateTextNode("www.your_domain.com"));
			
			XmlElement	ownerEmailNode	= dom.CreateElement("Email", nsm.LookupNamespace("xmlrules"));
			ownerNode.AppendChild(ownerEmailNode);
			ownerEmailNode.AppendChild(dom.CreateTextNode("contact@your_domain.com"));
			
			XmlElement	ownerPhoneNode	= dom.CreateElement("Phone", nsm.LookupNamespace("xmlrules"));
			ownerNode.AppendChild(ownerPhoneNode);
			ownerPhoneNode.AppendChild(dom.CreateTextNode("+440123456789"));
		}

	}
}
