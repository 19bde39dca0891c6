<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.YingXiao_ShujuXiazai_Team" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/YingXiao.ascx" TagName="YingXiao" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 项目订单下载</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:YingXiao ID="YingXiao1" runat="server" />
    <h2>项目订单下载</h2>
    <p>项目ID: <input type="text" name="team_id" /></p>
    <p>状态: <input type="checkbox" name="state[]" value="pay" checked />已支付 <input type="checkbox" name="state[]" value="unpay" />未支付</p>
    <p>支付方式: <input type="checkbox" name="service[]" value="alipay" checked />支付宝 <input type="checkbox" name="service[]" value="yeepay" checked />易宝
        <input type="checkbox" name="service[]" value="tenpay" checked />财付通 <input type="checkbox" name="service[]" value="chinabank" checked />网银在线
        <input type="checkbox" name="service[]" value="credit" checked />余额 <input type="checkbox" name="service[]" value="cash" checked />现金</p>
    <p>递送: <input type="checkbox" name="receive" value="0" checked />优惠券 <input type="checkbox" name="receive" value="1" checked />快递</p>
    <p>下单日期: <input type="text" name="txtstart" value="<%= DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd") %>" /> - <input type="text" name="txtend" value="<%= DateTime.Now.ToString("yyyy-MM-dd") %>" /></p>
    <input type="submit" value="下载" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
