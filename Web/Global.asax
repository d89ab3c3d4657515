<%@ Application Language="C#" Inherits="ZenviVia.Web.Global" %>
