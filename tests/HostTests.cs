/*
 * Integration tests that drive the control through real pages served by the shared Hosts fixture.
 * Each test fetches a page with Get, posts it back with Post, carrying its hidden fields and the
 * chosen form fields, and reads the rendered lists and spans with Site.List and Site.Span. Form
 * field names use dollar-separated names, as "Colours$ListBox1", while rendered ids use
 * underscores, as "Colours_ListBox1". Each post is built from the previous response, so a series
 * of posts walks one form through its states.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace DoubleListBoxControl.Tests
{
	/// <summary>
	/// The control as pages use it: the example and the pages in tests/pages, served by
	/// example/run, driven by GET and form posts.
	/// </summary>
	[ Collection( "host" ) ]
	public class HostTests
	{
		private Site	_example;
		private Site	_pages;

		/// <summary>
		/// xUnit passes in the one Hosts instance of the "host" collection, so every test here
		/// shares the same two running sites.
		/// </summary>
		public HostTests( Hosts hosts )
		{
			this._example	= hosts.Example;
			this._pages		= hosts.Pages;
		}

		[ Fact ]
		public void ExampleMovesTheHighlightedItemToSelectedAndSubmitsItsValue()
		{
			// Posting "g" under ListBox1 highlights that option as a browser would, and naming
			// AddButton with its caption makes it the clicked button.
			string html = this._example.Post( "Default.aspx", this._example.Get( "Default.aspx" ), "Colours$ListBox1", "g", "Colours$AddButton", ">" );
			Assert.Equal( "r,b", Site.List( html, "Colours_ListBox1" ) );
			Assert.Equal( "g*", Site.List( html, "Colours_ListBox2" ) );
			// This post is built from the response above and carries its hidden fields, so "g" is
			// still in the selected list when Submit is handled.
			html = this._example.Post( "Default.aspx", html, "Submit", "Submit" );
			Assert.Equal( "g", Site.Span( html, "Picked" ) );
			Assert.DoesNotContain( "Pick at least one colour.", html );
		}

		[ Fact ]
		public void ExampleValidatorFailsWhileNothingIsSelected()
		{
			// Posting only Submit from a fresh page leaves the selected list empty, so the
			// required message shows and nothing is reported as picked.
			string html = this._example.Post( "Default.aspx", this._example.Get( "Default.aspx" ), "Submit", "Submit" );
			Assert.Equal( "Pick at least one colour.", Site.Span( html, "Required" ) );
			Assert.Equal( "", Site.Span( html, "Picked" ) );
		}

		[ Fact ]
		public void DefaultLayoutRendersLabelsListsAndTextButtons()
		{
			string html = this._example.Get( "Default.aspx" );
			Assert.Equal( "Available", Site.Span( html, "Colours_Label1" ) );
			Assert.Equal( "Selected", Site.Span( html, "Colours_Label2" ) );
			// &#39; is the encoded apostrophe. A double click on the available list therefore
			// posts back to the control with the argument ItemAdd, and a double click on the
			// selected list posts ItemRemove.
			Assert.Matches( "<select name=\"Colours\\$ListBox1\" multiple=\"multiple\"[^>]*ondblclick=\"javascript:__doPostBack\\(&#39;Colours&#39;,&#39;ItemAdd&#39;\\)\"", html );
			Assert.Matches( "<select name=\"Colours\\$ListBox2\" multiple=\"multiple\"[^>]*ondblclick=\"javascript:__doPostBack\\(&#39;Colours&#39;,&#39;ItemRemove&#39;\\)\"", html );
			Assert.Contains( "value=\">>\" id=\"Colours_AddAllButton\" title=\"Add All Items\" style=\"width:24px;\"", html );
			Assert.Contains( "value=\">\" id=\"Colours_AddButton\" title=\"Add Highlighted Items\" style=\"width:24px;\"", html );
			Assert.Contains( "value=\"&lt;\" id=\"Colours_RemoveButton\" title=\"Remove Highlighted Items\" style=\"width:24px;\"", html );
			Assert.Contains( "value=\"&lt;&lt;\" id=\"Colours_RemoveAllButton\" title=\"Remove All Items\" style=\"width:24px;\"", html );
		}

		/// <summary>
		/// Events.aspx sets AutoSort in Page_Init, which rebuilds the tree before the click is
		/// handled; each item must still move once. Its SortOrder is TextDescending.
		/// </summary>
		[ Fact ]
		public void AddAndRemoveHighlightedItemsRaiseTheirEventsOnce()
		{
			// Repeating the ListBox1 name posts two highlighted options, a and c, as a
			// multi-select list does.
			string html = this._pages.Post( "Events.aspx", this._pages.Get( "Events.aspx" ), "D$ListBox1", "a", "D$ListBox1", "c", "D$AddButton", ">" );
			Assert.Equal( "b", Site.List( html, "D_ListBox1" ) );
			// Moved items stay highlighted and sit in text-descending order. The log shows one "+"
			// entry per item in that same order, followed by a single "!D".
			Assert.Equal( "c*,a*", Site.List( html, "D_ListBox2" ) );
			Assert.Equal( "+c+a!D", Site.Span( html, "Log" ) );

			html = this._pages.Post( "Events.aspx", html, "D$ListBox2", "a", "D$RemoveButton", "<" );
			// The returned item joins the available list in descending order and stays
			// highlighted, and the log holds one "-" entry.
			Assert.Equal( "b,a*", Site.List( html, "D_ListBox1" ) );
			Assert.Equal( "c", Site.List( html, "D_ListBox2" ) );
			Assert.Equal( "-a!D", Site.Span( html, "Log" ) );
		}

		[ Fact ]
		public void AddAllAndRemoveAllMoveEveryItemAndStayQuietOnAnEmptyList()
		{
			string html = this._pages.Post( "Events.aspx", this._pages.Get( "Events.aspx" ), "D$AddAllButton", ">>" );
			Assert.Equal( "", Site.List( html, "D_ListBox1" ) );
			// Items moved by AddAll are not highlighted, unlike items moved by the highlight
			// buttons.
			Assert.Equal( "c,b,a", Site.List( html, "D_ListBox2" ) );
			Assert.Equal( "+c+b+a!D", Site.Span( html, "Log" ) );
			html = this._pages.Post( "Events.aspx", html, "D$AddAllButton", ">>" );
			// Posting AddAll again against an empty available list leaves the log empty, so no
			// event is raised when nothing moves.
			Assert.Equal( "", Site.Span( html, "Log" ) );

			html = this._pages.Post( "Events.aspx", html, "D$RemoveAllButton", "<<" );
			Assert.Equal( "c,b,a", Site.List( html, "D_ListBox1" ) );
			Assert.Equal( "", Site.List( html, "D_ListBox2" ) );
			Assert.Equal( "-c-b-a!D", Site.Span( html, "Log" ) );
			html = this._pages.Post( "Events.aspx", html, "D$RemoveAllButton", "<<" );
			Assert.Equal( "", Site.Span( html, "Log" ) );
		}

		[ Fact ]
		public void DoubleClickPostBackMovesHighlightedItemsAndIgnoresOtherArguments()
		{
			// __EVENTTARGET and __EVENTARGUMENT are the fields the ondblclick script submits, so
			// this post acts as a double click on the available list.
			string html = this._pages.Post( "Events.aspx", this._pages.Get( "Events.aspx" ), "__EVENTTARGET", "D", "__EVENTARGUMENT", "ItemAdd", "D$ListBox1", "b" );
			Assert.Equal( "b*", Site.List( html, "D_ListBox2" ) );
			Assert.Equal( "+b!D", Site.Span( html, "Log" ) );

			// An argument other than ItemAdd or ItemRemove changes neither list and raises no
			// event, though b stays highlighted because of the posted selection.
			html = this._pages.Post( "Events.aspx", html, "__EVENTTARGET", "D", "__EVENTARGUMENT", "Other", "D$ListBox2", "b" );
			Assert.Equal( "c,a", Site.List( html, "D_ListBox1" ) );
			Assert.Equal( "b*", Site.List( html, "D_ListBox2" ) );
			Assert.Equal( "", Site.Span( html, "Log" ) );

			html = this._pages.Post( "Events.aspx", html, "__EVENTTARGET", "D", "__EVENTARGUMENT", "ItemRemove", "D$ListBox2", "b" );
			Assert.Equal( "c,b*,a", Site.List( html, "D_ListBox1" ) );
			Assert.Equal( "", Site.List( html, "D_ListBox2" ) );
			Assert.Equal( "-b!D", Site.Span( html, "Log" ) );
		}

		[ Fact ]
		public void ImageButtonsStandInForTheTextButtonsAndMoveItems()
		{
			string html = this._pages.Get( "Images.aspx" );
			Assert.DoesNotContain( "type=\"submit\"", html );
			Assert.Contains( "<input type=\"image\" name=\"D$AddAllImageButton\" id=\"D_AddAllImageButton\" src=\"addall.png\" alt=\"Put all\" />", html );
			Assert.Contains( "<input type=\"image\" name=\"D$AddImageButton\" id=\"D_AddImageButton\" src=\"add.png\" alt=\"Put\" />", html );
			Assert.Contains( "<input type=\"image\" name=\"D$RemoveImageButton\" id=\"D_RemoveImageButton\" src=\"remove.png\" alt=\"Take\" />", html );
			Assert.Contains( "<input type=\"image\" name=\"D$RemoveAllImageButton\" id=\"D_RemoveAllImageButton\" src=\"removeall.png\" alt=\"Take all\" />", html );

			// A browser reports an image button click as the button name with .x and .y
			// coordinates, and these fields follow that form.
			html = this._pages.Post( "Images.aspx", html, "D$ListBox1", "a", "D$AddImageButton.x", "1", "D$AddImageButton.y", "1" );
			Assert.Equal( "b|a*", Site.List( html, "D_ListBox1" ) + "|" + Site.List( html, "D_ListBox2" ) );
			// The second control, E, renders only its Add and Remove image buttons, in that order.
			Assert.Equal( "Add,Remove", String.Join( ",", Regex.Matches( html, "id=\"E_(\\w+)ImageButton\"" ).Cast<Match>().Select( m => m.Groups[ 1 ].Value ) ) );
			html = this._pages.Post( "Images.aspx", html, "D$AddAllImageButton.x", "1", "D$AddAllImageButton.y", "1" );
			// On this page moved items are appended after those already in the list: b follows a
			// after AddAll, and a follows b after RemoveAll.
			Assert.Equal( "|a,b", Site.List( html, "D_ListBox1" ) + "|" + Site.List( html, "D_ListBox2" ) );
			html = this._pages.Post( "Images.aspx", html, "D$ListBox2", "b", "D$RemoveImageButton.x", "1", "D$RemoveImageButton.y", "1" );
			Assert.Equal( "b*|a", Site.List( html, "D_ListBox1" ) + "|" + Site.List( html, "D_ListBox2" ) );
			html = this._pages.Post( "Images.aspx", html, "D$RemoveAllImageButton.x", "1", "D$RemoveAllImageButton.y", "1" );
			Assert.Equal( "b,a|", Site.List( html, "D_ListBox1" ) + "|" + Site.List( html, "D_ListBox2" ) );
		}

		/// <summary>
		/// Vertical.aspx sets Layout and ButtonPadding in code on the first request only; both
		/// must survive the postback.
		/// </summary>
		[ Fact ]
		public void VerticalLayoutSetInCodeSurvivesAPostBack()
		{
			string first = this._pages.Get( "Vertical.aspx" );
			string second = this._pages.Post( "Vertical.aspx", first, "D$ListBox1", "y", "D$AddButton", "Add" );
			foreach( string html in new string[] { first, second } )
			{
				Assert.Contains( "value=\"Add All\" id=\"D_AddAllButton\" title=\"Add All Items\" style=\"width:72px;\"", html );
				Assert.Contains( "value=\"Add\" id=\"D_AddButton\" title=\"Add Highlighted Items\" style=\"width:72px;\"", html );
				Assert.Contains( "value=\"Remove\" id=\"D_RemoveButton\" title=\"Remove Highlighted Items\" style=\"width:72px;\"", html );
				Assert.Contains( "value=\"Remove All\" id=\"D_RemoveAllButton\" title=\"Remove All Items\" style=\"width:72px;\"", html );
				// Newlines are removed so the pattern can match across lines. It requires the
				// buttons to come after the first list and before the second label and list.
				Assert.Matches( "D_ListBox1.*D_RemoveAllButton.*D_Label2.*D_ListBox2", html.Replace( "\n", "" ) );
				// Exactly two elements carry the cellpadding of 7, both on the first response and
				// after the postback.
				Assert.Equal( 2, Regex.Matches( html, "cellpadding=\"7\"" ).Count );
			}
			Assert.Equal( "x,z", Site.List( second, "D_ListBox1" ) );
			Assert.Equal( "y*", Site.List( second, "D_ListBox2" ) );
		}

		/// <summary>
		/// Layouts.aspx holds one control for each Layout and ButtonLayout, named after both, and
		/// a disabled one.
		/// </summary>
		[ Fact ]
		public void ButtonsStandInTheOrderTheButtonLayoutNamesAndNotWhenDisabled()
		{
			string html = this._pages.Get( "Layouts.aspx" );
			foreach( LayoutType layout in Enum.GetValues( typeof( LayoutType ) ) )
			{
				foreach( ButtonLayoutType buttons in Enum.GetValues( typeof( ButtonLayoutType ) ) )
				{
					string id = layout + "_" + buttons;
					// The lazy match ends at the first closing table and span after the opening
					// span, so it takes just this one control's markup.
					string control = Regex.Match( html, "<span id=\"" + id + "\">.*?</table></span>", RegexOptions.Singleline ).Value;
					// The lazy \w+? stops before "Button", so buttons named AddAllButton and then
					// AddButton give "AddAll_Add". The assertion below compares this string to the
					// enum name ignoring case.
					string order = String.Join( "_", Regex.Matches( control, "<input type=\"submit\" name=\"" + id + "\\$(\\w+?)Button\"" ).Cast<Match>().Select( m => m.Groups[ 1 ].Value ) );
					Assert.Equal( buttons.ToString(), order, true );
				}
			}
			// The disabled control still renders its lists, but with no buttons and no
			// double-click script.
			string off = Regex.Match( html, "<span disabled=\"disabled\" id=\"Off\">.*?</table></span>", RegexOptions.Singleline ).Value;
			Assert.Contains( "Off_ListBox1", off );
			Assert.DoesNotContain( "<input", off );
			Assert.DoesNotContain( "ondblclick", off );
		}

		[ Fact ]
		public void DataBindingFillsBothListsAndShowsAnItemInBothOnlyInSelected()
		{
			string html = this._pages.Get( "Bind.aspx" );
			// Value 2 is absent from the available list and appears only in the selected list,
			// each list showing its own text format.
			Assert.Equal( "1,3", Site.List( html, "D_ListBox1" ) );
			Assert.Contains( "<option value=\"1\">[One]</option>", html );
			Assert.Contains( "<option value=\"3\">[Three]</option>", html );
			Assert.Equal( "2", Site.List( html, "D_ListBox2" ) );
			Assert.Contains( "<option value=\"2\">(Two)</option>", html );
		}

		/// <summary>
		/// Look.aspx sets every appearance property, with RemoveAllButtonVisible false.
		/// </summary>
		[ Fact ]
		public void AppearancePropertiesShowInTheRenderedHtml()
		{
			string html = this._pages.Get( "Look.aspx" );
			Assert.Contains( "<span id=\"D_Label1\" class=\"caption\" style=\"color:Green;\">From</span>", html );
			Assert.Contains( "<span id=\"D_Label2\" class=\"caption\" style=\"color:Green;\">To</span>", html );
			Assert.Contains( "id=\"D_ListBox1\" class=\"lists\" data-side=\"available\"", html );
			Assert.Contains( "id=\"D_ListBox2\" class=\"lists\" data-side=\"selected\"", html );
			// Both lists carry the same style, and exactly two elements carry the cellpadding of
			// 9.
			Assert.Equal( 2, Regex.Matches( html, "style=\"background-color:Yellow;color:Navy;height:100%;width:100%;\"" ).Count );
			Assert.Equal( 2, Regex.Matches( html, "cellpadding=\"9\"" ).Count );
			string style = "class=\"buttons\" style=\"background-color:Silver;border-color:Red;border-width:2px;border-style:Dashed;color:White;height:20px;width:50px;\"";
			Assert.Contains( "value=\"Put all\" id=\"D_AddAllButton\" title=\"put all tip\" " + style, html );
			Assert.Contains( "value=\"Put\" id=\"D_AddButton\" title=\"put tip\" " + style, html );
			Assert.Contains( "value=\"Take\" id=\"D_RemoveButton\" title=\"take tip\" " + style, html );
			// The hidden button is left out of the markup entirely, id included.
			Assert.DoesNotContain( "D_RemoveAllButton", html );
		}
	}
}
