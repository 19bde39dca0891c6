<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_DiaoCha_Wenti" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/diaocha.ascx" TagName="DiaoCha" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 调查问题</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:DiaoCha ID="DiaoCha1" runat="server" />
    <h2>调查问题</h2>
    <a href="DiaoCha_NewPage.aspx">新建问题</a>
    <table class="grid"><asp:Literal ID="Literal1" runat="server" /><asp:Literal ID="Literal2" runat="server" /></table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
