<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.SheZhi_Guangao" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 编辑公告</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>编辑公告</h2>
    <table class="grid">
        <tr><th>标题</th><td><asp:TextBox ID="txttitle" runat="server" /></td></tr>
        <tr><th>内容</th><td><textarea id="locationname" runat="server" cols="60" rows="6"></textarea></td></tr>
        <tr><th>开始日期</th><td><asp:TextBox ID="txtstart" runat="server" /></td></tr>
        <tr><th>结束日期</th><td><asp:TextBox ID="txtend" runat="server" /></td></tr>
        <tr><th>位置</th><td><asp:DropDownList ID="ddllocation" runat="server"><asp:ListItem Value="1">首页显示</asp:ListItem><asp:ListItem Value="2">右侧显示</asp:ListItem></asp:DropDownList></td></tr>
        <tr><th>高度</th><td><asp:TextBox ID="txtheight" runat="server" Text="0" /></td></tr>
        <tr><th>显示</th><td><asp:DropDownList ID="ddldisplay" runat="server"><asp:ListItem Value="1">显示</asp:ListItem><asp:ListItem Value="0">隐藏</asp:ListItem></asp:DropDownList></td></tr>
    </table>
    <script type="text/javascript">
        if (!document.getElementById("txtstart").value) document.getElementById("txtstart").value = "<%= strStartTime %>";
        if (!document.getElementById("txtend").value) document.getElementById("txtend").value = "<%= strEndTime %>";
    </script>
    <asp:Button ID="Button2" runat="server" Text="确定" OnClick="Button1_Click" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
