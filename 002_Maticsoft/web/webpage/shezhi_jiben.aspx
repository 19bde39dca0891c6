<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_SheZhi_Jiben" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 基本设置</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>基本设置</h2>
    <table class="grid">
        <tr><th>网站名称</th><td><input type="text" id="sitename" runat="server" size="60" /></td></tr>
        <tr><th>网站标题</th><td><input type="text" id="sitetitle" runat="server" size="60" /></td></tr>
        <tr><th>网站简称</th><td><input type="text" id="abbreviation" runat="server" size="60" /></td></tr>
        <tr><th>SEO标题</th><td><input type="text" id="title" runat="server" size="60" /></td></tr>
        <tr><th>SEO关键字</th><td><input type="text" id="keyword" runat="server" size="60" /></td></tr>
        <tr><th>SEO描述</th><td><input type="text" id="description" runat="server" size="60" /></td></tr>
        <tr><th>工作时间</th><td><input type="text" id="jobtime" runat="server" size="60" /></td></tr>
        <tr><th>优惠券名称</th><td><input type="text" id="couponname" runat="server" size="60" /></td></tr>
        <tr><th>货币符号</th><td><input type="text" id="currency" runat="server" size="60" /></td></tr>
        <tr><th>货币名称</th><td><input type="text" id="currencyname" runat="server" size="60" /></td></tr>
        <tr><th>邀请返利</th><td><input type="text" id="invitecredit" runat="server" size="60" /></td></tr>
        <tr><th>侧栏团购数</th><td><input type="text" id="sideteam" runat="server" size="60" /></td></tr>
        <tr><th>成团条件</th><td><input type="text" id="conduser" runat="server" size="60" /></td></tr>
        <tr><th>商户下载</th><td><input type="text" id="partnerdown" runat="server" size="60" /></td></tr>
        <tr><th>客服QQ</th><td><input type="text" id="kefuqq" runat="server" size="60" /></td></tr>
        <tr><th>客服MSN</th><td><input type="text" id="kefumsn" runat="server" size="60" /></td></tr>
        <tr><th>ICP编号</th><td><input type="text" id="icp" runat="server" size="60" /></td></tr>
        <tr><th>统计代码</th><td><input type="text" id="statcode" runat="server" size="60" /></td></tr>
        <tr><th>新浪微博</th><td><input type="text" id="sinajiwai" runat="server" size="60" /></td></tr>
        <tr><th>腾讯微博</th><td><input type="text" id="tencentjiwai" runat="server" size="60" /></td></tr>
        <tr><th>多团购</th><td><asp:DropDownList ID="ddlmore" runat="server" /></td></tr>
        <tr><th>首页多团</th><td><input type="radio" name="more" value="0" <%=check1%> />否 <input type="radio" name="more" value="1" <%=check2%> />是</td></tr>
        <tr><th>商户</th><td><input type="radio" name="shanhu" value="0" <%=check3%> />否 <input type="radio" name="shanhu" value="1" <%=check4%> />是</td></tr>
        <tr><th>页头Logo</th><td><asp:FileUpload ID="headlogo" runat="server" /><input type="hidden" id="headlogodef" runat="server" /></td></tr>
        <tr><th>页脚Logo</th><td><asp:FileUpload ID="footlogo" runat="server" /><input type="hidden" id="footlogodef" runat="server" /></td></tr>
        <tr><th>打印Logo</th><td><asp:FileUpload ID="printlogo" runat="server" /><input type="hidden" id="printlogodef" runat="server" /></td></tr>
        <tr><th>邮件Logo</th><td><asp:FileUpload ID="emaillogo" runat="server" /><input type="hidden" id="emaillogodef" runat="server" /></td></tr>
    </table>
    <asp:Button ID="save" runat="server" Text="保存" OnClick="save_Click" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
