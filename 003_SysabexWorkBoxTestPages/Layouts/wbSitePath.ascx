<%@ Control Language="C#" Inherits="Sysabex.WorkBoxTest.Pages.WBSitePath, Sysabex.WorkBoxTest.Pages" %>
