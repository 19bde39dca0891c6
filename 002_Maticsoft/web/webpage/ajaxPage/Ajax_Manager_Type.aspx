<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.ajaxPage.Ajax_Manager_Type" %>
<div id="authorization">
    <h3>管理员授权: <%= user["Username"] %></h3>
    <form method="post" action="/webpage/ajaxPage/Ajax_Manager_Type.aspx?id=<%= user["Id"] %>">
        <% string auth = user["Auth"] ?? ""; %>
        <label><input type="checkbox" name="auth" value="team" <%= auth.Contains("{team}") ? "checked" : "" %> /> 项目管理</label>
        <label><input type="checkbox" name="auth" value="order" <%= auth.Contains("{order}") ? "checked" : "" %> /> 订单管理</label>
        <label><input type="checkbox" name="auth" value="help" <%= auth.Contains("{help}") ? "checked" : "" %> /> 客服管理</label>
        <p>全部不选为超级管理员</p>
        <input type="submit" name="buttontype" value="确定授权" />
    </form>
</div>
