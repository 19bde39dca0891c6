<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.biz.down" %>
<form id="form1" runat="server"></form>
