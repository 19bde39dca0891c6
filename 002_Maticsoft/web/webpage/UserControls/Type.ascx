<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.UserControls.Type" %>
<div id="typemenu">
    <a href="Type_XiangmuFenlei.aspx">项目分类</a> |
    <a href="Type_KuaidiGongsi.aspx">快递公司</a>
</div>
