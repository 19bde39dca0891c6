<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.UserControls.Type" %>
<ul class="submenu">
    <li><a href="/webpage/Type_XiangmuFenlei.aspx">项目分类</a></li>
    <li><a href="/webpage/Type_ShanghuFenlei.aspx">商户分类</a></li>
    <li><a href="/webpage/Type_Chengshi.aspx">城市</a></li>
    <li><a href="/webpage/Type_KuaidiGongsi.aspx">快递公司</a></li>
    <li><a href="/webpage/Type_YonghuDengji.aspx">用户等级</a></li>
    <li><a href="/webpage/Type_BBSfenLei.aspx">讨论区分类</a></li>
</ul>
