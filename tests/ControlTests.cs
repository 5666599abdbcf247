/*
 * Unit tests that build a DoubleListBox directly, fill its AvailableItems and SelectedItems in
 * code, and check Value, ToString, the two sort methods and moving a highlighted item, with no
 * page or request involved. Selecting returns a control whose SelectedItems hold the given values.
 * Highlighted renders a collection as its values with a star after each highlighted one, so a
 * whole list can be compared as one string.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.UI.WebControls;
using Xunit;

namespace DoubleListBoxControl.Tests
{
	/// <summary>
	/// The rules that a page calls on the control: Value and ToString, sorting and moving a
	/// selected item, on a control outside any page.
	/// </summary>
	public class ControlTests
	{
		private static DoubleListBox Selecting( params string[] values )
		{
			DoubleListBox d = new DoubleListBox();
			foreach( string v in values )
			{
				d.SelectedItems.Add( v );
			}
			return d;
		}

		private static string Highlighted( ListItemCollection items )
		{
			return String.Join( ",", items.Cast<ListItem>().Select( i => i.Value + ( i.Selected ? "*" : "" ) ) );
		}

		[ Fact ]
		public void ValueAndToStringJoinTheSelectedValuesInListOrder()
		{
			DoubleListBox d = Selecting();
			Assert.Equal( "", d.Value );
			Assert.Equal( "", d.ToString( "; " ) );
			d = Selecting( "7", "3", "9" );
			Assert.Equal( "7,3,9", d.Value );
			Assert.Equal( "7; 3; 9", d.ToString( "; " ) );
		}

		[ Theory ]
		[ InlineData( SortOrderType.TextAscending, "3,2,1" ) ]
		[ InlineData( SortOrderType.TextDescending, "1,2,3" ) ]
		[ InlineData( SortOrderType.ValueAscending, "1,2,3" ) ]
		[ InlineData( SortOrderType.ValueDescending, "3,2,1" ) ]
		public void SortMethodsOrderEachListBySortOrder( SortOrderType order, string values )
		{
			DoubleListBox d = new DoubleListBox();
			d.SortOrder = order;
			foreach( ListItemCollection items in new ListItemCollection[] { d.AvailableItems, d.SelectedItems } )
			{
				// Texts and values run in opposite orders. Sorting b/2, a/3, c/1 by text ascending
				// gives a, b, c, whose values are "3,2,1", while sorting by value ascending gives
				// "1,2,3"; the descending orders reverse these.
				items.Add( new ListItem( "b", "2" ) );
				items.Add( new ListItem( "a", "3" ) );
				items.Add( new ListItem( "c", "1" ) );
			}
			d.SortAvailableItems();
			Assert.Equal( values, Highlighted( d.AvailableItems ) );
			// Sorting the available list must leave SelectedItems untouched, still in insertion
			// order "2,3,1".
			Assert.Equal( "2,3,1", d.Value );
			d.SortSelectedItems();
			Assert.Equal( values, d.Value );
		}

		[ Fact ]
		public async Task ConcurrentSortsKeepEachControlsOwnOrder()
		{
			Random random = new Random( 5 );
			DoubleListBox up = Selecting(), down = Selecting();
			up.SortOrder = SortOrderType.TextAscending;
			down.SortOrder = SortOrderType.TextDescending;
			for( int i = 0; i < 3000; i++ )
			{
				up.AvailableItems.Add( random.Next( 100000, 999999 ).ToString() );
				down.AvailableItems.Add( random.Next( 100000, 999999 ).ToString() );
			}
			for( int round = 0; round < 20; round++ )
			{
				// Both controls sort at the same moment on pool threads, over twenty rounds. Each
				// must still end in its own SortOrder, so an order leaking from one sort into the
				// other shows up as a list out of order.
				await Task.WhenAll( Task.Run( () => up.SortAvailableItems() ), Task.Run( () => down.SortAvailableItems() ) );
				string[] upTexts = up.AvailableItems.Cast<ListItem>().Select( i => i.Text ).ToArray();
				string[] downTexts = down.AvailableItems.Cast<ListItem>().Select( i => i.Text ).ToArray();
				Assert.Equal( upTexts.OrderBy( t => t ), upTexts );
				Assert.Equal( downTexts.OrderByDescending( t => t ), downTexts );
			}
		}

		[ Fact ]
		public void MoveSelectedItemUpAndDownSwapTheFirstHighlightedItemWithItsNeighbour()
		{
			DoubleListBox d = Selecting( "a", "b", "c" );
			// With no item highlighted, both moves leave the list as it was.
			d.MoveSelectedItemUp();
			d.MoveSelectedItemDown();
			Assert.Equal( "a,b,c", Highlighted( d.SelectedItems ) );

			d.SelectedItems[ 1 ].Selected = true;
			d.MoveSelectedItemUp();
			Assert.Equal( "b*,a,c", Highlighted( d.SelectedItems ) );
			// At the top the item cannot move further up, and it stays highlighted after every
			// move.
			d.MoveSelectedItemUp();
			Assert.Equal( "b*,a,c", Highlighted( d.SelectedItems ) );

			d.MoveSelectedItemDown();
			d.MoveSelectedItemDown();
			Assert.Equal( "a,c,b*", Highlighted( d.SelectedItems ) );
			d.MoveSelectedItemDown();
			Assert.Equal( "a,c,b*", Highlighted( d.SelectedItems ) );
		}
	}
}
