<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.biz.index" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/bizhead.ascx" TagName="bizhead" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>商户后台</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:bizhead ID="bizhead1" runat="server" />
    <h2>我的项目</h2>
    <table id="team-list" border="1">
        <tr><th>项目名称</th><th>城市</th><th>日期</th><th>成交</th><th>价格</th><th>操作</th></tr>
        <asp:Literal ID="ltTeam" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="pager" runat="server" PageSize="20" OnPageChanged="pager_PageChanged" />
    <div id="dialog"></div>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
