<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.Dingdan" %>
<div id="dingdanmenu">
    <a href="Index.aspx">返回首页统计</a> | <a href="Dingdan_DangqiDingdan.aspx">所有订单</a>
</div>
