<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.WebPage.dallavan_sms_send" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 短信发送记录</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <p><a href="/webpage/soltabex_sms.aspx">短信服务</a> | <b>发送记录</b></p>
    <table class="grid" id="sms-log">
        <tr><th>编号</th><th>手机号码</th><th>内容</th><th>发送时间</th></tr>
        <asp:Repeater ID="repeater_datalist" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("Id") %></td><td><%# Eval("Mobile") %></td><td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Content"))) %></td><td><%# Eval("SendTime", "{0:yyyy-MM-dd HH:mm:ss}") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <webdiyer:AspNetPager ID="AspNetPager2" runat="server" PageSize="20" OnPageChanging="AspNetPager2_PageChanging" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
