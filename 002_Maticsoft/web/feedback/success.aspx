<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.feedback.success" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>提交成功</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="feedback-success">
    <h2>感谢您的反馈!</h2>
    <p>您的信息已提交, 我们会尽快处理。<a href="/index.aspx">返回首页</a></p>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
