<%@ Page Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.order.tenpay.retunUrl" %>
