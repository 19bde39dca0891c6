<%@ Control Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.UserControls.MyWebside" %>
<ul id="myaccount" class="mywebside" style="<%= style %>">
    <li id="coupon" runat="server"><a href="/coupon/index.aspx">我的团购券</a></li>
    <li id="order" runat="server"><a href="/order/index.aspx">我的订单</a></li>
    <li id="account" runat="server"><a href="/account/refer-done.aspx">我的邀请</a></li>
    <li id="credit" runat="server"><a href="/credit/index.aspx">账户余额</a></li>
    <li id="settings" runat="server"><a href="/account/settings.aspx">账户设置</a></li>
</ul>
<style type="text/css">.mywebside li{display:inline;margin-right:10px}.mywebside li.current a{font-weight:bold;color:red}</style>
