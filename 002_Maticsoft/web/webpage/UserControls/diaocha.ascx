<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.UserControls.DiaoCha" %>
<ul id="submenu" style="list-style:none;padding:0">
    <li style="display:inline"><a href="/webpage/DiaoCha.aspx" <%= value == 1 ? "class='current'" : "" %>>首页</a></li>
    <li style="display:inline"><a href="/webpage/DiaoCha_Fankui.aspx" <%= value == 2 ? "class='current'" : "" %>>反馈</a></li>
    <li style="display:inline"><a href="/webpage/DiaoCha_Wenti.aspx" <%= value == 3 ? "class='current'" : "" %>>问题</a></li>
</ul>
