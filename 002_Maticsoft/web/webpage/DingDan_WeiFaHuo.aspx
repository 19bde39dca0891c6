<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.WebPage.DingDan_WeiFaHuo" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/ordermenu.ascx" TagName="ordermenu" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/dingdansearch.ascx" TagName="dingdansearch" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 未选快递订单</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:ordermenu ID="ordermenu1" runat="server" />
    <uc:dingdansearch ID="dingdansearch1" runat="server" />
    <table class="grid" id="orders">
        <tr><th>ID</th><th>项目</th><th>用户</th><th>数量</th><th>总款</th><th>支付</th><th>收货地址</th><th>快递公司</th><th>操作</th></tr>
        <asp:Repeater ID="datacontainer" runat="server" OnItemDataBound="datacontainer_ItemDataBound">
            <ItemTemplate>
                <tr id="order-<%# Eval("order_id") %>" class="<%# Container.ItemIndex % 2 == 0 ? "alt" : "" %>">
                    <td><%# Eval("order_id") %></td>
                    <td>
                        <asp:Repeater ID="teamcontainer" runat="server">
                            <ItemTemplate>
                                <a class="deal-title" href="/team.aspx?id=<%# Eval("teamid") %>" target="_blank"><%# Eval("teamid") %>: <%# HttpUtility.HtmlEncode(Convert.ToString(Eval("product"))) %></a>
                                <font style="color:red"><%# Maticsoft.BLL.Order.Getbulletin(Convert.ToString(Eval("result"))) %>(<%# Eval("num") %>件)</font><br />
                            </ItemTemplate>
                        </asp:Repeater>
                    </td>
                    <td><a class="ajaxlink" href="/ajax/manage.aspx?action=userview&amp;id=<%# Eval("User_id") %>"><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Email"))) %><br /><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("Username"))) %></a>
                        <%# Convert.ToString(Eval("order_mobile")) == "" ? "" : "&raquo;&nbsp;<a class='ajaxlink' href='/ajax/misc.aspx?action=sms&amp;v=" + HttpUtility.UrlEncode(Convert.ToString(Eval("order_mobile"))) + "'>短信</a>" %></td>
                    <td><%# Eval("Quantity") %></td>
                    <td><%# Eval("Origin") %></td>
                    <td><%# Eval("order_money") %><br /><%# Eval("Service") %></td>
                    <td><%# HttpUtility.HtmlEncode(Convert.ToString(Eval("order_address"))) %></td>
                    <td><%# result ? GetExpressHtml(Eval("order_id")) : "" %></td>
                    <td class="op" nowrap><a class="ajaxlink" href="/ajax/manage.aspx?action=orderview&amp;orderview=<%# Eval("order_id") %>">详情</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div class="pager">
        <% int page = Utils.Helper.GetInt(Request.QueryString["page"], 1); string url = dingdansearch1.GetUrl(); %>
        <% if (page > 1) { %><a href="<%= string.Format(url, page - 1) %>">上一页</a><% } %>
        <a href="<%= string.Format(url, page + 1) %>">下一页</a>
    </div>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
