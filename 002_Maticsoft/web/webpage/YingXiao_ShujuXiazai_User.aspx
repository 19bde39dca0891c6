<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.YingXiao_ShujuXiazai_User" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/YingXiao.ascx" TagName="YingXiao" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 用户信息下载</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:YingXiao ID="YingXiao1" runat="server" />
    <h2>用户信息下载</h2>
    <p>城市: <asp:Literal ID="Literal1" runat="server" /></p>
    <p>购买: <input type="checkbox" name="newbie" value="Y" checked />购买过 <input type="checkbox" name="newbie" value="N" checked />未购买</p>
    <p>性别: <input type="checkbox" name="gender" value="M" checked />男 <input type="checkbox" name="gender" value="F" checked />女</p>
    <input type="submit" value="下载" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
