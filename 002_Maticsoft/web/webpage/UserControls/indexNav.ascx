<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.UserControls.Index" %>
<ul id="submenu" style="list-style:none;padding:0">
    <li style="display:inline"><a href="/webpage/Index_ShujuBeifen.aspx" <%= value %>>数据备份</a></li>
    <li style="display:inline"><a href="/webpage/index-shujuhuifu.aspx">数据恢复</a></li>
</ul>
