<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.shopcart.show" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>购物车</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>购物车</h2>
    <% if (carlist == null || carlist.Count == 0) { %>
    <p id="cart-empty">您的购物车是空的。</p>
    <% } else { %>
    <table id="cart" cellpadding="4" border="1" style="border-collapse:collapse">
        <tr><th>项目</th><th>单价</th><th>数量</th><th>小计</th><th></th></tr>
        <% foreach (Maticsoft.Model.Car c in carlist) { %>
        <tr class="cart-item" id="cart-<%= c.Qid %>">
            <td><a href="/team.aspx?id=<%= c.Qid %>"><%= teambll.GetModel(int.Parse(c.Qid)) == null ? c.Qid : teambll.GetModel(int.Parse(c.Qid)).Title %></a></td>
            <td><%= ASSystem.Currency %><span class="price"><%= c.Price %></span></td>
            <td><input type="text" size="4" class="quantity" value="<%= c.Quantity %>" onchange="setnum('<%= c.Qid %>', this.value)" /></td>
            <td><%= ASSystem.Currency %><span class="subtotal"><%= c.Price * c.Quantity %></span></td>
            <td><a href="/ajax/car.aspx?delid=<%= c.Qid %>&token=<%= Token %>">删除</a></td>
        </tr>
        <% } %>
    </table>
    <p>运费：<%= ASSystem.Currency %><span id="farfee"><%= GetFarfee() %></span>（满<%= farfee %>件免运费）　总计：<%= ASSystem.Currency %><strong id="total"></strong></p>
    <p><input type="submit" name="buy2" value="确认无误，去结算" /></p>
    <% } %>
    <h3>今日推荐</h3>
    <ul id="teamlist">
    <% foreach (Maticsoft.Model.Team t in teamlist) { %>
        <li><a href="/team.aspx?id=<%= t.Id %>"><%= t.Title %></a> <%= ASSystem.Currency %><%= t.Team_price %> <a href="/ajax/car.aspx?id=<%= t.Id %>">放入购物车</a></li>
    <% } %>
    </ul>
    <%= strpage %>
    <script type="text/javascript">
    function toal() {
        var rows = document.querySelectorAll('#cart .cart-item'), sum = 0;
        for (var i = 0; i < rows.length; i++) {
            var p = parseFloat(rows[i].querySelector('.price').innerHTML), n = parseInt(rows[i].querySelector('.quantity').value, 10) || 0;
            rows[i].querySelector('.subtotal').innerHTML = Math.round(p * n * 100) / 100;
            sum += p * n;
        }
        var f = document.getElementById('farfee');
        if (f) document.getElementById('total').innerHTML = Math.round((sum + parseFloat(f.innerHTML)) * 100) / 100;
    }
    function setnum(id, n) {
        var x = new XMLHttpRequest();
        x.open('GET', '/ajax/car.aspx?proid=' + id + '&num=' + encodeURIComponent(n) + '&t=' + new Date().getTime());
        x.onload = function () { var r = JSON.parse(x.responseText); if (r.data) eval(r.data); };
        x.send();
    }
    toal();
    </script>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
