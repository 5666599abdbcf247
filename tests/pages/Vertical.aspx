<%@ Page Language="C#" %>
<%@ Register TagPrefix="dlb" Namespace="DoubleListBoxControl" Assembly="DoubleListBox" %>
<script runat="server">
	void Page_Load( object sender, EventArgs e )
	{
		if( !IsPostBack )
		{
			D.Layout = LayoutType.Vertical;
			D.ButtonPadding = 7;
			D.ListBox1DataSource = new string[] { "x", "y", "z" };
			D.DataBind();
		}
	}
</script>
<form runat="server"><dlb:DoubleListBox id="D" runat="server" /></form>
