<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.UserControls.Project" %>
<ul class="submenu">
    <li><a href="/webpage/Project_DangqianXiangmu.aspx">当前项目</a></li>
    <li><a href="/webpage/Project_WeiKaishixiangmu.aspx">未开始项目</a></li>
    <li><a href="/webpage/Project_ChenggongXiangmu.aspx">成功项目</a></li>
    <li><a href="/webpage/Project_BianjiXiangmu.aspx?id=0">新建项目</a></li>
</ul>
