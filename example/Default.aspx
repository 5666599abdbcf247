<%@ Page Language="C#" %>
<%@ Register TagPrefix="dlb" Namespace="DoubleListBoxControl" Assembly="DoubleListBox" %>
<script runat="server">
	void Show( object sender, EventArgs e )
	{
		if( IsValid )
		{
			this.Picked.Text = this.Colours.Value;
		}
	}
</script>
<html>
<body>
<form runat="server">
	<dlb:DoubleListBox id="Colours" runat="server">
		<AvailableItems>
			<asp:ListItem Value="r">Red</asp:ListItem>
			<asp:ListItem Value="g">Green</asp:ListItem>
			<asp:ListItem Value="b">Blue</asp:ListItem>
		</AvailableItems>
	</dlb:DoubleListBox>
	<asp:RequiredFieldValidator id="Required" runat="server" ControlToValidate="Colours" ErrorMessage="Pick at least one colour." />
	<asp:Button id="Submit" runat="server" Text="Submit" OnClick="Show" />
	<p>Value: <asp:Label id="Picked" runat="server" /></p>
</form>
</body>
</html>
