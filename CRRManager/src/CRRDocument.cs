using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace CRR_Manager
{
	/// <summary>
	/// Base for the editor's XML documents; subclasses supply the default name, root element name
	/// and starting skeleton, and must call Reset after setting dtType.
	/// </summary>
	public abstract class CRRDocument
	{
		public enum DocumentType	{	DT_Unknown,DT_RuleList,DT_AssetsWithTemplate	}


		protected string		sName;
		protected string		sFilePath;
		protected bool			bSaved;
		protected bool			bFullVersionMode;
		protected XmlDocument	dom;
		protected XmlNamespaceManager nsm;
		protected RulesValidator	rv;
		protected DocumentType		dtType;


		// ----------  CRRDocument  ----------
		public CRRDocument()
		{
		}



		// ----------  GetDefaultName  ----------
		public virtual string GetDefaultName()
		{
			return "New Document";
		}



		// ----------  GetRootNodeName  ----------
		public virtual string GetRootNodeName()
		{
			return "unknown";
		}



        // ----------  GetDocumentType  ----------
		public DocumentType GetDocumentType()
		{
			return dtType;
		}



		// ----------  Reset  ----------
		public void Reset()
		{
			// Reset restores the state of a freshly created document: default name, no file path,
			// marked as saved and baseline (not full version) mode.
			sName				= GetDefaultName();
			sFilePath			= "";
			bSaved				= true;
			bFullVersionMode	= false;
			rv					= new RulesValidator();

			// setup a default document object
			dom = new XmlDocument();
			// The prefixes registered here are the ones every XPath query and element creation in
			// this class resolves against, so they must be in place before initDefaultDom runs.
			nsm = new XmlNamespaceManager(dom.NameTable);
			nsm.AddNamespace("xmlrules", "http://www.movielabs.com/cr/rules");
			nsm.AddNamespace("coral", "http://www.coral-interop.org/arch/core/4-0");
			nsm.AddNamespace("isan", "http://www.isan.org/ISAN/isan");

			// Subclass hook that builds the default skeleton into the new dom.
			initDefaultDom();
		}



		// ----------  Modified  ----------
		public void Modified()
		{
			bSaved = false;
		}



		// ----------  Saved  ----------
		public bool Saved
		{
			get{return bSaved;}
			set{bSaved = value;}
		}



		// ----------  Name  ----------
		public string Name
		{
			get{return this.sName;}
			set{this.sName = value;}
		}



		// ----------  FullVersionMode  ----------
		public bool FullVersionMode
		{
			get{return bFullVersionMode;}
			set{bFullVersionMode = value;}
		}



		// ----------  RulesValidator  ----------
		public RulesValidator RulesValidator
		{
			get{return rv;}
		}



		// ----------  Dom  ----------
		public XmlDocument Dom
		{
			get{return dom;}
		}



		// ----------  NameSpaceManager  ----------
		public XmlNamespaceManager NameSpaceManager
		{
			get{return nsm;}
		}



		// ----------  GetChildNodes  ----------
		public XmlNodeList GetChildNodes()
		{
			// Only the top-level node whose name equals GetRootNodeName counts; returns null when
			// the loaded root has a different name.
			XmlNodeList domNodes = dom.ChildNodes;
			foreach(XmlNode node in domNodes)
			{
				if(this.GetRootNodeName() == node.Name)
				{
					return node.ChildNodes;
				}
			}
			return null;
		}



		// ----------  GetOwnerNodes  ----------
		public XmlNodeList GetOwnerNodes()
		{
			return dom.SelectNodes("descendant::xmlrules:Owner", nsm);
		}



        // ----------  GetAssetListNodes  ----------
		public XmlNodeList GetAssetListNodes()
		{
			return dom.SelectNodes("descendant::xmlrules:AssetList", nsm);
		}



		// ----------  GetRuleNodes  ----------
		public XmlNodeList GetRuleNodes()
		{
			return dom.SelectNodes("descendant::xmlrules:Rule", nsm);
		}



		// ----------  LoadXml  ----------
		public bool LoadXml(string sPath, out string sError)
		{
			// The file is read into a new dom that replaces the previous one only on success, so
			// a failed load leaves the old document; a loaded file counts as saved.
			XmlDocument newDom = new XmlDocument();
			if(loadXML(newDom, sPath, out sError))
			{
				dom = newDom;
				sFilePath = sPath;
				bSaved = true;
				return true;
			}
			return false;
		}



		// ----------  LoadedXmlFileType  ----------
		public DocumentType LoadedXmlFileType()
		{
			// Assumes the first child is the XML declaration and the second is the root; a file
			// without a declaration, or with a comment before the root, reports DT_Unknown.
			IEnumerator ie = dom.ChildNodes.GetEnumerator();
			if(ie.MoveNext())
			{	// This is the xml decl.
				if(ie.MoveNext())
				{	// This is the root node.
					System.Xml.XmlNode xn = ie.Current as System.Xml.XmlNode;
					switch(xn.Name)
					{
						case "RuleList"			:return(DocumentType.DT_RuleList);
						case "AssetsWithTemplate":return(DocumentType.DT_AssetsWithTemplate);
					}
				}
			}
			return(DocumentType.DT_Unknown);	// Failed to find document type.
		}



        // ----------  loadXML  ----------
		private bool loadXML(XmlDocument inDoc, string sPath, out string sError)
		{
			sError = "";
			try
			{
				// Only XmlException is turned into an error message; IO errors such as a missing
				// file propagate to the caller.
				inDoc.Load(sPath);
			}
			catch(System.Xml.XmlException ex)
			{
				sError = ex.Message;
				return false;
			}
			
			return true;
		}



		// ----------  SaveXML  ----------
		public bool SaveXML(out string sError)
		{
			if(saveXML(dom, sFilePath, out sError))
			{
				bSaved = true;
				return true;
			}
			return false;
		}



		// ----------  SaveXmlAs  ----------
		public bool SaveXmlAs(string sNewFilePath, Geofilter gfFilter, out string sError)
		{
			// Saving works on a deep clone so the geofilter removes rules from the written file
			// only, never from the document being edited.
			System.Xml.XmlDocument saveDom = dom.Clone() as System.Xml.XmlDocument;

			if(gfFilter.Enabled)
			{	// Filter rule WITHIN the xml document copy and not in the document itself.
				System.Xml.XmlNodeList rules	= saveDom.SelectNodes("descendant::xmlrules:Rule", nsm);
				// SelectNodes may read its matches lazily, so they are copied first; removing a
				// matched rule from the tree during the loop then ends or skips nothing.
				ArrayList ruleList = new ArrayList();
				foreach(System.Xml.XmlNode rule in rules)
					ruleList.Add(rule);
				foreach(System.Xml.XmlNode rule in ruleList)
				{
					if(gfFilter.FilterXmlNode(rule))
					{	// This rule is filtered OUT, remove it from the copy.
						rule.ParentNode.RemoveChild(rule);
					}
				}
			}

			if(saveXML(saveDom, sNewFilePath, out sError))
			{
				// After Save As the document points at the new path and is marked saved, even
				// though the filtered file may hold fewer rules than the dom.
				sFilePath	= sNewFilePath;
				bSaved		= true;
				return true;
			}
			return false;
		}



        // ----------  saveXML  ----------
		private bool saveXML(XmlDocument inDoc, string sFilename, out string sError)
		{
			sError = "";
			try
			{
				inDoc.Save(sFilename);
			}
			catch(System.Xml.XmlException ex)
			{
				sError = ex.Message;
				return false;
			}
			
			return true;
		}



		/// ----------  FindAttributeValue  ----------
		///	<summary>Return the node's attribute's value for the specified node.
        /// </summary>
		public string FindAttributeValue(XmlNode inNode, string  inAttributeName)
		{
			// Returns an empty string both when the attribute is missing and when it is present
			// with an empty value.
			foreach(XmlAttribute node in inNode.Attributes)
			{
				if(inAttributeName == node.Name)
				{
					return node.Value;
				}
			}
			return "";
		}



        // ----------  FindXmlAttribute  ----------
		public XmlAttribute FindXmlAttribute(XmlNode inNode, string inAttributeName)
		{
			if(inNode.Attributes != null)
			{
				foreach(XmlAttribute node in inNode.Attributes)
				{
					if(inAttributeName == node.Name)
					{
						return node;
					}
				}
			}
			return null;
		}



        // ----------  FindXmlChild  ----------
		public XmlNode FindXmlChild(XmlNode inNode, string inChildName)
		{
			if(inNode.ChildNodes != null)
			{
				foreach(XmlNode node in inNode.ChildNodes)
				{
					if(inChildName == node.Name)
					{
						return node;
					}
				}
			}
			return null;
		}



        // ----------  FindXmlNestedChild  ----------
		public XmlNode FindXmlNestedChild(XmlNode inNode, string inChildName)
		{
			// Depth-first search: each child is tested, then its subtree is searched before moving
			// on to the next sibling, so the first match in document order wins.
			if(inNode.ChildNodes != null)
			{
				foreach(XmlNode node in inNode.ChildNodes)
				{
					if(inChildName == node.Name)
					{
						return node;
					}

					// Not at this level, so look for this child name at the next level.
					XmlNode nestedNode = FindXmlNestedChild(node, inChildName);
					if(nestedNode != null)
					{
						return nestedNode;
					}
				}
			}
			return null;
		}



        // ----------  FindXmlNestedChild  ----------
		public XmlNode FindXmlNestedChild(XmlNodeList inNodeList, string inChildName)
		{
			if(inNodeList != null)
			{
				foreach(XmlNode node in inNodeList)
				{
					if(inChildName == node.Name)
					{
						return node;
					}

					// Not at this level, so look for this child name at the next level.
					XmlNode nestedNode = FindXmlNestedChild(node, inChildName);
					if(nestedNode != null)
					{
						return nestedNode;
					}
				}
			}
			return null;
		}



        // ----------  RemoveXmlNode  ----------
		public bool RemoveXmlNode(XmlNode inNode)
		{
			// ArgumentException from RemoveChild reports failure; the document is marked unsaved
			// only when removal succeeds.
			try{inNode.ParentNode.RemoveChild(inNode);bSaved = false;}
			catch(System.ArgumentException)
			{
				return false;
			}
			return true;
		}



		// ----------  CreateXmlChildNode  ----------
		public XmlNode CreateXmlChildNode(XmlNode inXmlParentNode, RulesValidator.RVItem inParentRules, RulesValidator.RVItem inChildRules)
		{
			if(inChildRules != null && inXmlParentNode != null)
			{
				// Items whose type is carried by the parent produce a bare text node with the
				// default value instead of an element.
				if(inChildRules.bParentTakesType)
				{
					if(inChildRules is RulesValidator.RVItemString)
					{	// For adding attributes/elements which the parent is dependent on.
						XmlNode node = dom.CreateNode(XmlNodeType.Text, "", nsm.LookupNamespace("xmlrules"));
						node.Value = inChildRules.sDefault;
						inXmlParentNode.AppendChild(node);
						return node;
					}
				}
				else
				{	// Add a child element.
					XmlNode newChild = null;
					// The prefix of the schema name picks the namespace: "cor:" maps to coral,
					// "isan:" to isan, anything else to the rules namespace.
					if(inChildRules.sName.Length>4 && ("cor:" == inChildRules.sName.Substring(0, 4)) )
					{	// Coral element, resolve to correct namespace.
						newChild = dom.CreateElement(inChildRules.sName, nsm.LookupNamespace("coral"));
					}
					else if(inChildRules.sName.Length>5 && ("isan:" == inChildRules.sName.Substring(0, 5)) )
					{	// ISAN element, resolve to correct namespace.
						newChild = dom.CreateElement(inChildRules.sName, nsm.LookupNamespace("isan"));
					}
					else
					{	// Otherwise it's a default element, rules namespace.
						newChild = dom.CreateElement(inChildRules.sName, nsm.LookupNamespace("xmlrules"));
					}

					if(newChild != null)
					{	// Stick it in the right order.
						if(inParentRules == null)
						{	// We don't know the parent besides the xml document, therefore it's unordered.
							inXmlParentNode.AppendChild(newChild);
						}
						else
						{	// We know the parent, therefore need to modify the childs order.
							// Walks the parent's schema children up to the new element's type,
							// remembering the last existing instance of each earlier type; the
							// new node goes after the last one found. For schema order A, B, C
							// with existing A, A and a new C, C is inserted after the second A.
							XmlNode prevSibling = null;
							foreach(RulesValidator.RVItem rvChild in inParentRules.aChildren)
							{
								if(rvChild.sName == newChild.Name)
								{	// Have found the place in order to insert the item.
									break;
								}
								// Find an existing child of this preceding type.
								foreach(XmlNode child in inXmlParentNode.ChildNodes)
								{
									if(child.Name == rvChild.sName)
									{
										prevSibling = child;
									}
								}
							}
							// Insert node after previous node
							if(prevSibling == null)
							{
								// With no preceding sibling type present, the new node becomes the
								// first child.
								if (inXmlParentNode.FirstChild != null) 
									inXmlParentNode.InsertBefore(newChild, inXmlParentNode.FirstChild);
								else
									inXmlParentNode.AppendChild(newChild);
							}
							else
							{
								inXmlParentNode.InsertAfter(newChild, prevSibling);
							}

						}
						// Mark document as unsaved.
						bSaved = false;

						// If the node to be added has any mandatory attributes, add these too.
						foreach(RulesValidator.RVItem rv_att in inChildRules.aAttributes)
						{
							// Only attributes whose option requires at least one occurrence are
							// created here; optional ones are left for the user.
							switch(rv_att.oOption)
							{
								case RulesValidator.RVOption.AtLeastOne:
								case RulesValidator.RVOption.MoreThanOne:
								case RulesValidator.RVOption.One:
									XmlAttribute newAtt = AddXmlNodeAttribute(newChild, rv_att.sName);
									if(newAtt != null)
									{	// This is a mandatory attribute, therefor need to set the default initial value as well.
										newAtt.Value = rv_att.sDefault;

										// Nested rule items association
										if((inChildRules.sParentAttributeOptionTrigger != null) && (inChildRules.aOptionChildren.Count > 0))
										{	// Is the element that was just added an attribute option that triggers the addition of further elements.
											// The attribute's default value selects which option
											// child to create in turn.
											RulesValidator.RVItem rvFutureChild = inChildRules.aOptionChildren[newAtt.Value] as RulesValidator.RVItem;
											switch(rvFutureChild.oOption)
											{
												case RulesValidator.RVOption.AtLeastOne:
												case RulesValidator.RVOption.MoreThanOne:
												case RulesValidator.RVOption.One:
													CreateXmlChildNode(newChild, inChildRules, rvFutureChild);
													break;
											}
										}
									}
									break;
							}
						}

						// If the node to be added has any mandatory children, add these too.
						foreach(RulesValidator.RVItem rv_child in inChildRules.aChildren)
						{
							switch(rv_child.oOption)
							{
								case RulesValidator.RVOption.AtLeastOne:
								case RulesValidator.RVOption.MoreThanOne:
								case RulesValidator.RVOption.One:
									CreateXmlChildNode(newChild, inChildRules, rv_child);
									break;
							}
						}

						// If the node to be added can contain text, add it now.
						if(inChildRules is RulesValidator.RVItemString && !(inChildRules is RulesValidator.RVItemVariesString))
						{	// Need to add transfer string node to this element.
							XmlNode node = dom.CreateNode(XmlNodeType.Text, "", nsm.LookupNamespace("xmlrules"));
							node.Value = inChildRules.sDefault;
							newChild.AppendChild(node);
						}
					}
					return newChild;
				}
			}
			return null;
		}



		// ----------  AddXmlNodeAttribute  ----------
		public XmlAttribute AddXmlNodeAttribute(XmlNode inXmlNode, string sAttributeName)
		{
			XmlAttribute newAtt = dom.CreateAttribute(sAttributeName);
			if(newAtt != null && inXmlNode != null)
			{
				inXmlNode.Attributes.Append(newAtt);
				bSaved = false;
				return newAtt;
			}
			return null;
		}



		// ----------  RemoveXmlNodeAttribute  ----------
		public void RemoveXmlNodeAttribute(XmlNode inXmlNode, string sName)
		{
			if(inXmlNode != null)
			{
				IEnumerator ie = inXmlNode.Attributes.GetEnumerator();
				while(ie.MoveNext())
				{
					System.Xml.XmlAttribute xa = ie.Current as System.Xml.XmlAttribute;
					if(xa.Name == sName)
					{
						inXmlNode.Attributes.Remove(xa);
						bSaved = false;
						return;
					}
				}
			}
		}



		// ----------  HasAssetList  ----------
		public bool HasAssetList()
		{
			XmlNodeList alNodes = dom.SelectNodes("descendant::xmlrules:AssetList", nsm);
			IEnumerator eAssetLists = alNodes.GetEnumerator();
			if(eAssetLists.MoveNext())
			{
				return true;
			}
			return false;
		}



		// ----------  NewAssetList  ----------
		public XmlNode NewAssetList()
		{
			// In a rule list the asset list must precede the first Rule element; otherwise it is
			// appended at the end of the root.
			if(GetDocumentType() == DocumentType.DT_RuleList)
			{	// Need to insert an asset list before the first rule set.
				IEnumerator ie = dom.DocumentElement.ChildNodes.GetEnumerator();
				while(ie.MoveNext())
				{
					if("Rule" == (ie.Current as System.Xml.XmlNode).Name)
					{	// Found first rule set, insert al before it.
						XmlElement newAL = dom.CreateElement("AssetList", nsm.LookupNamespace("xmlrules"));
						return dom.DocumentElement.InsertBefore(newAL, ie.Current as System.Xml.XmlNode);
					}
				}
			}
			// Couldn't find any rule sets, so just add the al at the end of the document.
			XmlElement newAL2 = dom.CreateElement("AssetList", nsm.LookupNamespace("xmlrules"));
			return dom.DocumentElement.AppendChild(newAL2);
		}



		// ----------  ImportAssets  ----------
		public bool ImportAssets(ArrayList assets)
		{
			if(!HasAssetList())
			{	// Need to add an Asset List.
				XmlElement al = dom.CreateElement("AssetList", nsm.LookupNamespace("xmlrules"));
				dom.DocumentElement.AppendChild(al);
			}

			bool bChanged = false;
			XmlNodeList alNodes = dom.SelectNodes("descendant::xmlrules:AssetList", nsm);
			IEnumerator eAssetLists = alNodes.GetEnumerator();
			// Imported assets always go into the first asset list found in document order.
			if(eAssetLists.MoveNext())
			{
				XmlNode egAssetList = eAssetLists.Current as System.Xml.XmlNode;	// egAssetList = example Asset List.
				foreach(CSVOptions.Asset asset in assets)
				{
					XmlNode egAsset = dom.CreateElement("Asset", nsm.LookupNamespace("xmlrules"));
					egAssetList.AppendChild(egAsset);

					if(asset.sOriginalAssetName != null)
					{	// Add the asset name
						XmlNode egAssetName = dom.CreateElement("OriginalAssetName", nsm.LookupNamespace("xmlrules"));
						egAsset.AppendChild(egAssetName);
						egAssetName.AppendChild(dom.CreateTextNode(asset.sOriginalAssetName));
					}

					if(asset.sAssetID != null)
					{	// Add the asset ID
						XmlNode egAssetID		= dom.CreateElement("OriginalAssetID", nsm.LookupNamespace("xmlrules"));
						egAsset.AppendChild(egAssetID);
						XmlAttribute egAttType	= dom.CreateAttribute("type");
						egAttType.Value			= asset.sAssetIDType;
						egAssetID.Attributes.Append(egAttType);
						// An ISAN ID is stored as the root attribute of a nested ISAN element; the
						// other listed types store the ID as element text, and any unlisted type
						// keeps only the type attribute.
						if(asset.sAssetIDType == "ISAN")
						{
							XmlNode egISAN			= dom.CreateElement("isan:ISAN", nsm.LookupNamespace("isan"));
							egAssetID.AppendChild(egISAN);
							XmlAttribute egAttRoot	= dom.CreateAttribute("root");
							egAttRoot.Value			= asset.sAssetID;
							egISAN.Attributes.Append(egAttRoot);
						}
						else if(asset.sAssetIDType == "UUID" || asset.sAssetIDType == "URI" || asset.sAssetIDType == "Grid" || asset.sAssetIDType == "ISRC"  || asset.sAssetIDType == "other")
						{	// Add the asset id as the node text.
							XmlNode egAssetIDAsText	= dom.CreateTextNode(asset.sAssetID);
							egAssetID.AppendChild(egAssetIDAsText);
						}
					}

					if(asset.sAlternateURL != null)
					{	// Add the alt url
						XmlNode egAltURL		= dom.CreateElement("AlternateURL", nsm.LookupNamespace("xmlrules"));
						egAsset.AppendChild(egAltURL);
						egAltURL.AppendChild(dom.CreateTextNode(asset.sAlternateURL));
					}

					if(asset.sAlternateInfo != null)
					{	// Add the alt info
						XmlNode egAltInfo		= dom.CreateElement("AlternateInfo", nsm.LookupNamespace("xmlrules"));
						egAsset.AppendChild(egAltInfo);
						egAltInfo.AppendChild(dom.CreateTextNode(asset.sAlternateInfo));
					}

					// Mark document as unsaved.
					bSaved = false;

					bChanged = true;
				}
			}
			return bChanged;
		}



		// ----------  HasRules  ----------
		public bool HasRules()
		{
			XmlNodeList rules = dom.SelectNodes("descendant::xmlrules:Rule", nsm);
			IEnumerator eRules = rules.GetEnumerator();
			return eRules.MoveNext();
		}



		// ----------  ImportRules  ----------
		public bool ImportRules(string sFileName, bool bOverwrite, out string sError)
		{
			bool bChanged = false;
			// The import file is read first, so with overwrite the document's rules are removed
			// only when the file has loaded and holds rules to take their place.
			XmlDocument inDom = new XmlDocument();
			bool bLoaded = loadXML(inDom, sFileName, out sError);
			if(bOverwrite && bLoaded && null != inDom.SelectSingleNode("descendant::xmlrules:Rule", nsm))
			{	// Remove all existing rule sets from the document.
				XmlNodeList rules = dom.SelectNodes("descendant::xmlrules:Rule", nsm);
				// The matches are copied first, as SelectNodes may read them lazily.
				ArrayList ruleList = new ArrayList();
				foreach(XmlNode rule in rules)
					ruleList.Add(rule);
				IEnumerator eRules = ruleList.GetEnumerator();
				while(eRules.MoveNext())
				{
					// Removal through the document element assumes every Rule is a direct child of
					// the root; a nested Rule would make RemoveChild throw.
					this.Dom.DocumentElement.RemoveChild(eRules.Current as System.Xml.XmlNode);
				}
			}

			if(bLoaded)
			{	// Successfully loaded xml file.
				// Get the rule sets out it.
				XmlNodeList inRules = inDom.SelectNodes("descendant::xmlrules:Rule", nsm);
				IEnumerator einRules = inRules.GetEnumerator();
				while(einRules.MoveNext())
				{	// For each rule set, import it.
					XmlNode importRuleSet = dom.ImportNode(einRules.Current as System.Xml.XmlNode, true);
					if(this.Dom.DocumentElement.AppendChild(importRuleSet) != null)
					{	// Rule set appended successfully.
						bSaved = false;
						bChanged = true;
					}
				}
			}
			
			return bChanged;	// Return False if no rules were imported.
		}



        // ----------  ExportRules  ----------
		public bool ExportRules(string sFileName, Geofilter filter)
		{
			// Create a new document.
			XmlDocument expDom = new XmlDocument();
			// Start by setting up just a default top-level, the rest will be extracted from the doc.
			XmlNode importNode = expDom.ImportNode(Dom.FirstChild.NextSibling, true);
			expDom.AppendChild(importNode);

			// Gather all of the xmlnode objects which aren't Rules, and add them to an array list.
			ArrayList expNodes = new ArrayList();
			foreach(XmlNode cnode in expDom.FirstChild.ChildNodes)
			{
				// A Rule is dropped from the export when the filter rejects it; every non-Rule
				// child is always dropped.
				if(cnode.Name != "Rule" || (filter != null && filter.FilterXmlNode(cnode)))
				{
					expNodes.Add(cnode);
				}
			}

			// Remove the xmlnodes from the list (thereby removing all but rule nodes).
			IEnumerator eNode = expNodes.GetEnumerator();
			while (eNode.MoveNext())
			{
				expDom.FirstChild.RemoveChild(eNode.Current as System.Xml.XmlNode);
			}

			// Finally save the new document.
			string sError;
			return saveXML(expDom, sFileName, out sError);
		}



        // ----------  ExportAssets  ----------
		public bool ExportAssets(string sFileName, bool bSaveAsXml)
		{
			// Check filename as valid.
			if(sFileName.Length < 1)
			{	// Filename is invalid - return exception.
				throw new Exception("No filename specified.");
			}

			// Create a new document.
			XmlDocument	expDom = new XmlDocument();
			XmlNode importNode = expDom.ImportNode(Dom.FirstChild.NextSibling, true);
			expDom.AppendChild(importNode);
			ArrayList expNodes = new ArrayList();
			foreach(XmlNode cnode in expDom.FirstChild.ChildNodes)
			{
				if(cnode.Name != "AssetList")
				{
					expNodes.Add(cnode);
				}
			}
			IEnumerator eNode = expNodes.GetEnumerator();
			while (eNode.MoveNext())
			{
				expDom.FirstChild.RemoveChild(eNode.Current as System.Xml.XmlNode);
			}
			// Document now includes only the asset list node.


			// Save as csv or as xml ?
			if(bSaveAsXml)
			{	// Save as xml.
				string sError;
				return saveXML(expDom, sFileName, out sError);

			}
			else
			{	// Save as csv.
				// CSV rows hold name, ID, alternate URL and alternate info, each followed by a
				// comma and ended by a newline; a value holding a comma, quote or line break is
				// quoted, and the text is UTF-8 encoded.
				FileStream fs = File.Create(sFileName);
				try
				{
					// Now add in the assets from the AL.
					IEnumerator ieNode = expDom.FirstChild.FirstChild.ChildNodes.GetEnumerator();
					while(ieNode.MoveNext())
					{
						XmlNode egNode = (System.Xml.XmlNode)ieNode.Current;	// Example Asset in Asset list of current document.
						string sOriginalAssetName	= "";
						string sOriginalAssetID		= "";
						string sAlternateURL		= "";
						string sAlternateInfo		= "";
						
						// For each element (node) of the asset, store necessary info.
						foreach(XmlNode nodeElement in egNode.ChildNodes)
						{
							// Only the first child's value is used, so for an ISAN ID held as an
							// attribute on a nested element the column comes out empty.
							string sContent = getNodeText(nodeElement);
							switch(nodeElement.Name)
							{
								case "OriginalAssetName":	{sOriginalAssetName = sContent;break;}
								case "OriginalAssetID":		{sOriginalAssetID	= sContent;break;}
								case "AlternateURL":		{sAlternateURL		= sContent;break;}
								case "AlternateInfo":		{sAlternateInfo		= sContent;break;}
							}
						}

						// Construct line of csv text.
						string sAssetCSV = "";
						foreach(string sValue in new string[]{sOriginalAssetName, sOriginalAssetID, sAlternateURL, sAlternateInfo})
							sAssetCSV += (sValue.IndexOfAny(",\"\r\n".ToCharArray()) < 0 ? sValue : "\"" + sValue.Replace("\"", "\"\"") + "\"") + ",";
						sAssetCSV += "\n";
						// Write bytes to file.
						byte[] buff = (new UTF8Encoding()).GetBytes(sAssetCSV);
						fs.Write(buff, 0, buff.Length);
					}
				}
				finally
				{
					// Close the file.
					fs.Close();
				}

				// Done, return success.
				return true;
			}
		}



		// ----------  NewRule  ----------
		public XmlNode NewRule()
		{
			XmlNode rflist = Dom.FirstChild.NextSibling;
			if(rflist != null)
			{
				// The stack is popped from the top, so the lookup path reads RuleList then Rule.
				Stack search = new Stack();
				search.Push("Rule");
				search.Push("RuleList");
				XmlNode newNode = CreateXmlChildNode(rflist, null, rv.FindRulesItem(search));
				if(newNode != null)
				{
					bSaved = false;
					return newNode;
				}
			}
			return null;
		}



		// ----------  NewAsset  ----------
		public XmlNode NewAsset()
		{
			XmlNode assetList = FindXmlChild(Dom.FirstChild.NextSibling, "AssetList");
			if(assetList != null)
			{
				Stack search = new Stack();
				search.Push("Asset");
				search.Push("AssetList");
				// Pushed last so it is searched first, keeping the lookup from matching an
				// AssetList under a different root.
				search.Push(this.GetRootNodeName());	// Bypass the other tree which has the same parent
				XmlNode newNode = CreateXmlChildNode(assetList, null, rv.FindRulesItem(search));
				if(newNode != null)
				{
					bSaved = false;
					return newNode;
				}
			}
			return null;
		}



		// ----------  NewGroup  ----------
		public XmlNode NewGroup(XmlNode nodeParent)
		{
			if(nodeParent != null)
			{
				XmlNode newNode = CreateXmlChildNode(nodeParent, null, rv.GetGroupRulesItem());
				if(newNode != null)
				{
					nodeParent.AppendChild(newNode);
					bSaved = false;
					return newNode;
				}
			}
			return null;
		}



		// ----------  NewCountry  ----------
		public XmlNode NewCountry(XmlNode nodeParent)
		{
			if(nodeParent != null)
			{
				XmlNode newNode = CreateXmlChildNode(nodeParent, null, rv.GetCountryRulesItem());
				if(newNode != null)
				{
					nodeParent.AppendChild(newNode);
					bSaved = false;
					return newNode;
				}
			}
			return null;
		}



        // ----------  ImportOwner  ----------
		public bool ImportOwner(string sFileName)
		{
			string sError;
			XmlDocument inDom = new XmlDocument();
			if(loadXML(inDom,sFileName, out sError))
			{	// Successfully loaded xml file.

				XmlNodeList ownerNodes = inDom.SelectNodes("descendant::xmlrules:Owner", nsm);
				IEnumerator ownerNode = ownerNodes.GetEnumerator();
				while(ownerNode.MoveNext())
				{
					XmlNode inNode = ownerNode.Current as System.Xml.XmlNode;

					// The first Owner in this document is replaced by the first imported Owner;
					// the method returns after one replacement.
					XmlNode owner = FindXmlNestedChild(dom.ChildNodes, "Owner");
					if(inNode != null && owner != null)
					{
						XmlNode impNode = dom.ImportNode(inNode, true);
						// ReplaceChild on the document element requires the existing Owner to be a
						// direct child of the root.
						if(owner == dom.DocumentElement.ReplaceChild(impNode, owner))
						{
							bSaved = false;
							return true;
						}
					}
				}
			}

			return false;
		}



		// ----------  ExportOwner  ----------
		public bool ExportOwner(string sFileName)
		{
			// Create new document.
			XmlDocument expDom = new XmlDocument();
			XmlNode expRootNode = Dom.CloneNode(true);
			XmlNode importNode = expDom.ImportNode(expRootNode.FirstChild.NextSibling, true);
			expDom.AppendChild(importNode);
			// Empty out remaining nodes.
			ArrayList expNodes = new ArrayList();
			foreach(XmlNode cnode in expDom.FirstChild.ChildNodes)
			{
				if(cnode.Name != "Owner")
				{
					expNodes.Add(cnode);
				}
			}
			IEnumerator eNode = expNodes.GetEnumerator();
			while (eNode.MoveNext())
			{
				expDom.FirstChild.RemoveChild(eNode.Current as System.Xml.XmlNode);
			}

			// Finally save the document.
			string sError;
			return saveXML(expDom, sFileName, out sError);
		}



		// ----------  CreateXmlRule  ----------
		public CRRXmlRule CreateXmlRule(XmlNode inXmlNode)
		{
			return new CRRXmlRule(inXmlNode, this.RulesValidator.FindRulesItem(inXmlNode));
		}



		// ----------  AttributeValueUpdated  ----------
		public bool AttributeValueUpdated(XmlAttribute attNode, XmlNode parentNode)
		{
			RulesValidator.RVItem rvParentItem=rv.FindRulesItem(parentNode);
			if(rvParentItem != null && rvParentItem.sParentAttributeOptionTrigger == attNode.Name)
			{	// The parent node contains a child rules item.
				// The option value picks which child item belongs under the parent; the parent's
				// existing first child is discarded and a fresh one created from that item.
				RulesValidator.RVItem rvChild=rvParentItem.aOptionChildren[attNode.Value] as RulesValidator.RVItem;
				if(rvChild != null)
				{	
					if(parentNode.ChildNodes != null)
					{	// Need to remove the existing child element from parent first.
						if(parentNode.ChildNodes.Count>0)
						{
							parentNode.RemoveChild(parentNode.ChildNodes[0]);
						}
					}
					switch(rvChild.oOption)
					{
						case RulesValidator.RVOption.AtLeastOne:
						case RulesValidator.RVOption.MoreThanOne:
						case RulesValidator.RVOption.One:
							CreateXmlChildNode(parentNode, null, rvChild);
							break;
					}
					return true;
				}
			}
			return false;
		}



        // ----------  GetParentTextNodeMask  ----------
		public string GetParentTextNodeMask(RulesValidator.RVItemVariesString rvParentItem, XmlNode xmlParentNode)
		{
			string sMask = "";
			IEnumerator ie = xmlParentNode.Attributes.GetEnumerator();
			while(ie.MoveNext())
			{
				XmlAttribute xa = ie.Current as System.Xml.XmlAttribute;
				if(xa.Name == rvParentItem.sParentAttributeOptionTrigger)
				{
					// Returns an empty mask when the trigger attribute is absent or its value does
					// not map to a masked-string option.
					RulesValidator.RVItemMaskedString rvpc = rvParentItem.aOptionChildren[xa.Value] as RulesValidator.RVItemMaskedString;
					if(rvpc != null)
					{
						sMask = rvpc.sMask;
					}
					break;
				}
			}
			return sMask;
		}



		// ----------  Validate  ----------
		public string Validate(bool bOnline)
		{
			string sErrors;
			rv.Validate(dom, out sErrors,  bOnline);
			return sErrors;
		}



        // ----------  ModeMatch  ----------
		public bool ModeMatch(RulesValidator.RVItem ruleitem)
		{
			if(ruleitem != null)
			{
				// Items flagged as outside the baseline are only available in full version mode; a
				// null item never matches.
				if(bFullVersionMode == true || ruleitem.bNotBaselineItem == false)
				{
					return true;
				}
				return false;
			}
			return false;
		}





		// ----------  initDefaultDom  ----------
		virtual protected void initDefaultDom()
		{
		}



		// ----------  getNodeText  ----------
		private string getNodeText(XmlNode node)
		{
			// Only the first child is read, so an element holding mixed content returns the value
			// of its first node only.
			if(node.FirstChild != null)
			{
				return node.FirstChild.Value;
			}
			return "";
		}

	}
}
