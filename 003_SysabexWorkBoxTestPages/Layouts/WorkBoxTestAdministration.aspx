<%@ Page Language="C#" Inherits="Sysabex.WorkBoxTest.Pages.WorkBoxTestAdministration, Sysabex.WorkBoxTest.Pages" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="wb" TagName="SitePath" Src="wbSitePath.ascx" %>
<html>
<head><title><SharePoint:EncodedLiteral ID="EncodedLiteral1" runat="server" /></title></head>
<body>
<form id="form1" runat="server">
<div class="ms-sitemapdirectional"><wb:SitePath ID="wbSitePath" runat="server" /></div>
<h2><SharePoint:EncodedLiteral ID="EncodedLiteral2" runat="server" /><asp:HyperLink ID="hprListNameInTitle" runat="server" /></h2>
<p class="ms-descriptiontext"><SharePoint:EncodedLiteral ID="EncodedLiteral3" runat="server" /></p>
<asp:Label ID="testLabel" runat="server" />
<asp:Table ID="idItemHovertable" runat="server">
  <asp:TableRow><asp:TableCell ColumnSpan="2" CssClass="ms-sectionheader"><asp:Label ID="lblListInformationTitle" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblListNameTitle" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblListName" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblListAddressTitle" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblListAddress" runat="server" /></asp:TableCell></asp:TableRow>
  <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblListDescriptionTitle" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblListDescription" runat="server" /></asp:TableCell></asp:TableRow>
</asp:Table>
<h3 class="ms-sectionheader"><asp:Label ID="lblWorkBoxWorkflowsTitle" runat="server" /></h3>
<p class="ms-descriptiontext"><asp:Label ID="lblCurrentWorkBoxWorkflowsTitle" runat="server" /></p>
<asp:Table ID="tblWorkflows" runat="server" CellPadding="2">
  <asp:TableHeaderRow>
    <asp:TableHeaderCell CssClass="ms-vh2"><asp:Label ID="lblWorkflowClickToEditTitle" runat="server" /></asp:TableHeaderCell>
    <asp:TableHeaderCell CssClass="ms-vh2" />
    <asp:TableHeaderCell CssClass="ms-vh2"><asp:Label ID="lblWorkflowDescriptionTitle" runat="server" /></asp:TableHeaderCell>
    <asp:TableHeaderCell CssClass="ms-vh2"><asp:Label ID="lblAssociatedTitle" runat="server" /></asp:TableHeaderCell>
  </asp:TableHeaderRow>
</asp:Table>
<p><asp:LinkButton ID="LinkButton1" runat="server" OnClick="NewWorkflow_Click"><asp:Label ID="lblCreateWorkflowTitle" runat="server" /></asp:LinkButton></p>
</form>
</body>
</html>
