<%@ Page Language="C#" AutoEventWireup="true" Inherits="Sysabex.SharePointColumnProtector.Pages.Admin, Sysabex.SharePointColumnProtector" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<!DOCTYPE html>
<html>
<head><title><SharePoint:EncodedLiteral ID="litPageTopTitle" runat="server" /></title></head>
<body>
<form id="frmAdmin" runat="server">
  <h1><SharePoint:EncodedLiteral ID="litPageTitle" runat="server" /></h1>
  <p><SharePoint:EncodedLiteral ID="litPageShortDesc" runat="server" /></p>
  <h2><SharePoint:EncodedLiteral ID="litPageSectionTitle" runat="server" /></h2>
  <p><SharePoint:EncodedLiteral ID="litPageDesc" runat="server" /></p>
  <SharePoint:SPGridView ID="sgvContentTypeList" runat="server" AutoGenerateColumns="false" OnRowCommand="sgvContentTypeList_OnRowCommand">
    <Columns>
      <asp:TemplateField>
        <ItemTemplate><asp:HyperLink runat="server" Text='<%# Eval("Name") %>' NavigateUrl='<%# GetNavigateUrl((string)Eval("Id")) %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField>
        <ItemTemplate><%# Eval("AvailableDesc") %> <asp:LinkButton ID="lbnSwitchState" runat="server" CommandName="SwitchPermissions" CommandArgument='<%# Eval("Id") %>' Text='<%# Eval("AvailableActionText") %>' /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </SharePoint:SPGridView>
  <p>
    <img src="img/scpCHECKALL.GIF" alt="" />
    <asp:LinkButton ID="lbnTurnOnAll" runat="server" CommandArgument="True" OnClick="lbnTurnAll_Click" />
    <asp:LinkButton ID="lbnTurnOffAll" runat="server" CommandArgument="False" OnClick="lbnTurnAll_Click" />
  </p>
  <p>
    <asp:Button ID="BtnResetSettings" runat="server" OnClick="BtnResetSettings_Click" />
    <asp:Button ID="BtnOk" runat="server" Text="OK" OnClick="BtnOk_Click" />
  </p>
</form>
</body>
</html>
