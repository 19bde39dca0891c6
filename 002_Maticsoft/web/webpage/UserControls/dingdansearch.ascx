<%@ Control Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.WebPage.UserControls.dingdansearch" %>
<div id="dingdansearch">
    <input type="hidden" name="key" value="<%= Utils.Helper.GetInt(Request["key"], 1) %>" />
    <select name="date">
        <option value="1"<%= request_date == 1 ? " selected" : "" %>>下单时间</option>
        <option value="2"<%= request_date == 2 ? " selected" : "" %>>付款时间</option>
    </select>
    <input type="text" name="firstTime" value="<%= HttpUtility.HtmlAttributeEncode(request_firstTime) %>" onfocus="if(window.WdatePicker)WdatePicker()" size="10" />
    -
    <input type="text" name="endTime" value="<%= HttpUtility.HtmlAttributeEncode(request_endTime) %>" onfocus="if(window.WdatePicker)WdatePicker()" size="10" />
    <select name="time">
        <option value=""></option>
        <% for (int h = 0; h < 24; h++) { %><option value="<%= h %>"<%= request_time == h ? " selected" : "" %>><%= h %></option><% } %>
    </select>时
    <select name="selecttype">
        <option value=""></option>
        <option value="1"<%= request_selecttype == 1 ? " selected" : "" %>>用户名</option>
        <option value="2"<%= request_selecttype == 2 ? " selected" : "" %>>邮箱</option>
        <option value="3"<%= request_selecttype == 3 ? " selected" : "" %>>订单号</option>
        <option value="4"<%= request_selecttype == 4 ? " selected" : "" %>>项目ID</option>
        <option value="5"<%= request_selecttype == 5 ? " selected" : "" %>>支付单号</option>
        <option value="6"<%= request_selecttype == 6 ? " selected" : "" %>>快递单号</option>
        <option value="7"<%= request_selecttype == 7 ? " selected" : "" %>>手机号</option>
    </select>
    <input type="text" name="searchcontent" value="<%= HttpUtility.HtmlAttributeEncode(request_content) %>" />
    <% if (SearchExpress) { %><select name="express"><%= Express %></select><% } %>
    <input type="submit" value="筛选" />
</div>
