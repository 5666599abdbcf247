<%@ Page Language="C#" %>
<%@ Register TagPrefix="dlb" Namespace="DoubleListBoxControl" Assembly="DoubleListBox" %>
<form runat="server">
	<dlb:DoubleListBox id="D" runat="server" AddButtonImageUrl="add.png" AddAllButtonImageUrl="addall.png" RemoveButtonImageUrl="remove.png" RemoveAllButtonImageUrl="removeall.png"
		AddButtonToolTip="Put" AddAllButtonToolTip="Put all" RemoveButtonToolTip="Take" RemoveAllButtonToolTip="Take all">
		<AvailableItems><asp:ListItem>a</asp:ListItem><asp:ListItem>b</asp:ListItem></AvailableItems>
	</dlb:DoubleListBox>
</form>
