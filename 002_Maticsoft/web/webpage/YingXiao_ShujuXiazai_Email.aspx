<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.YingXiao_ShujuXiazai_Email" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/YingXiao.ascx" TagName="YingXiao" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 邮件地址下载</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:YingXiao ID="YingXiao1" runat="server" />
    <h2>邮件地址下载</h2>
    <p>城市: <asp:Literal ID="Literal1" runat="server" /></p>
    <p>来源: <input type="checkbox" name="source[]" value="user" checked />用户 <input type="checkbox" name="source[]" value="subscribe" checked />订阅</p>
    <input type="submit" value="下载" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
