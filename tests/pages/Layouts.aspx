<%@ Page Language="C#" %>
<%@ Register TagPrefix="dlb" Namespace="DoubleListBoxControl" Assembly="DoubleListBox" %>
<script runat="server">
	// One control for each layout and button layout, named after both.
	void Page_Init( object sender, EventArgs e )
	{
		foreach( LayoutType layout in Enum.GetValues( typeof( LayoutType ) ) )
		{
			foreach( ButtonLayoutType buttons in Enum.GetValues( typeof( ButtonLayoutType ) ) )
			{
				DoubleListBox d = new DoubleListBox();
				d.ID = layout + "_" + buttons;
				d.Layout = layout;
				d.ButtonLayout = buttons;
				Form.Controls.Add( d );
			}
		}
	}
</script>
<form runat="server">
	<dlb:DoubleListBox id="Off" runat="server" Enabled="false"><AvailableItems><asp:ListItem>a</asp:ListItem></AvailableItems></dlb:DoubleListBox>
</form>
