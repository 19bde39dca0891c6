<%@ Control Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.UserControls.uc_Location" %><%= html %>
