<%@ Page Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.order.chinabank.Receive" %>
