<%@ Control Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.WebPage.UserControls.SheZhi_GuangGao" %>
<ul id="submenu" style="list-style:none;padding:0">
    <li style="display:inline"><a href="/webpage/SheZhi_GongGaoList.aspx">公告列表</a></li>
    <li style="display:inline"><a href="/webpage/SheZhi_Guangao.aspx">新建公告</a></li>
</ul>
