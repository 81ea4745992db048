<%@ WebService Language="C#" Class="WorkboxWebServiceTest.Service1, WorkboxWebServiceTest" %>
