<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Index_ShujuBeifen" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="IndexNav" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 数据备份</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:IndexNav ID="Index1" runat="server" />
    <h2>数据备份</h2>
    <p><input type="radio" name="bfzl" value="all" checked />全部数据
       <input type="radio" name="bfzl" value="single" />单个数据表
       <select name="tablename"><% foreach (System.Data.DataRow r in selectoptions.Rows) { %><option value="<%= r["value"] %>"><%= r["text"] %></option><% } %></select></p>
    <% if (backup) { %><input type="submit" name="buttontype" value="开始备份" /><% } %>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
