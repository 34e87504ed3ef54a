/*
 * Builds the starting XML for a new rule list document. The constructor sets the document type and
 * calls the base Reset. initDefaultDom fills the shared dom with an XML declaration and a
 * namespaced RuleList root. The root carries version, revision, namespace and schema-location
 * attributes. Under it go an Owner block of placeholder contact values and an empty AssetList,
 * each created in the namespace the shared nsm resolves for the xmlrules prefix.
 */
using System.Xml;
using EnhancedControlLibrary;
using System.Windows.Forms;

namespace CRR_Manager
{
    class CRRDocument_RuleList : CRRDocument
    {
        public CRRDocument_RuleList()
        {
            dtType = DocumentType.DT_RuleList;
            Reset();
        }

        #region Implementation

        public override string GetDefaultName()
        {
            return "New RuleList Document";
        }

        public override string GetRootNodeName()
        {
            return "RuleList";
        }

        protected override void initDefaultDom()
        {
            // Create and insert XmlDeclaration
            XmlDeclaration xmldecl = dom.CreateXmlDeclaration("1.0", "utf-8", null);
            // When the dom has no root yet, DocumentElement is null, and InsertBefore with a null
            // reference appends, so the declaration ends up first.
            dom.InsertBefore(xmldecl, dom.DocumentElement);

            // Setup document with root elements, including namespaces and schema location
            XmlElement rulelist = dom.CreateElement(null, "RuleList", nsm.LookupNamespace("xmlrules"));
            rulelist.SetAttribute("version", "1");
            rulelist.SetAttribute("revision", "1");
            rulelist.SetAttribute("xmlns", "http://www.movielabs.com/cr/rules");
            rulelist.SetAttribute("xmlns:isan", "http://www.isan.org/ISAN/isan");
            rulelist.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // The three-argument overload puts schemaLocation in the XML Schema instance namespace
            // instead of leaving it unqualified.
            rulelist.SetAttribute("schemaLocation", "http://www.w3.org/2001/XMLSchema-instance", "http://www.movielabs.com/cr/rules rules.xsd");
            dom.AppendChild(rulelist);

            // Create owner and assetlist element
            XmlElement owner = dom.CreateElement("Owner", nsm.LookupNamespace("xmlrules"));
            dom.DocumentElement.AppendChild(owner);

            XmlElement assetlist = dom.CreateElement("AssetList", nsm.LookupNamespace("xmlrules"));
            dom.DocumentElement.AppendChild(assetlist);


            // create owner child elements
            XmlElement owner_name = dom.CreateElement("Name", nsm.LookupNamespace("xmlrules"));
            owner.AppendChild(owner_name);
            owner_name.AppendChild(dom.CreateTextNode("Your Company"));

            XmlElement owner_domain = dom.CreateElement("OwnerDomain", nsm.LookupNamespace("xmlrules"));
            owner.AppendChild(owner_domain);
            owner_domain.AppendChild(dom.CreateTextNode("www.your_domain.com"));

            XmlElement owner_email = dom.CreateElement("Email", nsm.LookupNamespace("xmlrules"));
            owner.AppendChild(owner_email);
            owner_email.AppendChild(dom.CreateTextNode("contact@your_domain.com"));

            XmlElement owner_phone = dom.CreateElement("Phone", nsm.LookupNamespace("xmlrules"));
            owner.AppendChild(owner_phone);
            owner_phone.AppendChild(dom.CreateTextNode("+440123456789"));
        }

        #endregion
    }
}
