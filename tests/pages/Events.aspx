<%@ Page Language="C#" %>
<%@ Register TagPrefix="dlb" Namespace="DoubleListBoxControl" Assembly="DoubleListBox" %>
<script runat="server">
	// AutoSort set in code before the postback is handled rebuilds the control's tree.
	void Page_Init( object sender, EventArgs e ) { D.AutoSort = true; }
	void Added( object sender, EventArgs e ) { Log.Text += "+" + ( (ListItem)sender ).Value; }
	void Removed( object sender, EventArgs e ) { Log.Text += "-" + ( (ListItem)sender ).Value; }
	void Changed( object sender, EventArgs e ) { Log.Text += "!" + ( (Control)sender ).ID; }
</script>
<form runat="server">
	<dlb:DoubleListBox id="D" runat="server" SortOrder="TextDescending" OnItemAdded="Added" OnItemRemoved="Removed" OnSelectedItemsChanged="Changed">
		<AvailableItems><asp:ListItem Value="b">B</asp:ListItem><asp:ListItem Value="a">A</asp:ListItem><asp:ListItem Value="c">C</asp:ListItem></AvailableItems>
	</dlb:DoubleListBox>
	<asp:Label id="Log" runat="server" EnableViewState="false" />
</form>
