<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.ShangHu_Bianji" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/Store.ascx" TagName="ShangHu" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 编辑商户</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:ShangHu ID="ShangHu1" runat="server" />
    <h2 id="H3_1" runat="server">编辑商户</h2>
    <input type="hidden" id="Hidden1" runat="server" />
    <input type="hidden" id="hdPwd" runat="server" />
    <input type="hidden" id="hdUID" runat="server" value="0" />
    <input type="hidden" id="hdHead" runat="server" value="0" />
    <table class="grid" id="editor">
        <tr><th>用户名</th><td><input type="text" id="username" runat="server" /></td></tr>
        <tr><th>登录密码</th><td><input type="text" id="pwd" runat="server" /> 不修改请留空</td></tr>
        <tr><th>城市</th><td><asp:DropDownList ID="SelectOne" runat="server" /></td></tr>
        <tr><th>商户分类</th><td><asp:DropDownList ID="SelectTwo" runat="server" /></td></tr>
        <tr><th>商户秀(Y/N)</th><td><input type="text" id="shangwuxiu" runat="server" /></td></tr>
        <tr><th>商户图片</th><td><asp:FileUpload ID="FileUpload1" runat="server" /> <span id="ImageSet" runat="server"></span></td></tr>
        <tr><th>商户图片1</th><td><asp:FileUpload ID="FileUpload2" runat="server" /> <span id="lblImg1" runat="server"></span></td></tr>
        <tr><th>商户图片2</th><td><asp:FileUpload ID="FileUpload3" runat="server" /> <span id="lblImg2" runat="server"></span></td></tr>
        <tr><th>商户名称</th><td><input type="text" id="shangwuMingcheng" runat="server" /></td></tr>
        <tr><th>网站地址</th><td><input type="text" id="homepage" runat="server" /></td></tr>
        <tr><th>联系人</th><td><input type="text" id="contact" runat="server" /></td></tr>
        <tr><th>联系电话</th><td><input type="text" id="phone" runat="server" /></td></tr>
        <tr><th>商户地址</th><td><input type="text" id="address" runat="server" /></td></tr>
        <tr><th>手机号码</th><td><input type="text" id="mobile" runat="server" /></td></tr>
        <tr><th>位置信息</th><td><textarea id="location" runat="server" cols="60" rows="3"></textarea></td></tr>
        <tr><th>其他信息</th><td><textarea id="other" runat="server" cols="60" rows="3"></textarea></td></tr>
        <tr><th>开户行</th><td><input type="text" id="bankname" runat="server" /></td></tr>
        <tr><th>开户名</th><td><input type="text" id="bankuser" runat="server" /></td></tr>
        <tr><th>银行账户</th><td><input type="text" id="bankno" runat="server" /></td></tr>
    </table>
    <asp:HiddenField ID="hfimg1" runat="server" />
    <asp:HiddenField ID="hfimg2" runat="server" />
    <p><input type="submit" id="submit" runat="server" value="保存" onserverclick="submit_ServerClick" /></p>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
