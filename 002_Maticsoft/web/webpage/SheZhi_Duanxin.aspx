<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_SheZhi_Duanxin" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 短信设置</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>短信设置</h2>
    <table class="grid">
        <tr><th>短信用户名</th><td><input type="text" id="sms_user" runat="server" size="60" /></td></tr>
        <tr><th>短信密码</th><td><input type="text" id="sms_pass" runat="server" size="60" /></td></tr>
        <tr><th>发送间隔(秒)</th><td><input type="text" id="sms_interval" runat="server" size="60" /></td></tr>
    </table>
    <input type="submit" value="保存" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
