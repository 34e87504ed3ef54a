/*
 * Builds a country filter for an XML rules document. The constructor collects each distinct
 * lowercased Country text into a sorted list and turns it into a "View Country" drop-down with an
 * "All Countries" entry. Clicking an entry checks only that entry, turns filtering on or off,
 * stores the chosen country and raises OnGeofilterChanged. FilterXmlNode then tests Rule nodes
 * against the stored country using their CountryList type attributes. The namespace manager passed
 * in must define the "xmlrules" prefix, because both XPath queries use it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace CRR_Manager
{
    public class Geofilter
    {
        public delegate void GeofilterChangedEventHandler(object Sender, GeofilterChangedEventArgs e);
        /// <summary>
        /// The parameterless constructor describes the filter being switched off, and the string
        /// constructor describes it being switched on for that country.
        /// </summary>
        public class GeofilterChangedEventArgs : EventArgs
        {
            private bool bFilterOn;
            private string sFilterCountry;

            public GeofilterChangedEventArgs()
            {
                bFilterOn = false;
                sFilterCountry = "";
            }
            public GeofilterChangedEventArgs(string sCountry)
            {
                bFilterOn = true;
                sFilterCountry = sCountry;
            }

            public bool FilterState { get { return bFilterOn; } }
            public string Country { get { if (bFilterOn) { return sFilterCountry; } else { return null; } } }
        }

        private bool bEnabled = false;
        private string sFilterCountry = "";
        /// <summary>
        /// Keys and values are the same lowercased country text, kept in sorted order so the menu
        /// lists countries in that order.
        /// </summary>
        private SortedList aCountries = new SortedList();
        private XmlNamespaceManager nsmSpace;
        private ToolStripMenuItem menuFilter = new ToolStripMenuItem();
       
        /// <summary>
        /// The order matters: nsmSpace must be set before scanCountries runs its XPath, and
        /// createMenu must run after the scan because it builds entries from aCountries.
        /// </summary>
        public Geofilter(XmlNode xmlDoc, XmlNamespaceManager nsm)
        {
            nsmSpace = nsm;
            scanCountries(xmlDoc);
            createMenu();
        }

        public bool Enabled { get { return bEnabled; } set { bEnabled = value; } }
        /// <summary>
        /// Returns "" while disabled, even if a country was chosen earlier.
        /// </summary>
        public string FilterCountry { get { if (bEnabled) { return sFilterCountry; } else { return ""; } } }
        public ToolStripMenuItem Menu { get { return menuFilter; } }

        /// <summary>
        /// Returns false when disabled or when the node is not named "Rule". Otherwise it starts
        /// true and turns false at the first CountryList that contains the country and is not typed
        /// "exclude", or that lacks the country and is typed "exclude". For example, with filter
        /// "france", a list with no type attribute that holds France gives bIn true and bInclude
        /// true, so the result is false. A Rule with no CountryList returns true.
        /// </summary>
        public bool FilterXmlNode(XmlNode inTestNode)
        {
            bool bMatch = false;
            if (bEnabled && "Rule" == inTestNode.Name)
            {
                bMatch = true;
                // The descendant axis picks up lists at any depth under the Rule.
                XmlNodeList childNodes = inTestNode.SelectNodes("descendant::xmlrules:CountryList", nsmSpace);
                foreach (XmlNode lookNode in childNodes)
                {
                    bool bInclude = true;
                    if (null != lookNode.Attributes)
                    {
                        foreach (XmlAttribute attr in lookNode.Attributes)
                        {
                            if ("type" == attr.Name)
                            {
                                // Any value other than "exclude", or no type attribute at all,
                                // counts as include, and the last "type" attribute seen wins.
                                bInclude = ("exclude" != attr.Value);
                            }
                        }
                    }

                    bool bIn = false;
                    if (null != lookNode.ChildNodes)
                    {
                        foreach (XmlNode country in lookNode.ChildNodes)
                        {
                            // Only the node's text is lowercased here. sFilterCountry comes from
                            // menu text that scanCountries already lowercased, so the two sides
                            // compare equal whatever case the document uses.
                            string sCountryValue = (null != country.FirstChild) ? country.FirstChild.Value : null;
                            if (("Country" == country.Name)
                                && (null != country.FirstChild)
                                && ("#text" == country.FirstChild.Name)
                                && sFilterCountry == sCountryValue.ToLower() )
                            {
                                bIn = true;
                                break;
                            }
                        }
                    }
                    if( (bIn && bInclude) || (!bIn && !bInclude))
                    {
                        bMatch = false;
                        break;
                    }
                }
            }
            return bMatch;
        }

        private void scanCountries(XmlNode xmlNode)
        {
            XmlNodeList childNodes = xmlNode.SelectNodes("descendant::xmlrules:Country", nsmSpace);
            
            // Starts with a fresh list, so a repeated scan does not keep countries from an earlier
            // document.
            aCountries = new SortedList();
            foreach (XmlNode childNode in childNodes)
            {
                if ((null != childNode.FirstChild)
                        && ("#text" == childNode.FirstChild.Name))
                {
                    try
                    {
                        string sCountryText = childNode.FirstChild.Value;
                        sCountryText = sCountryText.ToLower();
                        // SortedList.Add throws on a duplicate key, and the catch below swallows
                        // that, so each country is listed once.
                        aCountries.Add(sCountryText, sCountryText);
                    }
                    catch
                    {
                        //  Ignore this error.  Countries already in the list are skipped.
                    }
                }
            }

        }

        private void createMenu()
        {

            menuFilter = new ToolStripMenuItem("&View Country");
            menuFilter.Image = CRR_Manager.Properties.Resources.globe;
            menuFilter.ImageScaling = ToolStripItemImageScaling.None;
            menuFilter.ImageTransparentColor = System.Drawing.Color.Cyan;

            ToolStripMenuItem mitemAllCountries = new ToolStripMenuItem("&All Countries");
            mitemAllCountries.CheckOnClick = true;
            mitemAllCountries.CheckState = CheckState.Checked;
            mitemAllCountries.Click += GeofilterToolStripMenuItem_Click;
            menuFilter.DropDownItems.Add(mitemAllCountries);

            // The separator is added only when at least one country was found.
            if (0 < aCountries.Count)
            {
                ToolStripSeparator toolStripSeparatorCountry = new ToolStripSeparator();
                menuFilter.DropDownItems.Add(toolStripSeparatorCountry);
            }
            IDictionaryEnumerator it = aCountries.GetEnumerator();
            while (it.MoveNext())
            {
                string sCountry = it.Value as string;
                // Skips the literal country text "null", which after lowercasing also covers
                // "NULL" in the document.
                if ("null" != sCountry)
                {
                    ToolStripMenuItem mitemCountry = new ToolStripMenuItem(sCountry);
                    mitemCountry.CheckOnClick = true;
                    mitemCountry.Click += GeofilterToolStripMenuItem_Click;
                    menuFilter.DropDownItems.Add(mitemCountry);
                
                }
            }

        }

        /// <summary>
        /// Serves every entry in the drop-down. Setting each sibling's state here overrides
        /// CheckOnClick's toggle, so the entries act like a radio group and re-clicking the checked
        /// entry leaves it checked. The "&amp;All Countries" test must match the text used in
        /// createMenu exactly.
        /// </summary>
        public void GeofilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mitem = sender as ToolStripMenuItem;
            ToolStripMenuItem parentItem = mitem.OwnerItem as ToolStripMenuItem;
            foreach (ToolStripItem item in parentItem.DropDownItems)
            {
                ToolStripMenuItem itemMenu = item as ToolStripMenuItem;
                if (null != itemMenu)
                {
                    itemMenu.CheckState = (mitem == item) ? CheckState.Checked : CheckState.Unchecked;
                }
            }
            if ("&All Countries" == mitem.Text)
            {
                bEnabled = false;
                if (null != OnGeofilterChanged)
                {
                    OnGeofilterChanged(this, new GeofilterChangedEventArgs());
                }
            }
            else
            {
                bEnabled = true;
                sFilterCountry = mitem.Text;
                if (null != OnGeofilterChanged)
                {
                    OnGeofilterChanged(this, new GeofilterChangedEventArgs(sFilterCountry));
                }
            }
        }

        /// <summary>
        /// This is null when nothing is subscribed, which is why the click handler checks it before
        /// raising.
        /// </summary>
        public event GeofilterChangedEventHandler OnGeofilterChanged;
    }
}
