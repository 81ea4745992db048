<%@ Page Language="C#" Inherits="Sysabex.WorkBoxTest.Pages.Pages.__WBPermissionsTEST, Sysabex.WorkBoxTest.Pages" %>
<html>
<head><title>WorkBox field permissions</title></head>
<body>
<form id="form1" runat="server">
List ID: <asp:TextBox ID="tbxListID" runat="server" />
Item ID: <asp:TextBox ID="tbxItemID" runat="server" />
<asp:Button ID="Button1" runat="server" Text="Show" OnClick="Button1_Click" />
</form>
</body>
</html>
