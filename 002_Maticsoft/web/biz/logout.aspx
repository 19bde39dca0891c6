<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.biz.logout" %>
<form id="form1" runat="server"></form>
