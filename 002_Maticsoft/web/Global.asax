<%@ Application Inherits="DallaVan.Web.Global" Language="C#" %>
