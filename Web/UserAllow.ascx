<%@ Control Language="C#" Inherits="ZenviVia.Web.UserAllow" %>
