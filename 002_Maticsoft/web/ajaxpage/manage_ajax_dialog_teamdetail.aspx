<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.AjaxPage.manage_ajax_dialog_teamdetail" %>
<div id="order-pay-dialog" class="order-pay-dialog-c" style="width:600px;">
    <h3><span id="order-pay-dialog-close" class="close" onclick="return X.boxClose();">关闭</span>项目详情</h3>
    <div style="overflow-x:hidden;padding:10px;">
    <table width="96%" class="coupons-table-xq">
        <tr><td width="80"><b>项目名称：</b></td><td><b><%= team["Title"] %></b></td></tr>
        <tr><td><b>起止时间：</b></td><td><%= teamm.Begin_time.ToString("yyyy-MM-dd") %> - <%= teamm.End_time.ToString("yyyy-MM-dd") %></td></tr>
        <tr><td><b>成团人数：</b></td><td>最低 <%= teamm.Min_number %> 人, 当前 <%= teamm.Now_number %> 人</td></tr>
        <tr><td><b>项目状态：</b></td><td id="teamdetail-state"><%= state == Maticsoft.Web.TeamState.none ? "未开始" : state == Maticsoft.Web.TeamState.begin ? "进行中" : state == Maticsoft.Web.TeamState.fail ? "失败" : "成功" %></td></tr>
        <tr><td><b>购买数量：</b></td><td>共 <b id="teamdetail-buycount"><%= buycount %></b> 份, 付款订单 <b id="teamdetail-paycount"><%= paycount %></b> 个</td></tr>
        <tr><td><b>付款明细：</b></td><td>在线支付 <b id="teamdetail-onlinepay"><%= onlinepay.ToString("0.##") %></b>, 余额支付 <b id="teamdetail-creditpay"><%= creditpay.ToString("0.##") %></b>, 代金券抵用 <b><%= cardpay.ToString("0.##") %></b></td></tr>
        <% if (couponno) { %>
        <tr><td><b>优惠券：</b></td><td>已发送短信 <%= sendcount %> 个<% if (showsmsautosmscoupon) { %>, 未发送 <%= backsendcount %> 个<% } %></td></tr>
        <% } %>
        <% if (showbutton && showdingyue) { %>
        <tr><td><b>订阅：</b></td><td>邮件订阅 <%= mailcount %> 个, 短信订阅 <%= smscount %> 个
            <a href="/ajax/manage.aspx?action=teamsubscribe&amp;id=<%= teamm.Id %>" class="ajaxlink" ask="确定给订阅者群发本项目的邮件吗？">群发邮件订阅</a></td></tr>
        <% } %>
    </table>
    </div>
</div>
