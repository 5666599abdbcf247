<%@ Page Language="C#" %>
<%@ Register TagPrefix="dlb" Namespace="DoubleListBoxControl" Assembly="DoubleListBox" %>
<script runat="server">
	// ButtonLayout set in code on the first request only must still hide E's all buttons after a postback.
	void Page_Load( object sender, EventArgs e ) { if( !IsPostBack ) { E.ButtonLayout = ButtonLayoutType.Add_Remove; } }
</script>
<form runat="server">
	<dlb:DoubleListBox id="D" runat="server" AddButtonImageUrl="add.png" AddAllButtonImageUrl="addall.png" RemoveButtonImageUrl="remove.png" RemoveAllButtonImageUrl="removeall.png"
		AddButtonToolTip="Put" AddAllButtonToolTip="Put all" RemoveButtonToolTip="Take" RemoveAllButtonToolTip="Take all">
		<AvailableItems><asp:ListItem>a</asp:ListItem><asp:ListItem>b</asp:ListItem></AvailableItems>
	</dlb:DoubleListBox>
	<dlb:DoubleListBox id="E" runat="server" AddButtonImageUrl="add.png" AddAllButtonImageUrl="addall.png" RemoveButtonImageUrl="remove.png" RemoveAllButtonImageUrl="removeall.png" />
</form>
