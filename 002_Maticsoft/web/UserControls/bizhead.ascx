<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.bizhead" %>
<div id="header">
    <div>
        <a href="/biz/index.aspx"><% if (!string.IsNullOrEmpty(headlogo)) { %><img src="<%= headlogo %>" alt="" /><% } else { %><b>商户后台</b><% } %></a>
        <span style="float:right">商户: <b id="biz-partner"><%= partner["Title"] %></b> (<%= partner["Username"] %>) | <a href="/biz/logout.aspx">退出</a></span>
    </div>
    <ul id="menu" style="list-style:none;padding:0"><%= menuhtml %></ul>
    <style type="text/css">#menu li{display:inline;margin-right:10px}#menu li.current a{font-weight:bold;color:red}</style>
</div>
<% string error = Maticsoft.Web.BasePage.GetMessage("error"), success = Maticsoft.Web.BasePage.GetMessage("success"); %>
<% if (error != "") { %><div id="sysmsg-error" style="color:red;border:1px solid red;padding:5px"><%= error %></div><% } %>
<% if (success != "") { %><div id="sysmsg-success" style="color:green;border:1px solid green;padding:5px"><%= success %></div><% } %>
