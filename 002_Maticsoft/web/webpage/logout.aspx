<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.logout" %>
