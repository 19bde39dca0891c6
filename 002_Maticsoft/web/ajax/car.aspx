<%@ Page Language="C#" AutoEventWireup="true" Inherits="Maticsoft.Web.ajax.car" %>
