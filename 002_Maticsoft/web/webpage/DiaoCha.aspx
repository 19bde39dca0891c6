<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage_DiaoCha" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/diaocha.ascx" TagName="DiaoCha" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 调查</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:DiaoCha ID="DiaoCha1" runat="server" />
    <h2>调查概况</h2>
    <div id="feedbacks"><asp:Literal ID="Literal1" runat="server" /></div>
    <div id="questions"><asp:Literal ID="Literal2" runat="server" /></div>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
