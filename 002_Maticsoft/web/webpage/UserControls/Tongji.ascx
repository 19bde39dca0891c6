<%@ Control Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.WebPage.UserControls.Tongji" %>
<ul class="subnav" id="tongjinav">
    <li><a href="/webpage/Tongji.aspx">订单来源</a></li>
    <li><a href="/webpage/Tongji_User.aspx">注册来源</a></li>
</ul>
