<%@ Page Language="C#" Inherits="Sysabex.WorkBoxTest.Pages.Pages.WrkStatDP, Sysabex.WorkBoxTest.Pages" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<html>
<head><title><SharePoint:EncodedLiteral ID="EncodedLiteral1" runat="server" /></title></head>
<body>
<form id="form1" runat="server">
<h2><SharePoint:EncodedLiteral ID="EncodedLiteral2" runat="server" /><asp:Label ID="lblWorkflowTitle" runat="server" /> <asp:Label ID="lblFor" runat="server" /> <asp:HyperLink ID="hprItem" runat="server" /></h2>
<p class="ms-descriptiontext"><SharePoint:EncodedLiteral ID="EncodedLiteral3" runat="server" /></p>
<asp:PlaceHolder ID="phMain" runat="server">
  <asp:Table ID="Table1" runat="server">
    <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblWorkflow" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblWorkflowName" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblWorkflowState" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblWorkflowStateName" runat="server" /></asp:TableCell></asp:TableRow>
    <asp:TableRow><asp:TableCell CssClass="ms-formlabel"><asp:Label ID="lblItem" runat="server" /></asp:TableCell><asp:TableCell CssClass="ms-formbody"><asp:Label ID="lblItemName" runat="server" /> <asp:LinkButton ID="lnkShowItem" runat="server" /> <asp:LinkButton ID="lnkDontShowItem" runat="server" /></asp:TableCell></asp:TableRow>
  </asp:Table>
  <asp:Table ID="tblItem" runat="server" />
  <asp:Label ID="lblError" runat="server" CssClass="ms-formvalidation" />
  <div id="divHistory" runat="server" style="position: relative"></div>
  <asp:Table ID="tblHistory" runat="server" CellPadding="0" CellSpacing="0" />
</asp:PlaceHolder>
</form>
</body>
</html>
