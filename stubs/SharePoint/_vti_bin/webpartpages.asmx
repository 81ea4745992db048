<%@ WebService Language="C#" Class="Microsoft.SharePoint.SoapServer.WebPartPagesWebService, Microsoft.SharePoint" %>
