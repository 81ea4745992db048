<%@ Page Language="C#" Inherits="Sysabex.WorkBoxTest.Pages.WorkBoxTestEditWorkflow, Sysabex.WorkBoxTest.Pages" %>
<html>
<head id="Head1" runat="server"><title>WorkBox</title>
<style type="text/css">html, body, form { height: 100%; margin: 0; overflow: hidden; }</style>
</head>
<body>
<form id="form1" runat="server" style="height: 100%">
<asp:PlaceHolder ID="phDesigner" runat="server" />
</form>
</body>
</html>
