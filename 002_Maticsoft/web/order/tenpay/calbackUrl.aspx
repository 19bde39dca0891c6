<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.order.tenpay.calbackUrl" %>
