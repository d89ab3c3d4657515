<%@ WebService Language="C#" Class="ZenviVia.Web.plan.AutoComplete" %>
