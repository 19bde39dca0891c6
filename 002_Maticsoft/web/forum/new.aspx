<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.forum._new" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksubscribe.ascx" TagName="blocksubscribe" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>发表新话题</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="forum-new" style="float:left;width:70%">
    <h2>发表新话题</h2>
    <table>
        <tr><td>分类</td><td><select name="category">
            <% foreach (Maticsoft.Model.Category c in Categorylist) { %><option value="<%= c.Id %>"><%= c.Name %>讨论区</option><% } %>
            <% foreach (Maticsoft.Model.Category c in catelist) { %><option value="<%= c.Id %>"><%= c.Name %></option><% } %>
        </select></td></tr>
        <tr><td>标题</td><td><input type="text" name="title" size="60" /></td></tr>
        <tr><td>内容</td><td><textarea name="content" rows="10" cols="60"></textarea></td></tr>
        <tr><td></td><td><input type="submit" name="commit" value="成立" /></td></tr>
    </table>
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
