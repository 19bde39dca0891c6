<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.vote.index" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>调查问卷</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="vote">
    <h2><%= strAbbreviation %>调查问卷</h2>
    <p>感谢您参与调查, 您的意见将帮助我们做得更好。</p>
    <ul class="vote-list" style="list-style:none;padding:0"><asp:Literal ID="ltQuesstion" runat="server" /></ul>
    <input type="submit" id="submit" runat="server" value="提交" onserverclick="submit_ServerClick" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
