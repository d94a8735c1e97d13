<%@ Application Language="C#" Inherits="jalneLor.Web.Global" %>
