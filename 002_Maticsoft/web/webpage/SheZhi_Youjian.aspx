<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_SheZhi_Youjian" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 邮件设置</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>邮件设置</h2>
    <table class="grid">
        <tr><th>SMTP主机</th><td><input type="text" id="mail_host" runat="server" size="60" /></td></tr>
        <tr><th>SMTP端口</th><td><input type="text" id="mail_port" runat="server" size="60" /></td></tr>
        <tr><th>用户名</th><td><input type="text" id="mail_user" runat="server" size="60" /></td></tr>
        <tr><th>密码</th><td><input type="text" id="mail_pass" runat="server" size="60" /></td></tr>
        <tr><th>发件人地址</th><td><input type="text" id="mail_form" runat="server" size="60" /></td></tr>
        <tr><th>回复地址</th><td><input type="text" id="mail_reply" runat="server" size="60" /></td></tr>
        <tr><th>发送间隔(秒)</th><td><input type="text" id="mail_interval" runat="server" size="60" /></td></tr>
        <tr><th>订阅帮助电话</th><td><input type="text" id="subscribe_helpphone" runat="server" size="60" /></td></tr>
        <tr><th>订阅帮助邮件</th><td><input type="text" id="subscribe_helpemail" runat="server" size="60" /></td></tr>
        <tr><th>SSL</th><td><input type="checkbox" name="mailssl" value="true" <%= mailssl ? "checked" : "" %> /></td></tr>
    </table>
    <input type="submit" value="保存" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
