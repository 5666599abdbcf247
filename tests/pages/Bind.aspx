<%@ Page Language="C#" %>
<%@ Register TagPrefix="dlb" Namespace="DoubleListBoxControl" Assembly="DoubleListBox" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
	void Page_Load( object sender, EventArgs e )
	{
		DataTable t = new DataTable();
		t.Columns.Add( "Name" );
		t.Columns.Add( "Code" );
		t.Rows.Add( "One", "1" );
		t.Rows.Add( "Two", "2" );
		t.Rows.Add( "Three", "3" );
		D.ListBox1DataSource = t;
		D.ListBox2DataSource = new DataView( t, "Code = '2'", "", DataViewRowState.CurrentRows );
		D.DataBind();
	}
</script>
<form runat="server">
	<dlb:DoubleListBox id="D" runat="server" ListBox1DataTextField="Name" ListBox1DataValueField="Code" ListBox1DataTextFormatString="[{0}]"
		ListBox2DataTextField="Name" ListBox2DataValueField="Code" ListBox2DataTextFormatString="({0})" />
</form>
