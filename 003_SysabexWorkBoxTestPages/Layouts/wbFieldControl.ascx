<%@ Control Language="C#" Inherits="Sysabex.WorkBoxTest.Pages.WBFieldControl, Sysabex.WorkBoxTest.Pages" %>
