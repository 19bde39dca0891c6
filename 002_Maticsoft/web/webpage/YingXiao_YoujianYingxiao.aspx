<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_YingXiao_YoujianYingxiao" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/YingXiao.ascx" TagName="YingXiao" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 邮件营销</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:YingXiao ID="YingXiao1" runat="server" />
    <h2>邮件营销</h2>
    <% if (sendemailerror != "") { %><div id="sendemailerror" style="color:red"><%= sendemailerror %></div><% } %>
    <table class="grid">
        <tr><th>收件人(逗号或换行分隔)</th><td><textarea name="emails" cols="60" rows="5"></textarea></td></tr>
        <tr><th>标题</th><td><input type="text" name="title" size="60" /></td></tr>
        <tr><th>内容</th><td><textarea name="content" cols="60" rows="10"></textarea></td></tr>
    </table>
    <input type="submit" value="发送" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
