<%@ Page Language="C#" Inherits="Sysabex.WorkBoxTest.Pages.WorkBoxTestAddWorkflow, Sysabex.WorkBoxTest.Pages" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<html>
<head><title><SharePoint:EncodedLiteral ID="EncodedLiteral1" runat="server" /></title></head>
<body>
<form id="form1" runat="server">
<p class="ms-descriptiontext"><asp:Label ID="lblNameAndDescription" runat="server" /></p>
<table>
  <tr><td class="ms-formlabel"><asp:Label ID="lblName" runat="server" AssociatedControlID="tbxName" /></td><td class="ms-formbody"><asp:TextBox ID="tbxName" runat="server" /></td></tr>
  <tr><td class="ms-formlabel"><asp:Label ID="lblDescription" runat="server" AssociatedControlID="tbxDescription" /></td><td class="ms-formbody"><asp:TextBox ID="tbxDescription" runat="server" TextMode="MultiLine" Rows="4" /></td></tr>
</table>
<p><asp:Label ID="lblError" runat="server" CssClass="ms-formvalidation" /></p>
<asp:Button ID="btnCreate" runat="server" OnClick="btnCreate_Click" />
</form>
</body>
</html>
