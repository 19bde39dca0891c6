<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.YingXiao_ShujuXiazai_Youhui" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/YingXiao.ascx" TagName="YingXiao" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 优惠券下载</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:YingXiao ID="YingXiao1" runat="server" />
    <h2>优惠券下载</h2>
    <p>项目ID: <input type="text" name="team_id" /></p>
    <p>状态: <input type="checkbox" name="consume[]" value="Y" checked />已使用 <input type="checkbox" name="consume[]" value="N" checked />未使用</p>
    <input type="submit" value="下载" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
