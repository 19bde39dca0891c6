<%@ Control Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.WebPage.UserControls.YongHu" %>
<ul class="subnav" id="yonghunav">
    <li><a href="/webpage/Users.aspx">用户列表</a></li>
    <li><a href="/webpage/User_guanliyuanbiao.aspx">管理员列表</a></li>
</ul>
