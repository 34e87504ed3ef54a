/*
 * Builds, in the constructor, an in-memory tree of RVItem nodes that describes two root XML
 * elements, RuleList and AssetsWithTemplate, with each node's attributes, children, cardinality,
 * default, mask and optional value formatter. Callers map an XmlNode to its schema node with
 * FindRulesItem or FindChildRulesItem: the node's ancestor names are pushed onto a stack, and the
 * tree is walked one name per level from a matching root. Validate checks a whole XmlDocument
 * against XSD files written from embedded resources into the temp folder, collecting messages in a
 * static buffer through ValidationHandler. The static formatters StringLimiter256,
 * StringLimiter4096 and TimeCodeFormatter cut or normalise the values of the items they are
 * attached to. Clone is shallow, so any list added to after an item is cloned also changes in its
 * clones, and the order of the constructor's steps decides which items appear where.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.IO;

using EnhancedControlLibrary;

namespace CRR_Manager
{
    /// <summary>
    /// Its only instance state is the four items below, all set by the constructor; the error
    /// buffer used by Validate is static and shared by every instance.
    /// </summary>
    public class RulesValidator
	{
        /// <summary>
        /// Root of the RuleList tree and the first root that FindRulesItem tries.
        /// </summary>
        private RVItem rviRuleList;
        /// <summary>
        /// Root of the AssetsWithTemplate tree, tried only when a lineage fails against RuleList.
        /// </summary>
        private RVItem rviAssetsWithTemplate;

        /// <summary>
        /// Returned by GetCountryRulesItem. CountryList items hold a clone of it, which shares its
        /// lists but has its own scalar fields.
        /// </summary>
        private RVItem rviCountryItem;
        /// <summary>
        /// Returned by GetGroupRulesItem. This exact instance is a child of Asset, and Asset is
        /// reached through every AssetList clone under both roots.
        /// </summary>
        private RVItemVariesString rviGroupItem;

		/// <summary>
		/// Takes no input and does no I/O. Shared building blocks come first because later items
		/// are cloned from them, and additions made after a clone also show through the clone's
		/// shared lists.
		/// </summary>
		public RulesValidator()
		{
            #region Set up Top-Level Constructs

            // Standard types:
            RVItemMaskedString stdUUIDItem = new RVItemMaskedString();
            // The name is both the element name its clones keep unless renamed and the text
            // CompareTo matches during lookups.
            stdUUIDItem.sName = "UUID";
            stdUUIDItem.sDescription = "A universally-unique identifier.";
            // The mask has 36 positions in groups of 8-4-4-4-12 separated by dashes, the same
            // length and layout as the default below.
            stdUUIDItem.sMask = "&&&&&&&&-&&&&-&&&&-&&&&-&&&&&&&&&&&&";
            stdUUIDItem.sDefault = "00000000-0000-0000-0000-000000000000";
            // This stays false here, so clones used as attributes or plain children (templateID,
            // TemplateID) keep false unless they set it themselves.
            stdUUIDItem.bParentTakesType = false;
            // Every building block starts as OptionallyOne; each use below sets its own
            // cardinality on the clone.
            stdUUIDItem.oOption = RVOption.OptionallyOne;

            // Three groups of four positions; the 14-character default has the same layout.
            RVItemMaskedString stdISANItem = new RVItemMaskedString();
            stdISANItem.sName = "ISAN";
            stdISANItem.sDescription = "An ISAN id.";
            // Setting sMask on a clone changes only that clone, because strings are scalar fields
            // copied by MemberwiseClone.
            stdISANItem.sMask = "&&&&-&&&&-&&&&";
            stdISANItem.sDefault = "0000-0000-0000";
            stdISANItem.oOption = RVOption.OptionallyOne;

            // A plain text item with no mask; it is cloned for SiteConcerned and for the URI
            // option of OriginalAssetID.
            RVItemString stdURIItem = new RVItemString();
            stdURIItem.sName = "URI";
            stdURIItem.sDescription = "A Universal Resource Identifier.";
            stdURIItem.oOption = RVOption.OptionallyOne;

            // Eighteen positions with no separators, matching the 18-character default.
            RVItemMaskedString stdGridItem = new RVItemMaskedString();
            stdGridItem.sName = "Grid";
            stdGridItem.sMask = "&&&&&&&&&&&&&&&&&&";
            stdGridItem.sDefault = "000000000000000000";
            stdGridItem.oOption = RVOption.OptionallyOne;

            // Twelve positions with no separators, matching the 12-character default.
            RVItemMaskedString stdISRCItem = new RVItemMaskedString();
            stdISRCItem.sName = "ISRC";
            stdISRCItem.sMask = "&&&&&&&&&&&&";
            stdISRCItem.sDefault = "000000000000";
            stdISRCItem.oOption = RVOption.OptionallyOne;

            // An untyped container (iType stays None) that holds one attribute and two child
            // elements, and is flagged not-baseline.
            RVItem stdCoralItem = new RVItem();
            stdCoralItem.sName = "cor:resource";
            stdCoralItem.bNotBaselineItem = true;
            stdCoralItem.oOption = RVOption.OptionallyOne;

            // Its default is "true", taken from the RVItemBoolean constructor.
            RVItemBoolean primAttrCoral = new RVItemBoolean();
            primAttrCoral.sName = "primitive";
            primAttrCoral.oOption = RVOption.OptionallyOne;
            stdCoralItem.AddAttribute(primAttrCoral);

            // A string element that carries its own name attribute.
            RVItemString sysIDChildCoral = new RVItemString();
            sysIDChildCoral.sName = "cor:system-identifier";
            sysIDChildCoral.oOption = RVOption.OptionallyOne;

            // This name attribute belongs to cor:system-identifier, not to cor:resource.
            RVItemString nameAttrCoral = new RVItemString();
            nameAttrCoral.sName = "name";
            nameAttrCoral.oOption = RVOption.OptionallyOne;
            sysIDChildCoral.AddAttribute(nameAttrCoral);

            stdCoralItem.AddChild(sysIDChildCoral);

            // No cardinality is set, so it keeps OptionallyOne from the RVItem constructor; the
            // same holds for resource-metadata and its children.
            RVItem nameChildCoral = new RVItem();
            nameChildCoral.sName = "cor:name";

            // An untyped container whose children Artist, Title and ShareCode are searched in that
            // insertion order.
            RVItem resourceMetadataCoral = new RVItem();
            resourceMetadataCoral.sName = "resource-metadata";

            // xmlns is modelled here as an ordinary string attribute.
            RVItemString xmlnsResMetAttCoral = new RVItemString();
            xmlnsResMetAttCoral.sName = "xmlns";
            resourceMetadataCoral.AddAttribute(xmlnsResMetAttCoral);

            // Artist, Title and ShareCode are plain strings with no mask and no formatter.
            RVItemString artistChildCoral = new RVItemString();
            artistChildCoral.sName = "Artist";
            resourceMetadataCoral.AddChild(artistChildCoral);

            RVItemString titleChildCoral = new RVItemString();
            titleChildCoral.sName = "Title";
            resourceMetadataCoral.AddChild(titleChildCoral);

            RVItemString shareCodeChildCoral = new RVItemString();
            shareCodeChildCoral.sName = "ShareCode";
            resourceMetadataCoral.AddChild(shareCodeChildCoral);

            // resource-metadata ends up two levels below cor:resource, under cor:name.
            nameChildCoral.AddChild(resourceMetadataCoral);
            // cor:name is added after cor:system-identifier, which sets the search order among
            // cor:resource's children.
            stdCoralItem.AddChild(nameChildCoral);

            // General element:
            RVItem stdSiteConcernedItem = stdURIItem.Clone() as RVItem;
            stdSiteConcernedItem.sName = "SiteConcerned";
            stdSiteConcernedItem.sDescription = "Informational field describing the site for which the rules are intended (if known.)";
            // The same cardinality as the source, set again on the clone.
            stdSiteConcernedItem.oOption = RVOption.OptionallyOne;

            // Very common elements:
            rviCountryItem = new RVItemCountryCode();
            rviCountryItem.sName = "Country";
            rviCountryItem.sDescription = "ISO 3166-1 alpha-2 country code.";
            // AtLeastOne applies to this instance; the clone placed in CountryList shares the same
            // setting, since it is copied at clone time.
            rviCountryItem.oOption = RVOption.AtLeastOne;

            // Any cardinality and the not-baseline flag mark Group as optional and repeatable.
            rviGroupItem = new RVItemVariesString();
            rviGroupItem.sName = "Group";
            rviGroupItem.bNotBaselineItem = true;
            rviGroupItem.sDescription = "An asset may belong to 0 or more groups.";
            rviGroupItem.oOption = RVOption.Any;
            // The value of the "type" attribute picks which option child is used; the keys passed
            // to AddOptionChild below must match the options of grpIDTypeAttr.
            rviGroupItem.sParentAttributeOptionTrigger = "type";
            // Four type names are registered: GetType("UUID") and GetType("ISAN") give MaskedText,
            // while GetType("URI") and GetType("other") give Text.
            rviGroupItem.AddType("UUID", RVTypes.MaskedText);
            rviGroupItem.AddType("ISAN", RVTypes.MaskedText);
            rviGroupItem.AddType("URI", RVTypes.Text);
            rviGroupItem.AddType("other", RVTypes.Text);

            // The attribute whose value selects the option child; its cardinality is One.
            RVItemOneOfString grpIDTypeAttr = new RVItemOneOfString();
            grpIDTypeAttr.sName = "type";
            grpIDTypeAttr.sDescription = "Domain within which the id is to be evaluated (and within which it must be unique.)";
            grpIDTypeAttr.oOption = RVOption.One;
            // The two-argument overload sets sDefault to "UUID"; the other three options use the
            // one-argument form and leave the default alone.
            grpIDTypeAttr.AddOption("UUID", true);
            grpIDTypeAttr.AddOption("ISAN");
            grpIDTypeAttr.AddOption("URI");
            grpIDTypeAttr.AddOption("other");
            // The trigger named above is this attribute's sName.
            rviGroupItem.AddAttribute(grpIDTypeAttr);

            // Declared as RVItem but built as RVItemString, so iType is Text.
            RVItem grpNameAttr = new RVItemString();
            grpNameAttr.sName = "name";
            grpNameAttr.sDescription = "Name of the group.";
            grpNameAttr.oOption = RVOption.OptionallyOne;
            rviGroupItem.AddAttribute(grpNameAttr);
            
            // Clones share attribute and child lists with the source; only the scalar fields
            // changed below differ from stdUUIDItem.
            RVItem grpUUIDChild = stdUUIDItem.Clone() as RVItem;
            // bParentTakesType is a scalar, so turning it on here leaves stdUUIDItem and the other
            // UUID clones at their own values.
            grpUUIDChild.bParentTakesType = true;
            grpUUIDChild.oOption = RVOption.One;
            // aOptionChildren is a SortedList, so FindRulesItem reads the option keys in sorted
            // order, not in insertion order; adding the same key twice throws.
            rviGroupItem.AddOptionChild("UUID", grpUUIDChild);

            // The ISAN option is a container element named "isan:ISAN" whose value sits in its
            // root attribute; it does not set bParentTakesType.
            RVItem grpISANChild = new RVItem();
            grpISANChild.sName = "isan:ISAN";
            grpISANChild.oOption = RVOption.One;
            RVItem grpISANChildAttr = stdISANItem.Clone() as RVItem;
            // Renaming the clone to "root" leaves stdISANItem and the OriginalAssetID copy
            // separate in name.
            grpISANChildAttr.sName = "root";
            grpISANChildAttr.oOption = RVOption.One;
            // The mask attribute is attached to the container, not used as the element's own
            // value.
            grpISANChild.AddAttribute(grpISANChildAttr);
            rviGroupItem.AddOptionChild("ISAN", grpISANChild);

            // Built fresh rather than cloned, so this URI child has no description.
            RVItemString grpURIChild = new RVItemString();
            grpURIChild.sName = "URI";
            grpURIChild.bParentTakesType = true;
            grpURIChild.oOption = RVOption.One;
            // The key "URI" matches both the AddType name and the type attribute option.
            rviGroupItem.AddOptionChild("URI", grpURIChild);

            // The element name "other" equals its key, as with UUID and URI here.
            RVItemString grpOtherChild = new RVItemString();
            grpOtherChild.sName = "other";
            grpOtherChild.bParentTakesType = true;
            grpOtherChild.oOption = RVOption.One;
            rviGroupItem.AddOptionChild("other", grpOtherChild);

            // An untyped container; its one attribute picks include or exclude, and its child is a
            // clone of Country.
            RVItem stdCountryListItem = new RVItem();
            stdCountryListItem.sName = "CountryList";
            stdCountryListItem.sDescription = "List of countries, where any country not explicitly included is excluded; " +
                                              "any element not explicitly excluded is included.";
            stdCountryListItem.oOption = RVOption.OptionallyOne;

            // Both options are added without a default, so sDefault stays the empty string set by
            // the RVItem constructor.
            RVItemOneOfString clTypeAttr = new RVItemOneOfString();
            clTypeAttr.sName = "type";
            clTypeAttr.sDescription = "Specifies whether the list is inclusionary or exclusionary.  Blank is equivalent to \"include\"";
            clTypeAttr.oOption = RVOption.One;
            clTypeAttr.AddOption("include");
            clTypeAttr.AddOption("exclude");
            // The type attribute is shared through the attribute list with every later clone of
            // CountryList.
            stdCountryListItem.AddAttribute(clTypeAttr);

            // A clone is added so that this item's name and cardinality can differ from
            // rviCountryItem; both still share the same attribute and child lists.
            stdCountryListItem.AddChild(rviCountryItem.Clone() as RVItem);

            // A container with three attributes and no children. RuleListValidDuration,
            // LeaveUpDuration and RuleValidDuration are clones, so they share these very attribute
            // objects.
            RVItem stdTimeIntervalItem = new RVItem();
            stdTimeIntervalItem.sName = "TimeInterval";
            stdTimeIntervalItem.sDescription = "Duration, expressed as a half-open interval of the form [start, end].  It can be " +
                                               "expressed as ‘after some date’, ‘before some date’, or ‘between two dates’.";
            stdTimeIntervalItem.oOption = RVOption.OptionallyOne;

            // Its default comes from the RVItemDateTime constructor.
            RVItem tiStartAttribute = new RVItemDateTime();
            tiStartAttribute.sName = "start";
            // The format help after the first sentence is written out again in the end attribute's
            // description; edit both together to keep them alike.
            tiStartAttribute.sDescription =
                "Start time of the interval; if not present, it is infinitely far in the past.\n\n" +
                "yyyy-mm-ddThh:mm:ss[.s+] zzzzzz\nwhere\n " +
                "yyyy is a four-or-more digit optionally negative-signed numeral that represents the year; " +
                "if more than four digits, leading zeros are prohibited, and '0000' is prohibited,\n " +
                "the first mm is a two-digit numeral that represents the month,\n " +
                "dd is a two-digit numeral that represents the day,\n " +
                "'T' is a separator indicating that time-of-day follows,\n " +
                "hh is a two-digit numeral that represents the hour; '24' is permitted if the minutes and seconds represented are zero, " +
                    "and the dateTime value so represented is the first instant of the following day.\n " +
                "':' is a separator between parts of the time-of-day portion\n " +
                "the second mm is a two-digit numeral that represents the minute\n " +
                "ss is a two-integer-digit numeral that represents the whole seconds\n " +
                ".s+ (if present) represents the fractional seconds\n " +
                "zzzzzz (if present) represents the timezone as described below:\n\n" +

                "The lexical representation of a timezone is a string of the form: " +
                    "(('+' | '-') hh ':' mm) | 'Z',\n" +
                "where\n " +
                "hh is a two-digit numeral (with leading zeros as required) that represents the hours\n " +
                "mm is a two-digit numeral that represents the minutes\n " +
                "'+' indicates a nonnegative duration\n " +
                "'-' indicates a nonpositive duration.\n\n" +

                "For example, 2002-10-10T12:00:00-05:00 (noon on 10 October 2002, Central Daylight Savings" +
                    " Time as well as Eastern Standard Time in the U.S.) is 2002-10-10T17:00:00Z, five hours" +
                    " later than 2002-10-10T12:00:00Z";
            // Omitting start is allowed and carries meaning, so the cardinality is OptionallyOne.
            tiStartAttribute.oOption = RVOption.OptionallyOne;
            // Attributes are kept in insertion order, so start comes before end and duration.
            stdTimeIntervalItem.AddAttribute(tiStartAttribute);

            // The same type and default as start; only the name and the first sentence of the
            // description differ.
            RVItem tiEndAttribute = new RVItemDateTime();
            tiEndAttribute.sName = "end";
            tiEndAttribute.sDescription =
                "End time of the interval; if not present, it is infinitely far in the future.\n\n" +
                "yyyy-mm-ddThh:mm:ss[.s+] zzzzzz\nwhere\n " +
                "yyyy is a four-or-more digit optionally negative-signed numeral that represents the year; " +
                "if more than four digits, leading zeros are prohibited, and '0000' is prohibited,\n " +
                "the first mm is a two-digit numeral that represents the month,\n " +
                "dd is a two-digit numeral that represents the day,\n " +
                "'T' is a separator indicating that time-of-day follows,\n " +
                "hh is a two-digit numeral that represents the hour; '24' is permitted if the minutes and seconds represented are zero, " +
                "and the dateTime value so represented is the first instant of the following day.\n " +
                "':' is a separator between parts of the time-of-day portion\n " +
                "the second mm is a two-digit numeral that represents the minute\n " +
                "ss is a two-integer-digit numeral that represents the whole seconds\n " +
                ".s+ (if present) represents the fractional seconds\n " +
                "zzzzzz (if present) represents the timezone as described below:\n\n" +

                "The lexical representation of a timezone is a string of the form: " +
                "(('+' | '-') hh ':' mm) | 'Z',\n" +
                "where\n " +
                "hh is a two-digit numeral (with leading zeros as required) that represents the hours\n " +
                "mm is a two-digit numeral that represents the minutes\n " +
                "'+' indicates a nonnegative duration\n " +
                "'-' indicates a nonpositive duration.\n\n" +

                "For example, 2002-10-10T12:00:00-05:00 (noon on 10 October 2002, Central Daylight Savings" +
                " Time as well as Eastern Standard Time in the U.S.) is 2002-10-10T17:00:00Z, five hours" +
                " later than 2002-10-10T12:00:00Z";
            tiEndAttribute.oOption = RVOption.OptionallyOne;
            stdTimeIntervalItem.AddAttribute(tiEndAttribute);

            // RVItemDuration supplies the default "P0Y".
            RVItem tiDurationAttribute = new RVItemDuration();
            tiDurationAttribute.sName = "duration";
            // The description lists four combinations with start and end; this schema makes all
            // three attributes OptionallyOne and does not enforce any of them.
            tiDurationAttribute.sDescription =
                "If this is the only element present, it is duration from now.\n" +
                "If present with start,  End is computed as start+duration\n" +
                "If present with end, Start is computed as end – duration.\n" +
                "If present with both, it is ignored.\n\n" +
                "PyYmMdDThHmMsS\nwhere\n " +
                "y represents the number of years,\n " +
                "the first m represents the number of months,\n " +
                "d represents the number of days,\n " +
                "h represents the number of hours\n " +
                "the second m represents the number of minutes,\n " +
                "s represents the number of seconds. The number of seconds can include decimal digits to arbitrary precision.";
            tiDurationAttribute.oOption = RVOption.OptionallyOne;
            stdTimeIntervalItem.AddAttribute(tiDurationAttribute);

            // Any cardinality, with two children that are each required (One).
            RVItem stdTimeCodeRangeItem = new RVItem();
            stdTimeCodeRangeItem.sName = "TimeCodeRange";
            stdTimeCodeRangeItem.sDescription = "Segments within an asset.";
            stdTimeCodeRangeItem.oOption = RVOption.Any;

            // RVItemTimeCode supplies both the mask and the default "00:00:00:00@00".
            RVItem tcrSegStart = new RVItemTimeCode();
            tcrSegStart.sName = "SegmentStart";
            tcrSegStart.sDescription =
                "Start time of the range, relative to the start of the asset.\n\n" +
                "HH:MM:SS:FF@ff\nwhere\n " +
                "HH is hours,\n " +
                "MM is minutes,\n " +
                "SS is seconds,\n " +
                "FF is a frame within that second,\n " +
                "@ is a separator,\n " +
                "and ff is a framerate.";
            tcrSegStart.oOption = RVOption.One;
            // TimeCodeFormatter is attached with +=. IncludeSegments and ExcludeSegments share
            // this child list, so they use these same two children and their formatters.
            tcrSegStart.dFormatValueHandler += new EmbeddedControlInfo.ValueFormatHandler(TimeCodeFormatter);
            // SegmentStart is added before SegmentEnd, which fixes their search order.
            stdTimeCodeRangeItem.AddChild(tcrSegStart);

            RVItem tcrSegEnd = new RVItemTimeCode();
            tcrSegEnd.sName = "SegmentEnd";
            tcrSegEnd.sDescription =
                "End time of the range, relative to the start of the asset.\n\n" +
                "HH:MM:SS:FF@ff\nwhere\n " +
                "HH is hours,\n " +
                "MM is minutes,\n " +
                "SS is seconds,\n " +
                "FF is a frame within that second,\n " +
                "@ is a separator,\n " +
                "and ff is a framerate.";
            tcrSegEnd.oOption = RVOption.One;
            // A separate delegate instance, added to SegmentEnd's own field.
            tcrSegEnd.dFormatValueHandler += new EmbeddedControlInfo.ValueFormatHandler(TimeCodeFormatter);
            stdTimeCodeRangeItem.AddChild(tcrSegEnd);

            // The first three actions are added before actionsItemOne is cloned; the rest are
            // added through that clone into the same shared list.
            RVItem stdActionsItem = new RVItem();
            stdActionsItem.sName = "Actions";
            stdActionsItem.sDescription = "A list of actions to invoke when the detection criteria are met.  There must be at least one.";
            stdActionsItem.oOption = RVOption.One;

            // An untyped item with no attributes or children; only its presence matters.
            RVItem actNotifyOriginator = new RVItem();
            actNotifyOriginator.sName = "NotifyOriginator";
            actNotifyOriginator.sDescription = "This generates a request to send some form of notification to the entity " +
                "represented by OriginatorID, for example an email detailing the rules infringed by the site asset that triggered the rule.";
            actNotifyOriginator.oOption = RVOption.OptionallyOne;
            stdActionsItem.AddChild(actNotifyOriginator);

            // Log carries a string value and an assertOwnership attribute.
            RVItemString actLog = new RVItemString();
            actLog.sName = "Log";
            actLog.sDescription = "This generates a request to save all the information about the execution of this rule somewhere, e.g. " +
                                  "to a database or a log file.\nThe value of the tag is saved as part of the log.]";
            actLog.oOption = RVOption.OptionallyOne;
            // Values pass through StringLimiter256, so a 300-character value keeps its first 256
            // characters.
            actLog.dFormatValueHandler += new EmbeddedControlInfo.ValueFormatHandler(StringLimiter256);

            // Each action builds its own assertOwnership item rather than sharing one, so each can
            // carry its own description.
            RVItem actLogAttrAssertOwnership = new RVItemBoolean();
            actLogAttrAssertOwnership.sName = "assertOwnership";
            actLogAttrAssertOwnership.sDescription = "If this is present and set to true, the content owner may be taking no action, " +
                                                     "but is asserting legal ownership of the matched content.  This assertion is saved by the logging mechanism.";
            actLogAttrAssertOwnership.oOption = RVOption.OptionallyOne;
            actLog.AddAttribute(actLogAttrAssertOwnership);

            stdActionsItem.AddChild(actLog);

            // Declared as RVItem but built as RVItemString, so iType is Text.
            RVItem actOwnerReport = new RVItemString();
            actOwnerReport.sName = "ReportToOwner";
            actOwnerReport.sDescription = "This generates a request to send all the information about the execution of this rule to the persons or systems designated in the Owner element.\n" +
                                          "The value of the tag is sent as well.";
            actOwnerReport.oOption = RVOption.OptionallyOne;
            // It uses the same 256-character cap as Log.
            actOwnerReport.dFormatValueHandler += new EmbeddedControlInfo.ValueFormatHandler(StringLimiter256);

            RVItem actOwnerReportAttrAssertOwnership = new RVItemBoolean();
            actOwnerReportAttrAssertOwnership.sName = "assertOwnership";
            actOwnerReportAttrAssertOwnership.sDescription = "If this is present and set to true, the content owner may be taking no action, " +
                                                             "but is asserting legal ownership of the matched content.  This assertion is saved by the logging mechanism.";
            actOwnerReportAttrAssertOwnership.oOption = RVOption.OptionallyOne;
            actOwnerReport.AddAttribute(actOwnerReportAttrAssertOwnership);

            // After this the shared Actions list holds NotifyOriginator, Log and ReportToOwner, in
            // that order.
            stdActionsItem.AddChild(actOwnerReport);

            // Cloned before TakeDown, LeaveUp and the other actions are added, yet the clone
            // shares aChildren with stdActionsItem. Those additions therefore also appear in
            // stdActionsItem and in ExpiryActions cloned from it.
            RVItem actionsItemOne = stdActionsItem.Clone() as RVItem;
            // It sets only the clone's scalar field, which already held One from the source.
            actionsItemOne.oOption = RVOption.One;

            // The variable name aside, the element name is "TakeDown", and lookups go by sName.
            RVItem stdDefaultActionsLeaveUpItem = new RVItem();
            stdDefaultActionsLeaveUpItem.sName = "TakeDown";
            stdDefaultActionsLeaveUpItem.sDescription = "This generates a request to make the content invisible and unavailable – no external " +
                                                        "consumer should be able to find out that it was ever there in the first place.  There may be legal requirements to keep the content on the " +
                                                        "system, but quarantined, for some length of time before physically deleting it.\n" +
                                                        "This is also an appropriate action from which to trigger a DMCA notice.\n" +
                                                        "TakeDown is an all or nothing activity; for more nuanced actions, please see the LeaveUp and Quarantine elements.";
            stdDefaultActionsLeaveUpItem.oOption = RVOption.OptionallyOne;

            RVItem ddlAttrAssertOwnership = new RVItemBoolean();
            ddlAttrAssertOwnership.sName = "assertOwnership";
            ddlAttrAssertOwnership.sDescription = "If this is present and set to true, the content owner is asserting legal ownership of " +
                                                  "some part of the content.  Some entities (e.g. law enforcement) may want content taken down without asserting ownership.\n" +
                                                  "It is included in the generated Notification element and must be included in a record of TakeDown actions (see below.)";
            ddlAttrAssertOwnership.oOption = RVOption.OptionallyOne;
            stdDefaultActionsLeaveUpItem.AddAttribute(ddlAttrAssertOwnership);

            // The clone keeps the name "CountryList" and OptionallyOne; only the description
            // differs, yet its type attribute and Country child are the shared ones.
            RVItem ddlCountryList = stdCountryListItem.Clone() as RVItem;
            ddlCountryList.sDescription = "List of countries where the asset is or is not to be removed.";
            stdDefaultActionsLeaveUpItem.AddChild(ddlCountryList);

            // TakeDown now follows ReportToOwner in the shared list, and this is the order
            // FindRulesItem searches.
            actionsItemOne.AddChild(stdDefaultActionsLeaveUpItem);

            // LeaveUp is flagged not-baseline and has one attribute and three children.
            RVItem actLeaveUp = new RVItem();
            actLeaveUp.sName = "LeaveUp";
            actLeaveUp.bNotBaselineItem = true;
            actLeaveUp.sDescription = "This is intended to allow initiation of a variety of activities – negotiation, expiry of legal availability windows, market tests, etc.";
            actLeaveUp.oOption = RVOption.OptionallyOne;

            RVItem luAttrAssertOwnership = new RVItemBoolean();
            luAttrAssertOwnership.sName = "assertOwnership";
            luAttrAssertOwnership.sDescription = "Even though a decision has been made to leave the site asset available, ownership is being asserted.";
            luAttrAssertOwnership.oOption = RVOption.OptionallyOne;
            actLeaveUp.AddAttribute(luAttrAssertOwnership);

            // Renamed from TimeInterval, but its start, end and duration attributes are the same
            // objects as in TimeInterval.
            RVItem luvDuration = stdTimeIntervalItem.Clone() as RVItem;
            luvDuration.sName = "LeaveUpDuration";
            luvDuration.sDescription = "Length of time for this to be left up. If not present, leave up forever.";
            luvDuration.oOption = RVOption.OptionallyOne;
            actLeaveUp.AddChild(luvDuration);

            // This clone also keeps the name "CountryList".
            RVItem luvCountryList = stdCountryListItem.Clone() as RVItem;
            luvCountryList.sDescription = "List of countries for which this action should be taken (or not.)";
            luvCountryList.oOption = RVOption.OptionallyOne;
            actLeaveUp.AddChild(luvCountryList);

            // This clone shares the child list that actionsItemOne extends, so ExpiryActions lists
            // the same actions, including LeaveUp itself.
            RVItem luAfterActionsList = stdActionsItem.Clone() as RVItem;
            luAfterActionsList.sName = "ExpiryActions";
            luAfterActionsList.sDescription = "What to do when Duration has expired.";
            luAfterActionsList.oOption = RVOption.OptionallyOne;
            // This makes the tree cyclic: Actions holds LeaveUp, which holds ExpiryActions, which
            // shares Actions' children. FindRulesItem stops after the last name in the lineage,
            // but any walk of aChildren that recurses without a depth limit would loop.
            actLeaveUp.AddChild(luAfterActionsList);

            // Added after ExpiryActions was built; because the list is shared, LeaveUp is still
            // among ExpiryActions' children.
            actionsItemOne.AddChild(actLeaveUp);

            // Quarantine has the same shape as TakeDown: an assertOwnership attribute and a
            // CountryList child.
            RVItem actQuarantine = new RVItem();
            actQuarantine.sName = "Quarantine";
            actQuarantine.sDescription = "This sends a request to make the content unavailable (e.g. for downloads.)  It is less draconian than TakeDown, " +
                                         "and is intended to allow for short-term legal or commercial negotiations that eventually allow the asset to be made available, or enable monitoring of how often people try to acquire" +
                                         " this copy of the asset.\nSome systems may implement Quarantine and TakeDown with the same internal mechanism, but the legal and procedural follow-ons can be different.";
            actQuarantine.oOption = RVOption.OptionallyOne;

            RVItem acdAttrAssertOwnership = new RVItemBoolean();
            acdAttrAssertOwnership.sName = "assertOwnership";
            acdAttrAssertOwnership.sDescription = "If this is present and set to true, the content owner is asserting legal ownership of " +
                                                  "some part of the content.\nIt is included in the generated Notification element and must be included in a record of actions taken, similarly to TakeDown.";
            acdAttrAssertOwnership.oOption = RVOption.OptionallyOne;
            actQuarantine.AddAttribute(acdAttrAssertOwnership);

            RVItem acdCountryList = stdCountryListItem.Clone() as RVItem;
            acdCountryList.sDescription = "List of countries where the asset is or is not explicitly available.";
            acdCountryList.oOption = RVOption.OptionallyOne;
            actQuarantine.AddChild(acdCountryList);

            actionsItemOne.AddChild(actQuarantine);

            // AlternateContent has three boolean attributes and a CountryList child.
            RVItem actAlternate = new RVItem();
            actAlternate.sName = "AlternateContent";
            actAlternate.sDescription = "This uses fields from the Asset to provide alternate or additional content and information, for " +
                                        "example for providing better quality video or an approved marketing trailer.";
            actAlternate.oOption = RVOption.OptionallyOne;

            RVItemBoolean acoAttrShowInfo = new RVItemBoolean();
            acoAttrShowInfo.sName = "alternateInfo";
            acoAttrShowInfo.sDescription = "If true, display the alternate information from the Asset element.";
            acoAttrShowInfo.oOption = RVOption.OptionallyOne;
            // RVItemBoolean already sets "true", so this assignment leaves the default the same;
            // the same goes for the next two attributes.
            acoAttrShowInfo.sDefault = "true";
            actAlternate.AddAttribute(acoAttrShowInfo);

            RVItemBoolean acoAttrShowURLAsLink = new RVItemBoolean();
            acoAttrShowURLAsLink.sName = "alternateUrlAsLink";
            acoAttrShowURLAsLink.sDescription = "If true, display a link to the alternate content; else, display the content itself";
            acoAttrShowURLAsLink.oOption = RVOption.OptionallyOne;
            acoAttrShowURLAsLink.sDefault = "true";
            actAlternate.AddAttribute(acoAttrShowURLAsLink);

            RVItemBoolean acoAttrShowOriginatorContent = new RVItemBoolean();
            acoAttrShowOriginatorContent.sName = "displaySiteContent";
            acoAttrShowOriginatorContent.sDescription = "Display the SiteAsset if true.";
            acoAttrShowOriginatorContent.oOption = RVOption.OptionallyOne;
            acoAttrShowOriginatorContent.sDefault = "true";
            actAlternate.AddAttribute(acoAttrShowOriginatorContent);

            RVItem acoCountryList = stdCountryListItem.Clone() as RVItem;
            acoCountryList.sDescription = "Countries to explicitly include or exclude.";
            acoCountryList.oOption = RVOption.OptionallyOne;
            actAlternate.AddChild(acoCountryList);

            actionsItemOne.AddChild(actAlternate);

            // OwnerAdSupported is flagged not-baseline and has URL, CountryList and AllowedType
            // children, in that search order.
            RVItem actOwnerAdSupported = new RVItem();
            actOwnerAdSupported.sName = "OwnerAdSupported";
            actOwnerAdSupported.bNotBaselineItem = true;
            actOwnerAdSupported.sDescription = "It may be the case that infringing content is allowed to stay up if ad space " +
                "is sold around it.  This action sends a request to initiate that process, as a result of which ad content is retrieved.\n" +
                "For this action, the content owner provides the ads.";
            actOwnerAdSupported.oOption = RVOption.OptionallyOne;

            // URL is a required string whose static attribute is also required (One).
            RVItemString aosURL = new RVItemString();
            aosURL.sName = "URL";
            aosURL.sDescription = "Different original assets will have different schemes for ad-supported availability, and this URL provides the necessary flexibility.\n" +
                                  "See the Notification Element for details of using this URL.";
            aosURL.oOption = RVOption.One;
            RVItemBoolean sxStatic = new RVItemBoolean();
            sxStatic.sName = "static";
            sxStatic.sDescription = "If this is true, there is no requirement for the site’s system to read the URL dynamically – it can be read once at content ingestion time and cached locally, for example.\n" +
                                    "Otherwise, the URL needs to be read each time it is used, for example when a rotating " +
                                    "series of ads is presented.   ";
            sxStatic.oOption = RVOption.One;
            aosURL.AddAttribute(sxStatic);
            actOwnerAdSupported.AddChild(aosURL);

            RVItem aosCountryList = stdCountryListItem.Clone() as RVItem;
            aosCountryList.sDescription = "Countries to include or exclude for this action.";
            aosCountryList.oOption = RVOption.OptionallyOne;
            actOwnerAdSupported.AddChild(aosCountryList);

            // AllowedType is a child element here, not an attribute, though it is built as a
            // one-of string.
            RVItemOneOfString aosAllowedType = new RVItemOneOfString();
            aosAllowedType.sName = "AllowedType";
            aosAllowedType.sDescription = "Kinds of ads that are allowed.\nMultiple may be specified.\nDefaults to “any”";
            aosAllowedType.oOption = RVOption.OptionallyOne;
            aosAllowedType.AddOption("video-pre");
            aosAllowedType.AddOption("video-post");
            aosAllowedType.AddOption("video-overlay");
            aosAllowedType.AddOption("banner");
            aosAllowedType.AddOption("text");
            // "any" is added last with the default flag, so sDefault becomes "any".
            aosAllowedType.AddOption("any", true);
            actOwnerAdSupported.AddChild(aosAllowedType);

            actionsItemOne.AddChild(actOwnerAdSupported);

            // SiteAdSupported has the same shape as OwnerAdSupported but no URL, and it is not
            // flagged not-baseline.
            RVItem actSiteAdSupported = new RVItem();
            actSiteAdSupported.sName = "SiteAdSupported";
            actSiteAdSupported.sDescription = "It may be the case that infringing content is allowed to stay up if ad space is sold " +
                "around it.  This action sends a request to initiate that process.\nFor this action, the site (perhaps via an ad service) provides the ads.";
            actSiteAdSupported.oOption = RVOption.OptionallyOne;

            RVItem assCountryList = stdCountryListItem.Clone() as RVItem;
            assCountryList.sDescription = "Countries to include or exclude for this action.";
            assCountryList.oOption = RVOption.OptionallyOne;
            actSiteAdSupported.AddChild(assCountryList);

            // A separate AllowedType instance, so its options do not accumulate on the one in
            // OwnerAdSupported.
            RVItemOneOfString assAllowedType = new RVItemOneOfString();
            assAllowedType.sName = "AllowedType";
            assAllowedType.sDescription = "Kinds of ads that are allowed.\nMultiple may be specified.\nDefaults to “any”";
            assAllowedType.oOption = RVOption.OptionallyOne;
            assAllowedType.AddOption("video-pre");
            assAllowedType.AddOption("video-post");
            assAllowedType.AddOption("video-overlay");
            assAllowedType.AddOption("banner");
            assAllowedType.AddOption("text");
            assAllowedType.AddOption("any", true);
            actSiteAdSupported.AddChild(assAllowedType);

            // The last action in the shared list; Actions under every Rule and every ExpiryActions
            // now lists all of them.
            actionsItemOne.AddChild(actSiteAdSupported);

            #endregion

            // Owner is cloned into both roots; the clones share this child list, so the two roots
            // have identical Owner contents.
            RVItem ownerItem = new RVItem();
            ownerItem.sName = "Owner";
            ownerItem.sDescription = "Information about the content owner.";
            ownerItem.oOption = RVOption.One;

            // Name, OwnerDomain, Email and Phone are required (One); the other email items are
            // OptionallyOne.
            RVItemString ownerName = new RVItemString();
            ownerName.sName = "Name";
            ownerName.sDescription = "Name of the owner.";
            ownerName.oOption = RVOption.One;
            ownerItem.AddChild(ownerName);

            RVItemString ownerDomain = new RVItemString();
            ownerDomain.sName = "OwnerDomain";
            ownerDomain.sDescription = "Domain associated with the owner, used as a way of uniquely identifying the owner. " +
                "National subsidiaries of studios may still call themselves ‘StudioName’ rather than ‘StudioName France’ but stdioname.com and studioname.fr are unambiguous.";
            ownerDomain.oOption = RVOption.One;
            ownerItem.AddChild(ownerDomain);

            RVItemString ownerEmail = new RVItemString();
            ownerEmail.sName = "Email";
            ownerEmail.sDescription = "General administrative email address to use if others not present or appropriate.";
            ownerEmail.oOption = RVOption.One;
            ownerItem.AddChild(ownerEmail);

            // The element name "EmailTakeDownNotifications" differs from the variable name;
            // lookups use the element name.
            RVItemString ownerEmailForTakeDown = new RVItemString();
            ownerEmailForTakeDown.sName = "EmailTakeDownNotifications";
            ownerEmailForTakeDown.sDescription = "Email address for notifying the owner about TakeDown.";
            ownerEmailForTakeDown.oOption = RVOption.OptionallyOne;
            ownerItem.AddChild(ownerEmailForTakeDown);

            // The element name is "EmailReportToOwner", whatever the variable says.
            RVItemString ownerEmailForLeaveUp = new RVItemString();
            ownerEmailForLeaveUp.sName = "EmailReportToOwner";
            ownerEmailForLeaveUp.sDescription = "Email address for notifying the owner about ReportToOwner actions.";
            ownerEmailForLeaveUp.oOption = RVOption.OptionallyOne;
            ownerItem.AddChild(ownerEmailForLeaveUp);

            RVItemString ownerEmailForQuarantine = new RVItemString();
            ownerEmailForQuarantine.sName = "EmailQuarantine";
            ownerEmailForQuarantine.sDescription = "Email address for notifying about Quarantine actions.";
            ownerEmailForQuarantine.oOption = RVOption.OptionallyOne;
            ownerItem.AddChild(ownerEmailForQuarantine);

            // The element name is "EmailLeaveUp".
            RVItemString ownerLEUpActionsNotificationAddress = new RVItemString();
            ownerLEUpActionsNotificationAddress.sName = "EmailLeaveUp";
            ownerLEUpActionsNotificationAddress.sDescription = "Email address for notifying about LeaveUp actions that require further action.";
            ownerLEUpActionsNotificationAddress.oOption = RVOption.OptionallyOne;
            ownerItem.AddChild(ownerLEUpActionsNotificationAddress);

            RVItemString ownerConflictEmailAddress = new RVItemString();
            ownerConflictEmailAddress.sName = "EmailConflicts";
            ownerConflictEmailAddress.sDescription = "Email address to use for conflicts on rule execution.";
            ownerConflictEmailAddress.oOption = RVOption.OptionallyOne;
            ownerItem.AddChild(ownerConflictEmailAddress);

            RVItemString ownerLogEmailAddress = new RVItemString();
            ownerLogEmailAddress.sName = "EmailLog";
            ownerLogEmailAddress.sDescription = "Email address for sending batched results of the Log action.";
            ownerLogEmailAddress.oOption = RVOption.OptionallyOne;
            ownerItem.AddChild(ownerLogEmailAddress);

            // Phone is a single required string item in this schema.
            RVItemString ownerPhone = new RVItemString();
            ownerPhone.sName = "Phone";
            ownerPhone.sDescription = "Phone number with country code; multiple allowed.";
            ownerPhone.oOption = RVOption.One;
            ownerItem.AddChild(ownerPhone);

            // A renamed CountryList clone, so it shares the include/exclude attribute and the
            // Country child.
            RVItem ownerGeography = stdCountryListItem.Clone() as RVItem;
            ownerGeography.sName = "Geography";
            ownerGeography.sDescription = "Describes the geographies for which the owner has exploitation rights.\n" +
                "This can be used for certain kinds of performance optimization (knowing when rules do or don’t have to be checked)" +
                " and for certain kinds of ingestion-time conflict resolution.\n" +
                "If not present, the owner has rights everywhere.";
            ownerGeography.oOption = RVOption.OptionallyOne;
            ownerItem.AddChild(ownerGeography);

            // Extra is the only item with the larger cap.
            RVItemString ownerExtra = new RVItemString();
            ownerExtra.sName = "Extra";
            ownerExtra.sDescription = "Optional opaque information supplied by and used by the owner;" +
                " it is never used by the content rules system except as data to return back to the owner.";
            ownerExtra.oOption = RVOption.OptionallyOne;
            // A 5000-character value is cut to its first 4096 characters.
            ownerExtra.dFormatValueHandler += new EmbeddedControlInfo.ValueFormatHandler(StringLimiter4096);
            ownerItem.AddChild(ownerExtra);

            // AssetList Element:
            RVItem stdListOfAssetsItem = new RVItem();
            stdListOfAssetsItem.sName = "AssetList";
            stdListOfAssetsItem.sDescription = "One or more assets to which the Rules apply.";
            stdListOfAssetsItem.oOption = RVOption.OptionallyOne;

            // Asset's children are searched in this order: OriginalAssetName, OriginalAssetID,
            // AlternateURL, AlternateInfo, Group.
            RVItem assetItem = new RVItem();
            assetItem.sName = "Asset";
            assetItem.sDescription = "Element describing an asset.";
            assetItem.oOption = RVOption.AtLeastOne;

            // Declared as RVItem but built as RVItemString.
            RVItem aniNameItem = new RVItemString();
            aniNameItem.sName = "OriginalAssetName";
            aniNameItem.sDescription = "Convenience field for human readability.";
            aniNameItem.oOption = RVOption.OptionallyOne;
            assetItem.AddChild(aniNameItem);


            // OriginalAssetID is required (One), and its value type follows its type attribute
            // through the trigger name "type".
            RVItemVariesString aniIDItem = new RVItemVariesString();
            aniIDItem.sName = "OriginalAssetID";
            aniIDItem.sDescription = "A way of uniquely identifying a piece of content.";
            aniIDItem.oOption = RVOption.One;
            aniIDItem.sParentAttributeOptionTrigger = "type";
            // Seven type names are registered; GetType gives MaskedText for ISAN, UUID, Grid, ISRC
            // and Coral, and Text for URI and other.
            aniIDItem.AddType("ISAN", RVTypes.MaskedText);
            aniIDItem.AddType("UUID", RVTypes.MaskedText);
            aniIDItem.AddType("URI", RVTypes.Text);
            aniIDItem.AddType("Grid", RVTypes.MaskedText);
            aniIDItem.AddType("ISRC", RVTypes.MaskedText);
            // Coral is registered as not-baseline so that baseline-only views hide it; it matches
            // the flag given to the Coral option of the type attribute below.
            aniIDItem.AddType("Coral", RVTypes.MaskedText, true);
            aniIDItem.AddType("other", RVTypes.Text);

            // Declared as the base type but built as the Custom subclass, so iType is
            // OneOfStringCustom.
            RVItemOneOfString aniIDTypeAttr = new RVItemOneOfStringCustom();
            aniIDTypeAttr.sName = "type";
            aniIDTypeAttr.sDescription = "Type of the ID.";
            aniIDTypeAttr.oOption = RVOption.One;
            aniIDTypeAttr.AddOption("ISAN");
            // UUID is the default here as in Group, though ISAN is listed first.
            aniIDTypeAttr.AddOption("UUID", true);
            aniIDTypeAttr.AddOption("URI");
            aniIDTypeAttr.AddOption("Grid");
            aniIDTypeAttr.AddOption("ISRC");
            // Uses the three-argument overload, so Coral is flagged not-baseline and never becomes
            // the default; UUID stays the default.
            aniIDTypeAttr.AddOption("Coral", false, true);
            aniIDTypeAttr.AddOption("other");
            aniIDItem.AddAttribute(aniIDTypeAttr);

            // The same container-plus-root-attribute shape as Group's ISAN option.
            RVItem aniIDISANChild = new RVItem();
            aniIDISANChild.sName = "isan:ISAN";
            aniIDISANChild.oOption = RVOption.One;
            RVItem aniIDISANChildAttr = stdISANItem.Clone() as RVItem;
            aniIDISANChildAttr.sName = "root";
            aniIDISANChildAttr.oOption = RVOption.One;
            aniIDISANChild.AddAttribute(aniIDISANChildAttr);
            aniIDItem.AddOptionChild("ISAN", aniIDISANChild);

            // Clones of the standard blocks keep their masks and defaults; only bParentTakesType
            // and the cardinality are set here.
            RVItem aniIDUUIDChild = stdUUIDItem.Clone() as RVItem;
            aniIDUUIDChild.bParentTakesType = true;
            aniIDUUIDChild.oOption = RVOption.One;
            aniIDItem.AddOptionChild("UUID", aniIDUUIDChild);

            RVItem aniIDURIChild = stdURIItem.Clone() as RVItem;
            aniIDURIChild.bParentTakesType = true;
            aniIDURIChild.oOption = RVOption.One;
            aniIDItem.AddOptionChild("URI", aniIDURIChild);

            // Grid and ISRC exist only as options here, not under Group.
            RVItem aniIDGridChild = stdGridItem.Clone() as RVItem;
            aniIDGridChild.bParentTakesType = true;
            aniIDGridChild.oOption = RVOption.One;
            aniIDItem.AddOptionChild("Grid", aniIDGridChild);

            RVItem aniIDISRCChild = stdISRCItem.Clone() as RVItem;
            aniIDISRCChild.bParentTakesType = true;
            aniIDISRCChild.oOption = RVOption.One;
            aniIDItem.AddOptionChild("ISRC", aniIDISRCChild);

            // Coral is the only option child that does not set bParentTakesType, so the
            // cor:resource element keeps its own name rather than taking the parent's type.
            RVItem aniIDCoralChild = stdCoralItem.Clone() as RVItem;
            // Its children cor:system-identifier and cor:name are shared with stdCoralItem.
            aniIDCoralChild.oOption = RVOption.One;
            aniIDItem.AddOptionChild("Coral", aniIDCoralChild);

            // Built fresh, like Group's "other", so it has no description.
            RVItemString aniIDOtherChild = new RVItemString();
            aniIDOtherChild.sName = "other";
            aniIDOtherChild.bParentTakesType = true;
            aniIDOtherChild.oOption = RVOption.One;
            aniIDItem.AddOptionChild("other", aniIDOtherChild);

            // OriginalAssetID comes after OriginalAssetName in Asset's search order.
            assetItem.AddChild(aniIDItem);

            // AlternateURL and AlternateInfo are plain optional strings.
            RVItem aniURLItem = new RVItemString();
            aniURLItem.sName = "AlternateURL";
            aniURLItem.sDescription = "Used by the AlternateContent action.";
            aniURLItem.oOption = RVOption.OptionallyOne;
            assetItem.AddChild(aniURLItem);

            RVItem aniInfoItem = new RVItemString();
            aniInfoItem.sName = "AlternateInfo";
            aniInfoItem.sDescription = "Used by the AlternateContent action.";
            aniInfoItem.oOption = RVOption.OptionallyOne;
            assetItem.AddChild(aniInfoItem);

            // The shared rviGroupItem instance is added, not a clone, so GetGroupRulesItem returns
            // the very item reached through AssetList/Asset/Group.
            assetItem.AddChild(rviGroupItem);

            // Because each root gets a clone of AssetList, both roots reach this one Asset
            // instance.
            stdListOfAssetsItem.AddChild(assetItem);

            // RuleList:
            rviRuleList = new RVItem();
            rviRuleList.sName = "RuleList";
            rviRuleList.sDescription = "Top-level construct";
            rviRuleList.oOption = RVOption.One;

            // No range is set, so bHasRange stays false and sDefault stays the empty string.
            RVItem rlAttrVersion = new RVItemInteger();
            rlAttrVersion.sName = "version";
            rlAttrVersion.sDescription = "Current version is 1.";
            rlAttrVersion.oOption = RVOption.One;
            rviRuleList.AddAttribute(rlAttrVersion);

            // The same shape as version: Integer, required, with no default.
            RVItem rlAttrRevision = new RVItemInteger();
            rlAttrRevision.sName = "revision";
            rlAttrRevision.sDescription = "Current revision is 1.";
            rlAttrRevision.oOption = RVOption.One;
            rviRuleList.AddAttribute(rlAttrRevision);

            // templateID is an attribute here, while AssetsWithTemplate carries TemplateID as a
            // child element.
            RVItem rlTemplateID = stdUUIDItem.Clone() as RVItem;
            rlTemplateID.sName = "templateID";
            rlTemplateID.sDescription = "ID for the rule list.  AssestsWithTemplate assets lists may specify this ID.";
            rlTemplateID.oOption = RVOption.OptionallyOne;
            rviRuleList.AddAttribute(rlTemplateID);

            // An untyped element that carries only two optional integer attributes in this schema.
            RVItem rlNameItem = new RVItem();
            rlNameItem.sName = "RuleListName";
            rlNameItem.sDescription = "Name for this set of rules; intended for incorporation into human-readable logs and statistical analysis.";
            rlNameItem.oOption = RVOption.OptionallyOne;

            RVItem rlNameVersion = new RVItemInteger();
            rlNameVersion.sName = "version";
            rlNameVersion.sDescription = "Optional version number for this list of rules; no default.";
            rlNameVersion.oOption = RVOption.OptionallyOne;
            rlNameItem.AddAttribute(rlNameVersion);

            RVItem rlNameRevision = new RVItemInteger();
            rlNameRevision.sName = "revision";
            rlNameRevision.sDescription = "Optional revision number for this list of rules; no default.";
            rlNameRevision.oOption = RVOption.OptionallyOne;
            rlNameItem.AddAttribute(rlNameRevision);

            rviRuleList.AddChild(rlNameItem);

            // The element name is "RulesListCreationTime", with "Rules" plural; lookups must use
            // this exact spelling.
            RVItem rlCreationTimeItem = new RVItem();
            rlCreationTimeItem.sName = "RulesListCreationTime";
            rlCreationTimeItem.sDescription = "Creation time for this RuleList.";
            rlCreationTimeItem.oOption = RVOption.OptionallyOne;
            rviRuleList.AddChild(rlCreationTimeItem);

            // An untyped optional element.
            RVItem rlIDItem = new RVItem();
            rlIDItem.sName = "RuleListID";
            rlIDItem.sDescription = "Identifier for this RuleList internal to the supplier of the list.  It is intended to be something " +
                                    "that is easier to use in automated handling of notifications and ingestion status than the RuleListName.";
            rlIDItem.oOption = RVOption.OptionallyOne;
            rviRuleList.AddChild(rlIDItem);

            // A renamed TimeInterval clone sharing its three attributes.
            RVItem rlDurationItem = stdTimeIntervalItem.Clone() as RVItem;
            rlDurationItem.sName = "RuleListValidDuration";
            rlDurationItem.sDescription = "Period for which this RuleList applies.  If not present, the RuleList is always valid.";
            // No cardinality is set, so it keeps OptionallyOne, cloned from stdTimeIntervalItem.
            rviRuleList.AddChild(rlDurationItem);

            // The SiteConcerned clone has the same scalars as its source; only the object differs.
            rviRuleList.AddChild(stdSiteConcernedItem.Clone() as RVItem);
            rviRuleList.AddChild(ownerItem.Clone() as RVItem);
            // RuleList and AssetsWithTemplate both reach the same Asset child through this shared
            // list.
            rviRuleList.AddChild(stdListOfAssetsItem.Clone() as RVItem);

            // Any cardinality, so zero rules is valid here.
            RVItem ruleItem = new RVItem();
            ruleItem.sName = "Rule";
            ruleItem.sDescription = "One or more individual Rule elements.\nIf no rules are specified, no actions are taken on detection.  This makes it possible to accept original assets " +
                                    "that don’t require detection rules without requiring a different ingestion path – everything has a rules file.";
            ruleItem.oOption = RVOption.Any;

            // Declared as RVItem, built as RVItemString, with default "New Rule".
            RVItem ruleNameItem = new RVItemString();
            ruleNameItem.sName = "name";
            ruleNameItem.sDescription = "Optional identifier for this rule.  It is provided to any actions triggered in this rule.";
            ruleNameItem.sDefault = "New Rule";
            ruleNameItem.oOption = RVOption.OptionallyOne;
            ruleItem.AddAttribute(ruleNameItem);

            // SetRange below sets the default to "100", the top of the range.
            RVItem ruleAttrPriority = new RVItemInteger();
            ruleAttrPriority.sName = "priority";
            ruleAttrPriority.sDescription = "If the detection criteria for more than one rule are met, the actions for the highest " +
                                            "priority rule or rules get triggered.";
            ruleAttrPriority.oOption = RVOption.One;
            ((RVItemInteger)ruleAttrPriority).SetRange(1, 100);
            ruleItem.AddAttribute(ruleAttrPriority);

            // Declared as RVItem, so the casts below are needed to reach AddOption; "any" is added
            // last with the default flag and becomes sDefault.
            RVItem ruleAttrMatchedComponents = new RVItemOneOfString();
            ruleAttrMatchedComponents.sName = "matchedComponents";
            ruleAttrMatchedComponents.sDescription = "Some rules may be different based on whether the site asset matches an " +
                "original in audio, video, or both.  A rule is triggered only if the matched components ‘match’ (loosely speaking’ the ones in" +
                " this attribute.\n" +
                "If not present this defaults to “any.”\n" +
                "If the recognition system cannot implement this feature, it should be treated as “any”.\n" +
                "The matched component types are made available to subsequent actions.";
            ruleAttrMatchedComponents.oOption = RVOption.OptionallyOne;
            ((RVItemOneOfString)ruleAttrMatchedComponents).AddOption("audio");
            ((RVItemOneOfString)ruleAttrMatchedComponents).AddOption("video");
            ((RVItemOneOfString)ruleAttrMatchedComponents).AddOption("both");
            ((RVItemOneOfString)ruleAttrMatchedComponents).AddOption("any", true);
            // Attributes are kept in this order: name, priority, matchedComponents, alwaysProcess,
            // ignoreWhiteList, generateACNS.
            ruleItem.AddAttribute(ruleAttrMatchedComponents);

            // Default "true" from RVItemBoolean, as with the two boolean attributes that follow.
            RVItem ruleAttrAlwaysProcess = new RVItemBoolean();
            ruleAttrAlwaysProcess.sName = "alwaysProcess";
            ruleAttrAlwaysProcess.sDescription = "Always process this rule, whether or not the criteria are met.  The priority attribute is ignored.";
            ruleAttrAlwaysProcess.oOption = RVOption.OptionallyOne;
            ruleItem.AddAttribute(ruleAttrAlwaysProcess);

            RVItem ruleAttrIgnoreWhiteList = new RVItemBoolean();
            ruleAttrIgnoreWhiteList.sName = "ignoreWhiteList";
            ruleAttrIgnoreWhiteList.sDescription = "If this attribute is set to true, the whitelist referenced in UGCPrinciples §3.e is to be " +
                                                   "ignored for detection and actions.  This may be appropriate for some content.\n" +
                                                   "Implementation of the whitelist is outside the scope of this specification.";
            ruleAttrIgnoreWhiteList.oOption = RVOption.OptionallyOne;
            ruleItem.AddAttribute(ruleAttrIgnoreWhiteList);

            RVItem ruleAttrMakeNotification = new RVItemBoolean();
            ruleAttrMakeNotification.sName = "generateACNS";
            ruleAttrMakeNotification.sDescription = "If this attribute is set to true, the system processing the action notifications must" +
                                                    " generate ACNS-format copyright infringement XML.";
            ruleAttrMakeNotification.oOption = RVOption.OptionallyOne;
            ruleItem.AddAttribute(ruleAttrMakeNotification);

            // The not-baseline flag is set on the clone only; TimeInterval and the other clones
            // keep false. No cardinality is set, so it stays OptionallyOne.
            RVItem ruleDurationItem = stdTimeIntervalItem.Clone() as RVItem;
            ruleDurationItem.sName = "RuleValidDuration";
            ruleDurationItem.bNotBaselineItem = true;
            ruleDurationItem.sDescription = "Time during which this rule must be applied.  If not present, this rule is always applied.";
            ruleItem.AddChild(ruleDurationItem);

            // IncludeSegments and ExcludeSegments differ only in name and description; both share
            // the SegmentStart and SegmentEnd children.
            RVItem ruleIncludeSegments = stdTimeCodeRangeItem.Clone() as RVItem;
            ruleIncludeSegments.sName = "IncludeSegments";
            ruleIncludeSegments.sDescription = "Segments within the reference asset to be considered when doing the raw match.\nIf not specified, all of the " +
                                               "asset is implicitly included.";
            ruleIncludeSegments.oOption = RVOption.Any;
            ruleItem.AddChild(ruleIncludeSegments);

            RVItem ruleExcludeSegments = stdTimeCodeRangeItem.Clone() as RVItem;
            ruleExcludeSegments.sName = "ExcludeSegments";
            ruleExcludeSegments.sDescription = "Segments within the reference asset to be ignored when doing the raw match." +
                                               "\nIf not specified, none of the asset is explicitly excluded.";
            ruleExcludeSegments.oOption = RVOption.Any;
            ruleItem.AddChild(ruleExcludeSegments);

            // DetectionCriteria gets seven criterion children; their insertion order is the search
            // order.
            RVItem ruleDC = new RVItem();
            ruleDC.sName = "DetectionCriteria";
            ruleDC.sDescription = "Criteria to apply when an asset is matched.\nWhen a match is detected and the criteria are met, all the actions are taken.\n" +
                                  "When a match is detected and this field is not present, all the actions are always taken, no matter what the priority of the rule.";
            ruleDC.oOption = RVOption.OptionallyOne;

            // An untyped element whose optional percent attribute is limited to 1–100.
            RVItem ruleDCMatchThreshold = new RVItem();
            ruleDCMatchThreshold.sName = "MatchThreshold";
            ruleDCMatchThreshold.bNotBaselineItem = true;
            ruleDCMatchThreshold.sDescription = "The level of quality or certainty that must be achieved by the underlying recognition system before this rule is applied." +
                                                "\nIf this field is not present, it is up to one or both of recognition system and the site to decide what counts as a good enough match.\n" +
                                                "Not all recognition system will support this parameter.  If a recognition system does not have this information available, or is completely confident in its match/no match decisions," +
                                                " then it should provide ‘100’ for anything it returns as a reasonable match.";
            ruleDCMatchThreshold.oOption = RVOption.OptionallyOne;

            RVItemInteger matchPercentIntAttr = new RVItemInteger();
            matchPercentIntAttr.sName = "percent";
            matchPercentIntAttr.sDescription = "The level of ‘sureness’ that must be met for this to count as a match.";
            matchPercentIntAttr.oOption = RVOption.OptionallyOne;
            // The default becomes "100", the top of the range.
            matchPercentIntAttr.SetRange(1, 100);
            ruleDCMatchThreshold.AddAttribute(matchPercentIntAttr);

            ruleDC.AddChild(ruleDCMatchThreshold);

            // MinLengthMatched requires a time attribute of Duration type with default "P0Y".
            RVItem ruleDCRawMinMatchingTime = new RVItem();
            ruleDCRawMinMatchingTime.sName = "MinLengthMatched";
            ruleDCRawMinMatchingTime.sDescription = "The criterion is met if the amount of matching time found between the original and the site asset is greater than or equal to the specified Time.\n" +
                                                    "The time required and the time found are available to subsequent actions.";
            ruleDCRawMinMatchingTime.oOption = RVOption.OptionallyOne;

            RVItemDuration matchIntervalTimespanAttr = new RVItemDuration();
            matchIntervalTimespanAttr.sName = "time";
            matchIntervalTimespanAttr.sDescription = "The amount of time that must be exceeded for the rule to trigger.";
            matchIntervalTimespanAttr.oOption = RVOption.One;
            ruleDCRawMinMatchingTime.AddAttribute(matchIntervalTimespanAttr);

            ruleDC.AddChild(ruleDCRawMinMatchingTime);

            // The aggregate variant is flagged not-baseline; its attribute mirrors
            // MinLengthMatched's.
            RVItem ruleDCAggMinMatchingTime = new RVItem();
            ruleDCAggMinMatchingTime.sName = "MinAggregateLengthMatched";
            ruleDCAggMinMatchingTime.bNotBaselineItem = true;
            ruleDCAggMinMatchingTime.sDescription = "As with MinLengthMatched, except that the time imputed to the site asset is taken from matches " +
                                                    "to the original asset associated with the current RuleList and all assets associated with all the Groups in the RuleList.\n" +
                                                    "The time required, time found, and details of any matched assets found through groups are available to subsequent actions.";
            ruleDCAggMinMatchingTime.oOption = RVOption.OptionallyOne;

            RVItemDuration matchIntervalAggregateTimespanAttr = new RVItemDuration();
            matchIntervalAggregateTimespanAttr.sName = "time";
            matchIntervalAggregateTimespanAttr.sDescription = "The amount of time that must be exceeded for the rule to trigger.";
            matchIntervalAggregateTimespanAttr.oOption = RVOption.One;
            ruleDCAggMinMatchingTime.AddAttribute(matchIntervalAggregateTimespanAttr);

            ruleDC.AddChild(ruleDCAggMinMatchingTime);

            // The percent attribute is required and ranged 1–100 with default "100".
            RVItem ruleDCRawMinPercentageMatched = new RVItem();
            ruleDCRawMinPercentageMatched.sName = "MinPercentOfSiteAssetMatching";
            ruleDCRawMinPercentageMatched.sDescription = "The criterion is met if the amount of time matched, as a percentage of the length of the " +
                                                    "local copy, is a greater than or equal to the specified Percent.\nThe percent required and the percent found are available to subsequent actions.";
            ruleDCRawMinPercentageMatched.oOption = RVOption.OptionallyOne;

            RVItemInteger matchIntervalPercentOfClip = new RVItemInteger();
            matchIntervalPercentOfClip.sName = "percent";
            matchIntervalPercentOfClip.sDescription = "The percentage of the site asset that must come from the original.";
            matchIntervalPercentOfClip.oOption = RVOption.One;
            matchIntervalPercentOfClip.SetRange(1, 100);
            ruleDCRawMinPercentageMatched.AddAttribute(matchIntervalPercentOfClip);

            ruleDC.AddChild(ruleDCRawMinPercentageMatched);

            // Flagged not-baseline, like the other aggregate criterion.
            RVItem ruleDCAggMinPercentageMatched = new RVItem();
            ruleDCAggMinPercentageMatched.sName = "MinPercentOfSiteAssetAggregateMatching";
            ruleDCAggMinPercentageMatched.bNotBaselineItem = true;
            ruleDCAggMinPercentageMatched.sDescription = "As with MinPercentOfSiteAssetMatching, except that the time imputed to the local copy is " +
                                                    "taken from matches to the original asset associated with the current RuleList and all assets associated with all the Groups in the RuleList.\n" +
                                                    "The time required, time found, and details of any matched assets found through groups are available to subsequent actions.";
            ruleDCAggMinPercentageMatched.oOption = RVOption.OptionallyOne;

            RVItemInteger matchIntervalPercentOfClipAggregate = new RVItemInteger();
            matchIntervalPercentOfClipAggregate.sName = "percent";
            matchIntervalPercentOfClipAggregate.sDescription = "The percentage of the site asset that must come from originals.";
            matchIntervalPercentOfClipAggregate.oOption = RVOption.One;
            matchIntervalPercentOfClipAggregate.SetRange(1, 100);
            ruleDCAggMinPercentageMatched.AddAttribute(matchIntervalPercentOfClipAggregate);

            ruleDC.AddChild(ruleDCAggMinPercentageMatched);

            // A required percent of the original, ranged 1–100.
            RVItem ruleDCMatchedPercentOfOriginal = new RVItem();
            ruleDCMatchedPercentOfOriginal.sName = "MinPercentOfOriginalAssetMatched";
            ruleDCMatchedPercentOfOriginal.sDescription = "The criterion is met if the amount of an original that is matched " +
                                            "by the copy is greater than or equal to Percent of the original.\nThe percent required and the percent found are available to subsequent actions.";
            ruleDCMatchedPercentOfOriginal.oOption = RVOption.OptionallyOne;

            RVItemInteger matchIntervalPercentOfOriginal = new RVItemInteger();
            matchIntervalPercentOfOriginal.sName = "percent";
            matchIntervalPercentOfOriginal.sDescription = "The percentage of the original that must be found in the local copy.";
            matchIntervalPercentOfOriginal.oOption = RVOption.One;
            matchIntervalPercentOfOriginal.SetRange(1, 100);
            ruleDCMatchedPercentOfOriginal.AddAttribute(matchIntervalPercentOfOriginal);

            ruleDC.AddChild(ruleDCMatchedPercentOfOriginal);

            // Flagged not-baseline; it has three required attributes: start, length and percent.
            RVItem ruleDCMatchedSection = new RVItem();
            ruleDCMatchedSection.sName = "SectionMatched";
            ruleDCMatchedSection.bNotBaselineItem = true;
            ruleDCMatchedSection.sDescription = "The criterion is met if at least [percent] of the content" +
                                                " appearing in the reference asset between time [start] and time [start+length] is found in the candidate asset.";
            ruleDCMatchedSection.oOption = RVOption.OptionallyOne;

            // Its default "P0Y" comes from RVItemDuration.
            RVItemDuration matchedSectionStartAttr = new RVItemDuration();
            matchedSectionStartAttr.sName = "start";
            // sDescription starts out null here, and appending a string to null gives just the
            // appended text.
            matchedSectionStartAttr.sDescription += "\nAn implementation is not required to support finer precision that single seconds.";
            matchedSectionStartAttr.oOption = RVOption.One;
            ruleDCMatchedSection.AddAttribute(matchedSectionStartAttr);

            RVItemDuration matchedSectionLengthAttr = new RVItemDuration();
            matchedSectionLengthAttr.sName = "length";
            // The same null-then-append pattern as start, giving the same description.
            matchedSectionLengthAttr.sDescription += "\nAn implementation is not required to support finer precision that single seconds.";
            matchedSectionLengthAttr.oOption = RVOption.One;
            ruleDCMatchedSection.AddAttribute(matchedSectionLengthAttr);

            RVItemInteger matchedSectionPercentAttr = new RVItemInteger();
            matchedSectionPercentAttr.sName = "percent";
            matchedSectionPercentAttr.sDescription = "Minimum percent of the specified section that must match" +
                                                    " for the criterion to be met.";
            matchedSectionPercentAttr.oOption = RVOption.One;
            // The default becomes "100".
            matchedSectionPercentAttr.SetRange(1, 100);
            ruleDCMatchedSection.AddAttribute(matchedSectionPercentAttr);

            ruleDC.AddChild(ruleDCMatchedSection);

            // A single required type attribute with three options.
            RVItem ruleDCFoundWatermark = new RVItem();
            ruleDCFoundWatermark.sName = "WatermarkDetected";
            ruleDCFoundWatermark.sDescription = "This allows for detection of some standard marks.";
            ruleDCFoundWatermark.oOption = RVOption.OptionallyOne;

            RVItemOneOfString fwTypeAttr = new RVItemOneOfString();
            fwTypeAttr.sName = "type";
            fwTypeAttr.sDescription = "The watermark that needs to be detected to meet the criterion.  The detected mark is made available to subsequent" +
                                      " actions.  This cares only about the payload of the watermark, not its encoding; a detection system may have multiple watermark detection systems, one for each different (usually vendor-specific) way of carrying the watermark.";
            // No option is given the default flag, so sDefault stays the empty string.
            fwTypeAttr.oOption = RVOption.One;
            fwTypeAttr.AddOption("DCI-Forensic");
            fwTypeAttr.AddOption("AACS-Theatrical");
            fwTypeAttr.AddOption("AACS-Consumer");
            ruleDCFoundWatermark.AddAttribute(fwTypeAttr);

            ruleDC.AddChild(ruleDCFoundWatermark);

            // DetectionCriteria comes after the duration and segment children in Rule's search
            // order.
            ruleItem.AddChild(ruleDC);

            // Each Rule gets a clone of Actions; the clone still shares its child list with every
            // other Actions clone.
            ruleItem.AddChild(actionsItemOne.Clone() as RVItem);

            // Rule is RuleList's last child.
            rviRuleList.AddChild(ruleItem);

            // AssetsWithTemplate:
            rviAssetsWithTemplate = new RVItem();
            rviAssetsWithTemplate.sName = "AssetsWithTemplate";
            rviAssetsWithTemplate.sDescription = "Top-level construct";
            rviAssetsWithTemplate.oOption = RVOption.One;

            RVItem awtAttrVersion = new RVItemInteger();
            awtAttrVersion.sName = "version";
            awtAttrVersion.sDescription = "Current version is 1.";
            awtAttrVersion.oOption = RVOption.One;
            rviAssetsWithTemplate.AddAttribute(awtAttrVersion);

            RVItem awtAttrRevision = new RVItemInteger();
            awtAttrRevision.sName = "revision";
            awtAttrRevision.sDescription = "Current revision is 1.";
            awtAttrRevision.oOption = RVOption.One;
            rviAssetsWithTemplate.AddAttribute(awtAttrRevision);

            // AssetListID is an optional plain string.
            RVItemString awtAssetListID = new RVItemString();
            awtAssetListID.sName = "AssetListID";
            awtAssetListID.oOption = RVOption.OptionallyOne;
            rviAssetsWithTemplate.AddChild(awtAssetListID);

            // A required child element named "TemplateID", not an attribute.
            RVItem awtTemplateID = stdUUIDItem.Clone() as RVItem;
            awtTemplateID.sName = "TemplateID";
            awtTemplateID.oOption = RVOption.One;
            rviAssetsWithTemplate.AddChild(awtTemplateID);

            // Owner and AssetList under both roots share their lists, so a change made through
            // either root's Owner or AssetList shows in the other.
            rviAssetsWithTemplate.AddChild(stdSiteConcernedItem.Clone() as RVItem);
            rviAssetsWithTemplate.AddChild(ownerItem.Clone() as RVItem);
            rviAssetsWithTemplate.AddChild(stdListOfAssetsItem.Clone() as RVItem);
        }

        /// <summary>
        /// Returns the schema item for the node itself, or null. An XmlAttribute has no ParentNode,
        /// so its lineage is just its own name, which matches no root and gives null.
        /// </summary>
        public RVItem FindRulesItem(XmlNode inXmlNode)
		{
	        // For a node at RuleList/Rule/Actions the stack pops as RuleList, Rule, Actions.
	        Stack vNames	 = buildLineageNamesList(inXmlNode);

	        return FindRulesItem(vNames);
		}

		/// <summary>
		/// Looks up the schema item for a child named insChildName under inXmlParentNode, whether
		/// or not that child exists in the document yet.
		/// </summary>
		public RVItem FindChildRulesItem(XmlNode inXmlParentNode, string insChildName)
		{
	        // FindChildRulesItem(ruleNode, "Actions") builds the lineage RuleList, Rule, Actions
	        // and returns the shared Actions item, even if the document has no Actions yet.
	        Stack vNames = buildLineageNamesList(inXmlParentNode, insChildName);

	        return FindRulesItem(vNames);
		}


        /// <summary>
        /// Walks the schema tree along a lineage of element names, root first, and returns the
        /// matching item or null. The first name must equal the sName of RuleList or
        /// AssetsWithTemplate; each later name is looked up first among ordinary children, then
        /// among option children. If any step finds no match, that root fails and the next root is
        /// tried; an empty stack or an unknown root yields null.
        /// </summary>
        public RVItem FindRulesItem(Stack vNames)
		{
	        // The order sets priority: a lineage starting with "RuleList" is tried before
	        // "AssetsWithTemplate".
	        RVItem[] aRoots = {rviRuleList, rviAssetsWithTemplate}; //list of root contexts;

	        // A fresh enumerator is taken for each root because the previous root's attempt has
	        // already advanced the old one.
	        IEnumerator element;

			// loop through top-level contexts, and return one that matches the context in inXmlNode
			for (int j = 0; j < aRoots.Length; j++)
			{
				// rviRoot is moved down one level for each matched name, so it ends as the deepest
				// item reached.
				RVItem rviRoot = aRoots[j];
				element	= vNames.GetEnumerator();

				// Stack enumeration runs from the last pushed name to the first, so the first name
				// read here is the outermost ancestor pushed by buildLineageNamesList.
				if (element.MoveNext() && (element.Current.ToString()==rviRoot.sName))
				{
					bool found = true;

					while (element.MoveNext())
					{
						// Reset per level so that a single unmatched name makes the whole lineage
						// fail for this root rather than returning a partial match.
						found = false;

						foreach(object obchld in rviRoot.aChildren)
						{
							// aChildren only ever receives RVItem objects through AddChild, so
							// this cast holds.
							RVItem  rviChild = (RVItem) obchld;

							// string.CompareTo is case-sensitive, so "rulelist" does not match
							// "RuleList"; prefixes such as "isan:" must also match exactly.
							if (rviChild.CompareTo(element.Current.ToString())==0)
							{
								rviRoot = rviChild;
								found = true;
								break;
							}
						}
						// Option children are only searched after ordinary children miss; when
						// both hold the same name, the ordinary child wins.
						if (!found)
						foreach(object IDkey in rviRoot.aOptionChildren.Keys)
						{
							// Option children are matched by their sName, not by their key: the
							// ISAN option is keyed "ISAN" but matches the element "isan:ISAN", and
							// the Coral option matches "cor:resource".
							RVItem  rviChild = (RVItem) rviRoot.aOptionChildren[IDkey];

							if (rviChild.CompareTo(element.Current.ToString())==0)
							{
								rviRoot = rviChild;
								found = true;
								break;
							}
						}
						// Leaving with found false ends this root's attempt; the outer loop then
						// tries the next root with a new enumerator.
						if (!found)
							break;
					}
					// found stays true when the stack holds only the root name, so the root item
					// itself is returned for a top-level node.
					if (found)
					{
						// For the lineage RuleList, Rule, DetectionCriteria, MatchThreshold this
						// returns the MatchThreshold item.
						return rviRoot;
					}
				}
			}
			// Returned when neither root's walk matched every name.
			return null;
		}

		/// <summary>
		/// The same instance that sits under Asset is returned, so changes a caller makes to it
		/// change Group everywhere.
		/// </summary>
		public RVItem GetGroupRulesItem()
		{
			return rviGroupItem;
		}

		/// <summary>
		/// This is the original Country item, not the clone held by CountryList; the two share
		/// lists but have their own scalar fields.
		/// </summary>
		public RVItem GetCountryRulesItem()
		{
			return rviCountryItem;
		}

        /// <summary>
        /// An empty child name tells the overload below to push nothing extra.
        /// </summary>
        private Stack buildLineageNamesList(XmlNode inXmlNode)
        {
            return buildLineageNamesList(inXmlNode, "");
        }

        /// <summary>
        /// Builds a stack whose top is the outermost element and whose bottom is insChildName (if
        /// given), then the node itself. For a node "Country" under "CountryList" under "TakeDown"
        /// under "Actions" under "Rule" under "RuleList", popping order is RuleList, Rule, Actions,
        /// TakeDown, CountryList, Country.
        /// </summary>
        private Stack buildLineageNamesList(XmlNode inXmlNode, string insChildName)
        {
            // A LIFO stack, so the last name pushed, the outermost ancestor, is enumerated first.
            Stack vNames = new Stack();
            
            // An empty child name means "look up the node itself"; pushing it would add a name
            // that matches no item.
            if (insChildName.Length > 0)
            {
                vNames.Push(insChildName);
            }
            
            // XmlNode.Name includes any namespace prefix, which is why sName values such as
            // "isan:ISAN" carry prefixes.
            vNames.Push(inXmlNode.Name);
            
            // A node with no parent, such as a detached element, yields a lineage of just its own
            // name (and the child name, if given).
            XmlNode work = inXmlNode.ParentNode;
            
            if (null != work)
            {
                // The loop stops at the node whose parent is null, which is the XmlDocument
                // itself, so "#document" never enters the lineage.
                while (work.ParentNode != null)  //skip document node
                {
                    // Each ancestor is pushed above the previous one, so the root element ends on
                    // top.
                    vNames.Push(work.Name);
                    work = work.ParentNode;
                }
            }
            
            return vNames;
		}

        /// <summary>
        /// One schema node: an element or attribute with its type, description, default and
        /// cardinality. Children are searched in insertion order by name; option children are keyed
        /// by the value of the parent attribute named in sParentAttributeOptionTrigger.
        /// </summary>
        public class RVItem : ICloneable
        {
            /// <summary>
            /// None for plain containers; each subclass constructor overwrites it after the base
            /// constructor runs.
            /// </summary>
            public RVTypes iType;
            /// <summary>
            /// Element or attribute name, including any prefix; FindRulesItem compares lineage
            /// names against this.
            /// </summary>
            public string sName;
            /// <summary>
            /// Left null by the constructor, so items never given a description keep null.
            /// </summary>
            public string sDescription;
            /// <summary>
            /// Starts as the empty string; subclass constructors, SetRange and AddOption may
            /// overwrite it.
            /// </summary>
            public string sDefault;
            /// <summary>
            /// Cardinality of the item within its parent.
            /// </summary>
            public RVOption oOption;

            /// <summary>
            /// Attributes in insertion order; shared by every shallow clone.
            /// </summary>
            public ArrayList aAttributes;
            /// <summary>
            /// Child elements in insertion order, which is the order FindRulesItem searches.
            /// </summary>
            public ArrayList aChildren;

            /// <summary>
            /// Option children keyed by option value, enumerated in sorted key order.
            /// </summary>
            public SortedList aOptionChildren;
            /// <summary>
            /// Name of the sibling attribute whose value picks the option child; "type" on Group
            /// and OriginalAssetID, empty elsewhere.
            /// </summary>
            public string sParentAttributeOptionTrigger;

            /// <summary>
            /// Set true on the option children UUID, URI, Grid, ISRC and other; left false on the
            /// ISAN and Coral options.
            /// </summary>
            public bool bParentTakesType;

            /// <summary>
            /// Set true on Coral, Group, LeaveUp, OwnerAdSupported, RuleValidDuration and several
            /// detection criteria; no method here reads it.
            /// </summary>
            public bool bNotBaselineItem;

            /// <summary>
            /// Null unless a formatter is attached with +=.
            /// </summary>
            public EmbeddedControlInfo.ValueFormatHandler dFormatValueHandler;

            /// <summary>
            /// Runs before any subclass constructor, so subclasses can overwrite iType and
            /// sDefault.
            /// </summary>
            public RVItem()
            {
                iType = RVTypes.None;
                sName = "";
                sDefault = "";
                oOption = RVOption.OptionallyOne;

                aAttributes = new ArrayList();
                aChildren = new ArrayList();

                aOptionChildren = new SortedList();
                sParentAttributeOptionTrigger = "";

                bParentTakesType = false;

                bNotBaselineItem = false;

                dFormatValueHandler = null;
            }

            /// <summary>
            /// Appends without any check, so the same attribute could be added twice.
            /// </summary>
            public void AddAttribute(RVItem inAttribute)
            {
                aAttributes.Add(inAttribute);
            }

            /// <summary>
            /// Appends without a name check; a duplicate name would be shadowed by the earlier
            /// child in lookups.
            /// </summary>
            public void AddChild(RVItem inChild)
            {
                aChildren.Add(inChild);
            }

            /// <summary>
            /// SortedList.Add throws on a duplicate or null key.
            /// </summary>
            public void AddOptionChild(string sKey, RVItem inOptionChild)
            {
                aOptionChildren.Add(sKey, inOptionChild);
            }

            /// <summary>
            /// Returns 0 only for an equal name; a null argument gives a positive result.
            /// </summary>
            public int CompareTo(string inString)
            {
                return sName.CompareTo(inString);
            }

            /// <summary>
            /// MemberwiseClone is shallow: aAttributes, aChildren and aOptionChildren are shared
            /// with the source, so AddChild or AddAttribute on a clone also changes the original
            /// and every other clone of it. Only scalar fields such as sName, sDescription and
            /// oOption can be changed per clone.
            /// </summary>
            public virtual object Clone()
            {
                // The returned object keeps its runtime type, so callers can cast it back to the
                // subclass.
                return MemberwiseClone() as RVItem;
            }
        }

        /// <summary>
        /// Plain text item; also the base class for the masked, date-time and duration items.
        /// </summary>
        public class RVItemString : RVItem
        {
            public RVItemString()
            {
                iType = RVTypes.Text;
            }

            /// <summary>
            /// Each subclass overrides Clone with the same MemberwiseClone, so the lists stay
            /// shared at every level.
            /// </summary>
            public override object Clone()
            {
                return MemberwiseClone() as RVItemString;
            }
        }

        /// <summary>
        /// Adds a mask string; subclasses set the mask in their constructors.
        /// </summary>
        public class RVItemMaskedString : RVItemString
        {
            /// <summary>
            /// Empty unless set; the UUID, ISAN, Grid, ISRC, time-code and country items fill it
            /// in.
            /// </summary>
            public string sMask;

            public RVItemMaskedString()
            {
                iType = RVTypes.MaskedText;

                sMask = "";
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemMaskedString;
            }
        }

        /// <summary>
        /// Booleans default to "true" unless overwritten.
        /// </summary>
        public class RVItemBoolean : RVItem
        {
            public RVItemBoolean()
            {
                iType = RVTypes.Boolean;
                sDefault = "true";
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemBoolean;
            }
        }

        /// <summary>
        /// An integer with an optional inclusive range.
        /// </summary>
        public class RVItemInteger : RVItem
        {
            /// <summary>
            /// Stays false until SetRange is called; iMin and iMax read 0 until then.
            /// </summary>
            public bool bHasRange;
            public int iMin;
            public int iMax;

            public RVItemInteger()
            {
                iType = RVTypes.Integer;
                bHasRange = false;
            }

            /// <summary>
            /// Setting a range also sets the default to the maximum, so SetRange(1, 100) gives a
            /// default of "100"; any sDefault assigned before this call is overwritten.
            /// </summary>
            public void SetRange(int inMin, int inMax)
            {
                iMin = inMin;
                iMax = inMax;
                bHasRange = true;
                sDefault = inMax.ToString();
            }

            /// <summary>
            /// Returns iMin even when no range was set, in which case it is 0.
            /// </summary>
            public int Min
            {
                get
                {
                    return iMin;
                }
            }

            /// <summary>
            /// Returns iMax under the same rule as Min.
            /// </summary>
            public int Max
            {
                get
                {
                    return iMax;
                }
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemInteger;
            }
        }

        /// <summary>
        /// Derives from RVItemString, so iType is set first to Text and then to DateTime.
        /// </summary>
        public class RVItemDateTime : RVItemString
        {
            public RVItemDateTime()
            {
                iType = RVTypes.DateTime;
                sDefault = "2008-01-01T12:00:00Z";
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemDateTime;
            }
        }

        /// <summary>
        /// "P0Y" is the zero duration written as years.
        /// </summary>
        public class RVItemDuration : RVItemString
        {
            public RVItemDuration()
            {
                iType = RVTypes.Duration;
                sDefault = "P0Y";
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemDuration;
            }
        }

        /// <summary>
        /// The mask and default both use the HH:MM:SS:FF@ff layout that TimeCodeFormatter produces.
        /// </summary>
        public class RVItemTimeCode : RVItemMaskedString
        {
            public RVItemTimeCode()
            {
                iType = RVTypes.TimeCode;
                sMask = "00:00:00:00@00";
                sDefault = "00:00:00:00@00";
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemTimeCode;
            }
        }

        /// <summary>
        /// A string limited to a fixed list of options. Options flagged not-baseline are hidden
        /// unless GetOptions is called with true.
        /// </summary>
        public class RVItemOneOfString : RVItemString
        {
            /// <summary>
            /// A struct, so each option is boxed when added to the ArrayList and copied when read
            /// back in foreach.
            /// </summary>
            private struct OptionString
            {
                public string sString;
                public bool bDefault;
                public bool bNotBaseline;
            };

            /// <summary>
            /// Kept in insertion order; nothing removes options once they are added.
            /// </summary>
            private ArrayList aOptionStrings;

            public RVItemOneOfString()
            {
                aOptionStrings = new ArrayList();
                
                iType = RVTypes.OneOfString;
            }

            /// <summary>
            /// Adds a baseline, non-default option.
            /// </summary>
            public void AddOption(string sOption)
            {
                AddOption(sOption, false);
            }

            /// <summary>
            /// The last option added with bDefault true becomes sDefault; adding several defaults
            /// leaves only the last one in effect.
            /// </summary>
            public void AddOption(string sOption, bool bDefault)
            {
                AddOption(sOption, bDefault, false);
                if (bDefault)
                {
                    sDefault = sOption;
                }
            }

            /// <summary>
            /// Calling this overload directly never updates sDefault, even when bDefault is true;
            /// only the two-argument overload does.
            /// </summary>
            public void AddOption(string sOption, bool bDefault, bool bNotBaseline)
            {
                // All three fields are assigned before Add, which satisfies definite assignment
                // for the local struct.
                OptionString opt;

                opt.sString = sOption;
                opt.bDefault = bDefault;
                opt.bNotBaseline = bNotBaseline;

                aOptionStrings.Add(opt);
            }

            /// <summary>
            /// With bGlobalNotBaseline true every option is returned; otherwise not-baseline
            /// options are dropped. The original insertion order is kept.
            /// </summary>
            public ArrayList GetOptions(bool bGlobalNotBaseline)
            {
                // A new list on every call, so callers can change it without affecting the item.
                ArrayList keepers = new ArrayList();

                foreach (OptionString o in aOptionStrings)
                {
                    // The condition reduces to bGlobalNotBaseline || !o.bNotBaseline: for
                    // OriginalAssetID's type, false yields six options without Coral, and true
                    // yields all seven.
                    if (bGlobalNotBaseline || (!bGlobalNotBaseline && !o.bNotBaseline))
                    {
                        keepers.Add(o.sString);
                    }
                }

                return keepers;
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemOneOfString;
            }
        }

        /// <summary>
        /// Differs from RVItemOneOfString only in iType.
        /// </summary>
        public class RVItemOneOfStringCustom : RVItemOneOfString
        {
            public RVItemOneOfStringCustom()
            {
                iType = RVTypes.OneOfStringCustom;
            }


            public override object Clone()
            {
                return MemberwiseClone() as RVItemOneOfStringCustom;
            }
        }


        /// <summary>
        /// Masked text with default "us".
        /// </summary>
        public class RVItemCountryCode : RVItemMaskedString
        {
            public RVItemCountryCode()
            {
                iType = RVTypes.CountryCode;
                sMask = "<LL";
                sDefault = "us";
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemCountryCode;
            }
        }

        /// <summary>
        /// A value whose concrete type depends on a sibling attribute, such as "type". Type names
        /// map to RVTypes and to a not-baseline flag.
        /// </summary>
        public class RVItemVariesString : RVItemMaskedString
        {
            /// <summary>
            /// Stores the type as text produced by the enum's ToString, which GetType maps back.
            /// </summary>
            private class Info
            {
                public string sName;
                public bool bNotBaseline;
                
                public Info() { sName = ""; bNotBaseline = false; }
                public Info(string inName, bool inNotBaseline) { sName = inName; bNotBaseline = inNotBaseline; }
            };

            /// <summary>
            /// Keyed by type name; lookups by an unregistered name return null.
            /// </summary>
            private SortedList aTypes;

            public RVItemVariesString()
            {
                iType= RVTypes.VariesString;
                aTypes = new SortedList();
            }

            public void AddType(string inTypeName, RVTypes inType)
            {
                AddType(inTypeName, inType, false);
            }

            /// <summary>
            /// SortedList.Add throws on a duplicate type name, so each name may be registered only
            /// once per item.
            /// </summary>
            public void AddType(string inTypeName, RVTypes inType, bool inNotBaseline)
            {
                // inType.ToString() gives the member name, so RVTypes.MaskedText is stored as
                // "MaskedText".
                aTypes.Add(inTypeName, new Info(inType.ToString(), inNotBaseline));
            }

            /// <summary>
            /// Only MaskedText and Text are mapped back; any other stored type, or an unknown name
            /// (which makes the lookup null and the dereference throw), gives RVTypes.None.
            /// </summary>
            public RVTypes GetType(string typename)
            {
                try
                {
                    // SortedList's indexer returns null for a missing key, and the next line then
                    // throws into the catch.
                    Info i = aTypes[typename] as Info;
                    string sTypeName = i.sName;

                    RVTypes enumType = RVTypes.None;

                    // GetType("Coral") reads "MaskedText" and returns MaskedText; a type stored
                    // as, say, "Integer" falls to the default case and returns None.
                    switch (sTypeName)
                    {
                        case "MaskedText":
                            {
                                enumType = RVTypes.MaskedText;
                                break;
                            }
                        case "Text":
                            {
                                enumType = RVTypes.Text;
                                break;
                            }
                        default:
                            {
                                break;
                            }

                    }
                    return enumType;
                }
                catch
                {
                }

                return RVTypes.None;
            }

            /// <summary>
            /// An unregistered type name returns false via the caught exception.
            /// </summary>
            public bool GetNotBaselineFlag(string typename)
            {
                try
                {
                    // An unknown name makes i null, and the dereference throws into the catch.
                    Info i = aTypes[typename] as Info;
                    return i.bNotBaseline;
                }
                catch
                {
                }

                return false;
            }

            public override object Clone()
            {
                return MemberwiseClone() as RVItemVariesString;
            }
        }

        /// <summary>
        /// Cardinality choices in declared order, numbered 0 to 4.
        /// </summary>
        public enum RVOption
        {
            Any,
            AtLeastOne,
            MoreThanOne,
            OptionallyOne,
            One,
        }

        /// <summary>
        /// Value kinds; the item constructors each set one of these, and None marks plain
        /// containers.
        /// </summary>
        public enum RVTypes
        {
            None,
            Decimal,
            Integer,
            Boolean,
            Text,
            MaskedText,
            DateTime,
            Duration,
            TimeCode,
            OneOfString,
            OneOfStringCustom,
            CountryCode,
            VariesString,
        }

		/// <summary>
		/// Shared static buffer filled by ValidationHandler; concurrent Validate calls on any
		/// instance would mix their messages.
		/// </summary>
		private static string sErrorList = "";

		/// <summary>
		/// Public and static, so it appends to the one shared buffer whichever Validate call is
		/// running.
		/// </summary>
		public static void ValidationHandler(object sender, ValidationEventArgs e)
		{
			// Each message ends with CRLF, so two errors give two lines in sError.
			sErrorList = sErrorList + e.Message + "\r\n";
		}

        /// <summary>
        /// Saves the document and the bundled schemas to temp files, validates, then deletes them.
        /// Online mode extracts only rules.xsd and the online crGeneric.xsd and expects the
        /// imported ISAN, Coral and XML schemas to resolve elsewhere; offline mode extracts local
        /// copies of those as well. Any failure, including schema errors, is reported as false with
        /// the message in sError.
        /// </summary>
        public bool Validate(XmlDocument xmlDoc, out string sError, bool bOnline)
        {
            // Any exception in the block, including the ones thrown on purpose, lands in the
            // catch, which sets sError and returns false.
            try
            {
                // Must be cleared before reading, since the buffer is static and keeps messages
                // from the previous call.
                sErrorList = "";
                // Assigned on this path, and again in the catch, so the out parameter is always
                // set.
                sError = "";

                // GetTempFileName creates an empty file with a unique name; Save then writes the
                // document over it.
                string tempXmlFile = Path.GetTempFileName();
                xmlDoc.Save(tempXmlFile);

                // Schema temp files use fixed names in the temp folder rather than unique ones, so
                // the bundled schemas can resolve each other's imports by those file names.
                string tempRulesXsdFile = Path.GetTempPath() + "Rules.xsd";
                // Resource names are looked up in the program's embedded resources by
                // Utilities.CreateFileFromResource, which reports success as a bool.
                string rulesRscPath = "CRR_Manager.Resources.rules.xsd";

                string tempCrGenericFile = Path.GetTempPath() + "crGeneric.xsd";
                // The online and offline crGeneric resources are written to the same file name, so
                // rules.xsd sees one crGeneric.xsd either way.
                string crGenericRscPath = bOnline ? "CRR_Manager.Resources.crGeneric.xsd" : "CRR_Manager.Resources.Offline_crGeneric.xsd";

                string tempISANFile = Path.GetTempPath() + "isan.xsd";
                string isanRscPath = "CRR_Manager.Resources.Offline_isan.xsd";

                string tempCoralCoreFile = Path.GetTempPath() + "CoralCore4-0.xsd";
                string coralRscPath = "CRR_Manager.Resources.Offline_CoralCore4-0.xsd";

                string tempXmlNamespaceFile = Path.GetTempPath() + "XML.xsd";
                // These three are extracted only when bOnline is false.
                string xmlNamespacePath = "CRR_Manager.Resources.Offline_XML.xsd";
                
                // Each extraction failure deletes the files created before it; the cleanup lists
                // grow step by step to match.
                if (!Utilities.CreateFileFromResource(tempRulesXsdFile, rulesRscPath))
                {
                    // If error, delete XML temp file.
                    File.Delete(tempXmlFile);

                    // This message becomes sError through the catch.
                    throw new Exception("Rules.xsd could not be extracted from the program module.");
                }

                if (!Utilities.CreateFileFromResource(tempCrGenericFile, crGenericRscPath))
                {
                    // If error, delete XML temp file.
                    File.Delete(tempXmlFile);
                    File.Delete(tempRulesXsdFile);

                    throw new Exception("crGeneric.xsd could not be extracted from the program module.");
                }

                // The offline files are extracted in order ISAN, Coral, XML, and each failure
                // deletes everything created before it.
                if (!bOnline)
                {
                    if (!Utilities.CreateFileFromResource(tempISANFile, isanRscPath))
                    {
                        // If error, delete XML temp file.
                        File.Delete(tempXmlFile);
                        File.Delete(tempRulesXsdFile);
                        File.Delete(tempCrGenericFile);

                        throw new Exception("Offline_isan.xsd could not be extracted from the program module.");
                    }

                    if (!Utilities.CreateFileFromResource(tempCoralCoreFile, coralRscPath))
                    {
                        // If error, delete XML temp file.
                        File.Delete(tempXmlFile);
                        File.Delete(tempRulesXsdFile);
                        File.Delete(tempCrGenericFile);
                        File.Delete(tempISANFile);

                        throw new Exception("Offline_CoralCore4-0.xsd could not be extracted from the program module.");
                    }

                    if (!Utilities.CreateFileFromResource(tempXmlNamespaceFile, xmlNamespacePath))
                    {
                        // If error, delete XML temp file.
                        File.Delete(tempXmlFile);
                        File.Delete(tempRulesXsdFile);
                        File.Delete(tempCrGenericFile);
                        File.Delete(tempISANFile);
                        File.Delete(tempCoralCoreFile);

                        throw new Exception("Offline_XML.xsd could not be extracted from the program module.");
                    }
                }

                // Schemas are compiled when the reader first needs them, so schema load errors
                // surface as exceptions caught below.
                XmlSchemaSet xmlSchemaSet = new XmlSchemaSet();
                // With a null namespace, XmlSchemaSet.Add reads the target namespace from the
                // schema file itself.
                xmlSchemaSet.Add(null, tempRulesXsdFile);
                // The rules schema is added with a null target namespace so it is read from the
                // file, while crGeneric is bound to the rules namespace explicitly.
                xmlSchemaSet.Add("http://www.movielabs.com/cr/rules", tempCrGenericFile);

                // Offline mode binds the three local copies to their namespaces.
                if (!bOnline)
                {
                    xmlSchemaSet.Add("http://www.isan.org/ISAN/isan", tempISANFile);
                    xmlSchemaSet.Add("http://www.coral-interop.org/arch/core/4-0", tempCoralCoreFile);
                    xmlSchemaSet.Add("http://www.w3.org/XML/1998/namespace", tempXmlNamespaceFile);
                }

                XmlReaderSettings xmlSettings = new XmlReaderSettings();
                // ValidationType.Schema makes the reader check each node against the schema set as
                // it reads.
                xmlSettings.ValidationType = ValidationType.Schema;
                xmlSettings.Schemas = xmlSchemaSet;
                // With a handler attached, validation errors are reported as events and reading
                // continues; without one, the first error would throw instead.
                xmlSettings.ValidationEventHandler += new ValidationEventHandler(ValidationHandler);

                // The reader opens the saved document, so the temp file stays open until Close.
                XmlReader xmlReader = XmlReader.Create(tempXmlFile, xmlSettings);

                while (xmlReader.Read());

                // Any collected message counts as failure, including warnings raised through the
                // same handler.
                if ("" != sErrorList)
                {
                    // The reader is closed first because it still holds tempXmlFile open, and
                    // deleting an open file fails.
                    xmlReader.Close();

                    // If error, delete XSD and XML temp files.
                    File.Delete(tempXmlFile);
                    File.Delete(tempRulesXsdFile);
                    File.Delete(tempCrGenericFile);

                    if (!bOnline)
                    {
                        File.Delete(tempISANFile);
                        File.Delete(tempCoralCoreFile);
                        File.Delete(tempXmlNamespaceFile);
                    }

                    // The exception is caught below, so the joined message list ends up in sError
                    // and the method returns false.
                    throw new Exception(sErrorList);
                }

                // On success the reader is closed before the temp files are deleted, for the same
                // reason.
                xmlReader.Close();

                // The schema files are deleted as well, so each call writes them again.
                File.Delete(tempXmlFile);
                File.Delete(tempRulesXsdFile);
                File.Delete(tempCrGenericFile);

                if (!bOnline)
                {
                    File.Delete(tempISANFile);
                    File.Delete(tempCoralCoreFile);
                    File.Delete(tempXmlNamespaceFile);
                }
				
                // Exceptions from Save, schema compilation or reading skip the temp file cleanup
                // and leave those files behind.
                return true;
            }
            catch (Exception e)
            {
                // sError gets only the message text; for a validation failure that is the whole
                // CRLF-separated list.
                sError = e.Message;
                
                // The caller sees false for validation errors and for extraction or I/O failures
                // alike, and can tell them apart only by the message.
                return false;
            }
        }
        
        #region EmbeddedControlInfo delegate functions
        /// <summary>
        /// Formatter for Log and ReportToOwner values: keeps at most the first 256 characters. A
        /// string of 300 characters becomes its first 256.
        /// </summary>
        public static string StringLimiter256(string sString)
        {
            // A 300-character string is cut to its first 256 characters; a string of 256 or fewer
            // comes back as is.
            if (sString.Length > 256)
            {
                return sString.Substring(0, 256);
            }

            return sString;
        }

        /// <summary>
        /// Formatter for the owner Extra field: keeps at most the first 4096 characters.
        /// </summary>
        public static string StringLimiter4096(string sString)
        {
            // The same rule as StringLimiter256 with 4096 in place of 256.
            if (sString.Length > 4096)
            {
                return sString.Substring(0, 4096);
            }

            return sString;
        }
		
        /// <summary>
        /// Normalises a time code to HH:MM:SS:FF@ff. Spaces are removed, then ':' and '@' both
        /// split the text; missing fields stay "00", and each field is clamped to 0–99 and padded
        /// to two digits. "1:2:3" becomes "01:02:03:00@00", and "5:120:7:3@25" becomes
        /// "05:99:07:03@25". Fields past the fifth are ignored.
        /// </summary>
        public static string TimeCodeFormatter(string inString)
        {
			// Each field starts as "00", so any field the input leaves out stays "00".
			string sHours = "00";
			string sMinutes = "00";
			string sSeconds = "00";
			string sFrames = "00";
			string sFramerate = "00";

			// ':' and '@' are treated alike, so "1@2" fills hours and minutes, not hours and
			// framerate.
			char[] cSeps = {':', '@'};
			
			// "01:02:03:04@25" splits into five fields; an empty input gives one empty field,
			// which becomes "00".
			string[] sSegments = removeSpaces(inString).Split(cSeps);
			
			if (sSegments.Length > 0)
			{
				// The literal 00 is just 0; every field uses the same range 0–99 and at least two
				// digits.
				sHours = validateValueString(sSegments[0], 00, 99, 2);
			}

			if (sSegments.Length > 1)
			{
				sMinutes = validateValueString(sSegments[1], 00, 99, 2);
			}

			if (sSegments.Length > 2)
			{
				sSeconds = validateValueString(sSegments[2], 00, 99, 2);
			}

			if (sSegments.Length > 3)
			{
				sFrames = validateValueString(sSegments[3], 00, 99, 2);
			}

			if (sSegments.Length > 4)
			{
				sFramerate = validateValueString(sSegments[4], 00, 99, 2);
			}
			
            // The result always has five fields joined as HH:MM:SS:FF@ff, whatever the input held.
            return sHours + ":" + sMinutes + ":" + sSeconds + ":" + sFrames + "@" + sFramerate;
        }

        /// <summary>
        /// Empty input counts as 0. Non-numeric text makes Convert.ToInt32 throw. Values outside
        /// the range are replaced by the nearest bound. Values in range keep their text as given,
        /// so "007" stays "007" because padding only lengthens.
        /// </summary>
        private static string validateValueString(string inValue, int minValue, int maxValue, int minDigits)
        {
			// An empty field, as from "1::3", becomes "0" and then "00".
			string sValue = (inValue.Length > 0) ? inValue : "0";
			// Convert.ToInt32 accepts a sign, so "-5" becomes -5 and is clamped to "0", then
			// padded to "00".
			int iValue = Convert.ToInt32(sValue);

			// "150" becomes "99"; the range check runs before padding.
			if (iValue > maxValue)
				sValue = Convert.ToString(maxValue);
			else if (iValue < minValue)
				sValue = Convert.ToString(minValue);

			// "7" becomes "07"; text that is already two or more digits is left as it is.
			while (sValue.Length < minDigits)
			{
                sValue = "0" + sValue;
			}

			return sValue;
        }

        private static string removeSpaces(string inString)
        {
            // Only the space character is removed; tabs and other whitespace stay, and then
            // Convert.ToInt32 must handle them.
            inString = inString.Replace(" ", "");

            return inString;
        }
		
        #endregion // EmbeddedControlInfo delegate functions
	}
}
