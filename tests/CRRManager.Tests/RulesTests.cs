/*
 * Checks the rules the editors rest on, with no main form needed: RulesValidator lookups by
 * element path, its variant and option rules, and TimeCodeFormatter. It also checks the duration
 * and date-time editor controls, both on their own and hosted in a shown form. The Leave handlers
 * are called directly because they read the controls back into the XML value.
 */
using System.Collections;
using System.Windows.Forms;
using EnhancedControlLibrary;
using Xunit;

namespace CRR_Manager.Tests
{
	/// <summary>
	/// The rules that editing rests on: the validator's lookups, the time code formatter, and the
	/// duration and date-time formats of the editors.
	/// </summary>
	public class RulesTests
	{
		/// <summary>
		/// The names are pushed from last to first, so the first name, the root, ends up on top of
		/// the stack.
		/// </summary>
		static Stack Lineage(params string[] names)
		{
			Stack lineage = new Stack();
			for (int i = names.Length - 1; i >= 0; --i)
				lineage.Push(names[i]);
			return lineage;
		}

		[Fact]
		public void LookupsFollowTheWholeLineageUnderEitherRoot()
		{
			RulesValidator rv = new RulesValidator();
			Assert.Equal("Country", rv.FindRulesItem(Lineage("RuleList", "Rule", "Actions", "LeaveUp", "ExpiryActions", "TakeDown", "CountryList", "Country")).sName);
			Assert.Equal("Asset", rv.FindRulesItem(Lineage("AssetsWithTemplate", "AssetList", "Asset")).sName);
			// Every element from the root down must be known: an unknown name in the middle gives
			// null.
			Assert.Null(rv.FindRulesItem(Lineage("RuleList", "Rule", "Nothing", "Actions")));
			// A path that starts below a root also gives null.
			Assert.Null(rv.FindRulesItem(Lineage("Rule")));

			RulesValidator.RVItemVariesString id = rv.FindRulesItem(Lineage("RuleList", "AssetList", "Asset", "OriginalAssetID")) as RulesValidator.RVItemVariesString;
			// OriginalAssetID's rule depends on its type value. "Coral" is masked text and not
			// part of the baseline, and an unknown type gives None.
			Assert.Equal(RulesValidator.RVTypes.MaskedText, id.GetType("Coral"));
			Assert.True(id.GetNotBaselineFlag("Coral"));
			Assert.Equal(RulesValidator.RVTypes.None, id.GetType("unknown"));
			RulesValidator.RVItemOneOfString type = id.aAttributes[0] as RulesValidator.RVItemOneOfString;
			Assert.DoesNotContain("Coral", type.GetOptions(false).ToArray());
			// The type options leave out non-baseline values unless GetOptions is passed true.
			Assert.Contains("Coral", type.GetOptions(true).ToArray());
		}

		[Theory]
		[InlineData("1:2:3", "01:02:03:00@00")]
		[InlineData("5:120:7:3@25", "05:99:07:03@25")]
		[InlineData(" 10 : 20 : 30 : 12 @ 24 ", "10:20:30:12@24")]
		public void TimeCodesAreNormalisedToTwoDigitFields(string input, string expected)
		{
			// Missing fields become 00, each field is padded to two digits, over-large values are
			// capped (120 becomes 99), and spaces are dropped. For example, "1:2:3" becomes
			// "01:02:03:00@00".
			Assert.Equal(expected, RulesValidator.TimeCodeFormatter(input));
		}

		[Theory]
		[InlineData("-P1Y2M3DT4H5M6.7S", "-P1Y2M3DT4H5M6.7S")]
		[InlineData("PT5M", "PT5M")]
		[InlineData("P", "P0Y")]
		[InlineData("PT1.05S", "PT1.05S")]
		public void DurationEditorReadsAndWritesXmlDurations(string input, string expected)
		{
			EnhancedXMLDuration editor = new EnhancedXMLDuration();
			editor.XMLDuration = input;
			// An empty duration "P" comes back as "P0Y". Signs and fractional seconds survive the
			// round trip.
			Assert.Equal(expected, editor.XMLDuration);
		}

		[Theory]
		[InlineData("2002-10-10T12:00:00-05:00")]
		[InlineData("2002-10-10T12:00:00+01:30")]
		[InlineData("1999-12-31T23:59:59Z")]
		[InlineData("2002-10-10T12:00:00")]
		public void DateTimeEditorReadsAndWritesXmlDateTimes(string value)
		{
			EnhancedXMLDateTime editor = new EnhancedXMLDateTime();
			editor.XMLDateTime = value;
			// Negative and positive offsets, Z, and no zone at all must all come back unchanged.
			Assert.Equal(value, editor.XMLDateTime);
		}

		[Fact]
		public void ShownDurationEditorReadsBackWhatWasSetOrClearedWhenFocusLeaves()
		{
			using (Form host = new Form())
			{
				EnhancedXMLDuration editor = new EnhancedXMLDuration();
				host.Controls.Add(editor);
				host.Show();
				editor.XMLDuration = "P2DT1.05S";
				Harness.Call(editor, "EnhancedXMLDuration_Leave", editor, System.EventArgs.Empty);
				// Leave rebuilds the value from the shown fields, so a value set in code must
				// survive it.
				Assert.Equal("P2DT1.05S", editor.XMLDuration);

				editor.Clear();
				Harness.Call(editor, "EnhancedXMLDuration_Leave", editor, System.EventArgs.Empty);
				// A cleared editor gives "P0Y".
				Assert.Equal("P0Y", editor.XMLDuration);

				Harness.Field<MaskedTextBox>(editor, "maskedTextBox_SecondsDecimal").Text = "1 2";
				Harness.Call(editor, "EnhancedXMLDuration_Leave", editor, System.EventArgs.Empty);
				// The space is dropped from the decimal field, so "1 2" reads as .12 seconds.
				Assert.Equal("PT0.12S", editor.XMLDuration);
			}
		}

		[Fact]
		public void ShownDateTimeEditorReadsBackWhatWasSetOrClearedWhenFocusLeaves()
		{
			using (Form host = new Form())
			{
				EnhancedXMLDateTime editor = new EnhancedXMLDateTime();
				// Here the value is set before the editor is shown, unlike the duration test
				// above.
				editor.XMLDateTime = "2002-10-10T12:00:00+13:00";
				host.Controls.Add(editor);
				host.Show();
				Harness.Call(editor, "EnhancedXMLDateTime_Leave", editor, System.EventArgs.Empty);
				Assert.Equal("2002-10-10T12:00:00+13:00", editor.XMLDateTime);

				editor.XMLDateTime = "2002-10-10T12:00:00-00:30";
				Harness.Call(editor, "EnhancedXMLDateTime_Leave", editor, System.EventArgs.Empty);
				// A negative offset under one hour must keep its sign.
				Assert.Equal("2002-10-10T12:00:00-00:30", editor.XMLDateTime);

				editor.Clear();
				Harness.Call(editor, "EnhancedXMLDateTime_Leave", editor, System.EventArgs.Empty);
				// A cleared date-time editor gives 2008-01-01T12:00:00Z.
				Assert.Equal("2008-01-01T12:00:00Z", editor.XMLDateTime);
			}
		}
	}
}
