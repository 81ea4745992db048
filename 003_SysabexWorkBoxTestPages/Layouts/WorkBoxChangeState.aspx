<%@ Page Language="C#" Inherits="Sysabex.WorkBoxTest.Pages.WorkBoxChangeState, Sysabex.WorkBoxTest.Pages" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="wb" TagName="SitePath" Src="wbSitePath.ascx" %>
<html>
<head><title><SharePoint:EncodedLiteral ID="EncodedLiteral1" runat="server" /></title></head>
<body>
<form id="form1" runat="server">
<div class="ms-sitemapdirectional"><wb:SitePath ID="wbSitePath" runat="server" /></div>
<h2><SharePoint:EncodedLiteral ID="EncodedLiteral2" runat="server" /><asp:Label ID="lblActionTitle" runat="server" />: <asp:HyperLink ID="hprItem" runat="server" /></h2>
<p class="ms-descriptiontext"><SharePoint:EncodedLiteral ID="EncodedLiteral3" runat="server" /><asp:Label ID="lblMakeActionDescription" runat="server" /></p>
<asp:PlaceHolder ID="phMain" runat="server">
  <asp:Table ID="Table1" runat="server">
    <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblAction" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblActionName" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblWorkflow" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblWorkflowName" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblItem" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblItemName" runat="server" /> <asp:LinkButton ID="lnkShowItem" runat="server" /> <asp:LinkButton ID="lnkDontShowItem" runat="server" /></asp:TableCell></asp:TableRow>
  </asp:Table>
  <asp:Table ID="tblItem" runat="server" />
  <asp:PlaceHolder ID="phFields" runat="server" Visible="false">
    <h3 class="ms-sectionheader"><asp:Label ID="lblFieldsTitle" runat="server" /></h3>
    <p class="ms-descriptiontext"><asp:Label ID="lblFillFields" runat="server" /></p>
    <asp:Table ID="tblFields" runat="server" />
  </asp:PlaceHolder>
  <asp:Button ID="Button2" runat="server" OnClick="button_Click" />
  <input type="button" id="btnCancel" runat="server" onserverclick="btnCancel_Click" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="phFinish" runat="server" Visible="false">
  <asp:Table ID="Table2" runat="server">
    <asp:TableRow><asp:TableCell><asp:Label ID="Label1" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell><asp:LinkButton ID="LinkButton1" runat="server" OnClick="btnCancel_Click" /></asp:TableCell></asp:TableRow>
  </asp:Table>
</asp:PlaceHolder>
</form>
</body>
</html>
