<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.order.alipay.returnurl" %>
