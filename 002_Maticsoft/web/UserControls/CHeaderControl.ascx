<%@ Control Language="C#" AutoEventWireup="false" Inherits="UserControls_CHeaderControl" %>
<% if (ASSystem != null && !string.IsNullOrEmpty(ASSystem.skintheme)) { %><link rel="stylesheet" type="text/css" href="/upfile/theme/<%= ASSystem.skintheme %>/style.css" /><% } %>
<div id="header">
    <div>
        <a href="/index.aspx"><% if (!string.IsNullOrEmpty(headlogo)) { %><img src="<%= headlogo %>" alt="<%= abbreviation %>" /><% } else { %><b><%= abbreviation %></b><% } %></a>
        <span>当前城市: <b><%= cityname %></b></span>
        <% if (count > 0) { %><ul class="citys" style="display:inline;list-style:none;padding:0"><%= cityshtml %></ul><% } %>
        <span style="float:right">
        <% if (Page.User.Identity.IsAuthenticated && AsUser != null) { %>
            欢迎您, <b><%= AsUser.Username %></b>
            | <a href="/order/index.aspx">我的订单</a>
            | <a href="/coupon/index.aspx">我的<%= couponname %></a>
            <% if (AsUser.Manager == "Y") { %>| <a href="/webpage/Index.aspx">管理后台</a><% } %>
            | <a href="/webpage/logout.aspx">退出</a>
        <% } else { %>
            <a href="/account/Login.aspx">登录</a> | <a href="/account/signup.aspx">注册</a>
        <% } %>
        <% if (invitecredit > 0) { %>| <a href="/account/invite.aspx">邀请有奖(返利<%= invitecredit %>元)</a><% } %>
        | <a href="/subscribe.aspx">邮件订阅</a>
        <% if (opensmssubscribe) { %>| <a href="/ajax/sms.aspx?action=subscribe" class="ajaxlink">短信订阅</a><% } %>
        </span>
    </div>
    <ul id="menu" style="list-style:none;padding:0"><%= menuhtml %></ul>
    <style type="text/css">#menu li,.citys li{display:inline;margin-right:10px}#menu li.dangqian a,.citys li.dangqian a{font-weight:bold;color:red}</style>
</div>
<% string error = Maticsoft.Web.BasePage.GetMessage("error"), success = Maticsoft.Web.BasePage.GetMessage("success"); %>
<% if (error != "") { %><div id="sysmsg-error" style="color:red;border:1px solid red;padding:5px"><%= error %></div><% } %>
<% if (success != "") { %><div id="sysmsg-success" style="color:green;border:1px solid green;padding:5px"><%= success %></div><% } %>
