<%@ Control Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.WebPage.UserControls.ordermenu" %>
<div id="ordermenu">
    <ul class="tabs" style="list-style:none;padding:0">
        <li style="display:inline"><a href="Dingdan_DangqiDingdan.aspx?key=1"<%= menu == 1 ? " class='current'" : "" %>>所有订单</a></li>
        <li style="display:inline"><a href="Dingdan_DangqiDingdan.aspx?key=2"<%= menu == 2 ? " class='current'" : "" %>>已付款</a></li>
        <li style="display:inline"><a href="Dingdan_DangqiDingdan.aspx?key=3"<%= menu == 3 ? " class='current'" : "" %>>未付款</a></li>
        <li style="display:inline"><a href="Dingdan_DangqiDingdan.aspx?key=4"<%= menu == 4 ? " class='current'" : "" %>>已取消</a></li>
        <li style="display:inline"><a href="Dingdan_DangqiDingdan.aspx?key=5"<%= menu == 5 ? " class='current'" : "" %>>已退款</a></li>
        <li style="display:inline"><a href="Dingdan_DangqiDingdan.aspx?key=8"<%= menu == 8 ? " class='current'" : "" %>>已发货</a></li>
        <li style="display:inline"><a href="Dingdan_DangqiDingdan.aspx?key=9"<%= menu == 9 ? " class='current'" : "" %>>未发货</a></li>
    </ul>
    <ul class="tabs" style="list-style:none;padding:0">
        <li style="display:inline"><a href="Dingdan_Fukuandingdan.aspx">付款订单</a></li>
        <li style="display:inline"><a href="Dingdan_WeifuDingdan.aspx">未付订单</a></li>
        <li style="display:inline"><a href="Dingdan_cancel.aspx">取消订单</a></li>
        <li style="display:inline"><a href="Dingdan_refund.aspx">退款订单</a></li>
        <li style="display:inline"><a href="DingDan_WeiFaHuo.aspx"<%= menu == 6 ? " class='current'" : "" %>>未选快递</a></li>
        <li style="display:inline"><a href="DingDan_YiFaHuo.aspx">已发货订单</a></li>
    </ul>
    <h2 id="ordertitle"><%= title %></h2>
</div>
