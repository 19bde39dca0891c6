<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.ajaxPage.Ajax_user" %>
<div id="userview">
    <h3>用户详情</h3>
    <table class="grid">
        <tr><th>Email</th><td><span id="user_email" runat="server"></span></td></tr>
        <tr><th>用户名</th><td><span id="user_username" runat="server"></span></td></tr>
        <tr><th>真实姓名</th><td><span id="user_realname" runat="server"></span></td></tr>
        <tr><th>手机</th><td><span id="user_mobile" runat="server"></span></td></tr>
        <tr><th>邮编</th><td><span id="user_zipcode" runat="server"></span></td></tr>
        <tr><th>地址</th><td><span id="user_address" runat="server"></span></td></tr>
        <tr><th>注册IP</th><td><span id="user_ip" runat="server"></span></td></tr>
        <tr><th>余额</th><td><span id="user_money" runat="server"></span></td></tr>
        <tr><th>积分</th><td><span id="user_score" runat="server"></span></td></tr>
        <tr><th>消费次数</th><td><span id="user_constcount" runat="server"></span></td></tr>
        <tr><th>消费金额</th><td><span id="user_cost" runat="server"></span></td></tr>
    </table>
    <form method="post" action="/webpage/ajaxPage/ajax_user.aspx?Id=<%= user_Id.Value %>">
        <input type="hidden" id="user_Id" runat="server" />
        充值金额: <input type="text" name="inputmoeny" size="8" /> (负数为扣减)
        <input type="submit" value="确定" />
    </form>
</div>
