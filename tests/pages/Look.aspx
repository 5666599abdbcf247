<%@ Page Language="C#" %>
<%@ Register TagPrefix="dlb" Namespace="DoubleListBoxControl" Assembly="DoubleListBox" %>
<script runat="server">
	void Page_Load( object sender, EventArgs e )
	{
		D.ListBox1Attributes[ "data-side" ] = "available";
		D.ListBox2Attributes[ "data-side" ] = "selected";
	}
</script>
<form runat="server">
	<dlb:DoubleListBox id="D" runat="server" ListBoxBackColor="Yellow" ListBoxCssClass="lists" ListBoxTextColor="Navy" Text1="From" Text2="To" TextCssClass="caption" TextColor="Green"
		ButtonWidth="50px" ButtonHeight="20px" ButtonPadding="9" ButtonBackColor="Silver" ButtonBorderColor="Red" ButtonBorderStyle="Dashed" ButtonBorderWidth="2px" ButtonCssClass="buttons" ButtonTextColor="White"
		AddButtonText="Put" AddAllButtonText="Put all" RemoveButtonText="Take" RemoveAllButtonText="Take all"
		AddButtonToolTip="put tip" AddAllButtonToolTip="put all tip" RemoveButtonToolTip="take tip" RemoveAllButtonToolTip="take all tip" RemoveAllButtonVisible="false" />
</form>
