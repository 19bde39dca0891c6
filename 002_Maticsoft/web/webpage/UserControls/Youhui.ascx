<%@ Control Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.WebPage.UserControls.Youhui" %>
<ul class="submenu">
    <li><a href="/webpage/Youhui_Weixiaofei.aspx">未使用</a></li>
    <li><a href="/webpage/Youhui_YiXiaofei.aspx">已消费</a></li>
    <li><a href="/webpage/Youhui_YiGou.aspx">已过期</a></li>
    <li><a href="/webpage/Youhui_Daijinquan.aspx">代金券</a></li>
</ul>
