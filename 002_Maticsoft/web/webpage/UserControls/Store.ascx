<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.UserControls.ShangHu" %>
<ul class="submenu">
    <li><a href="/partner/index.aspx">商户列表</a></li>
    <li><a href="/webpage/ShangHu_Bianji.aspx?Id=0">新建商户</a></li>
</ul>
