<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.ajax.coupon" %>
