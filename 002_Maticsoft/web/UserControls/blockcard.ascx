<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockcard" %>
<div id="blockcard" style="border:1px solid #ccc;padding:5px;margin:5px 0">
    <b>使用代金券</b>（本单最多可抵 <%= system["Currency"] %><%= team["Card"] %>）
    <input type="hidden" name="order_id" value="<%= order["Id"] %>" />
    代金券号码：<input type="text" name="cardcode" />
    <input type="submit" name="submit" value="确认使用" />
</div>
