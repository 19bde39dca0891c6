<%@ Control Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.UserControls.MyWebside" %>
<ul id="mywebside" style="list-style:none;padding:0">
    <li id="order" runat="server" style="display:inline;margin-right:10px"><a href="/order/index.aspx">我的订单</a></li>
    <li id="coupon" runat="server" style="display:inline;margin-right:10px"><a href="/coupon/index.aspx">我的优惠券</a></li>
    <li id="credit" runat="server" style="display:inline;margin-right:10px"><a href="/credit/index.aspx">账户余额</a></li>
    <li id="account" runat="server" style="display:inline;margin-right:10px"><a href="/account/invite.aspx">邀请</a></li>
    <li id="settings" runat="server" style="display:inline;margin-right:10px"><a href="/account/settings.aspx">账户设置</a></li>
</ul>
