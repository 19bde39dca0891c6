<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.ajaxPage.WebForm1" %>
<div id="order-dialog">
<h3>订单详情</h3>
<form id="form1" runat="server" action="/webpage/ajaxPage/WebForm1.aspx">
    <input type="hidden" id="hid" runat="server" />
    <input type="hidden" name="pagenum" value="<%= HttpUtility.HtmlAttributeEncode(pagenum) %>" />
    <table class="grid">
        <tr><td><b>用户名：</b></td><td><span id="username" runat="server"></span></td><td><b>Email：</b></td><td><span id="email" runat="server"></span></td></tr>
        <tr><td><b>手机：</b></td><td><span id="mobile" runat="server"></span></td><td><b>QQ / MSN：</b></td><td><span id="qq" runat="server"></span> <span id="msn" runat="server"></span></td></tr>
        <tr><td><b>项目：</b></td><td colspan="3"><span id="title" runat="server"></span></td></tr>
        <tr><td><b>数量：</b></td><td><span id="quantity" runat="server"></span></td><td><b>状态：</b></td><td><span id="state" runat="server"></span></td></tr>
        <tr><td><b>总额：</b></td><td><span id="money" runat="server"></span></td><td><b>支付方式：</b></td><td><span id="service" runat="server"></span> <span id="credit" runat="server"></span></td></tr>
        <tr><td><b>代金券：</b></td><td><span id="card" runat="server"></span></td><td><b>交易单号：</b></td><td><span id="pay_id" runat="server"></span></td></tr>
        <tr><td><b>下单时间：</b></td><td><span id="date" runat="server"></span></td><td><b>备注：</b></td><td><span id="remark" runat="server"></span></td></tr>
<% if (txt == "") { %>
        <tr id="tr1" runat="server"><td><b>收件人：</b></td><td><span id="realname" runat="server"></span> <span id="mobileName" runat="server"></span></td><td><b>地址：</b></td><td><span id="address" runat="server"></span></td></tr>
        <tr id="tr2" runat="server"><td><b>快递：</b></td><td><span id="express" runat="server"></span></td><td><b>快递单号：</b></td><td><input type="text" id="express_no" runat="server" /> <input type="submit" name="buttontype" value="修改" /></td></tr>
<% } else { %>
        <tr id="tr3" runat="server"><td><b>收件人：</b></td><td><span id="realname1" runat="server"></span> <span id="mobileName1" runat="server"></span></td><td><b>地址：</b></td><td><span id="address1" runat="server"></span></td></tr>
        <tr id="tr4" runat="server"><td><b>快递：</b></td><td><span id="express1" runat="server"><%= txt %></span></td><td><b>快递单号：</b></td><td><input type="text" id="express_no1" runat="server" /> <input type="submit" name="buttontype" value="修改" /></td></tr>
<% } %>
        <%= wuliu %>
        <tr><td><b>退款：</b></td><td colspan="3"><span id="optionfund" runat="server"></span> <input type="submit" name="buttontype" value="确定" ask="确定给本单退款吗?" /></td></tr>
    </table>
</form>
</div>
