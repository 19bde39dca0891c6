<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.ajaxPage.NewType" %>
<div id="newtype">
    <h3><span id="bian" runat="server">编辑</span><span id="xin" runat="server">新建</span><span id="mingcheng" runat="server"></span></h3>
    <form id="form1" runat="server" action="/webpage/ajaxPage/NewType.aspx">
        <input type="hidden" name="id" value="<%= cid %>" />
        <input type="hidden" name="zone" value="<%= zone %>" />
        <p>中文名称 <input type="text" id="name" runat="server" /></p>
        <p>英文名称 <input type="text" id="ename" runat="server" /></p>
        <p>首字母 <input type="text" id="letter" runat="server" maxlength="1" /></p>
        <p>自定义分组 <input type="text" id="czone" runat="server" /></p>
        <p>导航显示(Y/N) <input type="text" id="display" runat="server" value="Y" maxlength="1" /></p>
        <p>排序(降序) <input type="text" id="sort_order" runat="server" value="0" /></p>
        <p><%= message %><input type="submit" name="buttontype" value="确定" /></p>
    </form>
</div>
