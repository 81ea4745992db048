<%@ Page Language="C#" AutoEventWireup="true" Inherits="Sysabex.SharePointColumnProtector.Pages.ContentTypePage, Sysabex.SharePointColumnProtector" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<!DOCTYPE html>
<html>
<head><title><SharePoint:EncodedLiteral ID="litContentTypeName" runat="server" /></title></head>
<body>
<form id="frmContentType" runat="server">
  <table>
    <tr><th>Column</th><th>Edit</th><th>Display</th><th>Deny</th></tr>
    <asp:Repeater ID="rptColumns" runat="server">
      <ItemTemplate>
        <tr>
          <td><%# Server.HtmlEncode((string)Eval("Title")) %><asp:HiddenField ID="hfFieldId" runat="server" Value='<%# Eval("Id") %>' /></td>
          <td><asp:TextBox ID="tbEdit" runat="server" Text='<%# Eval("EditCommaSeparatedAccounts") %>' /></td>
          <td><asp:TextBox ID="tbDisplay" runat="server" Text='<%# Eval("DisplayCommaSeparatedAccounts") %>' /></td>
          <td><asp:TextBox ID="tbDeny" runat="server" Text='<%# Eval("DenyCommaSeparatedAccounts") %>' /></td>
        </tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <asp:Button ID="BtnSave" runat="server" Text="Save" OnClick="BtnSave_Click" />
</form>
</body>
</html>
