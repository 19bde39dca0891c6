<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.feedback.seller" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>商务合作</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="feedback">
    <h2>商务合作</h2>
    <table>
        <tr><td>您的称呼</td><td><input type="text" id="feedbackfullname" runat="server" /></td></tr>
        <tr><td>联系方式 (Email)</td><td><input type="text" id="feedbackemailaddress" runat="server" /></td></tr>
        <tr><td>合作内容 (商户名称、地址、联系电话、希望合作的团购项目)</td><td><textarea id="feedbacksuggest" runat="server" rows="8" cols="60"></textarea></td></tr>
        <tr><td></td><td><input type="submit" id="feedbacksubmit" runat="server" value="提交" onserverclick="submit_ServerClick" /></td></tr>
    </table>
    <asp:HiddenField ID="hfUID" runat="server" />
    <asp:HiddenField ID="hfCityID" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
